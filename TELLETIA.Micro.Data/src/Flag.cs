using System;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Specifies the type of flag.
    /// </summary>
    [Serializable]
    public enum Flag
    {
        /// <summary>
        /// A flag that is set (<c>true</c>).
        /// </summary>
        PersistentTrue,
        /// <summary>
        /// A flag that is reset (<c>false</c>).
        /// </summary>
        PersistentFalse,
        /// <summary>
        /// A flag that is set to a <c>Date</c> and afterwards will have a specific behaviour.
        /// </summary>
        NonPersistentDate,
        /// <summary>
        /// A flag that is set (<c>true</c>) but will be reset immediately after being read.
        /// </summary>
        NonPersistentOneShot,
        /// <summary>
        /// A flag that is set (<c>true</c>) and marked for the controller's warning.
        /// </summary>
        HighAlert
    }
}
