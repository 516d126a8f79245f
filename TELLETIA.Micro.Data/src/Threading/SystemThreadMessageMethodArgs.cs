/*
 * Wraps the message ThreadRunner peeked from the queue for the message handler; a new instance is
 * made for each message pass.
 */
using System;

namespace TELLETIA.Micro.Data.Threading
{
    [Obsolete]
    public class SystemThreadMessageMethodArgs : EventArgs
    {
        // The message
        private SystemThreadMessage iMessage;

        public SystemThreadMessage Message
        {
            get { return iMessage; }
            set { iMessage = value; }
        }

        /// <summary>
        /// True by default, even if the handler throws; set false and the message stays at the
        /// queue head for the next loop.
        /// </summary>
        private bool iRemove = true;
        public bool Remove
        {
            get { return iRemove; }
            set { iRemove = value; }
        }

        public SystemThreadMessageMethodArgs(SystemThreadMessage m)
        { iMessage = m; }
    }
}
