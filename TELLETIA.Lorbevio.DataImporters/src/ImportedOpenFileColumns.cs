namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    /// The column names of a file that a plug-in importer opens; each importer lists its own.
    /// </summary>
    public class ImportedOpenFileColumns
    {
    }
}
