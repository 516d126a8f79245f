/*
 * Abstract record of an animal event sent to a movement registration service, tracking its
 * transaction, row, state, error details and receipt. An event either wraps a live Animal or, when
 * built from a code, stands alone with stored identifiers. With an animal attached, the national
 * number and tag code properties read through to it and write back to it, keeping the local fields
 * in step. Serialization stores those property values and a GUID rather than the Animal.
 * Subclasses supply the movement type.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

using TELLETIA.Micro.Data;

namespace TELLETIA.Micro.Data.MovementServices
{
	/// <summary>
	/// Represents an event that can be transferred to the Movement Services
	/// database as part of the NMD programme.
	/// </summary>
	[Serializable]
	public abstract class MovementServicesEvent : ISerializable
	{
		// fields
		private string iTransactionID = String.Empty;
		private int iRowNumber;
		private string iNationalAnimalNumber = String.Empty;
		private string iElectronicTagCode = String.Empty;
		private MovementServicesEventState iState;
		private DateTime iEventDate = DateTime.MinValue;
		private string iErrorCode = String.Empty;
		private string iErrorDescription = String.Empty;
		private string iReceiptNumber = String.Empty;
		private bool iHasDataError = false;
		private Guid iAnimalGuid = Guid.Empty;
		private bool iIgnoreWarnings = false;

		/// <summary>
		/// Null when the event was built from a code or deserialized; the identifier properties
		/// check this before reading through.
		/// </summary>
		private Animal iAnimal = null;

        public abstract MovementRegistrationEventType MovementType { get; set; }

        #region Properties
        public string TransactionID
		{
			set { iTransactionID = value; }
			get { return iTransactionID; }
		}
		public int RowNumber
		{
			set { iRowNumber = value; }
			get { return iRowNumber; }
		}
		public MovementServicesEventState State
		{
			set { iState = value; }
			get { return iState; }
		}
		public bool HasDataError
		{
			set { iHasDataError = value; }
			get { return iHasDataError; }
		}
		public string ErrorCode
		{
			set { iErrorCode = value; }
			get { return iErrorCode; }
		}
		public string ErrorDescription
		{
			set { iErrorDescription = value; }
			get { return iErrorDescription; }
		}
		public string ReceiptNumber
		{
			set { iReceiptNumber = value; }
			get { return iReceiptNumber; }
		}
		public bool IgnoreWarnings
		{
			set { iIgnoreWarnings = value; }
			get { return iIgnoreWarnings; }
		}
		public string NationalAnimalNumber
		{
			get
			{
				// With an animal attached, its number wins and the local field is updated to
				// match; without one, the stored number is returned.
				if (iAnimal != null)
				{
					if (!iAnimal.NationalAnimalNumber.Equals(iNationalAnimalNumber))
					{ iNationalAnimalNumber = iAnimal.NationalAnimalNumber; }
					return iAnimal.NationalAnimalNumber;
				}
				else
				{ return iNationalAnimalNumber; }
			}
			set
			{
				// Writes go both to the attached animal, when its value differs, and to the local
				// field, so the two stay equal.
				if (iAnimal != null)
				{
					if (!iAnimal.NationalAnimalNumber.Equals(value))
					{ iAnimal.NationalAnimalNumber = value; }
				}
				iNationalAnimalNumber = value;
			}
		}
		public string ElectronicTagCode
		{
			get
			{
				if (iAnimal != null)
				{
					if (!iAnimal.TagCode.Equals(iElectronicTagCode))
					{ iElectronicTagCode = iAnimal.TagCode; }
					return iAnimal.TagCode;
				}
				else
				{ return iElectronicTagCode; }
			}
			set
			{
				if (iAnimal != null)
				{
					if (!iAnimal.TagCode.Equals(value))
					{ iAnimal.TagCode = value; }
				}
				iElectronicTagCode = value;
			}
		}
		public DateTime EventDate
		{
			set { iEventDate = value; }
			get { return iEventDate; }
		}
		public Animal Animal
		{
			set
			{
				iAnimal = value;
				// value must be non-null, since its UniqueIdentifier is read here to cache the
				// GUID alongside the reference.
				iAnimalGuid = value.UniqueIdentifier;
			}
			get { return iAnimal; }
		}
		public Guid AnimalGuid
		{
			get
			{
				// Prefers the live animal's identifier and falls back to the GUID cached by the
				// setter or loaded by deserialization.
				if (iAnimal != null)
				{ return iAnimal.UniqueIdentifier; }
				else
				{ return iAnimalGuid; }
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Initialises a MovementServicesEvent from basic animal identification
		/// information such as an animal's NAD number and Electronic Tag Code.
		/// </summary>
		/// <param name="animal">The animal to initialise the event from.</param>
		public MovementServicesEvent(Animal animal)
		{
			this.iAnimal = animal;
			this.iAnimalGuid = animal.UniqueIdentifier;
		}
		/// <summary>
		/// Builds an event without an animal: the code becomes the national animal number and the
		/// GUID stays Guid.Empty.
		/// </summary>
		public MovementServicesEvent(string code)
		{
			iNationalAnimalNumber = code;
		}

		#region ISerializable implementation
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iTransactionID", iTransactionID);
			info.AddValue("iRowNumber", iRowNumber);
			// Uses the properties rather than the fields, so an attached animal's current number
			// and tag are what get stored; only its GUID is kept to identify it later.
			info.AddValue("iNationalAnimalNumber", NationalAnimalNumber);
			info.AddValue("iElectronicTagCode", ElectronicTagCode);
			info.AddValue("iEventDate", iEventDate);
			info.AddValue("iAnimalGuid", iAnimalGuid, typeof(Guid));
			info.AddValue("iState", iState, typeof(MovementServicesEventState));
			info.AddValue("iReceiptNumber", iReceiptNumber);
			info.AddValue("iErrorCode", iErrorCode);
			info.AddValue("iErrorDescription", iErrorDescription);
			info.AddValue("iHasDataError", iHasDataError);
			info.AddValue("iIgnoreWarnings", iIgnoreWarnings);
		}
		protected MovementServicesEvent(SerializationInfo info, StreamingContext context)
		{
			// Reads are by name, so their order need not match GetObjectData. Only
			// SerializationException is caught, and one missing entry ends the sequence, leaving
			// the later fields at their initial values: empty strings, MinValue, false or
			// Guid.Empty.
			try
			{
				iTransactionID = info.GetString("iTransactionID");
				iRowNumber = info.GetInt32("iRowNumber");
				iNationalAnimalNumber = info.GetString("iNationalAnimalNumber");
				iElectronicTagCode = info.GetString("iElectronicTagCode");
				iEventDate = info.GetDateTime("iEventDate");
				iAnimalGuid = (Guid)info.GetValue("iAnimalGuid", typeof(Guid));
				iReceiptNumber = info.GetString("iReceiptNumber");
				iState = (MovementServicesEventState)info.GetValue("iState", typeof(MovementServicesEventState));
				iErrorCode = info.GetString("iErrorCode");
				iErrorDescription = info.GetString("iErrorDescription");
				iHasDataError = info.GetBoolean("iHasDataError");
				iIgnoreWarnings = info.GetBoolean("iIgnoreWarnings");
			}
			catch (SerializationException)
			{ }
		}
		#endregion
		#endregion
	}
}
