/*
 * Round-trips seven yes/no flags and two counts through .NET ISerializable; every key the
 * constructor reads is written by GetObjectData, so a saved object restores all nine values.
 */
using System;

namespace TELLETIA.Micro.Data.MK3SLINK {

	[Serializable]
	public sealed class WarningFlagInformation : System.Runtime.Serialization.ISerializable
	{
		public bool Ai
		{
			get;
			set;
		}

		public bool Vet
		{
			get;
			set;
		}

		public bool Mas
		{
			get;
			set;
		}

		public bool Dry
		{
			get;
			set;
		}

		public bool Test
		{
			get;
			set;
		}

		public bool Bull
		{
			get;
			set;
		}

		public bool Slow
		{
			get;
			set;
		}

		/// <summary>
		/// Private, so outside callers cannot reach it, yet it is still written and read under
		/// DueAi, so its value survives a save and load.
		/// </summary>
		private int DueAi
		{
			get;
			set;
		}

		public int MasDays
		{
			get;
			set;
		}

		/// <summary>
		/// Each Get call throws if its key is absent, so data saved without any one of these nine
		/// keys cannot be loaded.
		/// </summary>
		private WarningFlagInformation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext c)
		{
			Ai = info.GetBoolean("Ai");
			Vet = info.GetBoolean("Vet");
			Mas = info.GetBoolean("Mas");
			Dry = info.GetBoolean("Dry");
			Test = info.GetBoolean("Test");
			Bull = info.GetBoolean("Bull");
			Slow = info.GetBoolean("Slow");
			DueAi = info.GetInt32("DueAi");
			MasDays = info.GetInt32("MasDays");
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("Ai", Ai);
			info.AddValue("Vet", Vet);
			info.AddValue("Mas", Mas);
			info.AddValue("Dry", Dry);
			info.AddValue("Test", Test);
			info.AddValue("Bull", Bull);
			info.AddValue("Slow", Slow);
			info.AddValue("DueAi", DueAi);
			info.AddValue("MasDays", MasDays);
		}
	}
}
