/*
 * One bit per animal flag in a byte; bit 7 is unnamed, so combinations run from 0 to 127.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    [Flags]
    public enum MicroMarque3sFlagsSetting : byte
    {
        None = 0,
        AI = 1,
        VET = 2,
        MAS = 4,
        DRY = 8,
        TEST = 16,
        BULL = 32,
        SLOW = 64
    }
}
