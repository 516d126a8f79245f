using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroMarque3s
{
	/// <summary>
	/// Represents an attention that is generated for a specified stall when it has not been attended to (hasn't had a tracker present) for a specified time period.
	/// </summary>
	[Serializable]
	public class StallNoVisitsAttention : StallAttentionBase
	{
		/// <summary>
		/// Holds no data beyond the stall fields, so base serialization is enough.
		/// </summary>
		public StallNoVisitsAttention()
		{ }
		private StallNoVisitsAttention(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		public override AttentionImageIndex ImageIndex
		{
			get { return AttentionImageIndex.Alert; }
		}
		public override string TimeStampString
		{
			get { return TimeStamp.ToShortTimeString(); }
		}
		public override string Description
		{
			// Only the stall number is shown. The group number is not included.
			get { return LocaleManager.GetUIString("OutOfParlourAttention_NoVisitsToStall", StallNumber); }
		}
	}
}
