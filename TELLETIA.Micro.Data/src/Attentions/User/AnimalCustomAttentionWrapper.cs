using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;
using TELLETIA.Micro.Data.AnimalHistory;

namespace TELLETIA.Micro.Data.Attentions.User
{
	/// <summary>
	/// An animal attention wrapper for user-generated custom attentions.
	/// </summary>
	[Serializable]
	public class AnimalCustomAttentionWrapper : AnimalAttentionBase
	{
		#region Fields
		/// <summary>
		/// The user event that this wrapper shows as an attention.
		/// </summary>
		protected CustomAttentionHistoryEvent attention;
		#endregion

		#region Properties
		public CustomAttentionHistoryEvent Attention
		{
			set { attention = value; }
			get { return attention; }
		}

		/// <summary>
		/// Gets the image index for the attention, used when showing a tooltip.
		/// </summary>
		public override AttentionImageIndex ImageIndex
		{
			get { return AttentionImageIndex.Warning; }
		}
		/// <summary>
		/// Gets or Sets the timestamp of the attention.
		/// </summary>
		public override DateTime TimeStamp
		{
			set { }
			// Throws if no event has been attached.
			get { return attention.StartTimeStamp; }
		}
		/// <summary>
		/// Gets a string representation of the timestamp.
		/// </summary>
		public override string TimeStampString
		{
			get { return TimeStamp.ToString("G"); }
		}
		/// <summary>
		/// Gets a string description of the attention.
		/// </summary>
		public override string Description
		{
			// Needs both the animal and the event to be set.
			get { return LocaleManager.GetUIString("Attention_CustomAttention", iAnimal.BrandNumber, attention.AttentionCode); }
		}

		public AnimalCustomAttentionWrapper()
		{ }
		#endregion

		#region ISerializable Implementation
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("attention", attention);

			base.GetObjectData(info, context);
		}
		private AnimalCustomAttentionWrapper(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// A missing event leaves it null, so TimeStamp and Description will throw later.
			try
			{
				attention = (CustomAttentionHistoryEvent)info.GetValue("attention", typeof(CustomAttentionHistoryEvent));
			}
			catch
			{ }
		}
		#endregion
	}
}
