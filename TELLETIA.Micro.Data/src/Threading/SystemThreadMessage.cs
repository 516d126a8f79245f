using TELLETIA.Micro.Settings;

using System;
using System.Threading;

namespace TELLETIA.Micro.Data.Threading
{
    /// <summary>
    /// A message passed between threads
    /// </summary>
    [Obsolete]
    public class SystemThreadMessage : EventArgs
    {
        /// <summary>
        /// Starts unsignalled and is created for every message, so a sender can wait for the
        /// receiver to signal after handling.
        /// </summary>
        private AutoResetEvent iWaitHandle;
        private Animal iAnimal;
        private String iTagCode;
        /// <summary>
        /// -1 is the default scan group used by the constructors that take no scan group.
        /// </summary>
        private int iScanGroup = -1;
        private int iStall;
        private float iRation;
        private float iYield;
        private float iConductivity;
        private SystemThreadMessageTypes iMessageType;
        private Boolean iCancel;

        // The sender
        private SystemThread iSender;

        /// <summary>
        /// Message Object
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e)
        {
            // Every other constructor chains to this one, so each message has a wait handle and a
            // type.
            iWaitHandle = new AutoResetEvent(false);
            iMessageType = e;

            SystemThread st;
            // The sender stays null when the creating thread is not in the pool.
            if (SystemThreadPool.Instance.TryGetThreadById(Thread.CurrentThread.ManagedThreadId, out st))
            {
                iSender = st;
            }
        }

        // Animal with which message is associated
        public SystemThreadMessage(SystemThreadMessageTypes e, Animal animal)
            : this(e, animal, -1, 0)
        { }

        /// <summary>
        /// The animal can be null, and TagCode then falls back to an empty string.
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e, Animal animal, int scanGroup, int stall)
            : this(e)
        {
            iAnimal = animal;
            iScanGroup = scanGroup;
            iStall = stall;
        }

        /// <summary>
        /// Yield and conductivity messages carry no ration, so the ration stays at 0.
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e, Animal animal, int scanGroup, int stall, float yield, float conductivity)
           : this(e)
        {
            iAnimal = animal;
            iScanGroup = scanGroup;
            iStall = stall;
            iYield = yield;
            iConductivity = conductivity;
        }

        /// <summary>
        /// Message Object
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e, String tag)
            : this(e, tag, -1, 0)
        { }

        /// <summary>
        /// A tag set here takes precedence over the animal's tag in TagCode.
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e, String tag, int scanGroup, int stall)
            : this(e)
        {
            iTagCode = tag;
            iScanGroup = scanGroup;
            iStall = stall;
        }

        /// <summary>
        /// Message Object
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e, int scanGroup)
            : this(e, scanGroup, 0, 0)
        { }

        /// <summary>
        /// Message Object
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e, int scanGroup, int stall)
            : this(e, scanGroup, stall, 0)
        { }

        /// <summary>
        /// Message Object
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e, int stall, float ration)
            : this(e, -1, stall, ration)
        { }

        /// <summary>
        /// Every constructor that takes ints ends here; for example, (e, 5) gives scan group 5,
        /// stall 0 and ration 0.
        /// </summary>
        public SystemThreadMessage(SystemThreadMessageTypes e, int scanGroup, int stall, float ration)
            : this(e)
        {
            iScanGroup = scanGroup;
            iStall = stall;
            iRation = ration;
        }

        /// <summary>
        /// Gets the wait handle for the event
        /// </summary>
        public AutoResetEvent WaitHandle
        {
            get { return iWaitHandle; }
        }

        /// <summary>
        /// Gets the animal for this message
        /// </summary>
        public Animal Animal
        {
            get { return iAnimal; }
        }

        /// <summary>
        /// Determines whether the animal is female
        /// </summary>
        public bool AnimalIsFemale()
        {
            // False when no animal is set.
            return iAnimal is FemaleAnimal;
        }

        /// <summary>
        /// Determines whether the animal is male
        /// </summary>
        public bool AnimalIsMale()
        {
            // False when no animal is set.
            return iAnimal is MaleAnimal;
        }

        /// <summary>
        /// Gets the tag for this message
        /// </summary>
        public String TagCode
        {
            // The order is the explicit tag, then the animal's tag, then an empty string, so this
            // never returns null unless the animal's own tag is null.
            get { if (iTagCode != null) { return iTagCode; } else if (iAnimal != null) { return iAnimal.TagCode; } return ""; }
        }

        /// <summary>
        /// Gets the scan group for this message
        /// </summary>
        public int ScanGroup
        {
            // -1 unless a scan group was given.
            get { return iScanGroup; }
        }

        /// <summary>
        /// Gets the stall for this message
        /// </summary>
        public int Stall
        {
            get { return iStall; }
        }

        /// <summary>
        /// Gets the ration for this message
        /// </summary>
        public float Ration
        {
            get { return iRation; }
        }

        /// <summary>
        /// Gets the yield for this message
        /// </summary>
        public float Yield
        {
            get { return iYield; }
        }

        /// <summary>
        /// Gets the conductivity for this message
        /// </summary>
        public float Conductivity
        {
            get { return iConductivity; }
        }

        /// <summary>
        /// Gets the message type
        /// </summary>
        public SystemThreadMessageTypes MessageType
        {
            get { return iMessageType; }
        }

        /// <summary>
        /// Gets or sets the cancel value
        /// </summary>
        public Boolean Cancel
        {
            // The handling code reads and writes this flag; nothing in these files acts on it.
            get { return iCancel; }
            set { iCancel = value; }
        }

        /// <summary>
        /// Gets or sets the sending thread
        /// </summary>
        public SystemThread Sender
        {
            get { return iSender; }
            // The setter can override the sender found from the pool at construction.
            set { iSender = value; }
        }
    }
}
