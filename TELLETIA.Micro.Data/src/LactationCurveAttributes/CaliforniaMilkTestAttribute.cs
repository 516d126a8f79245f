/*
 * Lactation curve attribute holding one California milk test result. Clone builds a new attribute
 * with the same result, and serialization stores only that result under the field's name.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.LactationCurveAttributes
{
	/// <summary>
	/// Represents a CaliforniaMilkTest attribute
	/// </summary>	
	[Serializable]
	public class CaliforniaMilkTestAttribute : ILactationCurveDataItemAttribute
	{
		CaliforniaMilkTestResult iResult;

		public CaliforniaMilkTestResult Result
		{
			set { iResult = value; }
			get { return iResult; }
		}

		#region Constructors
		public CaliforniaMilkTestAttribute(CaliforniaMilkTestResult result)
		{
			this.iResult = result;
		}
		#endregion

		#region ISerializable Implementation
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iResult", iResult, typeof(CaliforniaMilkTestResult));
		}
		private CaliforniaMilkTestAttribute(SerializationInfo info, StreamingContext context)
		{
			// No try/catch guards this read, so a stream without iResult makes deserialization
			// throw instead of defaulting.
			iResult = (CaliforniaMilkTestResult)info.GetValue("iResult", typeof(CaliforniaMilkTestResult));
		}
		#endregion

		#region ILactationCurveDataItemAttribute implementation
		public ILactationCurveDataItemAttribute Clone()
		{
			return new CaliforniaMilkTestAttribute(iResult);
		}
		#endregion
	}
}
