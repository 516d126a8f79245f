/*
 * Round-trips three feed figures through .NET ISerializable under fixed keys;
 * PreviousInParlourFeed is stored under the key OldFeed, and the total is scaled so the stored
 * value is twice the property.
 */
using System;

namespace TELLETIA.Micro.Data.MK3SLINK {

	[Serializable]
	public sealed class InParlourFeedInformation : System.Runtime.Serialization.ISerializable
	{

		public float InParlourFeed {
			get;
			set;
		}

		public float TotalInParlourFeed {
			get;
			set;
		}

		public float PreviousInParlourFeed {
			get;
			set;
		}

		private InParlourFeedInformation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext c)
		{
			InParlourFeed = info.GetSingle("InParlourFeed");
			// The total is halved on read and doubled again in GetObjectData, so the pair cancels
			// out; for example, a stored 8 reads back as 4 and is written out as 8.
			TotalInParlourFeed = info.GetSingle("TotalInParlourFeed") * 0.5f;
			PreviousInParlourFeed = info.GetSingle("OldFeed");
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("InParlourFeed", InParlourFeed);
			info.AddValue("TotalInParlourFeed", TotalInParlourFeed / 0.5f);
			info.AddValue("OldFeed", PreviousInParlourFeed);
		}
	}
}
