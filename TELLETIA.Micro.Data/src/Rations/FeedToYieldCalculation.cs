/*
 * Works out an animal's concentrate ration from her milk yield. Global settings pick the yield
 * source, the yield above a maintenance level is multiplied by a rate and clamped between a
 * minimum and a maximum, and an optional step limits how far the result may move from her current
 * feed. Clone, Replace, GetObjectData and the deserialization constructor all copy the same seven
 * tuning values, so a new setting must be added to all four.
 */
using System;

namespace TELLETIA.Micro.Data.Rations {

	[Serializable]
	public class FeedToYieldCalculation : RationCalculationMethod, System.Runtime.Serialization.ISerializable {

		protected override float GetRation(FemaleAnimal animal) {
			float yield = 0;
			Settings.MicroSettings settings = Settings.MicroSettings.Instance;

			// Any source other than Average, Predicted or Newest falls back to yesterday's yield.
			if (settings.MilkYieldSource == Settings.MicroSettings.FeedToYieldSource.Average) {
				yield = animal.MilkRecordings.AverageDailyMilkYieldForXDays;
			} else if (settings.MilkYieldSource == Settings.MicroSettings.FeedToYieldSource.Predicted) {
				yield = animal.MilkRecordings.PredictedDailyMilkYield;
			} else if (settings.MilkYieldSource == Settings.MicroSettings.FeedToYieldSource.Newest) {
				yield = animal.MilkRecordings.LactationCurve.NewestRecording.Value;
			} else {
				yield = animal.MilkRecordings.YesterdaysDailyYield;
			}

			float feed = 0;
			// With the defaults (maintenance 10, rate 0.5, maximum 10), a yield of 24 gives
			// (24-10)*0.5 = 7. A yield of 40 gives 15, which is capped to 10. A yield of 10 or
			// less gives the minimum.
			if (yield > iMaintenancePlus) {
				float fed = (yield - iMaintenancePlus) * iConcentrateRate;
				if (fed > iMaximumFeed) {
					fed = iMaximumFeed;
				} else if (fed < iMinimumFeed) {
					fed = iMinimumFeed;
				}

				feed = fed;
			} else {
				feed = iMinimumFeed;
			}


			if (iEnableMaxFeedAdjust) {
				float maxFeed = 0;
				float minFeed = 0;

				// The current feed used for comparison depends on the group's calculation type. A
				// type not listed here leaves it at 0, which sends control to the branch that
				// builds the band around the new feed.
				float averageFeed = 0;
				if (animal.Group.CalculationType == Group.RationCalculationType.InParlourOnly) {
					averageFeed = animal.InParlourFeed;
				} else if (animal.Group.CalculationType == Group.RationCalculationType.OutOfParlourOnly) {
					averageFeed = animal.OutOfParlourFeed.FeedA;
				} else if (animal.Group.CalculationType == Group.RationCalculationType.FixedInParlour) {
					averageFeed = (float)animal.Group.RationCalculationValue + animal.OutOfParlourFeed.FeedA;
				} else if (animal.Group.CalculationType == Group.RationCalculationType.FixedOutOfParlour) {
					averageFeed = animal.InParlourFeed + (float)animal.Group.RationCalculationValue;
				} else if (animal.Group.CalculationType == Group.RationCalculationType.Percentage) {
					averageFeed = animal.InParlourFeed + animal.OutOfParlourFeed.FeedA;
				}

				// With no current feed, the band is built around the new feed itself, so the new
				// feed normally passes through unchanged. When both are zero the ration is 0.
				if (averageFeed == 0) {
					if (feed == 0) {
						return 0;
					} else {
						maxFeed = feed + (feed / 100) * iMaximumFeedIncreasePercentage;
						minFeed = feed - (feed / 100) * iMaximumFeedDecreasePercentage;
					}
				} else {
					// Example with the defaults of 25 and 10: a current feed of 6 gives a band
					// from 5.4 to 7.5, so a new ration of 10 is cut to 7.5 and 4 is raised to 5.4.
					maxFeed = averageFeed + (averageFeed / 100) * iMaximumFeedIncreasePercentage;
					minFeed = averageFeed - (averageFeed / 100) * iMaximumFeedDecreasePercentage;
				}


				maxFeed = Math.Max(maxFeed, 0);
				minFeed = Math.Max(minFeed, 0);

				// Only one bound is pulled in per call: when maxFeed is capped at the maximum
				// feed, minFeed keeps its computed value even if it is below the minimum feed.
				if (maxFeed > iMaximumFeed) {
					maxFeed = iMaximumFeed;
				} else if (minFeed < iMinimumFeed) {
					minFeed = iMinimumFeed;
				}

				if (feed > maxFeed) {
					feed = maxFeed;
				} else if (feed < minFeed) {
					feed = minFeed;
				}
			}

			return feed;
		}

		public override bool CanCalculateRation(FemaleAnimal c) {
			return true;
		}

		private float iMaintenancePlus;

		public float MaintenancePlus {
			get {
				return iMaintenancePlus;
			}

			set {
				iMaintenancePlus = value; 
			}
		}

		private float iMinimumFeed = 0;

		public float MinimumFeed {
			get {
				return iMinimumFeed;
			}

			set {
				iMinimumFeed = value; 
			}
		}

		private float iMaximumFeed;

		public float MaximumFeed {
			get {
				return iMaximumFeed;
			}

			set {
				iMaximumFeed = value; 
			}
		}

		private float iConcentrateRate;

		public float ConcentrateRate {
			get {
				return iConcentrateRate;
			}

			set {
				iConcentrateRate = value; 
			}
		}

		private bool iEnableMaxFeedAdjust = false;

		public bool EnableMaxFeedAdjust {
			get {
				return iEnableMaxFeedAdjust;
			}

			set {
				iEnableMaxFeedAdjust = value;
			}
		}

		private float iMaximumFeedIncreasePercentage;

		public float MaximumFeedIncreasePercentage {
			get {
				return iMaximumFeedIncreasePercentage;
			}

			set {
				iMaximumFeedIncreasePercentage = value;
			}
		}

		private float iMaximumFeedDecreasePercentage;

		public float MaximumFeedDecreasePercentage {
			get {
				return iMaximumFeedDecreasePercentage;
			}

			set {
				iMaximumFeedDecreasePercentage = value;
			}
		}
		

		/// <summary>
		/// These defaults apply to new instances only; deserialized instances take all seven values
		/// from the stored data.
		/// </summary>
		public FeedToYieldCalculation() {
			iMaintenancePlus = 10;
			iConcentrateRate = 0.5f;
			iMinimumFeed = 0;
			iMaximumFeed = 10;
			iEnableMaxFeedAdjust = false;
			iMaximumFeedIncreasePercentage = 25;
			iMaximumFeedDecreasePercentage = 10;
		}

		/// <summary>
		/// The copy gets a fresh UniqueIdentifier from the base field initializer; only the name
		/// and the seven settings are carried over.
		/// </summary>
		public FeedToYieldCalculation Clone() {
			FeedToYieldCalculation c = new FeedToYieldCalculation();
			Clone(c);
			c.ConcentrateRate = iConcentrateRate;
			c.MaintenancePlus = iMaintenancePlus;
			c.MaximumFeed = iMaximumFeed;
			c.MinimumFeed = iMinimumFeed;
			c.EnableMaxFeedAdjust = iEnableMaxFeedAdjust;
			c.MaximumFeedIncreasePercentage = iMaximumFeedIncreasePercentage;
			c.MaximumFeedDecreasePercentage = iMaximumFeedDecreasePercentage;
			return c;
		}

		/// <summary>
		/// Copies the name and settings from c but keeps this instance's own UniqueIdentifier.
		/// </summary>
		public void Replace(FeedToYieldCalculation c) {
			base.Replace(c);
			iConcentrateRate = c.ConcentrateRate;
			iMaintenancePlus = c.MaintenancePlus;
			iMaximumFeed = c.MaximumFeed;
			iMinimumFeed = c.MinimumFeed;
			iEnableMaxFeedAdjust = c.EnableMaxFeedAdjust;
			iMaximumFeedIncreasePercentage = c.MaximumFeedIncreasePercentage;
			iMaximumFeedDecreasePercentage = c.MaximumFeedDecreasePercentage;
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("iMaintenancePlus", iMaintenancePlus);
			info.AddValue("iConcentrateRate", iConcentrateRate);
			info.AddValue("iMinimumFeed", iMinimumFeed);
			info.AddValue("iMaximumFeed", iMaximumFeed);
			info.AddValue("iEnableMaxFeedAdjust", iEnableMaxFeedAdjust);
			info.AddValue("iMaximumFeedIncreasePercentage", iMaximumFeedIncreasePercentage);
			info.AddValue("iMaximumFeedDecreasePercentage", iMaximumFeedDecreasePercentage);
		}

		private FeedToYieldCalculation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
			iMaintenancePlus = info.GetSingle("iMaintenancePlus");
			iConcentrateRate = info.GetSingle("iConcentrateRate");
			iMinimumFeed = info.GetSingle("iMinimumFeed");
			iMaximumFeed = info.GetSingle("iMaximumFeed");
			iEnableMaxFeedAdjust = info.GetBoolean("iEnableMaxFeedAdjust");
			iMaximumFeedIncreasePercentage = info.GetSingle("iMaximumFeedIncreasePercentage");
			iMaximumFeedDecreasePercentage = info.GetSingle("iMaximumFeedDecreasePercentage");
		}

		public override string TypeName {
			get {
				return "Feed to Yield";
			}
		}
	}
}
