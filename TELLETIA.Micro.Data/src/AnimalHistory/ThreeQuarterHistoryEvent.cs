/*
 * Records a three-quarter event for an animal, with one flag per udder quarter and a timestamp;
 * EventType is always ThreeQuarterCow whatever the flags. Instances come only from the four-flag
 * constructor or, through ISerializable, from the private constructor, which reads back the values
 * GetObjectData writes under the same names.
 */
using System;
using System.Runtime.Serialization;
namespace TELLETIA.Micro.Data.AnimalHistory {
	[Serializable()]
	public class ThreeQuarterHistoryEvent : ISerializable, IAnimalHistoryEvent {
		private bool iFrontLeftQuarter;
		public bool FrontRightQuarter { get { return iFrontRightQuarter; } }
		private bool iFrontRightQuarter;
		public bool FrontLeftQuarter { get { return iFrontLeftQuarter; } }
		private bool iRearLeftQuarter;
		public bool RearRightQuarter { get { return iRearRightQuarter; } }
		private bool iRearRightQuarter;
		public bool RearLeftQuarter { get { return iRearLeftQuarter; } }
		private bool iIsPredicted = false;
		public bool IsPredicted { get { return iIsPredicted; } set { iIsPredicted = value; } }

		public TELLETIA.Micro.Data.AnimalHistory.AnimalHistoryEventTypes EventType {
			get {return Data.AnimalHistory.AnimalHistoryEventTypes.ThreeQuarterCow;}
		}
		/// <summary>
		/// Set to the current time at construction unless a caller assigns EventTimeStamp
		/// afterwards.
		/// </summary>
		private DateTime iThreeQuarterEventTimeStamp = DateTime.Now;
		public DateTime EventTimeStamp { get { return iThreeQuarterEventTimeStamp; } set { iThreeQuarterEventTimeStamp = value; } }

		public void Delete() {
		}

		/// <summary>
		/// The flags are stored as given, and nothing checks how many of them are set.
		/// </summary>
		public ThreeQuarterHistoryEvent(bool frontLeft, bool frontRight, bool rearLeft, bool rearRight) : base() {
			iFrontLeftQuarter = frontLeft;
			iFrontRightQuarter = frontRight;
			iRearLeftQuarter = rearLeft;
			iRearRightQuarter = rearRight;
		}

		/// <summary>
		/// Equal only when the timestamp and all four quarter flags match; IsPredicted is ignored.
		/// </summary>
		public override bool Equals(Object obj) {
			ThreeQuarterHistoryEvent Comparison = obj as ThreeQuarterHistoryEvent;
			if (Comparison == null) { return false; }
			return (this.iThreeQuarterEventTimeStamp == Comparison.iThreeQuarterEventTimeStamp && 
				this.iFrontLeftQuarter == Comparison.iFrontLeftQuarter && 
				this.iFrontRightQuarter == Comparison.iFrontRightQuarter &&
				this.iRearLeftQuarter == Comparison.iRearLeftQuarter &&
				this.iRearRightQuarter == Comparison.iRearRightQuarter
				);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("iFrontLeftQuarter", this.iFrontLeftQuarter);
			info.AddValue("iFrontRightQuarter", this.iFrontRightQuarter);
			info.AddValue("iRearLeftQuarter", this.iRearLeftQuarter);
			info.AddValue("iRearRightQuarter", this.iRearRightQuarter);
			info.AddValue("iThreeQuarterEventTimeStamp", this.iThreeQuarterEventTimeStamp);
			info.AddValue("iIsPredicted", this.iIsPredicted);
		}

		/// <summary>
		/// The key names here must stay identical to those in GetObjectData, or GetBoolean and
		/// GetDateTime throw for the missing entry. Only the iIsPredicted read is guarded, leaving
		/// it false for streams that lack it.
		/// </summary>
		private ThreeQuarterHistoryEvent(SerializationInfo info, StreamingContext context) {
			this.iFrontLeftQuarter = info.GetBoolean("iFrontLeftQuarter");
			this.iFrontRightQuarter = info.GetBoolean("iFrontRightQuarter");
			this.iRearLeftQuarter = info.GetBoolean("iRearLeftQuarter");
			this.iRearRightQuarter = info.GetBoolean("iRearRightQuarter");
			this.iThreeQuarterEventTimeStamp = info.GetDateTime("iThreeQuarterEventTimeStamp");
			try { this.iIsPredicted = info.GetBoolean("iIsPredicted"); } catch 
            { /* Previous versions didn't have this field being serialized*/}
		}
	}
}
