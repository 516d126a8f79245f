/*
 * Reads and writes the fixed-width fields of the settings file on a FileStream, and declares the
 * Save that each settings class implements. Every reader throws ArgumentException when the stream
 * ends before its field is complete, so a truncated file fails at its first short field.
 */
using System.IO;
using System;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public abstract class AutoWashSettingsBase
    {
        protected static bool ReadBoolean(FileStream fs)
        {
            var data = new byte[2];

            if (fs.Read(data, 0, 2) != 2)
            {
                throw new ArgumentException("Error: Could not correctly read the file");
            }

            // Only the value 1 reads as true. On a little-endian machine, bytes 01 00 give true,
            // while 02 00 or 00 01 give false.
            UInt16 number = BitConverter.ToUInt16(data, 0);
            return number == 1;
        }
        protected static void WriteBoolean(FileStream fs, bool value)
        {
            var data = new byte[2];
            data[0] = value ? (byte)1 : (byte)0;
            data[1] = 0;
            fs.Write(data, 0, 2);
        }
        protected static bool ReadBooleanByte(FileStream fs)
        {
            var data = new byte[1];

            if (fs.Read(data, 0, 1) != 1)
            {
                throw new ArgumentException("Error: Could not correctly read the file");
            }

            // As with ReadBoolean, any byte other than 1 reads as false.
            return data[0] == (byte)1;
        }
        protected static void WriteBooleanByte(FileStream fs, bool value)
        {
            fs.WriteByte(value ? (byte)1 : (byte)0);
        }

        protected static UInt16 ReadUInt16(FileStream fs)
        {
            var data = new byte[2];

            if (fs.Read(data, 0, 2) != 2)
            {
                throw new ArgumentException("Error: Could not correctly read the file");
            }

            return BitConverter.ToUInt16(data, 0);
        }
        protected static void WriteUInt16(FileStream fs, UInt16 value)
        {
            // BitConverter uses the machine's byte order, as ReadUInt16 does, so a file reads back
            // correctly only on a machine with the same byte order.
            byte[] data = BitConverter.GetBytes(value);
            fs.Write(data, 0, 2);
        }

        protected static byte ReadUInt8(FileStream fs)
        {
            var data = new byte[1];

            if (fs.Read(data, 0, 1) != 1)
            {
                throw new ArgumentException("Error: Could not correctly read the file");
            }

            return data[0];
        }
        protected static void WriteUInt8(FileStream fs, byte value)
        {
            fs.WriteByte(value);
        }

        public abstract void Save(string path);
    }
}
