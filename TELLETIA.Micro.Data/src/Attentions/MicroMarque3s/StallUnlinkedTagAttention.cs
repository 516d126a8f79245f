/*
 * Attention raised when a tag that is not linked to an animal appears at a stall, carrying the tag
 * code if one was read.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroMarque3s
{
	/// <summary>
	/// Represents an attention that is generated for a stall when an unlinked tag presents itself at the stall.
	/// </summary>
	[Serializable]
	public class StallUnlinkedTagAttention : StallAttentionBase
	{
		public string TagCode { get; set; }

		public override AttentionImageIndex ImageIndex
		{
			get { return AttentionImageIndex.Alert; }
		}

		public StallUnlinkedTagAttention()
		{ }
		
		public override string TimeStampString
		{
			get { return TimeStamp.ToShortTimeString(); }
		}
		public override string Description
		{
			get
			{
				// A null or empty TagCode selects the message without a code, so the stall number
				// is its only argument; otherwise the code comes first and the stall number
				// second.
				return string.IsNullOrEmpty(TagCode)
					? LocaleManager.GetUIString("OutOfParlourAttention_UnlinkedTag_WithNoCode", StallNumber.ToString())
					: LocaleManager.GetUIString("OutOfParlourAttention_UnlinkedTag", TagCode, StallNumber.ToString());
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("TagCode", TagCode);
			base.GetObjectData(info, context);
		}
		/// <summary>
		/// Protected rather than private, unlike the sibling attentions, so a subclass can chain
		/// its deserialization through this constructor.
		/// </summary>
		protected StallUnlinkedTagAttention(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
				TagCode = info.GetString("TagCode");
			}
			catch { }
		}
	}
}
