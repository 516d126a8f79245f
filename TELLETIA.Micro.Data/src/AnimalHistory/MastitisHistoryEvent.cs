/*
 * Records a mastitis entry for an animal, either per quarter through the four-flag constructor or
 * for the whole animal through the parameterless one. EventType is worked out from those flags
 * rather than stored. Custom ISerializable support writes every flag and the timestamp by name,
 * and the private constructor reads them back while tolerating streams that lack the two later
 * flags.
 */
using System;
using System.Runtime.Serialization;
namespace TELLETIA.Micro.Data.AnimalHistory
{
	[Serializable()]
	public class MastitisHistoryEvent : ISerializable, IAnimalHistoryEvent {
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

		private bool iIsWholeAnimalFlag = false;
		public bool IsWholeAnimalFlag { get { return iIsWholeAnimalFlag; } set { iIsWholeAnimalFlag = value; } }

		/// <summary>
		/// Any quarter flag or the whole-animal flag gives MastitisEvent. With none set the result
		/// is StatusChanged, for example after new MastitisHistoryEvent(false, false, false,
		/// false).
		/// </summary>
		public AnimalHistoryEventTypes EventType {
            get{ 
                if ( iFrontLeftQuarter || iFrontRightQuarter || iRearLeftQuarter || iRearRightQuarter || iIsWholeAnimalFlag)
                {
				return Data.AnimalHistory.AnimalHistoryEventTypes.MastitisEvent;
                }
                else 
                {
                return Data.AnimalHistory.AnimalHistoryEventTypes.StatusChanged;
                }
			}
		}

		/// <summary>
		/// Defaults to the moment of construction, and deserialization overwrites it with the
		/// stored value.
		/// </summary>
		private DateTime iMastitisEventTimeStamp = DateTime.Now;
		public DateTime EventTimeStamp { get { return iMastitisEventTimeStamp; } set { iMastitisEventTimeStamp = value; } }

		public void Delete() {
		}

		/// <summary>
		/// Marks the whole animal as affected with no quarter set, so EventType still reports
		/// MastitisEvent.
		/// </summary>
		public MastitisHistoryEvent(): base() {
			iIsWholeAnimalFlag = true;
		}

		public MastitisHistoryEvent(bool frontLeft, bool frontRight, bool rearLeft, bool rearRight) : base() {
			iFrontLeftQuarter = frontLeft;
			iFrontRightQuarter = frontRight;
			iRearLeftQuarter = rearLeft;
			iRearRightQuarter = rearRight;
		}

		/// <summary>
		/// Compares the timestamp and the four quarter flags only, so IsPredicted and
		/// IsWholeAnimalFlag do not affect equality.
		/// </summary>
		public override bool Equals(Object obj) {
			MastitisHistoryEvent Comparison = obj as MastitisHistoryEvent;
			if (Comparison == null) { return false; }
			return (this.iMastitisEventTimeStamp == Comparison.iMastitisEventTimeStamp && 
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
			info.AddValue("iMastitisEventTimeStamp", this.iMastitisEventTimeStamp);
			info.AddValue("iIsPredicted", this.iIsPredicted);
			info.AddValue("iIsWholeAnimalFlag", this.iIsWholeAnimalFlag);
		}

		private MastitisHistoryEvent(SerializationInfo info, StreamingContext context) {
			this.iFrontLeftQuarter = info.GetBoolean("iFrontLeftQuarter");
			this.iFrontRightQuarter = info.GetBoolean("iFrontRightQuarter");
			this.iRearLeftQuarter = info.GetBoolean("iRearLeftQuarter");
			this.iRearRightQuarter = info.GetBoolean("iRearRightQuarter");
			this.iMastitisEventTimeStamp = info.GetDateTime("iMastitisEventTimeStamp");
			// Both reads share one try block, so a stream missing iIsPredicted also skips
			// iIsWholeAnimalFlag and leaves both false. If all quarters are also false, such an
			// event then reports StatusChanged.
			try { this.iIsPredicted = info.GetBoolean("iIsPredicted");
				  this.iIsWholeAnimalFlag = info.GetBoolean("iIsWholeAnimalFlag");
			} catch { /* Previous versions didn't have this field being serialized*/}
		}
	}
}
