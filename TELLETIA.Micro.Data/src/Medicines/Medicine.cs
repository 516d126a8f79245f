using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;

namespace TELLETIA.Micro.Data.Medicines {
	/// <summary>
	/// Medicine class stores medicine information.  
	/// </summary>
	[Serializable()]
	public class Medicine : ISerializable, IEquatable<Medicine>, IComparable<Guid>, IEquatable<Guid> {
		private bool iDeleted = false;
		private MedicineDoseType iMedicineDoseType;
		private double iQuantity = 0;
		private double iRemainingQuantity = 0;
		private bool iIsPlaceholder = false;
		
		private DateTime iDateAdded = DateTime.Now;
		private DateTime iPurchaseDate = DateTime.Now;
		/// <summary>
		/// A new medicine expires 14 days after it is constructed unless ExpiryDate is set.
		/// </summary>
		private DateTime iExpiryDate = DateTime.Now.Add(TimeSpan.FromDays(14));
		private string iName = "";
		private string iBatchNumber = "";
		private string iDescription = "";
		
		private bool iHoldMeat = true;
		private double iNumberOfDaysToHoldMeat = 14;
		
		private bool iHoldMilk = true;
		private double iNumberOfDaysToHoldMilk = 14;

		/// <summary>
		/// Instances come only from Create, Empty, CreateMedicinePlaceHolder or deserialization, so
		/// the GUID is set in just those places.
		/// </summary>
		private Medicine() {
		}
				
		/// <summary>
		/// Date medicine added to database
		/// </summary>
		public DateTime DateAdded {
			get { return iDateAdded; }
		}
		
		/// <summary>
		/// Purchase date
		/// </summary>
		public DateTime PurchaseDate {
			get { return iPurchaseDate; }
			set { 
				iPurchaseDate = value;
            }
		}
		
		/// <summary>
		/// Expiry date
		/// </summary>
		public DateTime ExpiryDate {
			get { return iExpiryDate; }
			set { 
				iExpiryDate = value; }
		}
		
		/// <summary>
		/// Returns true if the the medicine has expired
		/// </summary>
		public bool IsExpired {
			// The comparison is strict and uses local time, so a medicine whose expiry equals the
			// current instant is not yet expired.
			get { return DateTime.Now.CompareTo(iExpiryDate) > 0; }
		}
		
		/// <summary>
		/// Flag to indicate if the medicine has been deleted
		/// </summary>
		public bool Deleted {
			get { return iDeleted; }
			set { iDeleted = value; }
		}
		
		/// <summary>
		/// Dose Type 
		/// </summary>
		public MedicineDoseType MedicineDoseType {
			get { return iMedicineDoseType; }
			set { iMedicineDoseType = value; }
		}
				
		/// <summary>
		/// Generic name of medicine
		/// </summary>
		public String Name {
			get { return iName; }
			set { iName = value; }
		}

		/// <summary>
		/// Batch number
		/// </summary>
		public String BatchNumber {
			get { return iBatchNumber; }
			set { iBatchNumber = value; }
		}

		/// <summary>
		/// Description
		/// </summary>
		public String Description {
			get { return iDescription; }
			set { iDescription = value; }
		}
		
		/// <summary>
		/// Quantity present in medicine container
		/// </summary>
		public double Quantity {
			get { return iQuantity; }
			set { 
				iQuantity = value; 
			}
		}
		
		/// <summary>
		/// Remaining quantity left in medicine container (useful if container has more than one dose)
		/// </summary>
		public double RemainingQuantity {
			get { return iRemainingQuantity; }
			set { 
				iRemainingQuantity = value; 
			}
		}
		
		/// <summary>
		/// If the remaining quantity is 0, we return true
		/// </summary>
		public bool IsUsed {
			// RemainingQuantity starts at 0, so a newly created medicine counts as used until
			// RemainingQuantity is set above zero.
			get { return (iRemainingQuantity <= 0); }
		}

		/// <summary>
		/// Hold meat flag
		/// </summary>
		public bool HoldMeat {
			get { return iHoldMeat; }
			set { iHoldMeat = value; }
		}

		/// <summary>
		/// Number of days to hold meat
		/// </summary>
		public double NumberOfDaysToHoldMeat {
			get { return iNumberOfDaysToHoldMeat; }
			set { iNumberOfDaysToHoldMeat = value; }
		}
		/// <summary>
		/// Hold milk flag
		/// </summary>
		public bool HoldMilk {
			get { return iHoldMilk; }
			set { iHoldMilk = value; }
		}

		/// <summary>
		/// Number of days to hold milk
		/// </summary>
		public double NumberOfDaysToHoldMilk {
			get { return iNumberOfDaysToHoldMilk; }
			set { iNumberOfDaysToHoldMilk = value; }
		}
		
		/// <summary>
		/// Returns true if the object is a placeholder only
		/// </summary>
		/// <returns></returns>
		public bool IsPlaceholder() {
			return iIsPlaceholder;
		}

		private Guid iMedicineGUID = Guid.Empty;
		public Guid MedicineGUID {
			get { return iMedicineGUID; }
		}

		/// <summary>
		/// Returns true if medicine is empty
		/// </summary>
		/// <returns></returns>
		public bool IsEmpty() {
			// Only Empty yields Guid.Empty; Create and Clone assign a fresh GUID, and a
			// placeholder gets whatever GUID is passed in.
			return iMedicineGUID.Equals(Guid.Empty);
		}
		
		/// <summary>
		/// Returns true if medicine is valid for use (not empty, used, expired or deleted)
		/// </summary>
		public bool IsUsable {
			get {
				// All four checks must pass, so a medicine with RemainingQuantity left at 0 is
				// never usable even if it is within date.
				return (IsEmpty() == false) && (IsUsed == false) && (IsExpired == false) && (iDeleted == false);
			}
		}
		
		/// <summary>
		/// Returns a new empty Medicine
		/// </summary>
		public static Medicine Empty {
			// Each call returns a new instance, so test with IsEmpty() rather than by reference.
			get { return new Medicine(); }
		}
		
		/// <summary>
		/// Only the GUID and the placeholder flag are set; every other field keeps its default, yet
		/// the placeholder is Equal to the real medicine with that GUID.
		/// </summary>
		public static Medicine CreateMedicinePlaceHolder(Guid g) {
			Medicine m = new Medicine();
			m.iMedicineGUID = g;
			m.iIsPlaceholder = true;
			return m;
		}
		
		/// <summary>
		/// Create Factory
		/// </summary>
		public static Medicine Create() {
			Medicine m = new Medicine();
			m.iMedicineGUID = Guid.NewGuid();
			return m;
		}
		/// <summary>
		/// Object equality just compares GUIDs
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Equality is by GUID alone, matching GetHashCode, so two Empty instances are equal to
			// each other.
			if(obj is Medicine) {
				Medicine m = obj as Medicine;
				return iMedicineGUID.Equals(m.iMedicineGUID);
			}
			// For any object that is not a Medicine, this falls back to reference equality.
			return base.Equals (obj);
		}
		
		public override int GetHashCode()
		{
			return iMedicineGUID.GetHashCode();
		}
		
		public override string ToString()
		{
			return iName + " - (" + iBatchNumber + ")"; 
		}
		#region IEquatable implementation 
		public bool Equals(Medicine other)
		{
			return iMedicineGUID.Equals(other.iMedicineGUID);
		}
		#endregion
		#region IComparable implementation 

		/// <summary>
		/// Compare by guid
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(Guid other)
		{
			// This compares against a bare Guid, not against another Medicine.
			return iMedicineGUID.CompareTo(other);
		}
		#endregion
		#region IEquatable[Guid] implementation 
		public bool Equals (Guid other)
		{
			return iMedicineGUID.Equals(other);
		}
		#endregion
		#region ISerializable implementation 	
		/// <summary>
		/// These key names are the stored format; renaming one breaks reading existing data.
		/// iIsPlaceholder is not written, so a deserialized medicine is never a placeholder.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("iName", iName);
			info.AddValue("iDescription", iDescription);
			info.AddValue("iBatchNumber", iBatchNumber);
			
			info.AddValue("iDateAdded", iDateAdded);
			info.AddValue("iPurchaseDate", iPurchaseDate);
			info.AddValue("iExpiryDate", iExpiryDate);
						
			info.AddValue("iQuantity", iQuantity);
			
			info.AddValue("iHoldMilk", iHoldMilk);
			info.AddValue("iNumberOfDaysToHoldMilk", iNumberOfDaysToHoldMilk);
			
			info.AddValue("iHoldMeat", iHoldMeat);
			info.AddValue("iNumberOfDaysToHoldMeat", iNumberOfDaysToHoldMeat);
			
			info.AddValue("iDeleted", iDeleted);
			
			info.AddValue("iRemainingQuantity", iRemainingQuantity);
			info.AddValue("iMedicineDoseType", iMedicineDoseType, typeof(MedicineDoseType));
						
			info.AddValue("iMedicineGUID", iMedicineGUID, typeof(Guid));
		}
		
		private Medicine(SerializationInfo info, StreamingContext context) {
			iName = info.GetString("iName");
			iDescription = info.GetString("iDescription");
			iBatchNumber = info.GetString("iBatchNumber");
			
			iDateAdded = info.GetDateTime("iDateAdded");
			iPurchaseDate = info.GetDateTime("iPurchaseDate");
			iExpiryDate = info.GetDateTime("iExpiryDate");
			
			iQuantity = info.GetDouble("iQuantity");
			
			iHoldMilk = info.GetBoolean("iHoldMilk");
			iNumberOfDaysToHoldMilk = info.GetDouble("iNumberOfDaysToHoldMilk");
			
			// The meat-hold keys are optional; when they are absent the defaults stay (hold true,
			// 14 days). The other keys are read unconditionally.
			if(info.HasValue("iHoldMeat")) {
				iHoldMeat = info.GetBoolean("iHoldMeat");
				iNumberOfDaysToHoldMeat = info.GetDouble("iNumberOfDaysToHoldMeat");
			}
			
			iDeleted = info.GetBoolean("iDeleted");
			
			iRemainingQuantity = info.GetDouble("iRemainingQuantity");
			iMedicineDoseType = (MedicineDoseType)info.GetValue("iMedicineDoseType", typeof(MedicineDoseType));
			iMedicineGUID = (Guid)info.GetValue("iMedicineGUID", typeof(Guid));
			
		}
		#endregion
		/// <summary>
		/// Copy details of m into this medicine
		/// </summary>
		/// <param name="m"></param>
		public void Merge(Medicine m) {
			// The GUID is copied too, so this medicine afterwards Equals m. The placeholder flag
			// is left unchanged.
			iName = m.Name;
			iDescription = m.Description;
			iBatchNumber = m.BatchNumber;
			
			iDateAdded = m.DateAdded;
			iPurchaseDate = m.PurchaseDate;
			iExpiryDate = m.ExpiryDate;
			
			iQuantity = m.Quantity;
			
			iHoldMilk = m.HoldMilk;
			iNumberOfDaysToHoldMilk = m.NumberOfDaysToHoldMilk;
			
			iHoldMeat = m.HoldMeat;
			iNumberOfDaysToHoldMeat = m.NumberOfDaysToHoldMeat;
			
			iDeleted = m.Deleted;
			
			iRemainingQuantity = m.RemainingQuantity;
			iMedicineDoseType = m.MedicineDoseType;
			iMedicineGUID = m.MedicineGUID;
		}
		
		/// <summary>
		/// Clone the Medicine into a new one with just the details
		/// </summary>
		/// <returns></returns>
		public Medicine Clone() {
			// The clone gets a new GUID and so is not Equal to the source. Batch number, dates,
			// remaining quantity and the deleted flag are not copied, so RemainingQuantity stays 0
			// and the clone is used.
			Medicine m = Medicine.Create();
			m.iName = this.iName;
			m.iDescription = this.iDescription;
			m.iMedicineDoseType = this.iMedicineDoseType;
			m.iHoldMilk = this.iHoldMilk;
			m.iNumberOfDaysToHoldMilk = this.iNumberOfDaysToHoldMilk;
			m.HoldMeat = this.iHoldMeat;
			m.NumberOfDaysToHoldMeat = this.iNumberOfDaysToHoldMeat;
			m.iQuantity = this.iQuantity;
			return m;			
		}
	}
}
