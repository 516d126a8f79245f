/*
 * Records a pregnancy diagnosis for an animal: when it was made, the ServiceID it refers to and a
 * PregnancyDiagnosisEventResult, with EventType fixed to PregnancyDiagnosis and an empty Delete.
 * GetObjectData writes all four fields, including IsPredicted. The private constructor reads each
 * one back without a guard or catch.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    [Serializable()]
    public class PregnancyDiagnosisEvent : IAnimalHistoryEvent, ISerializable
    {
		private bool iIsPredicted = false;
		public bool IsPredicted
		{
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
    
        public AnimalHistoryEventTypes EventType
        {
            get { return AnimalHistoryEventTypes.PregnancyDiagnosis; }
        }
        
        private DateTime iDiagnosisTimeStamp = DateTime.Now;
        public DateTime EventTimeStamp
        {
            get { return iDiagnosisTimeStamp; }
            set { iDiagnosisTimeStamp = value; }
        }

        public void Delete()
        {}
        
        /// <summary>
        /// Both constructors assign this field, so the -1 initializer is replaced by the caller's
        /// serviceId or the stored value whenever construction completes.
        /// </summary>
        private int iServiceID = -1; // Ignorerar detta värde = -1
        public int ServiceID
        {
            get { return iServiceID; }
            set { iServiceID = value; }            
        }
        
        /// <summary>
        /// Resultatet av diagnosen
        /// </summary>
        private PregnancyDiagnosisEventResult iResult = PregnancyDiagnosisEventResult.Uncertain;
        /// <summary>
        /// As with ServiceID, both constructors replace the Uncertain initializer.
        /// </summary>
        public PregnancyDiagnosisEventResult Result
        {
            get { return iResult; }
            set { iResult = value; }
        }
        
        public PregnancyDiagnosisEvent(DateTime timeStamp, int serviceId, PregnancyDiagnosisEventResult result)
        {
            iDiagnosisTimeStamp = timeStamp;
            iServiceID = serviceId;
            iResult = result;
        }

		/// <summary>
		/// The equals method for ChangeEvents.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if equal, false else.</returns>
		public override bool Equals(object obj) 
		{
			PregnancyDiagnosisEvent tmp = obj as PregnancyDiagnosisEvent;
			if (tmp == null) 
			{
				return false;
			} 
			else 
			{
				// Timestamp, service id and result must all match; IsPredicted is ignored, so a
				// predicted and a non-predicted diagnosis with the same values compare equal.
				return ((iDiagnosisTimeStamp == tmp.iDiagnosisTimeStamp) && (iServiceID == tmp.iServiceID) && (iResult == tmp.iResult));
			}
		}

		// ISerializable-instanser är (de-)serialiserbara med avseende på komponenterna
		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iDiagnosisTimeStamp", iDiagnosisTimeStamp);	
			info.AddValue("iIsPredicted", iIsPredicted);	
			info.AddValue("iServiceID", iServiceID);
			info.AddValue("iResult", iResult, typeof(TELLETIA.Micro.Data.AnimalHistory.PregnancyDiagnosisEventResult));			
		}

		/// <summary>
		/// Deserialiserad instans av tidsstämpel, namn på värdet iDiagnosisTimeStamp o.s.v.
		/// </summary>
		/// <param name="info">Deserialiseringsinfo</param>
		/// <param name="context">Deserialiseringskontext</param>
		private PregnancyDiagnosisEvent(SerializationInfo info, StreamingContext context) 
		{			
			// Every key is required: if any of the four is missing, the SerializationException
			// escapes the constructor, so data written without iIsPredicted cannot be restored as
			// this type.
			iDiagnosisTimeStamp = info.GetDateTime("iDiagnosisTimeStamp");
			iIsPredicted = info.GetBoolean("iIsPredicted");
			iServiceID = info.GetInt32("iServiceID");
			// Read with the same enum type that GetObjectData passed when adding it.
			iResult = (TELLETIA.Micro.Data.AnimalHistory.PregnancyDiagnosisEventResult) info.GetValue("iResult", typeof(TELLETIA.Micro.Data.AnimalHistory.PregnancyDiagnosisEventResult));
		}        
		#endregion
    }
}
