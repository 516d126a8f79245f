/*
 * Describes attention alerts raised by feeding stalls. One enumeration holds feeder error codes
 * and another holds alert types, grouped as interface, animal and other issues. A record places
 * each alert by stall and board and may carry an animal, a tag and a feed amount. Its two
 * predicates sort an alert so callers can tell animal problems from feeder faults.
 */
using System;

namespace TELLETIA.Micro.PremiumServices.Cloud
{
    /// <summary>
    /// The values are sparse: low codes up to 14, then a block from 0x80. A number not listed here
    /// still casts to this enum but matches no named member.
    /// </summary>
    public enum CloudOOPFeederError
    {
        NoError = 0,
        OutputDriver_UnderVoltage = 3,
        OutputDriver_ShortToBatAtOut1Out2 = 5,
        OutputDriver_ShortToGndOut1BatAtOut2 = 6,
        OutputDriver_ShortToBatAtOut2 = 7,
        OutputDriver_ShortToBatOut1GndAtOut2 = 9,
        OutputDriver_ShortToGndAtOut1Out2 = 10,
        OutputDriver_ShortToGndAtOut2 = 11,
        OutputDriver_OpenLoad = 12,
        OutputDriver_ShortToBatAtOut1 = 13,
        OutputDriver_ShortToGndAtOut1 = 14,
        OutputDriver_MotorRunning = 0x80,
        OutputDriver_ParkingRingMoveOffTimeout = 0x81,
        OutputDriver_ParkingRingRunTimeout = 0x82,
        OutputDriver_OverTemp = 0x83,
        OutputDriver_CommsError = 0x84,
    }

    public enum CloudOOPAttentionType
    {
        /// <summary>
        /// Members after None are numbered by their order, so inserting or reordering one shifts
        /// every later value.
        /// </summary>
        None = 0,
        //
        // interface issues
        InterfaceError,
        FeederError,
        AntennaError,
        ReaderMissing,
        InterfaceMissing,
        InterfaceForStallMissing,
        //
        // animal issues
        UnlinkedAnimal,
        NoVisitsByAnimal,
        HighVisitCountForAnimal,
        HighVisitLengthForAnimal,
        //
        // other issues
        NoVisitsToStall,
        AnimalHasUneatenFeed,
        FeedBinLow,
        PeriodMaximumAnimalFeed,
        ReaderMuxInputError
    }

    public class CloudOOPAttention
    {
        public int OOPAttentionID { get; set; }
        public CloudOOPAttentionType Type { get; set; }
        public DateTime TimeStamp { get; set; }
        public int Stall { get; set; }
        public int Board { get; set; }
        public int Extra { get; set; }
        public string AnimalUniqueID { get; set; }
        public float Feed { get; set; }
        public string ElectronicID { get; set; }

        /// <summary>
        /// AnimalHasUneatenFeed and PeriodMaximumAnimalFeed count as animal errors even though the
        /// enum lists them under other issues.
        /// </summary>
        public bool IsAnimalError()
        {
            return Type == CloudOOPAttentionType.UnlinkedAnimal ||
                Type == CloudOOPAttentionType.NoVisitsByAnimal ||
                Type == CloudOOPAttentionType.HighVisitCountForAnimal ||
                Type == CloudOOPAttentionType.HighVisitLengthForAnimal ||
                Type == CloudOOPAttentionType.AnimalHasUneatenFeed ||
                Type == CloudOOPAttentionType.PeriodMaximumAnimalFeed;
        }

        /// <summary>
        /// Only FeederError counts here; InterfaceError, AntennaError and the other interface
        /// issues return false.
        /// </summary>
        public bool IsFeederError()
        {
            return Type == CloudOOPAttentionType.FeederError;
        }
    }
}
