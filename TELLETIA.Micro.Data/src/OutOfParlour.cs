using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Class contains settings for out of parlour node
    /// </summary>
    [Serializable]
    public class OutOfParlour : TELLETIA.Micro.Data.Synchronisation.Synchronisable, ISerializable
    {

        private float iFeedA;

        private float iFeedB;

        private ArrayList iDailyFeedHistory;

        private float iTotalFeedA;

        private float iTotalFeedB;

        #region Properties
        /// <summary>
        /// Daily Feed A for out of parlour node
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourFeedA", true)]
        public float FeedA
        {
            get
            {
                return iFeedA;
            }
            set
            {
                iFeedA = value;
                OnChanged("FeedA");
            }
        }

        /// <summary>
        /// Daily Feed B for out of parlour node
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourFeedB", true)]
        public float FeedB
        {
            get
            {
                return iFeedB;
            }
            set
            {
                iFeedB = value;
                OnChanged("FeedB");
            }
        }

        /// <summary>
        /// Gets the daily feed record array
        /// </summary>
        public OutOfParlourDailyFeedRecord[] DailyFeedRecords
        {
            get
            {
                return iDailyFeedHistory.ToArray(typeof(OutOfParlourDailyFeedRecord)) as OutOfParlourDailyFeedRecord[];
            }
        }

        /// <summary>
        /// Adds a daily feed record
        /// </summary>
        /// <param name="r"></param>
        public void AddDailyFeedRecord(OutOfParlourDailyFeedRecord r)
        {
            iDailyFeedHistory.Add(r);
        }

        /// <summary>
        /// removes a daily feed record
        /// </summary>
        /// <param name="r"></param>
        public void RemoveDailyFeedRecord(OutOfParlourDailyFeedRecord r)
        {
            iDailyFeedHistory.Remove(r);
        }

        /// <summary>
        /// Removes all daily feed records
        /// </summary>
        public void ClearDailyFeedRecords()
        {
            // The list is never left empty after clearing: one fresh record stamped with today's
            // date is added at once.
            iDailyFeedHistory.Clear();
            iDailyFeedHistory.Add(new OutOfParlourDailyFeedRecord());
        }

        /// <summary>
        /// Gets the feed reocord for the spcified day
        /// </summary>
        /// <param name="day"></param>
        /// <returns>The daily record</returns>
        public OutOfParlourDailyFeedRecord GetDailyFeedRecord(DateTime day)
        {
            // Linear scan matching on the calendar date only, so the first record for a day wins
            // if duplicates exist.
            for (int i = 0; i < iDailyFeedHistory.Count; i++)
            {
                OutOfParlourDailyFeedRecord o = (iDailyFeedHistory[i] as OutOfParlourDailyFeedRecord);

                if (o.TimeStamp.Date == day.Date)
                {
                    return o;
                }
            }

            // A missing day is created and appended, so a simple read for a new date grows the
            // history.
            OutOfParlourDailyFeedRecord newr = new OutOfParlourDailyFeedRecord();
            newr.TimeStamp = day.Date;

            iDailyFeedHistory.Add(newr);

            return newr;
        }

        /// <summary>
        /// The daily feed record for today
        /// </summary>
        private OutOfParlourDailyFeedRecord NewestDailyRecord
        {
            get
            {
                // Every read or write of the daily properties below goes through this, so the
                // first access on a new day appends that day's record.
                return GetDailyFeedRecord(DateTime.Now.Date);
            }            
        }

        /// <summary>
        /// Gets an enumerator of the daily records in the specified window
        /// </summary>
        /// <param name="window"></param>
        /// <returns></returns>
        private IEnumerable<OutOfParlourDailyFeedRecord> GetEnumberableRecords(DateTime window)
        {
            // Yields records from newest to oldest by list position, keeping those stamped at or
            // after the window start.
            if (iDailyFeedHistory.Count > 0)
            {
                OutOfParlourDailyFeedRecord r = (OutOfParlourDailyFeedRecord)iDailyFeedHistory[iDailyFeedHistory.Count - 1];

                for (int i = iDailyFeedHistory.Count - 1; i >= 0; i--)
                {
                    r = (OutOfParlourDailyFeedRecord)iDailyFeedHistory[i];

                    // Records are stamped at midnight, so a window of today minus N days includes
                    // N+1 calendar days.
                    if (r.TimeStamp >= window)
                    {
                        yield return (OutOfParlourDailyFeedRecord)iDailyFeedHistory[i];
                    }
                }
            }
        }

        #region Get Average Functions
        /// <summary>
        /// Gets the average uneated feed A as a float between 0 and 1
        /// </summary>
        /// <param name="window">The daterange to compute the average</param>
        /// <returns></returns>
        float GetAverageUneatenFeedA(DateTime window)
        {
            int count = 0;
            float total = 0f;

            foreach (OutOfParlourDailyFeedRecord r in GetEnumberableRecords(window))
            {
                total += r.UneatenFeedA;
                count++;
            }

            // With no records in range, count is zero and the division gives NaN, which the check
            // below turns into 0.
            total /= count;

            if (!(float.IsNaN(total) || float.IsInfinity(total)))
            {
                return total;
            }
            else
            {
                return 0f;
            }
        }

        /// <summary>
        /// Gets the average uneated feed b as a float between 0 and 1
        /// </summary>
        /// <param name="window">The daterange to compute the average</param>
        /// <returns></returns>
        float GetAverageUneatenFeedB(DateTime window)
        {
            int count = 0;
            float total = 0f;

            foreach (OutOfParlourDailyFeedRecord r in GetEnumberableRecords(window))
            {
                total += r.UneatenFeedB;
                count++;
            }

            total /= count;

            if (!(float.IsNaN(total) || float.IsInfinity(total)))
            {
                return total;
            }
            else
            {
                return 0f;
            }
        }

        /// <summary>
        /// Gets the average amount of visits to the feeder
        /// </summary>
        /// <param name="window">The daterange to compute the average</param>
        /// <returns></returns>
        float GetAverageNumberOfVisits(DateTime window)
        {
            int count = 0;
            float total = 0f;

            foreach (OutOfParlourDailyFeedRecord r in GetEnumberableRecords(window))
            {
                // Example: visits of 3, 5 and 4 over three days average to 4.0.
                total += (float)r.Visits;
                count++;
            }

            total /= count;

            if (!(float.IsNaN(total) || float.IsInfinity(total)))
            {
                return total;
            }
            else
            {
                return 0f;
            }
        }

        /// <summary>
        /// Gets the average total time spent at the feeder
        /// </summary>
        /// <param name="window">The daterange to compute the average</param>
        /// <returns></returns>
        TimeSpan GetAverageTotalVisitsLength(DateTime window)
        {
            int count = 0;
            double total = 0d;

            foreach (OutOfParlourDailyFeedRecord r in GetEnumberableRecords(window))
            {
                total += (double)r.TotalVisitsLength.Ticks;
                count++;
            }

            // The average is done in double ticks and truncated back to whole ticks; 10 and 15
            // minutes average to 12 minutes 30 seconds.
            total /= count;

            if (!(double.IsNaN(total) || double.IsInfinity(total)))
            {
                return TimeSpan.FromTicks((long)total);
            }
            else
            {
                return TimeSpan.Zero;
            }
        }
        #endregion

        #region Average Properties
        /// <summary>
        /// Gets the average uneaten feed A for this node
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourAverageUneatenFeedA", false)]
        public float AverageUneatenFeedA
        {
            get
            {
                // DateTime.MinValue as the window takes in every stored record.
                return GetAverageUneatenFeedA(DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets the average uneaten feed A from records for X days
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourAverageUneatenFeedAForXDays", false)]
        public float AverageUneatenFeedAForXDays
        {
            get
            {
                // The window starts N days before today's midnight, where N is read from the
                // shared settings on every call.
                return GetAverageUneatenFeedA(DateTime.Now.Date.AddDays((double)-MicroSettings.Instance.OutOfParlourUneatenFeedNumberOfDaysToAverage));
            }
        }

        /// <summary>
        /// Gets the average uneaten feed B for this node
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourAverageUneatenFeedB", false)]
        public float AverageUneatenFeedB
        {
            get
            {
                return GetAverageUneatenFeedB(DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets the average uneaten feed B from records for X days
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourAverageUneatenFeedBForXDays", false)]
        public float AverageUneatenFeedBForXDays
        {
            get
            {
                return GetAverageUneatenFeedB(DateTime.Now.Date.AddDays((double)-MicroSettings.Instance.OutOfParlourUneatenFeedNumberOfDaysToAverage));
            }
        }
        
        /// <summary>
        /// Gets the average number of visits to the feeder in general
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourAverageNumberOfVists", false)]
        public float AverageNumberOfVisits
        {
            get
            {
                return GetAverageNumberOfVisits(DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets the average number of visits that a cow makes in X days
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourAverageNumberOfVisitsForXDays", false)]
        public float AverageNumberOfVisitsForXDays
        {
            get
            {
                return GetAverageNumberOfVisits(DateTime.Now.Date.AddDays((double)-MicroSettings.Instance.OutOfParlourUneatenFeedNumberOfDaysToAverage));
            }
        }

        /// <summary>
        /// Gets the average total time spent at the feeder
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourAverageTotalVisitsLength", false)]
        public TimeSpan AverageTotalVisitLength
        {
            get
            {
                return GetAverageTotalVisitsLength(DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets the average total time spent at the feeder in X days
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourAverageTotalVisitsLengthForXDays", false)]
        public TimeSpan AverageTotalVisitLengthXDays
        {
            get
            {
                return GetAverageTotalVisitsLength(DateTime.Now.Date.AddDays((double)-MicroSettings.Instance.OutOfParlourUneatenFeedNumberOfDaysToAverage));
            }
        }
        #endregion

        /// <summary>
        /// Total daily feed added to parlour node on out A
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourTotalFeedA", true)]
        public float TotalFeedA
        {
            get
            {
                return iTotalFeedA;
            }
            set
            {
                iTotalFeedA = value;
                OnChanged("TotalFeedA");
            }
        }

        /// <summary>
        /// Total daily feed added to parlout node on out B
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourTotalFeedB", true)]
        public float TotalFeedB
        {
            get
            {
                return iTotalFeedB;
            }
            set
            {
                iTotalFeedB = value;
                OnChanged("TotalFeedB");
            }
        }

        /// <summary>
        /// The daily recorded uneaten feed A
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourUneatenFeedA", false)]
        public float UneatenFeedA
        {
            get
            {
                // Reads and writes act on today's record, not on any stored day.
                return NewestDailyRecord.UneatenFeedA;
            }
            set
            {
                NewestDailyRecord.UneatenFeedA = value;
                OnChanged("UneatenFeedA");
            }
        }

        /// <summary>
        /// The daily recorded uneaten feed B
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourUneatenFeedB", false)]
        public float UneatenFeedB
        {
            get
            {
                return NewestDailyRecord.UneatenFeedB;
            }
            set
            {
                NewestDailyRecord.UneatenFeedB = value;
                OnChanged("UneatenFeedB");
            }
        }

        /// <summary>
        /// The daily recorded number of visits
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourVisits", false)]
        public int Visits
        {
            get
            {
                return NewestDailyRecord.Visits;
            }
            set
            {
                NewestDailyRecord.Visits = value;
                OnChanged("Visits");
            }
        }
      
        /// <summary>
        /// the daiky recorded total time at the feeder
        /// </summary>
        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourTotalVisitsLength", false)]
        public TimeSpan TotalVisitsLength
        {
            get
            {
                return NewestDailyRecord.TotalVisitsLength;
            }
            set
            {
                NewestDailyRecord.TotalVisitsLength = value;
                OnChanged("TotalVisitsLength");
            }
        }

        /// <summary>
        /// This field and the next raise no change notification when set, unlike the feed
        /// properties.
        /// </summary>
        private int iConsoleSteamUpDays;

        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourConsoleSteamUpDays", false)]
        public int ConsoleSteamUpDays
        {
            get
            {
                return iConsoleSteamUpDays;
            }
            set
            {
                iConsoleSteamUpDays = value;
            }
        }

        private float iConsoleSteamUpAdd;

        [TELLETIA.Micro.Data.UserEditable("CowData_OutOfParlourConsoleSteamUpAdd", false)]
        public float ConsoleSteamUpAdd
        {
            get
            {
                return iConsoleSteamUpAdd;
            }
            set
            {
                iConsoleSteamUpAdd = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// default constructor
        /// </summary>
        public OutOfParlour()
        {
            iDailyFeedHistory = new ArrayList();
            // A new node starts with one record for today, so the history is never empty on
            // creation.
            iDailyFeedHistory.Add(new OutOfParlourDailyFeedRecord());
        }
        #endregion

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The history list is written whole, including every daily record it holds.
            info.AddValue("iDailyFeedHistory", iDailyFeedHistory, typeof(ArrayList));
            info.AddValue("iConsoleSteamUpDays", iConsoleSteamUpDays);
            info.AddValue("iConsoleSteamUpAdd", iConsoleSteamUpAdd);
            info.AddValue("iFeedA", iFeedA);
            info.AddValue("iFeedB", iFeedB);
            info.AddValue("iTotalFeedA", iTotalFeedA);
            info.AddValue("iTotalFeedB", iTotalFeedB);
        }

        public OutOfParlour(SerializationInfo info, StreamingContext context)
        {
            // Every key is optional, so data saved with fewer fields still loads, leaving missing
            // values at their defaults.
            try
            {
                if(info.HasValue("iDailyFeedHistory"))
                {
                    iDailyFeedHistory = info.GetValue("iDailyFeedHistory", typeof(ArrayList)) as ArrayList;
                }

                // A missing or non-list history is replaced with a one-record list so later
                // lookups can assume it exists.
                if (iDailyFeedHistory == null)
                {
                    iDailyFeedHistory = new ArrayList();
                    OutOfParlourDailyFeedRecord r = new OutOfParlourDailyFeedRecord();
                    iDailyFeedHistory.Add(r);
                }

                if(info.HasValue("iFeedA"))
                {
                    iFeedA = info.GetSingle("iFeedA");
                }

                if(info.HasValue("iFeedB"))
                {
                    iFeedB = info.GetSingle("iFeedB");
                }

                if(info.HasValue("iTotalFeedA"))
                {
                    iTotalFeedA = info.GetSingle("iTotalFeedA");
                }

                if(info.HasValue("iTotalFeedB"))
                {
                    iTotalFeedB = info.GetSingle("iTotalFeedB");
                }

                if(info.HasValue("iConsoleSteamUpDays"))
                {
                    iConsoleSteamUpDays = info.GetInt32("iConsoleSteamUpDays");
                }

                if(info.HasValue("iConsoleSteamUpAdd"))
                {
                    iConsoleSteamUpAdd = info.GetSingle("iConsoleSteamUpAdd");
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
