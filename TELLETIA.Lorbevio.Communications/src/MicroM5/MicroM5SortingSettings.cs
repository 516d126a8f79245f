/*
 * Holds the sorting-gate configuration and converts it to and from a 390-byte image framed by
 * header and footer markers. SORTING_GATE_PRIORITIES and SORTING_GATE_SORTING_PLANS are plain
 * records read and written field by field in a fixed order. MicroM5SortingSettings parses through
 * the base class's ReadStream hook and writes through ToArray. Gate plans, the unlinked-tag gate
 * and the plan update mode exist in the image only when Version is 258 or higher. Because the
 * default Version is 256, a default-built object writes only the header block and the six
 * priorities.
 */
using System;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    /// <summary>
    /// One 10-byte priority record: an 8-byte mask, then the output and board bytes, in that order
    /// in both ReadStream and ToArray.
    /// </summary>
    public class SORTING_GATE_PRIORITIES
    {
        public UInt64 mask { get; set; }
        public Byte output { get; set; }
        public Byte board { get; set; }

        public SORTING_GATE_PRIORITIES(UInt64 m, Byte o, Byte b)
        {
            mask = m;
            output = o;
            board = b;
        }
    }

    /// <summary>
    /// One 22-byte plan record in the Version 258+ layout: mode 2 bytes, flags 8, status 4, group
    /// 2, then six single bytes.
    /// </summary>
    public class SORTING_GATE_SORTING_PLANS
    {
        public SORTING_GATE_PLAN_MODE mode { get; set; }
        public UInt64 flags { get; set; }
        public UInt32 status { get; set; }
        public UInt16 group { get; set; }
        public Byte startHour { get; set; }
        public Byte startMin { get; set; }
        public Byte endHour { get; set; }
        public Byte endMin { get; set; }
        public Byte daysOfWeek { get; set; }
        public byte output { get; set; }

        /// <summary>
        /// A fresh plan is disabled and spans 0:00 to 23:59; 0x7F sets the low seven bits of
        /// daysOfWeek.
        /// </summary>
        public SORTING_GATE_SORTING_PLANS()
        {
            mode = SORTING_GATE_PLAN_MODE.SORTING_GATE_PLAN__DISABLED;
            flags = 0;
            status = 0;
            group = 0;
            startHour = 0;
            startMin = 0;
            endHour = 23;
            endMin = 59;
            daysOfWeek = 0x7F;
            output = 1;
        }
    }

    public class MicroM5SortingSettings : MicroM5SettingsBase
    {
        /// <summary>
        /// Checked first and last by ReadStream and written at both ends by ToArray; a mismatch at
        /// either end throws ArgumentException.
        /// </summary>
        private const UInt16 SORTING_SETTINGS_HEADER = 0xACAC;
        /// <summary>
        /// Version given to a default-built object; it is below 258, so that object uses the layout
        /// without plans.
        /// </summary>
        private const UInt16 SORTING_SETTINGS_VERSION = 256;
        private const UInt16 SORTING_SETTINGS_FOOTER = 0xBCCB;
        public const UInt16 SORTING_SETTINGS_AUTOID_OUTPUTS = 6;
        /// <summary>
        /// Single-bit masks, 1 &lt;&lt; 22 through 1 &lt;&lt; 27.
        /// </summary>
        public const UInt64 SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_A = 4194304UL;
        public const UInt64 SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_B = 8388608UL;
        public const UInt64 SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_C = 16777216UL;
        public const UInt64 SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_D = 33554432UL;
        public const UInt64 SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_E = 67108864UL;
        public const UInt64 SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_F = 134217728UL;
        /// <summary>
        /// Single-bit output values, 1 &lt;&lt; 0 through 1 &lt;&lt; 5.
        /// </summary>
        public const byte AUTOID_OUTPUTS__OUTPUT_A = 1;
        public const byte AUTOID_OUTPUTS__OUTPUT_B = 2;
        public const byte AUTOID_OUTPUTS__OUTPUT_C = 4;
        public const byte AUTOID_OUTPUTS__OUTPUT_D = 8;
        public const byte AUTOID_OUTPUTS__OUTPUT_E = 16;
        public const byte AUTOID_OUTPUTS__OUTPUT_F = 32;
        /// <summary>
        /// ToArray indexes GatePriorities and GatePlans up to these counts, so any array assigned
        /// to them needs at least that many entries.
        /// </summary>
        private const int SORTING_SETTINGS__GATE_PRIORITY_LENGTH = 6;
        private const int SORTING_SETTINGS__GATE_PLAN_LENGTH = 14;

        public UInt16 Version { get; set; }
        public SORTING_GATE_TYPE SortingGateType { get; set; }
        public Byte SortingGateCount { get; set; }
        public QSORT_CLEAR_TYPE QuickSortClearType { get; set; }
        public Byte QuickSortGate { get; set; }
        public SORTING_GATE_PRIORITIES[] GatePriorities { get; set; }
        public SORTING_GATE_SORTING_PLANS[] GatePlans { get; set; }
        public Byte UnlinkedTagGate { get; set; }
        public SORTING_GATE_PLAN_UPDATE_MODE PlanUpdateMode { get; set; }

        public MicroM5SortingSettings()
        {
            Version = SORTING_SETTINGS_VERSION;
            SortingGateType = SORTING_GATE_TYPE.SORTING_GATE_NONE;
            SortingGateCount = 1;
            QuickSortClearType = QSORT_CLEAR_TYPE.QSORT_CLEAR_TYPE__WHEN_SORTED;
            QuickSortGate = 1;
            // Priority i pairs sort flag i with output bit i on board 0.
            GatePriorities = new SORTING_GATE_PRIORITIES[SORTING_SETTINGS__GATE_PRIORITY_LENGTH]{ new SORTING_GATE_PRIORITIES(SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_A, AUTOID_OUTPUTS__OUTPUT_A, 0),
                                                              new SORTING_GATE_PRIORITIES(SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_B, AUTOID_OUTPUTS__OUTPUT_B, 0),
                                                              new SORTING_GATE_PRIORITIES(SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_C, AUTOID_OUTPUTS__OUTPUT_C, 0),
                                                              new SORTING_GATE_PRIORITIES(SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_D, AUTOID_OUTPUTS__OUTPUT_D, 0),
                                                              new SORTING_GATE_PRIORITIES(SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_E, AUTOID_OUTPUTS__OUTPUT_E, 0),
                                                              new SORTING_GATE_PRIORITIES(SORTING_SETTINGS_ANIMAL_FLAGS__SORT_FLAG_F, AUTOID_OUTPUTS__OUTPUT_F, 0)};
            GatePlans = new SORTING_GATE_SORTING_PLANS[SORTING_SETTINGS__GATE_PLAN_LENGTH] {   new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS(),
                                                                                         new SORTING_GATE_SORTING_PLANS()};
            UnlinkedTagGate = 1;
            PlanUpdateMode = SORTING_GATE_PLAN_UPDATE_MODE.SORTING_GATE_PLAN_UPDATE_MODE__ON_ANIMAL;
        }

        /// <summary>
        /// The base constructor runs ReadStream and no defaults are set first. With Version below
        /// 258, GatePlans stays null and UnlinkedTagGate and PlanUpdateMode stay zero.
        /// </summary>
        public MicroM5SortingSettings(byte[] buffer, int offset, int length) : base(buffer, offset, length) { }
        public MicroM5SortingSettings(string path) : base(path) { }

        protected override void ReadStream()
        {
            if (ReadUInt16() != SORTING_SETTINGS_HEADER)
            {
                throw new ArgumentException("Header is incorrect");
            }

            Version = ReadUInt16();
            SortingGateType = (SORTING_GATE_TYPE)ReadUInt16();
            SortingGateCount = ReadUInt8();
            // Offset 7 is a spare byte that is read and discarded; ToArray leaves it zero.
            ReadUInt8();
            QuickSortClearType = (QSORT_CLEAR_TYPE)ReadUInt16();
            QuickSortGate = ReadUInt8();
            // Spare Byte
            ReadUInt8();
            GatePriorities = new SORTING_GATE_PRIORITIES[SORTING_SETTINGS__GATE_PRIORITY_LENGTH];
            for (int i = 0; i < GatePriorities.Length; i++)
            {
                // Arguments are evaluated left to right, so the stream order mask, output, board
                // matches ToArray.
                GatePriorities[i] = new SORTING_GATE_PRIORITIES(ReadUInt64(),
                                                                ReadUInt8(),
                                                                ReadUInt8());
            }

            // Only images at Version 258 or higher carry the 14 plans, the unlinked-tag gate and
            // the update mode.
            if (Version >= 258)
            {
                GatePlans = new SORTING_GATE_SORTING_PLANS[SORTING_SETTINGS__GATE_PLAN_LENGTH];
                for (int i = 0; i < GatePlans.Length; i++)
                {
                    GatePlans[i] = new SORTING_GATE_SORTING_PLANS
                    {
                        mode = (SORTING_GATE_PLAN_MODE)ReadUInt16(),
                        flags = ReadUInt64(),
                        status = ReadUInt32(),
                        group = ReadUInt16(),
                        startHour = ReadUInt8(),
                        startMin = ReadUInt8(),
                        endHour = ReadUInt8(),
                        endMin = ReadUInt8(),
                        daysOfWeek = ReadUInt8(),
                        output = ReadUInt8(),
                    };
                }

                UnlinkedTagGate = ReadUInt8();
                // Spare byte at offset 381.
                ReadUInt8();

                PlanUpdateMode = (SORTING_GATE_PLAN_UPDATE_MODE)ReadUInt16();
            }

            // A pre-258 image has its footer at offset 72 and a 258+ image at 384; any bytes after
            // the footer are not read.
            if (ReadUInt16() != SORTING_SETTINGS_FOOTER)
            {
                throw new ArgumentException("Footer is incorrect");
            }
        }

        public override Byte[] ToArray()
        {
            // New arrays are zero-filled, so spare bytes and the unused tail stay zero.
            Byte[] file = new Byte[390];
            file.Initialize();

            Array.Copy(BitConverter.GetBytes(SORTING_SETTINGS_HEADER), 0, file, 0, 2);
            Array.Copy(BitConverter.GetBytes(Version), 0, file, 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort)SortingGateType), 0, file, 4, 2);
            // Offset 7 is skipped as the spare byte, and QuickSortGate at 10 is followed by spare
            // 11.
            file[6] = SortingGateCount;
            Array.Copy(BitConverter.GetBytes((ushort)QuickSortClearType), 0, file, 8, 2);
            file[10] = QuickSortGate;

            // Six 10-byte priorities fill offsets 12 to 71.
            int index = 12;
            for (int i = 0; i < SORTING_SETTINGS__GATE_PRIORITY_LENGTH; i++)
            {
                SORTING_GATE_PRIORITIES p = GatePriorities[i];
                Array.Copy(BitConverter.GetBytes(p.mask), 0, file, index, 8); index += 8;
                file[index] = p.output; index += 1;
                file[index] = p.board; index += 1;
            }

            if (Version >= 258)
            {
                // index should be 12 + (6 * (8 + 1 + 1)) = 12 + (6 * 10) = 12 + 60 = 72
                index = 72;

                // Each plan takes 22 bytes, so 14 plans run from 72 to 379.
                for (int i = 0; i < SORTING_SETTINGS__GATE_PLAN_LENGTH; i++)
                {
                    SORTING_GATE_SORTING_PLANS p = GatePlans[i];
                    Array.Copy(BitConverter.GetBytes((ushort)p.mode), 0, file, index, 2); index += 2;
                    Array.Copy(BitConverter.GetBytes(p.flags), 0, file, index, 8); index += 8;
                    Array.Copy(BitConverter.GetBytes(p.status), 0, file, index, 4); index += 4;
                    Array.Copy(BitConverter.GetBytes(p.group), 0, file, index, 2); index += 2;
                    file[index] = p.startHour; index += 1;
                    file[index] = p.startMin; index += 1;
                    file[index] = p.endHour; index += 1;
                    file[index] = p.endMin; index += 1;
                    file[index] = p.daysOfWeek; index += 1;
                    file[index] = p.output; index += 1;
                }

                // UnlinkedTagGate at 380, spare 381, PlanUpdateMode at 382 to 383 and the footer
                // at 384 to 385; bytes 386 to 389 stay zero.
                file[index] = UnlinkedTagGate;
                index++;

                // Skip spare byte
                index++;

                Array.Copy(BitConverter.GetBytes((ushort)PlanUpdateMode), 0, file, index, 2); index += 2;
            }

            // Without plans the footer lands at 72 to 73, and the remaining bytes of the 390 are
            // zero.
            Array.Copy(BitConverter.GetBytes(SORTING_SETTINGS_FOOTER), 0, file, index, 2);

            return file;
        }
    }
}
