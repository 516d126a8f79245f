using TELLETIA.Micro.Settings;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ThreadState = System.Threading.ThreadState;

namespace TELLETIA.Micro.Data.Threading
{
    // Extends the normal thread class, this allows comparisons to an ID or name provided on creation of
    // the thread
    [Obsolete]
    public class SystemThread : IComparable, IComparable<int>, IEquatable<int>
    {
        // The thread, of course
        private Thread iThread;

        // The owner of the thread which is invoked for each loop of every thread
        private SystemThreadMainMethod iThread_MainMethod;

        // The owner of the message queue which is invoked for each loop of every thread
        private SystemThreadMessageMethod iThread_MessageMethod;

        // The thread owner object
        private object iThreadOwner;

        /// <summary>
        /// Returns the owner object passed in at construction; the pool's lookup by owner compares
        /// against this value.
        /// </summary>
        public object ThreadOwner
        {
            get { return iThreadOwner; }
        }

        // Thread runner method - invokes the delegates if they are not null
        private void ThreadRunner()
        {
            // One args object lives for the whole life of the thread, so a ContinueRunning set to
            // false by the main method stays false and ends the loop.
            SystemThreadMainMethodArgs e = new SystemThreadMainMethodArgs(this);

            // See if the thread should be running
            iThreadState = ThreadState.Running;
            while (true)
            {
                SystemThreadMessage m;
                // Invoke the main processing thread
                if (iThread_MainMethod != null)
                {
                    // An exception from the main method is logged and the loop goes on, so a
                    // single failing pass does not end the thread.
                    try
                    { iThread_MainMethod(e); }
                    catch (Exception o)
                    {
                        String t = String.Format("Thread {0} : {1} Exception: {2}", (iNames.Count > 0
                            ? iNames[0] : "Unknown"), iThread.ManagedThreadId, o.ToString());
                        EventLogWriter.WriteEntry(t, EventLogEntryType.Error);
                    }
                }

                // See if we can dequeue a message
                m = null;
                // The message is peeked, not dequeued, so the handler can leave it at the head of
                // the queue by clearing Remove; it is then handed over again on the next pass.
                if (iMessagesQueue.TryPeek(out m))
                {
                    // Remove defaults to true, so a handler that ignores the args consumes the
                    // message.
                    SystemThreadMessageMethodArgs args = new SystemThreadMessageMethodArgs(m);
                    if (iThread_MessageMethod != null)
                    {
                        // An exception from the message handler is logged like one from the main
                        // method, and the message is removed unless the handler cleared Remove.
                        try
                        { iThread_MessageMethod(e, args); }
                        catch (Exception o)
                        {
                            String t = String.Format("Thread {0} : {1} Exception: {2}", (iNames.Count > 0
                                ? iNames[0] : "Unknown"), iThread.ManagedThreadId, o.ToString());
                            EventLogWriter.WriteEntry(t, EventLogEntryType.Error);
                        }
                    }

                    // If the message was not removed we need to do something, it could be a submessage posted deliberately
                    if (iThread_MessageMethod == null || args.Remove)
                    { iMessagesQueue.TryDequeue(out m); }
                }

                // See if we should be stopping or running
                if ((!e.ContinueRunning) || (iThreadState == ThreadState.AbortRequested ||
                    iThreadState == ThreadState.StopRequested))
                {
                    // We're the only ones that can update the thread state to stopping, so this is safe
                    if (iThreadState == ThreadState.AbortRequested)
                    { iThreadState = ThreadState.Aborted; }
                    else
                    { iThreadState = ThreadState.Stopped; }

                    // Remove the thread from the system tread pool so it can be garbage collected
                    SystemThreadPool.Instance.Remove(iThread.ManagedThreadId);
                    // Returning ends this thread; Continue can then start a fresh thread for the
                    // same object, with a new managed id.
                    return;
                }

                // See if the thread should be resumed, we do nothing here but sleep, we could use
                // wait and join if the call to resume was sent on a different thread

                // Must update the thread state here after compares have taken place and everything else
                if (iThreadState == ThreadState.SuspendRequested)
                {
                    // At the point of setting the suspended state the thread is actually paused until
                    // we get out of this compare block, therefore we request suspended from the requesting thread,
                    // wait for suspended which means the target thread has stopped all refreshes and display operations
                    // then set the thread to suspend and then whilst the requesting thread is processing
                    // it will call resume which will set the thread to running.  See if we're not running
                    iThreadState = ThreadState.Suspended;
                    // This polls every 100 ms until another thread calls Continue; Stop alone does
                    // not end this wait, because the state must first leave Suspended.
                    while (iThreadState == ThreadState.Suspended)
                    {
                        // Might be saner to use a signalling method, but that makes the implementation bigger
                        Thread.Sleep(100);
                    }
                }
            }
        }

        // Call stop; this will set the stopping flag which will force the thread to terminate on the next sleep
        public void Stop()
        {
            // Stop from any state except Stopped overwrites the state, including a pending pause
            // or suspend request.
            if (iThreadState != ThreadState.Stopped)
            {
                iThreadState = ThreadState.StopRequested;
                // The first name is used in every log line; the fallback text is only used if the
                // name list is empty.
                String s = String.Format("Thread {0} : {1} Stop Requested", (iNames.Count > 0
                    ? iNames[0] : "Unknown"), iThread.ManagedThreadId);
                EventLogWriter.WriteEntry(s, EventLogEntryType.Information);
            }
        }

        // Call pause; this will request the thread to suspend on its next loop
        public void Pause()
        {
            // A second call while a pause is already requested just logs the request again.
            if (iThreadState != ThreadState.Suspended)
            {
                iThreadState = ThreadState.SuspendRequested;
                String s = String.Format("Thread {0} : {1} Pause Requested", (iNames.Count > 0
                    ? iNames[0] : "Unknown"), iThread.ManagedThreadId);
                EventLogWriter.WriteEntry(s, EventLogEntryType.Information);
            }
        }

        // Call pause; this will request the thread to suspend on its next loop, optionally waiting for it
        public bool Pause(bool blocking)
        {
            // Returns false only when the target is still in SuspendRequested after a minute; in
            // every other case it returns true.
            if (iThreadState != ThreadState.Suspended)
            {
                iThreadState = ThreadState.SuspendRequested;
                String s = String.Format("Thread {0} : {1} Pause Requested", (iNames.Count > 0
                    ? iNames[0] : "Unknown"), iThread.ManagedThreadId);
                EventLogWriter.WriteEntry(s, EventLogEntryType.Information);

                // If blocking is requested we remain in this if loop, just breaking out after 1 minute in
                // case the thread has been unresponsive
                if (blocking)
                {
                    // DateTime.Now is wall-clock time, so a clock change during the wait shortens
                    // or stretches the one-minute limit.
                    DateTime d = DateTime.Now;
                    // The loop ends once the target thread moves to Suspended, or to any other
                    // state set by Stop or Continue.
                    while (iThreadState == ThreadState.SuspendRequested)
                    {
                        // For example, a request made at 10:00:00 times out on the first check at
                        // or after 10:01:00.
                        TimeSpan t = DateTime.Now.Subtract(d);
                        // Must not have resumed within a minute, just return the flag
                        if (t.TotalMinutes >= 1)
                        {
                            return false;
                        }
                        // Pumping messages lets a UI thread that calls this stay responsive while
                        // it waits.
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }
                }
            }
            return true;
        }

        // Call continue; this will set the thread to running, this must be called from a different thread
        // as the thread being resumed has suspended processing
        public void Continue()
        {
            // Continue from SuspendRequested or StopRequested cancels the pause or stop before the
            // target thread reaches it, so no second thread starts beside the one still running.
            if (iThreadState == ThreadState.Suspended || iThreadState == ThreadState.SuspendRequested ||
                iThreadState == ThreadState.StopRequested)
            {
                iThreadState = ThreadState.Running;
                String s = String.Format("Thread {0} : {1} Continue Requested", (iNames.Count > 0
                    ? iNames[0] : "Unknown"), iThread.ManagedThreadId);
                EventLogWriter.WriteEntry(s, EventLogEntryType.Information);
                return;
            }

            // A new thread has to be started
            if (iThreadState != ThreadState.Running)
            {
                // Any state other than Running or a suspend state, such as Stopped, Aborted or
                // Unstarted, causes a new thread to be started over ThreadRunner.
                iThread = new Thread(new ThreadStart(ThreadRunner));
                // Uses the same priority and first name as the threads created by the constructor.
                iThread.Priority = ThreadPriority.AboveNormal;
                if (iNames.Count > 0)
                { iThread.Name = Names[0]; }
                iThread.Start();
                String s = String.Format("Thread {0} : {1} Continue Requested, New thread invoked", (iNames.Count > 0
                    ? iNames[0] : "Unknown"), iThread.ManagedThreadId);
                EventLogWriter.WriteEntry(s, EventLogEntryType.Information);
            }
        }

        // Thread states
        public bool IsBusy() { return iThreadState == ThreadState.Running; }

        /// <summary>
        /// This reports true only once the target thread has reached its pause point, not while the
        /// request is still pending.
        /// </summary>
        public bool IsPaused() { return iThreadState == ThreadState.Suspended; }

        /// <summary>
        /// This is for threads that run their own loop instead of ThreadRunner; it blocks the
        /// calling thread until Continue and returns true after the resume.
        /// </summary>
        public bool IsPauseRequested()
        {
            if (iThreadState == ThreadState.SuspendRequested)
            {
                // The calling thread is the one being paused, so this must be called from the
                // target thread itself.
                iThreadState = ThreadState.Suspended;
                String s = String.Format("Thread {0} : {1} Paused", (iNames.Count > 0
                    ? iNames[0] : "Unknown"), iThread.ManagedThreadId);
                EventLogWriter.WriteEntry(s, EventLogEntryType.Information);

                // Polls every 100 ms; a Stop call also releases it, because Stop changes the state
                // away from Suspended.
                while (iThreadState == ThreadState.Suspended)
                {
                    Thread.Sleep(100);
                }

                s = String.Format("Thread {0} : {1} Resumed", (iNames.Count > 0
                    ? iNames[0] : "Unknown"), iThread.ManagedThreadId);
                EventLogWriter.WriteEntry(s, EventLogEntryType.Information);

                return true;
            }
            return false;
        }

        // Message queue for accepting messages from other threads
        private ConcurrentQueue<SystemThreadMessage> iMessagesQueue = new ConcurrentQueue<SystemThreadMessage>();

        // The state of the thread
        private ThreadState iThreadState = ThreadState.Unstarted;

        // List of subscribers
        private List<SystemThread> iConsumers = new List<SystemThread>();

        // List of names
        private List<String> iNames = new List<String>();

        // Construct with parent objects - for the owner
        public SystemThread(Object owner, String name)
        {
            // This wraps the thread that calls the constructor and starts nothing; the state stays
            // Unstarted until Continue.
            iThread = Thread.CurrentThread;
            if (name == null)
                iNames.Add("Unknown:" + Thread.CurrentThread.ManagedThreadId.ToString());
            else
                iNames.Add(name);
            iThreadOwner = owner;
        }

        // Construct with parent objects - for the owner and the built in thread manager
        public SystemThread(Object owner, String name, SystemThreadMainMethod target,
            SystemThreadMessageMethod messageTarget)
        {
            // The delegates must be set before Start, because ThreadRunner reads them on the new
            // thread.
            iThread_MainMethod = target;
            iThread_MessageMethod = messageTarget;
            // SystemThreadPool.QueueUserWorkItem adds the thread to the pool, and ThreadRunner
            // removes it from the pool when it ends.
            iThread = new Thread(new ThreadStart(ThreadRunner));
            iThread.Priority = ThreadPriority.AboveNormal;
            // A null name leaves the thread unnamed, while the name list gets "Unknown:" followed
            // by the id of the calling thread, not the new one.
            iThread.Name = name;
            if (name == null)
                iNames.Add("Unknown:" + Thread.CurrentThread.ManagedThreadId.ToString());
            else
                iNames.Add(name);
            iThreadOwner = owner;
            // Start comes last so the new thread only ever sees fully set fields.
            iThread.Start();
        }

        // Sends a message to all current consumers of this thread
        public event SystemThreadMessageEventHandler MessageEnqueued;

        // Send a message from this thread to its consumers, does not use any publisher subscriber 
        // model - that requires sync objects which are blocking.
        public void EnqueueMessage(SystemThreadMessage m)
        {
            // Fire off any event handlers
            if (MessageEnqueued != null)
            {
                // When handlers are attached the message goes only to them and is not queued, so
                // the queue only fills while no handler is attached.
                try
                { MessageEnqueued(this, m); }
                catch (Exception e)
                {
                    // A handler exception is logged and the message is dropped.
                    String s = String.Format("CORE: EnqueueMessage exception: {0}", e.ToString());
                    EventLogWriter.WriteEntry(s, EventLogEntryType.Error);
                }
            }
            else
            { iMessagesQueue.Enqueue(m); }
        }

        // Adds the thread to the list of consuming threads
        public void RegisterConsumer(SystemThread thread) { iConsumers.Add(thread); }

        // Removes the thread from the list of consuming threads
        public void UnregisterConsumer(SystemThread thread) { iConsumers.Remove(thread); }

        // Sends a message to all sub scribers
        public void SendMessage(SystemThreadMessage message)
        {
            // Each consumer gets the same message instance, not a copy.
            for (int i = 0; i < iConsumers.Count; i++)
            {
                // A consumer that has handlers gets the message through its event instead of its
                // queue.
                iConsumers[i].EnqueueMessage(message);
            }
        }

        /// <summary>
        /// Attempts to dequeue the next available message from the internal queue of messages
        /// </summary>
        public bool TryDequeueMessage(out SystemThreadMessage message) { return iMessagesQueue.TryDequeue(out message); }

        /// <summary>
        /// Attempts to peek the next available message from the internal queue of messages
        /// </summary>
        public bool TryPeekMessage(out SystemThreadMessage message) { return iMessagesQueue.TryPeek(out message); }

        /// <summary>
        /// Returns the thread object itself; AbortAll calls Abort on it.
        /// </summary>
        public Thread Owner
        {
            get { return iThread; }
        }

        /// <summary>
        /// After Continue starts a new thread this id changes, which changes equality and the hash
        /// code.
        /// </summary>
        public int ManagedThreadId
        {
            get { return iThread.ManagedThreadId; }
        }

        public List<String> Names
        {
            get { return iNames; }
        }

        public int CompareTo(Object obj)
        {
            // A null argument throws here, because GetType is called on it.
            if (obj.GetType() == typeof(int))
            {
                int i = (int)obj;
                return CompareTo(i);
            }
            else if (obj.GetType() == typeof(SystemThread))
            {
                SystemThread thread = (obj as SystemThread);
                // Threads are compared by managed id.
                return CompareTo(thread.ManagedThreadId);
            }
            else if (obj.GetType() == typeof(string))
            {
                // A string is compared with the thread's first name, the name ToString shows.
                return String.Compare(iNames.Count > 0 ? iNames[0] : "Unknown", (string)obj);
            }

            // Any other type sorts before this thread.
            return -1;
        }

        public int CompareTo(int other)
        {
            return iThread.ManagedThreadId.CompareTo(other);
        }

        // ID might also be name
        public override bool Equals(Object obj)
        {
            // A null argument throws here, because GetType is called on it.
            if (obj.GetType() == typeof(int))
            {
                int i = (int)obj;
                return Equals(i);
            }
            else if (obj.GetType() == typeof(SystemThread))
            {
                return (obj as SystemThread).ManagedThreadId == ManagedThreadId;
            }
            else if (obj.GetType() == typeof(string))
            {
                // A string matches if it equals any of the names, not only the first one.
                for (int i = 0; i < iNames.Count; i++)
                { if (obj.Equals(iNames[i])) { return true; } }
            }
            return false;
        }

        /// <summary>
        /// Uses the same id as Equals for SystemThread and int, so the two stay consistent while
        /// the thread is unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            return iThread.ManagedThreadId;
        }

        public override string ToString()
        {
            return String.Format("SystemThreadPool Thread ID: {0} - Name: {1}", iThread.ManagedThreadId,
                (iNames.Count > 0 ? iNames[0] : "Unknown"));
        }

        /// <summary>
        /// Used by the pool to look threads up by managed id.
        /// </summary>
        public bool Equals(int other)
        {
            return iThread.ManagedThreadId == other;
        }


        // Need this for synchronous message handling
        public static SystemThread CurrentThread
        {
            get
            {
                // Only threads that are registered in the pool can be found here; a thread started
                // by the constructor with delegates is not added automatically.
                int current = Thread.CurrentThread.ManagedThreadId;
                SystemThread st;
                if (SystemThreadPool.Instance.TryGetThreadById(current, out st))
                {
                    return st;
                }
                else
                {
                    // This property throws rather than returning null.
                    throw new Exception("The current thread is not a member of the system thread pool");
                }
            }
        }
    }
}
