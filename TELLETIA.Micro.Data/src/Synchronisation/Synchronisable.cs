#region Using Directives...
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
#endregion

namespace TELLETIA.Micro.Data.Synchronisation
{
    /// <summary>
    /// Provides facilities to indirectly synchronise the object using
    /// the objects <see cref="SynchronisationEventHandler"/>s.
    /// </summary>
    public abstract class Synchronisable
    {
        /// <summary>
        /// Synchronisation event which will occur when the object needs uploading.
        /// </summary>
        public event SynchronisationEventHandler UploadRequested;

        /// <summary>
        /// Synchronisation event which will occur when the object needs downloading.
        /// </summary>
        public event SynchronisationEventHandler DownloadRequested;

        /// <summary>
        /// The synchronisable properties of the object.
        /// </summary>
        private Synchronisable[] synchronisables;

        /// <summary>
        /// Provides access to the children of the
        /// <see cref="Synchronisable"/> which require
        /// synchronisation in the graph.
        /// </summary>
        /// <returns>An array of synchronisable properties.</returns>
        private Synchronisable[] GetSynchronisableProperties()
        {
            // The children are read once and cached; a child property that is assigned later is
            // not picked up until this cache is cleared, which nothing here does.
            if (synchronisables == null)
            {
                var properties = new List<Synchronisable>();
                foreach (var prop in GetType().GetProperties())
                {
                    if (typeof(Synchronisable).IsAssignableFrom(prop.PropertyType)
                        && !Attribute.IsDefined(prop, typeof(SynchronisationIgnoreAttribute)))
                    {
                        // Only non-null values are kept, so a property that is null at first
                        // access is left out for good.
                        var s = prop.GetValue(this) as Synchronisable;
                        if (s != null)
                            properties.Add(s);
                    }
                }
                synchronisables = properties.ToArray();
            }
            return synchronisables;
        }

        /// <summary>
        /// Gets/sets whether the synchronisable object graph has
        /// been built.
        /// </summary>
        public Boolean IsBuilt { get; set; }

        /// <summary>
        /// Recursively builds the synchronisable object graph.
        /// </summary>
        public void BuildGraph()
        {
            // The flag is set before recursing so a cycle back to this object stops instead of
            // recursing for ever.
            IsBuilt = true;
            foreach (var synchronisable in GetSynchronisableProperties())
            {
                if (!synchronisable.IsBuilt)
                {
                    // Children that are already built are skipped and get no handlers, so a child
                    // shared with another parent only reports to the first parent that built it.
                    synchronisable.BuildGraph();
                    // Each child's requests are re-raised from this object, so a request travels
                    // up the tree one level per handler.
                    synchronisable.DownloadRequested += new SynchronisationEventHandler(Synchronisable_DownloadRequested);
                    synchronisable.UploadRequested += new SynchronisationEventHandler(Synchronisable_UploadRequested);
                }
            }
        }

        /// <summary>
        /// Recursively destroys the synchronisable object graph.
        /// </summary>
        public void DestroyGraph()
        {
            // The flag is cleared first so cycles end, the same way as in BuildGraph.
            IsBuilt = false;
            foreach (var synchronisable in GetSynchronisableProperties())
            {
                if (synchronisable.IsBuilt)
                {
                    synchronisable.DestroyGraph();
                    // Removing with a new delegate works because delegates over the same method
                    // and instance compare equal.
                    synchronisable.DownloadRequested -= new SynchronisationEventHandler(Synchronisable_DownloadRequested);
                    synchronisable.UploadRequested -= new SynchronisationEventHandler(Synchronisable_UploadRequested);
                }
            }
        }

        /// <summary>
        /// Disables change events.
        /// </summary>
        public void DisableChanges()
        {
            // While changes are disabled, both local requests and requests coming up from children
            // are dropped, not queued.
            iEnableChanges = false;
        }

        /// <summary>
        /// Enables change events.
        /// </summary>
        public void EnableChanges()
        {
            iEnableChanges = true;
        }

        /// <summary>
        /// Enable synchronisation events.
        /// </summary>
        protected Boolean iEnableChanges = true;

        /// <summary>
        /// Propagates an upload event to the parent.
        /// </summary>
        void Synchronisable_UploadRequested(Object sender, SynchronisationEventArgs e)
        {
            if (iEnableChanges)
            {
                // The sender is replaced by this object, but the same args instance travels up, so
                // the name of the member that changed is kept.
                if (UploadRequested != null)
                    UploadRequested(this, e);
            }
        }

        /// <summary>
        /// Propagates a download event to the parent.
        /// </summary>
        void Synchronisable_DownloadRequested(Object sender, SynchronisationEventArgs e)
        {
            if (iEnableChanges)
            {
                if (DownloadRequested != null)
                    DownloadRequested(this, e);
            }
        }

        #region Accessors

        /// <summary>
        /// This method is called when the object has changed, this
        /// will cause the object to be uploaded.
        /// </summary>
        /// <param name="memberName">The name of the member which has changed.</param>
        public void OnChanged([CallerMemberName] String memberName = "")
        {
            // The default member name is the name of the calling property or method.
            if (iEnableChanges)
            {
                if (UploadRequested != null)
                    UploadRequested(this, new SynchronisationEventArgs(memberName));
            }
        }

        /// <summary>
        /// This method is called when the object has become stale, this
        /// will cause the object to be downloaded.
        /// </summary>
        /// <param name="memberName">The name of the member which has become stale.</param>
        public void OnStale([CallerMemberName] String memberName = "")
        {
            if (iEnableChanges)
            {
                if (DownloadRequested != null)
                    DownloadRequested(this, new SynchronisationEventArgs(memberName));
            }
        }
        #endregion
    }
}
