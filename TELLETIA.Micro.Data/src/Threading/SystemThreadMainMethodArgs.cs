/*
 * Carries the running SystemThread to the main method; ThreadRunner makes one instance per run and
 * passes it on every loop, so a ContinueRunning change persists.
 */
using System;

namespace TELLETIA.Micro.Data.Threading
{
    [Obsolete]
    public class SystemThreadMainMethodArgs : EventArgs
    {
        // The thread
        private SystemThread iSystemThread;
        public SystemThread SystemThread
        {
            get { return iSystemThread; }
            set { iSystemThread = value; }
        }
        
        // To indicate whether the thread finishes
        private bool iContinueRunning = true;
        /// <summary>
        /// When false, the current pass still handles one message, then the thread ends as Stopped
        /// and leaves the pool.
        /// </summary>
        public bool ContinueRunning
        {
            get { return iContinueRunning; }
            set { iContinueRunning = value; }
        }

        public SystemThreadMainMethodArgs(SystemThread parent)
        { iSystemThread = parent; }
    }
}
