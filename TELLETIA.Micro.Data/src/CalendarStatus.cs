/*
 * Breeding calendar states, in declared order from YoungStock, which is zero, to Deceased.
 */
using System;

namespace TELLETIA.Micro.Data
{
    [Serializable]
    public enum CalendarStatus
    {
        YoungStock,
        Barren,
        InHeat,
        Served,
        Pregnant,
        Aborted,
        Calved,
        DryingOff,
        Dry,
        SteamingUp,
        Unknown,
        Deceased
    }
}
