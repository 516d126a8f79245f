/*
 * Attention raised for an animal that has made too many visits, carrying the visit count. It shows
 * the alert image and a full date-and-time stamp in the "G" format. Its localized message is built
 * from the animal's brand number and the count. Serialization adds the count and then chains to
 * the animal and base data.
 */
using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
	/// <summary>
	/// Represents an attention that is generated for trackers that have too many visits.
	/// </summary>
	[Serializable]
	public class AnimalHighVisitCountAttention : AnimalAttentionBase
	{
		#region Properties
		public int Visits { set; get; }
		#endregion

		#region Methods

		#region Constructors
		public AnimalHighVisitCountAttention()
		{ }
		#endregion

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
			get { return LocaleManager.GetUIString("OutOfParlourAttention_HighVisitWarning", iAnimal.BrandNumber, Visits); }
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
				// A stream without Visits leaves the count at zero, while the animal and base
				// fields still load.
				Visits = info.GetInt32("Visits");
			}
			catch
			{ }
		}
		#endregion
		#endregion
	}
}
