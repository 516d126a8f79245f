/*
 * Models the Micro M5 parlour feeding settings and converts them to and from a byte array whose
 * length depends on Version. ReadStream checks the header and reads the base fields. From 0x0101
 * it adds the trickle feeding fields, and from 0x0102 the rotary feeder type plus four reserved
 * bytes, then it checks the footer. After those reserved bytes it reads four more when CanRead
 * allows, and it records this in HasV269CompassInfo. ToArray later uses that flag to choose the
 * longer layout.
 */
using System;
using System.Text;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    public class MicroM5ParlourFeedingSettings : MicroM5SettingsBase
    {
        /// <summary>
        /// Differs from the control settings header while the footer value is shared, so the header
        /// check is what separates the two blocks.
        /// </summary>
        private const ushort FEEDING_SETTINGS_HEADER = 35755;
        private const ushort FEEDING_SETTINGS_VERSION = 0x0100;
        private const ushort FEEDING_SETTINGS_FOOTER = 48330;
        
        public ushort Version { get; set; }

        public bool EnableFeeding { get; set; }
        public FEEDER_CONTROL_TYPE FeederControlType { get; set; }
        public byte FeedersToRun { get; set; }
        public byte GlobalCalibration { get; set; }
        public bool EnableFuseDetection { get; set; }
        public ushort FeedUnits { get; set; }
        public ushort PulseOnTime { get; set; }
        public ushort PulseOffTime { get; set; }
        public bool StoredFeeding { get; set; }
        public ushort RotaryFeederCalibration { get; set; }
        public byte RotaryFeederOffset { get; set; }
        public bool ProtectDoubleFeed { get; set; }
        public bool EnableTrickleFeeding { get; set; }
        public ushort TrickleFeedAmount { get; set; }
        public ushort TrickleFeedDelay { get; set; }
        public ROTARY_FEEDER_TYPE RotaryFeederType { get; set; }

        // Bool for v2.6.9 struct update check
        private bool HasV269CompassInfo = false;

        // Constructors
        public MicroM5ParlourFeedingSettings()
        {
            // sensible defaults
            Version = FEEDING_SETTINGS_VERSION;
            EnableFeeding = false;
            FeederControlType = FEEDER_CONTROL_TYPE.FEEDER_CONTROL_TYPE_MEMORY_FEEDER;
            FeedersToRun = 16;
            GlobalCalibration = 100;
            EnableFuseDetection = true;
            FeedUnits = 500;
            PulseOnTime = 10;
            PulseOffTime = 50;
            StoredFeeding = false;
            RotaryFeederCalibration = 1000;
            RotaryFeederOffset = 4;
            ProtectDoubleFeed = true;
            EnableTrickleFeeding = false;
            TrickleFeedAmount = 500;
            TrickleFeedDelay = 30;
            RotaryFeederType = ROTARY_FEEDER_TYPE.ROTARY_FEEDER_TYPE__MERIDIAN_BUS;
        }
        /// <summary>
        /// Does not apply the defaults above, so HasV269CompassInfo stays false and the
        /// later-version properties stay zero unless the input sets them.
        /// </summary>
        public MicroM5ParlourFeedingSettings(byte[] buffer, int offset, int length) : base(buffer, offset, length)
        {
        }
        public MicroM5ParlourFeedingSettings(string path) : base(path)
        {
        }

        // Methods
        protected override void ReadStream()
        {
            // Get and check header
            ushort header = ReadUInt16();
            if(header != FEEDING_SETTINGS_HEADER)
            {
                throw new ArgumentException("Header is incorrect");
            }

            // Read fields
            Version = ReadUInt16();
            // Flags read with ReadBoolean span two bytes here, at offsets 4, 10 and 18.
            // ProtectDoubleFeed below takes a single byte, at offset 23.
            EnableFeeding = ReadBoolean();
            FeederControlType = (FEEDER_CONTROL_TYPE)ReadUInt16();
            FeedersToRun = ReadUInt8();
            GlobalCalibration = ReadUInt8();
            EnableFuseDetection = ReadBoolean();
            FeedUnits = ReadUInt16();
            PulseOnTime = ReadUInt16();
            PulseOffTime = ReadUInt16();
            StoredFeeding = ReadBoolean();
            RotaryFeederCalibration = ReadUInt16();
            RotaryFeederOffset = ReadUInt8();
            ProtectDoubleFeed = ReadBooleanByte();
            // Example: a Version of 0x0101 reads the three trickle fields ending at offset 30 and
            // skips the inner block, so the footer is read at offset 30.
            if (Version >= 0x0101)
            {
                EnableTrickleFeeding = ReadBoolean();
                TrickleFeedAmount = ReadUInt16();
                TrickleFeedDelay = ReadUInt16();
                if(Version >= 0x0102)
                {
                    RotaryFeederType = (ROTARY_FEEDER_TYPE)ReadUInt16();
                    // Processing for v2.6.9 compass stall feed info
                    UInt32 tempReserved = ReadUInt32();
                    // The extra four bytes are taken only when CanRead reports room for them, so a
                    // 0x0102 block of either length is accepted. Their value is dropped, and only
                    // the flag is kept.
                    if (CanRead(sizeof(UInt32)))
                    {
                        UInt32 tempReserved2 = ReadUInt32();
                        HasV269CompassInfo = true;
                    }
                }
            }

            // Get and check footer
            ushort footer = ReadUInt16();
            if (footer != FEEDING_SETTINGS_FOOTER)
            {
                throw new ArgumentException("Footer is incorrect");
            }
        }


        public override byte[] ToArray()
        {
            // Sized for the largest layout, 42 bytes: 24 bytes of base fields, 6 added in V1.01, 6
            // in V1.02, 4 in V2.69, then the 2-byte footer. The array is cut down below when
            // Version is older.
            byte[] output = new byte[2 + 2 + 2 + 2 + 1 + 1 + 2 + 2 + 2 + 2 + 2 + 2 + 1 + 1  // same for V1.00 + V1.01 + V1.02 + V2.69
                + 2 + 2 + 2                                                             // added in V1.01
                + 2 + 4                                                                 // added in V1.02
                + 4                                                                     // added in V2.69
                + 2];                                                                   // for footer
            output.Initialize();

            // Write data

            Array.Copy(BitConverter.GetBytes(FEEDING_SETTINGS_HEADER), 0, output, 0, 2);
            Array.Copy(BitConverter.GetBytes(Version), 0, output, 2, 2);
            // BitConverter.GetBytes(bool) returns a single byte; the byte after it stays zero, so
            // each flag takes the two bytes ReadBoolean expects. The same applies to the other
            // bool values.
            Array.Copy(BitConverter.GetBytes(EnableFeeding), 0, output, 4, 1);
            Array.Copy(BitConverter.GetBytes((ushort)FeederControlType), 0, output, 6, 2);
            output[8] = FeedersToRun;
            output[9] = GlobalCalibration;
            Array.Copy(BitConverter.GetBytes(EnableFuseDetection), 0, output, 10, 1);
            Array.Copy(BitConverter.GetBytes(FeedUnits), 0, output, 12, 2);
            Array.Copy(BitConverter.GetBytes(PulseOnTime), 0, output, 14, 2);
            Array.Copy(BitConverter.GetBytes(PulseOffTime), 0, output, 16, 2);
            Array.Copy(BitConverter.GetBytes(StoredFeeding), 0, output, 18, 1);
            Array.Copy(BitConverter.GetBytes(RotaryFeederCalibration), 0, output, 20, 2);
            output[22] = RotaryFeederOffset;
            output[23] = (byte)(ProtectDoubleFeed ? 1 : 0);
            // newSize tracks the body length for the current Version: 24 below 0x0101, 30 below
            // 0x0102, and 36 from 0x0102. It becomes 40 when HasV269CompassInfo was set by an
            // earlier ReadStream.
            int newSize = 24;
            if (Version >= 0x0101)
            {
                newSize = 30;
                // Written as one byte at 24 with 25 left zero, matching the two bytes ReadBoolean
                // consumes.
                output[24] = (byte)(EnableTrickleFeeding ? 1 : 0);
                Array.Copy(BitConverter.GetBytes(TrickleFeedAmount), 0, output, 26, 2);
                Array.Copy(BitConverter.GetBytes(TrickleFeedDelay), 0, output, 28, 2);
                if (Version >= 0x0102)
                {
                    newSize = 36;
                    // Offsets 32 to 39 are never written and stay zero.
                    Array.Copy(BitConverter.GetBytes((ushort)RotaryFeederType), 0, output, 30, 2);
                    // Just zero if we don't have real data
                    if(HasV269CompassInfo)
                    {
                        newSize = 40;
                    }
                }
            }

            // Make sure we have the right number of bytes
            if(output.Length != newSize + 2)
            {
                // Keeps the first newSize + 2 bytes. For Version 0x0101 that is 32 of the 42, and
                // the footer then overwrites the zeros at 30 and 31.
                byte[] newOutput = new byte[newSize + 2];
                Array.Copy(output, 0, newOutput, 0, newOutput.Length);
                output = newOutput;
            }

            // The footer sits right after the body, at offset 24, 30, 36 or 40.
            Array.Copy(BitConverter.GetBytes(FEEDING_SETTINGS_FOOTER), 0, output, newSize, 2);

            return output;
        }
    }
}
