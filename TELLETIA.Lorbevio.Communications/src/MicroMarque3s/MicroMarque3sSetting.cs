/*
 * Describes one device setting: its subroutine number, a one-byte op code or a text code, the
 * firmware version range it applies to, the type its value is expected to have and, for integer
 * settings, a digit count and an allowed value range. All constructors chain down to one of the
 * two seven-argument forms, which store every field and clear Executed. The shorter overloads fill
 * in int.MaxValue as the upper version bound and null as the value. Ordering looks only at the
 * subroutine number, and it also accepts a plain int, so a sorted table can be searched by number
 * alone. BuildSubroutineList supplies the full table of known settings, with Value and Executed
 * left for callers to fill in.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    /// <summary>
    /// Implements both the generic and non-generic IComparable, so List.Sort and List.BinarySearch
    /// order entries by subroutine number without a separate comparer.
    /// </summary>
    public class MicroMarque3sSetting : IComparable, IComparable<MicroMarque3sSetting>
    {
        /// <summary>
        /// Lower firmware version bound. The class only stores it and makes no version checks
        /// itself.
        /// </summary>
        public int MinimumSoftwareVersion { get; set; }

        /// <summary>
        /// Upper firmware version bound. Overloads without a max argument store int.MaxValue, and
        /// table entries that stop at 462 or 452 pass the bound explicitly.
        /// </summary>
        public int MaximumSoftwareVersion { get; set; }

        /// <summary>
        /// This is the only key used by CompareTo, and it is the number that SubroutineBytes
        /// formats.
        /// </summary>
        public int Subroutine { get; set; }

        /// <summary>
        /// Holds 0 for every text-code entry, but also for some byte-form entries such as Software
        /// Version and Individual Feeder Calibration. A zero op code therefore does not identify a
        /// text-code entry.
        /// </summary>
        public Byte SubroutineOpCode { get; set; }

        /// <summary>
        /// Encoding.ASCII.GetBytes builds a new array on each call, so callers may change the
        /// result without side effects. Its length follows the digit count of the formatted number.
        /// </summary>
        public Byte[] SubroutineBytes()
        {
            // Always three ASCII digits, e.g. subroutine 7 gives the bytes for "007". Values of
            // 1000 or more give four digits, and negative values carry a sign.
            return Encoding.ASCII.GetBytes(this.Subroutine.ToString("000"));
        }

        /// <summary>
        /// Not unique: both subroutine 996 entries carry the same description.
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Set only by constructors. It holds typeof(bool), typeof(int) (for the digit-range
        /// forms), or another setting type or a list of one.
        /// </summary>
        public Type ExpectedType { get; protected set; }

        /// <summary>
        /// Starts as null in every table entry, because BuildSubroutineList only uses overloads
        /// that pass value: null.
        /// </summary>
        public Object Value {get; set;}

        /// <summary>
        /// Cleared by both seven-argument constructors, which every other overload reaches through
        /// chaining.
        /// </summary>
        public bool Executed { get; set; }

        /// <summary>
        /// Set only by the digit-range constructors, so it keeps the default 0 on all other
        /// entries.
        /// </summary>
        public int Digits { get; protected set; }

        /// <summary>
        /// Together with MaximumValue, this is set only by the digit-range constructors and is 0
        /// otherwise. For example, "Number of stalls on a side" gets 2 digits and a range of 1 to
        /// 48.
        /// </summary>
        public int MinimumValue { get; set; }

        public int MaximumValue { get; set; }

        /// <summary>
        /// In the table every text code has four characters, with shorter codes padded by a
        /// trailing space, as in "AID " and "RLY ".
        /// </summary>
        public String DisplayCode { get; set; }

        /// <summary>
        /// Byte op code form. DisplayCode stays null here.
        /// </summary>
        public MicroMarque3sSetting(int min, int max, int subroutine, byte code, String description, Type expectedType, Object value)
        {
            this.MinimumSoftwareVersion = min;
            this.MaximumSoftwareVersion = max;
            this.Subroutine = subroutine;
            this.SubroutineOpCode = code;
            this.Description = description;
            this.ExpectedType = expectedType;
            this.Value = value;
            this.Executed = false;
        }

        /// <summary>
        /// Text code form for device ID entries. The op code is forced to 0 and the text goes to
        /// DisplayCode instead.
        /// </summary>
        public MicroMarque3sSetting(int min, int max, int subroutine, String code, String description, Type expectedType, Object value)
        {
            this.MinimumSoftwareVersion = min;
            this.MaximumSoftwareVersion = max;
            this.Subroutine = subroutine;
            // Because byte-form entries can also carry op code 0, a non-null DisplayCode is what
            // marks this form.
            this.SubroutineOpCode = 0;
            this.DisplayCode = code;
            this.Description = description;
            this.ExpectedType = expectedType;
            this.Value = value;
            this.Executed = false;
        }

        /// <summary>
        /// The byte-typed code argument selects the byte seven-argument constructor. The named
        /// value: null leaves Value empty.
        /// </summary>
        public MicroMarque3sSetting(int min, int max, int subroutine, Byte code, String description, Type expectedType)
            : this(min, max, subroutine, code, description, expectedType, value: null)
        {
            
        }

        /// <summary>
        /// No maximum version is given, so int.MaxValue leaves the setting open-ended for all later
        /// firmware.
        /// </summary>
        public MicroMarque3sSetting(int min, int subroutine, Byte code, String description, Type expectedType)
            : this(min, int.MaxValue, subroutine, code, description, expectedType, value: null)
        {
            
        }

        /// <summary>
        /// The string-typed code selects the text-code seven-argument constructor, with the upper
        /// version bound fixed at int.MaxValue.
        /// </summary>
        public MicroMarque3sSetting(int min, int subroutine, String code, String description, Type expectedType)
            : this(min, int.MaxValue, subroutine, code, description, expectedType, value: null)
        {
            
        }

        /// <summary>
        /// Integer setting with a digit count and an allowed value range. ExpectedType is always
        /// typeof(int) here.
        /// </summary>
        public MicroMarque3sSetting(int min, int max, int subroutine, byte code, string description, int digits, int minValue, int maxValue)
            : this(min, max, subroutine, code, description, typeof(int), value: null)
        { 
            // These assignments run after the chained constructor has stored the common fields and
            // typeof(int), so they only add the integer details on top.
            this.Digits = digits;
            this.MinimumValue = minValue;
            this.MaximumValue = maxValue;
        }

        /// <summary>
        /// Chains to the eight-argument form with int.MaxValue as the upper bound. For example,
        /// "Milkings per day" gets version 400 upward, 1 digit and a range of 2 to 3.
        /// </summary>
        public MicroMarque3sSetting(int min, int subroutine, byte code, string description, int digits, int minValue, int maxValue)
            : this(min, int.MaxValue, subroutine, code, description, digits, minValue, maxValue)
        { 
            
        }

        /// <summary>
        /// An int argument compares against Subroutine directly, so a sorted list can be searched
        /// by subroutine number alone. Any other type, including null, sorts this setting first.
        /// </summary>
        public int CompareTo(Object obj)
        {
            // Null fails the is test, so the as cast here never yields null.
            if (obj is MicroMarque3sSetting) return this.CompareTo(obj as MicroMarque3sSetting);
            // Only a boxed int matches here. A long or short falls through to -1. For example,
            // entry 980 compared with 975 gives a positive result, and compared with 980 gives 0.
            if (obj is int) return this.Subroutine.CompareTo((int)obj);
            return -1;
        }

        /// <summary>
        /// Ordering uses only Subroutine. Two entries with the same number, such as the two 996
        /// entries, compare equal.
        /// </summary>
        public int CompareTo(MicroMarque3sSetting other)
        {
            // This throws if other is null.
            return this.Subroutine.CompareTo(other.Subroutine);
        }

        /// <summary>
        /// Builds a fresh list on every call, so callers may change Value and Executed without
        /// affecting other lists. The list is not in subroutine order (987 follows 996), so sort it
        /// before any binary search. Versions appear to be three-digit numbers such as 416, in the
        /// same 400 to 499 range as the Software Version entry. Subroutine 996 appears twice with
        /// version ranges that do not overlap, 428 to 452 and 453 onward, so each firmware version
        /// matches only one of them. Op code '=' is shared by 440 and 993, and code 28 is shared by
        /// 700 and 980; each pair has disjoint version ranges, 463 onward against up to 462.
        /// </summary>
        public static List<MicroMarque3sSetting> BuildSubroutineList()
        {
            // Entries that pass a type argument take the five- or seven-argument overloads.
            // Entries that pass a digit count and range become typeof(int) settings, for example
            // close time with 3 digits and a range of 0 to 600. Software Version is the only entry
            // with both version bounds at 0 and its op code at 0. Subroutines 600 to 609 use text
            // codes instead of op codes. Op codes are written either as printable characters or as
            // escaped control values, and both are cast to byte.
            return new List<MicroMarque3sSetting>()
            {
                new MicroMarque3sSetting(0, 0, 2, (byte)0, "Software Version", 3, 400, 499),
                new MicroMarque3sSetting(416, 4, (byte)'G', "Buzzer Enable", typeof(bool)),
                new MicroMarque3sSetting(428, 7, (byte)'V', "3am Housekeeping time", 2, 0, 23),
                new MicroMarque3sSetting(428, 8, (byte)'X', "11am Housekeeping time", 2, 0, 23),
                new MicroMarque3sSetting(428, 9, (byte)'Y', "8pm Housekeeping time", 2, 0, 23),
                new MicroMarque3sSetting(445, 102, (byte)'c', "Feed key repeat", typeof(bool)),
                new MicroMarque3sSetting(413, 462, 105, (byte)'>', "Lead feeding group", 2, 0, 15),
                new MicroMarque3sSetting(413, 462, 106, (byte)'?', "Lead feeding units per day", 2, 0, 99),
                new MicroMarque3sSetting(413, 462, 107, (byte)'@', "Lead feeding maximum", 2, 0, 99),
                new MicroMarque3sSetting(413, 462, 108, (byte)'A', "Lead feeding migration group", 2, 0, 15),
                new MicroMarque3sSetting(400, 300, (byte)'\x0016', "In Parlour In-stall Auto ID", typeof(bool)),
                new MicroMarque3sSetting(400, 301, (byte)'&', "Milk Meter Interface", typeof(bool)),
                new MicroMarque3sSetting(414, 302, (byte)'C', "Auto ID Pre-feed left", typeof(bool)),
                new MicroMarque3sSetting(414, 303, (byte)'D', "Auto ID Pre-feed right", typeof(bool)),
                new MicroMarque3sSetting(400, 304, (byte)'\x0019', "Auto ID Pre-feed", typeof(bool)),
                new MicroMarque3sSetting(400, 306, (byte)'.', "In-stall Auto ID Stall Lag", 2, 0, 99),
                new MicroMarque3sSetting(400, 307, (byte)'/', "In Parlour Portal Auto ID", typeof(bool)),
                new MicroMarque3sSetting(429, 308, (byte)'Z', "Auto ID create cows on linking", typeof(bool)),
                new MicroMarque3sSetting(429, 309, (byte)']', "Auto ID Scan end beep", typeof(bool)),
                new MicroMarque3sSetting(408, 311, (byte)'8', "TELLETIA Milk Meters", typeof(bool)),
                new MicroMarque3sSetting(408, 312, (byte)'9', "TELLETIA Milk Meters Swing-Over parlour", typeof(bool)),
                new MicroMarque3sSetting(410, 314, (byte)'<', "TELLETIA Milk Meters Percentage display", typeof(bool)),
                new MicroMarque3sSetting(412, 315, (byte)';', "TELLETIA Milk Meters Yield difference display", typeof(bool)),
                new MicroMarque3sSetting(418, 316, (byte)'J', "TELLETIA Milk Meters V1.20 Communications", typeof(bool)),
                new MicroMarque3sSetting(418, 317, (byte)'L', "TELLETIA Milk Meters Lockout", typeof(bool)),
                new MicroMarque3sSetting(418, 318, (byte)'K', "TELLETIA Milk Meters Lockout mask", typeof(MicroMarque3sFlagsSetting)),
                new MicroMarque3sSetting(418, 319, (byte)'M', "TELLETIA Milk Meters Swing-to-start", typeof(bool)),
                new MicroMarque3sSetting(408, 320, (byte)':', "Pegasus Drafting Gate", typeof(bool)),
                new MicroMarque3sSetting(420, 322, (byte)'N', "Pegasus Drafting Gate Terminal", typeof(bool)),
                new MicroMarque3sSetting(424, 323, (byte)'Q', "Pegasus Drafting Gate close timer enable", typeof(bool)),
                new MicroMarque3sSetting(424, 324, (byte)'R', "Pegasus Drafting Gate close time", 3, 0, 600),
                new MicroMarque3sSetting(428, 325, (byte)'W', "Pegasus Drafting Gate close sensor", typeof(bool)),
                new MicroMarque3sSetting(448, 327, (byte)'d', "Pegasus Drafting Gate Information Display", typeof(MicroMarque3sGateInformationSetting)),
                new MicroMarque3sSetting(436, 329, (byte)'`', "Pegasus Drafting Gate sensor warnings", typeof(MicroMarque3sFlagsSetting)),
                new MicroMarque3sSetting(423, 330, (byte)'O', "Auto ID V4.00", typeof(bool)),
                new MicroMarque3sSetting(423, 331, (byte)'P', "TELLETIA Milk Meters V2.00 Communications", typeof(bool)),
                new MicroMarque3sSetting(434, 332, (byte)'^', "TELLETIA Milk Meters V3.00 Communications", typeof(bool)),
                new MicroMarque3sSetting(443, 333, (byte)'a', "Orial Stall Displays", typeof(bool)),
                new MicroMarque3sSetting(444, 334, (byte)'b', "Pegasus Drafting Gate V4.00", typeof(bool)),
                new MicroMarque3sSetting(434, 350, (byte)'_', "TELLETIA Milk Meters feed on start milking", typeof(bool)),
                new MicroMarque3sSetting(429, 400, (byte)'\\', "Pulse 8", typeof(bool)),
                new MicroMarque3sSetting(452, 420, (byte)'e', "Milk Pump Control", typeof(bool)),
                new MicroMarque3sSetting(463, 440, (byte)'=', "TELLETIA Milk Meters Wash Box Total", typeof(bool)),
                new MicroMarque3sSetting(458, 480, (byte)'f', "Digital Control Feeder", typeof(bool)),
                new MicroMarque3sSetting(463, 700, (byte)28, "System animal type", typeof(MicroMarque3sAnimalType)),
                new MicroMarque3sSetting(463, 701, (byte)'0', "System parlour type", typeof(MicroMarque3sParlourType)),
                new MicroMarque3sSetting(400, 975, (byte)'+', "Enable fuse detection", typeof(bool)),
                new MicroMarque3sSetting(400, 977, (byte)'-', "Milkings per day", 1, 2, 3),
                new MicroMarque3sSetting(400, 978, (byte)'\x001A', "Parlour start side", typeof(bool)),
                new MicroMarque3sSetting(400, 979, (byte)'\x0011', "Milk Meter Interface litres per pulse", 3, 0, 999),
                new MicroMarque3sSetting(400, 462, 980, (byte)'\x001C', "Abreast Parlour", typeof(bool)),
                new MicroMarque3sSetting(400, 981, (byte)'\x001D', "Stored feeding mode", typeof(bool)),
                new MicroMarque3sSetting(400, 982, (byte)'\x0004', "Number of stalls on a side", 2, 1, 48),
                new MicroMarque3sSetting(400, 983, (byte)'\x0002', "Number of Feeders to run at once", 2, 1, 12),
                new MicroMarque3sSetting(400, 984, (byte)'\x0006', "Pulsed feeders", typeof(bool)),
                new MicroMarque3sSetting(400, 985, (byte)'*', "Multi-point control", typeof(bool)),
                new MicroMarque3sSetting(400, 986, (byte)'\r', "Percentage", 3, 0, 200),
                new MicroMarque3sSetting(400, 462, 989, (byte)'\'', "Rotary", typeof(bool)),            
                new MicroMarque3sSetting(400, 992, (byte)'\x001E', "Protect double fed flag", typeof(bool)),
                new MicroMarque3sSetting(413, 462, 993, (byte)'=', "Lead feeding enable", typeof(bool)),
                new MicroMarque3sSetting(413, 462, 994, (byte)'B', "Lead feeding group migration enable", typeof(bool)),
                new MicroMarque3sSetting(400, 995, (byte)'(', "Enabled Warnings", typeof(MicroMarque3sFlagsSetting)),
                new MicroMarque3sSetting(428, 452, 996, (byte)'T', "Pegasus Drafting Gate Once Only Flags", typeof(MicroMarque3sFlagsSetting)),
                new MicroMarque3sSetting(453, 996, (byte)'T', "Pegasus Drafting Gate Once Only Flags", typeof(MicroMarque3sGateFlagsSetting)),
                new MicroMarque3sSetting(400, 987, (byte)0, "Individual Feeder Calibration", typeof(List<MicroMarque3sFeederCalibration>)),
                new MicroMarque3sSetting(400, 600, "AID ", "TELLETIA Auto ID Interface IDS", typeof(MicroMarque3sIDSSubroutine)),
                new MicroMarque3sSetting(400, 601, "MMIF", "TELLETIA Milk Meter Interface IDS", typeof(MicroMarque3sIDSSubroutine)),
                new MicroMarque3sSetting(400, 604, "GATE", "Pegasus Drafting Gate Interface IDS", typeof(MicroMarque3sIDSSubroutine)),
                new MicroMarque3sSetting(429, 605, "MMM ", "TELLETIA Milk Meter IDS", typeof(List<MicroMarque3sIDSSubroutine>)),
                new MicroMarque3sSetting(413, 606, "RLY ", "TELLETIA Relay PCB IDS", typeof(List<MicroMarque3sIDSSubroutine>)),
                new MicroMarque3sSetting(440, 607, "WSH ", "TELLETIA Wash Box IDS", typeof(MicroMarque3sIDSSubroutine)),
                new MicroMarque3sSetting(445, 608, "PUL8", "TELLETIA Pulse8 Control IDS", typeof(MicroMarque3sIDSSubroutine)),
                new MicroMarque3sSetting(452, 609, "MPUM", "TELLETIA Milk Pump Control IDS", typeof(MicroMarque3sIDSSubroutine)),
            };
        }
    }
}
