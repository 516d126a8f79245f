/*
 * Flags that select in-parlour, out-of-parlour or both; AllControls is 1|2.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    [Flags]
    public enum MicroM5ProviderControls
    {
        None = 0,
        InParlour = 1,
        OutOfParlour = 2,
        AllControls = 3
    }
}
