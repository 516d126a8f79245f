/*
 * Imports a comma-separated tag data file into the animal collection as female animals. The first
 * line goes to an options form that picks the national animal number column. After OK the stream
 * is rewound and every line, the first included, is read. Each number yields a brand tag and an
 * electronic id, and is then added, matched to an existing animal by number, or logged when all 26
 * brands are taken. Errors are shown in a message box rather than thrown, and the collection is
 * saved on every exit, cancel included.
 */
using TELLETIA.Micro.Data;
using TELLETIA.Localization;
using TELLETIA.Micro.Identification;
using TELLETIA.Micro.Settings;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
	public class SpanishTagDataDiskImporter : DataImporter
	{
        #region New
        public SpanishTagDataDiskImporter(AnimalCollection c)
			: base(c)
		{
		}
		#endregion

		#region Methods
		public override void Import(string path)
		{
			try
			{
				using (FileStream filestream = new FileStream(path, FileMode.Open))
				{
					StreamReader reader = new StreamReader(filestream);

					SpanishTagDataDiskImporterOptionsForm f = new SpanishTagDataDiskImporterOptionsForm(reader.ReadLine());
					if (f.ShowDialog() != DialogResult.OK)
						return;

					//  new
					SpanishTagDataDiskImporterOptions options = f.Options;
					int nin_col = options.NationalAnimalNumberColumn;

					//  reset to beginning of stream to keep 1st line
					filestream.Seek(0, SeekOrigin.Begin);
					// The first reader may have buffered more than one line, so a fresh reader is
					// made after rewinding to read from the true start.
					reader = new StreamReader(filestream);

					//  disable savess
					iAnimalCollection.DisableSaves();

					while (reader.Peek() >= 0)
					{
						// Quotes are removed before splitting, so a quoted field holding a comma
						// becomes two columns.
						string[] line = reader.ReadLine().Replace("\"", "").Split(new char[] { ',' });

                        if (line.Length == 0)
                            continue;

                        // Lines too short to hold the chosen column are skipped rather than
                        // indexed out of range.
                        if (line.Length <= nin_col)
                            continue;

                        if (line[options.NationalAnimalNumberColumn].Length == 0)
                            continue;

                        // Upper-casing lets lowercase country letters match an alpha-2 code.
                        string nin = line[options.NationalAnimalNumberColumn].ToUpper();
                        
                        if (nin.Length >= 5)
                        {
                            // Brands A to Z are tried in turn with the same last five characters;
                            // the first free tag or the first animal already holding this number
                            // ends the search.
                            for (char c = 'A'; c <= 'Z'; c++)
                            {
                                string tag = string.Format("{0}{1}", c, nin.Substring(nin.Length - 5, 5));

                                string country_numer = "0000";
                                if (nin.Length >= 2)
                                {
                                    // The first two characters are looked up as an ISO 3166
                                    // alpha-2 code; an unknown code or a failed lookup leaves
                                    // 0000.
                                    try
                                    {
                                        ISO3166Country country = ISO3166.FromAlpha2(nin.Substring(0, 2));
                                        if (country is null == false)
                                            country_numer = string.Format("{0:0000}", country.NumericCode);
                                    }
                                    catch { }
                                }

                                // Example: ES0123456789 gives 0724 plus 0123456789 padded to
                                // 000123456789, so 0724000123456789, and the first tag tried is
                                // A56789.
                                string electronicid = country_numer + nin.Substring(2, nin.Length - 2).PadLeft(12, '0');

                                int animal_index = iAnimalCollection.IndexOf(tag);
                                if (animal_index == -1)
                                {
                                    iAnimalCollection.Add(new FemaleAnimal(tag, electronicid) { NationalAnimalNumber = nin });
                                    break;
                                }

                                Animal a = iAnimalCollection[animal_index];

                                // The same number means the animal was imported before, so only
                                // its electronic id is refreshed.
                                if (a.NationalAnimalNumber == nin)
                                {
                                    a.TagCode = electronicid;
                                    break;
                                }

                                // Reached only when Z is also held by an animal with another
                                // number.
                                if (c == 'Z')
                                    EventLogWriter.WriteEntry("SpanishTagDataDiskImporter: Error could not import " + nin + " as there were no brands left ot use", EventLogEntryType.Error, EventLogWriterSources.Default);
                            }
                        }

                        OnProgresschanged(reader.BaseStream.Position, reader.BaseStream.Length);
					}

					reader.Close();
					reader.Dispose();
                }
			}
			catch
			{
				// Failures are not rethrown; the user sees this message and the finally block
				// still runs.
				MessageBox.Show(LocaleManager.GetUIString("TagDataDiskImporter_Error_CouldNotProcessFile"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				//  re-enable savess
				iAnimalCollection.EnableSaves();

				//  force save
				iAnimalCollection.Save();
			}
		}

		public override void Export(string path)
		{
			throw new System.NotSupportedException();
		}

		public override string ToString()
		{
            return LocaleManager.GetUIString("SpanishTagDataDiskImporter_Name");
        }
		#endregion

		#region Properties
		public override System.Windows.Forms.OpenFileDialog FileDialog
		{
			get
			{
				System.Windows.Forms.OpenFileDialog o = base.FileDialog;
				o.Filter = LocaleManager.GetUIString("TagDataDiskImporter_OpenFileDialog_Filter");
				o.Title = LocaleManager.GetUIString("TagDataDiskImporter_OpenFileDialog_Title");
				return o;
			}
		}
		#endregion
	}
}
