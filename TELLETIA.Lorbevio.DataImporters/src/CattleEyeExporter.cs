namespace TELLETIA.Lorbevio.DataImporters
{
    using System;
    using System.Linq;
    using System.Text;
    using TELLETIA.Micro.Data;
    using System.IO;
    using TELLETIA.Localization;
    using System.Windows.Forms;

    /// <summary>
    /// Exports sort gate sightings of a cow collection as cattleeye data
    /// </summary>
    public class CattleEyeExporter : DataImporter
    {
        private DosCowDataImportFilter importFilter;

        /// <summary>
        /// Constructor for CattleEyeExporter
        /// </summary>
        /// <param name="animals">Cow collection to export data from</param>
        /// <exception cref="ArgumentNullException">A reference to an AnimalCollection must be given to the constructor
        /// of all DataImporters</exception>
        public CattleEyeExporter(AnimalCollection animals)
            : base(animals)
        {
            // Filters come from the backup package when the collection was loaded from one, so the
            // export uses the same filter as that package instead of the file-based settings.
            DosCowDataImportFilterCollection filters = null;
            if(animals.IsBackupPackage)
            {
                filters = DosCowDataImportFilterCollection.FromBackupPackage(animals.FilePath);
            }
            else
            {
                filters = DosCowDataImportFilterCollection.FromFile();
            }

            this.importFilter = filters.ImportDialogFilter;
        }
        /// <summary>
        /// Constructor for CattleEyeExporter
        /// </summary>
        /// <param name="animals">Cow collection to export data from</param>
        /// <param name="filter">import filter used</param>
        /// <exception cref="ArgumentNullException">A reference to an AnimalCollection must be given to the constructor
        /// of all DataImporters</exception>
        public CattleEyeExporter(AnimalCollection animals, DosCowDataImportFilter filter)
            : base(animals)
        {
            // The filter is stored as given; this constructor does not check it for null.
            this.importFilter = filter;
        }

        /// <summary>
        /// Processes one csv line; no data is added to the cow collection
        /// </summary>
        /// <param name="csvLineData">One csv line from data file</param>
        public void ProcessCSVLine(string csvLineData) 
        {
            // The line is only split and counted; nothing is added to the collection, so Import
            // reads the file without changing any animal.
            int columns = csvLineData.Replace("\"", String.Empty).Split(',').Length;
        }

        /// <summary>
        /// Reads all lines of the given file
        /// </summary>
        public override void Import(string path) 
        {
            if(!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            using(StreamReader sr = new StreamReader(File.OpenRead(path), Encoding.ASCII))
            {
                // The first line is skipped as a header row.
                sr.ReadLine();

                try
                {
                    // Saves stay disabled while lines are read and are enabled again after the
                    // reader closes, or before a failed read is reported. They are disabled only
                    // once the file is open and its header read, so a file that can't be read
                    // leaves them on.
                    this.iAnimalCollection.DisableSaves();

                    String line;
                    while((line = sr.ReadLine()) != null) 
                    {
                        // Progress is the byte position of the underlying stream, which runs ahead
                        // of the line just read because the reader buffers; it reaches the file
                        // length before the last lines are processed.
                        this.OnProgresschanged(sr.BaseStream.Position, sr.BaseStream.Length);
                        this.ProcessCSVLine(line);
                        // Keeps the Windows Forms UI responsive during a long read on the UI
                        // thread.
                        Application.DoEvents();
                    }
                }
                catch
                {
                    // Any failure while reading or processing a line surfaces as a
                    // FileFormatException, and the original exception is dropped.
                    this.iAnimalCollection.EnableSaves();
                    throw new FileFormatException();
                }
                
                
                sr.BaseStream.Close();
                sr.Close();
            }

            this.iAnimalCollection.EnableSaves();
        }

        /// <summary>
        /// Performs data export of sort gate sightings from cow collection
        /// </summary>
        public override void Export(string path)
        {
            try
            {
                // Animals whose last sort-gate sighting is not after 1970-01-01 are treated as
                // never seen and are left out.
                DateTime epoch = new DateTime(1970, 1, 1, 0,0,0);

                using(StreamWriter sw = new StreamWriter(path, false, Encoding.ASCII))
                {
                    sw.WriteLine("BRAND,EID,GATE,TIMESTAMP");
                    for(int i=0; i < this.iAnimalCollection.Count; i++)
                    {
                        Animal a = this.iAnimalCollection[i];
                        if(a.DateLastSeenBySortGate > epoch)
                        {
                            // The gate column is always 1; the timestamp uses the sortable format,
                            // e.g. 2021-03-05T06:30:00.
                            sw.WriteLine(String.Format("{0},{1},1,{2:s}", 
                                a.BrandNumber,
                                a.TagCode,
                                a.DateLastSeenBySortGate));
                        }
                        this.OnProgresschanged(i, this.iAnimalCollection.Count);
                    }
                    sw.Close();
                }
            }
            catch
            {
                // Any failure, including one partway through writing, is shown as a message box
                // and not rethrown, so the file may be left partly written.
                MessageBox.Show(
                    LocaleManager.GetUIString("MilkYieldDataExporter_Error_CouldNotWriteToFile"),
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Gets a configured instance of OpenFileDialog
        /// </summary>
        public override OpenFileDialog  FileDialog
        {
            get
            {
                OpenFileDialog ofd = base.FileDialog;
                ofd.Filter = LocaleManager.GetUIString("MilkYieldDataExporter_OpenFileDialog_Filter");
                ofd.Title = LocaleManager.GetUIString("MilkYieldDataExporter_OpenFileDialog_Title");

                return ofd;
            }
        }

        /// <summary>
        /// Gets the selfexplaining name of this DataImporter
        /// </summary>
        public override string ToString()
        {
            return LocaleManager.GetUIString("CattleEyeExporter_Name");
        }
    }
}
