/*
 * Lactation curve attribute holding a single feed amount as a float. Clone copies the value into a
 * new attribute, and serialization round-trips it under one name.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.LactationCurveAttributes
{
	/// <summary>
	/// Represents a FeedHistory attribute
	/// </summary>	
	[Serializable]
	public class FeedHistoryAttribute : ILactationCurveDataItemAttribute
	{
		float iFeedValue;

		public float FeedValue
		{
			set { iFeedValue = value; }
			get { return iFeedValue; }
		}

		#region Constructors
		public FeedHistoryAttribute(float feed)
		{
			this.iFeedValue = feed;
		}
		#endregion

		#region ISerializable Implementation
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iFeedValue", iFeedValue);
		}
		private FeedHistoryAttribute(SerializationInfo info, StreamingContext context)
		{
			// GetSingle throws when the entry is missing, so such a stream fails to load instead
			// of defaulting to zero.
			iFeedValue = info.GetSingle("iFeedValue");
		}
		#endregion

		#region ILactationCurveDataItemAttribute implementation
		public ILactationCurveDataItemAttribute Clone()
		{
			return new FeedHistoryAttribute(iFeedValue);
		}
		#endregion
	}
}
