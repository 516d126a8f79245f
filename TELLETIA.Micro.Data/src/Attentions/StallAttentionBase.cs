/*
 * Base for attentions tied to a stall, adding a stall number and a stall group number to the base
 * source and timestamp. Subclasses write their own fields and chain here, and this class writes
 * the two numbers and then the base data. Two stall attentions are equal when both numbers, the
 * timestamp and the runtime type all match. Ordering stays by timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.Attentions
{
	/// <summary>
	/// Represents an attention that is generated for a specified stall by the base system.
	/// </summary>
	[Serializable]
	public abstract class StallAttentionBase : AttentionBase
	{
		#region Fields
		protected int iStallNumber;
		protected int iStallGroupNumber;
		#endregion

		#region Properties
		public int StallNumber
		{
			set { iStallNumber = value; }
			get { return iStallNumber; }
		}
		public int StallGroupNumber
		{
			set { iStallGroupNumber = value; }
			get { return iStallGroupNumber; }
		}
		#endregion

		#region Methods
		public StallAttentionBase()
		{ }

		#region ISerializable Implementation
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iStallNumber", iStallNumber);
			info.AddValue("iStallGroupNumber", iStallGroupNumber);

			base.GetObjectData(info, context);
		}
		protected StallAttentionBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
				// The stall number is read first; if it is missing, the group number is skipped
				// and both stay 0, while the base fields have already loaded.
				iStallNumber = info.GetInt32("iStallNumber");
				iStallGroupNumber = info.GetInt32("iStallGroupNumber");
			}
			catch
			{ }
		}
		#endregion

		#region IComparable Implementation
		public int CompareTo(object obj)
		{
			if (obj is StallAttentionBase)
				return CompareTo((StallAttentionBase)obj);
			return 1;
		}
		public int CompareTo(StallAttentionBase other)
		{
			return TimeStamp.CompareTo(other.TimeStamp);
		}
		#endregion

		#region IEquatable Implementation
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if (obj is StallAttentionBase)
				return Equals((StallAttentionBase)obj);
			return false;
		}
		public bool Equals(StallAttentionBase other)
		{
			return iStallNumber == other.StallNumber &&
				iStallGroupNumber == other.StallGroupNumber &&
				base.Equals(other);
		}
		#endregion
		#endregion
	}
}
