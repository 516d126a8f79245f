using TELLETIA.Micro.Data;
using TELLETIA.Localization;
using System;
using System.IO;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    /// <summary>
    /// Fills in the national number and tag code for animals found by the value in column 1 of a
    /// ';' separated file.
    /// </summary>
    public class SixMonthOldAnimalsImporter : DataImporter
    {
        #region New
        public SixMonthOldAnimalsImporter(AnimalCollection c)
			: base(c)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// A missing file throws FileNotFoundException, and any read error becomes
		/// FileFormatException.
		/// </summary>
		public override void Import(string path)
		{
            //  check if file exists
            if (!System.IO.File.Exists(path))
                throw new FileNotFoundException();

            //  disable saves
            iAnimalCollection.DisableSaves();

            try
            {
            //  open filestream as reader
            using (StreamReader reader = new StreamReader(File.OpenRead(path)))
            {
                //  try to read stream
                try
                {
                    //  read the data StreamReader til its end by reading line and statein while
                    string line;    //  will hold temp lines from data
                    // Lines under three columns are skipped. Column 1 is looked up with IndexOf
                    // after its leading zeros are removed, so 000123 is searched as 123. An
                    // unknown value changes nothing.
                    while ((line = reader.ReadLine()) != null)
                    {
                        //  update progress
                        OnProgresschanged(reader.BaseStream.Position, reader.BaseStream.Length);

                        //  split the data in current line into columns on the ; delimeter
                        string[] data = line.Split(new char[] { ';' });

                        //  check if data columns is large enough to represent a valid record
                        if (data.Length >= 3)
                        {
                            //  try to locate the animal data is about
                            //  strip of first zero on number
                            string s = data[1].TrimStart(new char[] { '0' });
                            //  find animal based on number
                            int animal_index = iAnimalCollection.IndexOf(s);
                            //  if animal was found
                            if (animal_index >= 0)
                            {
                                //  get animal
                                Animal a = iAnimalCollection[animal_index];

                                //  set datastatus to imported
                                a.DataStatus = AnimalDataStatus.Current;

                                //  data = index 2 NIN
                                //  data = index 0 electronic id
                                a.NationalAnimalNumber = data[2];
                                // The lookup key in column 1 is not written back. TagCode takes
                                // column 0 and NationalAnimalNumber takes column 2, replacing the
                                // earlier values.
                                a.TagCode = data[0];

                                //  mark animal as changed
                                a.OnChanged("Import");
                            }
                        }

                        //  allow forms to process
                        Application.DoEvents();
                    }
                }
                catch (System.Exception)
                {
                    throw new FileFormatException();
                }
                finally
                {
                    reader.BaseStream.Close();
                    reader.Close();
                }
            }
            }
            finally
            {
            //  re-enable saves
            iAnimalCollection.EnableSaves();
            }
        }

		public override void Export(string path)
		{
			throw new System.NotSupportedException();
		}

		public override string ToString()
		{
            return LocaleManager.GetUIString("SixMonthOldAnimalsImporter_Name");
        }
		#endregion

		#region Properties
		public override System.Windows.Forms.OpenFileDialog FileDialog
		{
			get
			{
				System.Windows.Forms.OpenFileDialog o = base.FileDialog;
				o.Filter = LocaleManager.GetUIString("CSV_OpenFileDialog_Filter");
				o.Title = LocaleManager.GetUIString("CSV_OpenFileDialog_Title");
				return o;
			}
		}
		#endregion
	}
}
