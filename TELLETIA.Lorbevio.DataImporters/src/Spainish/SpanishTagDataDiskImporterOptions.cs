namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    /// <summary>
    /// Holds only the national animal number column, with no cow number or tag code column.
    /// </summary>
    public struct SpanishTagDataDiskImporterOptions
    {
        /// <summary>
        /// The index of the column that contains the national animal number.
        /// </summary>
        public int NationalAnimalNumberColumn;
    }
}
