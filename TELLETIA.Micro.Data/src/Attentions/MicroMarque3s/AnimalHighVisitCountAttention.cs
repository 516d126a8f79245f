/*
 * Attention raised for an animal with too many visits, showing only the short time of day in
 * TimeStampString rather than a full date. Its localized message combines the animal's brand
 * number and the visit count. Serialization writes Visits and then chains to the animal and base
 * data.
 */
using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroMarque3s
{
	/// <summary>
	/// Represents an attention that is generated for trackers that have too many visits.
	/// </summary>
	[Serializable]
	public class AnimalHighVisitCountAttention : AnimalAttentionBase
	{
		public int Visits { set; get; }

		public override string TimeStampString
		{
			get { return TimeStamp.ToShortTimeString(); }
		}
		public override string Description
		{
			get { return LocaleManager.GetUIString("OutOfParlourAttention_HighVisitWarning", iAnimal.BrandNumber, Visits); }
		}

		#region Constructors
		public AnimalHighVisitCountAttention()
		{ }
		#endregion

		#region Overridden attention members
		public override AttentionImageIndex ImageIndex
		{
			get { return AttentionImageIndex.Alert; }
		}
		#endregion

		#region ISerializable Implementation
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Visits", Visits);

			base.GetObjectData(info, context);
		}
		private AnimalHighVisitCountAttention(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
				Visits = info.GetInt32("Visits");
			}
			catch
			{ }
		}
		#endregion
	}
}
