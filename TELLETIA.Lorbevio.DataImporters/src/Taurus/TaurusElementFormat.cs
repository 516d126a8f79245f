namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Elements types as defined by the Taurus Standard Link 2.0 protocol.
    /// </summary>
    public enum TaurusElementFormat
    {
        /// <summary>
        /// Representing "Numeric".
        /// </summary>
        Numeric = 0,

        /// <summary>
        /// Representing "Aplhanumeric".
        /// </summary>
        Aplhanumeric = 1,

        /// <summary>
        /// Representing "Date".
        /// </summary>
        Date = 2,

        /// <summary>
        /// Representing "Time".
        /// </summary>
        Time = 3
    }
}
