namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Synchronisation types as defined by the Taurus Standard Link 2.0 protocol.
    /// </summary>
    public enum TaurusSynchronisationType
    {
        /// <summary>
        /// Representing "not set".
        /// </summary>
        None = 0,
        /// <summary>
        /// Representing "remove".
        /// </summary>
        Remove = 1,

        /// <summary>
        /// Representing "add".
        /// </summary>
        Add = 2,

        /// <summary>
        /// Representing "change".
        /// </summary>
        Change = 3
    }
}
