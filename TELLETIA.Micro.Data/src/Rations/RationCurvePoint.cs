/*
 * A single curve point holding a type, a one-based day and a ration. Points are ordered by day
 * alone so RationCurve can sort its list, and each is serialized under three fixed keys.
 */
using System;

namespace TELLETIA.Micro.Data.Rations {

	[Serializable]
	public class RationCurvePoint : System.Runtime.Serialization.ISerializable, IComparable {
		private RationCalculationCurvePointType iType;
		private int iDay;

		/// <summary>
		/// The constructors always overwrite this default of 1.
		/// </summary>
		private float iRation = 1;

		public RationCalculationCurvePointType Type {
			get {
				return iType; 
			}

			set {
				iType = value; 
			}
		}

		public int Day {
			get {
				return iDay;
			}

			set {
				iDay = value;
			}
		}

		public float Ration {
			get {
				return iRation;
			}

			set {
				iRation = value;
			}
		}

		public RationCurvePoint(RationCalculationCurvePointType type, int day, float ration) {
			iType = type;
			iDay = day;
			iRation = ration;
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			info.AddValue("iType", iType, typeof(RationCalculationCurvePointType));
			info.AddValue("iDay", iDay);
			info.AddValue("iRation", iRation);
		}

		private RationCurvePoint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			iType = (RationCalculationCurvePointType)info.GetValue("iType", typeof(RationCalculationCurvePointType));
			iDay = info.GetInt32("iDay");
			iRation = info.GetSingle("iRation");
		}

		/// <summary>
		/// Points with the same day compare equal, so their order after sorting is not fixed.
		/// Comparing with anything that is not a point, null included, throws ArgumentException.
		/// </summary>
		public int CompareTo(object obj) {
			if (obj is RationCurvePoint) {
				RationCurvePoint other = obj as RationCurvePoint;
				return iDay.CompareTo(other.Day);
			}

			throw new ArgumentException();
		}

		public override string ToString() {
			// The text comes from the localized RationCurvePoint_Description pattern, filled with
			// the day and the ration to one decimal place.
			return Localization.LocaleManager.GetUIString("RationCurvePoint_Description", new object[] { iDay, iRation.ToString("0.0") });
		}

		public RationCurvePoint Clone() {
			return new RationCurvePoint(iType, iDay, iRation);
		}
	}
}
