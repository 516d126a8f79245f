/*
 * Critical system-wide attention for a feed supply running low, tied to a feeder group and a level
 * value. The localized message uses only the feeder group, while Value is carried and serialized.
 * Equality comes from the base attention and so compares type and timestamp, not group or level.
 */
using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroMarque3s
{
	/// <summary>
	/// Represents an attention that is generated for a feed supply when its remaining feed drops to a critical level.
	/// </summary>
	[Serializable]
	public class SystemLowFeedSupply : AttentionBase
	{
		public float Value { set; get; }

		public char FeederGroup { set; get; }

		public SystemLowFeedSupply()
		{ }

		public override AttentionImageIndex ImageIndex
		{
			get { return AttentionImageIndex.Critical; }
		}
		public override string TimeStampString
		{
			get { return TimeStamp.ToShortTimeString(); }
		}
		public override string Description
		{
			get { return LocaleManager.GetUIString("OutOfParlourAttention_FeedBinLow", FeederGroup); }
		}

		#region Serialization
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Value", Value);
			info.AddValue("FeederGroup", FeederGroup);

			base.GetObjectData(info, context);
		}
		private SystemLowFeedSupply(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
				// Value is read first, so if it is missing, FeederGroup is skipped and stays the
				// null character.
				Value = info.GetSingle("Value");
				FeederGroup = info.GetChar("FeederGroup");
			}
			catch
			{ }
		}
		#endregion
	}
}
