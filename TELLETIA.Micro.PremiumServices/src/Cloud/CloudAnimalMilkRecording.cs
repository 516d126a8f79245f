/*
 * A plain data record for one milking. It is tied to an animal through AnimalUniqueID and carries
 * the milking's stall, time, yield, conductivity, duration, feed and a Version timestamp, with no
 * behaviour of its own.
 */
using System;

namespace TELLETIA.Micro.PremiumServices.Cloud
{
    public class CloudAnimalMilkRecording
    {
        public int AnimalMilkRecordingPID { get; set; }
        public string AnimalUniqueID { get; set; }
        public string Stall { get; set; }
        public string StallSide { get; set; }
        public DateTime TimeStamp { get; set; }
        public float Yield { get; set; }
        public float Conductivity { get; set; }
        public TimeSpan Length { get; set; }
        public float Feed { get; set; }
        public DateTime Version { get; set; }

    }
}
