using System;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    /// <summary>
    /// A medical, toilettal or other event that happens more than once.
    /// </summary>
    public interface IAnimalHistoryEvent
    {
        /// <summary>
        /// Identifies the type of occurence.
        /// </summary>
        AnimalHistoryEventTypes EventType { get; }

        /// <summary>
        /// Time stamp for this occurence.
        /// </summary>
        DateTime EventTimeStamp { get; set; }

        bool IsPredicted { get; set; }

        /// <summary>
        /// AnimalHistoryEventCollection calls this in Remove and RemoveAt, before the entry leaves
        /// its list.
        /// </summary>
        void Delete();
    }
}
