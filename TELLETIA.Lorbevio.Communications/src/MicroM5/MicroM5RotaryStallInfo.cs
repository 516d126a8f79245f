/*
 * Reads and writes rotary stall records that pair a 16-bit stall number with an electronic ID held
 * on the wire as an 8-byte value, converted through MicroM5Provider. One record is 10 bytes with
 * no frame of its own. LoadCollection and SaveCollection handle a file made of a 16-byte block
 * (header word, version word, ten padding bytes, footer word) followed by records back to back.
 * Loading shares one FileStream among many instances through the private stream constructor, and
 * each instance reads the next 10 bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    public class MicroM5RotaryStallInfo : MicroM5SettingsBase
    {
        private const UInt16 ROTARY_STALL_ID_HEADER = 0x1FF;
        private const UInt16 ROTARY_STALL_ID_VERSION = 0x100;
        private const UInt16 ROTARY_STALL_ID_FOOTER = 0xD0A;

        public UInt16 Stall { get; set; }
        public String ElectronicID { get; set; }

        public MicroM5RotaryStallInfo()
        {
            Stall = 1;
            ElectronicID = "0000000000000000";
        }

        public MicroM5RotaryStallInfo(byte[] buffer, int offset, int length)
            : base(buffer, offset, length) { }

        public MicroM5RotaryStallInfo(string path)
            : base(path) { }

        /// <summary>
        /// Points an instance at a stream that is already open, so the inherited read methods
        /// continue from its current position; the caller keeps the stream and disposes it.
        /// </summary>
        private MicroM5RotaryStallInfo(Stream stream)
        {
            this.stream = stream;
        }

        protected override void ReadStream()
        {
            Stall = ReadUInt16();
            ElectronicID = MicroM5Provider.UncompressEID(ReadUInt64());
        }

        public override byte[] ToArray()
        {
            // Stall at 0 to 1 and the ID value at 2 to 9, which is the 10-byte step that
            // LoadCollection reads by.
            var bytes = new byte[10];
            bytes.Initialize();

            // 0x0000 - Stall
            Array.Copy(BitConverter.GetBytes(Stall), 0, bytes, 0x0000, 2);
            // 0x0002 - Electronic ID
            Array.Copy(BitConverter.GetBytes(MicroM5Provider.CompressEID(ElectronicID)), 0, bytes, 0x0002, 8);

            return bytes;
        }

        public static List<MicroM5RotaryStallInfo> LoadCollection(String path)
        {
            var collection = new List<MicroM5RotaryStallInfo>();

            using (var stream = new FileStream(path, FileMode.Open))
            {
                // Used only to parse the 16-byte block, reading from the same stream the records
                // follow in.
                var temp = new MicroM5RotaryStallInfo(stream);
                // 0x0000 - SampleRecordHeader
                if (temp.ReadUInt16() != ROTARY_STALL_ID_HEADER)
                {
                    throw new ArgumentException("Header is incorrect");
                }

                // 0x0002 - SampleRecordVersion
                temp.ReadUInt16();

                // 0x0004 - Pad[10 (0xA)]
                stream.Seek(10, SeekOrigin.Current);

                // 0x000E - SampleRecordFooter
                if (temp.ReadUInt16() != ROTARY_STALL_ID_FOOTER)
                {
                    throw new ArgumentException("Header is incorrect");
                }

                // Records are read until fewer than 10 bytes remain; 16 + 25 bytes, for example,
                // holds two records and the last 5 bytes are ignored. A file with only the 16-byte
                // block yields an empty list.
                while (stream.Length - stream.Position >= 10)
                {
                    var item = new MicroM5RotaryStallInfo(stream);
                    // ReadStream is called directly because the stream constructor does not read;
                    // each call moves the shared stream on by the 2 + 8 bytes it reads.
                    item.ReadStream();
                    collection.Add(item);
                }
            }
            return collection;
        }

        public static void SaveCollection(String path, List<MicroM5RotaryStallInfo> collection)
        {
            // FileMode.Create replaces any existing file, so the file holds only the block and the
            // given list.
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                // Bytes 4 to 13 stay zero as the padding that LoadCollection seeks over;
                // LoadCollection reads the version word but does not check it.
                var bytes = new byte[16];
                bytes.Initialize();

                // 0x0000 - SampleRecordHeader
                Array.Copy(BitConverter.GetBytes(ROTARY_STALL_ID_HEADER), 0, bytes, 0x0000, 2);
                // 0x0002 - SampleRecordVersion
                Array.Copy(BitConverter.GetBytes(ROTARY_STALL_ID_VERSION), 0, bytes, 0x0002, 2);
                // 0x000E - SampleRecordFooter
                Array.Copy(BitConverter.GetBytes(ROTARY_STALL_ID_FOOTER), 0, bytes, 0x000E, 2);

                stream.Write(bytes, 0, bytes.Length);

                // Records follow the block in list order, with no separator or trailer.
                for (int i = 0; i < collection.Count; i++)
                {
                    var temp = collection[i].ToArray();

                    stream.Write(temp, 0, temp.Length);
                }
            }
        }
    }
}
