/*
 * Describes one born animal: its sex, whether it is alive and kept in the herd, brand, name,
 * electronic ID, national code, a Guid identifier, and whether and when it was sent to slaughter.
 * AnimalBirthEvent holds an array of these. It also implements IAnimalHistoryEvent and reports
 * StatusChanged as its EventType, the same value MaleAnimalStatusChangeEvent reports.
 * GetObjectData writes twelve named values, and the private constructor reads them back one by one
 * inside a single try block.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    [Serializable()]
    public class OffspringInfo : IAnimalHistoryEvent, ISerializable
    {
		private bool iIsPredicted = false;
		public bool IsPredicted
		{
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
    
        public AnimalHistoryEventTypes EventType
        {
            get { return AnimalHistoryEventTypes.StatusChanged; }
        }
        
        /// <summary>
        /// Set to the creation time; the public constructor takes no timestamp, so the value stays
        /// there until EventTimeStamp is set.
        /// </summary>
        private DateTime iTimeStamp = DateTime.Now;
        public DateTime EventTimeStamp
        {
            get { return iTimeStamp; }
            set { iTimeStamp = value; }
        }
        
        public void Delete()
        {}

        private OffspringSexs iOffspringSex = OffspringSexs.Female;
        public OffspringSexs OffspringSex
        {
            get { return iOffspringSex; }
            set { iOffspringSex = value; }
        }

        /// <summary>
        /// Each new instance draws a fresh Guid, including one being deserialized, where that Guid
        /// is the fallback passed for iIdentifier; the public constructor does not set it.
        /// </summary>
        private Guid iIdentifier = System.Guid.NewGuid();
        public Guid Identifier
        {
            get { return iIdentifier; }
            set { iIdentifier = value; }
        }
        
        private String iBrand = String.Empty;
        public String Brand
        {
            get { return iBrand; }
            set { iBrand = value; }
        }

        private String iName = String.Empty;
        public String Name
        {
            get { return iName; }
            set { iName = value; }
        }

        private String iElectronicID = String.Empty;
        public String ElectronicID
        {
            get { return iElectronicID; }
            set { iElectronicID = value; }
        }

        private string iNationalCode = String.Empty;
        public String NationalCode
        {
            get { return iNationalCode; }
            set { iNationalCode = value; }
        }
                
        /// <summary>
        /// Alive and KeptInHerd both start true, but the public constructor overwrites them from
        /// its arguments.
        /// </summary>
        private bool iAlive = true;
        public Boolean Alive
        {
            get { return iAlive; }
            set { iAlive = value; }
        }

        private bool iKeptInHerd = true;
        public Boolean KeptInHerd
        {
            get { return iKeptInHerd; }
            set { iKeptInHerd = value; }
        }

		/// <summary>
		/// If the offspring is sent to the slaughterhouse
		/// </summary>
        private bool iSentToSlaughterhouse = false;
		public Boolean SentToSlaughterhouse
		{
			get { return iSentToSlaughterhouse; }
			set { iSentToSlaughterhouse = value;	}
		}

		/// <summary>
		/// The date the offspring was sent to the slaughterhouse
		/// </summary>
		private DateTime iSentToSlaughterhouseDate = DateTime.MinValue;
		/// <summary>
		/// Starts at DateTime.MinValue and is independent of SentToSlaughterhouse; nothing here
		/// changes one when the other is set.
		/// </summary>
		public DateTime SentToSlaughterhouseDate
		{
			get { return iSentToSlaughterhouseDate; }
			set	{ iSentToSlaughterhouseDate = value; }
		}
                        
        /// <summary>
        /// Identifier, timestamp, IsPredicted and the slaughterhouse fields are not parameters;
        /// they keep their initial values until set through their properties.
        /// </summary>
        public OffspringInfo(OffspringSexs sex, Boolean alive, Boolean kept, String brand, String nationalCode, String eid, System.String name)
        {
            iOffspringSex = sex;
            iAlive = alive;
            iKeptInHerd = kept;
            iBrand = brand;
            iNationalCode = nationalCode;
            iElectronicID = eid;
            iName = name;
        }

		/// <summary>
		/// The equals method for OffspringInfo, compares members like timestamp, offspring sex, alive and kept in herd
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj) 
		{
			OffspringInfo tmp = obj as OffspringInfo;
			if (tmp == null) 
			{
				return false;
			} 
			else 
			{
				// Brand, name, codes, electronic ID and Identifier take no part, so two offspring
				// with the same timestamp, sex and alive and kept flags compare equal even when
				// their identifiers differ.
				return ((iTimeStamp == tmp.iTimeStamp) && (iOffspringSex == tmp.iOffspringSex) &&
					(iAlive == tmp.iAlive) && (iKeptInHerd == tmp.iKeptInHerd));
			}
		}

		/// <summary>
		/// Serialiserar instansen
		/// </summary>
		/// <param name="info">Serializationinfo</param>
		/// <param name="context">Serializationkontext</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iTimeStamp", iTimeStamp);
			info.AddValue("iIsPredicted", iIsPredicted);
			info.AddValue("iOffspringSex", iOffspringSex, typeof(TELLETIA.Micro.Data.AnimalHistory.OffspringSexs));
			info.AddValue("iAlive", iAlive);
			info.AddValue("iKeptInHerd", iKeptInHerd);
			info.AddValue("iBrand", iBrand);
			info.AddValue("iNationalCode", iNationalCode);
			info.AddValue("iName", iName);
			info.AddValue("iElectronicID", iElectronicID);	  
			// Every key written here is read back under the same name in the private constructor,
			// so renaming one on either side breaks restoring that field.
			info.AddValue("iIdentifier", iIdentifier, typeof(System.Guid));
			info.AddValue("iSentToSlaughterhouse", iSentToSlaughterhouse);
			info.AddValue("iSentToSlaughterhouseDate", iSentToSlaughterhouseDate);
		}

		/// <summary>
		/// Deserializes an instance of type OffspringInfo
		/// </summary>
		/// <param name="info">Deserialization info</param>
		/// <param name="context">Serialization context</param>
		private OffspringInfo(SerializationInfo info, StreamingContext context) 
		{
			// Each key is read on its own; a missing or unreadable key leaves only that field
			// at its initial value.
			try 
			{
				iTimeStamp = info.GetValueOrDefault("iTimeStamp", iTimeStamp);				
				iIsPredicted = info.GetValueOrDefault("iIsPredicted", iIsPredicted);
				iOffspringSex = info.GetValueOrDefault("iOffspringSex", iOffspringSex);
				iAlive = info.GetValueOrDefault("iAlive", iAlive);
				iKeptInHerd = info.GetValueOrDefault("iKeptInHerd", iKeptInHerd);
				iBrand = info.GetValueOrDefault("iBrand", iBrand);
				iNationalCode = info.GetValueOrDefault("iNationalCode", iNationalCode);						
				iName = info.GetValueOrDefault("iName", iName);
				iIdentifier = info.GetValueOrDefault("iIdentifier", iIdentifier);
			    // All reads share one try block, so an exception from any of them ends the block
			    // and every field read after it, down to the electronic ID, keeps its initial
			    // value; the empty catch swallows any exception type.
			    if (info.HasValue("iSentToSlaughterhouse"))
				    iSentToSlaughterhouse = info.GetBoolean("iSentToSlaughterhouse");
			    if (info.HasValue("iSentToSlaughterhouseDate"))
				    iSentToSlaughterhouseDate = info.GetDateTime("iSentToSlaughterhouseDate");

			    if (info.HasValue("iElectronicID"))
					iElectronicID = info.GetString("iElectronicID");
			} 
			catch {}
		}

    }
}
