/*
 * Converts the parlour settings record between its properties and a versioned binary layout framed
 * by a header word, a version word and a footer word. ReadStream checks the header, reads the
 * version and then only the fields that version carries, with each threshold nested inside the one
 * before it, and last checks the footer at wherever those fields ended. ToArray follows the same
 * nesting: it fills a scratch buffer, tracks the footer offset as each threshold adds fields,
 * trims the buffer and writes the footer there. The Version property is the state that picks the
 * layout in both directions, so reading and then writing with the same Version gives the same set
 * of fields.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    public class MicroM5ParlourSettings : MicroM5SettingsBase
    {
        /// <summary>
        /// Magic words that ReadStream checks at the first two bytes and just after the last
        /// versioned field; a mismatch at either end throws ArgumentException.
        /// </summary>
        private const UInt16 PARLOUR_SETTINGS_HEADER = 0x8BAD;
        /// <summary>
        /// Layout version given to objects made with the parameterless constructor; it selects the
        /// 68-byte layout, which has a single stall byte and ends with the milk pump count at 0x41.
        /// </summary>
        private const UInt16 PARLOUR_SETTINGS_VERSION = 264;
        private const UInt16 PARLOUR_SETTINGS_FOOTER = 0xBCCB;

        /// <summary>
        /// Masks over a 64-bit animal flag word, covering bits 0 to 29, with one bit each except
        /// MASTITIS and DAMAGED_TEAT, which are the unions of their four quarter bits, so a test
        /// against either matches any quarter. The defaults of MPCDumpMilkFlags and
        /// MicroAttentionFlags are ORs of these masks.
        /// </summary>
        public const UInt64 ANIMAL_FLAGS__MILKED = 0x01; // 2^0
        public const UInt64 ANIMAL_FLAGS__FED = 0x02; // 2^1
        public const UInt64 ANIMAL_FLAGS__HOLD_MILK = 0x04; // 2^2
        public const UInt64 ANIMAL_FLAGS__IN_HEAT = 0x08; // 2^3
        public const UInt64 ANIMAL_FLAGS__MASTITIS_FRONT_LEFT = 0x10; // 2^4
        public const UInt64 ANIMAL_FLAGS__MASTITIS_FRONT_RIGHT = 0x20; // 2^5
        public const UInt64 ANIMAL_FLAGS__MASTITIS_BACK_LEFT = 0x40; // 2^6
        public const UInt64 ANIMAL_FLAGS__MASTITIS_BACK_RIGHT = 0x80; // 2^7
        public const UInt64 ANIMAL_FLAGS__MASTITIS = 0xF0; // 2^4..7
        public const UInt64 ANIMAL_FLAGS__TEST = 0x100; // 2^8
        public const UInt64 ANIMAL_FLAGS__SLOW = 0x200; // 2^9
        public const UInt64 ANIMAL_FLAGS__QUICK_SORT = 0x400; // 2^10
        public const UInt64 ANIMAL_FLAGS__LOW_YIELD = 0x800; // 2^11
        public const UInt64 ANIMAL_FLAGS__PREVIOUS_LOW_YIELD = 0x1000; // 2^12
        public const UInt64 ANIMAL_FLAGS__MANUAL_MILKER = 0x2000; // 2^13
        public const UInt64 ANIMAL_FLAGS__HIGH_CONDUCTIVITY = 0x4000; // 2^14
        public const UInt64 ANIMAL_FLAGS__PREVIOUS_HIGH_CONDUCTIVITY = 0x8000; // 2^15
        public const UInt64 ANIMAL_FLAGS__DAMAGED_TEAT_FRONT_LEFT = 0x10000; // 2^16
        public const UInt64 ANIMAL_FLAGS__DAMAGED_TEAT_FRONT_RIGHT = 0x20000; // 2^17
        public const UInt64 ANIMAL_FLAGS__DAMAGED_TEAT_BACK_LEFT = 0x40000; // 2^18
        public const UInt64 ANIMAL_FLAGS__DAMAGED_TEAT_BACK_RIGHT = 0x80000; // 2^19
        public const UInt64 ANIMAL_FLAGS__DAMAGED_TEAT = 0xF0000; // 2^16..19
        public const UInt64 ANIMAL_FLAGS__COLOSTRUM = 0x100000; // 2^20
        public const UInt64 ANIMAL_FLAGS__ANTIBIOTIC_MILK = 0x200000; // 2^21
        public const UInt64 ANIMAL_FLAGS__SORT_FLAG_A = 0x400000; // 2^22
        public const UInt64 ANIMAL_FLAGS__SORT_FLAG_B = 0x800000; // 2^23
        public const UInt64 ANIMAL_FLAGS__SORT_FLAG_C = 0x1000000; // 2^24
        public const UInt64 ANIMAL_FLAGS__SORT_FLAG_D = 0x2000000; // 2^25
        public const UInt64 ANIMAL_FLAGS__SORT_FLAG_E = 0x4000000; // 2^26
        public const UInt64 ANIMAL_FLAGS__SORT_FLAG_F = 0x8000000; // 2^27
        public const UInt64 ANIMAL_FLAGS__DUMP_LINE_MILKER = 0x10000000; // 2^28
        public const UInt64 ANIMAL_FLAGS__VET_FLAG = 0x20000000; // 2^29

        public const int ANIMAL_STATUS__YOUNGSTOCK = 0;
        public const int ANIMAL_STATUS__BARREN = 1;
        public const int ANIMAL_STATUS__INHEAT = 2;
        public const int ANIMAL_STATUS__SERVED = 3;
        public const int ANIMAL_STATUS__PREGNANT = 4;
        public const int ANIMAL_STATUS__ABORTED = 5;
        public const int ANIMAL_STATUS__CALVED = 6;
        public const int ANIMAL_STATUS__DRYINGOFF = 7;
        public const int ANIMAL_STATUS__DRY = 8;
        public const int ANIMAL_STATUS__STEAMINGUP = 9;
        public const int ANIMAL_STATUS__UNKNOWN = 10;
        public const int ANIMAL_STATUS__DECEASED = 11;

        /// <summary>
        /// Selects which fields ReadStream reads and ToArray writes; the thresholds 259, 260, 261,
        /// 262, 264, 265, 266, 267, 268 and 275 each add fields, a value between thresholds such as
        /// 263 or 270 gets the layout of the threshold below it, and any value of 275 or above gets
        /// the full layout.
        /// </summary>
        public UInt16 Version { get; set; }
        public PARLOUR_TYPE ParlourType { get; set; }
        /// <summary>
        /// From version 265 on, all four stall bytes are on the wire at 0x06 to 0x09; older layouts
        /// carry one, which ReadStream copies into the first two slots and ToArray takes from
        /// Stalls[0]. ToArray indexes the array directly, so it needs at least one entry below 265
        /// and four from 265 on.
        /// </summary>
        public byte[] Stalls { get; set; }
        /// <summary>
        /// Sits at 0x08 in layouts below 265 and at 0x42 from 265 on.
        /// </summary>
        public byte MilkingsPerDay { get; set; }
        public AUTO_ID_TYPE AutoIdType { get; set; }
        public bool AutoIdMultiReader { get; set; }
        public byte AutoIDLag { get; set; }
        public AUTO_ID_PRE_FEED_MODE AutoIDPreFeedMode { get; set; }
        public UInt16 AutoIDPreFeedDelay { get; set; }
        public MILKING_POINT_CONTROL_TYPE MPCType { get; set; }
        public MILK_PUMP_CONTROL_TYPES MilkPumpControlType { get; set; }
        /// <summary>
        /// Only on the wire from version 264, at 0x41; ReadStream does not touch it for older
        /// records.
        /// </summary>
        public byte MilkPumpControlCount { get; set; }
        public PULSE8_CONTROL_TYPES Pulse8ControlType { get; set; }
        public byte Pulse8ControlCount { get; set; }
        public bool EnablePowerFlush { get; set; }
        public bool EnableAirBlast { get; set; }
        public bool EnablePlantWasher { get; set; }
        public bool EnableRemoteVacuumSensor { get; set; }
        public bool EnableEntryExitGateControl { get; set; }
        public POST_MILKING_CHECK PostMilkingCheck_Yield { get; set; }
        public POST_MILKING_CHECK PostMilkingCheck_Conductivity { get; set; }
        public POST_MILKING_CHECK PostMilkingCheck_MilkingTime { get; set; }
        public bool FeedOnMilkingStart { get; set; }
        public UInt64 ParlourFlags { get; set; }
        public UInt64 MPCLockupFlags { get; set; }
        public UInt64 MPCEditableFlags { get; set; }
        public bool AllowUnlinkedTagAttention { get; set; }
        public bool MPCEnableSlowMilkerACRsettings { get; set; }
        public UInt16 MPCSlowMilkerACRValue { get; set; }
        public UInt16 MPCSlowMilkerACRHoldOff { get; set; }
        public MPC_STATE_AFTER_SCAN_TYPES MPCStateAfterScanning { get; set; }
        public UInt64 MPCDumpMilkFlags { get; set; }
        public bool MPCEnableRotaryBridgeLowerACR { get; set; }
        public bool MPCEnableRotaryBridgeRaiseACR { get; set; }
        /// <summary>
        /// Carried as a single byte at 0x54 from version 275 and narrowed to a byte by ToArray, so
        /// only values 0 to 255 round-trip.
        /// </summary>
        public ROTARY_PARLOUR_RETENTION_MODE MPCRotaryRetentionMode { get; set; }
        public bool EnableRotaryExitBonker { get; set; }
        public byte MPCRotaryBridgeLowerACROffset { get; set; }
        public byte MPCRotaryBridgeRaiseACROffset { get; set; }
        public byte MPCRotaryRetentionOffset { get; set; }
        public byte RotaryExitBonkerOffset { get; set; }
        public bool EnableMilkMeterHub { get; set; }
        public bool MPCRotaryAutoStartMilking { get; set; }
        /// <summary>
        /// Five gaps are serialized from version 275, two bytes each with start before end, at 0x5C
        /// to 0x65.
        /// </summary>
        public ROTARY_PARLOUR_TABLE_STALL_GAP[] RotaryStallGaps { get; set; }
        public byte RotaryStallOffset { get; set; }
        public UInt32 MPCLockupStatus { get; set; }
        public UInt32 MPCDumpMilkStatus { get; set; }
        public UInt32 MPCDoNotMilkStatus { get; set; }
        public UInt64 MPCDoNotMilkFlags { get; set; }
        public UInt32 MPCAlertStatus { get; set; }
        public UInt64 MPCAlertFlags { get; set; }
        /// <summary>
        /// Occupies two bytes at 0x88 and 0x89; ToArray writes 0 or 1 into the first and leaves the
        /// second zero.
        /// </summary>
        public bool MicroEnableAttentions { get; set; }
        public UInt32 MicroAttentionStatus { get; set; }
        public UInt64 MicroAttentionFlags { get; set; }

        /// <summary>
        /// Defaults for a new record at version 264. ToArray of a fresh object writes none of the
        /// fields gated at 265 or above, but because they are set here, raising Version still gives
        /// ToArray values to write, including the gap entries it indexes at 275.
        /// </summary>
        public MicroM5ParlourSettings()
        {
            Version = PARLOUR_SETTINGS_VERSION;

            ParlourType = PARLOUR_TYPE.PARLOUR_TYPE_NONE;

            // At the default version only Stalls[0] is written; the other three bytes matter from
            // 265 on.
            Stalls = new byte[] { 1, 0, 0, 0 };
            MilkingsPerDay = 2;
            AutoIdType = AUTO_ID_TYPE.AUTOID_NONE;
            AutoIdMultiReader = false;
            AutoIDLag = 2;
            AutoIDPreFeedMode = AUTO_ID_PRE_FEED_MODE.AUTOID_PRE_FEED_NONE;
            AutoIDPreFeedDelay = 0;
            MPCType = MILKING_POINT_CONTROL_TYPE.MPC_MERIDIAN_NONE;
            MilkPumpControlType = MILK_PUMP_CONTROL_TYPES.MILK_PUMP_CONTROL_TYPE_NONE;
            MilkPumpControlCount = 1;
            Pulse8ControlType = PULSE8_CONTROL_TYPES.PULSE8_CONTROL_TYPE_NONE;
            Pulse8ControlCount = 1;
            EnablePowerFlush = false;
            EnableAirBlast = false;
            EnablePlantWasher = false;
            EnableRemoteVacuumSensor = false;
            EnableEntryExitGateControl = false;
            PostMilkingCheck_Yield = new POST_MILKING_CHECK();
            PostMilkingCheck_Conductivity = new POST_MILKING_CHECK();
            PostMilkingCheck_MilkingTime = new POST_MILKING_CHECK();
            FeedOnMilkingStart = false;
            // All 64 bits set; these three words go on the wire from version 261, so a fresh
            // version 264 record writes each of them as eight 0xFF bytes.
            ParlourFlags = UInt64.MaxValue;
            MPCLockupFlags = UInt64.MaxValue;
            MPCEditableFlags = UInt64.MaxValue;
            MPCEnableSlowMilkerACRsettings = false;
            MPCSlowMilkerACRValue = 350;
            MPCSlowMilkerACRHoldOff = 180;
            MPCStateAfterScanning = MPC_STATE_AFTER_SCAN_TYPES.MPC_STATE_AFTER_SCAN_TYPES__UNCHANGED;
            // Sets HOLD_MILK, the four mastitis quarters, COLOSTRUM, ANTIBIOTIC_MILK and
            // DUMP_LINE_MILKER, which ORs to 0x103000F4.
            MPCDumpMilkFlags = ANIMAL_FLAGS__DUMP_LINE_MILKER | ANIMAL_FLAGS__ANTIBIOTIC_MILK | ANIMAL_FLAGS__MASTITIS | ANIMAL_FLAGS__HOLD_MILK | ANIMAL_FLAGS__COLOSTRUM;
            MPCEnableRotaryBridgeLowerACR = false;
            MPCEnableRotaryBridgeRaiseACR = false;
            MPCRotaryBridgeLowerACROffset = 5;
            MPCRotaryBridgeRaiseACROffset = 2;
            MPCRotaryRetentionMode = ROTARY_PARLOUR_RETENTION_MODE.ROTARY_PARLOUR_RETENTION_MODE__NONE;
            MPCRotaryRetentionOffset = 4;
            EnableRotaryExitBonker = false;
            RotaryExitBonkerOffset = 3;
            EnableMilkMeterHub = false;
            MPCRotaryAutoStartMilking = false;
            // Five empty gaps. ToArray reads .start and .end from each one.
            RotaryStallGaps = new ROTARY_PARLOUR_TABLE_STALL_GAP[] { new ROTARY_PARLOUR_TABLE_STALL_GAP(), new ROTARY_PARLOUR_TABLE_STALL_GAP(), new ROTARY_PARLOUR_TABLE_STALL_GAP(), new ROTARY_PARLOUR_TABLE_STALL_GAP(), new ROTARY_PARLOUR_TABLE_STALL_GAP() };
            RotaryStallOffset = 0;
            MPCLockupStatus = 2433;
            MPCDumpMilkStatus = 0;
            MPCDoNotMilkStatus = 0;
            MPCDoNotMilkFlags = 0;
            MPCAlertStatus = 0;
            MPCAlertFlags = 0;
            MicroEnableAttentions = false;
            MicroAttentionStatus = 2433;
            MicroAttentionFlags = ANIMAL_FLAGS__DUMP_LINE_MILKER | ANIMAL_FLAGS__ANTIBIOTIC_MILK | ANIMAL_FLAGS__MASTITIS | ANIMAL_FLAGS__HOLD_MILK | ANIMAL_FLAGS__COLOSTRUM;
        }

        /// <summary>
        /// This path chains to the base constructor and not to the parameterless one, so the
        /// defaults set there do not apply to properties that the record's version does not carry.
        /// </summary>
        public MicroM5ParlourSettings(byte[] buffer, int offset, int length)
            : base(buffer, offset, length) { }

        public MicroM5ParlourSettings(string path)
            : base(path) { }

        /// <summary>
        /// Reads fields in wire order from the current position, so the order of calls is the
        /// layout: adding or removing a read anywhere shifts every later field and the footer
        /// check. For example, a version 264 record holds the header, version, type, four
        /// stall-area bytes, the common fields up to 0x1D, the three post-milking checks, the feed
        /// flag, three flag words, the unlinked-tag byte and the pump count, and ends at 0x42,
        /// where the footer must sit.
        /// </summary>
        protected override void ReadStream()
        {
            // Checked before the version is known, so a record that does not start with the header
            // word is refused before any field is set.
            if (ReadUInt16() != PARLOUR_SETTINGS_HEADER)
            {
                throw new ArgumentException("Header is incorrect");
            }

            // Kept on the object, so a later ToArray writes the same layout the record came in
            // with.
            Version = ReadUInt16();

            ParlourType = (PARLOUR_TYPE)ReadUInt16();
            // Before 265 the four bytes at 0x06 to 0x09 are the stall, a skipped byte, milkings
            // per day and another skipped byte; the one stall value fills Stalls[0] and Stalls[1],
            // and the last two slots are zero.
            if (Version < 265)
            {
                byte stall = ReadUInt8();
                Stalls = new byte[] { stall, stall, 0, 0 };
                ReadUInt8();
                MilkingsPerDay = ReadUInt8();
                ReadUInt8();
            }
            else
            {
                // C# evaluates array initializer elements left to right, so the four reads land in
                // Stalls[0] to Stalls[3] in wire order.
                Stalls = new byte[] { ReadUInt8(), ReadUInt8(), ReadUInt8(), ReadUInt8() };
            }

            // Every version has these fields up to 0x1D, and no milk pump count is among them;
            // that count comes later, at 0x41, from version 264.
            AutoIdType = (AUTO_ID_TYPE)ReadUInt16();
            AutoIdMultiReader = ReadBooleanByte();
            AutoIDLag = ReadUInt8();
            AutoIDPreFeedMode = (AUTO_ID_PRE_FEED_MODE)ReadUInt16();
            AutoIDPreFeedDelay = ReadUInt16();
            MPCType = (MILKING_POINT_CONTROL_TYPE)ReadUInt16();
            MilkPumpControlType = (MILK_PUMP_CONTROL_TYPES)ReadUInt16();
            Pulse8ControlType = (PULSE8_CONTROL_TYPES)ReadUInt16();
            Pulse8ControlCount = ReadUInt8();
            EnablePowerFlush = ReadBooleanByte();
            EnableAirBlast = ReadBooleanByte();
            EnablePlantWasher = ReadBooleanByte();
            EnableRemoteVacuumSensor = ReadBooleanByte();
            EnableEntryExitGateControl = ReadBooleanByte();

            // Each nested test adds the fields of one layout step, and stopping at any depth
            // leaves the stream at the footer for that version; versions 263 and 269 to 274 have
            // no step of their own and read like 262 and 268.
            if (Version >= 259)
            {
                PostMilkingCheck_Yield = new POST_MILKING_CHECK();
                PostMilkingCheck_Yield.enabled = ReadBooleanByte();
                PostMilkingCheck_Yield.daysToAverage = ReadUInt8();
                PostMilkingCheck_Yield.percentage = ReadUInt8();
                PostMilkingCheck_Conductivity = new POST_MILKING_CHECK();
                PostMilkingCheck_Conductivity.enabled = ReadBooleanByte();
                PostMilkingCheck_Conductivity.daysToAverage = ReadUInt8();
                PostMilkingCheck_Conductivity.percentage = ReadUInt8();
                PostMilkingCheck_MilkingTime = new POST_MILKING_CHECK();
                PostMilkingCheck_MilkingTime.enabled = ReadBooleanByte();
                PostMilkingCheck_MilkingTime.daysToAverage = ReadUInt8();
                PostMilkingCheck_MilkingTime.percentage = ReadUInt8();

                if (Version >= 260)
                {
                    FeedOnMilkingStart = ReadBooleanByte();
                    if (Version >= 261)
                    {
                        ParlourFlags = ReadUInt64();
                        MPCLockupFlags = ReadUInt64();
                        MPCEditableFlags = ReadUInt64();
                        if (Version >= 262)
                        {
                            AllowUnlinkedTagAttention = ReadBooleanByte();
                            if (Version >= 264)
                            {
                                MilkPumpControlCount = ReadUInt8();
                                if (Version >= 265)
                                {
                                    // From 265 milkings per day moves to 0x42, because its old
                                    // slot at 0x08 now belongs to Stalls[2].
                                    MilkingsPerDay = ReadUInt8();
                                    // In version 265 the byte at 0x43 carries nothing read here
                                    // and is skipped; from 266 that same byte is the slow milker
                                    // enable flag.
                                    if (Version < 266)
                                    {
                                        ReadUInt8();
                                    }
                                    else
                                    {
                                        MPCEnableSlowMilkerACRsettings = ReadBooleanByte();
                                        MPCSlowMilkerACRValue = ReadUInt16();
                                        MPCSlowMilkerACRHoldOff = ReadUInt16();
                                        if (Version >= 267)
                                        {
                                            MPCStateAfterScanning = (MPC_STATE_AFTER_SCAN_TYPES)ReadUInt16();
                                            if (Version >= 268)
                                            {
                                                MPCDumpMilkFlags = ReadUInt64();
                                                // Version 275 adds everything from 0x52 to 0x95 in
                                                // one step, and versions 268 to 274 stop after the
                                                // dump milk flags.
                                                if (Version >= 275)
                                                {
                                                    MPCEnableRotaryBridgeLowerACR = ReadBooleanByte();
                                                    MPCEnableRotaryBridgeRaiseACR = ReadBooleanByte();
                                                    // The wire holds the mode in one byte, as ToArray
                                                    // writes it.
                                                    MPCRotaryRetentionMode = (ROTARY_PARLOUR_RETENTION_MODE)ReadUInt8();
                                                    EnableRotaryExitBonker = ReadBooleanByte();
                                                    MPCRotaryBridgeLowerACROffset = ReadUInt8();
                                                    MPCRotaryBridgeRaiseACROffset = ReadUInt8();
                                                    MPCRotaryRetentionOffset = ReadUInt8();
                                                    RotaryExitBonkerOffset = ReadUInt8();
                                                    EnableMilkMeterHub = ReadBooleanByte();
                                                    MPCRotaryAutoStartMilking = ReadBooleanByte();
                                                    // A new five-entry array replaces any earlier one,
                                                    // matching the five pairs that ToArray writes.
                                                    RotaryStallGaps = new ROTARY_PARLOUR_TABLE_STALL_GAP[5];
                                                    for (int idx = 0; idx < 5; ++idx)
                                                    {
                                                        RotaryStallGaps[idx] = new ROTARY_PARLOUR_TABLE_STALL_GAP();
                                                        RotaryStallGaps[idx].start = ReadUInt8();
                                                        RotaryStallGaps[idx].end = ReadUInt8();
                                                    }
                                                    RotaryStallOffset = ReadUInt8();
                                                    ReadUInt8(); // Padding[0]
                                                    MPCLockupStatus = ReadUInt32();
                                                    MPCDumpMilkStatus = ReadUInt32();
                                                    MPCDoNotMilkStatus = ReadUInt32();
                                                    MPCDoNotMilkFlags = ReadUInt64();
                                                    MPCAlertStatus = ReadUInt32();
                                                    MPCAlertFlags = ReadUInt64();
                                                    // This uses ReadBoolean, not ReadBooleanByte like
                                                    // the other flags: two bytes, 0x0088 and 0x0089.
                                                    MicroEnableAttentions = ReadBoolean();
                                                    MicroAttentionStatus = ReadUInt32();
                                                    MicroAttentionFlags = ReadUInt64();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The footer must follow the last field of the version just read; a version 261
            // record, for example, ends its flag words at 0x3F, so the footer is read at 0x40. A
            // record whose version claims more fields than it holds fails this check.
            if (ReadUInt16() != PARLOUR_SETTINGS_FOOTER)
            {
                throw new ArgumentException("Footer is incorrect");
            }
        }

        /// <summary>
        /// Builds the record in a 152-byte scratch buffer, which is the largest layout, then cuts
        /// it to the size for Version and puts the footer right after the last field.
        /// </summary>
        public override byte[] ToArray()
        {
            // 152 bytes
            var bytes = new byte[152];
            bytes.Initialize();

            // 0x0000 - ParlourSettingsHeader - 0x8BAD
            Array.Copy(BitConverter.GetBytes(PARLOUR_SETTINGS_HEADER), 0, bytes, 0x0000, 2);

            // 0x0002 - ParlourSettingsVersion - 264
            Array.Copy(BitConverter.GetBytes(Version), 0, bytes, 0x0002, 2);

            // 0x0004 - ParlourType - 0
            Array.Copy(BitConverter.GetBytes((UInt16)ParlourType), 0, bytes, 0x0004, 2);

            // Below 265 only Stalls[0] at 0x06 and MilkingsPerDay at 0x08 are written, and 0x07
            // and 0x09 stay zero, which are the two bytes ReadStream skips.
            if (Version < 265)
            {
                bytes[0x0006] = Stalls[0];
                bytes[0x0008] = MilkingsPerDay;
            }
            else
            {
                // From 265 the four stall bytes take 0x06 to 0x09, and milkings per day is written
                // later, at 0x42.
                bytes[0x0006] = Stalls[0];
                bytes[0x0007] = Stalls[1];
                bytes[0x0008] = Stalls[2];
                bytes[0x0009] = Stalls[3];
            }

            // 0x000A - Auto ID Type - 0
            Array.Copy(BitConverter.GetBytes((UInt16)AutoIdType), 0, bytes, 0x000A, 2);

            // 0x000C - Multi-Reader - False
            bytes[0x000C] = (byte)(AutoIdMultiReader ? 0x01 : 0x00);

            // 0x000D - Auto ID Lag - 2
            bytes[0x000D] = AutoIDLag;

            // 0x000E - Pre-Feed Mode - 0
            Array.Copy(BitConverter.GetBytes((UInt16)AutoIDPreFeedMode), 0, bytes, 0x000E, 2);

            // 0x0010 - Pre-Feed Delay - 0
            Array.Copy(BitConverter.GetBytes(AutoIDPreFeedDelay), 0, bytes, 0x0010, 2);

            // 0x0012 - MPC Type - 0
            Array.Copy(BitConverter.GetBytes((UInt16)MPCType), 0, bytes, 0x0012, 2);

            // 0x0014 - Milk Pump Cont. Type - 0
            Array.Copy(BitConverter.GetBytes((UInt16)MilkPumpControlType), 0, bytes, 0x0014, 2);

            // 0x0016 - Pulse 8 Cont. Type - 0
            Array.Copy(BitConverter.GetBytes((UInt16)Pulse8ControlType), 0, bytes, 0x0016, 2);

            // 0x0018 - Pulse 8 Cont. Count - 1
            bytes[0x0018] = Pulse8ControlCount;

            // 0x0019 - Enable Power Flush - False
            bytes[0x0019] = (byte)(EnablePowerFlush ? 0x01 : 0x00);
            // 0x001A - Enable Air Blast - False
            bytes[0x001A] = (byte)(EnableAirBlast ? 0x01 : 0x00);
            // 0x001B - Enable Plant Washer - False
            bytes[0x001B] = (byte)(EnablePlantWasher ? 0x01 : 0x00);
            // 0x001C - Enable Remote Vac. Sensor - False
            bytes[0x001C] = (byte)(EnableRemoteVacuumSensor ? 0x01 : 0x00);
            // 0x001D - Enable Entry Exit Gate Control - False
            bytes[0x001D] = (byte)(EnableEntryExitGateControl ? 0x01 : 0x00);

            // bytesLength is always the footer offset, which is the end of the last field written;
            // 0x1E covers the common fields, so any version below 259 comes out as 30 + 2 = 32
            // bytes.
            var bytesLength = 0x001E;
            if (Version >= 259)
            {
                // The post milking checks end at 0x27.
                bytesLength = 0x0027;

                // 0x001E - Post Milking Check - Yield - Enabled
                bytes[0x001E] = (byte)(PostMilkingCheck_Yield.enabled ? 0x01 : 0x00);
                // 0x001F - Post Milking Check - Yield - Days To Average
                bytes[0x001F] = PostMilkingCheck_Yield.daysToAverage;
                // 0x0020 - Post Milking Check - Yield - Percentage
                bytes[0x0020] = PostMilkingCheck_Yield.percentage;
                // 0x0021 - Post Milking Check - Conductivity - Enabled
                bytes[0x0021] = (byte)(PostMilkingCheck_Conductivity.enabled ? 0x01 : 0x00);
                // 0x0022 - Post Milking Check - Conductivity - Days To Average
                bytes[0x0022] = PostMilkingCheck_Conductivity.daysToAverage;
                // 0x0023 - Post Milking Check - Conductivity - Percentage
                bytes[0x0023] = PostMilkingCheck_Conductivity.percentage;
                // 0x0024 - Post Milking Check - Milking Time - Enabled
                bytes[0x0024] = (byte)(PostMilkingCheck_MilkingTime.enabled ? 0x01 : 0x00);
                // 0x0025 - Post Milking Check - Milking Time - Days To Average
                bytes[0x0025] = PostMilkingCheck_MilkingTime.daysToAverage;
                // 0x0026 - Post Milking Check - Milking Time - Percentage
                bytes[0x0026] = PostMilkingCheck_MilkingTime.percentage;

                if (Version >= 260)
                {
                    // At exactly 260 one byte is added, so the footer moves to 0x28 and the record
                    // is 42 bytes.
                    bytesLength = 0x0028;

                    // 0x0027 - Feed On Milking Start - False
                    bytes[0x0027] = (byte)(FeedOnMilkingStart ? 0x01 : 0x00);

                    if (Version >= 261)
                    {
                        // The three 8-byte words fill 0x28 to 0x3F, so version 261 ends at 0x40
                        // with a 66-byte record.
                        bytesLength = 0x0040;

                        // 0x0028 - Parlour Flags
                        Array.Copy(BitConverter.GetBytes(ParlourFlags), 0, bytes, 0x0028, 8);
                        // 0x0030 - Lockup Flags
                        Array.Copy(BitConverter.GetBytes(MPCLockupFlags), 0, bytes, 0x0030, 8);
                        // 0x0038 - Editable Flags
                        Array.Copy(BitConverter.GetBytes(MPCEditableFlags), 0, bytes, 0x0038, 8);

                        if (Version >= 262)
                        {
                            // Versions 262 and 263 end after this byte.
                            bytesLength = 0x0041;

                            // 0x0040 - Allow Attention to Unlinked Tag - False
                            bytes[0x0040] = (byte)(AllowUnlinkedTagAttention ? 0x01 : 0x00);

                            if (Version >= 264)
                            {
                                // Version 264 ends at 0x42, giving 68 bytes, which is the layout a
                                // fresh object produces.
                                bytesLength = 0x0042;

                                // 0x0041 - Milk Pump Control Count - 1
                                bytes[0x0041] = MilkPumpControlCount;

                                if (Version >= 265)
                                {
                                    // Version 265 writes milkings per day at 0x42 and leaves 0x43
                                    // zero, the byte ReadStream skips for 265, so the footer sits
                                    // at 0x44 and the record is 70 bytes.
                                    bytesLength = 0x0044;

                                    // 0x0042 - Milkings Per Day - 2
                                    bytes[0x0042] = MilkingsPerDay;

                                    if (Version >= 266)
                                    {
                                        // From 266, byte 0x43 is the slow milker flag and two
                                        // 16-bit values follow at 0x44 and 0x46, ending at 0x48
                                        // with a 74-byte record.
                                        bytesLength = 0x0048;

                                        // 0x0043 - Enable Slow Milker ACR Settings - False
                                        bytes[0x0043] = (byte)(MPCEnableSlowMilkerACRsettings ? 0x01 : 0x00);
                                        // 0x0044 - Slow Milker ACR Value - 350
                                        Array.Copy(BitConverter.GetBytes(MPCSlowMilkerACRValue), 0, bytes, 0x0044, 2);
                                        // 0x0046 - Slow Milker ACR HoldOff - 180
                                        Array.Copy(BitConverter.GetBytes(MPCSlowMilkerACRHoldOff), 0, bytes, 0x0046, 2);

                                        if (Version >= 267)
                                        {
                                            // Version 267 ends at 0x4A, giving 76 bytes.
                                            bytesLength = 0x004A;

                                            // 0x0048 - State After Scan - MPC_STATE_AFTER_SCAN_TYPES__UNCHANGED
                                            Array.Copy(BitConverter.GetBytes((UInt16)MPCStateAfterScanning), 0, bytes, 0x0048, 2);

                                            if (Version >= 268)
                                            {
                                                // Versions 268 to 274 end after the 8-byte dump milk
                                                // flags, at 0x52, giving 84 bytes.
                                                bytesLength = 0x0052;

                                                // 0x004A - Dump Milk Flags
                                                Array.Copy(BitConverter.GetBytes(MPCDumpMilkFlags), 0, bytes, 0x004A, 8);

                                                if (Version >= 275)
                                                {
                                                    // 0x96 = 150, the offset just past the attention
                                                    // flags at 0x8E plus 8. With the 2-byte footer that
                                                    // makes the full 152 bytes.
                                                    bytesLength = 0x0096;

                                                    // 0x0052 - Enable Rotary Bridge Lowering Detection
                                                    bytes[0x0052] = (byte)(MPCEnableRotaryBridgeLowerACR ? 0x01 : 0x00);
                                                    // 0x0053 - Enable Rotary Bridge Raising Detection
                                                    bytes[0x0053] = (byte)(MPCEnableRotaryBridgeRaiseACR ? 0x01 : 0x00);
                                                    // 0x0054 - Enable Retention When Milking
                                                    bytes[0x0054] = (byte)MPCRotaryRetentionMode;
                                                    // 0x0055 - Enable Exit Bonker
                                                    bytes[0x0055] = (byte)(EnableRotaryExitBonker ? 0x01 : 0x00);
                                                    // 0x0056 - Bridge Lowering Optical Offset
                                                    bytes[0x0056] = MPCRotaryBridgeLowerACROffset;
                                                    // 0x0057 - Bridge Raising Optical Offset
                                                    bytes[0x0057] = MPCRotaryBridgeRaiseACROffset;
                                                    // 0x0058 - Retention Optical Offset
                                                    bytes[0x0058] = MPCRotaryRetentionOffset;
                                                    // 0x0059 - Exit Bonker Optical Offset
                                                    bytes[0x0059] = RotaryExitBonkerOffset;
                                                    // 0x005A - Enabled Milk Meter Hub
                                                    bytes[0x005A] = (byte)(EnableMilkMeterHub ? 0x01 : 0x00);
                                                    // 0x005B - Auto Start Milking
                                                    bytes[0x005B] = (byte)(MPCRotaryAutoStartMilking ? 0x01 : 0x00);
                                                    // 0x005C - Rotary Stall Gaps
                                                    for (int idx = 0; idx < 5; ++idx)
                                                    {
                                                        // RotaryStallGaps needs at least five entries here;
                                                        // gap idx lands at 0x5C + 2*idx, so gap 4 fills 0x64
                                                        // and 0x65, just before RotaryStallOffset at 0x66.
                                                        var rotaryStallGap = RotaryStallGaps[idx];
                                                        bytes[0x005C + (idx * 2)] = rotaryStallGap.start;
                                                        bytes[0x005C + (idx * 2) + 1] = rotaryStallGap.end;
                                                    }
                                                    // 0x0066 - Rotary Stall Offset
                                                    bytes[0x0066] = RotaryStallOffset;
                                                    // 0x0067 - Padding[0]
                                                    // 0x0068 - Lockup Pending Lockup Controls
                                                    Array.Copy(BitConverter.GetBytes(MPCLockupStatus), 0, bytes, 0x0068, 4);
                                                    // 0x006C - Lockup Pending Dump Milk Controls
                                                    Array.Copy(BitConverter.GetBytes(MPCDumpMilkStatus), 0, bytes, 0x006C, 4);
                                                    // 0x0070 - Lockup Pending Do Not Milk Controls
                                                    Array.Copy(BitConverter.GetBytes(MPCDoNotMilkStatus), 0, bytes, 0x0070, 4);
                                                    // 0x0074 - Lockup Pending Do Not Milk Flags
                                                    Array.Copy(BitConverter.GetBytes(MPCDoNotMilkFlags), 0, bytes, 0x0074, 8);
                                                    // 0x007C - Alert Pending Controls
                                                    Array.Copy(BitConverter.GetBytes(MPCAlertStatus), 0, bytes, 0x007C, 4);
                                                    // 0x0080 - Alert Flags
                                                    Array.Copy(BitConverter.GetBytes(MPCAlertFlags), 0, bytes, 0x0080, 8);
                                                    // 0x0088 - Enable Attentions, two bytes
                                                    bytes[0x0088] = (byte)(MicroEnableAttentions ? 0x01 : 0x00);
                                                    // 0x008A - Pending Attention Controls (was led event controls)
                                                    Array.Copy(BitConverter.GetBytes(MicroAttentionStatus), 0, bytes, 0x008A, 4);
                                                    // 0x008E - Attention Flags (was led event flags)
                                                    Array.Copy(BitConverter.GetBytes(MicroAttentionFlags), 0, bytes, 0x008E, 8);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The buffer is cut to the footer offset plus 2, e.g. 0x42 + 2 = 68 bytes for version
            // 264. At version 275 or above it is already 152 bytes and is not copied.
            if (bytes.Length != (bytesLength + 0x0002))
            {
                // Copying newBytes.Length bytes from the front keeps every field written and drops
                // the unused tail of the scratch buffer; the footer slot is still zero at this
                // point and is filled next.
                var newBytes = new Byte[bytesLength + 0x0002];
                Array.Copy(bytes, 0, newBytes, 0x0000, newBytes.Length);
                bytes = newBytes;
            }

            // 0x0XXX - ParlourSettingsFooter - 0xBCCB
            Array.Copy(BitConverter.GetBytes(PARLOUR_SETTINGS_FOOTER), 0, bytes, bytesLength, 2);

            return bytes;
        }
    }
}
