/*
 * Runs the event log installer as InstallUtil does, then writes an entry under each of four
 * sources and finds it again in that source's log.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using TELLETIA.Micro.Settings;
using TELLETIA.Micro.Setup.Installers;
using Xunit;

namespace TELLETIA.Tests
{
    public class EventLogInstallerTests
    {
        [Fact]
        public void InstalledSourcesAreWrittenToAndReadBack()
        {
            // As InstallUtil does: Install with a state dictionary, then Commit.
            using (TELLETIAEventLogInstaller installer = new TELLETIAEventLogInstaller())
            {
                // The context is built with no log file and no command-line arguments.
                installer.Context = new InstallContext(null, new string[0]);
                // The same dictionary goes to Install and Commit, so Commit sees whatever Install
                // stored in it.
                IDictionary state = new Hashtable();
                installer.Install(state);
                installer.Commit(state);
            }

            // The four sources the installer registers, each in its own log.
            foreach (EventLogWriterSources source in new[] { EventLogWriterSources.Default, EventLogWriterSources.LiveLink,
                EventLogWriterSources.TaskScheduler, EventLogWriterSources.MovementServices })
            {
                // The source name and a GUID make each message unique per source and per run.
                string message = "installer test " + source + " " + Guid.NewGuid();
                EventLogWriter.WriteEntry(message, EventLogEntryType.Information, source);
                Assert.Contains(EventLogWriter.GetEntries(source).Cast<EventLogEntry>(), entry => entry.Message == message);
            }
        }
    }
}
