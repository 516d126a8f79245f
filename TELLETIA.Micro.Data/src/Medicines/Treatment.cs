/*
 * Records one use of a medicine on an animal as an animal history event, holding the date, the
 * medicine, the dose and the operator. The milk and meat checks add the medicine's withholding
 * days to the treatment date and compare the result with the current time. When saved, only the
 * medicine's GUID is stored, and loading rebuilds a placeholder Medicine from it. The medicine's
 * details are therefore absent until a full object is set through the Medicine property.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
namespace TELLETIA.Micro.Data.Medicines {
	[Serializable()]
	/// <summary>
	/// Summary description for Treatment.
	/// </summary>
	public class Treatment : TELLETIA.Micro.Data.AnimalHistory.IAnimalHistoryEvent, ISerializable  {
	
		private DateTime iTreatmentDate = DateTime.Now;
		/// <summary>
		/// Starts as an empty Medicine with a Guid.Empty identity, so HasMedicine is false until a
		/// medicine is supplied.
		/// </summary>
		private Medicine iMedicine = Medicine.Empty;
		private string iDescription ="";
		private string iNameOfOperator = "";
		private bool iIsPredicted = false;
		
		public bool IsPredicted {
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
		
		#region IAnimalHistoryEvent implementation 
		public TELLETIA.Micro.Data.AnimalHistory.AnimalHistoryEventTypes EventType {
			get {
				return AnimalHistory.AnimalHistoryEventTypes.MedicineTreatment;
			}
		}

		public DateTime EventTimeStamp {
			get { return iTreatmentDate; }
			set { iTreatmentDate = value; }
		}
		#endregion

		
		
		/// <summary>
		/// True while now is at or before the treatment date plus the medicine's milk days. For
		/// example, a treatment on day 1 at 10:00 with 14 days holds milk until day 15 at 10:00
		/// inclusive. On a loaded placeholder this uses the Medicine defaults, which are hold on
		/// with 14 days.
		/// </summary>
		public bool HoldMilk() {
			if(iMedicine.HoldMilk) {
				DateTime milkdate = iTreatmentDate.AddDays(iMedicine.NumberOfDaysToHoldMilk);
				return (DateTime.Now.CompareTo(milkdate) <= 0);
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Same rule as HoldMilk, using the meat flag and the meat days.
		/// </summary>
		public bool HoldMeat() {
			if(iMedicine.HoldMeat) {
				DateTime meatdate = iTreatmentDate.AddDays(iMedicine.NumberOfDaysToHoldMeat);
				return (DateTime.Now.CompareTo(meatdate) <= 0);
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Adds this treatment's dose back to the medicine's remaining quantity. It does not remove
		/// the treatment from any list.
		/// </summary>
		public void Delete() {
			iMedicine.RemainingQuantity = iMedicine.RemainingQuantity + iDoseQuantity;
		}
		
		/// <summary>
		/// Construct treatment
		/// </summary>
		/// <param name="m"></param>
		public Treatment(Medicine m) {
			iMedicine = m;
		}
		
		public Treatment() {
			
		}
		
		/// <summary>
		/// Medicine
		/// </summary>
		public Medicine Medicine {
			get { return iMedicine; }
			set { iMedicine = value; }
		}
		
		/// <summary>
		/// Get the quantity of dose used in this treatment
		/// </summary>
		public double DoseQuantity {
			get { return iDoseQuantity; }
			set { iDoseQuantity = value; }
		}

		/// <summary>
		/// Get a description (optional)
		/// </summary>
		public string Description {
			get { return iDescription; }
			set { iDescription = value; }
		}

		/// <summary>
		/// Name of operator who performed treatment (optional)
		/// </summary>
		public string NameOfOperator {
			get {return iNameOfOperator; }
			set { iNameOfOperator = value; }
		}
		
		public bool HasMedicine() {
			return !iMedicine.IsEmpty();
		}
		
		private double iDoseQuantity = 0;
		
		/// <summary>
		/// Two treatments are equal when they have the exact same timestamp and a medicine with the
		/// same GUID. Dose, operator and description are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			Treatment t = obj as Treatment;
			if(t != null) {
				return (iTreatmentDate == t.iTreatmentDate && iMedicine.Equals(t.iMedicine));
			} else {
				return false;
			}
		}
		
		#region ISerializable implementation 
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context){
			info.AddValue("iDescription", iDescription);
			info.AddValue("iDoseQuantity", iDoseQuantity);
			info.AddValue("iMedicine", iMedicine.MedicineGUID);
			info.AddValue("iTreatmentDate", iTreatmentDate);
			info.AddValue("iNameOfOperator", iNameOfOperator);
			info.AddValue("iIsPredicted", iIsPredicted);
		}
		
		/// <summary>
		/// Any missing key other than iIsPredicted makes its Get call throw. The try block lets
		/// data saved without the predicted flag load with that flag left false.
		/// </summary>
		private Treatment(SerializationInfo info, StreamingContext context) {
			iDescription = info.GetString("iDescription");
			iDoseQuantity = info.GetDouble("iDoseQuantity");
			iTreatmentDate = info.GetDateTime("iTreatmentDate");
			Guid g = (Guid)info.GetValue("iMedicine", typeof(Guid));
			iMedicine = Medicine.CreateMedicinePlaceHolder(g);
			
			iNameOfOperator = info.GetString("iNameOfOperator");
			try {
				iIsPredicted = info.GetBoolean("iIsPredicted");
			} catch { }
		}
		#endregion
	}
}
