/*
 * Reads and writes a 4-byte feeding calibration record: a stall byte, a side byte, then one 16-bit
 * word that packs the feeder output type into its top two bits and the calibration into the low
 * fourteen. ReadStream splits the word with the two masks and ToArray joins them again. ToFile
 * throws NotSupportedException, so the record is only built from bytes, a path or defaults and
 * turned back into bytes.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    public class MicroM5ParlourFeedingCalibration : MicroM5SettingsBase
    {
        /// <summary>
        /// The two masks split the word with no overlap, so the calibration ranges from 0 to 16383
        /// and the type keeps only bits 14 and 15.
        /// </summary>
        private const UInt16 FEEDING_CALIBRATION_TYPE_MASK = 0xC000; // ((1<<15)|(1<<14));
        private const UInt16 FEEDING_CALIBRATION_CALIBRATION_MASK = 0x3FFF; // ~FEEDING_CALIBRATION_TYPE_MASK;

        public byte Stall { get; set; }
        public byte Side { get; set; }
        public FEEDER_OUTPUT_TYPE FeederType { get; set; }
        public UInt16 Calibration { get; set; }

        public MicroM5ParlourFeedingCalibration()
        {
            FeederType = FEEDER_OUTPUT_TYPE.FEEDER_OUTPUT_TYPE_TIMED;
            Calibration = 500;
        }

        public MicroM5ParlourFeedingCalibration(byte[] buffer, int offset, int length)
            : base(buffer, offset, length) { }

        public MicroM5ParlourFeedingCalibration(string path)
            : base(path) { }

        protected override void ReadStream()
        {
            Stall = ReadUInt8();
            Side = ReadUInt8();
            UInt16 rawCalibration = ReadUInt16();
            // The type bits are cast unshifted, so only enum values lying within 0xC000 survive a
            // round trip; for example, a word of 0x41F4 gives type bits 0x4000 and calibration
            // 0x01F4, which is 500.
            FeederType = (FEEDER_OUTPUT_TYPE)(rawCalibration & FEEDING_CALIBRATION_TYPE_MASK);
            Calibration = (UInt16)(rawCalibration & FEEDING_CALIBRATION_CALIBRATION_MASK);
        }

        public override byte[] ToArray()
        {
            // On write, masking drops calibration bits above bit 13, so a Calibration of 0x4001
            // goes out as 0x0001 joined with the type bits from FeederType.
            byte[] bytes = new byte[0x04];
            bytes.Initialize();

            // 0x0000 - Stall
            bytes[0x0000] = Stall;
            // 0x0001 - Side
            bytes[0x0001] = Side;
            // 0x0002 - Rationing Feeder
            Array.Copy(BitConverter.GetBytes((UInt16)((UInt16)((UInt16)FeederType & FEEDING_CALIBRATION_TYPE_MASK) | (UInt16)(Calibration & FEEDING_CALIBRATION_CALIBRATION_MASK))), 0, bytes, 0x0002, 2);

            return bytes;
        }

        public override void ToFile(string path)
        {
            throw new NotSupportedException();
        }
    }
}
