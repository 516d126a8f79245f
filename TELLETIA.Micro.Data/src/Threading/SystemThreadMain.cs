/*
 * Obsolete delegate for a system thread's main method.
 */
using System;

namespace TELLETIA.Micro.Data.Threading
{
    [Obsolete]
    public delegate void SystemThreadMainMethod( SystemThreadMainMethodArgs sender );
}
