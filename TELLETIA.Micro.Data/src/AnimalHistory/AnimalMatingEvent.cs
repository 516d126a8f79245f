using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    /// <summary>
    /// This class encapsulates mating information events
    /// </summary>
    [Serializable()]
    public class AnimalMatingEvent : IAnimalHistoryEvent, ISerializable
    {
        #region Fields

        /// <summary>
        /// Defaults to the current time when the event is created. The serialization constructor
        /// overwrites it when the stored entry reads.
        /// </summary>
        DateTime iStatusChangedTimeStamp    = DateTime.Now;
        private bool iIsPredicted           = false;

        /// <summary>
        /// GUID referring to the female involved in this mating
        /// </summary>
        private Guid iFemaleGUID = Guid.Empty;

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
                return AnimalHistoryEventTypes.MatingInformation;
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
        /// GUID referring to the female involved in this mating
        /// </summary>
        public Guid FemaleGUID
        {
            get
            {
                return iFemaleGUID;
            }
            set
            {
                iFemaleGUID = value;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">GUID of the female involved in this mating</param>
        public AnimalMatingEvent(Guid id)
        {
            // The female's GUID is the only value set here. The timestamp keeps its creation-time
            // default unless EventTimeStamp is assigned.
            iFemaleGUID = id;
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
            // Two events are equal only when both the timestamp and the female GUID match.
            // IsPredicted is ignored, so a predicted event and a real one can compare equal.
            AnimalMatingEvent other = obj as AnimalMatingEvent;
            if (other == null)
                return false;
            else
                return (   this.iStatusChangedTimeStamp == other.iStatusChangedTimeStamp
                        && this.iFemaleGUID == other.iFemaleGUID);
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
            // These key names must match the ones read in the serialization constructor, or
            // restoring stops at the first mismatch.
            info.AddValue("iStatusChangedTimeStamp", this.iStatusChangedTimeStamp);
            info.AddValue("iIsPredicted", this.iIsPredicted);
            // The female GUID is stored under the key "iMaleGUID", and the constructor reads it
            // back under that same key. Renaming the key on only one side loses the value.
            info.AddValue("iMaleGUID", iFemaleGUID);
        }
        #endregion

        #region Serialization Constructor

        private AnimalMatingEvent(SerializationInfo info, StreamingContext context)
        {
            // Only SerializationException is caught. Fields read before the failure keep their
            // restored values, and later ones keep their defaults; for example, a missing GUID
            // stays Guid.Empty.
            try
            {
                this.iStatusChangedTimeStamp = info.GetDateTime("iStatusChangedTimeStamp");
                this.iIsPredicted = info.GetBoolean("iIsPredicted");
                this.iFemaleGUID = (Guid)info.GetValue("iMaleGUID", typeof(Guid));
            }
            catch (SerializationException)
            {
            }
        }
        #endregion
    }
}
