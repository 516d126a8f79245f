using System;
using System.Runtime.Serialization;

using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data.Attentions
{
	/// <summary>
	/// Represents an attention that is generated for a specified animal by the base system.
	/// </summary>
	[Serializable]
	public abstract class AnimalAttentionBase : AttentionBase
	{
		#region Fields
		/// <summary>
		/// Protected so derived attentions can build descriptions from it. Descriptions throw if it
		/// is null.
		/// </summary>
		protected Animal iAnimal;
		#endregion

		#region Properties
		public Animal Animal
		{
			set { iAnimal = value; }
			get { return iAnimal; }
		}
		#endregion

		#region Methods
		public AnimalAttentionBase()
		{ }

		#region ISerializable Implementation
		/// <summary>
		/// The animal is saved as a full object graph, so Animal must be serializable.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iAnimal", iAnimal, typeof(Animal));

			base.GetObjectData(info, context);
		}
		protected AnimalAttentionBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// A missing or failed animal is ignored and the field stays null.
			try
			{
				iAnimal = (Animal)info.GetValue("iAnimal", typeof(Animal));
			}
			catch
			{ }
		}
		#endregion

		#region IComparable Implementation
		/// <summary>
		/// These hide the base members rather than override them, so sorting through AttentionBase
		/// still orders by timestamp only.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj is AnimalAttentionBase)
				return CompareTo((AnimalAttentionBase)obj);
			return 1;
		}
		public int CompareTo(AnimalAttentionBase other)
		{
			return this.TimeStamp.CompareTo(other.TimeStamp);
		}
		#endregion

		#region IEquatable Implementation
		/// <summary>
		/// Uses reference hashing even though Equals compares values, so equal attentions can hash
		/// differently in hash-based collections.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if (obj is AnimalAttentionBase)
				return Equals((AnimalAttentionBase)obj);
			return false;
		}
		/// <summary>
		/// Equal when the kind of attention, the animal and the timestamp match. It throws when the
		/// animal on this instance is null.
		/// </summary>
		public bool Equals(AnimalAttentionBase other)
		{
			return base.Equals(other) && this.iAnimal.Equals(other.Animal);
		}
		#endregion
		#endregion
	}
}
