/*
 * A ration curve given as (day, ration) points kept sorted by day and read by linear interpolation
 * between neighbouring points. As a RationCalculationMethod it rates an animal by her days in
 * milk, and it also serves as the steaming-up or lead-feeding curve used by CalculateRation.
 */
using System;

namespace TELLETIA.Micro.Data.Rations {

	[Serializable]
	public class RationCurve : RationCalculationMethod, System.Runtime.Serialization.ISerializable {
		private System.Collections.ArrayList iCurvePoints = new System.Collections.ArrayList();

		public RationCurvePoint this[int index] {
			get { 
				return iCurvePoints[index] as RationCurvePoint;
			}

			// Assignment does not re-sort the points; GetRation expects ascending days, so Sort
			// must follow a point placed out of order.
			set {
				iCurvePoints[index] = value;
			}
		}

		private bool iAllowGroupCalculationOverride = false;

		public bool AllowGroupCalculationOverride {
			get {
				return iAllowGroupCalculationOverride;
			}

			set {
				iAllowGroupCalculationOverride = value; 
			}
		}

		private int iGroupCalculationOverrideWindow = 14;

		public int GroupCalculationOverrideWindow {
			get {
				return iGroupCalculationOverrideWindow;
			}

			set {
				iGroupCalculationOverrideWindow = value; 
			}
		}

		protected override float GetRation(FemaleAnimal c) {
			return GetRation(c.DaysInMilk);
		}

		/// <summary>
		/// Point days are one-based and daysInMilk is zero-based. With points (1,1) and (14,4), day
		/// 0 returns 1, day 6 returns 1 + 3/13*6 ≈ 2.38, and days past 13 return 4. Before the
		/// first point the value ramps up from 0 at day 0. An empty curve gives 0, and the point
		/// type is not consulted.
		/// </summary>
		public float GetRation(int daysInMilk) {
			int lastPointDay = 0;
			float lastPointRation = 0;

			for (int i=0; i<iCurvePoints.Count; i++) {
				RationCurvePoint p = iCurvePoints[i] as RationCurvePoint;
				int pointDay = p.Day-1;

				if (daysInMilk == pointDay) {
					return p.Ration;
				} else if (pointDay >= daysInMilk && lastPointDay <= daysInMilk) {

					double diff = ((double)p.Ration) - lastPointRation;
					double diffTime = ((double)pointDay) - lastPointDay;

					float bonus = 0;
					if (diff != 0 && diffTime != 0) {
						bonus = (float)((diff / diffTime) * (daysInMilk - lastPointDay));
					}

					return lastPointRation + bonus;
				}

				lastPointDay = pointDay;
				lastPointRation = p.Ration;
			}

			return lastPointRation;
		}

		public override bool CanCalculateRation(FemaleAnimal c) {
			return true;
		}

		public int Count {
			get { 
				return iCurvePoints.Count;
			}
		}

		public void Sort() {
			iCurvePoints.Sort();
		}

		/// <summary>
		/// Returns the day of the last point and sorts the list first as a side effect; returns 0
		/// when the curve is empty.
		/// </summary>
		public int CurveLength {
			get { 
				if (iCurvePoints.Count > 0) {
					iCurvePoints.Sort();
					return ((RationCurvePoint)iCurvePoints[iCurvePoints.Count-1]).Day;
				} else {
					return 0;
				}
			}
		}

		/// <summary>
		/// Returns the largest ration among the points, but never less than 0, since m starts at 0.
		/// </summary>
		public float MaximumRation {
			get {
				float m = 0;
				for (int x=0; x<iCurvePoints.Count; x++) {
					RationCurvePoint p = iCurvePoints[x] as RationCurvePoint;
					if (p.Ration > m) {
						m = p.Ration;
					}
				}

				return m;
			}
		}

		public void Add(RationCurvePoint p) {
			iCurvePoints.Add(p);
			iCurvePoints.Sort();
		}

		public void Remove(RationCurvePoint p) {
			iCurvePoints.Remove(p);
			iCurvePoints.Sort();

		}

		public void RemoveAt(int index) {
			iCurvePoints.RemoveAt(index);
			iCurvePoints.Sort();
		}

		public RationCurve() {
		}

		public RationCurve Clone() {
			RationCurve c = new RationCurve();
			Clone(c);
			for (int x=0; x<iCurvePoints.Count; x++) {
				c.Add((iCurvePoints[x] as RationCurvePoint).Clone());
			}

			c.AllowGroupCalculationOverride = iAllowGroupCalculationOverride;
			c.GroupCalculationOverrideWindow = iGroupCalculationOverrideWindow;
			return c;
		}

		/// <summary>
		/// Takes c's point objects themselves, so later edits to a point affect both curves; Clone,
		/// by contrast, copies each point.
		/// </summary>
		public void Replace(RationCurve c) {
			base.Replace(c);
			iCurvePoints.Clear();

			for (int i=0; i<c.Count; i++) {
				iCurvePoints.Add(c[i]);
			}

			iCurvePoints.Sort();

			iAllowGroupCalculationOverride = c.AllowGroupCalculationOverride;
			iGroupCalculationOverrideWindow = c.GroupCalculationOverrideWindow;
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("iCurvePoints", iCurvePoints, typeof(System.Collections.ArrayList));
			info.AddValue("iAllowGroupCalculationOverride", iAllowGroupCalculationOverride);
			info.AddValue("iGroupCalculationOverrideWindow", iGroupCalculationOverrideWindow);
		}

		private RationCurve(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
			iCurvePoints = (System.Collections.ArrayList)info.GetValue("iCurvePoints", typeof(System.Collections.ArrayList));
			iCurvePoints.Sort();

			// Data saved without the override keys keeps the defaults: no override and a 14-day
			// window.
			if (info.HasValue("iAllowGroupCalculationOverride")) {
				iAllowGroupCalculationOverride = info.GetBoolean("iAllowGroupCalculationOverride");
				iGroupCalculationOverrideWindow = info.GetInt32("iGroupCalculationOverrideWindow");
			}
		}

		public override string TypeName {
			get {
				return "Ration Curve";
			}
		}
	}
}
