/*
 * Obsolete delegate that handles a system thread message with its arguments.
 */
using System;

namespace TELLETIA.Micro.Data.Threading
{
    [Obsolete]
    public delegate void SystemThreadMessageMethod( SystemThreadMainMethodArgs sender, SystemThreadMessageMethodArgs e );
}
