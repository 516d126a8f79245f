/*
 * Routes messages to one of four Windows event logs, chosen by an EventLogWriterSources value, and
 * can clear, read or count the entries of those logs. The four EventLog objects are static fields
 * of a nested class, so every caller shares them. Any source without its own case goes to the
 * general TELLETIA log. If writing to the chosen log fails, a summary entry goes to the
 * Application log, and an error there is ignored.
 */
using System;
using System.Diagnostics;

namespace TELLETIA.Micro.Settings
{
    /// <summary>
    /// Class for writing logs to the system event log
    /// There are currently 4 event logs defined in settings,
    /// iEventLog is for default event log and iLiveLinkLog is for events relating to real time data interface protocols.
    /// </summary>
    public abstract class EventLogWriter
    {
        #region Private Methods
        /// <summary>
        /// Holds the four shared EventLog instances, each with its own source name and log name;
        /// they are reached only through GetEventLog.
        /// </summary>
        private sealed class NestedEventLogWriter
        {
            internal static readonly EventLog iEventLog = new EventLog()
            {
                Source = "TELLETIA Lorbevio M5",
                Log = "TELLETIA"
            };

            internal static readonly EventLog iLiveLinkLog = new EventLog()
            {
                Source = "TELLETIA Lorbevio M5 - Live Link",
                Log = "Live Link (TELLETIA)"
            };

            internal static readonly EventLog iTaskSchedulerLog = new EventLog()
            {
                Source = "TELLETIA Lorbevio M5 - Task Scheduler",
                Log = "Task Scheduler (TELLETIA)"
            };

            internal static readonly EventLog iMovementServicesLog = new EventLog()
            {
                Source = "TELLETIA Lorbevio M5 - Movement Services",
                Log = "Movement Services (TELLETIA)"
            };
        }

        private static EventLog GetEventLog(EventLogWriterSources log)
        {
            // TaskScheduler, MovementServices and LiveLink have their own logs; Default and any
            // other value fall through to the general log.
            switch (log)
            {
                case EventLogWriterSources.TaskScheduler: return NestedEventLogWriter.iTaskSchedulerLog;
                case EventLogWriterSources.MovementServices: return NestedEventLogWriter.iMovementServicesLog;
                case EventLogWriterSources.LiveLink: return NestedEventLogWriter.iLiveLinkLog;

                default: return NestedEventLogWriter.iEventLog;
            }
        }
        #endregion

        #region Public Methods

        public static void Clear(EventLogWriterSources log)
        {
            GetEventLog(log).Clear();
        }

        public static System.Diagnostics.EventLogEntryCollection GetEntries(EventLogWriterSources log)
        {
            return GetEventLog(log).Entries;
        }

        public static int Count(EventLogWriterSources log)
        {
            return GetEventLog(log).Entries.Count;
        }

        /// <summary>
        /// Forwards to the four-argument overload with event ID 0.
        /// </summary>
        public static void WriteEntry(string s, EventLogEntryType type, EventLogWriterSources source = EventLogWriterSources.Default)
        {
            WriteEntry(s, type, source, 0);
        }

        public static void WriteEntry(string s, EventLogEntryType type, EventLogWriterSources source, int eventID)
        {
            // Any message containing "threadabort", in any letter case, is dropped before a log is
            // touched.
            if (s.ToLower().IndexOf("threadabort") != -1)
            {
                return;
            }

            System.Diagnostics.EventLog eventlog = EventLogWriter.GetEventLog(source);

            try
            {
                // The source enum value also serves as the entry's category number.
                eventlog.WriteEntry(s, type, eventID, (short)source);
            }
            catch (Exception ex)
            {
                //can't always write to that log. The number of configurable logs eventually ran our of space
                //use the default log for these cases
                try
                {
                    using (System.Diagnostics.EventLog eventlog2 = new EventLog("Application"))
                    {
                        eventlog2.Source = "Application";
                        // The fallback entry names the failed source and holds the message, the
                        // entry type and the original exception. It is written as Information with
                        // event ID 101 and category 1, so a failed write does not reach the
                        // caller.
                        eventlog2.WriteEntry(string.Format("TELLETIA Lorbevio M5 Event Log Fail:\r\n\r\nFailed to write to {0}.\r\n\r\nMessage: {1} \r\n\r\nType: {2}\r\n\r\nException: {3}", source, s, type, ex.ToString()), EventLogEntryType.Information, 101, 1);
                    }
                }
                catch { }
            }
        }
        #endregion
    }
}
