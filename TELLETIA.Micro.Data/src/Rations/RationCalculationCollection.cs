/*
 * Holds the list of ration calculation methods together with a shared steaming-up curve and a
 * shared lead-feeding curve. It raises CollectionChanged after every change made through its
 * members. New instances, and loaded ones missing a curve, get default two-point curves.
 */
using System;

namespace TELLETIA.Micro.Data.Rations {

	[Serializable]
	public class RationCalculationCollection : System.Runtime.Serialization.ISerializable {
		private System.Collections.ArrayList iCurves = new System.Collections.ArrayList();

		/// <summary>
		/// The getter yields null when the stored item is not a RationCalculationMethod.
		/// </summary>
		public RationCalculationMethod this[int index] {
			get { 
				return iCurves[index] as RationCalculationMethod;
			}

			set {
				iCurves[index] = value;
				OnCollectionChanged(EventArgs.Empty);
			}
		}

		private RationCurve iSteamingUpCurve = null;

		public RationCurve SteamingUpCurve {
			get {
				return iSteamingUpCurve;
			}

			set {
				iSteamingUpCurve = value;
				OnCollectionChanged(EventArgs.Empty);
			}
		}

		private RationCurve iLeadFeedingCurve = null;

		public RationCurve LeadFeedingCurve {
			get {
				return iLeadFeedingCurve;
			}

			set {
				iLeadFeedingCurve = value;
				OnCollectionChanged(EventArgs.Empty);
			}
		}

		public int Count {
			get { 
				return iCurves.Count;
			}
		}
		
		protected void OnCollectionChanged(System.EventArgs e) {
			if (CollectionChanged != null) {
				CollectionChanged(this, e);
			}
		}

		/// <summary>
		/// When c's UniqueIdentifier matches that of a stored method, c is given a new Guid before
		/// it is appended, so the caller's object is changed in place.
		/// </summary>
		public void Add(RationCalculationMethod c) {
			for (int x=0; x<iCurves.Count; x++) {
				if ((iCurves[x] as RationCalculationMethod).UniqueIdentifier == c.UniqueIdentifier) {
					c.UniqueIdentifier = Guid.NewGuid();
					x = 0;
				}
			}
			
			iCurves.Add(c);
			OnCollectionChanged(EventArgs.Empty);
		}

		public void RemoveAt(int index) {
			iCurves.RemoveAt(index);
			OnCollectionChanged(EventArgs.Empty);
		}

		public event System.EventHandler CollectionChanged;

		public RationCalculationCollection() {
			CreateInitialSteamingUpCurve();
			CreateInitialLeadFeedingCurve();
		}

		/// <summary>
		/// The default steaming-up curve rises linearly from 1 on day 1 to 4 on day 14. Raising
		/// CollectionChanged here reaches no handler when called from the constructor, because none
		/// can be attached yet.
		/// </summary>
		private void CreateInitialSteamingUpCurve() {
			iSteamingUpCurve = new RationCurve();
			iSteamingUpCurve.Add(new RationCurvePoint(RationCalculationCurvePointType.Linear, 1, 1));
			iSteamingUpCurve.Add(new RationCurvePoint(RationCalculationCurvePointType.Linear, 14, 4));
			OnCollectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The default lead-feeding curve rises linearly from 4 on day 1 to 5 on day 14.
		/// </summary>
		private void CreateInitialLeadFeedingCurve() {
			iLeadFeedingCurve = new RationCurve();
			iLeadFeedingCurve.Add(new RationCurvePoint(RationCalculationCurvePointType.Linear, 1, 4));
			iLeadFeedingCurve.Add(new RationCurvePoint(RationCalculationCurvePointType.Linear, 14, 5));
			OnCollectionChanged(EventArgs.Empty);
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			info.AddValue("iCurves", iCurves, typeof(System.Collections.ArrayList));
			info.AddValue("iSteamingUpCurve", iSteamingUpCurve, typeof(RationCurve));
			info.AddValue("iLeadFeedingCurve", iLeadFeedingCurve, typeof(RationCurve));
		}

		private RationCalculationCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			// Any read failure is swallowed. Fields not yet assigned keep their initial values, so
			// the list may be empty, and a null curve is replaced by the default below.
			try {
				iCurves = (System.Collections.ArrayList)info.GetValue("iCurves", typeof(System.Collections.ArrayList));
				iSteamingUpCurve = info.GetValue("iSteamingUpCurve", typeof(RationCurve)) as RationCurve;
				iLeadFeedingCurve = info.GetValue("iLeadFeedingCurve", typeof(RationCurve)) as RationCurve;
			} catch {
			}

			if (iSteamingUpCurve == null) {
				CreateInitialSteamingUpCurve();
			}

			if (iLeadFeedingCurve == null) {
				CreateInitialLeadFeedingCurve();
			}
		}
	}
}
