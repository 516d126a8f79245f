/*
 * Lactation curve attribute that carries no data, so its type alone is what it contributes.
 * Serialization writes and reads nothing, and Clone returns a fresh instance because there is no
 * state to copy.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.LactationCurveAttributes
{
	/// <summary>
	/// Represents a GeneratedMilkYield attribute (attribute used and created by Lactation Curve View)
	/// </summary>
	[Serializable]
	public class GeneratedMilkYieldAttribute : ILactationCurveDataItemAttribute
	{
		#region Constructors
		public GeneratedMilkYieldAttribute()
		{ }
		#endregion

		#region ISerializable Implementation
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{ }
		private GeneratedMilkYieldAttribute(SerializationInfo info, StreamingContext context)
		{ }
		#endregion

		#region ILactationCurveDataItemAttribute implementation
		public ILactationCurveDataItemAttribute Clone()
		{
			return new GeneratedMilkYieldAttribute();
		}
		#endregion
	}
}
