namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    /// Plain value type: the column indexes default to zero and the Use flags to false when not
    /// set. Each NationalAnimalNumber, GroupNumber or BirthDate column index has meaning only when
    /// its matching Use flag is true. CowNumberColumn and TagCodeColumn carry no flag.
    /// </summary>
    public struct TagDataDiskImporterOptions
    {
        /// <summary>
        /// The index of the column that contains the cow number.
        /// </summary>
        public int CowNumberColumn;

        /// <summary>
        /// The index of the column that contains the tag code.
        /// </summary>
        public int TagCodeColumn;

        /// <summary>
        /// Indicates if a column of national animal numbers is to be used.
        /// </summary>
        public bool UseNationalAnimalNumberColumn;

        /// <summary>
        /// The index of the column that contains the national animal number.
        /// </summary>
        public int NationalAnimalNumberColumn;

        /// <summary>
        /// Indicates if a column of group numbers is to be used.
        /// </summary>
        public bool UseGroupNumberColumn;

        /// <summary>
        /// The index of the column that contains the group number.
        /// </summary>
        public int GroupNumberColumn;

        /// <summary>
        /// Indicates if a column of birth dates is to be used.
        /// </summary>
        public bool UseBirthDateColumn;

        /// <summary>
        /// The index of the column that contains the birth date.
        /// </summary>
        public int BirthDateColumn;
    }
}
