using System;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    /// <summary>
    /// A single log entry
    /// </summary>
    public class MicroM5LogEntry
    {
        /// <summary>
        /// M5 version format
        /// </summary>
        public ushort Version { get; set; }
        /// <summary>
        /// Log time
        /// </summary>
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Source stall
        /// </summary>
        public ushort Source { get; set; }
        /// <summary>
        /// M5 message ID
        /// </summary>
        public ushort EventID { get; set; }
        /// <summary>
        /// Length of the message
        /// </summary>
        public ushort EntryLength { get; set; }
        /// <summary>
        /// Log message
        /// </summary>
        public string Entry { get; set; }
        /// <summary>
        /// Log counter
        /// </summary>
        public uint EventNumber { get; set; }
        /// <summary>
        /// True if the text may contain an issue
        /// </summary>
        public bool Highlight { get; set; }
    }
}
