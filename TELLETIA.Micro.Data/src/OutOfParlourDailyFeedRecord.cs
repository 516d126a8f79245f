using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Contains daily record of feeding at the out of parlour
    /// </summary>
    [Serializable]
    public class OutOfParlourDailyFeedRecord : ISerializable
    {
        private float iFeedA;

        private float iFeedB;

        private float iTotalFeedA;

        private float iTotalFeedB;

        private float iUneatenFeedA;

        private float iUneatenFeedB;

        private int iVisits;

        /// <summary>
        /// New records default to today's midnight, the same form used when days are matched.
        /// </summary>
        private DateTime iTimeStamp = DateTime.Now.Date;

        #region Construction
        /// <summary>
        /// default constructor for daily feed record
        /// </summary>
        public OutOfParlourDailyFeedRecord()
        { }


        #endregion

        #region Properties
        /// <summary>
        /// Gets the date for this record
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                return iTimeStamp;
            }
            set
            {
                iTimeStamp = value;
            }
        }

        /// <summary>
        /// Gets the feed A eaten for the day
        /// </summary>
        public float FeedA
        {
            get
            {
                return iFeedA;
            }
            set
            {
                iFeedA = value;
            }

        }

        /// <summary>
        /// Gets the Feed B eaten for the day
        /// </summary>
        public float FeedB
        {
            get
            {
                return iFeedB;
            }
            set
            {
                iFeedB = value;
            }
        }

        /// <summary>
        /// Gets the total feed A received for the day
        /// </summary>
        public float TotalFeedA
        {
            get
            {
                return iTotalFeedA;
            }
            set
            {
                iTotalFeedA = value;
            }
        }

        /// <summary>
        /// Gets the totoal feed B received for the day
        /// </summary>
        public float TotalFeedB
        {
            get
            {
                return iTotalFeedB;
            }
            set
            {
                iTotalFeedB = value;
            }
        }

        /// <summary>
        /// Gets the Uneaten Feed A returned for the day
        /// </summary>
        public float UneatenFeedA
        {
            get
            {
                return iUneatenFeedA;
            }
            set
            {
                iUneatenFeedA = value;
            }
        }

        /// <summary>
        /// Gets the uneaten Feed B returned for the day
        /// </summary>
        public float UneatenFeedB
        {
            get
            {
                return iUneatenFeedB;
            }
            set
            {
                iUneatenFeedB = value;
            }
        }

        /// <summary>
        /// Gets the total visits to the out of parlour for the day
        /// </summary>
        public int Visits
        {
            get
            {
                return iVisits;
            }
            set
            {
                iVisits = value;
            }
        }

        private TimeSpan iTotalVisitsLength = TimeSpan.Zero;

        /// <summary>
        /// Gets the total time spent at the out of parlour for the day
        /// </summary>
        public TimeSpan TotalVisitsLength
        {
            get
            {
                return iTotalVisitsLength;
            }
            set
            {
                iTotalVisitsLength = value;
            }
        }

        /// <summary>
        /// Gets the average length of stay at the feeder
        /// </summary>
        public TimeSpan AverageVistLength
        {
            get
            {
                // Zero visits or zero time gives zero instead of dividing; e.g. 30 minutes over 3
                // visits gives 10 minutes.
                if (iVisits > 0 && iTotalVisitsLength.Ticks > 0)
                {
                    return new TimeSpan(iTotalVisitsLength.Ticks / iVisits);
                }
                else
                {
                    return TimeSpan.Zero;
                }
            }
        }
        #endregion

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iFeedA", iFeedA);
            info.AddValue("iFeedB", iFeedB);
            info.AddValue("iTotalFeedA", iTotalFeedA);
            info.AddValue("iTotalFeedB", iTotalFeedB);
            info.AddValue("iUneatenFeedA", iUneatenFeedA);
            info.AddValue("iUneatenFeedB", iUneatenFeedB);
            info.AddValue("iVisits", iVisits);
            info.AddValue("iTimeStamp", iTimeStamp);
            info.AddValue("iTotalVisitsLength",iTotalVisitsLength, typeof(TimeSpan));
        }

        public OutOfParlourDailyFeedRecord(SerializationInfo info, StreamingContext context)
        {
            // These keys are required; a stream lacking any of them throws here.
            iFeedA = info.GetSingle("iFeedA");
            iFeedB = info.GetSingle("iFeedB");
            iTotalFeedA = info.GetSingle("iTotalFeedA");
            iTotalFeedB = info.GetSingle("iTotalFeedB");
            iUneatenFeedA = info.GetSingle("iUneatenFeedA");
            iUneatenFeedB = info.GetSingle("iUneatenFeedB");
            iVisits = info.GetInt32("iVisits");
            iTimeStamp = info.GetDateTime("iTimeStamp");
            // Visit length is optional, so records saved without it load with a zero length.
            try
            {
                iTotalVisitsLength = (TimeSpan)info.GetValue("iTotalVisitsLength",typeof(TimeSpan));
            }                
            catch (SerializationException)
            {                
            }

        }

        #endregion
    }
}
