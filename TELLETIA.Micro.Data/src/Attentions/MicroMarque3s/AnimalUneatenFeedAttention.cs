using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroMarque3s
{
	/// <summary>
	/// Represents an attention that is generated for trackers that haven't eaten a growth rate feed rations for a specified time period.
	/// </summary>
	[Serializable]
	public class AnimalUneatenFeedAttention : AnimalAttentionBase
	{
		public float Value { get; set; }

		/// <summary>
		/// Chooses the resource key by suffix. For example, 'A' gives
		/// OutOfParlourAttention_UneatenFeedA.
		/// </summary>
		public char FeederGroup { set; get; }

		public AnimalUneatenFeedAttention()
		{ }

		public override AttentionImageIndex ImageIndex
		{
			get { return AttentionImageIndex.Offline; }
		}
		public override string TimeStampString
		{
			get { return TimeStamp.ToShortTimeString(); }
		}
		/// <summary>
		/// Feeders A and B report their uneaten feed at the same time; both are kept.
		/// </summary>
		public override bool Equals(object obj)
		{
			return base.Equals(obj) && FeederGroup == ((AnimalUneatenFeedAttention)obj).FeederGroup;
		}

		public override string Description
		{
			// The amount is shown with two decimals. For example, 1.5 becomes "1.50".
			get { return LocaleManager.GetUIString(string.Format("OutOfParlourAttention_UneatenFeed{0}", FeederGroup), iAnimal.BrandNumber, Value.ToString("F2")); }
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Value", Value);
			info.AddValue("FeederGroup", FeederGroup);

			base.GetObjectData(info, context);
		}
		private AnimalUneatenFeedAttention(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// If Value is missing, FeederGroup is also skipped and stays '\0'.
			try
			{
				Value = info.GetSingle("Value");
				FeederGroup = info.GetChar("FeederGroup");
			}
			catch
			{ }
		}
	}
}
