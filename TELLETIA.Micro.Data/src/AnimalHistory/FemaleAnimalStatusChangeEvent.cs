using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    /// <summary>
    /// This class encapsulates the event that is raised when the status of a female
    /// animal changes
    /// </summary>
    [Serializable()]
    public class FemaleAnimalStatusChangeEvent : IAnimalHistoryEvent, ISerializable
    {
        #region Fields

        /// <summary>
        /// This default applies only before the constructor runs, because the constructor always
        /// assigns the timestamp.
        /// </summary>
        DateTime        iStatusChangedTimeStamp = DateTime.Now;
        /// <summary>
        /// Both statuses start as Unknown, but the public constructor and the serialization
        /// constructor both overwrite them.
        /// </summary>
        CalendarStatus  iNewStatus              = CalendarStatus.Unknown;
        CalendarStatus  iOldStatus              = CalendarStatus.Unknown;
        private bool    iIsPredicted            = false;

        #endregion

        #region Properties
        
        public bool IsPredicted
        {
            get
            {
                return iIsPredicted;
            }
            set
            {
                iIsPredicted = value;
            }
        }

        /// <summary>
        /// Type of event
        /// </summary>
        public AnimalHistoryEventTypes EventType
        {
            get
            {
                return AnimalHistoryEventTypes.StatusChanged;
            }
        }
       
        /// <summary>
        /// Timestamp of event
        /// </summary>
        public DateTime EventTimeStamp
        {
            get
            {
                return iStatusChangedTimeStamp;
            }
            set
            {
                iStatusChangedTimeStamp = value;
            }
        }

        /// <summary>
        /// Dummy function implemented to suit IAnimalHistoryEvent
        /// </summary>
        public void Delete()
        {}

        /// <summary>
        /// New animal status
        /// </summary>
        public CalendarStatus NewStatus
        {
            get
            {
                return iNewStatus;
            }
        }

        /// <summary>
        /// Previous animal status
        /// </summary>
        public CalendarStatus OldStatus
        {
            get
            {
                return iOldStatus;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="newStatus">New status</param>
        /// <param name="oldStatus">Old status</param>
        /// <param name="timestamp">Time at which it was recorded</param>
        public FemaleAnimalStatusChangeEvent(CalendarStatus newStatus, CalendarStatus oldStatus, DateTime timestamp)
        {
            // The statuses are read-only after construction, since NewStatus and OldStatus have no
            // setters.
            iNewStatus = newStatus;
            iOldStatus = oldStatus;
            iStatusChangedTimeStamp = timestamp;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Determine equality
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns>Whether we're equal</returns>
        public override bool Equals(object obj)
        {
            // Equality compares the timestamp and both statuses. IsPredicted is left out.
            FemaleAnimalStatusChangeEvent other = obj as FemaleAnimalStatusChangeEvent;
            if (other == null)
                return false;
            else
                return (   this.iStatusChangedTimeStamp == other.iStatusChangedTimeStamp
                        && this.iNewStatus == other.iNewStatus
                        && this.iOldStatus == other.iOldStatus);
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populate SerializationInfo with data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">
        /// The caller does not have the required permission.
        ///</exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The enums are stored with their type given explicitly, matching the GetValue calls
            // with typeof(CalendarStatus) below.
            info.AddValue("iNewStatus", this.iNewStatus, typeof(CalendarStatus));
            info.AddValue("iOldStatus", this.iOldStatus, typeof(CalendarStatus));
            info.AddValue("iStatusChangedTimeStamp", this.iStatusChangedTimeStamp);
            info.AddValue("iIsPredicted", this.iIsPredicted);
        }
        #endregion

        #region Serialization Constructor

        private FemaleAnimalStatusChangeEvent(SerializationInfo info, StreamingContext context)
        {
            // The two statuses and the timestamp are read outside any try block. If any of them is
            // missing, the exception propagates and deserialization fails.
            this.iNewStatus = (CalendarStatus)info.GetValue("iNewStatus", typeof(CalendarStatus));
            this.iOldStatus = (CalendarStatus)info.GetValue("iOldStatus", typeof(CalendarStatus));
            this.iStatusChangedTimeStamp = info.GetDateTime("iStatusChangedTimeStamp");
            // Only IsPredicted is optional. If it is absent, the event loads with IsPredicted
            // false.
            try
            {
                this.iIsPredicted = info.GetBoolean("iIsPredicted");
            }
            catch
            {
            }
        }
        #endregion
    }
}
