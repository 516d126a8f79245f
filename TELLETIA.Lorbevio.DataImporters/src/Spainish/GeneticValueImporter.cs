using TELLETIA.Micro.Data;
using TELLETIA.Localization;
using System;
using System.IO;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    /// <summary>
    /// Sets genetic values from a ';' separated file, with column 0 as the national animal number
    /// and column 1 as the value. Only animals already in the collection change; nothing is
    /// created.
    /// </summary>
    public class GeneticValueImporter : DataImporter
    {
        #region New
        public GeneticValueImporter(AnimalCollection c)
			: base(c)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// A missing file throws FileNotFoundException before saves are disabled. Saves stay
		/// disabled for the whole read and are re-enabled after the reader is closed, or before a
		/// failed read is reported.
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
                    //  lines that do not hold a known animal are ignored

                    //  create empty temp data variables
                    string line;    //  will hold temp lines from data
                    string[] data;  //  will hold temp columns from data
                    
                    //  read the data StreamReader til its end by reading line and statein while
                    while ((line = reader.ReadLine()) != null)
                    {
                        //  update progress
                        OnProgresschanged(reader.BaseStream.Position, reader.BaseStream.Length);

                        //  split the data in current line into columns on the ; delimeter
                        data = line.Split(new char[] { ';' });

                        //  check if data columns is large enough to represent a valid record
                        if (data.Length >= 2)
                        {
                            //  try to locate the animal data is about
                            int animal_index = iAnimalCollection.IndexOfNationalAnimalNumber(data[0]);

                            //  if animal was found
                            if (animal_index >= 0)
                            {
                                //  get animal
                                Animal a = iAnimalCollection[animal_index];

                                // Only female animals take the value. A matching male is left
                                // alone, and so is any value float.TryParse rejects under the
                                // current culture, such as "1,5" against "1.5".
                                if (a is FemaleAnimal)
                                {
                                    //  get animal as female
                                    FemaleAnimal f = a as FemaleAnimal;

                                    //  convert genetic value to float
                                    float gv = 0.0f;
                                    //  parse the genetic value into a testable value
                                    if (float.TryParse(data[1], out gv))
                                    {
                                        //  set genetic value
                                        a.GeneticValue = gv;

                                        //  set datastatus to imported
                                        f.DataStatus = AnimalDataStatus.Current;

                                        //  mark animal as changed
                                        f.OnChanged("Import");
                                    }
                                }
                            }                            
                        }

                        //  allow forms to process
                        Application.DoEvents();
                    }
                }
                catch (System.Exception)
                {
                    // Every failure in the loop, including from progress handlers or the
                    // collection, surfaces as FileFormatException, and the inner exception is not
                    // kept.
                    throw new FileFormatException();
                }
                finally
                {
                    // This runs before the exception leaves the block. The using statement
                    // disposes the reader again, which does nothing on a closed stream.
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
            return LocaleManager.GetUIString("GeneticValueImporter_Name");
		}
		#endregion

		#region Properties
		/// <summary>
		/// Starts from the base dialog and sets a CSV filter and title from the localized strings.
		/// </summary>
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
