using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    /// <summary>
    /// A foot treatment record with only a timestamp and the prediction flag.
    /// </summary>
    [Serializable()]
    public class FootTreatmentHistoryEvent : IAnimalHistoryEvent, ISerializable
    {
		private bool iIsPredicted = false;
		public bool IsPredicted
		{
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
    
        public AnimalHistoryEventTypes EventType
        {
            get { return AnimalHistoryEventTypes.FootTreatment; }
        }
        
        private DateTime iFootEventTimeStamp = DateTime.Now;
        public DateTime EventTimeStamp
        {
            get { return iFootEventTimeStamp; }
            set { iFootEventTimeStamp = value; }
        }

        public void Delete()
        {}
        
        public FootTreatmentHistoryEvent()
        {
        }

		/// <summary>
		/// The equals method for ChangeEvents.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if equal, false else.</returns>
		public override bool Equals(object obj) 
		{
			FootTreatmentHistoryEvent tmp = obj as FootTreatmentHistoryEvent;
			if (tmp == null) 
			{
				return false;
			} 
			else 
			{
				// Two treatments with the same timestamp compare equal.
				return (iFootEventTimeStamp == tmp.iFootEventTimeStamp);
			}
		}

		// ISerializable-instanser är (de-)serialiserbara med avseende på komponenterna
		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iFootEventTimeStamp", iFootEventTimeStamp);	
			info.AddValue("iIsPredicted", iIsPredicted);	
		}

		/// <summary>
		/// Deserialiserad instans av tidsstämpel, namn på värdet iFootEventTimeStamp o.s.v.
		/// </summary>
		/// <param name="info">Deserialiseringsinfo</param>
		/// <param name="context">Deserialiseringskontext</param>
		private FootTreatmentHistoryEvent(SerializationInfo info, StreamingContext context) 
		{			
			iFootEventTimeStamp = info.GetDateTime("iFootEventTimeStamp");
			// Older data without IsPredicted loads as not predicted; the timestamp above is still
			// required.
			try
			{
				iIsPredicted = info.GetBoolean("iIsPredicted");
			}
			catch{}
		}        
		#endregion
    }
    
}
