/*
 * Imports female animals from a spreadsheet. Each row gives an animal's number, its mother's tag
 * and a birth date, and the importer either adds the animal to the shared collection or updates
 * the one already there. Import backs the file up, turns collection saves off and lets the user
 * pick a sheet from each sheet's header row. It then walks the data rows, picking a brand for each
 * animal from its number, and FindMother links an existing mother or creates a new one. Once saves
 * are off, the finally block turns them back on, and any failure inside the import surfaces as
 * FileFormatException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using TELLETIA.Micro.Data;
using TELLETIA.Micro.Identification;
using TELLETIA.Micro.Settings;
using TELLETIA.Localization;
using System.Diagnostics;

using ExcelDataReader;
using System.Data;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    public class FelixcanIdentificationFileImporter : DataImporter
    {
        public FelixcanIdentificationFileImporter(AnimalCollection c) : base(c) { }

        /// <summary>
        /// Finds the female under the given tag. When create is true and nothing is found, it adds
        /// a new FemaleAnimal with that tag as its tag code, under the first free candidate brand.
        /// It returns false with mother null for an empty or all-zero tag, when no candidate brand
        /// is free, or when create is false and nothing matches.
        /// </summary>
        private bool FindMother(string tag, out FemaleAnimal mother, bool create = true)
        {
            // Import pads the mother column to 16 characters, so an empty cell arrives as sixteen
            // zeros and is treated here as no mother.
            if (tag.Length > 0 && tag != "0000000000000000")
            {
                int motherIndex = iAnimalCollection.IndexOf(tag);
                if (motherIndex >= 0)
                {
                    // A male under that tag is no mother: false is returned and Mother is left as
                    // it is.
                    mother = iAnimalCollection[motherIndex] as FemaleAnimal;
                    return mother != null;
                }
                else if (create)
                {
                    // Candidate brands, tried in order: the last five characters with leading
                    // zeros dropped, then those five characters after each letter A to Y. The loop
                    // stops before 'Z', giving 26 candidates; tag 0000000000000789 gives 789,
                    // A00789, ..., Y00789. Substring needs at least five characters, which
                    // Import's padding guarantees.
                    List<string> brands = new List<string>();
                    brands.Add(tag.Substring(tag.Length - 5, 5).TrimStart('0'));
                    for (char b = 'A'; b != 'Z'; b++)
                    {
                        brands.Add(string.Format("{0}{1}", b, tag.Substring(tag.Length - 5, 5)));
                    }

                    for (int i = 0; i < brands.Count; i++)
                    {
                        string brand = brands[i];

                        if (iAnimalCollection.IndexOf(brand) == -1)
                        {
                            // The new mother gets only a brand and the tag; no status or birth
                            // date is set.
                            mother = new FemaleAnimal(brand, tag);
                            iAnimalCollection.Add(mother);
                            return true;
                        }
                    }
                }
            }

            // Reached for an empty or all-zero tag, when create is false and nothing matched, or
            // when all 26 candidate brands are already in use.
            mother = null;

            return false;

        }

        /// <summary>
        /// Throws FileNotFoundException before anything is touched, and returns quietly if the user
        /// cancels the options form.
        /// </summary>
        public override void Import(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            try
            {
                // Called before parsing, so it runs even for a file that then fails to import.
                BackupImportFile("Felixcan Identification {0}" + Path.GetExtension(path), path);

                // Stays off for the whole import and is turned back on in the finally block,
                // including when the options form is cancelled.
                iAnimalCollection.DisableSaves();
                XLSXFileImporterOptions result;

                using (var stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    // Auto-detect format, supports:
                    //  - Binary Excel files (2.0-2003 format; *.xls)
                    //  - OpenXml Excel files (2007 format; *.xlsx)
                    using (var excelReader = ExcelReaderFactory.CreateReader(stream))
                    {
                        // Maps each sheet name to its row index 1 joined with commas; the options
                        // form picks from these, and sheets with fewer than two rows are left out.
                        Dictionary<string, string> headerLines = new Dictionary<string, string>();

                        var sheets = excelReader.AsDataSet();
                        string headers = string.Empty;
                        foreach (DataTable sheet in sheets.Tables)
                        {
                            if (sheet.Rows.Count > 1)
                            {
                                headers = string.Empty;
                                foreach (object item in sheet.Rows[1].ItemArray)
                                {
                                    headers += string.Format("{0},", item);
                                }
                                // TrimEnd drops every trailing comma, so trailing empty cells
                                // vanish: cells Number, Mother and an empty one give
                                // "Number,Mother".
                                headerLines.Add(sheet.TableName, headers.TrimEnd(new char[] { ',' }));
                            }
                        }

                        XLSXOptionsForm optionsForm = new XLSXOptionsForm(headerLines);

                        if (optionsForm.ShowDialog() != DialogResult.OK)
                        {
                            // Cancel leaves the collection untouched; saves are still re-enabled,
                            // but no final 100% progress is reported.
                            return;
                        }

                        result = optionsForm.Options;
                        optionsForm.Dispose();

                        // If the chosen name matches no table this is null, and the loop throws an
                        // exception that the catch turns into FileFormatException.
                        var sheetData = sheets.Tables[result.SheetName];
                        // Row index 0 is the title and row index 1 the header that the options
                        // form shows, so the animals start at row index 2.
                        for (int i = 2; i < sheetData.Rows.Count; i++)
                        {
                            var row = sheetData.Rows[i];
                            // Fixed columns are used here: 0 is the animal number, 1 the mother
                            // tag and 2 the birth date; the form only selects the sheet.
                            string national = row.ItemArray[0].ToString();
                            string tag = row.ItemArray[1].ToString();
                            string date = row.ItemArray[2].ToString();
                            
                            DateTime birthDate = DateTime.MinValue;
                            // On failure TryParse leaves MinValue, and the row is still imported
                            // with that date after the error is logged.
                            if (!DateTime.TryParse(date, out birthDate))
                            {
                                EventLogWriter.WriteEntry("FelixcanIdentificationFileImporter: Error could not import birth date " + date + " for " + national, EventLogEntryType.Error);
                            }

                            // A number too short to give a five-character brand is skipped like
                            // an empty one.
                            if (national.Length >= 5)
                            {
                                // The same 26 candidates as in FindMother, built from this
                                // animal's number.
                                List<string> brands = new List<string>();
                                brands.Add(national.Substring(national.Length - 5, 5).TrimStart('0'));
                                for (char b = 'A'; b != 'Z'; b++)
                                {
                                    brands.Add(string.Format("{0}{1}", b, national.Substring(national.Length - 5, 5)));
                                }

                                // PadLeft only lengthens, so a number longer than 16 characters is
                                // kept as it is.
                                string animalTag = national.PadLeft(16, '0');
                                string motherTag = tag.PadLeft(16, '0');

                                // Takes the first candidate that is free or already holds this
                                // animal; a candidate held by a different animal moves the loop on
                                // to the next letter.
                                for (int j = 0; j < brands.Count; j++)
                                {
                                    string brand = brands[j];

                                    int animalIndex = iAnimalCollection.IndexOf(brand);
                                    if (animalIndex == -1)
                                    {
                                        FemaleAnimal animal = new FemaleAnimal(brand, animalTag)
                                        {
                                            Status = CalendarStatus.Barren,
                                            BirthDate = birthDate,
                                        };

                                        // FindMother may add the mother to the collection before
                                        // this animal itself is added.
                                        if (FindMother(motherTag, out FemaleAnimal mother))
                                        {
                                            animal.Mother = mother;
                                        }

                                        iAnimalCollection.Add(animal);
                                        break;
                                    }
                                    else
                                    {
                                        var animal = iAnimalCollection[animalIndex];

                                        // Matches the padded number, so an animal from an earlier
                                        // import of this number keeps its brand.
                                        if (animal.TagCode == animalTag)
                                        {
                                            animal.TagCode = animalTag;
                                            animal.BirthDate = birthDate;

                                            // If no mother is found, the animal's existing Mother
                                            // link is kept rather than cleared.
                                            if(!FindMother(motherTag, out FemaleAnimal mother))
                                            {
                                                break;
                                            }

                                            animal.Mother = mother;

                                            break;
                                        }
                                        else if (j == brands.Count - 1)
                                        {
                                            // Logged only when the 26th candidate is also held by
                                            // a different animal; the row is then skipped.
                                            EventLogWriter.WriteEntry("FelixcanIdentificationFileImporter: Error could not import " + national + " as there were no brands left ot use", EventLogEntryType.Error);
                                        }
                                    }
                                }

                            }

                            // Reports the row index against the row count, so progress starts at 2
                            // and stays below the count inside the loop.
                            OnProgresschanged(i, sheetData.Rows.Count);
                        }
                    }
                }

                OnProgresschanged(100, 100);
            }
            catch
            {
                // Every exception inside the try, including one from the options form or a missing
                // sheet, is rethrown as a new FileFormatException.
                throw new FileFormatException();
            }
            finally
            {
                iAnimalCollection.EnableSaves();
            }
        }

        /// <summary>
        /// Only import is offered; export always throws.
        /// </summary>
        public override void Export(string path)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reuses the base dialog and only sets the spreadsheet filter and title from the locale
        /// strings.
        /// </summary>
        public override OpenFileDialog FileDialog
        {
            get
            {
                OpenFileDialog d = base.FileDialog;
                d.Filter = LocaleManager.GetUIString("XLSX_OpenFileDialog_Filter");
                d.Title = LocaleManager.GetUIString("XLSX_OpenFileDialog_Title");
                return d;
            }
        }

        /// <summary>
        /// Returns the localized display name for this importer.
        /// </summary>
        public override string ToString()
        {
            return LocaleManager.GetUIString("FelixcanIdentificationFileImporter_Name");
        }
    }
}
