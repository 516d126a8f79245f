/*
 * Records a change of a male animal's status from an old to a new MaleAnimalStatus at a given
 * time, with EventType fixed to StatusChanged and an empty Delete. Both statuses are set only by
 * the constructor or by deserialization, because their properties have no setters. GetObjectData
 * writes both statuses, the timestamp and IsPredicted. The private constructor requires the first
 * three and treats IsPredicted as optional.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
	/// <summary>
	/// Animal status change event for male animals
	/// </summary>
    [Serializable()]
	public class MaleAnimalStatusChangeEvent : IAnimalHistoryEvent, ISerializable
	{
		private bool iIsPredicted = false;
		public bool IsPredicted
		{
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
    
        public AnimalHistoryEventTypes EventType
        {
            get { return AnimalHistoryEventTypes.StatusChanged; }
        }
        
        /// <summary>
        /// Both constructors overwrite this initializer when they complete, the public one from its
        /// timestamp argument.
        /// </summary>
        private DateTime iStatusChangedTimeStamp = DateTime.Now;
        public DateTime EventTimeStamp
        {
            get { return iStatusChangedTimeStamp; }
            set { iStatusChangedTimeStamp = value; }
        }
        
        public void Delete()
        {}
            
		private MaleAnimalStatus iNewStatus;
		public MaleAnimalStatus NewStatus
		{
			get { return iNewStatus; }
		}
                    				  
		private MaleAnimalStatus iOldStatus;
		public MaleAnimalStatus OldStatus
		{
            get { return iOldStatus; }
		}
    
		public MaleAnimalStatusChangeEvent(MaleAnimalStatus newStatus, MaleAnimalStatus oldStatus, DateTime timestamp)
		{
			
			iNewStatus = newStatus;
			iOldStatus = oldStatus;
            iStatusChangedTimeStamp = timestamp;
		}

		/// <summary>
		/// The equals method for StatusChangeEvents, compares members like timestamp, new status, and old status
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj) 
		{
			MaleAnimalStatusChangeEvent tmp = obj as MaleAnimalStatusChangeEvent;
			if (tmp == null) 
			{
				return false;
			} 
			else 
			{
				// All three members must match: the same instant, the same new status and the same
				// old status; IsPredicted is ignored.
				return ((iStatusChangedTimeStamp == tmp.iStatusChangedTimeStamp) && (iNewStatus == tmp.iNewStatus) &&
					    (iOldStatus == tmp.iOldStatus));
			}
		}

		/// <summary>
		/// Serialiserar instansen för ISerializable
		/// </summary>
		/// <param name="info">Serializationinfo vari datan ska läggas</param>
		/// <param name="context">Serializationkontext</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // The statuses are added with their declared enum type, matching the type the private
            // constructor passes to GetValue.
            info.AddValue("iNewStatus", iNewStatus, typeof(TELLETIA.Micro.Data.MaleAnimalStatus));
            info.AddValue("iOldStatus", iOldStatus, typeof(TELLETIA.Micro.Data.MaleAnimalStatus));
			info.AddValue("iStatusChangedTimeStamp", iStatusChangedTimeStamp);
            info.AddValue("iIsPredicted", iIsPredicted);
		}

		///	<summary>
		///	Constructor for deserializing a MaleAnimalStatusChangeEvent instance
		///	</summary>
		///	<param name="info">Deserialization info</param>
		///	<param name="context">context</param>
		private MaleAnimalStatusChangeEvent(SerializationInfo info, StreamingContext context) 
		{
				// These three reads have no guard, so data missing any of them throws out of the
				// constructor.
				iNewStatus = (TELLETIA.Micro.Data.MaleAnimalStatus) info.GetValue("iNewStatus", typeof(TELLETIA.Micro.Data.MaleAnimalStatus));
                iOldStatus = (TELLETIA.Micro.Data.MaleAnimalStatus) info.GetValue("iOldStatus", typeof(TELLETIA.Micro.Data.MaleAnimalStatus));
				iStatusChangedTimeStamp = info.GetDateTime("iStatusChangedTimeStamp");
				try
				{
				    // The empty catch accepts any exception here, so data without this key yields
				    // an event with IsPredicted false.
				    iIsPredicted = info.GetBoolean("iIsPredicted");
				}
				catch
				{
				}
		}		
	}
}
