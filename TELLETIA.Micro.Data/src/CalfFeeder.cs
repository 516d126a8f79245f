using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Calf Feeder Visiting information class
    /// </summary> 
    [Serializable()]
    public class CalfFeeder : ISerializable
    {

        public CalfFeeder() { }

        private int iVisits = 0;
        /// <summary>
        /// calf visits to the feeder today
        /// </summary>
        [UserEditable("CowData_CalfFeederVisits", false)]
        public int Visits { get { return iVisits; } }

        private int iTotalVisits = 0;
        /// <summary>
        /// Total visits to the calf feeder
        /// </summary>
        [UserEditable("CowData_CalfFeederTotalVisits", false)]
        public int TotalVisits { get { return iTotalVisits; } }

        /// <summary>
        /// MinValue never falls on today's date, so the first BeginVisit always takes the new-day
        /// branch and resets iTime from its MinValue start.
        /// </summary>
        private DateTime iPreviousVisit = DateTime.MinValue;
        /// <summary>
        /// The time of the previous visit to the calf feeder
        /// </summary>
        [UserEditable("CowData_CalfFeederPreviousVisitTime", false)]
        public DateTime PreviousVisit { get { return iPreviousVisit; } }
        
        private TimeSpan iTime = TimeSpan.MinValue;
        /// <summary>
        /// Time spend at the calf feeder today
        /// </summary>
        [UserEditable("CowData_CalfFeederTime", false)]
        public TimeSpan Time { get { return iTime; } }

        /// <summary>
        /// The caves average visit length today
        /// </summary>
        [UserEditable("CowData_CalfFeederAverageVisitLength", false)]
        public TimeSpan AverageVisitLength
        {
            get
            {
                // With zero visits this is 0/0 (NaN) or x/0 (Infinity), and both return zero. For
                // example, 600 seconds over 4 visits gives 150 seconds.
                double avg = iTime.TotalSeconds / (double)iVisits;
                if (!double.IsNaN(avg) && !double.IsInfinity(avg))
                    return TimeSpan.FromSeconds(avg);
                return new TimeSpan(0);
            }
        }

        /// <summary>
        /// Called when the animal is visiting the CalfFeeder
        /// </summary>
        public void BeginVisit()
        {
            // Visit
            iTotalVisits++;
            // If its the same day, increment else reset as its a new day
            if (iPreviousVisit.Date == DateTime.Now.Date)
            {
                // This is overwritten on each visit, so EndVisit measures only from the latest
                // BeginVisit. Calls must be paired.
                iPreviousVisit = DateTime.Now;
                iVisits++;
            }
            else
            {
                // Time is stored daiy as well as visits
                iTime = new TimeSpan(0);
                // reset time and visits to correct for a new day
                iPreviousVisit = DateTime.Now;
                // The first visit of a new day counts as 1. TotalVisits is never reset.
                iVisits = 1;
            }
        }

        /// <summary>
        /// Called when the animal is leaving the CalfFeeder
        /// </summary>
        public void EndVisit()
        {
            // Time is added to that recorded today
            iTime = iTime.Add(DateTime.Now.Subtract(iPreviousVisit));
        }


        #region Object Serialization

        /// <summary>
        /// Serialization function - Deflate the object
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These keys must match the ones read in the serialization constructor. Renaming one
            // stops stored objects from inflating.
            info.AddValue("iVisits", iVisits);
            info.AddValue("iTotalVisits", iTotalVisits);
            info.AddValue("iPreviousVisit", iPreviousVisit);
            info.AddValue("iTime", iTime);
        }
        /// <summary>
        /// Serialization ctor - Inflate the object
        /// </summary>
        private CalfFeeder(SerializationInfo info, StreamingContext context)
        {
            // Every key is read unconditionally, so data lacking any of them fails to inflate.
            iVisits = info.GetInt32("iVisits");
            iTotalVisits = info.GetInt32("iTotalVisits");
            iPreviousVisit = info.GetDateTime("iPreviousVisit");
            iTime = (TimeSpan)info.GetValue("iTime", typeof(TimeSpan));
        }
        #endregion
    }
}
