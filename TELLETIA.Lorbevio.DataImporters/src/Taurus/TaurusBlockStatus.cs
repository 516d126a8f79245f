namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Block statuses as defined by the Taurus Standard Link 2.0 protocol.
    /// </summary>
    public enum TaurusBlockStatus
    {
        /// <summary>
        /// Representing "Header".
        /// </summary>
        Header = 72,

        /// <summary>
        /// Representing "Normal".
        /// </summary>
        Normal = 78,

        /// <summary>
        /// Representing "Faulty".
        /// </summary>
        Faulty = 70
    }
}
