/*
 * Obsolete message kinds for the system thread, covering stalls, gates, scanning, feeding, tag
 * identification and milk yield. Unknown is zero, and the other values follow in declared order,
 * so inserting a member would renumber the ones after it.
 */
using System;

namespace TELLETIA.Micro.Data.Threading
{
    [Obsolete]
    public enum SystemThreadMessageTypes
    {
        Unknown = 0,
        SetAnimalInStall,
        Gate_UnlinkedCow,
        Gate_LinkedCow,
        Gate_LockingChanged,
        StartScanning,
        StopScanning,
        StepStall,
        StepBack,
        ChangeSide,
        FeedStall,
        FeedCow,
        BatchFeedStalls,
        InsertCowInSide,
        DeleteCowFromSide,
        RotaryStallTagRead,
        RotaryAnimalIdentifiedBySensor,
        ScanStall,
        SetNoAnimalInStall,
        SetUnlinkedAnimalInStall,
        RequestAnimalsInParlour,
        TagIdentificationEvent,
        ScanningState,
        MilkYieldUpdate,
    }
}
