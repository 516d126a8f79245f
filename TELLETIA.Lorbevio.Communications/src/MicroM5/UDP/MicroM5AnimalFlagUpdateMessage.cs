/*
 * Message for a change to a known animal's 64-bit flag word, read from the datagram.
 */
using TELLETIA.Micro.Data;
using System;
using System.Text;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5AnimalFlagUpdateMessage : MicroM5AnimalMessage
    {
        public UInt64 Flags { get; set; }

        public MicroM5AnimalFlagUpdateMessage(Animal a, byte[] message) : base(a)
        {
            // The 64-bit flags start at byte 11, right after the six brand bytes at 5 to 10.
            Flags = BitConverter.ToUInt64(message, 11);
        }

        /// <summary>
        /// Hides the base version: this layout puts the brand at offset 5 instead of 4.
        /// </summary>
        public new static string GetBrandFromMessage(byte[] buffer) => 
            Encoding.ASCII.GetString(buffer, 5, 6).Trim('\0');
    }
}
