using System;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    /// <summary>
    /// Stall state bits; IsNotEmpty (7) masks the three occupied states, and Scanning is the
    /// separate value 8.
    /// </summary>
    [Flags]
    public enum MicroM5StallStatus : byte
    {
        Empty = 0,
        HasAnimal = 1,
        NoTag = 2,
        UnlinkedTag = 4,
        IsNotEmpty = HasAnimal | NoTag | UnlinkedTag,
        Scanning = 8,
    }
}
