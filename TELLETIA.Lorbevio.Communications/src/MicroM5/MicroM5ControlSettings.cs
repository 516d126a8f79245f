/*
 * Holds the Micro M5 control settings as properties and converts them to and from an 18-byte
 * block. The parameterless constructor fills defaults, and the other two hand a buffer or a path
 * to the base class. ReadStream reads the fields in a fixed order and throws ArgumentException
 * when the header or footer value does not match. ToArray writes the same fields at fixed offsets,
 * so a change of order or width in one method must be mirrored in the other.
 */
using System;
using System.Text;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    public class MicroM5ControlSettings : MicroM5SettingsBase
    {
        /// <summary>
        /// Same value as the out-of-parlour settings header, so the header check alone does not
        /// separate those two blocks.
        /// </summary>
        private const ushort SETTINGS_HEADER = 35757;
        private const ushort SETTINGS_VERSION = 0x0101;
        private const ushort SETTINGS_CRC = 0x0000;
        private const ushort SETTINGS_FOOTER = 48330;

        // Fields
        public ushort Version { get; set; }
        public bool EnableKeyBuzzer { get; set; }
        public bool EnableAttentionBuzzer { get; set; }
        public byte BrandWidth { get; set; }
        public bool EnableSerialBusConverter { get; set; }
        public MICRO_ANIMAL_DATA_TOTALS AnimalDisplayTotal { get; set; }
        public bool EnableDHCPServer { get; set; }       
        public MICRO_ANIMAL_TYPES AnimalType { get; set; }

        // Constructors
        public MicroM5ControlSettings()
        {
            // sensible defaults
            Version = SETTINGS_VERSION;
            EnableKeyBuzzer = true;
            EnableAttentionBuzzer = true;
            BrandWidth = 6;
            EnableSerialBusConverter = false;
            AnimalDisplayTotal = MICRO_ANIMAL_DATA_TOTALS.MICRO_ANIMAL_DATA_TOTAL__DAILY_FEED;
            EnableDHCPServer = false;
            AnimalType = MICRO_ANIMAL_TYPES.MICRO_ANIMAL_TYPE__COWS;
        }
        /// <summary>
        /// Skips the defaults of the parameterless constructor, so a field not filled from the
        /// input keeps its type default, such as BrandWidth 0 instead of 6.
        /// </summary>
        public MicroM5ControlSettings(byte[] buffer, int offset, int length) : base(buffer, offset, length)
        {
        }
        public MicroM5ControlSettings(string path) : base(path)
        {
        }

        // Methods
        protected override void ReadStream()
        {
            // Get and check header
            ushort header = ReadUInt16();
            if (header != SETTINGS_HEADER)
            {
                throw new ArgumentException("Header is incorrect");
            }

            // Read fields
            Version = ReadUInt16();
            // These three flags and BrandWidth take one byte each at offsets 4 to 7, matching the
            // single bytes ToArray writes there.
            EnableKeyBuzzer = ReadBooleanByte();
            EnableAttentionBuzzer = ReadBooleanByte();
            BrandWidth = ReadUInt8();
            EnableSerialBusConverter = ReadBooleanByte();
            // The cast does not check that the value is a defined enum member.
            AnimalDisplayTotal = (MICRO_ANIMAL_DATA_TOTALS)ReadUInt16();
            // Unlike the flags above, this flag is read with ReadBoolean and spans offsets 10 and
            // 11.
            EnableDHCPServer = ReadBoolean();           
            AnimalType = (MICRO_ANIMAL_TYPES)ReadUInt16();

            // Control CRC
            ushort crc = ReadUInt16();

            // Get and check footer
            ushort footer = ReadUInt16();
            if (footer != SETTINGS_FOOTER)
            {
                throw new ArgumentException("Footer is incorrect");
            }
        }

        public override byte[] ToArray()
        {
            byte[] output = new byte[2 + 2 + 2 + 2 + 2 + 2 + 2 + 2    // same for V1.00 + V1.01
                + 2];                                                 // for CRC
            output.Initialize();

            Array.Copy(BitConverter.GetBytes(SETTINGS_HEADER), 0, output, 0, 2);
            Array.Copy(BitConverter.GetBytes(Version), 0, output, 2, 2);

            output[4] = (byte)(EnableKeyBuzzer ? 1 : 0);
            output[5] = (byte)(EnableAttentionBuzzer ? 1 : 0);
            output[6] = BrandWidth;
            output[7] = (byte)(EnableSerialBusConverter ? 1 : 0);
            Array.Copy(BitConverter.GetBytes((ushort)AnimalDisplayTotal), 0, output, 8, 2);           
            // BitConverter.GetBytes(bool) returns a single byte; offset 11 stays zero, so the flag
            // takes the two bytes ReadBoolean expects.
            Array.Copy(BitConverter.GetBytes(EnableDHCPServer), 0, output, 10, 1);           
            Array.Copy(BitConverter.GetBytes((ushort)AnimalType), 0, output, 12, 2);

            // Offsets 14 and 15, the CRC slot, are never written and stay zero from the new array.
            Array.Copy(BitConverter.GetBytes(SETTINGS_FOOTER), 0, output, 16, 2);
            return output;
        }

    }
}
