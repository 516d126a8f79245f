/*
 * Keeps one animal's milking recordings, grouped into lactation curves with one current curve, and
 * derives yield, production-rate and conductivity figures from them. A new milking enters through
 * Add, which appends a recording to the current curve and resets the per-milking tally. Repeated
 * SetNewMilkingValue calls then grow that newest recording's value, update the running lactation
 * total and recompute its production rate. Most read-only properties walk the current curve and
 * read settings from MicroSettings.Instance, and many also read the owner's group's milkings per
 * day, so RecordingOwner should be set before they are used. Custom serialization stores the
 * lactation total and, outside persistence contexts, the curve collection, and can rebuild a curve
 * from older array-based data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using TELLETIA.Micro.Data.LactationCurveAttributes;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Holds the milk yield data for an animal
    /// </summary>
    [Serializable]
    public class MilkRecording : ISerializable
    {
        /// <summary>
        /// Not serialized and not copied by Clone, so it has to be assigned again after loading or
        /// cloning. Many members read its Group.MilkingsPerDay without a null check.
        /// </summary>
        private FemaleAnimal iRecordingOwner;
        /// <summary>
        /// Running lactation total. Besides the setter, only SetNewMilkingValue changes it; Add
        /// does not.
        /// </summary>
        private float iLactationTotal;
        /// <summary>
        /// Last cumulative yield reported by SetNewMilkingValue for the milking in progress. Add
        /// resets it to 0, and the next update measures its increase against it.
        /// </summary>
        private float iTempYield;

        public FemaleAnimal RecordingOwner
        {
            get { return iRecordingOwner; }
            set { iRecordingOwner = value; }
        }

        /// <summary>
        /// Total Milk yield for the entire lactation
        /// </summary>
        [UserEditable("CowData_LactationTotal", true)]
        public float LactationTotal
        {
            get { return iLactationTotal; }
            set { iLactationTotal = value; }
        }

        /// <summary>
        /// Total yield for the number of calender days specified in the settings.
        /// </summary>
        [UserEditable("CowData_LactationTotalForXDays", false)]
        public float LactationTotalForXDays
        {
            get
            {
                // The fullRange flag is discarded, so a lactation shorter than the configured days
                // still returns its partial sum. The count starts at the first recording of the
                // current curve, not at today.
                return GetTotalMilkYield(Micro.Settings.MicroSettings.Instance.LactationTotalForXDaysNumberOfDays, out bool fullRange);
            }
        }

        [UserEditable("CowData_LactationTotalFor100Days", false)]
        public float LactationTotalFor100Days
        {
            get
            {
                return GetTotalMilkYield(100, out bool fullRange);
            }
        }

        [UserEditable("CowData_LactationTotalFor150Days", false)]
        public float LactationTotalFor150Days
        {
            get
            {
                return GetTotalMilkYield(150, out bool fullRange);
            }
        }

        [UserEditable("CowData_LactationTotalFor183Days", false)]
        public float LactationTotalFor183Days
        {
            get
            {
                return GetTotalMilkYield(183, out bool fullRange);
            }
        }

        [UserEditable("CowData_LactationTotalFor365Days", false)]
        public float LactationTotalFor365Days
        {
            get
            {
                return GetTotalMilkYield(365, out bool fullRange);
            }
        }

        [UserEditable("CowData_MonthSimplePredictedYield", false)]
        public float PredictedSimpleMonthlyYield
        {
            get
            {
                // Uses the length of the current calendar month, for example 31 or 28, not a fixed
                // 30 days.
                var days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
                float yield = 0;
                if (RecordingOwner != null)
                {
                    // Treats the newest single recording as typical of every milking. For example,
                    // 12 kg with 2 milkings per day over a 30-day month gives 12 * 2 * 30 = 720.
                    yield = LactationCurveCollection.CurrentCurve.NewestRecording.Value * RecordingOwner.Group.MilkingsPerDay;
                }
                else
                {
                    // Without an owner the code falls back to two milkings per day.
                    yield = LactationCurveCollection.CurrentCurve.NewestRecording.Value * 2;
                }

                return yield * days;
            }
        }

        [UserEditable("CowData_MonthPredictedYield", false)]
        public float PredictedMonthlyYield
        {
            get
            {
                var days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
                // Scales the rate-based daily prediction to the month. For example, 21.6 kg per
                // day over 30 days gives 648.
                return (PredictedDailyMilkYield * days);
            }
        }

        public float DailyMilkYield
        {
            get
            {
                // Any exception, such as a missing owner or group, is swallowed, and the property
                // falls through to 0.
                try
                {
                    var curve = LactationCurveCollection.CurrentCurve;
                    // Sums the newest N recordings, where N is the milkings per day, as one day's
                    // yield. It returns 0 when the curve holds fewer than N recordings or N is not
                    // 1, 2 or 3.
                    if (RecordingOwner.Group.MilkingsPerDay == 1)
                    {
                        if (LactationCurveCollection.CurrentCurve.Count > 0)
                        {
                            return curve.NewestRecording.Value;
                        }
                    }
                    else if (RecordingOwner.Group.MilkingsPerDay == 2)
                    {
                        if (LactationCurveCollection.CurrentCurve.Count > 1)
                        {
                            return (curve.NewestRecording.Value + curve.PreviousRecording.Value);
                        }
                    }
                    else if (RecordingOwner.Group.MilkingsPerDay == 3)
                    {
                        if (LactationCurveCollection.CurrentCurve.Count > 2)
                        {
                            return (curve.NewestRecording.Value +
                            curve.PreviousRecording.Value +
                            LactationCurveCollection.CurrentCurve[LactationCurveCollection.CurrentCurve.Count - 3].Value);
                        }
                    }
                }
                catch { }

                return 0;
            }
        }

        /// <summary>
        /// Sums the values of every LactationCurveDataItem in the sequence that falls in the given
        /// day, and ORs their low-yield and high-conductivity flags. Entries of any other type are
        /// skipped. An empty sequence gives 0 with both flags false.
        /// </summary>
        public static float GetDailyMilkYield(IEnumerable enumberable, DateTime date, out bool lowYield, out bool highConductivity)
        {
            float dailyYield = 0;
            lowYield = false;
            highConductivity = false;

            // With midnight pickup, a day is the calendar date of each recording's start time.
            if (Micro.Settings.MicroSettings.Instance.DailyMilkPickup == Micro.Settings.MicroSettings.DailyMilkPickupTimes.Midnight)
            {
                foreach (var item in enumberable)
                {
                    LactationCurveDataItem lcdi = item as LactationCurveDataItem;
                    if ((lcdi != null) && (lcdi.StartTimeStamp.Date == date))
                    {
                        dailyYield += lcdi.Value;
                        lowYield |= lcdi.LowYield;
                        highConductivity |= lcdi.HighConductivity;
                    }
                }
            }
            else
            {
                // Otherwise a milk day runs from the chosen milking start time on the previous day
                // up to, but excluding, the same time on the given date. For example, with a 13:00
                // midday start, the day is 13:00 on the day before up to 12:59:59.999 on the date
                // itself.
                TimeSpan pickupTime = Micro.Settings.MicroSettings.Instance.DailyMilkPickup == Micro.Settings.MicroSettings.DailyMilkPickupTimes.Afternoon
                    ? Micro.Settings.MicroSettings.Instance.MiddayMilkingStartTime
                    : Micro.Settings.MicroSettings.Instance.EveningMilkingStartTime;
                // The date is expected to be at midnight; any time part of it would shift both
                // window edges.
                DateTime start = date.AddDays(-1).Add(pickupTime);
                DateTime end = date.Add(pickupTime);

                foreach (var item in enumberable)
                {
                    LactationCurveDataItem lcdi = item as LactationCurveDataItem;
                    if ((lcdi != null) && (lcdi.StartTimeStamp >= start) && (lcdi.StartTimeStamp < end))
                    {
                        dailyYield += lcdi.Value;
                        lowYield |= lcdi.LowYield;
                        highConductivity |= lcdi.HighConductivity;
                    }
                }
            }

            return dailyYield;
        }

        /// <summary>
        /// Returns an average daily yield for one calendar month after calving. It adds end =
        /// calving date + month months, sums every recording dated in that end's calendar month
        /// (and also on or after calving and before endDate), then divides by the number of days in
        /// that month. It returns 0 if end is not before endDate or nothing was found.
        /// </summary>
        public static float GetBrinkmanshipAverageDailyYield(IEnumerable enumberable, DateTime calvingDate, DateTime endDate, int month)
        {
            DateTime start = calvingDate.Date;
            float dailyYield = 0;

            var end = start.AddMonths(month);
            // If end is on or after endDate, that month is treated as not yet reached and 0 is
            // returned.
            if (end < endDate)
            {
                foreach (var item in enumberable)
                {
                    LactationCurveDataItem lcdi = item as LactationCurveDataItem;
                    if (lcdi != null)
                    {
                        var date = lcdi.StartTimeStamp.Date;
                        // Matches the month reached, limited to dates from calving up to endDate.
                        if ((date >= start) && (date < endDate) && (date.Year == end.Year) && (date.Month == end.Month))
                        {
                            dailyYield += lcdi.Value;
                        }
                    }
                }

                if (dailyYield > 0)
                {
                    // Divides by the full month length even if endDate cuts the month short, so a
                    // partly covered month reads low. For example, 900 kg in a 30-day month gives
                    // 30 kg per day.
                    dailyYield /= DateTime.DaysInMonth(end.Year, end.Month);
                }
            }

            return dailyYield;
        }

        /// <summary>
        /// Totals the daily yields of one 14-day block after calving. Block 0 covers days 0 to 13
        /// after calving, and offset 2 covers days 28 to 41. Each day is summed through the static
        /// GetDailyMilkYield, so the pickup-time rules apply.
        /// </summary>
        public static float GetBrinkmanshipTotal(IEnumerable enumberable, DateTime calvingDate, int offset, out bool complete)
        {
            DateTime start = calvingDate.Date.AddDays(14 * offset);
            float yield = 0;

            complete = true;
            DateTime now = DateTime.Now.Date;
            for (int x = 0; x < 14; x++)
            {
                var date = start.AddDays(x);
                var dailyYield = GetDailyMilkYield(enumberable, date, out bool lowYield, out bool highConductivity);
                // A zero day that is today or in the future means the block is not over yet, so
                // complete turns false. Zero days in the past still leave it true.
                if ((dailyYield == 0) && (now.CompareTo(date) <= 0))
                {
                    complete = false;
                }

                yield += dailyYield;
            }

            return yield;
        }

        /// <summary>
        /// Instance wrappers below all read the current curve and defer to the static per-day sum.
        /// The offset forms count days back from today, so offset 0 is today and 1 is yesterday.
        /// </summary>
        public float GetDailyMilkYield(DateTime date, out bool lowYield, out bool highConductivity)
        {
            return GetDailyMilkYield(LactationCurveCollection.CurrentCurve, date, out lowYield, out highConductivity);
        }

        public float GetDailyMilkYield(int offset, out bool lowYield, out bool highConductivity)
        {
            LactationCurveDataCollection recordings = LactationCurveCollection.CurrentCurve;

            DateTime date = DateTime.Now.Date;
            return GetDailyMilkYield(recordings, date.AddDays(-offset), out lowYield, out highConductivity);
        }

        public float GetDailyMilkYield(int offset)
        {
            LactationCurveDataCollection recordings = LactationCurveCollection.CurrentCurve;

            bool lowYield, highConductivity;
            DateTime date = DateTime.Now.Date;
            return GetDailyMilkYield(recordings, date.AddDays(-offset), out lowYield, out highConductivity);
        }

        public float TodaysDailyYield
        {
            get
            {
                bool lowYield, highConductivity;
                return GetDailyMilkYield(LactationCurveCollection.CurrentCurve, DateTime.Now.Date, out lowYield, out highConductivity);
            }
        }

        public float YesterdaysDailyYield
        {
            get
            {
                LactationCurveDataCollection recordings = LactationCurveCollection.CurrentCurve;

                bool lowYield, highConductivity;
                DateTime date = DateTime.Now.Date;
                return GetDailyMilkYield(recordings, date.AddDays(-1), out lowYield, out highConductivity);
            }
        }

        public float AverageDailyMilkYield
        {
            get
            {
                // int.MaxValue asks for the whole current curve rather than a recent window. The
                // meaning of the two boolean flags lives in GetAverageDailyMilkYield.
                return LactationCurveCollection.CurrentCurve.GetAverageDailyMilkYield(
                    int.MaxValue,
                    false,
                    false,
                    (int)iRecordingOwner.Group.MilkingsPerDay);
            }
        }

        public float AverageDailyMilkYieldForXDays
        {
            get
            {
                // Same average but limited to the configured number of days. The incomplete-day
                // setting decides whether partial days count.
                return LactationCurveCollection.CurrentCurve.GetAverageDailyMilkYield(
                    Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage,
                    Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceIgnoreIncompleteDays,
                    false,
                    (int)iRecordingOwner.Group.MilkingsPerDay);
            }
        }

        public float AverageComparableDailyMilkYieldForXDays
        {
            get
            {
                // The true third argument is the only difference from
                // AverageDailyMilkYieldForXDays.
                return LactationCurveCollection.CurrentCurve.GetAverageDailyMilkYield(
                    Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage,
                    Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceIgnoreIncompleteDays,
                    true,
                    (int)iRecordingOwner.Group.MilkingsPerDay);
            }
        }

        public float AverageMorningMilkYieldForXDays
        {
            get
            {
                // Chooses a time-of-day window per milking count. With two milkings, morning is
                // 00:00 up to 11:59:59.999. With one, the whole day counts as morning. With any
                // other count, it runs from the configured morning start to the midday start.
                if (iRecordingOwner.Group.MilkingsPerDay == 2)
                {
                    return LactationCurveCollection.CurrentCurve.GetAverageMilkingYield(Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, new TimeSpan(0, 0, 0), new TimeSpan(0, 11, 59, 59, 999));
                }
                else if (iRecordingOwner.Group.MilkingsPerDay == 1)
                {
                    return LactationCurveCollection.CurrentCurve.GetAverageMilkingYield(Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, new TimeSpan(0, 0, 0), new TimeSpan(0, 23, 59, 59, 999));
                }
                else
                {
                    return LactationCurveCollection.CurrentCurve.GetAverageMilkingYield(Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, Micro.Settings.MicroSettings.Instance.MorningMilkingStartTime, Micro.Settings.MicroSettings.Instance.MiddayMilkingStartTime);
                }
            }
        }

        public float AverageMiddayMilkYieldForXDays
        {
            get
            {
                // Only a three-milking group has a midday window, from the midday start to the
                // evening start; every other count yields 0.
                if (iRecordingOwner.Group.MilkingsPerDay == 3)
                {
                    return LactationCurveCollection.CurrentCurve.GetAverageMilkingYield(Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, Micro.Settings.MicroSettings.Instance.MiddayMilkingStartTime, Micro.Settings.MicroSettings.Instance.EveningMilkingStartTime);
                }
                else
                {
                    return 0;
                }
            }
        }

        public float AverageEveningMilkYieldForXDays
        {
            get
            {
                // With two milkings, evening is 12:00 to the end of the day. With one, it is 0.
                // Otherwise it runs from the configured evening start to the end of the day.
                if (iRecordingOwner.Group.MilkingsPerDay == 2)
                {
                    return LactationCurveCollection.CurrentCurve.GetAverageMilkingYield(Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, new TimeSpan(12, 0, 0), new TimeSpan(0, 23, 59, 59, 999));
                }
                else if (iRecordingOwner.Group.MilkingsPerDay == 1)
                {
                    return 0;
                }
                else
                {
                    return LactationCurveCollection.CurrentCurve.GetAverageMilkingYield(Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, Micro.Settings.MicroSettings.Instance.EveningMilkingStartTime, new TimeSpan(0, 23, 59, 59, 999));
                }
            }
        }

        /// <summary>
        /// Averages conductivity per milking over the window from now minus days up to but
        /// excluding now. It ignores zero, negative, NaN and infinite readings. It returns false
        /// with 0 when no day qualifies.
        /// </summary>
        public bool GetAverageConductivityForXDays(DateTime now, int days, out float conductivity)
        {
            // Key is whole days before now, truncated. Value holds the number of readings and the
            // sum of conductivity for that day.
            Dictionary<int, Tuple<int, float>> cond = new Dictionary<int, Tuple<int, float>>();
            // A day counts only if it has at least as many valid readings as the group milks per
            // day. This drops days with missed or incomplete milkings from the average.
            int minCount = iRecordingOwner.Group.MilkingsPerDay;
            LactationCurveDataCollection recordings = LactationCurveCollection.CurrentCurve;
            if (recordings.Count > 0)
            {
                var d = now.Subtract(new TimeSpan(days, 0, 0, 0));
                for (int index = recordings.Count - 1; index >= 0; index--)
                {
                    var item = recordings[index];
                    if ((item.StartTimeStamp < now) &&
                        (item.StartTimeStamp >= d) &&
                        (!float.IsInfinity(item.Conductivity)) &&
                        (!float.IsNaN(item.Conductivity)) &&
                        (item.Conductivity > 0))
                    {
                        // Buckets follow now, not the calendar. They match calendar days only when
                        // now is a midnight. For example, with now at midnight, a reading at 08:00
                        // the day before is 0.67 days back and lands in key 0.
                        var key = (int)now.Subtract(item.StartTimeStamp).TotalDays;
                        if (cond.ContainsKey(key))
                        {
                            cond[key] = new Tuple<int, float>(cond[key].Item1 + 1, cond[key].Item2 + item.Conductivity);
                        }
                        else
                        {
                            cond.Add(key, new Tuple<int, float>(1, item.Conductivity));
                        }
                    }
                }

                float totalConductivity = 0;
                int milkings = 0;
                foreach (var item in cond)
                {
                    // For example, with two milkings a day, a day of readings 5.0 and 5.4 adds 2
                    // milkings and 10.4, while a day with the single reading 6.0 is dropped,
                    // giving an average of 5.2.
                    if (item.Value.Item1 >= minCount)
                    {
                        milkings += item.Value.Item1;
                        totalConductivity += item.Value.Item2;
                    }
                }

                if (milkings > 0)
                {
                    conductivity = totalConductivity / milkings;
                    return true;
                }
            }

            conductivity = 0;
            return false;
        }

        /// <summary>
        /// After a valid window average, finds the recording whose start is closest before now and
        /// reports its conductivity as a percentage above or below that average.
        /// </summary>
        public bool GetConductivityPercentageForXDays(DateTime now, int days, out float percentage, out float average, out float newest)
        {
            if (GetAverageConductivityForXDays(now, days, out average))
            {
                LactationCurveDataCollection recordings = LactationCurveCollection.CurrentCurve;

                TimeSpan span = TimeSpan.MaxValue;
                // Starts from index 0 and the loop checks the rest, so every recording is
                // considered. The smallest now-minus-start wins, which means the latest start
                // time, even one after now.
                var newestItem = recordings[0];
                for (int index = recordings.Count - 1; index > 0; index--)
                {
                    var item = recordings[index];
                    TimeSpan ts = now.Subtract(item.StartTimeStamp);
                    if (ts < span)
                    {
                        span = ts;
                        newestItem = item;
                    }
                }

                newest = newestItem.Conductivity;

                // Percentage = newest / average * 100 - 100. For example, an average of 5.0 and a
                // newest reading of 5.5 give +10, and 4.5 gives -10.
                percentage = 100f / average;
                percentage = percentage * newest;
                percentage = percentage - 100;
                return true;
            }
            else
            {
                newest = 0;
                percentage = 0;
                return false;
            }
        }

        /// <summary>
        /// Plain mean over the whole current curve. Unlike the windowed version it does not filter
        /// out zero, NaN or infinite readings, so those pull the mean down or make it NaN.
        /// </summary>
        public float AverageConductivity
        {
            get
            {
                float total = 0;
                if (LactationCurveCollection.CurrentCurve.Count > 0)
                {
                    for (int index = LactationCurveCollection.CurrentCurve.Count - 1; index >= 0; index--)
                    {
                        LactationCurveDataItem item = LactationCurveCollection.CurrentCurve[index];
                        total += item.Conductivity;
                    }

                    total /= LactationCurveCollection.CurrentCurve.Count;
                }

                return total;
            }
        }

        public float AverageConductivityForXDays
        {
            get
            {
                float val;
                // With now set to tomorrow's midnight, today's readings fall inside the window and
                // day buckets line up with calendar days: key 0 is today and key 1 is yesterday.
                var now = DateTime.Now.Date.AddDays(1); // add 1 day to ensure all records are from the past
                if (GetAverageConductivityForXDays(now, Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, out val))
                {
                    return val;
                }

                return 0;
            }
        }

        public float AverageComparableConductivityForXDays
        {
            get
            {
                float val;
                // Here now is the midnight that starts the newest recording's day, so that whole
                // day is left out. The average covers only earlier days, which makes it a baseline
                // to compare the newest reading against.
                if (GetAverageConductivityForXDays(LactationCurve.NewestRecordTimeStamp.Date, Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, out val))
                {
                    return val;
                }

                return 0;
            }
        }

        public float ConductivityPercentage
        {
            get
            {
                var avg = AverageComparableConductivityForXDays;
                if (avg > 0)
                {
                    // Same formula as GetConductivityPercentageForXDays, but always against the
                    // newest recording. For example, 100 / 5.0 * 5.5 - 100 = +10.
                    return (100f / avg * LactationCurveCollection.CurrentCurve.NewestRecording.Conductivity) - 100;
                }
                else
                {
                    return 0f;
                }
            }
        }

        /// <summary>
        /// Sample standard deviation of positive conductivity readings inside the configured
        /// window, which ends at the date of the newest recording's last drop.
        /// </summary>
        public float ConductivityStandardDeviation
        {
            get
            {
                float value = 0.0f;
                try
                {
                    // Needs at least three recordings, since the newest is left out and the
                    // deviation needs two or more values.
                    if (LactationCurveCollection.CurrentCurve.Count > 2)
                    {
                        var list = new List<float>();
                        var now = LactationCurveCollection.CurrentCurve.NewestRecording.LastDropTimeStamp.Date;
                        var d = now.Subtract(new TimeSpan(Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, 0, 0, 0));

                        // Starts at the second-newest recording and walks back. The walk stops at
                        // the first one whose last drop is before the window, which relies on the
                        // curve being in time order.
                        for (int index = LactationCurveCollection.CurrentCurve.Count - 2; index >= 0; index--)
                        {
                            LactationCurveDataItem item = LactationCurveCollection.CurrentCurve[index];
                            if (item.LastDropTimeStamp < d)
                            {
                                break;
                            }

                            if (item.Conductivity > 0)
                            {
                                list.Add(item.Conductivity);
                            }
                        }

                        // Any exception, including one raised by the statistics call, is swallowed
                        // and leaves the value at 0.
                        value = (float)MathNet.Numerics.Statistics.Statistics.StandardDeviation(list);
                    }
                }
                catch { }

                return value;
            }
        }

        /// <summary>
        /// Holds all the production data for the current cow
        /// </summary>
        public LactationCurveCollection LactationCurveCollection
        {
            get { return iLactationCurveCollection; }
            set { iLactationCurveCollection = value; }
        }

        public LactationCurveDataCollection LactationCurve
        {
            // Shortcut to the current curve of the collection below.
            get { return LactationCurveCollection.CurrentCurve; }
        }
        #region Calculations
        /// <summary>
        /// Initialized here so that both constructors, including deserialization, start with a
        /// collection. The deserialization path may replace it.
        /// </summary>
        private LactationCurveCollection iLactationCurveCollection = new LactationCurveCollection();
        /// <summary>
        /// Total milk yield of all recordings started after end and no later than start
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public float GetTotalMilkYield(DateTime start, DateTime end)
        {
            float value = 0.0f;
            // Scans every curve, not only the current one. Each recording is matched on its start
            // time, with the window open at end and closed at start.
            for (int index = iLactationCurveCollection.Count - 1; index >= 0; index--)
            {
                LactationCurveDataCollection lcdc = iLactationCurveCollection[index];
                for (int i = lcdc.Count - 1; i >= 0; i--)
                {
                    LactationCurveDataItem lcdi = lcdc[i];

                    if ((lcdi.StartTimeStamp <= start) && (lcdi.StartTimeStamp > end))
                    {
                        value += lcdi.Value;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Sums recording values over a span of days. Its reverse form counts back from today
        /// across all curves. Its forward form counts from the first recording of the current
        /// curve. fullRange reports whether the data reached past the span before the sum stopped.
        /// </summary>
        public float GetTotalMilkYield(int days, out bool fullRange, bool reverse = false)
        {
            float value = 0.0f;
            fullRange = false;

            // Reverse mode sorts each visited curve, which changes its order in place. It adds
            // recordings from the last one backwards, starting with the highest-indexed curve,
            // until one starts before today's midnight minus days.
            if (reverse)
            {
                var now = DateTime.Now.Date;
                DateTime end = now.AddDays(-days);
                for (int index = iLactationCurveCollection.Count - 1; index >= 0; index--)
                {
                    LactationCurveDataCollection lcdc = iLactationCurveCollection[index];
                    lcdc.Sort();

                    for (int i = lcdc.Count - 1; i >= 0; i--)
                    {
                        LactationCurveDataItem lcdi = lcdc[i];
                        // Reaching an older recording proves the whole span was covered, so
                        // fullRange is true. If every curve runs out first, fullRange stays false.
                        if (lcdi.StartTimeStamp < end)
                        {
                            fullRange = true;
                            return value;
                        }

                        value += lcdi.Value;
                    }
                }
            }
            else
            {
                var curve = iLactationCurveCollection.CurrentCurve;
                if (curve.Count > 0)
                {
                    // Forward mode sorts the current curve in place and measures each recording's
                    // start against the first one's start.
                    curve.Sort();

                    var lcdi = curve[0];
                    var start = lcdi.StartTimeStamp;
                    value = lcdi.Value;
                    
                    for (int i = 1; i < curve.Count; i++)
                    {
                        lcdi = curve[i];

                        var end = lcdi.StartTimeStamp;
                        var span = end.Subtract(start);
                        // Adds recordings until one starts more than the given number of days
                        // after the first. For days = 100, a recording 100.5 days in stops the sum
                        // and sets fullRange, while one at exactly 100 days is still added.
                        if (span.TotalDays > days)
                        {
                            fullRange = true;
                            return value;
                        }

                        value += lcdi.Value;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Same per-day bucketing and minimum-milkings rule as GetAverageConductivityForXDays,
        /// applied to production rate.
        /// </summary>
        public bool GetAverageProductionRateForXDays(DateTime now, int days, out float productionRate)
        {
            Dictionary<int, Tuple<int, float>> pr = new Dictionary<int, Tuple<int, float>>();
            int minCount = iRecordingOwner.Group.MilkingsPerDay;
            LactationCurveDataCollection recordings = LactationCurveCollection.CurrentCurve;
            if (recordings.Count > 0)
            {
                // Guards the subtraction below, because going before DateTime.MinValue would
                // throw. When it fails, the method returns false.
                if (now >= DateTime.MinValue.AddDays(days))
                {
                    var d = now.Subtract(new TimeSpan(days, 0, 0, 0));
                    for (int index = recordings.Count - 1; index >= 0; index--)
                    {
                        var item = recordings[index];
                        if (item.StartTimeStamp < now && item.StartTimeStamp >= d)
                        {
                            if ((!float.IsInfinity(item.ProductionRate)) && (!float.IsNaN(item.ProductionRate)) && (item.ProductionRate > 0))
                            {
                                var key = (int)now.Subtract(item.StartTimeStamp).TotalDays;
                                if (pr.ContainsKey(key))
                                {
                                    pr[key] = new Tuple<int, float>(pr[key].Item1 + 1, pr[key].Item2 + item.ProductionRate);
                                }
                                else
                                {
                                    pr.Add(key, new Tuple<int, float>(1, item.ProductionRate));
                                }
                            }
                        }
                    }

                    float totalPr = 0;
                    int milkings = 0;
                    foreach (var item in pr)
                    {
                        if (item.Value.Item1 >= minCount)
                        {
                            milkings += item.Value.Item1;
                            totalPr += item.Value.Item2;
                        }
                    }

                    if (milkings > 0)
                    {
                        productionRate = totalPr / milkings;
                        return true;
                    }
                }
            }

            productionRate = 0;
            return false;
        }

        [UserEditable("CowData_AverageProductionRate", false)]
        public float AverageProductionRate
        {
            get
            {
                // Mean production rate over the whole current curve, with no filtering of zero,
                // NaN or infinite values.
                float total = 0;
                if (LactationCurveCollection.CurrentCurve.Count > 0)
                {
                    for (int index = LactationCurveCollection.CurrentCurve.Count - 1; index >= 0; index--)
                    {
                        LactationCurveDataItem item = LactationCurveCollection.CurrentCurve[index];
                        total += item.ProductionRate;
                    }

                    total /= LactationCurveCollection.CurrentCurve.Count;
                }

                return total;
            }
        }
        public float AverageComparableProductionRateForXDays
        {
            get
            {
                float val;
                // Uses tomorrow's midnight like AverageConductivityForXDays, so today is included
                // in the window.
                var now = DateTime.Now.Date.AddDays(1); // add 1 day to ensure all records are from the past
                if (GetAverageProductionRateForXDays(now, Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, out val))
                {
                    return val;
                }

                return 0;
            }
        }

        [UserEditable("CowData_PredictedDailyMilkYield", false)]
        public float PredictedDailyMilkYield
        {
            get
            {
                var pr = AverageComparableProductionRateForXDays;
                if (pr > 0)
                {
                    // Production rate is set as grams per minute (yield * 1000 / minutes).
                    // Multiplying by 1440 minutes and dividing by 1000 turns it into a daily
                    // yield. For example, 15 gives 15 * 1440 / 1000 = 21.6.
                    return ((pr * 60) * 24) / 1000; // minutes * hours / 1000 grams in a kg
                }
                else
                {
                    return 0;
                }
            }
        }

        [UserEditable("CowData_DailyYieldDeviation", false)]
        public float DailyMilkYieldDeviation
        {
            get
            {
                // Positive when the recent measured day, made from the newest N recordings,
                // exceeds the rate-based prediction.
                return DailyMilkYield - PredictedDailyMilkYield;
            }
        }

        [UserEditable("CowData_CurrentPrductionRate", false)]
        public float CurrentProductionRate
        {
            get
            {
                if (LactationCurveCollection.CurrentCurve.Count > 0)
                {
                    return LactationCurveCollection.CurrentCurve.NewestRecording.ProductionRate;
                }
                else
                {
                    return 0;
                }
            }
        }

        [UserEditable("CowData_ProductionRateDeviation", false)]
        public float Deviation
        {
            get
            {
                if (LactationCurveCollection.CurrentCurve.Count > 0)
                {
                    // Compares the newest rate against the plain all-time mean, not the windowed
                    // average.
                    return LactationCurveCollection.CurrentCurve.NewestRecording.ProductionRate - AverageProductionRate;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Production-rate version of GetConductivityPercentageForXDays. It uses the same
        /// nearest-before-now choice of recording and the same newest / average * 100 - 100
        /// formula.
        /// </summary>
        public bool GetDeviationPercentageForXDays(DateTime now, int days, out float percentage)
        {
            float average;
            if (GetAverageProductionRateForXDays(now, days, out average))
            {
                LactationCurveDataCollection recordings = LactationCurveCollection.CurrentCurve;

                TimeSpan span = TimeSpan.MaxValue;
                // Index 0 seeds the search and the loop covers the others, so every recording is
                // considered.
                var newest = recordings[0];
                for (int index = recordings.Count - 1; index > 0; index--)
                {
                    var item = recordings[index];
                    TimeSpan ts = now.Subtract(item.StartTimeStamp);
                    if (ts < span)
                    {
                        span = ts;
                        newest = item;
                    }
                }

                percentage = 100f / average;
                percentage = percentage * newest.ProductionRate;
                percentage = percentage - 100;
                return true;
            }
            else
            {
                percentage = 0;
                return false;
            }
        }

        [UserEditable("CowData_ProductionRateDeviationPercentage", false)]
        public float DeviationPercentage
        {
            get
            {
                float val;
                var now = DateTime.Now.Date.AddDays(1); // add 1 day to ensure all records are from the past
                if (GetDeviationPercentageForXDays(now, Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, out val))
                {
                    return val;
                }

                return 0;
            }
        }

        public float DeviationStandardDeviation
        {
            get
            {
                float value = 0.0f;
                // Requires two or more recordings, one fewer than the conductivity version. Unlike
                // that version, it has no try/catch, so exceptions reach the caller.
                if (LactationCurveCollection.CurrentCurve.Count > 1)
                {
                    var list = new List<float>();
                    var now = LactationCurveCollection.CurrentCurve.NewestRecording.LastDropTimeStamp.Date;
                    var d = now.Subtract(new TimeSpan(Micro.Settings.MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage, 0, 0, 0));

                    // Same reverse walk as ConductivityStandardDeviation, skipping the newest
                    // recording and stopping at the first one outside the window.
                    for (int index = LactationCurveCollection.CurrentCurve.Count - 2; index >= 0; index--)
                    {
                        LactationCurveDataItem item = LactationCurveCollection.CurrentCurve[index];
                        if (item.LastDropTimeStamp < d)
                        {
                            break;
                        }

                        if ((!float.IsInfinity(item.ProductionRate)) && (!float.IsNaN(item.ProductionRate)) && (item.ProductionRate > 0))
                        {
                            list.Add(item.ProductionRate);
                        }
                    }

                    value = (float)MathNet.Numerics.Statistics.Statistics.StandardDeviation(list);
                }

                return value;
            }
        }

        /// <summary>
        /// This is how the total lactation yield is calculated in the CLARUS / J2310 software
        /// Get the old value of the newest recording from the lactation curve index 27
        /// And then get the new value of index 27 and add the difference between them.
        /// </summary>
        /// <param name="yield">Milk yield to add to the running total of the cow</param>
        public void SetNewMilkingValue(float yield, float conductivity, DateTime timeStamp)
        {
            // Expects Add to have created the newest recording for this milking. The yield passed
            // in is the cumulative amount reported so far. Any exception, for example from an
            // empty curve, is logged and the update is dropped.
            try
            {
                var lcdc = LactationCurveCollection.CurrentCurve;
                var result = lcdc.NewestRecording;
                // Three cases. A report at or above the stored value replaces it. A report below
                // the stored value but above the last report adds the increase. A report at or
                // below the last report is read as a counter restart and adds in full. For
                // example, after Add(0): 3 sets the value to 3, 5 sets it to 5, 1 makes it 6, then
                // 2 makes it 7, and the lactation total rises by 3, 2, 1 and 1.
                if (yield >= result.Value)
                {
                    result.Value = yield;

                    iLactationTotal += (yield - iTempYield);
                }
                else if (yield > iTempYield)
                {
                    result.Value += (yield - iTempYield);

                    iLactationTotal += (yield - iTempYield);
                }
                else
                {
                    result.Value += yield;

                    iLactationTotal += yield;
                }

                iTempYield = yield;

                result.Conductivity = conductivity;
                result.LastDropTimeStamp = timeStamp;

                // Needs a previous recording to measure elapsed time. The rate is grams per minute
                // since that recording's last drop: 10 kg over 600 minutes gives 16.67.
                if (lcdc.Count > 1)
                {
                    TimeSpan ts = timeStamp.Subtract(lcdc.PreviousRecording.LastDropTimeStamp);
                    result.ProductionRate = (float)((result.Value * 1000f) / ts.TotalMinutes);
                }
            }
            catch (Exception e)
            {
                TELLETIA.Micro.Settings.EventLogWriter.WriteEntry("CORE: MilkRecording: Exception: " + e.ToString(), System.Diagnostics.EventLogEntryType.Error, source: Micro.Settings.EventLogWriterSources.All);
            }
        }

        /// <summary>
        /// Starts a new recording in the current curve. Its initial production rate is yield * 1000
        /// over the minutes since the newest recording's last drop, or 0 for the first recording or
        /// on any error. The returned value serves as an index into the current curve in the feed
        /// overload.
        /// </summary>
        public int Add(float yield, string stall, DateTime timeStamp)
        {
            float pr = 0;
            // Resetting the per-milking tally makes the next SetNewMilkingValue count from zero.
            iTempYield = 0;
            try
            {
                if (LactationCurveCollection.CurrentCurve.Count > 0)
                {
                    TimeSpan ts = timeStamp.Subtract(LactationCurveCollection.CurrentCurve[LactationCurveCollection.CurrentCurve.Count - 1].LastDropTimeStamp);
                    pr = (float)(yield / ts.TotalMinutes) * 1000;
                }
            }
            catch { }

            // The initial yield is stored in the recording but not added to iLactationTotal.
            return LactationCurveCollection.CurrentCurve.Add(new LactationCurveDataItem(yield, pr, timeStamp, stall));
        }

        public int Add(float yield, string stall, DateTime timeStamp, float feed)
        {
            int id = Add(yield, stall, timeStamp);
            // Attaches the feed amount as an attribute on the recording just added.
            LactationCurveCollection.CurrentCurve[id].AddAttribute(new FeedHistoryAttribute(feed));
            return id;
        }
        #endregion

        #region Constructors
        public MilkRecording()
        {
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// When the streaming context is Persistence, only the total and the version marker are
        /// written. The curve collection is left out of that stream.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(iLactationTotal), iLactationTotal);
            if (context.State != StreamingContextStates.Persistence)
                info.AddValue(nameof(iLactationCurveCollection), iLactationCurveCollection);

            // The constructor below checks only whether this marker exists, not its value.
            info.AddValue("iObjectVersion", 200); // magic number for not loading the "Liberator prime" data - for version boundary : first version is 0
        }

        private MilkRecording(SerializationInfo info, StreamingContext context)
        {
            // iTempYield and the owner are not restored, so a loaded object starts with a tally of
            // 0 and no owner.
            iLactationTotal = info.GetSingle(nameof(iLactationTotal));

            // Data that carries the curve collection is taken as is, and the legacy path is
            // skipped.
            if (info.HasValue(nameof(iLactationCurveCollection)))
            {
                iLactationCurveCollection = (LactationCurveCollection)info.GetValue(nameof(iLactationCurveCollection), typeof(LactationCurveCollection));
                return;
            }

            // Legacy structures : LactationCurveCollection didn't exist; LactationCurve didn't exist and milk data contained only 28 items 
            // 2 Latest milk data items removed : "HourCorral" and "MillingStatus"
#pragma warning disable S1172 // Unused method parameters should be removed
            if (!info.HasValue("iObjectVersion")) // If this indicator doesn't exist, it means it is not the newer "Liberator Prime" data 
#pragma warning restore S1172 // Unused method parameters should be removed
            {
                string[] temp;
                if (info.HasValue("iMilkRecordingStallNumber")) // Doesn't exist in older records
                    temp = (string[])info.GetValue("iMilkRecordingStallNumber", typeof(string[]));
                else
                {
                    // Older data without stall numbers gets 30 empty stall strings so that the
                    // indexing below still works.
                    temp = new string[30];
                    for (int i = 0; i < 30; i++) temp[i] = "";
                }

                float[] iMilkRecords = (float[])info.GetValue("iMilkRecords", typeof(float[]));
                DateTime[] times = (DateTime[])info.GetValue("iMilkRecordTimes", typeof(DateTime[]));
                float[] pr = (float[])info.GetValue("iProductionRates", typeof(float[]));
                // Walks the legacy parallel arrays from last to first. Slots whose time is
                // DateTime.MinValue are empty and skipped. The arrays are expected to be at least
                // as long as iMilkRecords.
                for (int x = iMilkRecords.Length - 1; x >= 0; x--)
                {
                    if (times[x] != DateTime.MinValue)
                    {
                        this.LactationCurveCollection.CurrentCurve.Add(new LactationCurveDataItem(iMilkRecords[x], pr[x], times[x], temp[x]));
                    }
                }

                // Sorting restores time order regardless of the order the legacy slots were added
                // in.
                this.LactationCurveCollection.CurrentCurve.Sort();
            }
        }
        /// <summary>
        /// Make a copy of the milk yield 
        /// </summary>
        /// <returns></returns>
        public MilkRecording Clone()
        {
            // Copies the total and a clone of each non-null curve. The owner and the in-progress
            // tally are not copied.
            MilkRecording retVal = new MilkRecording();
            retVal.LactationTotal = iLactationTotal;
            for (int x = 0; x < this.LactationCurveCollection.Count; x++)
            {
                var curve = this.LactationCurveCollection[x];
                if (curve != null)
                {
                    retVal.LactationCurveCollection.Add(curve.Clone());
                }
            }

            return retVal;
        }
        #endregion

    }
}
