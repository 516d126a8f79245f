namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Feed types as defined by the Taurus Standard Link 2.0 protocol.
    /// </summary>
    public enum TaurusFeedType
    {
        /// <summary>
        /// Representing "not set".
        /// </summary>
        None = 0,

        /// <summary>
        /// Representing "in parlour".
        /// </summary>
        InParlour = 1,

        /// <summary>
        /// Representing "out of parlour feed A".
        /// </summary>
        OutOfParlourFeedA = 2,

        /// <summary>
        /// Representing "out of parlour feed B".
        /// </summary>
        OutOfParlourFeedB = 3
    }
}
