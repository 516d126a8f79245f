using TELLETIA.Micro.Data;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using TELLETIA.Micro.Settings;
using Serilog;

namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    /// Data importer base class
    /// </summary>
    public abstract class DataImporter
    {
        /// <summary>Animal collection to be operated on</summary>
        protected AnimalCollection iAnimalCollection;

        #region Abstract functions to override

        /// <summary>
        ///   Import animal collection data from a specified import file path
        /// </summary>
        /// <param name="path">Path to import file</param>
        public abstract void Import(string path);

        /// <summary>
        ///   Export animal data to a specified file pasth
        /// </summary>
        /// <param name="path">File path to export to</param>
        public abstract void Export(string path);

        #endregion

        /// <summary>
        ///   Main constructor
        /// </summary>
        /// <param name="animals">Animal collection to be imported to or exported from</param>
        public DataImporter(AnimalCollection animals)
        {
            iAnimalCollection = animals;
        }

        #region Events

        /// <summary>
        /// Called when the progress of the import/export changes
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        /// <summary>
        /// Called when the progress of the import/export changes
        /// </summary>
        /// <param name="value">Current progress</param>
        /// <param name="max">Max progress</param>
        protected void OnProgresschanged(long value, long max)
        {
            // An empty file or herd (max 0) has no progress to report.
            if (ProgressChanged != null && max > 0)
            {
                double percentage = 100d;
                percentage /= max;
                percentage *= value;

                ProgressChanged(this, new ProgressChangedEventArgs(Convert.ToInt32(percentage), this));
            }
        }

        #endregion

        /// <summary>
        ///   Get the file open dialog for importing
        /// </summary>
        public virtual OpenFileDialog FileDialog
        {
            get
            {
                return new OpenFileDialog()
                {
                    ShowHelp = false,
                    Multiselect = false,
                    CheckFileExists = true,
                    CheckPathExists = true
                };
            }
        }

        /// <summary>
        /// Backup the file being imported
        /// </summary>
        protected virtual void BackupImportFile(string patern, string path)
        {
            try
            {
                string fileName = string.Format(patern,
                    DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss-FFFF"));
                //Clean up our mess with old backups - the last thing we want
                //is to fluff up our storage space!
                Paths.PruneOldBackups(Paths.GetFolderPath(Paths.FolderPaths.Backups), string.Format(patern, "*"), 50d);

                string newFilePath = Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.Backups), fileName);
                File.Copy(path, newFilePath, true);
                Log.Information($"BackupImportFile: Input file copied to {newFilePath}");
            }
            catch (Exception e)
            {
                Log.Error($"BackupImportFile: Failed to backup import file. Exception: {e.Message}");
            }
        }
    }
}
