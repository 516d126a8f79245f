using System;
using System.Collections.Generic;
using System.Threading;

namespace TELLETIA.Micro.Data.Threading
{
    // Holds references to executing threads running in the current app domain,
    // avoids duplication with the name and decouples the referencing of the threads
    // from the owner class.
    [Obsolete]
    public class SystemThreadPool
    {
        // List of threads
        private List<SystemThread> iThreads = new List<SystemThread>();

        /// <summary>
        /// The constructor is private so Instance is the only pool.
        /// </summary>
        private SystemThreadPool() { }


        /// <summary>
        /// Gets the current application domain instance, this is implemented as a singleton.
        /// </summary>
        public static SystemThreadPool Instance
        {
            // The nested class gives lazy, one-time initialisation of the single instance.
            get { return NestedSystemThreadPool.instance; }
        }

        #region Thread pool helper methods

        /// <summary>
        /// Determines whether a thread ID and or name is a member of this AppDomain instance
        /// </summary>
        public Boolean ThreadIsMember(Thread t)
        {
            return ThreadIsMember(t.ManagedThreadId);
        }

        /// <summary>
        /// Determines whether a thread ID and or name is a member of this AppDomain instance
        /// </summary>
        public Boolean ThreadIsMember(int Id)
        {
            // The list is locked so that adds and removes on other threads cannot interfere.
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            { if (iThreads[i].Equals(Id)) { return true; } }
            return false;
        }

        /// <summary>
        /// Determines whether a thread ID and or name is a member of this AppDomain instance
        /// </summary>
        public Boolean ThreadIsMember(String name)
        {
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            { if (iThreads[i].Equals(name)) { return true; } }
            return false;
        }

        /// <summary>
        /// Gets a thread based on its owner, otherwise returns false
        /// </summary>
        public Boolean TryGetThreadByOwner(Object owner, out SystemThread thread)
        {
            // Throws if a pool entry has a null owner; the first match wins.
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            {
                SystemThread st = iThreads[i];
                if (st.ThreadOwner.Equals(owner))
                {
                    thread = st;
                    return true;
                }
            }
            thread = null;
            return false;
        }

        /// <summary>
        /// Gets a thread based on its Id, otherwise returns false
        /// </summary>
        public Boolean TryGetThreadById(int id, out SystemThread thread)
        {
            // Returns the first entry whose managed id matches.
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            {
                SystemThread st = iThreads[i];
                if (st.Equals(id))
                {
                    thread = st;
                    return true;
                }
            }
            thread = null;
            return false;
        }

        /// <summary>
        /// Gets a thread based on its name, otherwise returns false
        /// </summary>
        public Boolean TryGetThreadByName(String name, out SystemThread thread)
        {
            // Matches any of the thread's names.
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            {
                SystemThread st = iThreads[i];
                if (st.Equals(name))
                {
                    thread = st;
                    return true;
                }
            }
            thread = null;
            return false;
        }

        /// <summary>
        /// Gets a thread based on any of its names, otherwise returns false
        /// </summary>
        public Boolean TryGetThreadByAnyName(String[] names, out SystemThread thread)
        {
            // Scans by thread first, so the first matching thread wins even if a later name in the
            // array would match an earlier thread.
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            {
                SystemThread st = iThreads[i];
                foreach (String name in names)
                {
                    if (st.Equals(name))
                    {
                        thread = st;
                        return true;
                    }
                }
            }
            thread = null;
            return false;
        }

        /// <summary>
        /// Enqueues a message to any thread using its name, otherwise returns false;
        /// </summary>
        public Boolean TryEnqueueMessage(String name, SystemThreadMessage m)
        {
            SystemThread thread;
            if (TryGetThreadByName(name, out thread))
            {
                // Whether the message is queued or passed to handlers depends on whether the
                // target has handlers attached.
                thread.EnqueueMessage(m);
                return true;
            }
            return false;
        }

        #endregion

        #region Lifetime methods

        /// <summary>
        /// Adds a thread to the pool, useful if the thread is remotely created or
        /// this is IIS, then just add the thread for bookkeeping
        /// </summary>
        public SystemThread Add(object owner, String name)
        {
            // An owner that is already registered gets an extra name instead of a duplicate entry.
            SystemThread t = null;
            lock (iThreads)
            if (TryGetThreadByOwner(owner, out t))
            {
                t.Names.Add(name);
            }
            else
            {
                // This wraps the calling thread, so the entry's id is the id of whichever thread
                // calls Add.
                t = new SystemThread(owner, name);
                iThreads.Add(t);
            }
            return t;
        }

        /// <summary>
        /// The same thread can be added more than once; Remove by id clears every copy.
        /// </summary>
        public void Add(SystemThread t)
        {
            lock (iThreads) iThreads.Add(t);
        }

        /// <summary>
        /// Removes a thread from the pool as soon as the thread task finishes
        /// </summary>
        public void Remove(int threadID)
        {
            // Stepping the index back after RemoveAt keeps entries that slide into the removed
            // slot from being skipped.
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            {
                if (iThreads[i].ManagedThreadId == threadID)
                {
                    iThreads.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Removes a thread from the pool as soon as the thread task finishes
        /// </summary>
        public void Remove(String name)
        {
            // Removes every entry that has the name, even when the name is only one of several.
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            {
                if (iThreads[i].Names.Contains(name))
                {
                    iThreads.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Creates and starts a managed thread for the owner.
        /// </summary>
        public static SystemThread QueueUserWorkItem(Object owner, String Name,
            SystemThreadMainMethod target, SystemThreadMessageMethod messageTarget)
        {
            // Create the thread for the class
            SystemThread t = new SystemThread(owner, Name, target, messageTarget);
            Instance.Add(t);

            // Return the managed thread
            return t;
        }

        // Closes all of the threads contained within the application domain except for the currently executing thread
        public void AbortAll()
        {
            // Threads that are aborted stay in the list until their own runner removes them.
            lock (iThreads)
            for (int i = 0; i < iThreads.Count; i++)
            {
                SystemThread t = iThreads[i];
                // The calling thread is skipped so it does not abort itself.
                if (t.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
                { t.Owner.Abort(); }
            }
        }
        #endregion

        /// <summary>
        /// The empty static constructor stops the type being marked beforefieldinit, so the
        /// instance is created only when it is first accessed.
        /// </summary>
        private class NestedSystemThreadPool
        {
            // this is the singleton instance that is created when this class is
            //   initialized. Static initializers are executed before any static
            //   methods are called or static fields are accessed, and they are 
            //   executed only once per AppDomain.
            internal static readonly SystemThreadPool instance = new SystemThreadPool();

            static NestedSystemThreadPool() { }
        }
    }
}
