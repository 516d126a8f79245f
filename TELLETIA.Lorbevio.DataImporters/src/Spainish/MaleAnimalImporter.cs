using TELLETIA.Micro.Data;
using TELLETIA.Localization;
using System;
using System.IO;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    /// <summary>
    /// Imports male animals from a ';' separated file. It uses column 4 for the national animal
    /// number, 5 for the tag code, 8 for the birth date and 13 for the leaving date.
    /// </summary>
    public class MaleAnimalImporter : DataImporter
    {
        #region New
        public MaleAnimalImporter(AnimalCollection c)
			: base(c)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// A missing file throws FileNotFoundException, and any error while reading becomes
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
                    // Header lines, lines with fewer than 14 columns and lines with a leaving date
                    // in column 13 are skipped. So is a known number that belongs to a non-male.
                    // An unknown number shorter than five characters gets a temporary male. A
                    // longer one gives a derived tag code: the fifth-last character plus the last
                    // three, so X123456789 gives 5789. If a female holds that code, a temporary
                    // male is made; a male is reused; no match creates a new male.
                    while ((line = reader.ReadLine()) != null)
                    {
                        //  update progress
                        OnProgresschanged(reader.BaseStream.Position, reader.BaseStream.Length);

                        //  skip summary lines
                        bool isSummaryLine = false;
                        // The test is a substring match on the whole line. Any line holding one of
                        // these words is skipped, whatever column the word is in.
                        string[] isSummaryLineTests = new string[] {
                            "N? MUESTRA",
                            "PROPIETARIO",
                            "SIGLA",
                            "FECHA ANALISIS",
                            "IDENTIFICACION",
                            "BOLO",
                            "SEXO",
                            "SEM",
                            "FECHA NACIM",
                            "GENOTIPO",
                            "PADRE",
                            "MADRE",
                            "FECHA BAJA"
                        };
                        foreach (string t in isSummaryLineTests) if (line.Contains(t)) { isSummaryLine = true; break; }

                        //  not a summyary -> process
                        if (!isSummaryLine)
                        {
                            //  split the data in current line into columns on the ; delimeter
                            string[] data = line.Split(new char[] { ';' });

                            //  check if data columns is 14 large and if the index 14 column um database is empty (no leaving date)
                            if (data.Length >= 14)
                            {
                                //  check if animal have left the database
                                if (data[13].Length > 0)
                                    //  always skip animals that have left the database according to origin database
                                    continue;

                                //  get the national animal number identification string
                                string nin = data[4];

                                //  try to locate the animal data is about
                                int animal_index = iAnimalCollection.IndexOfNationalAnimalNumber(nin);

                                //  male animal
                                MaleAnimal ma = null;

                                //  if animal was not found
                                if (animal_index < 0)
                                {
                                    //  check if nin is a tag code (indicated by length below 5)
                                    if (nin.Length < 5)
                                    {
                                        //  create temp animal
                                        animal_index = iAnimalCollection.CreateTemporaryMaleAnimal();

                                        //  get animal
                                        ma = iAnimalCollection[animal_index] as MaleAnimal;
                                    }
                                    else
                                    {
                                        //  create possible tag code for animal
                                        string tag_code = $"{nin[nin.Length - 5]}{nin.Substring(nin.Length - 3)}";

                                        //  try to locate en existing animal
                                        animal_index = iAnimalCollection.IndexOf(tag_code);

                                        //  animal was found
                                        if (animal_index != -1)
                                        {
                                            //  if animal is a female animal we have to create a temp male animal
                                            if (iAnimalCollection[animal_index] is FemaleAnimal)
                                            {
                                                //  create temp male animal
                                                animal_index = iAnimalCollection.CreateTemporaryMaleAnimal();
                                            }

                                            //  get animal
                                            ma = iAnimalCollection[animal_index] as MaleAnimal;
                                        }
                                        else
                                        {
                                            //  create an animal so we can set the new details
                                            ma = new MaleAnimal(tag_code);
                                        }
                                    }
                                }
                                else
                                {
                                    //  skip animals that are not males
                                    if (!(iAnimalCollection[animal_index] is MaleAnimal))
                                        continue;

                                    //  get animal
                                    ma = iAnimalCollection[animal_index] as MaleAnimal;
                                }

                                //  set datastatus to imported
                                ma.DataStatus = AnimalDataStatus.Current;

                                //  valid animal set national animal number, tag code & birthdate
                                ma.NationalAnimalNumber = data[4];
                                // Temporary animals come back with a real index. Only a male made
                                // from the derived tag code still has index -1 and is added below.
                                // Column 5 replaces the tag code in every case.
                                ma.TagCode = data[5];
                                // On failure TryParse sets its result to DateTime.MinValue, but
                                // only a successful parse is assigned. An unreadable date
                                // therefore keeps the stored birth date.
                                DateTime birthdate = DateTime.Now;
                                if (DateTime.TryParse(data[8], out birthdate))
                                    ma.BirthDate = birthdate;

                                //  mark animal as changed
                                ma.OnChanged("Import");

                                //  if animal was not found we will add the animal to our collection
                                if (animal_index == -1)
                                    iAnimalCollection.Add(ma);
                            }

                            //  allow forms to process
                            Application.DoEvents();
                        }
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
            return LocaleManager.GetUIString("MaleAnimalImporter_Name");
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
