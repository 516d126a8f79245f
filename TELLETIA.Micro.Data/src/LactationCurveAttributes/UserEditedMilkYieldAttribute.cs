/*
 * Lactation curve attribute with no data, so its type alone is what it contributes. Serialization
 * writes and reads nothing, and Clone returns a fresh instance because there is no state to copy.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.LactationCurveAttributes
{
	/// <summary>
	/// Represents a UserEditedMilkYield attribute (attribute added by user in Lactation Curve View)
	/// </summary>
	[Serializable]
	public class UserEditedMilkYieldAttribute : ILactationCurveDataItemAttribute
	{
		#region Constructors
		public UserEditedMilkYieldAttribute()
		{ }
		#endregion

		#region ISerializable Implementation
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{ }
		private UserEditedMilkYieldAttribute(SerializationInfo info, StreamingContext context)
		{ }
		#endregion

		#region ILactationCurveDataItemAttribute implementation
		public ILactationCurveDataItemAttribute Clone()
		{
			return new UserEditedMilkYieldAttribute();
		}
		#endregion
	}
}
