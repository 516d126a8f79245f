/*
 * Numeric codes for MicroM5 device, feeder, parlour, sorting-gate and out-of-parlour options. Most
 * are ushort so each value fits a 16-bit field, OOP_DISABLED_DAY and ROTARY_PARLOUR_RETENTION_MODE
 * are byte-sized, and ROTARY_FEEDER_TYPE uses the default int. Some [Flags] enums hold single-bit
 * values with named unions meant for masking. Others number their members 0, 1, 2, 3 and so on;
 * those values are codes to compare with ==, not bits to combine with |, so check each enum before
 * combining values.
 */
namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    using System;

    /// <summary>
    /// One bit per feed position; AUTOID_PRE_FEED_ALL is 1|2|4 = 7, so (mode &amp;
    /// AUTOID_PRE_FEED_CENTER) != 0 tests a single position.
    /// </summary>
    [Flags]
    public enum AUTO_ID_PRE_FEED_MODE : ushort
    {
        AUTOID_PRE_FEED_NONE = 0,
        AUTOID_PRE_FEED_LEFT = 1,
        AUTOID_PRE_FEED_CENTER = 2,
        AUTOID_PRE_FEED_RIGHT = 4,
        AUTOID_PRE_FEED_ALL = AUTOID_PRE_FEED_RIGHT | AUTOID_PRE_FEED_CENTER | AUTOID_PRE_FEED_LEFT,
    }

    /// <summary>
    /// Reader kinds use single bits 1 to 64, and the named unions group them for mask tests.
    /// </summary>
    [Flags]
    public enum AUTO_ID_TYPE : ushort
    {
        AUTOID_NONE = 0,
        AUTOID_MERIDIAN_INSTALL__V100 = 1,
        AUTOID_MERIDIAN_INSTALL__V400 = 2,
        /// <summary>
        /// V100|V400 = 3, so a mask with this value matches either install version.
        /// </summary>
        AUTOID_MERIDIAN_INSTALL = AUTOID_MERIDIAN_INSTALL__V400 | AUTOID_MERIDIAN_INSTALL__V100,
        AUTOID_MERIDIAN_PORTAL__V100 = 4,
        AUTOID_MERIDIAN_PORTAL__V400 = 8,
        AUTOID_MERIDIAN_PORTAL = AUTOID_MERIDIAN_PORTAL__V400 | AUTOID_MERIDIAN_PORTAL__V100,
        /// <summary>
        /// PORTAL (12) | INSTALL (3) = 15, covering all four low bits.
        /// </summary>
        AUTOID_MERIDIAN_ANY = AUTOID_MERIDIAN_PORTAL | AUTOID_MERIDIAN_INSTALL,
        AUTOID_M2BUS_INSTALL__SINGLE_READER = 16,
        AUTOID_M2BUS_PORTAL = 32,
        AUTOID_M2BUS_INSTALL__MULTI_READER = 64,
        /// <summary>
        /// 64|16 = 80; AUTOID_M2BUS_ANY below then adds PORTAL (32) to give 112.
        /// </summary>
        AUTOID_M2BUS_INSTALL_ANY = AUTOID_M2BUS_INSTALL__MULTI_READER | AUTOID_M2BUS_INSTALL__SINGLE_READER,
        AUTOID_M2BUS_PORTAL_ANY = AUTOID_M2BUS_PORTAL,
        AUTOID_M2BUS_ANY = AUTOID_M2BUS_PORTAL_ANY | AUTOID_M2BUS_INSTALL_ANY,
        AUTOID_ANY_INSTALL_SINGLE_READER = AUTOID_MERIDIAN_INSTALL | AUTOID_M2BUS_INSTALL__SINGLE_READER,
        /// <summary>
        /// INSTALL_ANY (80) | MERIDIAN_INSTALL (3) = 83, and ANY_PORTAL on the next line is 32|12 =
        /// 44.
        /// </summary>
        AUTOID_ANY_INSTALL = AUTOID_M2BUS_INSTALL_ANY | AUTOID_MERIDIAN_INSTALL,
        AUTOID_ANY_PORTAL = AUTOID_M2BUS_PORTAL_ANY | AUTOID_MERIDIAN_PORTAL,
    }

    /// <summary>
    /// MEMORY_FEEDER is 0, so HasFlag(MEMORY_FEEDER) is true for every value; compare with ==
    /// instead.
    /// </summary>
    [Flags]
    public enum FEEDER_CONTROL_TYPE : ushort
    {
        FEEDER_CONTROL_TYPE_MEMORY_FEEDER = 0,
        FEEDER_CONTROL_TYPE_AUTO_FEEDER = 1,
    }

    /// <summary>
    /// The output type sits in the top two bits of the ushort: 0x4000 is bit 14, 0x8000 is bit 15,
    /// and 4_PULSE (0xC000) sets both. Masking with 0xC000 isolates the type from the other bits of
    /// the field, and 0 in those bits means TIMED.
    /// </summary>
    [Flags]
    public enum FEEDER_OUTPUT_TYPE : ushort
    {
        FEEDER_OUTPUT_TYPE_TIMED = 0,
        FEEDER_OUTPUT_TYPE_1_PULSE = 0x4000,
        FEEDER_OUTPUT_TYPE_2_PULSE = 0x8000,
        FEEDER_OUTPUT_TYPE_4_PULSE = 0xC000,
    }

    /// <summary>
    /// Consecutive selector codes 0 to 20, not bits: for example 3|4 gives 7, which is
    /// NEWEST_CONDUCTIVITY rather than both yields.
    /// </summary>
    [Flags]
    public enum MICRO_ANIMAL_DATA_TOTALS : ushort
    {
        MICRO_ANIMAL_DATA_TOTAL__DAILY_FEED = 0,
        MICRO_ANIMAL_DATA_TOTAL__STATUS = 1,
        MICRO_ANIMAL_DATA_TOTAL__GROUP = 2,
        MICRO_ANIMAL_DATA_TOTAL__TODAYS_YIELD = 3,
        MICRO_ANIMAL_DATA_TOTAL__YESTERDAYS_YIELD = 4,
        MICRO_ANIMAL_DATA_TOTAL__NEWEST_YIELD = 5,
        MICRO_ANIMAL_DATA_TOTAL__AVERAGE_YIELD = 6,
        MICRO_ANIMAL_DATA_TOTAL__NEWEST_CONDUCTIVITY = 7,
        MICRO_ANIMAL_DATA_TOTAL__AVERAGE_CONDUCTIVITY = 8,
        MICRO_ANIMAL_DATA_TOTAL__OOP_FEED_A = 9,
        MICRO_ANIMAL_DATA_TOTAL__OOP_PERIOD_FEED_A = 10,
        MICRO_ANIMAL_DATA_TOTAL__OOP_UNEATEN_FEED_A = 11,
        MICRO_ANIMAL_DATA_TOTAL__OOP_TOTAL_FEED_A = 12,
        MICRO_ANIMAL_DATA_TOTAL__OOP_FEED_B = 13,
        MICRO_ANIMAL_DATA_TOTAL__OOP_PERIOD_FEED_B = 14,
        MICRO_ANIMAL_DATA_TOTAL__OOP_UNEATEN_FEED_B = 15,
        MICRO_ANIMAL_DATA_TOTAL__OOP_TOTAL_FEED_B = 16,
        MICRO_ANIMAL_DATA_TOTAL__OOP_VISITS = 17,
        MICRO_ANIMAL_DATA_TOTAL__OOP_TOTAL_VISIT_TIME = 18,
        MICRO_ANIMAL_DATA_TOTAL__ELECTRONIC_ID = 19,
        MICRO_ANIMAL_DATA_TOTAL__NO_TOTAL = 20,
    }

    /// <summary>
    /// Species codes 0 to 2, compared with ==; COWS is 0.
    /// </summary>
    [Flags]
    public enum MICRO_ANIMAL_TYPES : ushort
    {
        MICRO_ANIMAL_TYPE__COWS = 0,
        MICRO_ANIMAL_TYPE__SHEEP = 1,
        MICRO_ANIMAL_TYPE__GOATS = 2,
    }

    /// <summary>
    /// MPC_M2BUS_UNIT combines MMCR and MM80 for mask tests, while the codes 0 to 3 are plain
    /// values.
    /// </summary>
    [Flags]
    public enum MILKING_POINT_CONTROL_TYPE : ushort
    {
        MPC_MERIDIAN_NONE = 0,
        MPC_MERIDIAN_ORIEL = 1,
        MPC_MERIDIAN_MILK_METER = 2,
        MPC_M2BUS_UNIT__OLD_UNUSED = 3,
        MPC_M2BUS_UNIT__MMCR = 4,
        MPC_M2BUS_UNIT__MM80 = 8,
        /// <summary>
        /// 8|4 = 12, so (value &amp; MPC_M2BUS_UNIT) != 0 matches either M2Bus unit type.
        /// </summary>
        MPC_M2BUS_UNIT = MPC_M2BUS_UNIT__MM80 | MPC_M2BUS_UNIT__MMCR,

    }

    /// <summary>
    /// NONE is 0, and the other two codes are separate bits 1 and 2.
    /// </summary>
    [Flags]
    public enum MILK_PUMP_CONTROL_TYPES : ushort
    {
        MILK_PUMP_CONTROL_TYPE_NONE = 0,
        MILK_PUMP_CONTROL_TYPE_MERIDIAN = 1,
        MILK_PUMP_CONTROL_TYPE_M2BUS = 2,
    }

    /// <summary>
    /// Plain enumeration of three states with no [Flags].
    /// </summary>
    public enum MPC_STATE_AFTER_SCAN_TYPES : ushort
    {
        MPC_STATE_AFTER_SCAN_TYPES__UNCHANGED = 0,
        MPC_STATE_AFTER_SCAN_TYPES__NO_COW = 1,
        MPC_STATE_AFTER_SCAN_TYPES__SCANNING = 2,
    }

    /// <summary>
    /// Attention kinds are consecutive codes 0 to 15, so each entry carries exactly one kind and
    /// members must not be ORed together.
    /// </summary>
    [Flags]
    public enum OOP_ATTENTION_TYPE : ushort
    {
        OOP_ATTENTION_TYPE__EMPTY = 0,
        OOP_ATTENTION_TYPE__INTERFACE_ERROR = 1,
        OOP_ATTENTION_TYPE__FEEDER_ERROR = 2,
        OOP_ATTENTION_TYPE__ANTENNA_ERROR = 3,
        OOP_ATTENTION_TYPE__READER_MISSING = 4,
        OOP_ATTENTION_TYPE__INTERFACE_MISSING = 5,
        OOP_ATTENTION_TYPE__INTERFACE_FOR_STALL_MISSING = 6,
        OOP_ATTENTION_TYPE__UNLINKED_ANIMAL = 7,
        OOP_ATTENTION_TYPE__NO_VISITS_BY_ANIMAL = 8,
        OOP_ATTENTION_TYPE__HIGH_VISIT_COUNT_BY_ANIMAL = 9,
        OOP_ATTENTION_TYPE__HIGH_VISIT_LENGTH_BY_ANIMAL = 10,
        OOP_ATTENTION_TYPE__NO_VISITS_TO_STALL = 11,
        OOP_ATTENTION_TYPE__UNEATEN_FEED = 12,
        OOP_ATTENTION_TYPE__FEED_BIN_LOW = 13,
        OOP_ATTENTION_TYPE__PERIOD_MAXIMUM_FEED_REACHED = 14,
        OOP_ATTENTION_TYPE__READER_MUX_INPUT_ERROR = 15
    }

    /// <summary>
    /// Byte mask with Sunday in bit 0 through Saturday in bit 6, so 1 &lt;&lt; (int)DayOfWeek gives
    /// each day's bit.
    /// </summary>
    [Flags]
    public enum OOP_DISABLED_DAY : byte
    {
        OOP_DISABLED_DAY_SUNDAY = 1,
        OOP_DISABLED_DAY_MONDAY = 2,
        OOP_DISABLED_DAY_TUESDAY = 4,
        OOP_DISABLED_DAY_WEDNESDAY = 8,
        OOP_DISABLED_DAY_THURSDAY = 16,
        OOP_DISABLED_DAY_FRIDAY = 32,
        OOP_DISABLED_DAY_SATURDAY = 64,
        /// <summary>
        /// All seven day bits set (0x7F); bit 7 is unused.
        /// </summary>
        OOP_DISABLED_DAY_EVERYDAY = 127,
    }

    /// <summary>
    /// Feed selection as a plain code: 0 means A only, 1 means A and B.
    /// </summary>
    public enum OOP_FEEDERS : ushort
    {
        OOP_FEEDERS__FEED_A = 0,
        OOP_FEEDERS__FEED_A_AND_B = 1,
    }

    /// <summary>
    /// System kinds: NONE is 0, and the other two are separate bits 1 and 2.
    /// </summary>
    [Flags]
    public enum OOP_SYSTEM_TYPES : ushort
    {
        OOP_SYSTEM_TYPE__NONE = 0,
        OOP_SYSTEM_TYPE__MERIDIAN = 1,
        OOP_SYSTEM_TYPE__M2BUS = 2
    }

    /// <summary>
    /// Parlour layouts are consecutive codes 0 to 6, so compare with == rather than testing bits.
    /// </summary>
    [Flags]
    public enum PARLOUR_TYPE : ushort
    {
        PARLOUR_TYPE_NONE = 0,
        PARLOUR_TYPE_HERRINGBONE_SWING_OVER = 1,
        PARLOUR_TYPE_HERRINGBONE_DOUBLED_UP = 2,
        PARLOUR_TYPE_ROTARY = 3,
        PARLOUR_TYPE_SINGLE_SIDED_HERRINGBONE = 4,
        PARLOUR_TYPE_ABREAST = 5,
        PARLOUR_TYPE_TRIGON = 6,
    }

    /// <summary>
    /// Same layout as MILK_PUMP_CONTROL_TYPES: 0 for none and single bits for the two bus kinds.
    /// </summary>
    [Flags]
    public enum PULSE8_CONTROL_TYPES : ushort
    {
        PULSE8_CONTROL_TYPE_NONE = 0,
        PULSE8_CONTROL_TYPE_MERIDIAN = 1,
        PULSE8_CONTROL_TYPE_M2BUS = 2,
    }

    /// <summary>
    /// Clear policies are codes 0 to 3 and are compared with ==, not combined.
    /// </summary>
    [Flags]
    public enum QSORT_CLEAR_TYPE : ushort
    {
        QSORT_CLEAR_TYPE__MANUAL = 0,
        QSORT_CLEAR_TYPE__WHEN_SORTED = 1,
        QSORT_CLEAR_TYPE__ON_ENTER_WASHING_MODE = 2,
        QSORT_CLEAR_TYPE__AFTER_4_HOURS = 3,
    }

    /// <summary>
    /// The default int type, unlike the ushort-sized enums around it.
    /// </summary>
    public enum ROTARY_FEEDER_TYPE
    {
        ROTARY_FEEDER_TYPE__M2BUS = 0,
        ROTARY_FEEDER_TYPE__MERIDIAN_BUS = 1
    }

    /// <summary>
    /// Byte-sized codes 0 to 2.
    /// </summary>
    public enum ROTARY_PARLOUR_RETENTION_MODE : byte
    {
        ROTARY_PARLOUR_RETENTION_MODE__NONE = 0,
        ROTARY_PARLOUR_RETENTION_MODE__RETAIN_WHEN_MILKING = 1,
        ROTARY_PARLOUR_RETENTION_MODE__RETAIN_WHEN_MANUAL_MILKING = 2,
    }

    /// <summary>
    /// Bit 0 enables the plan and bits 1 to 3 choose filters.
    /// </summary>
    public enum SORTING_GATE_PLAN_MODE : ushort
    {
        SORTING_GATE_PLAN__DISABLED = 0,
        SORTING_GATE_PLAN__ENABLED = 1,
        /// <summary>
        /// FILTER_FLAGS carries no bit and shares 0 with DISABLED, so a mode with none of the
        /// FILTER_MASK bits set reads as FILTER_FLAGS.
        /// </summary>
        SORTING_GATE_PLAN__FILTER_FLAGS = 0,
        SORTING_GATE_PLAN__FILTER_STATUS = 2,
        SORTING_GATE_PLAN__FILTER_GROUP = 4,
        SORTING_GATE_PLAN__FILTER_LOCKED = 8,
        /// <summary>
        /// 2+4+8 = 14; (mode &amp; FILTER_MASK) extracts the filter choice without the enable bit.
        /// </summary>
        SORTING_GATE_PLAN__FILTER_MASK = 2 + 4 + 8
    }

    /// <summary>
    /// Update triggers as plain codes 0 to 2.
    /// </summary>
    public enum SORTING_GATE_PLAN_UPDATE_MODE : ushort
    {
        SORTING_GATE_PLAN_UPDATE_MODE__ON_ANIMAL = 0,
        SORTING_GATE_PLAN_UPDATE_MODE__ON_MILK = 1,
        SORTING_GATE_PLAN_UPDATE_MODE__ON_TIME = 2,
    }

    /// <summary>
    /// Gate kinds as single bits; MERIDIAN_ANY is 1|2 = 3, and M2BUS is bit 2 (value 4).
    /// </summary>
    [Flags]
    public enum SORTING_GATE_TYPE : ushort
    {
        SORTING_GATE_NONE = 0,
        SORTING_GATE_MERIDIAN__V100 = 1,
        SORTING_GATE_MERIDIAN__V400 = 2,
        SORTING_GATE_MERIDIAN_ANY = SORTING_GATE_MERIDIAN__V100 | SORTING_GATE_MERIDIAN__V400,
        SORTING_GATE_M2BUS = 4
    }
}
