/*
 * Critical attention for a stall whose feeders have failed, identified by feeder group and stall
 * number. The group is passed to the localized text before the stall number. Serialization adds
 * the group on top of the stall and base fields.
 */
using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroMarque3s
{
	/// <summary>
	/// Represents an attention that is generated for a stall when its feeders have failed.
	/// </summary>
	[Serializable]
	public class StallFeederFuseAttention : StallAttentionBase
	{
		public char FeederGroup { set; get; }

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
			get { return LocaleManager.GetUIString("OutOfParlourAttention_FeederJam", FeederGroup, StallNumber); }
		}

		public StallFeederFuseAttention()
		{ }

		#region Serialization implementation
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("FeederGroup", FeederGroup);
			base.GetObjectData(info, context);
		}
		private StallFeederFuseAttention(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
				// A missing entry leaves FeederGroup as the null character while the stall and
				// base fields remain loaded.
				FeederGroup = info.GetChar("FeederGroup");
			}
			catch
			{ }
		}
		#endregion
	}
}
