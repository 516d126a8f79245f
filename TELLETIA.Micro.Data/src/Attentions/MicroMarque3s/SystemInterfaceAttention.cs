/*
 * Critical system-wide attention recording that a serial interface was reset, identified by an
 * integer interface number. It derives directly from the base attention, so it has no animal or
 * stall, and equality rests on type and timestamp alone. Serialization stores the interface number
 * before the base fields.
 */
using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroMarque3s
{
	/// <summary>
	/// Represents an attention that is generated when the system resets the MicroMarque serial interfaces.
	/// </summary>
	[Serializable]
	public class SystemInterfaceAttention : AttentionBase
	{
		public int Interface { set; get; }

		public SystemInterfaceAttention()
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
			get { return LocaleManager.GetUIString("OutOfParlourAttention_InterfaceReset", Interface); }
		}

		#region Serialization
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Interface", Interface);

			base.GetObjectData(info, context);
		}
		private SystemInterfaceAttention(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
				// A missing entry leaves the interface number at 0.
				Interface = info.GetInt32("Interface");
			}
			catch
			{ }
		}
		#endregion
	}
}
