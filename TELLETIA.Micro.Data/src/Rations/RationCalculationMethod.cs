/*
 * Base for the ways of computing an animal's ration. CalculateRation is the public entry point:
 * animals drying off, dry, steaming up or early in milk under lead feeding get a ration from
 * global settings or from a curve, and every other animal gets the subclass's GetRation. Curves
 * come from the global RationCalculations collection unless the animal's group overrides them. The
 * name and UniqueIdentifier are the only state this class serializes.
 */
using System;

namespace TELLETIA.Micro.Data.Rations {
	[Serializable]
	public abstract class RationCalculationMethod : System.Runtime.Serialization.ISerializable {
		public abstract string TypeName { get; }

		protected System.Guid iUniqueIdentifier = Guid.NewGuid();

		public Guid UniqueIdentifier {
			get {
				return iUniqueIdentifier;
			}

			set {
				iUniqueIdentifier = value;
			}
		}

		protected string iName = "";

		public string Name {
			get {
				return iName; 
			}

			set { 
				iName = value;
			}
		}

		public RationCalculationMethod() {
		}

		public float CalculateRation(FemaleAnimal female) {
			TimeSpan timeInMilk = TimeSpan.Zero;
			RationCurve leadFeedingCurve = GroupCollection.Instance.RationCalculations.LeadFeedingCurve;
			RationCurve steamingUpCurve = GroupCollection.Instance.RationCalculations.SteamingUpCurve;
			Group g = female.Group;

			// Lead feeding applies only when it is enabled globally, the animal has calved, and
			// the days since calving fall within the global lead-feeding curve's length, even if
			// the group uses its own curve. Duration makes the gap positive, so a calving date in
			// the future also counts.
			bool calfLeadFeed = TELLETIA.Micro.Settings.MicroSettings.Instance.EnableLeadFeeding && female.Status == CalendarStatus.Calved;

			if (calfLeadFeed) {
				DateTime now = DateTime.Now;
				TimeSpan diff = now.Subtract(female.CalvingDate);
				timeInMilk = diff.Duration();
				calfLeadFeed &= timeInMilk.TotalDays <= leadFeedingCurve.CurveLength;
			}

			if (female.Status == CalendarStatus.DryingOff
				|| female.Status == CalendarStatus.Dry
				|| female.Status == CalendarStatus.SteamingUp
 				|| calfLeadFeed) {

				Settings.MicroSettings settings = Settings.MicroSettings.Instance;
				AnimalCalendarSettings calendarSettings = AnimalCalendarSettings.Instance;

				// The current feed is the in-parlour feed, out-of-parlour line A, or the sum of
				// the two for every other group type.
				float averageFeed = 0;
				if (g.CalculationType == Group.RationCalculationType.InParlourOnly) {
					averageFeed = female.InParlourFeed;
				} else if (g.CalculationType == Group.RationCalculationType.OutOfParlourOnly) {
					averageFeed = female.OutOfParlourFeed.FeedA;
				} else {
					averageFeed = female.InParlourFeed + female.OutOfParlourFeed.FeedA;
				}
					

				if (female.Status == CalendarStatus.DryingOff) {
					if (settings.DryingOff == Settings.MicroSettings.DryingOffSettings.DecreaseOverWholePeriod) {
						TimeSpan timeInDryingOff = DateTime.Now.Subtract(female.InCalendarStatusDate);
						// daysDrying is the difference of the two calendar settings minus the days
						// already spent drying off. For example, 4 days and a current feed of 8
						// cut the ration by 2 to 6, floored at FeedForDryCows.
						double daysDrying = calendarSettings.DryOffPeriodStart - calendarSettings.DryPeriodStart - timeInDryingOff.TotalDays;
						double reductionPerDay = averageFeed / daysDrying;
						return Math.Max(averageFeed - (float)reductionPerDay, settings.FeedForDryCows);
					} else if (settings.DryingOff == Settings.MicroSettings.DryingOffSettings.DecreaseByValuePerDay) {
						return Math.Max(averageFeed - (float)settings.DryingOffReductionValue, settings.FeedForDryCows);
					} else if (settings.DryingOff == Settings.MicroSettings.DryingOffSettings.UseCurrentRation) {
						return averageFeed;
					} else {
						//Immediate change....
						return settings.FeedForDryCows;
					}
				} else if (female.Status == CalendarStatus.Dry) {
					return settings.FeedForDryCows;
				} else if (female.Status == CalendarStatus.SteamingUp) {
					TimeSpan timeInSteamingUp = DateTime.Now.Subtract(female.InCalendarStatusDate);

					RationCurve curve = g.OverrideSteamingUp && g.SteamingUpCurve != null ? g.SteamingUpCurve : steamingUpCurve;

					// In the last GroupCalculationOverrideWindow days of the curve, the higher of
					// the curve ration and the subclass ration wins. For example, a 14-day curve
					// with the default window of 14 allows this from day 0.
					if (curve.AllowGroupCalculationOverride && timeInSteamingUp.Days >= curve.CurveLength - curve.GroupCalculationOverrideWindow) {
						return Math.Max(this.GetRation(female), curve.GetRation(timeInSteamingUp.Days));
					} else {
						return curve.GetRation(timeInSteamingUp.Days);
					}
				} else if (calfLeadFeed) {
					// As with steaming up, the group's own curve is used if the group overrides
					// and has one, otherwise the global curve, read at whole days since calving.
					RationCurve curve = g.OverrideLeadFeeding && g.LeadFeedingCurve != null ? g.LeadFeedingCurve : leadFeedingCurve;

					if (curve.AllowGroupCalculationOverride && timeInMilk.Days >= curve.CurveLength - curve.GroupCalculationOverrideWindow) {
						return Math.Max(this.GetRation(female), curve.GetRation(timeInMilk.Days));
					} else {
						return curve.GetRation(timeInMilk.Days);
					}
				} else {
					return averageFeed;
				}
			} else {
				return this.GetRation(female);
			}
		}

		protected abstract float GetRation(FemaleAnimal female);
		public abstract bool CanCalculateRation(FemaleAnimal c);

		protected void Clone(RationCalculationMethod other) {
			other.Name = iName;
		}

		protected void Replace(RationCalculationMethod c) {
			iName = c.Name;
		}

		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			info.AddValue("iName", iName);
			info.AddValue("iUniqueIdentifier", iUniqueIdentifier, typeof(System.Guid));
		}

		/// <summary>
		/// Reads the two keys written by GetObjectData, so a loaded method keeps its stored
		/// identifier instead of the fresh one from the field initializer.
		/// </summary>
		protected RationCalculationMethod(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			iName = info.GetString("iName");
			iUniqueIdentifier = (System.Guid)info.GetValue("iUniqueIdentifier", typeof(System.Guid));
		}

		public override string ToString() {
			return TypeName + " - " + iName;
		}
	}
}
