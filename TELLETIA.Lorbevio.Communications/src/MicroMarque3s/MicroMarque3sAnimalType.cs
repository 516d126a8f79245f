/*
 * Species codes 0 to 2; Cows is 0, so HasFlag(Cows) is always true, and == is the test to use.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    [Flags]
    public enum MicroMarque3sAnimalType : byte
    {
        Cows = 0,
        Sheep = 1,
        Goats = 2
    }
}
