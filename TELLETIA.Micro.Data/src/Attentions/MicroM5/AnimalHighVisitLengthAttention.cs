/*
 * Attention raised when an animal has a visit that lasts too long, carrying the visit length as a
 * TimeSpan. It shows the alert image and a full "G" date-and-time stamp. Its localized message
 * combines the animal's brand number with the length. Serialization stores the length before
 * chaining to the animal and base data.
 */
using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
	/// <summary>
	/// Represents an attention that is generated when a tracker has a visit that is too long.
	/// </summary>
	[Serializable]
	public class AnimalHighVisitLengthAttention : AnimalAttentionBase
	{
		#region Properties
		public TimeSpan Length { set; get; }
		#endregion

		#region Methods
		public AnimalHighVisitLengthAttention()
		{ }

		#region Overridden attention members
		public override AttentionImageIndex ImageIndex
		{
			get { return AttentionImageIndex.Alert; }
		}
		public override string TimeStampString
		{
			get { return TimeStamp.ToString("G"); }
		}
		public override string Description
		{
			get { return LocaleManager.GetUIString("OutOfParlourAttention_HighVisitLengthWarning", iAnimal.BrandNumber, Length); }
		}
		#endregion

		#region ISerializable Implementation
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Length", Length, typeof(TimeSpan));

			base.GetObjectData(info, context);
		}
		private AnimalHighVisitLengthAttention(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
				// Length falls back to TimeSpan.Zero when the entry is absent or cannot be
				// converted, and the base fields are kept.
				Length = (TimeSpan)info.GetValue("Length", typeof(TimeSpan));
			}
			catch
			{ }
		}
		#endregion
		#endregion
	}
}
