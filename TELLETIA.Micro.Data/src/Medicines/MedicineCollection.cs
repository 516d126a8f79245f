/*
 * Holds an ordered list of medicines plus a list of operator names, and moves both to and from
 * SOAP text. ToSoapPacket serializes the whole object through GetObjectData. Parse deserializes a
 * packet into a temporary collection and folds its medicines into this one, matching them by GUID
 * through IndexOf. Lookups by GUID are linear scans, so their cost grows with Count.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using TELLETIA.Micro.Data.Serialization;
namespace TELLETIA.Micro.Data.Medicines
{	
	/// <summary>
	/// MedicineCollection stores collections of Medicines
	/// </summary>
	[Serializable()] 
	public class MedicineCollection : ISerializable
	{
		protected ArrayList iNames = new ArrayList();
		/// <summary>
		/// Builds a fresh array on every read, so changing the returned array does not alter the
		/// stored names.
		/// </summary>
		public string[] OperatorNames {
			get {
				string[] names = new string[iNames.Count];
				for(int i=0; i<iNames.Count; i++) {
					names[i] = iNames[i] as string;	
				}
				return names;
			}
		}
		
		public void AddOperatorName(string name) {
			iNames.Add(name);
		}
		
		

		protected ArrayList iMedicines = new ArrayList();
	
		/// <summary>
		/// Index accessor
		/// </summary>
		public Medicine this[int index] {
			get { return iMedicines[index] as Medicine; }
			set { iMedicines[index] = value; }
		}

		/// <summary>
		/// Scans in order and returns the first medicine whose Equals accepts the GUID, or null
		/// when none does.
		/// </summary>
		public Medicine this[Guid g] {
			get {
				for(int i=0; i<iMedicines.Count; i++) {
					Medicine m = iMedicines[i] as Medicine;
					if(m.Equals(g)) return m;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Get index into array of medicine with guid
		/// </summary>
		/// <param name="g"></param>
		/// <returns></returns>
		public int IndexOf(Guid g) {
			// Returns -1 when nothing matches, and Parse uses that value to choose between merging
			// and appending.
			for(int i=0; i<iMedicines.Count; i++) {
				Medicine m = iMedicines[i] as Medicine;
				if(m.Equals(g)) return i;
			}
			return -1;
		}
		
		/// <summary>
		/// Return true if collection has any usable medicines
		/// </summary>
		/// <returns></returns>
		public bool HasUsableMedicines() {
			bool ret = false;
			// ORs every medicine's IsUsable flag, so an empty collection gives false.
			for(int i=0; i<iMedicines.Count; i++) {
				ret |= (iMedicines[i] as Medicine).IsUsable;
			}
			return ret;
		}
	
		#region ICollection implementation 
		public void Add(Medicine item)
		{
			iMedicines.Add(item);
		}

		public void Clear()
		{
			iMedicines.Clear();
		}

		public bool Contains(Medicine item)
		{
			return iMedicines.Contains(item);
		}

		public void CopyTo(Medicine[] array, int arrayIndex)
		{
			iMedicines.CopyTo(array, arrayIndex);
		}
		
		/// <summary>
		/// Number of items in the collection
		/// </summary>
		public int Count
		{
			get { return iMedicines.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Remove(Medicine item)
		{
			iMedicines.Remove(item);
		}
		#endregion
		#region ISerializable 	
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			info.AddValue("iMedicines", iMedicines, typeof(ArrayList));
			info.AddValue("iNames", iNames, typeof(ArrayList));
		}
		/// <summary>
		/// A missing entry makes GetValue throw, and the catch swallows it, leaving the empty lists
		/// set by the field initializers.
		/// </summary>
		private MedicineCollection(SerializationInfo info, StreamingContext context) {
			try {
				iMedicines = info.GetValue("iMedicines", typeof(ArrayList)) as ArrayList;
				iNames = info.GetValue("iNames", typeof(ArrayList)) as ArrayList;
			} catch {
				
			}
		}
		#endregion
		#region Constructors
		public MedicineCollection()
		{
		}
		#endregion
		public string ToSoapPacket() {
			try {

					MemoryStream ms = new MemoryStream();		
					SoapFormatter sf = new SoapFormatter();
					sf.Serialize(ms, this);
					ms.Flush();
					// Serialization leaves the stream position at the end, so without this rewind
					// ReadToEnd would return an empty string.
					ms.Seek(0, SeekOrigin.Begin);
					StreamReader sr = new StreamReader(ms, true);
					return sr.ReadToEnd();

			} catch {}
			// Any serialization failure returns this literal instead of throwing.
			return "ERROR";
		}

		public bool Parse(string s) {
			try {
				MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(s));
				// Only the types a medicine collection holds are read; any other type name makes
				// deserialization fail, which surfaces as a FormatException.
				SoapFormatter sf = new SoapFormatter();
				sf.Binder = new PacketTypeBinder(typeof(MedicineCollection), typeof(Medicine), typeof(MedicineDoseType),
					typeof(ArrayList), typeof(object[]), typeof(Guid));
				MedicineCollection mc = (MedicineCollection)sf.Deserialize(ms);
				ms.Close();
				// Operator names in the packet are ignored, and only medicines are merged. For
				// example, a packet with one known GUID and one new GUID merges the first, appends
				// the second and returns true.
				bool addedNewMedicine = false;
				for(int i=0; i<mc.Count; i++) {
					Medicine m = mc[i];
					int index = IndexOf(m.MedicineGUID);
					if(index != -1) {
						((Medicine)iMedicines[index]).Merge(m);
					} else {
						iMedicines.Add (m);
						addedNewMedicine = true;
					}
				}
				return addedNewMedicine;
			} catch {
				// Every failure, including one thrown while merging, is reported this way.
				// Medicines merged or appended before the failure stay in this collection.
				throw new FormatException("The format of s is not valid");
			}
		}
	}
}
