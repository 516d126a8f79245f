namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Element types as defined by the Taurus Standard Link 2.0 protocol.
    /// </summary>
    public enum TaurusElementType
    {
        /// <summary>
        /// Representing "Designation Data Dictionary".
        /// </summary>
        DesignationDataDictionary = 0,

        /// <summary>
        /// Representing "Calving Date".
        /// </summary>
        CalvingDate = 200042,

        /// <summary>
        /// Representing "Date of Insemination or Mating".
        /// </summary>
        DateOfInseminationOrMating = 200050,

        /// <summary>
        /// Representing "Group Number".
        /// </summary>
        GroupNumber = 200064,

        /// <summary>
        /// Representing "Milk Yield (in kg)".
        /// </summary>
        MilkYieldInKg = 200488,

        /// <summary>
        /// Representing "Temperature".
        /// </summary>
        Temperature = 200489,

        /// <summary>
        /// Representing "Date of Actual Dry Off".
        /// </summary>
        DateOfActualDryOff = 200513,

        /// <summary>
        /// Representing "File Date".
        /// </summary>
        FileDate = 201575,

        /// <summary>
        /// Representing "File Time".
        /// </summary>
        FileTime = 201576,

        /// <summary>
        /// Representing "System Status".
        /// </summary>
        SystemStatus = 201577,

        /// <summary>
        /// Representing "Feeding Cycle".
        /// </summary>
        FeedingCycle = 201579,

        /// <summary>
        /// Representing "Feed Cycle Start Time".
        /// </summary>
        FeedCycleStartTime = 201580,

        /// <summary>
        /// Representing "Milk Yield Cumulative".
        /// </summary>
        MilkYieldCumulative = 201592,

        /// <summary>
        /// Representing "Average Milking Speed".
        /// </summary>
        AverageMilkingSpeed = 201596,

        /// <summary>
        /// Representing "Transmitter Name".
        /// </summary>
        TransmitterName = 201681,

        /// <summary>
        /// Representing "Name Receiver".
        /// </summary>
        NameReceiver = 201682,

        /// <summary>
        /// Representing "Version Number Product".
        /// </summary>
        VersionNumberProduct = 201684,

        /// <summary>
        /// Representing "Data Dictionary Version".
        /// </summary>
        DataDictionaryVersion = 201685,

        /// <summary>
        /// Representing "Date of Birth".
        /// </summary>
        DateOfBirth = 201695,

        /// <summary>
        /// Representing "Milk Yield Date".
        /// </summary>
        MilkYieldDate = 201729,

        /// <summary>
        /// Representing "Heat Date".
        /// </summary>
        HeatDate = 201743,

        /// <summary>
        /// Representing "Electronic ID".
        /// </summary>
        ElectronicID = 201812,

        /// <summary>
        /// Representing "Feed Ration".
        /// </summary>
        FeedRation = 201828,

        /// <summary>
        /// Representing "Maximum Milking Speed".
        /// </summary>
        MaximumMilkingSpeed = 201830,

        /// <summary>
        /// Representing "Residual Feed".
        /// </summary>
        ResidualFeed = 201831,

        /// <summary>
        /// Representing "Maximum Electronic ID".
        /// </summary>
        MaxElectronicID = 201843,

        /// <summary>
        /// Representing "Maximum Cow Number".
        /// </summary>
        MaxCowNumber = 201844,

        /// <summary>
        /// Representing "Maximum Number of Cows".
        /// </summary>
        MaxNumberOfCows = 201845,

        /// <summary>
        /// Representing "Maximum Group Number".
        /// </summary>
        MaxGroupNumber = 201846,

        /// <summary>
        /// Representing "Maximum Number of Feed Types".
        /// </summary>
        MaxNumberOfFeedTypes = 201847,

        /// <summary>
        /// Representing "MaxFeedTypesParlor".
        /// </summary>
        MaxFeedTypesParlor = 201848,

        /// <summary>
        /// Representing "New Cow Number".
        /// </summary>
        NewCowNumber = 201850,

        /// <summary>
        /// Representing "New Electronic ID".
        /// </summary>
        NewElectronicID = 201851,

        /// <summary>
        /// Representing "Feed Abs in Parlor".
        /// </summary>
        FeedAbsInParlor = 201854,

        /// <summary>
        /// Representing "Feed Proc in Parlor".
        /// </summary>
        FeedProcInParlor = 201855,

        /// <summary>
        /// Representing "Feed Cumulative".
        /// </summary>
        FeedCumulative = 201856,

        /// <summary>
        /// Representing "Increase or Decrease End Value".
        /// </summary>
        IncreaseOrDecreaseEndValue = 201857,

        /// <summary>
        /// Representing "Step Size".
        /// </summary>
        StepSize = 201858,

        /// <summary>
        /// Representing "Feed Type Number".
        /// </summary>
        FeedTypeNumber = 201859,

        /// <summary>
        /// Representing "Stall Number".
        /// </summary>
        StallNumber = 900068,

        /// <summary>
        /// Representing "Attention Code".
        /// </summary>
        AttentionCode = 201895,

        /// <summary>
        /// Representing "Cow Number".
        /// </summary>
        CowNumber = 201896,

        /// <summary>
        /// Representing "Calculated Lactation Product".
        /// </summary>
        CalculatedLactationProduct = 201897,

        /// <summary>
        /// Representing "CodeSynchronisation".
        /// </summary>
        CodeSynchronization = 201898,

        /// <summary>
        /// Representing "Milk Yield Time".
        /// </summary>
        MilkYieldTime = 202513,

        /// <summary>
        /// Representing "Process Computer Type".
        /// </summary>
        ProcessComputerType = 502012,

        /// <summary>
        /// Representing "24 Hour Yield".
        /// </summary>
        TwentyFourHourYield = 201739,

        /// <summary>
        /// Representing "Lactation Number".
        /// </summary>
        LactationNumber = 900058,

        /// <summary>
        /// Representing "Pregnancy Check Result".
        /// </summary>
        PregnancyCheckResult = 900085,

        /// <summary>
        /// Representing "Pregnancy Check Date".
        /// </summary>
        PregnancyCheckDate = 900086,

        /// <summary>
        /// Representing "ShortStallNumber".
        /// </summary>
        ShortStallNumber = 201860,

        /// <summary>
        /// Representing "DDNumberError".
        /// </summary>
        DDNumberError = 201891,

        /// <summary>
        /// Representing "Error Code".
        /// </summary>
        ErrorCode = 190901,

        /// <summary>
        /// Representing "Error Text".
        /// </summary>
        ErrorText = 190905,

        /// <summary>
        /// Representing "Unknown ID", when the elment identifier is not present in the spedfication dictionary.
        /// </summary>
        UnknownID = 1000000001
    }
}
