using TELLETIA.Micro.Data;
using TELLETIA.Localization;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;

namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    ///   Importer for CCF version 1 data
    /// </summary>
    public class CCFCowDataImporter
        : DataImporter
    {
        /// <summary>Main constructor</summary>
        /// <param name="collection"></param>
        public CCFCowDataImporter(AnimalCollection collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Import animal collection data from a specified import file path
        /// </summary>
        /// <param name="path">Path to import file</param>
        public override void Import(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            using (FileStream fileStream = new FileStream(path, FileMode.Open))
            {
                BinaryFormatter f = new BinaryFormatter(null,
                    new StreamingContext(StreamingContextStates.File));
                f.Binder = new AnimalCollectionSerializationBinder();

                // Saves are held off once the file has been read, so a file that cannot be read
                // leaves them as they were.
                AnimalCollection tmpc = (AnimalCollection)f.Deserialize(fileStream);
                iAnimalCollection.DisableSaves();

                for (int i = 0; i < tmpc.Count; i++)
                {
                    //Check to see if Animal exists
                    Animal a = tmpc[i];
                    int index = iAnimalCollection.IndexOf(a);
                    if (index == -1)
                    {
                        iAnimalCollection.Add(a);
                    }
                    else
                    { //If it does then overwrite it
                        iAnimalCollection[index] = a;
                        a.InitialiseAnimalHistoryEventCollection(iAnimalCollection.MedicineCollection);
                    }
                    a.OnChanged("Import");
                    OnProgresschanged(i, tmpc.Count);
                }
                fileStream.Close();
                iAnimalCollection.EnableSaves();
            }
        }

        /// <summary>
        ///   Export animal data to a specified file path
        /// </summary>
        /// <param name="path">File path to export to</param>
        public override void Export(string path)
        {
            try
            {
                using (FileStream fileStream = new FileStream(path, FileMode.Create))
                {
                    BinaryFormatter f = new BinaryFormatter(null,
                       new StreamingContext(StreamingContextStates.File));
                    f.Serialize(fileStream, iAnimalCollection);
                    fileStream.Close();
                }
            }
            catch
            {
                MessageBox.Show(
                    LocaleManager.GetUIString("DataImporterForm_Messages_FileOpenWriteError"),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///   Get the file open dialog for importing
        /// </summary>
        public override OpenFileDialog FileDialog
        {
            get
            {
                OpenFileDialog ofd = base.FileDialog;
                ofd.Filter = LocaleManager.GetUIString("CCFCowDataImporter_OpenFileDialog_Filter");
                ofd.Title = LocaleManager.GetUIString("CCFCowDataImporter_OpenFileDialog_Title");
                return ofd;
            }
        }

        /// <summary>
        ///   Get textual representation of the importer
        /// </summary>
        /// <returns>Importer name</returns>
        public override string ToString()
        {
            return LocaleManager.GetUIString("CCFCowDataImporter_Name");
        }
    }
}
