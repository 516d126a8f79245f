/*
 * Obsolete handler signature for events that carry a SystemThreadMessage.
 */
using System;

namespace TELLETIA.Micro.Data.Threading
{
    [Obsolete]
    public delegate void SystemThreadMessageEventHandler( object sender, SystemThreadMessage e );
}
