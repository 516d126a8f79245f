/*
 * Keeps one lactation's milking records as LactationCurveDataItem objects in an ArrayList and
 * derives totals, averages, predictions and milk-quality figures from them. Many members treat the
 * list as ordered oldest to newest: NewestRecording is the last element, OldestRecordTimeStamp and
 * DaysInMilk read the two ends, and the averaging methods scan backward, grouping records by the
 * calendar date of LastDropTimeStamp. Only GetCurveTotalMilkYield, Equals and CompareTo sort the
 * list on their own, using the items' own comparison, so callers that Add or Insert out of order
 * should call Sort first. Several results depend on the current UI culture ("es") and on the
 * MicroSettings animal type. Serialization stores just the list under the key "dataItems".
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Globalization;

using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;

using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;

using TELLETIA.Micro.Data.LactationCurveAttributes;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
    [Serializable()]
	public class LactationCurveDataCollection : ISerializable, IComparable, IEnumerable
	{
		#region Public Properties
		/// <summary>
		/// The only store of records. Members read elements with "as LactationCurveDataItem", so an
		/// element of another type comes back from the indexer as null.
		/// </summary>
		private ArrayList dataItems = new ArrayList();
		public LactationCurveDataItem this[int index] 
		{			
			get
			{
				return dataItems[index] as LactationCurveDataItem;
			}
			set
			{
				dataItems[index] = value;
			}
		}
		/// <summary>
		/// On an empty list the getter returns a new placeholder item with zero values and
		/// DateTime.MinValue that is not stored, so changes made to it are lost. The setter
		/// replaces the last element, or appends when the list is empty.
		/// </summary>
		public LactationCurveDataItem NewestRecording
		{
			get
			{
				if (dataItems.Count > 0) {					
					return dataItems[dataItems.Count - 1] as LactationCurveDataItem;
				}
				else {
					return new LactationCurveDataItem(0,0, DateTime.MinValue, "");
				}
			}
			set
			{
				if (dataItems.Count > 0) {
					dataItems[dataItems.Count - 1] = value;	
				}
				else {
					dataItems.Add(value);
				}				
			}
		}
		/// <summary>
		/// Checks the count first so the empty-list placeholder is never tested for attributes.
		/// </summary>
		public bool NewestRecordingIsGenerated {
			get {
				return dataItems.Count > 0 && 
					   (NewestRecording.HasAttribute(typeof(GeneratedMilkYieldAttribute)));				
			}
		}
		/// <summary>
		/// True only when the newest record carries both the user-edited and the generated
		/// attribute.
		/// </summary>
		public bool NewestRecordingIsUserGenerated {
			get {
				if (dataItems.Count > 0) {
					LactationCurveDataItem item = NewestRecording;
					return item.HasAttribute(typeof(UserEditedMilkYieldAttribute)) && 
						   item.HasAttribute(typeof(GeneratedMilkYieldAttribute));

				}
				return false;
			}
		}
		/// <summary>
		/// Second-to-last element, or an unstored placeholder when there are fewer than two items.
		/// </summary>
		public LactationCurveDataItem PreviousRecording
		{
			get
			{
				if (dataItems.Count > 1) {					
					return dataItems[dataItems.Count - 2] as LactationCurveDataItem;
				}
				else {
					return new LactationCurveDataItem(0,0, DateTime.MinValue, "");
				}
			}
			// With fewer than two items the setter appends a placeholder and then the value. With
			// one existing item the list grows to three and the value ends up last.
			set
			{
				if (dataItems.Count > 1) {					
					dataItems[dataItems.Count - 2] = value;
				}
				else {
					dataItems.Add(new LactationCurveDataItem(0,0, DateTime.MinValue, ""));
					dataItems.Add(value);
				}				
			}
		}
		#endregion
		#region Constructors And Destructors
		public LactationCurveDataCollection()
		{
			dataItems = new ArrayList();
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Sums Value over a span of days and sets fullRange when the data reaches past that span.
		/// Forward mode starts at the oldest record and adds items while they start no more than
		/// days after it. Example: days=2, records on days 0,1,2,3 worth 10 each: day 3 is 3 days
		/// out, so the result is 30 with fullRange true. Reverse mode walks back from the newest
		/// record. An empty list gives 0 with fullRange false.
		/// </summary>
		public float GetCurveTotalMilkYield(int days, out bool fullRange, bool reverse = false) {
			float result = 0;
			fullRange = false;
			if (reverse) {
                // The cutoff comes from today's date on the clock, not from the newest record, so
                // the same data gives different totals on different days.
                DateTime end = DateTime.Now.Date.AddDays(-days);
				dataItems.Sort();
                for (int i = dataItems.Count - 1; i >= 0; i--) {
                    LactationCurveDataItem lcdi = dataItems[i] as LactationCurveDataItem;
					if (lcdi.StartTimeStamp < end) { fullRange = true; return result; }
                    result += lcdi.Value;
                }
            } else {
                if (dataItems.Count > 0) {
                    dataItems.Sort();
                    LactationCurveDataItem lcdi = dataItems[0] as LactationCurveDataItem;
                    DateTime start = lcdi.StartTimeStamp;
                    result = lcdi.Value;
                    for (int i = 1; i < dataItems.Count; i++) {
                        lcdi = dataItems[i] as LactationCurveDataItem;
                        DateTime end = lcdi.StartTimeStamp;
                        TimeSpan span = end.Subtract(start);
						if (span.TotalDays > days) { fullRange = true; return result; }
                        result += lcdi.Value;
                    }
                }
            }
			return result;
		}
		/// <summary>
		/// Sum of every Value. Any exception is swallowed and the sum reached so far is returned.
		/// </summary>
		public float LactationTotal {
			get {
                float result = 0.0f;
				try {
					if (dataItems.Count > 0) {
                        for (int i = 0; i < dataItems.Count; i++) {
                            result += (dataItems[i] as LactationCurveDataItem).Value;
                        }
                    }
				} catch {

				}
				return result;
			}
		}
		/// <summary>
		/// Mean ProductionRate over all records, or 0 on an empty list.
		/// </summary>
		public float AverageProductionRate {
			get {
                float result = 0.0f;
				try {
                    if (dataItems.Count > 0) {
                        for (int i = 0; i < dataItems.Count; i++) {
                            result += (dataItems[i] as LactationCurveDataItem).ProductionRate;
                        }
                        result /= dataItems.Count;
                    }
				}  catch {

				}
                return result;                
			}		
		}
		/// <summary>
		/// Averages in ticks as a long, so integer division drops any remainder. An empty list
		/// gives TimeSpan.Zero.
		/// </summary>
		public TimeSpan AverageMilkingLength {
			get {
                long result = 0;
				try {
					if (dataItems.Count > 0) {
                        for (int i = 0; i < dataItems.Count; i++) {
                            result += (dataItems[i] as LactationCurveDataItem).MilkingLength.Ticks;
                        }
                        result /= dataItems.Count;
                    }
				} catch {

				}
				return new TimeSpan(result);
			}	
		}
		/// <summary>
		/// Searches from newest to oldest and returns the first MilkQualityAttribute found. On
		/// false, quality is null.
		/// </summary>
		public bool TryGetLastMilkQualityAttribute(out MilkQualityAttribute quality) {
			if (dataItems.Count > 0) {
				for (int i = dataItems.Count - 1; i >= 0; i--) {
					LactationCurveDataItem lcdi = dataItems[i] as LactationCurveDataItem;
					if (lcdi.HasAttribute(typeof(MilkQualityAttribute))) {
						quality = lcdi.GetAttribute(typeof(MilkQualityAttribute)) as MilkQualityAttribute;
						return true;
					}
				}
			}
			quality = null;
			return false;
		}
		/// <summary>
		/// This and the next three properties read one field of the latest quality attribute. They
		/// return 0 when no record has one, which looks the same as a real zero reading.
		/// </summary>
		public float NewestFatValue {
			get {
				MilkQualityAttribute milkQualityAttribute;
				if (TryGetLastMilkQualityAttribute(out milkQualityAttribute)) { return milkQualityAttribute.Fats; }
				return 0;
			}
		}
		public float NewestProteinValue {
			get {
				MilkQualityAttribute milkQualityAttribute;
				if (TryGetLastMilkQualityAttribute(out milkQualityAttribute)) { return milkQualityAttribute.Protein; }
				return 0;
			}
		}
		public float NewestSomaticCellCountValue {
			get {
				MilkQualityAttribute milkQualityAttribute;
				if (TryGetLastMilkQualityAttribute(out milkQualityAttribute)) { return milkQualityAttribute.SomaticCellCount; }
				return 0;
			}
		}
		public float NewestDryExtractValue {
			get {
				MilkQualityAttribute milkQualityAttribute;
				if (TryGetLastMilkQualityAttribute(out milkQualityAttribute)) { return milkQualityAttribute.DryExtract; }
				return 0;
			}
		}
		/// <summary>
		/// Counts every record flagged LowYield, whatever its date.
		/// </summary>
		public int NumberOfLowMilkingFlags {
			get {
                int result = 0;
                for (int i = 0; i < dataItems.Count; i++) {
                    if ((dataItems[i] as LactationCurveDataItem).LowYield) result++;
                }
                return result;
			}	
		}
		/// <summary>
		/// Whole days between the first and last StartTimeStamp, truncated: 10 days 20 hours gives
		/// 10. Depends on the list being sorted, and gives 0 with fewer than two records.
		/// </summary>
		public int DaysInMilk {
			get {
				if (dataItems.Count >= 2) {
                    LactationCurveDataItem first = dataItems[0] as LactationCurveDataItem;
                    LactationCurveDataItem last = dataItems[dataItems.Count - 1] as LactationCurveDataItem;
                    TimeSpan daysInMilk = last.StartTimeStamp.Subtract(first.StartTimeStamp);
                    return (int)daysInMilk.TotalDays;
                } else {
					return 0;
				}
			}	
		}
		/// <summary>
		/// Averages ProductionRate over records whose StartTimeStamp lies in [startOfWindow,
		/// startOfWindow + windowLength], inclusive at both ends. That mean goes out as
		/// productionRate, and prediction is the mean times 1.44 divided by milkingsPerDay.
		/// Example: rates 2,2,3,3 give a mean of 2.5, so 2.5 × 1.44 = 3.6, and with 2 milkings that
		/// is 1.8, returning true.
		/// </summary>
		public bool TryGetPredictedMilkingYield(DateTime startOfWindow, TimeSpan windowLength, int milkingsPerDay, out float prediction, out float productionRate) {
            try {
                
                DateTime endOfWindow = startOfWindow.Add(windowLength);
                prediction = 0;
                
                int items = 0;

                if (dataItems.Count > 0) {
                    for (int i = dataItems.Count - 1; i >= 0; i--) {
                        LactationCurveDataItem currentItem = dataItems[i] as LactationCurveDataItem;
                        if (currentItem.StartTimeStamp.CompareTo(startOfWindow) >= 0) {
                            if (currentItem.StartTimeStamp.CompareTo(endOfWindow) <= 0) {
                                // Outside a Spanish UI culture every record in the window counts.
                                // Under "es" only records whose Value is below 3 for cows or
                                // buffalo, or below 30 for goats, count, and other animal types
                                // contribute nothing.
                                if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName != "es" || 
                                   (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Cows && currentItem.Value < 3 ||
                                    MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Buffalo && currentItem.Value < 3 ||
                                    MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Goats && currentItem.Value < 30)) { 
                                    prediction = prediction + currentItem.ProductionRate;
                                    items = items + 1;
                                }
                            }
                        }
                    }                    
                    // No qualifying records gives 0/0 = NaN, and milkingsPerDay of 0 gives
                    // infinity. The finite check below sends both cases to the zeroed false
                    // result.
                    prediction = prediction / items;
                                        
                    productionRate = prediction;
                    
                    prediction = prediction * 1.44f;
                    prediction = prediction / milkingsPerDay;                    

                    if (!float.IsInfinity(prediction) && !float.IsNaN(prediction)) {                        
                        // With fewer than four qualifying records this returns false but leaves
                        // the computed prediction and productionRate in the out values.
                        return items >= 4;
                    }                                
                }
			} catch {

            }
            // Reached on an empty list, a non-finite result or any exception. Both outputs are
            // zeroed.
            productionRate = 0;
            prediction = 0;
            return false;
		}
		/// <summary>
		/// Walks from newest to oldest, totals each calendar day (by LastDropTimeStamp date), and
		/// returns the mean of up to days day totals. Example: days=2, today 5+6, yesterday 4+5,
		/// the day before 7: yesterday's first record closes today (11), the day before closes
		/// yesterday (9), and the loop breaks at two days, giving 20/2 = 10 with
		/// averageMilkingsPerDay 4/2 = 2.
		/// </summary>
		public float GetAverageDailyMilkYield(int days, bool ignoreIncomplete, bool ignoreFirstDay, int maxMilkingsPerDay, out float averageMilkingsPerDay) {
            averageMilkingsPerDay = 0;
            try {                
                float value = 0;
                int items = 0;
                float fullValue = 0;
                int fullItems = 0;
                
                if (dataItems.Count > 0) {                    
                    DateTime refDay = NewestRecording.LastDropTimeStamp.Date;
                    for (int i = dataItems.Count - 1; i >= 0; i--) {                        
                        LactationCurveDataItem item = dataItems[i] as LactationCurveDataItem;

						// Skips every record on the newest date. At the first older record it
						// clears the flag and moves refDay to that date, so the date-change check
						// below does not close an empty day.
						if (ignoreFirstDay) {
							if (item.LastDropTimeStamp.Date == refDay) {
								continue;
							} else {
								ignoreFirstDay = false;
								refDay = item.LastDropTimeStamp.Date;
							}
						}

						// A change of date closes the day just scanned. When ignoreIncomplete is
						// set, a day counts only if it had at least maxMilkingsPerDay nonzero
						// milkings.
						if (item.LastDropTimeStamp.Date != refDay) {
							if ((!ignoreIncomplete) || items >= maxMilkingsPerDay) { fullValue += value; fullItems++; }
                            value = 0;
                            items = 0;
                            refDay = item.LastDropTimeStamp.Date;
							if (fullItems >= days) { break; }
                        }
                        // With ignoreIncomplete, zero-valued milkings neither add yield nor count
                        // toward the day's milkings. Otherwise every record counts.
                        if (!ignoreIncomplete || item.Value > 0) {
                            value += item.Value;
                            items++;
                            averageMilkingsPerDay++;
                        }
                        
                    }
                    // The oldest day scanned counts too.
                    if (items > 0 && fullItems < days && ((!ignoreIncomplete) || items >= maxMilkingsPerDay)) { fullValue += value; fullItems++; }
                    // Divides by the requested days, not by the days found. A days value of 0
                    // gives infinity or NaN, which falls back to maxMilkingsPerDay.
                    averageMilkingsPerDay = averageMilkingsPerDay / days;
                    if (float.IsInfinity(averageMilkingsPerDay) || float.IsNaN(averageMilkingsPerDay)) {
                        averageMilkingsPerDay = maxMilkingsPerDay;
                    }

                    // No counted days gives 0/0, which is returned as 0.
                    float result = fullValue / fullItems;
                    return  (float.IsInfinity(result) || float.IsNaN(result)) ? 0 : result;                    
                }                
			} catch {

            }
            // An empty list or an exception yields 0, with averageMilkingsPerDay set to
            // maxMilkingsPerDay.
            averageMilkingsPerDay = maxMilkingsPerDay;
            return 0;
        }
		/// <summary>
		/// Same calculation with the milkings-per-day average discarded.
		/// </summary>
		public float GetAverageDailyMilkYield(int days, bool ignoreIncomplete, bool ignoreFirstDay, int milkingsPerDay) {
			float unused = 0;
			return GetAverageDailyMilkYield(days, ignoreIncomplete, ignoreFirstDay, milkingsPerDay, out unused);			
		}
		
		/// <summary>
		/// The milking slot is chosen from the current time of day via the DateTime overload.
		/// </summary>
		public float GetAverageMilkingYield(int days, int milkingsPerDay) {			
			float value = 0;			
			float msd = 0;
			if (this.TryGetAverageMilkingYield(DateTime.Now, days, milkingsPerDay, out value, out msd)) {
				return value;
			} else {				
				return 0;
			}
		}
		/// <summary>
		/// DateTime.MaxValue as startDate means no record is excluded by date, so only the
		/// time-of-day slot filters.
		/// </summary>
		public float GetAverageMilkingYield(int days, TimeSpan startTime, TimeSpan endTime) {
			float value = 0;			
			float msd = 0;
			if (this.TryGetAverageMilkingYield(days, DateTime.MaxValue, startTime, endTime, out value, out msd)) {
				return value;
			} else {
				return 0;
			}			
		}
		/// <summary>
		/// Averages the per-day total of milkings whose start time of day lies in [startTime,
		/// endTime) and that start no later than startDate, over the most recent days days that had
		/// such milkings. Days are grouped by LastDropTimeStamp date. Under "es", two passes first
		/// find the plain average and msd, and the last pass then keeps a milking only if the day's
		/// running total stays inside bounds derived from them.
		/// </summary>
		public bool TryGetAverageMilkingYield(int days, DateTime startDate, TimeSpan startTime, TimeSpan endTime, out float value, out float msd) {
			try
			{
				float item = 0;
				float full = 0;
				bool started = false;
                float compareItem = 0.0f;
				float compareValue = 0.0f;
				int compareCount = 0;
				float average = 0;
                msd = 0;

				if (dataItems.Count > 0) {
					// refDay is not reset between passes. Each later pass therefore sees a date
					// change on its first record; nothing has started at that point, so this only
					// moves refDay.
					DateTime refDay = NewestRecording.LastDropTimeStamp.Date;

					if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es") {
						// Get an assessment of normal variation: the average and its mean deviation
						for (int i = dataItems.Count - 1; i >= 0; i--) {
							LactationCurveDataItem ldi = dataItems[i] as LactationCurveDataItem;

							if (ldi.LastDropTimeStamp.Date != refDay) {
								refDay = ldi.LastDropTimeStamp.Date;
								if (started == true) {
									compareValue += compareItem;
									compareCount++;
									started = false;
									compareItem = 0;
								}
								// Stops before the record that opens one day more than needed.
								if (compareCount >= days) { break; }
							}

							if (ldi.StartTimeStamp.CompareTo(startDate) <= 0) {
								if (ldi.StartTimeStamp.TimeOfDay.CompareTo(startTime) >= 0) {
									if (ldi.StartTimeStamp.TimeOfDay.CompareTo(endTime) < 0) {
										compareItem += ldi.Value;
										started = true;
									}
								}
							}
						}
						// Closes the oldest day the scan reached.
						if (started) { compareCount++; compareValue += compareItem; started = false; }
						if (compareValue > 0 && compareCount > 0) { average = compareValue / compareCount; }

						compareCount = 0;
						for (int i = dataItems.Count - 1; i >= 0; i--) {
							LactationCurveDataItem ldi = dataItems[i] as LactationCurveDataItem;

							if (ldi.LastDropTimeStamp.Date != refDay) {
								refDay = ldi.LastDropTimeStamp.Date;
								if (started == true) {
									full += item;
									compareCount++;
									started = false;
									item = 0;
								}
								if (compareCount >= days) { break; }
							}

							if (ldi.StartTimeStamp.CompareTo(startDate) <= 0) {
								if (ldi.StartTimeStamp.TimeOfDay.CompareTo(startTime) >= 0) {
									if (ldi.StartTimeStamp.TimeOfDay.CompareTo(endTime) < 0) {
										// Adds up the absolute deviation of each milking from the
										// average within the day. msd is then the mean of these
										// per-day sums.
										item += Math.Abs(average - ldi.Value);
										started = true;
									}
								}
							}
						}
						if (started) { full += item; compareCount++; started = false; }
						if (full > 0 && compareCount > 0) { msd = full / compareCount; }
					} 
					// Example: average 20 and msd 5 give a maximum of 23 and a minimum of 18.
					// Outside "es" both stay 0, but the filter below is not applied there.
					float maximum = average + (msd * 0.6f);
					float minimum = Math.Max(average - (msd * 0.4f), 0);

					started = false;
					compareValue = 0;
					compareItem = 0;
					compareCount = 0;

					// Get the average again, using the minimum and maximum
					for (int i = dataItems.Count - 1; i >= 0; i--) {
						LactationCurveDataItem ldi = dataItems[i] as LactationCurveDataItem;

						if (ldi.LastDropTimeStamp.Date != refDay) {
							refDay = ldi.LastDropTimeStamp.Date;
							if (started == true) {
								compareValue += compareItem;
								compareCount++;
								started = false;
								compareItem = 0;
							}
							// Returns as soon as days days are closed. A zero total counts as
							// failure.
							if (compareCount >= days) {
								if (compareValue > 0 && compareCount > 0) {
									value = compareValue / compareCount;
									return !float.IsInfinity(value) && !float.IsNaN(value);
								} else { value = 0; return false; }
							}
						}

						if (ldi.StartTimeStamp.CompareTo(startDate) <= 0) {
							if (ldi.StartTimeStamp.TimeOfDay.CompareTo(startTime) >= 0) {
								if (ldi.StartTimeStamp.TimeOfDay.CompareTo(endTime) < 0) {
									if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es") {
										float potentialValue = compareItem + ldi.Value;
										// Tests the day's running total including this milking
										// against the per-day bounds. With bounds 18 to 23, a
										// first milking of 20 is kept, but a further 5 would make
										// 25 and is left out.
										if (potentialValue > minimum && potentialValue < maximum) {
											compareItem += ldi.Value;
											started = true;
										}
									} else {
										compareItem += ldi.Value;
										started = true;
									}
								}
							}
						}
					}
					if (started) { compareValue += compareItem; compareCount++; }
					if (compareValue > 0 && compareCount > 0) {
						value = compareValue / compareCount;
						return !float.IsInfinity(value) && !float.IsNaN(value);
					}
				}
			} 
			catch 
			{ 
			
			}
			// Any failure, including a zero final total, replaces msd with a default chosen by
			// animal type and returns value 0.
			if (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Cows || MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Buffalo) {
				msd = 0.75f;
			} else {
				msd = 3.0f;
			}
			value = 0; return false;
		}
		/// <summary>
		/// Chooses the slot from the time of day of date. One milking covers the whole day. Two
		/// milkings split at noon by the hour. Otherwise the MicroSettings morning, midday and
		/// evening start times define three slots, and times before the morning start fall into the
		/// evening slot. startDate becomes date's midnight plus endTime. Example: 14:30 with two
		/// milkings gives the slot 12:00 to 23:59:59.999 of that day.
		/// </summary>
		public bool TryGetAverageMilkingYield(DateTime date, int days, int milkingsPerDay, out float value, out float msd) {			
			TimeSpan time = date.TimeOfDay;
			TimeSpan startTime;
			TimeSpan endTime;
			if (milkingsPerDay == 1) {
				startTime = new TimeSpan(0, 0, 0);
				endTime = new TimeSpan(0, 23, 59, 59, 999);
			} else if (milkingsPerDay == 2) { 
				startTime = new TimeSpan(time.Hours >= 12 ? 12 : 0, 0, 0);
				endTime = new TimeSpan(0, time.Hours >= 12 ? 23 : 11, 59, 59, 999);
			} else if (time.CompareTo(MicroSettings.Instance.MorningMilkingStartTime) >= 0 && time.CompareTo(MicroSettings.Instance.MiddayMilkingStartTime) < 0) {
				startTime = MicroSettings.Instance.MorningMilkingStartTime;
				endTime = MicroSettings.Instance.MiddayMilkingStartTime;
				
			} else if (time.CompareTo(MicroSettings.Instance.MiddayMilkingStartTime) >= 0 && time.CompareTo(MicroSettings.Instance.EveningMilkingStartTime) < 0) {
				startTime = MicroSettings.Instance.MiddayMilkingStartTime;
				endTime = MicroSettings.Instance.EveningMilkingStartTime;
			} else {
				startTime = MicroSettings.Instance.EveningMilkingStartTime;
				// The evening slot ends at the next day's morning start, so its endTime is longer
				// than one day.
				endTime = new TimeSpan(1, 0, 0, 0).Add(MicroSettings.Instance.MorningMilkingStartTime);
			}
			return TryGetAverageMilkingYield(days, date.Date.Add(endTime), startTime, endTime, out value, out msd);			
		}
		public int Count
		{
			get
			{
				return dataItems.Count;
			}
		}
		public int IndexOf(LactationCurveDataItem l)
		{
			return dataItems.IndexOf(l);
		}
		/// <summary>
		/// First index whose StartTimeStamp equals d exactly, or -1.
		/// </summary>
		public int IndexOf(DateTime d)
		{
			for (int i = 0; i < dataItems.Count; i++) {
				if ((dataItems[i] as LactationCurveDataItem).StartTimeStamp.Equals(d)) {
					return i;
				}
			}
			return -1;	
		}
		/// <summary>
		/// First index in list order, not necessarily the earliest time, whose StartTimeStamp lies
		/// in [d, d + t] inclusive, or -1.
		/// </summary>
		public int IndexOf(DateTime d, TimeSpan t) {
            DateTime endRange = d.Add(t);
			for (int i = 0; i < dataItems.Count; i++) {				
                LactationCurveDataItem item = dataItems[i] as LactationCurveDataItem;
                if (item.StartTimeStamp.CompareTo(d) >= 0) {
                    if (item.StartTimeStamp.CompareTo(endRange) <= 0) {
                        return i;
                    }
                }
			}
			return -1;
		}
		public bool Contains(LactationCurveDataItem l)
		{
			return dataItems.Contains(l);
		}
		public bool Contains(DateTime d)
		{
			for (int i = 0; i < dataItems.Count; i++) {
				if ((dataItems[i] as LactationCurveDataItem).StartTimeStamp.Equals(d)) {					
					return true;
				}
			}
			return false;	
		}
		/// <summary>
		/// Same inclusive range test as IndexOf(DateTime, TimeSpan), reporting only whether a match
		/// exists.
		/// </summary>
		public bool Contains(DateTime d, TimeSpan t) {
            DateTime endRange = d.Add(t);
			for (int i = 0; i < dataItems.Count; i++) {				
                LactationCurveDataItem item = dataItems[i] as LactationCurveDataItem;
                if (item.StartTimeStamp.CompareTo(d) >= 0) {
                    if (item.StartTimeStamp.CompareTo(endRange) <= 0) {
                        return true;
                    }
                }
			}
			return false;
		}	
		/// <summary>
		/// Appends without sorting and returns the new index.
		/// </summary>
		public int Add(LactationCurveDataItem l)
		{
			return dataItems.Add(l);
		}
		public void Remove(LactationCurveDataItem l)
		{
			dataItems.Remove(l);
		}
		public void RemoveAt(int index)
		{
			dataItems.RemoveAt(index);
		}
		public void Insert(int index, LactationCurveDataItem ld)
		{
			dataItems.Insert(index, ld);
		}
		public void Sort()
		{			
			dataItems.Sort();
		}
		/// <summary>
		/// An empty list yields DateTime.MinValue through the NewestRecording placeholder.
		/// </summary>
		public DateTime NewestRecordTimeStamp
		{
			get
			{
				return NewestRecording.StartTimeStamp;
			}
		}
		/// <summary>
		/// An empty list yields the current time, unlike NewestRecordTimeStamp.
		/// </summary>
		public DateTime OldestRecordTimeStamp
		{
			get
			{
				if (dataItems.Count > 0)  {
					return (dataItems[0] as LactationCurveDataItem).StartTimeStamp;				
				} else {
					return DateTime.Now;
				}
			}
		}					
		#endregion
		#region ISerializable Members

		/// <summary>
		/// Sorts both collections in place as a side effect, then compares only their oldest
		/// StartTimeStamp.
		/// </summary>
		public override bool Equals(Object obj) {
			if (obj is LactationCurveDataCollection) {
				LactationCurveDataCollection lcdc = obj as LactationCurveDataCollection;
				this.Sort(); lcdc.Sort();
				return this.OldestRecordTimeStamp.Equals(lcdc.OldestRecordTimeStamp);
			} else {
				return false;
			}
		}

		/// <summary>
		/// Uses the same oldest timestamp as Equals, so equal collections hash alike.
		/// </summary>
		public override int GetHashCode() {
			return this.OldestRecordTimeStamp.GetHashCode();
		}

		/// <summary>
		/// Deep copy through each item's Clone. Null elements are skipped, so the copy can hold
		/// fewer items.
		/// </summary>
		public LactationCurveDataCollection Clone()
		{
			LactationCurveDataCollection lcdc = new LactationCurveDataCollection();			
			for (int i = 0; i < this.dataItems.Count; i++) {
				LactationCurveDataItem lcd = this.dataItems[i] as LactationCurveDataItem;
				if (lcd != null) {
					lcdc.Add(lcd.Clone());
				}
			}
            return lcdc;
		}
		/// <summary>
		/// The key "dataItems" must match the one read by the deserialization constructor below.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("dataItems", dataItems, typeof(ArrayList));
		}		
		private LactationCurveDataCollection(SerializationInfo info, StreamingContext context)
		{
			dataItems = (ArrayList)info.GetValue("dataItems", typeof(ArrayList));
		}
		#endregion
		#region IComparable Members

		/// <summary>
		/// Sorts both collections in place and orders them by oldest timestamp. A null or
		/// non-collection argument gives -1.
		/// </summary>
		public int CompareTo(object obj) {
			LactationCurveDataCollection lc = obj as LactationCurveDataCollection;
			if (lc != null) {
				this.Sort(); lc.Sort();
                return this.OldestRecordTimeStamp.CompareTo(lc.OldestRecordTimeStamp);
			}
			return -1;
		}
		#endregion
		#region IEnumerable Members

		/// <summary>
		/// Enumerates the underlying ArrayList directly, so adding or removing items during a
		/// foreach makes the enumerator throw.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return dataItems.GetEnumerator();
		}
		#endregion
	}
}
