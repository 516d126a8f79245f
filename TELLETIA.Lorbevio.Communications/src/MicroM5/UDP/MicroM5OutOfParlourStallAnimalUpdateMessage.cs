/*
 * Out-of-parlour stall update for a known animal, adding daily visit statistics and two feed
 * records read from fixed offsets.
 */
using TELLETIA.Micro.Data;
using System;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5OutOfParlourStallAnimalUpdateMessage : MicroM5OutOfParlourStallUpdateMessage
    {
        public DateTime Date { get; set; }
        public byte Visits { get; set; }
        public TimeSpan Length { get; set; }
        public MicroM5OutOfParlourStallAnimalFeed[] Feeds { get; set; }

        /// <summary>
        /// The stall is byte 1, the date is a 64-bit seconds count at 10, and visits are at byte
        /// 18. Byte 19 is skipped, the visit length is a 32-bit count of seconds at 20, and the
        /// feed pairs are read from 24 and 32. The buffer must hold at least 40 bytes.
        /// </summary>
        public MicroM5OutOfParlourStallAnimalUpdateMessage(Animal a, byte[] buffer) : base(a)
        {
            Stall = buffer[1];
            DateTime zeroTime = new DateTime(1970, 1, 1);
            Date = zeroTime.AddSeconds(BitConverter.ToUInt64(buffer, 10));
            Visits = buffer[18];
            Length = TimeSpan.FromSeconds(BitConverter.ToUInt32(buffer, 20));
            Feeds = new[]
            {
                new MicroM5OutOfParlourStallAnimalFeed{ Daily = BitConverter.ToSingle(buffer, 24), Uneaten = BitConverter.ToSingle(buffer, 28) },
                new MicroM5OutOfParlourStallAnimalFeed { Daily = BitConverter.ToSingle(buffer, 32), Uneaten = BitConverter.ToSingle(buffer, 36) }
            };
        }
    }
}
