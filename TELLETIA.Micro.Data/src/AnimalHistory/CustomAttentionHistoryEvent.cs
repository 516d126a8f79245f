/*
 * Holds a custom attention entry for an animal: an attention code, a Mode, a start and end time
 * and a milkings count, with EventType fixed to CustomAttention and an empty Delete. All settings
 * come from field defaults and the setters, because the public constructor takes no arguments.
 * GetObjectData writes seven values. The private constructor requires five of them and reads the
 * mode and milkings count only when present, keeping their defaults otherwise.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    [Serializable()]
    public class CustomAttentionHistoryEvent : IAnimalHistoryEvent, ISerializable
    {
		private bool iIsPredicted = false;
		public bool IsPredicted
		{
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
    
        public AnimalHistoryEventTypes EventType
        {
            get { return AnimalHistoryEventTypes.CustomAttention; }
        }
        
        private DateTime iEventTimeStamp = DateTime.Now;
        public DateTime EventTimeStamp
        {
            get { return iEventTimeStamp; }
            set { iEventTimeStamp = value; }
        }
        
        private CustomAttentionHistoryEventMode iMode = CustomAttentionHistoryEventMode.DateControlled;
        public CustomAttentionHistoryEventMode Mode
        {
            get { return iMode; }
            set { iMode = value; }
        }

        /// <summary>
        /// A Byte, so the count ranges from 0 to 255; it starts at 1.
        /// </summary>
        private Byte iMilkingsCount = 1;
        public Byte MilkingsCount
        {
            get { return iMilkingsCount; }
            set { iMilkingsCount = value; }
        }
        
        /// <summary>
        /// For DateControlled mode.
        /// </summary>
        private DateTime iStartTimeStamp = System.DateTime.Now;
        public DateTime StartTimeStamp
        {
            get { return iStartTimeStamp; }
            set { iStartTimeStamp = value; }
        }

        /// <summary>
        /// Starts at DateTime.MaxValue, the latest value DateTime can hold, while the start time
        /// starts at the creation time.
        /// </summary>
        private DateTime iEndTimeStamp = System.DateTime.MaxValue;
        public DateTime EndTimeStamp
        {
            get { return iEndTimeStamp; }
            set { iEndTimeStamp = value; }
        }
        
        private String iAttentionCode = String.Empty;
        public String AttentionCode
        {
            get { return iAttentionCode; }
            set { iAttentionCode = value; }
        }
        
        public void Delete()
        {}
        
        public CustomAttentionHistoryEvent()
        {
        }

		/// <summary>
		/// The equals method for ChangeEvents.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if equal, false else.</returns>
		public override bool Equals(object obj) 
		{
			CustomAttentionHistoryEvent tmp = obj as CustomAttentionHistoryEvent;
			if (tmp == null) 
			{
				return false;
			} 
			else 
			{
				// Start and end times, milkings count and IsPredicted don't affect equality; only
				// timestamp, mode and attention code do.
				return ((iEventTimeStamp == tmp.iEventTimeStamp) && (iMode == tmp.iMode) &&
					(iAttentionCode == tmp.iAttentionCode));
			}
		}

		// ISerializable-instanser är (de-)serialiserbara med avseende på komponenterna
		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iEventTimeStamp", iEventTimeStamp);
			info.AddValue("iIsPredicted", iIsPredicted);
			// The mode is added without an explicit type, so it is stored under the enum's own
			// runtime type, which is the type GetValue asks for when reading it back.
			info.AddValue("iMode", iMode);
			info.AddValue("iStartTimeStamp", iStartTimeStamp);
			info.AddValue("iEndTimeStamp", iEndTimeStamp);
			info.AddValue("iAttentionCode", iAttentionCode);			
			info.AddValue("iMilkingsCount", iMilkingsCount);
		}

		/// <summary>
		/// Constructor for deserializing a CustomAttentionHistoryEvent instance
		/// </summary>
		/// <param name="info">Deserialization info</param>
		/// <param name="context">Serialization context</param>
		private CustomAttentionHistoryEvent(SerializationInfo info, StreamingContext context) 
		{
			// There is no try block here: a missing key among these five throws
			// SerializationException out of the constructor, and the whole deserialization fails.
			iEventTimeStamp = info.GetDateTime("iEventTimeStamp");
			iIsPredicted = info.GetBoolean("iIsPredicted");
			iStartTimeStamp = info.GetDateTime("iStartTimeStamp");
			iEndTimeStamp = info.GetDateTime("iEndTimeStamp");
			iAttentionCode = info.GetString("iAttentionCode");

			// When HasValue is false, the mode stays DateControlled and the count stays 1, from
			// the field initializers.
			if (info.HasValue("iMode"))
			    iMode = (CustomAttentionHistoryEventMode) info.GetValue("iMode", typeof(CustomAttentionHistoryEventMode));
			if (info.HasValue("iMilkingsCount"))
			    iMilkingsCount = info.GetByte("iMilkingsCount");
		}

		#endregion
    }    
}
