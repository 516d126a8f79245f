using TELLETIA.Micro.Data;
using TELLETIA.Localization;
using System;
using System.IO;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
	/// <summary>
	/// Links parents from a ';' separated file. Column 1 is the animal's national number, column 4
	/// the mother's and the optional column 5 the father's.
	/// </summary>
	public class ParentDataImporter : DataImporter
	{
        #region New
        public ParentDataImporter(AnimalCollection c)
			: base(c)
		{
		}
        #endregion

        #region Methods
        /// <summary>
        /// A missing file throws FileNotFoundException, and any read error becomes
        /// FileFormatException. The data status is not touched here.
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
                    // Lines under five columns, or lines naming an unknown animal, are skipped.
                    while ((line = reader.ReadLine()) != null)
                    {
                        //  update progress
                        OnProgresschanged(reader.BaseStream.Position, reader.BaseStream.Length);

                        //  split the data in current line into columns on the ; delimeter
                        string[] data = line.Split(new char[] { ';' });

                        //  check if data columns is 5 large like we are expecting    
                        if (data.Length >= 5)
                        {
                            //  try to locate the animal data is about
                            int animal_index = iAnimalCollection.IndexOfNationalAnimalNumber(data[1]);
                            //  if animal was found
                            if (animal_index >= 0)
                            {
                                //  get animal
                                Animal a = iAnimalCollection[animal_index];

                                //  try to locate the animals mother and father refer to
                                int f_index = iAnimalCollection.IndexOfNationalAnimalNumber(data[4]);
                                // A line of exactly five columns has no father column, so the
                                // father index is -1 and only the mother can be set. A found
                                // parent of the wrong sex is not assigned, yet OnChanged still
                                // fires once either number is known.
                                int m_index = data.Length > 5 ? iAnimalCollection.IndexOfNationalAnimalNumber(data[5]) : -1;

                                //  if mother or father was found
                                if (f_index >= 0 || m_index >= 0)
                                {
                                    //  only a female can be set as mother
                                    if (f_index >= 0 && iAnimalCollection[f_index] is FemaleAnimal)
                                        a.Mother = iAnimalCollection[f_index] as FemaleAnimal;

                                    //  only a male can be set as father
                                    if (m_index >= 0 && iAnimalCollection[m_index] is MaleAnimal)
                                        a.Father = iAnimalCollection[m_index] as MaleAnimal;

                                    //  mark animal as changed
                                    a.OnChanged("Import");
                                }
                            }
                        }

                        //  allow forms to process
                        Application.DoEvents();
                    }
                }
                catch (System.Exception)
                {
                    // The original exception is discarded, and callers only see
                    // FileFormatException.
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
            return LocaleManager.GetUIString("ParentDataImporter_Name");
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
