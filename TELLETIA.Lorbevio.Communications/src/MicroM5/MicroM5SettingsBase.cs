/*
 * Base for MicroM5 settings blocks that are parsed from and saved to a fixed binary layout. A
 * subclass implements ReadStream, which the buffer and path constructors call while the shared
 * stream is open. It also builds the full byte image in ToArray, which ToFile writes out. The Read
 * and Write helpers move fixed-size values in the machine's byte order through BitConverter, and
 * each Read throws ArgumentException on a short read.
 */
using System;
using System.IO;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    public abstract class MicroM5SettingsBase
    {
        /// <summary>
        /// Open only while a constructor runs ReadStream or while ToFile writes; the using blocks
        /// dispose it afterwards, and the parameterless constructor leaves it null.
        /// </summary>
        protected Stream stream;

        protected abstract void ReadStream();

        /// <summary>
        /// For settings built in code rather than parsed; nothing is read.
        /// </summary>
        public MicroM5SettingsBase()
        {
        }

        /// <summary>
        /// Wraps length bytes from offset in a read-only memory stream. ReadStream runs from here,
        /// before the subclass constructor body.
        /// </summary>
        public MicroM5SettingsBase(byte[] buffer, int offset, int length)
        {
            using (stream = new MemoryStream(buffer, offset, length, false))
            {
                ReadStream();
            }
        }

        public MicroM5SettingsBase(string path)
        {
            // FileMode.Open throws if the file does not exist.
            using (stream = new FileStream(path, FileMode.Open))
            {
                ReadStream();
            }
        }

        protected bool CanRead(int length)
        {
            // True when length more bytes remain: Position 388 and Length 390 allow a 2-byte read
            // but not a 4-byte one.
            return (stream.Position + length <= stream.Length);
        }

        protected Boolean ReadBoolean()
        {
            Byte[] bytes = new Byte[2];
            if (stream.Read(bytes, 0, 2) != 2)
            {
                throw new ArgumentException("Error: Could not correctly read the stream");
            }

            UInt16 value = BitConverter.ToUInt16(bytes, 0);
            // Booleans take two bytes read as a UInt16; only the value 1 is true, so 2 reads as
            // false.
            return (value == 1);
        }

        protected void WriteBoolean(Boolean value)
        {
            Byte[] bytes = new Byte[2];
            // Writes 1 or 0 in the first byte and 0 in the second, which ReadBoolean reads back as
            // 1 or 0 on a little-endian machine.
            bytes[0] = value ? (byte)1 : (byte)0;
            bytes[1] = 0;
            stream.Write(bytes, 0, 2);

        }

        protected Boolean ReadBooleanByte()
        {
            Byte[] bytes = new Byte[1];
            if (stream.Read(bytes, 0, 1) != 1)
            {
                throw new ArgumentException("Error: Could not correctly read the stream");
            }

            Byte value = bytes[0];
            // One-byte form: only 1 is true.
            return (value == 1);
        }

        protected void WriteBooleanByte(Boolean value)
        {
            stream.WriteByte((value ? (byte)1 : (byte)0));
        }

        protected UInt64 ReadUInt64()
        {
            Byte[] bytes = new Byte[8];
            // A short read, such as one past the end of the buffer, throws rather than returning a
            // partial value.
            if (stream.Read(bytes, 0, 8) != 8)
            {
                throw new ArgumentException("Error: Could not correctly read the stream");
            }
            return BitConverter.ToUInt64(bytes, 0);
        }

        protected void WriteUInt64(UInt64 value)
        {
            // Written in the same machine byte order that ReadUInt64 decodes.
            Byte[] Bytes = BitConverter.GetBytes(value);
            stream.Write(Bytes, 0, 8);
        }

        protected UInt32 ReadUInt32()
        {
            Byte[] bytes = new Byte[4];
            if (stream.Read(bytes, 0, 4) != 4)
            {
                throw new ArgumentException("Error: Could not correctly read the stream");
            }
            return BitConverter.ToUInt32(bytes, 0);
        }

        protected void WriteUInt32(UInt32 value)
        {
            Byte[] Bytes = BitConverter.GetBytes(value);
            stream.Write(Bytes, 0, 4);
        }

        protected UInt16 ReadUInt16()
        {
            Byte[] bytes = new Byte[2];
            if (stream.Read(bytes, 0, 2) != 2)
            {
                throw new ArgumentException("Error: Could not correctly read the stream");
            }

            return BitConverter.ToUInt16(bytes, 0);
        }

        protected void WriteUInt16(UInt16 value)
        {
            Byte[] Bytes = BitConverter.GetBytes(value);
            stream.Write(Bytes, 0, 2);
        }

        protected Byte ReadUInt8()
        {
            Byte[] bytes = new Byte[1];
            if (stream.Read(bytes, 0, 1) != 1)
            {
                throw new ArgumentException("Error: Could not correctly read the stream");
            }

            return bytes[0];
        }

        protected void WriteUInt8(Byte value)
        {
            stream.WriteByte(value);
        }

        public abstract Byte[] ToArray();

        public virtual void ToFile(string path)
        {
            // Replaces the shared stream with a new file, truncating any existing one, and writes
            // the whole ToArray result in one call.
            using (stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                Byte[] file = ToArray();
                stream.Write(file, 0, file.Length);
            }
        }
    }
}
