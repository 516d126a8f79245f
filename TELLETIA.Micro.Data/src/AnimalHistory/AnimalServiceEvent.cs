using System;
using System.Runtime.Serialization;
using System.Text;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    /// <summary>
    /// This class encapsulates service events that can occur when a cow has a status
    /// of Service
    /// </summary>
    [Serializable()]
    public class AnimalServiceEvent : IAnimalHistoryEvent, ISerializable
    {
        #region Fields

        /// <summary>
        /// Defaults to creation time. The constructors do not set it, so callers set EventTimeStamp
        /// when they need another time.
        /// </summary>
        private DateTime iStatusChangedTimeStamp = DateTime.Now;
        private bool iIsPredicted = false;

        /// <summary>
        /// A value of 0 is whichever AnimalServiceEventType member has that number, if any.
        /// </summary>
        private AnimalServiceEventType iServiceType = 0;
        /// <summary>
        /// The string fields start empty instead of null. The GUID constructor leaves MaleCode
        /// empty.
        /// </summary>
        private string iMaleCode = "";
        private Decimal iSemenUsed = 0.0M;
        private string iOperatorName = "";

        /// <summary>
        /// GUID refering to the male with which this female has mated
        /// </summary>
        private Guid iMaleGUID = Guid.Empty;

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
                return AnimalHistoryEventTypes.Service;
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
        { }

        /// <summary>
        /// Type of service event
        /// </summary>
        public AnimalServiceEventType ServiceType
        {
            get
            {
                return iServiceType;
            }
            set
            {
                iServiceType = value;
            }
        }

        /// <summary>
        /// Brandnumber of the male used during service
        /// </summary>
        public string MaleCode
        {
            get
            {
                return iMaleCode;
            }
            set
            {
                iMaleCode = value;
            }
        }

        /// <summary>
        /// Amount of semen used during artificial insemination
        /// </summary>
        public decimal SemenUsed
        {
            get
            {
                return iSemenUsed;
            }
            set
            {
                iSemenUsed = value;
            }
        }

        /// <summary>
        /// Name of the operator that processed the data
        /// </summary>
        public string OperatorName
        {
            get
            {
                return iOperatorName;
            }
            set
            {
                iOperatorName = value;
            }
        }

        /// <summary>
        /// GUID referring to the male with which this female mated
        /// </summary>
        public Guid MaleGUID
        {
            get
            {
                return iMaleGUID;
            }
            set
            {
                iMaleGUID = value;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Type of service</param>
        /// <param name="maleCode">String describing the male to AI with</param>
        public AnimalServiceEvent(AnimalServiceEventType type, string maleCode)
        {
            // This constructor sets only the type and the male code, so MaleGUID stays Guid.Empty
            // and MaleIsPresentInHerd returns false.
            iServiceType = type;
            iMaleCode = maleCode;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Type of service</param>
        /// <param name="id">GUID of the male involved in this service</param>
        public AnimalServiceEvent(AnimalServiceEventType type, Guid id)
        {
            // This constructor sets the type and the GUID, so MaleCode stays empty.
            iServiceType = type;
            iMaleGUID = id;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// This methods checks whether the male specified for this event is present
        /// in the data in this system
        /// </summary>
        /// <returns>Whether male is present in system database</returns>
        public bool MaleIsPresentInHerd()
        {
            // Presence here means only that a non-empty GUID is set. Any GUID other than
            // Guid.Empty counts, whether or not a record for it exists.
            return !iMaleGUID.Equals(Guid.Empty);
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
            // Equality uses the timestamp and the male GUID only. Two code-only events with the
            // same timestamp are equal even when their male codes differ.
            AnimalServiceEvent other = obj as AnimalServiceEvent;
            if (other == null)
                return false;
            else
                return (   this.iStatusChangedTimeStamp == other.iStatusChangedTimeStamp
                        && this.iMaleGUID == other.iMaleGUID);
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
            // The write order matches the read order below. Keys must stay the same on both sides
            // for saved data to load.
            info.AddValue("iStatusChangedTimeStamp", this.iStatusChangedTimeStamp);
            info.AddValue("iIsPredicted", this.iIsPredicted);
            // The enum goes through the object overload and is read back with GetValue using the
            // same type.
            info.AddValue("iServiceType", iServiceType);
            // A null MaleCode is stored as null and reads back as null, which replaces the empty
            // default.
            info.AddValue("iMaleCode", iMaleCode);
            // The decimal is stored exactly and read back with GetDecimal, so no precision is
            // lost.
            info.AddValue("iSemenUsed", iSemenUsed);
            info.AddValue("iOperatorName", iOperatorName);
            info.AddValue("iMaleGUID", iMaleGUID);
        }
        #endregion

        #region Serialization Constructor

        private AnimalServiceEvent(SerializationInfo info, StreamingContext context)
        {
            // Only SerializationException is caught. Each field before the failing key is
            // restored, and the rest keep their defaults; for example, a missing iSemenUsed leaves
            // 0, an empty operator name and Guid.Empty.
            try
            {
                this.iStatusChangedTimeStamp = info.GetDateTime("iStatusChangedTimeStamp");
                this.iIsPredicted = info.GetBoolean("iIsPredicted");
                this.iServiceType = (AnimalServiceEventType)info.GetValue("iServiceType", typeof(AnimalServiceEventType));
                iMaleCode = info.GetString("iMaleCode");
                this.iSemenUsed = info.GetDecimal("iSemenUsed");
                this.iOperatorName = info.GetString("iOperatorName");
                this.iMaleGUID = (Guid)info.GetValue("iMaleGUID", typeof(Guid));
            }
            catch (SerializationException)
            {
            }
        }
        #endregion
    }
}
