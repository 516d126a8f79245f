using System;
using System.Runtime.Serialization;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroMarque3s
{
	/// <summary>
	/// Represents an attention that is generated for a tracker not going to a stall for a specified time period.
	/// </summary>
	[Serializable]
	public class AnimalNoVisitsAttention : AnimalAttentionBase
	{
		#region Constructors
		/// <summary>
		/// Holds no data of its own beyond the animal and timestamp, so no custom serialization is
		/// needed.
		/// </summary>
		public AnimalNoVisitsAttention()
		{ }
		private AnimalNoVisitsAttention(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
		#endregion

		#region Overridden attention members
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
			// Needs the animal to be set.
			get { return LocaleManager.GetUIString("OutOfParlourAttention_NoVisitsByCow", iAnimal.BrandNumber); }
		}
		#endregion
	}
}
