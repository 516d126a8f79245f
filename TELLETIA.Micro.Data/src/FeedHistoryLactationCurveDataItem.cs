using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
	#region FeedHistoryLactationCurveDataItem
	/// <summary>
	/// FeedHistoryLactationCurveDataItem
	/// </summary>
	[Serializable()]
	internal class FeedHistoryLactationCurveDataItem : LactationCurveDataItem, ISerializable
    {
		#region Constructors
		/// <summary>
		/// Constructor with 5 arguments
		/// </summary>
		/// <param name="value">value</param>
		/// <param name="productionRate">productionRate</param>
		/// <param name="timeStamp">timeStamp</param>
		/// <param name="stallNumber">stallNumber</param>
		/// <param name="feed">feed</param>
		public FeedHistoryLactationCurveDataItem(float value, float productionRate, DateTime timeStamp, string stallNumber, float feed) 
			: base(value, productionRate, timeStamp, stallNumber)
        {
			// Feed is stored as an attribute on the base item rather than in a field of this
			// class.
			AddAttribute(new LactationCurveAttributes.FeedHistoryAttribute(feed));
        }
		#endregion

		#region Object Serialization
		/// <summary>
		/// Serialization ctor - Inflate the object
		/// </summary>
		private FeedHistoryLactationCurveDataItem(SerializationInfo info, StreamingContext context)	: base(info, context)
		{
			// Data serialized without this key inflates with no feed attribute instead of failing.
			if (info.HasValue("iFeedValue"))
				AddAttribute(new LactationCurveAttributes.FeedHistoryAttribute(info.GetSingle("iFeedValue")));
		}

		#endregion
	}
	#endregion
}
