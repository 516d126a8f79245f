/*
 * Lactation curve attribute holding six milk quality measures as floats: fats, protein, lactose,
 * somatic cell count, dry extract and urea. Serialization writes all six under their field names.
 * Clone copies each one into a new instance through the property setters.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.LactationCurveAttributes
{
	/// <summary>
	/// Represents a MilkQuality attribute
	/// </summary>	
	[Serializable]
	public class MilkQualityAttribute : ILactationCurveDataItemAttribute
	{
		float iFats;
		float iProtein;
		float iLactose;
		float iSomaticCellCount;
		float iDryExtract;
		float iUrea;

		public float Fats
		{
			set { iFats = value; }
			get { return iFats; }
		}
		public float Protein
		{
			set { iProtein = value; }
			get { return iProtein; }
		}
		public float Lactose
		{
			set { iLactose = value; }
			get { return iLactose; }
		}
		public float SomaticCellCount
		{
			set { iSomaticCellCount = value; }
			get { return iSomaticCellCount; }
		}
		public float DryExtract
		{
			set { iDryExtract = value; }
			get { return iDryExtract; }
		}
		public float Urea
		{
			set { iUrea = value; }
			get { return iUrea; }
		}

		#region Constructors
		public MilkQualityAttribute()
		{ }
		#endregion

		#region ISerializable Implementation
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iFats", iFats);
			info.AddValue("iProtein", iProtein);
			info.AddValue("iLactose", iLactose);
			info.AddValue("iSomaticCellCount", iSomaticCellCount);
			info.AddValue("iDryExtract", iDryExtract);
			info.AddValue("iUrea", iUrea);
		}
		private MilkQualityAttribute(SerializationInfo info, StreamingContext context)
		{
			iFats = info.GetSingle("iFats");
			iProtein = info.GetSingle("iProtein");
			// Fats, protein, somatic cell count and dry extract are required and throw if absent.
			// Lactose and urea are read only when present, so a stream lacking them loads with
			// those two at 0.
			iSomaticCellCount = info.GetSingle("iSomaticCellCount");
			iDryExtract = info.GetSingle("iDryExtract");
			if(info.HasValue("iLactose"))
				iLactose = info.GetSingle("iLactose");
			if (info.HasValue("iUrea"))
				iUrea = info.GetSingle("iUrea");
		}
		#endregion

		#region ILactationCurveDataItemAttribute implementation
		public ILactationCurveDataItemAttribute Clone()
		{
            // Every field is copied, and all are value types, so later changes to either object do
            // not affect the other.
            return new MilkQualityAttribute
            {
                DryExtract = iDryExtract,
                Fats = iFats,
                Protein = iProtein,
                Lactose = iLactose,
                SomaticCellCount = iSomaticCellCount,
                Urea = iUrea
            };
		}
		#endregion
	}
}
