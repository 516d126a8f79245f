using System;

namespace TELLETIA.Micro.Data.MK3SLINK {

	[Serializable]
	public sealed class MilkingInformation : System.Runtime.Serialization.ISerializable {

		public float TotalMilkYield {
			get;
			set;
		}

		public int LactationNumber {
			get;
			set;
		}

		public float MilkRecording0 {
			get;
			set;
		}

		public float MilkRecording1 {
			get;
			set;
		}

		public float MilkRecording2 {
			get;
			set;
		}

		public float MilkRecording3 {
			get;
			set;
		}

		/// <summary>
		/// Any missing key sets every field to zero, including fields that were read successfully.
		/// </summary>
		private MilkingInformation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext c)
		{
			try
			{
				TotalMilkYield = info.GetSingle("TotalMilkYield");
				LactationNumber = info.GetInt32("Lactation");
				MilkRecording0 = info.GetSingle("MYR0");
				MilkRecording1 = info.GetSingle("MYR1");
				MilkRecording2 = info.GetSingle("MYR2");
				MilkRecording3 = info.GetSingle("MYR3");
			}
			catch
			{
				TotalMilkYield = 0;
				LactationNumber = 0;
				MilkRecording0 = 0;
				MilkRecording1 = 0;
				MilkRecording2 = 0;
				MilkRecording3 = 0;

				//This is for backwards compatibility. 
				//Some DB's collected don't have the data available. It's not then required by
				//the caller, so we can silently ignore the parsing error here
			}
		}

		/// <summary>
		/// This record is read only. Serialising it always throws.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			throw new NotSupportedException();
		}
	}
}
