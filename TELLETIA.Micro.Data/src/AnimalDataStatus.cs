using System;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Numbers are explicit, and an unassigned value reads as Unknown (0).
    /// </summary>
    [Serializable]
    public enum AnimalDataStatus
    {
        Unknown = 0,
        Deleted = 1,
        Current = 2,
        Archived = 3,
        // An animal that has calved again; the warning-flag import leaves it so.
        Recalved = 4,
        // A new animal not yet sent to the out-of-parlour feeder.
        Added = 5
    }
}
