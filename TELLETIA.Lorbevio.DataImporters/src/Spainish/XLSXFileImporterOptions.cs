namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    /// <summary>
    /// The options for the XLSX importer class
    /// </summary>
    public class XLSXFileImporterOptions
    {
        /// <summary>
        /// Gets or sets the sheet name
        /// </summary>
        public string SheetName { get; set; }
    }
}
