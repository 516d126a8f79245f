/*
 * Uses the same seven low flag bits as MicroMarque3sFlagsSetting, plus clearing options at bits 8
 * and 9 (256, 512), which need more than a byte.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    [Flags]
    public enum MicroMarque3sGateFlagsSetting
    {
        None = 0,
        AI = 1,
        VET = 2,
        MAS = 4,
        DRY = 8,
        TEST = 16,
        BULL = 32,
        SLOW = 64,
        ClearDuringHouseKeeping = 256,
        ClearAfterSorting = 512,

    }
}
