namespace TELLETIA.Lorbevio.DataImporters
{
    using System;
    using System.Linq;
    using TELLETIA.Micro.Data;
    using TELLETIA.Micro.Data.Serialization;
    using TELLETIA.Localization;
    using System.Windows.Forms;

    /// <summary>
    /// Merges milk yield data into a cow collection from binary data file
    /// </summary>
    public class LactationsBinDataMerger : DataImporter
    {
        /// <summary>
        /// Constructor for LactationsBinDataMerger
        /// </summary>
        /// <param name="c">Cow collection to merge data to</param>
        /// <exception cref="ArgumentNullException">A reference to an AnimalCollection must be given to the constructor
        /// of all DataImporters</exception>
        public LactationsBinDataMerger(AnimalCollection c)
            : base(c)
        {
        }

        /// <summary>
        /// Performs data import from all currently scheduled sources to cow collection
        /// </summary>
        public override void Import(string path) 
        {
            // The whole file is handed to the serializer, which merges lactation data into this
            // collection; no progress events are raised and saves are not disabled here.
            new LactationDataSerializer(iAnimalCollection).MergeLactationDataFromBinary(path);
        }

        /// <summary>
        /// Data exportation isn't supported
        /// </summary>
        /// <param name="path">ignored</param>
        public override void Export(string path)
        {
            // Export is always rejected, so callers must offer this importer only for reading.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets a configured instance of OpenFileDialog
        /// </summary>
        public override OpenFileDialog FileDialog
        {
            get
            {
                // Starts from the base dialog settings and replaces only the filter and title with
                // this importer's localized strings.
                OpenFileDialog ofd = base.FileDialog;
                ofd.Filter = LocaleManager.GetUIString("LactationsBinDataMerger_OpenFileDialog_Filter");
                ofd.Title = LocaleManager.GetUIString("LactationsBinDataMerger_OpenFileDialog_Title");

                return ofd;
            }
        }

        /// <summary>
        /// Gets the selfexplaining name of this DataImporter
        /// </summary>
        public override string ToString()
        {
            return LocaleManager.GetUIString("LactationsBinDataMerger_Name");
        }
    }
}
