namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Blocks IDs as defined by the Taurus Standard Link 2.0 protocol.
    /// </summary>
    public enum TaurusBlockID
    {
        /// <summary>
        /// Representing "not set".
        /// </summary>
        None = 0,

        /// <summary>
        /// Representing "Header Standaard Link 2.0".
        /// </summary>
        HeaderStandardLink20 = 201861,

        /// <summary>
        /// Representing "General Cow".
        /// </summary>
        GeneralCow = 201863,

        /// <summary>
        /// Representing "Synchronization".
        /// </summary>
        Synchronization = 201862,

        /// <summary>
        /// Representing "Feed per Cow".
        /// </summary>
        FeedPerCow = 201865,

        /// <summary>
        /// Representing "Milk Yield per Cow".
        /// </summary>
        MilkYieldPerCow = 201866,

        /// <summary>
        /// Representing "Alert".
        /// </summary>
        Alert = 201864
    }
}
