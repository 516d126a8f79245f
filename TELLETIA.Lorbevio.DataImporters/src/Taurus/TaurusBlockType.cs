namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Block types as defined by the Taurus Standard Link 2.0 protocol.
    /// </summary>
    public enum TaurusBlockType
    {
        /// <summary>
        /// Representing "Definition".
        /// </summary>
        Definition = 68,

        /// <summary>
        /// Representing "Value".
        /// </summary>
        Value = 86,

        /// <summary>
        /// Representing "End of Logical File".
        /// </summary>
        EndOfLogicalFile = 69,

        /// <summary>
        /// Representing "Comment".
        /// </summary>
        Comment = 67,

        /// <summary>
        /// Representing "Physical End of File".
        /// </summary>
        PhysicalEndOfFile = 90,

        /// <summary>
        /// Representing "Request".
        /// </summary>
        Request = 82
    }
}
