/*
 * Records that an animal came to a holding, kept as a holding number, with EventType fixed to
 * TransferOn and an empty Delete. Only the timestamp and holding number are serialized, under the
 * keys the private constructor reads. IsPredicted is therefore lost on a round trip and comes back
 * false.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    [Serializable()]
    public class AnimalTransferOnEvent : IAnimalHistoryEvent, ISerializable
    {
		private bool iIsPredicted = false;
		public bool IsPredicted
		{
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
    
        public AnimalHistoryEventTypes EventType
        {
            get { return AnimalHistoryEventTypes.TransferOn; }
        }
        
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
        
        
        /// <summary>
        /// The timestamp is not a parameter; it stays at the creation time until EventTimeStamp is
        /// set.
        /// </summary>
        public AnimalTransferOnEvent(String holding)
        {
            iHoldingNumber = holding;
        }

		/// <summary>
		/// The equals method for ChangeEvents.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if equal, false else.</returns>
		public override bool Equals(object obj) 
		{
			AnimalTransferOnEvent tmp = obj as AnimalTransferOnEvent;
			if (tmp == null) 
			{
				return false;
			} 
			else 
			{
				// Equality rests on holding number and timestamp alone; IsPredicted is ignored.
				return ((iHoldingNumber == tmp.iHoldingNumber) && (iEventTimeStamp == tmp.iEventTimeStamp));
			}
		}

		// ISerializable-instanser är (de-)serialiserbara med avseende på komponenterna
		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iEventTimeStamp", iEventTimeStamp);
			info.AddValue("iHoldingNumber", iHoldingNumber);			
		}

		/// <summary>
		/// Bygg en AnimalTransferOnEvent-instans genom avserialisering av lagrad data
		/// </summary>
		/// <param name="info">Deserialiseringsinfo</param>
		/// <param name="context">Deserialiseringskontext</param>
		private AnimalTransferOnEvent(SerializationInfo info, StreamingContext context) 
		{
			try 
			{
				// If this read throws SerializationException, the catch skips the holding number
				// too, leaving it String.Empty and the timestamp at the restore time set by the
				// field initializer.
				iEventTimeStamp = info.GetDateTime("iEventTimeStamp");
				iHoldingNumber = info.GetString("iHoldingNumber");
			} 
			catch (SerializationException) {}
		}

		#endregion
    }
}
