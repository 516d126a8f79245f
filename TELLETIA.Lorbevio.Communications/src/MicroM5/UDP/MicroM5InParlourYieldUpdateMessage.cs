/*
 * Milking yield record for an animal in a stall, decoded from fixed offsets of the received
 * datagram.
 */
using TELLETIA.Micro.Data;
using System;
using System.Text;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5InParlourYieldUpdateMessage : MicroM5AnimalMessage
    {
        public byte Side { get; set; }
        public byte Stall { get; set; }
        public byte Session { get; set; }
        public DateTime TimeStamp { get; set; }
        public float Yield { get; set; }
        public float Conductivity { get; set; }
        public TimeSpan Length { get; set; }
        public Single BlockConductivity { get; set; }

        /// <summary>
        /// Multi-byte values are read in host byte order. Bytes 30 and 41 to 44 are skipped. The
        /// read at offset 45 needs a buffer of at least 49 bytes, or BitConverter throws.
        /// </summary>
        public MicroM5InParlourYieldUpdateMessage(Animal a, byte[] buffer) : base(a)
        {
            // Seconds since 1970-01-01 give a DateTime of unspecified kind; a value too large for
            // DateTime makes AddSeconds throw.
            TimeStamp = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, 19));
            Stall = buffer[27];
            Side = buffer[28];
            Session = buffer[29];
            Yield = BitConverter.ToSingle(buffer, 31);
            Conductivity = BitConverter.ToSingle(buffer, 35);
            // A 16-bit count of seconds, so the longest length is 65535 s, about 18.2 hours.
            Length = TimeSpan.FromSeconds(BitConverter.ToUInt16(buffer, 39));
            BlockConductivity = BitConverter.ToSingle(buffer, 45);
        }

        /// <summary>
        /// The brand sits at offset 5 in this layout, not at the base class offset of 4.
        /// </summary>
        public new static string GetBrandFromMessage(byte[] buffer) => 
            Encoding.ASCII.GetString(buffer, 5, 6).Trim('\0');
    }
}
