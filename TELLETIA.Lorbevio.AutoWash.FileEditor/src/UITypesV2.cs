/*
 * Defines the value types behind an auto-wash program: the board type, each step's 32-bit output
 * and input word, its one-byte header, its bus-device and cycle flag words, the editor page index
 * and the vacuum pump settings. A step header joins an end condition in its high bits with a
 * source in its low nibble. Several names share one value, so two different names can compare
 * equal.
 */
using System;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    #region FLAGS

    /// <summary>
    /// Unknown is 0xFFFF, with every bit set, rather than zero, so a default value of 0 matches no
    /// named board.
    /// </summary>
    public enum AutoWashBoardType : ushort
    {
        HALTYPE_PLANTWASHER_UNKNOWN = 0xFFFF,
        HALTYPE_PLANTWASHER_PRO     = 0x0001,
        HALTYPE_PLANTWASHER_365     = 0x0002,
    };

    /// <summary>
    /// Bits 0–23 hold outputs and LEDs, bits 24–27 hold INPUT states and bits 28–31 hold pumps, so
    /// every bit of the uint is used. 0x80000000 fits only because the base type is unsigned.
    /// </summary>
    [Flags] public enum AutoWashProgramOutputs : uint
    {
        OUTPUT_ALL_OFF          = 0x00000000,
        OUTPUT_HOT_WATER_1      = 0x00000001,
        OUTPUT_HOT_WATER_2      = 0x00000002,
        OUTPUT_COLD_WATER       = 0x00000004,
        OUTPUT_WASH_LINE_VB     = 0x00000008,
        OUTPUT_DRAIN            = 0x00000010,
        OUTPUT_DIVERTER         = 0x00000020,
        OUTPUT_SEPARATION       = 0x00000040,
        OUTPUT_END_OF_WASH      = 0x00000080,
        OUTPUT_VAC_PUMP_1       = 0x00000100,
        OUTPUT_VAC_PUMP_2       = 0x00000200,
        OUTPUT_VAC_PUMP_3       = 0x00000400,
        OUTPUT_VAC_PUMP_STOP    = 0x00000800,
        OUTPUT_MILK_PUMP_1      = 0x00001000,
        OUTPUT_MILK_PUMP_2      = 0x00002000,
        OUTPUT_AIR_BLAST        = 0x00004000,
        OUTPUT_PULSATION        = 0x00008000,
        OUTPUT_AUTO_DRAIN       = 0x00010000,
        OUTPUT_1                = 0x00020000,
        OUTPUT_2                = 0x00040000,
        OUTPUT_3                = 0x00080000,
        MILKING_LED             = 0x00100000,
        WASHING_LED             = 0x00200000,
        OUTPUT_SSR_1            = 0x00400000,
        OUTPUT_SSR_2            = 0x00800000,
        INPUT_WASH_TROUGH_LOCK  = 0x01000000,
        INPUT_MILK_LINE_LOCK    = 0x02000000,
        INPUT_1                 = 0x04000000,
        INPUT_2                 = 0x08000000,

        OUTPUT_PUMP_1               = 0x10000000,
        OUTPUT_PUMP_2               = 0x20000000,
        OUTPUT_PUMP_3               = 0x40000000,
        OUTPUT_PUMP_4               = 0x80000000,
        /// <summary>
        /// Equals 0x700: all three vacuum pumps, but not OUTPUT_VAC_PUMP_STOP (0x800).
        /// </summary>
        OUTPUT_VAC_PUMPS            = (OUTPUT_VAC_PUMP_1 | OUTPUT_VAC_PUMP_2 | OUTPUT_VAC_PUMP_3),

        /// <summary>
        /// Each _ONLY value has every bit set except the four vacuum bits (0x0F00) and the four
        /// INPUT bits (0x0F000000), with the named pump's bit set again. For example, 0xF0FFF1FF
        /// &amp; 0x0F00 = 0x0100, which is OUTPUT_VAC_PUMP_1, and ALL_OFF leaves that nibble zero.
        /// </summary>
        OUTPUT_VAC_PUMP_1_ONLY      = 0xF0FFF1FF,
        OUTPUT_VAC_PUMP_2_ONLY      = 0xF0FFF2FF,
        OUTPUT_VAC_PUMP_3_ONLY      = 0xF0FFF4FF,
        OUTPUT_VAC_PUMP_STOP_ONLY   = 0xF0FFF8FF,
        OUTPUT_VAC_PUMP_ALL_OFF     = 0xF0FFF0FF,
    };

    /// <summary>
    /// The high bits choose the end condition (0x10 time, 0x40 less, 0x60 more, 0x80 stop). Because
    /// 0x60 contains 0x40, HasFlag(HEADER_UNTIL_LESS) is also true for every MORE header, so mask
    /// with 0x60 and compare the result to tell them apart.
    /// </summary>
    [Flags] public enum AutoWashProgramStepHeader : byte
    {
        HEADER_UNTIL_TIME       = 0x10,
        HEADER_UNTIL_LESS       = 0x40,
        HEADER_UNTIL_MORE       = 0x60,

        HEADER_USER_STOP        = 0x00,
        /// <summary>
        /// HEADER_USER_STOP and HEADER_REMOTE_T1 are both 0, so OR-ing them changes nothing and
        /// each source value is just its low-nibble number.
        /// </summary>
        HEADER_REMOTE_T1        = (HEADER_USER_STOP | 0x00),
        HEADER_REMOTE_T2        = (HEADER_USER_STOP | 0x01),
        HEADER_REMOTE_T3        = (HEADER_USER_STOP | 0x02),
        HEADER_INPUT_1          = (HEADER_USER_STOP | 0x04),
        HEADER_INPUT_2          = (HEADER_USER_STOP | 0x05),
        HEADER_TROUGH_LEVEL     = (HEADER_USER_STOP | 0x08),
        HEADER_VAC_LEVEL        = (HEADER_USER_STOP | 0x09),
        HEADER_CONDUCTIVITY     = (HEADER_USER_STOP | 0x0A),
        HEADER_PUMP             = (HEADER_USER_STOP | 0x0B),
        
        HEADER_STOP             = 0x80,
        HEADER_PAUSE            = (HEADER_STOP | HEADER_UNTIL_TIME),
        /// <summary>
        /// The pause step as GetHeaderString keys it: the same byte, 0x90, as the HEADER_PAUSE
        /// that the default program writes.
        /// </summary>
        HEADER_PAUSE_INC_REMOTE = (HEADER_PAUSE | HEADER_REMOTE_T1),

        /// <summary>
        /// A less-than or greater-than condition on a source. The three temperature probes T1, T2
        /// and T3 are the wash trough, the return water (head) and probe 3 (floor).
        /// </summary>
        HEADER_UNTIL_TROUGH_TEMP_LT     = (HEADER_UNTIL_LESS | HEADER_REMOTE_T1),
        /// <summary>
        /// Since T1 is 0, this is 0x60, the same value as HEADER_UNTIL_MORE. Likewise
        /// HEADER_UNTIL_TROUGH_TEMP_LT equals HEADER_UNTIL_LESS (0x40).
        /// </summary>
        HEADER_UNTIL_TROUGH_TEMP_GT     = (HEADER_UNTIL_MORE | HEADER_REMOTE_T1),
        HEADER_UNTIL_HEAD_TEMP_LT       = (HEADER_UNTIL_LESS | HEADER_REMOTE_T2),
        HEADER_UNTIL_HEAD_TEMP_GT       = (HEADER_UNTIL_MORE | HEADER_REMOTE_T2),
        HEADER_UNTIL_FLOOR_TEMP_LT      = (HEADER_UNTIL_LESS | HEADER_REMOTE_T3),
        HEADER_UNTIL_FLOOR_TEMP_GT      = (HEADER_UNTIL_MORE | HEADER_REMOTE_T3),
        HEADER_UNTIL_TROUGH_LEVEL_LT    = (HEADER_UNTIL_LESS | HEADER_TROUGH_LEVEL),
        HEADER_UNTIL_TROUGH_LEVEL_GT    = (HEADER_UNTIL_MORE | HEADER_TROUGH_LEVEL),
        /// <summary>
        /// 0x40 | 0x09 gives 0x49 here, and the GT form below gives 0x69.
        /// </summary>
        HEADER_UNTIL_VACUUM_VALUE_LT    = (HEADER_UNTIL_LESS | HEADER_VAC_LEVEL),
        HEADER_UNTIL_VACUUM_VALUE_GT    = (HEADER_UNTIL_MORE | HEADER_VAC_LEVEL),
        HEADER_UNTIL_CONDUCTIVITY_LT    = (HEADER_UNTIL_LESS | HEADER_CONDUCTIVITY),
        HEADER_UNTIL_CONDUCTIVITY_GT    = (HEADER_UNTIL_MORE | HEADER_CONDUCTIVITY),
        HEADER_UNTIL_INPUT_1_OFF        = (HEADER_UNTIL_LESS | HEADER_INPUT_1),
        HEADER_UNTIL_INPUT_1_ON         = (HEADER_UNTIL_MORE | HEADER_INPUT_1),
        HEADER_UNTIL_INPUT_2_OFF        = (HEADER_UNTIL_LESS | HEADER_INPUT_2),
        HEADER_UNTIL_INPUT_2_ON         = (HEADER_UNTIL_MORE | HEADER_INPUT_2),
    };

    [Flags]
    public enum AutoWashProgramStepM2BusFlags : ushort
    {
        /// <summary>
        /// Each device takes one bit of the ushort, so a step can select several devices at once.
        /// </summary>
        M2BUS_DEVICE__NONE                      = 0x0000,
        M2BUS_DEVICE__MILK_PUMP                 = 0x0001,
        M2BUS_DEVICE__PULSE8                    = 0x0002,
        M2BUS_DEVICE__POWERFLUSH                = 0x0004,
        M2BUS_DEVICE__AIRBLAST                  = 0x0008,
        M2BUS_DEVICE__MPC                       = 0x0010,
        M2BUS_DEVICE__MM_HUB                    = 0x0020,

        // Useful commands
        M2BUS_DEVICE__ALL_PARLOUR_MILKING       = (M2BUS_DEVICE__MILK_PUMP | M2BUS_DEVICE__PULSE8 | M2BUS_DEVICE__POWERFLUSH | M2BUS_DEVICE__MPC),
        /// <summary>
        /// MILKING is 0x0017, and adding AIRBLAST gives 0x001F. MM_HUB (0x20) is in neither group.
        /// </summary>
        M2BUS_DEVICE__ALL_PARLOUR_WASHING       = (M2BUS_DEVICE__ALL_PARLOUR_MILKING | M2BUS_DEVICE__AIRBLAST),
    }

    [Flags]
    public enum AutoWashProgramStepCycleFlags : ushort
    {
        CYCLE_FLAGS_NONE                        = 0x0000,

        /// <summary>
        /// CONTINUE and NONE are both zero, so HasFlag(CYCLE_FLAGS_MAX_TIME_CONTINUE) is true for
        /// any value. Only a test of bit 0 (MAX_TIME_STOP) tells the two modes apart.
        /// </summary>
        CYCLE_FLAGS_MAX_TIME_CONTINUE           = 0x0000,
        CYCLE_FLAGS_MAX_TIME_STOP               = 0x0001,

        CYCLE_FLAGS_STORE_COND                  = 0x0002,
        CYCLE_FLAGS_CHECK_COND_DIFF             = 0x0004,
    }

    /// <summary>
    /// Members take 0, 1 and 2 in order, so reordering them renumbers the pages.
    /// </summary>
    public enum AutoWashStepEditorPage : int
    {
        Condition = 0,
        Outputs,
        M2BusDevices,
    }

    #endregion

    /// <summary>
    /// Values 0, 1 and 2 are implicit and stored as a ushort.
    /// </summary>
    public enum AutoWashVacuumPumpType : ushort
    {
        VACPUMP_SWITCHED = 0,
        VACPUMP_PULSED,
        VACPUMP_RVS,
    }

    /// <summary>
    /// A mutable value type, so assigning it copies every field. Its default is VACPUMP_SWITCHED
    /// with both speeds 0, and nothing here enforces that MinimumSpeed is no greater than
    /// MaximumSpeed.
    /// </summary>
    public struct AutoWashVacuumPumpSettings
    {
        public AutoWashVacuumPumpType PumpType;
        public UInt16 MinimumSpeed;
        public UInt16 MaximumSpeed;
    }
}
