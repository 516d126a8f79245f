/*
 * Event data shared by every MicroM5 UDP message: sender address and a settable Cancel flag.
 */
using System;
using System.Net;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5MessageBase : EventArgs
    {
        public bool Cancel { get; set; }
        public IPAddress IPAddress { get; set; }
    }
}
