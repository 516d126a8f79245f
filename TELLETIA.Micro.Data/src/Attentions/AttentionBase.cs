/*
 * Defines what every attention shares: a source, a timestamp, and display members that subclasses
 * supply. It also provides the serialization, ordering and equality that collections rely on.
 * Subclasses extend GetObjectData and the serialization constructor and call the base, so Source
 * and TimeStamp are written and read back with their own fields. Ordering is by timestamp alone,
 * while equality needs the same timestamp and the same runtime type.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.Attentions
{
	/// <summary>
	/// Base class for attentions, which are informational "warnings" about an error in the system or about specific animal scenarios.
	/// </summary>
	[Serializable]
	public abstract class AttentionBase : ISerializable, IComparable, IComparable<AttentionBase>, IEquatable<AttentionBase>
	{
		#region Properties
		public AttentionSource Source { get; set; }

		public virtual DateTime TimeStamp { get; set; }

		public abstract AttentionImageIndex ImageIndex { get; }

		public abstract string TimeStampString { get; }

		public abstract string Description { get; }
		#endregion

		#region Methods

		public AttentionBase()
		{ }

		#region ISerializable Interface Implementation
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Source", Source, typeof(AttentionSource));
			info.AddValue("TimeStamp", TimeStamp);
		}
		/// <summary>
		/// A missing or mismatched entry leaves Source and TimeStamp at their defaults; because
		/// Source is read first, a failure there also skips TimeStamp.
		/// </summary>
		protected AttentionBase(SerializationInfo info, StreamingContext context)
		{
			try
			{
				Source = (AttentionSource)info.GetValue("Source", typeof(AttentionSource));
				TimeStamp = info.GetDateTime("TimeStamp");
			}
			catch
			{ }
		}
		#endregion

		#region IComparable Implementation
		public int CompareTo(object obj)
		{
			if (obj is AttentionBase)
				return CompareTo((AttentionBase)obj);
			return 1;
		}
		public int CompareTo(AttentionBase other)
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
			if (obj is AttentionBase)
				return Equals((AttentionBase)obj);
			return false;
		}
		public bool Equals(AttentionBase other)
		{
			return TimeStamp.Equals(other.TimeStamp) && GetType() == other.GetType();
		}
		#endregion
		#endregion
	}
}
