/*
 * Records one high-cell-count entry in an animal's history, stamped with its creation time unless
 * EventTimeStamp is set later. It serializes itself through ISerializable, writing the timestamp
 * and prediction flag under fixed names that the private constructor reads back.
 */
using System;
using System.Runtime.Serialization;
namespace TELLETIA.Micro.Data.AnimalHistory {
	[Serializable()]
	public class HighCellCountHistoryEvent : ISerializable, IAnimalHistoryEvent {
		private bool iIsPredicted = false;
		public bool IsPredicted { get { return iIsPredicted; } set { iIsPredicted = value; } }

		public TELLETIA.Micro.Data.AnimalHistory.AnimalHistoryEventTypes EventType {
			get {return Data.AnimalHistory.AnimalHistoryEventTypes.HighCellCount;}
		}
		private DateTime iHighCellCountEventTimeStamp = DateTime.Now;
		public DateTime EventTimeStamp { get { return iHighCellCountEventTimeStamp; } set { iHighCellCountEventTimeStamp = value; } }

		public void Delete() {
		}

		public HighCellCountHistoryEvent() : base(){}

		/// <summary>
		/// Two events are equal when their timestamps match. IsPredicted is not compared, so a
		/// predicted event and an actual one at the same instant compare equal.
		/// </summary>
		public override bool Equals(Object obj) {
			HighCellCountHistoryEvent Comparison = obj as HighCellCountHistoryEvent;
			if (Comparison == null) { return false; }
			return (this.iHighCellCountEventTimeStamp == Comparison.iHighCellCountEventTimeStamp);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("iHighCellCountEventTimeStamp", this.iHighCellCountEventTimeStamp);
			info.AddValue("iIsPredicted", this.iIsPredicted);
		}

		/// <summary>
		/// A stream without an iIsPredicted entry makes GetBoolean throw, and the catch leaves the
		/// field at its default of false.
		/// </summary>
		private HighCellCountHistoryEvent(SerializationInfo info, StreamingContext context) {
			this.iHighCellCountEventTimeStamp = info.GetDateTime("iHighCellCountEventTimeStamp");
			try { this.iIsPredicted = info.GetBoolean("iIsPredicted"); } catch 
            { /* Previous versions didn't have this member being serialized*/}
		}
	}
}
