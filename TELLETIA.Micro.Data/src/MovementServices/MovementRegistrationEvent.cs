/*
 * Records an animal movement of a given type for movement services, with a location, sub-location,
 * haulier and reference number. Both constructors stamp the event with the current time. They
 * differ only in whether the base event is built from an Animal or from a code string. Unlike the
 * fixed type of a birth event, the movement type is stored and can be changed.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
namespace TELLETIA.Micro.Data.MovementServices {
	/// <summary>
	/// Summary description for MovementRegistrationEvent.
	/// </summary>
	[Serializable()]
	public class MovementRegistrationEvent : MovementServicesEvent {
		public MovementRegistrationEvent(Animal animal, MovementRegistrationEventType type, string location, string subLocation, string haulier) : base(animal) {
			EventDate = DateTime.Now;
			iHaulierName = haulier;
			iMovementType = type;
			iLocation = location;
			iSubLocation = subLocation;
		}

		public MovementRegistrationEvent(string code, MovementRegistrationEventType type, string location, string subLocation, string haulier) : base(code) {
			EventDate = DateTime.Now;
			iHaulierName = haulier;
			iMovementType = type;
			iLocation = location;
			iSubLocation = subLocation;
		}

		private string iLocation = string.Empty;
		public string Location {
			get { return iLocation; }
			set { iLocation = value; }
		}
		
		private string iSubLocation = string.Empty;
		public string SubLocation {
			get { return iSubLocation; }
			set { iSubLocation = value; }
		}
		/// <summary>
		/// Neither constructor sets this, so it stays empty until assigned.
		/// </summary>
		private string iReferenceNumber = string.Empty;
		public string ReferenceNumber {
			get { return iReferenceNumber; }
			set { iReferenceNumber = value; }
		}
		private string iHaulierName = string.Empty;
		public string HaulierName {
			get { return iHaulierName; }
			set { iHaulierName = value; }
		}
		private MovementRegistrationEventType iMovementType;
		
		public override MovementRegistrationEventType MovementType {
			get { return iMovementType; }
			set { iMovementType = value; }
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("iLocation", iLocation);
			info.AddValue("iSubLocation", iSubLocation);
			info.AddValue("iReferenceNumber", iReferenceNumber);
			info.AddValue("iHaulierName", iHaulierName);
			info.AddValue("iMovementType", iMovementType, typeof(MovementRegistrationEventType));
		}

		/// <summary>
		/// The haulier key is checked before it is read, so data saved without it loads with an
		/// empty haulier. The other keys must be present, or the matching Get call throws.
		/// </summary>
		private MovementRegistrationEvent(SerializationInfo info, StreamingContext context) : base(info, context) {
			iLocation = info.GetString("iLocation");
			iSubLocation = info.GetString("iSubLocation");
			iReferenceNumber = info.GetString("iReferenceNumber");
			iMovementType = (MovementRegistrationEventType)info.GetValue("iMovementType", typeof(MovementRegistrationEventType));
			if(info.HasValue("iHaulierName")) {
				iHaulierName = info.GetString("iHaulierName");
			}
		}
		
	}
}
