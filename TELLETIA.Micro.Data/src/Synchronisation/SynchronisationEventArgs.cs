using System;
using System.Runtime.CompilerServices;

namespace TELLETIA.Micro.Data.Synchronisation
{
    /// <summary>
    /// Event handler for synchronisation (upload/download) events.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The arguments of the event.</param>
    public delegate void SynchronisationEventHandler(Object sender, SynchronisationEventArgs e);

    /// <summary>
    /// Provides event arguments for synchronisation (upload/download) interaction.
    /// </summary>
    public class SynchronisationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the name of the member which has changed.
        /// </summary>
        public String MemberName { get; set; }

        /// <summary>
        /// Creates a new instance of the
        /// <see cref="SynchronisationEventArgs"/> class.
        /// </summary>
        /// <param name="memberName">The <see cref="MemberName"/>.</param>
        public SynchronisationEventArgs([CallerMemberName] String memberName = "")
        {
            // The caller's member name is filled in by the compiler when no name is passed.
            MemberName = memberName;
        }
    }
}
