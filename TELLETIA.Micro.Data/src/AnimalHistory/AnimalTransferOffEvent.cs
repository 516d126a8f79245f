/*
 * Records that an animal left a holding, kept as a holding number plus an AnimalTransferOffType,
 * with EventType fixed to TransferOff and an empty Delete. GetObjectData writes the timestamp,
 * holding number and transfer type, and the private constructor reads them back under those keys.
 * IsPredicted is not written, so a restored event always has it false.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    [Serializable()]
    public class AnimalTransferOffEvent : IAnimalHistoryEvent, ISerializable
    {
		private bool iIsPredicted = false;
		public bool IsPredicted
		{
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
    
        public AnimalHistoryEventTypes EventType
        {
            get { return AnimalHistoryEventTypes.TransferOff; }
        }
        
        /// <summary>
        /// Set to the creation time, also during deserialization, so a restored event whose stored
        /// timestamp can't be read keeps the time it was restored.
        /// </summary>
        private DateTime iEventTimeStamp = DateTime.Now;
        public DateTime EventTimeStamp
        {
            get { return iEventTimeStamp; }
            set { iEventTimeStamp = value; }
        }
        
        public void Delete()
        {}
        
        private String iHoldingNumber = String.Empty;
        public String HoldingNumber
        {
            get { return iHoldingNumber; }
            set { iHoldingNumber = value; }
        }

        private AnimalTransferOffType iTransferType;
        public AnimalTransferOffType TransferType
        {
            get { return iTransferType; }
            set { iTransferType = value; }
        }
        
        /// <summary>
        /// Leaves TransferType at default(AnimalTransferOffType), since only the two-argument
        /// constructor sets it.
        /// </summary>
        public AnimalTransferOffEvent(String holding)
        {
            iHoldingNumber = holding;
        }

        public AnimalTransferOffEvent(String location, AnimalTransferOffType type)
        {
            iHoldingNumber = location;
            iTransferType = type;
        }

		/// <summary>
		/// The equals method for ChangeEvents.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if equal, false else.</returns>
		public override bool Equals(object obj) 
		{
			AnimalTransferOffEvent tmp = obj as AnimalTransferOffEvent;
			if (tmp == null) 
			{
				return false;
			} 
			else 
			{
				// String == compares the holding numbers by value, character by character;
				// IsPredicted takes no part in equality.
				return ((iHoldingNumber == tmp.iHoldingNumber) && (iEventTimeStamp == tmp.iEventTimeStamp) &&
					(iTransferType == tmp.iTransferType));
			}
		}

		// ISerializable-instanser är (de-)serialiserbara med avseende på komponenterna
		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iEventTimeStamp", iEventTimeStamp);
			info.AddValue("iHoldingNumber", iHoldingNumber);			
			info.AddValue("iTransferType", iTransferType, typeof(TELLETIA.Micro.Data.AnimalHistory.AnimalTransferOffType));
		}

		/// <summary>
		/// Bygg en AnimalTransferOffEvent-instans genom avserialisering av lagrad data
		/// </summary>
		/// <param name="info">Deserialiseringsinfo</param>
		/// <param name="context">Deserialiseringskontext</param>
		private AnimalTransferOffEvent(SerializationInfo info, StreamingContext context) 
		{
			try 
			{
				// GetDateTime and GetString throw SerializationException for a missing key and the
				// catch below swallows it, so if the timestamp is missing the holding number is
				// never read and stays String.Empty.
				iEventTimeStamp = info.GetDateTime("iEventTimeStamp");
				iHoldingNumber = info.GetString("iHoldingNumber");
				// When HasValue is false the transfer type keeps default(AnimalTransferOffType),
				// the same as after the one-argument constructor.
				if (info.HasValue("iTransferType"))
				    iTransferType = (TELLETIA.Micro.Data.AnimalHistory.AnimalTransferOffType) info.GetValue("iTransferType", typeof(TELLETIA.Micro.Data.AnimalHistory.AnimalTransferOffType));

			} 
			catch (SerializationException) {}
		}

		#endregion
    }
}
