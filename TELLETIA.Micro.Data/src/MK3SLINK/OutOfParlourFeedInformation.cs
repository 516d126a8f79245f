/*
 * Round-trips two feed lines, A and B, each with fed, uneaten and total amounts, plus a visit
 * count, through .NET ISerializable. The constructor and GetObjectData must use the same fixed
 * keys.
 */
using System;

namespace TELLETIA.Micro.Data.MK3SLINK {

	[Serializable]
	public sealed class OutOfParlourFeedInformation : System.Runtime.Serialization.ISerializable {

		public float FeedA {
			get;
			set;
		}

		public float FeedB {
			get;
			set;
		}

		public float UneatenFeedA {
			get;
			set;
		}

		public float UneatenFeedB {
			get;
			set;
		}

		public float TotalFeedA {
			get;
			set;
		}

		public float TotalFeedB {
			get;
			set;
		}
		
		public int Visits {
			get;
			set;
		}

		private OutOfParlourFeedInformation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext c)
		{
			FeedA = info.GetSingle("FeedA");
			UneatenFeedA = info.GetSingle("UneatenA");
			TotalFeedA = info.GetSingle("TotalA");
			FeedB = info.GetSingle("FeedB");
			UneatenFeedB = info.GetSingle("UneatenB");
			TotalFeedB = info.GetSingle("TotalB");
			// GetInt32 and GetSingle throw if their key is absent, so data lacking any of these
			// seven keys cannot be loaded.
			Visits = info.GetInt32("Visits");
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("FeedA", FeedA);
			info.AddValue("UneatenA", UneatenFeedA);
			info.AddValue("TotalA", TotalFeedA);
			info.AddValue("FeedB", FeedB);
			info.AddValue("UneatenB", UneatenFeedB);
			info.AddValue("TotalB", TotalFeedB);
			info.AddValue("Visits", Visits);

			// These six keys are always written as zero and are never read back by the
			// constructor, so no value for them is carried by this class.
			info.AddValue("OldFeedA", 0.0f);
			info.AddValue("OldFeedB", 0.0f);
			info.AddValue("Average", 0.0f);
			info.AddValue("Adjust", 0.0f);
			info.AddValue("VisitLength", 0);
			info.AddValue("Days", 0);


		}
	}
}
