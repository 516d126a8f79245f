namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    /// Contains options available for importing CIS-Lab result files.
    /// </summary>
    public struct CISLabResultsImporterOptions
    {
        /// <summary>
        /// Indicates if records for non-existing cows are to be created automatically during import.
        /// </summary>
        public bool CreateAnimals;

        /// <summary>
        /// Indicates if milk recordings are to be created during import.
        /// </summary>
        public bool CreateMilkRecordings;
    }
}
