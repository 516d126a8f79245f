/*
 * Imports female animals from a spreadsheet whose rows give an animal's national number, its
 * mother's national number and a birth date. Import turns collection saves off, lets the user pick
 * a sheet from each sheet's header row, then handles each data row. For each row it picks a brand
 * from the number and either adds a new animal or updates the one already holding that national
 * number. Mothers are linked through FindMother only when already present. Saves are turned back
 * on in the finally block, and any failure inside the import surfaces as FileFormatException.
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
    public class SpanishOvinetFileImporter : DataImporter
    {
        public SpanishOvinetFileImporter(AnimalCollection c) : base(c) { }

        /// <summary>
        /// Looks a mother up by national number only and never creates one. A match that is not a
        /// FemaleAnimal returns false.
        /// </summary>
        private bool FindMother(string national, out FemaleAnimal mother)
        {
            // Matches on national number rather than brand, so a mother is linked only if her
            // stored NationalAnimalNumber matches the mother cell.
            int motherIndex = iAnimalCollection.IndexOfNationalAnimalNumber(national);
            if (motherIndex >= 0)
            {
                mother = iAnimalCollection[motherIndex] as FemaleAnimal;
                return mother != null;
            }

            mother = null;
            return false;
        }

        /// <summary>
        /// Throws FileNotFoundException before saves are touched, and returns quietly if the
        /// options form is cancelled.
        /// </summary>
        public override void Import(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            try
            {
                // Stays off for the whole import and is turned back on in the finally block,
                // including on cancel.
                iAnimalCollection.DisableSaves();
                XLSXFileImporterOptions result;

                using (var stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    // Auto-detect format, supports:
                    //  - Binary Excel files (2.0-2003 format; *.xls)
                    //  - OpenXml Excel files (2007 format; *.xlsx)
                    using (var excelReader = ExcelReaderFactory.CreateReader(stream))
                    {
                        // Maps each sheet name to its row index 1 joined with commas, for the
                        // options form to choose from; sheets with fewer than two rows are left
                        // out.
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
                                // vanish from the header text.
                                headerLines.Add(sheet.TableName, headers.TrimEnd(new char[] { ',' }));
                            }
                        }

                        XLSXOptionsForm optionsForm = new XLSXOptionsForm(headerLines);

                        if (optionsForm.ShowDialog() != DialogResult.OK)
                        {
                            // Cancel leaves the collection untouched; the finally block still
                            // re-enables saves.
                            return;
                        }

                        result = optionsForm.Options;
                        optionsForm.Dispose();

                        // A name that matches no table gives null here, and the loop then throws
                        // an exception that ends as FileFormatException.
                        var sheetData = sheets.Tables[result.SheetName];
                        // Row index 0 is the title and row index 1 the header that the options
                        // form shows, so the animals start at row index 2.
                        for (int i = 2; i < sheetData.Rows.Count; i++)
                        {
                            var row = sheetData.Rows[i];
                            // Fixed columns are used: 0 is the animal's national number, 1 the
                            // mother's and 2 the birth date; the form only selects the sheet.
                            string national = row.ItemArray[0].ToString();
                            string mnational = row.ItemArray[1].ToString();
                            string date = row.ItemArray[2].ToString();
                            
                            DateTime birthDate = DateTime.MinValue;
                            // On failure TryParse leaves MinValue, and the row is still imported
                            // with that date after logging.
                            if (!DateTime.TryParse(date, out birthDate))
                            {
                                EventLogWriter.WriteEntry("SpanishOvinetFileImporter: Error could not import birth date " + date + " for " + national, EventLogEntryType.Error);
                            }

                            // A number too short to give a five-character brand is skipped like
                            // an empty one.
                            if (national.Length >= 5)
                            {
                                // Candidates are tried in order: the last five characters with
                                // leading zeros dropped, then those five after each letter A to Y,
                                // 26 in all. For example, 00789 gives 789, A00789, ..., Y00789.
                                List<string> brands = new List<string>();
                                brands.Add(national.Substring(national.Length - 5, 5).TrimStart('0'));
                                for (char b = 'A'; b != 'Z'; b++)
                                {
                                    brands.Add(string.Format("{0}{1}", b, national.Substring(national.Length - 5, 5)));
                                }

                                // PadLeft only lengthens, so numbers over 16 characters are kept
                                // whole.
                                string animalTag = national.PadLeft(16, '0');

                                // Takes the first candidate that is free or already holds this
                                // national number; a candidate held by another animal moves on to
                                // the next letter.
                                for (int j = 0; j < brands.Count; j++)
                                {
                                    string brand = brands[j];

                                    int animalIndex = iAnimalCollection.IndexOf(brand);
                                    if (animalIndex == -1)
                                    {
                                        // Stores the unpadded number as NationalAnimalNumber,
                                        // which is what later imports compare against, and the
                                        // padded form as the tag code.
                                        FemaleAnimal animal = new FemaleAnimal(brand, animalTag) {
                                            NationalAnimalNumber = national,
                                            BirthDate = birthDate,
                                        };

                                        // No mother is created here, so a mother listed in a later
                                        // row is not linked to this animal.
                                        if (FindMother(mnational, out FemaleAnimal mother))
                                        {
                                            animal.Mother = mother;
                                        }

                                        iAnimalCollection.Add(animal);
                                        break;
                                    }
                                    else
                                    {
                                        var animal = iAnimalCollection[animalIndex];

                                        // Matches on the stored national number, so an animal
                                        // imported earlier keeps its brand and gets its tag and
                                        // birth date refreshed.
                                        if (animal.NationalAnimalNumber == national)
                                        {
                                            animal.TagCode = animalTag;
                                            animal.BirthDate = birthDate;

                                            // If no mother is found, the existing Mother link is
                                            // kept rather than cleared.
                                            if(!FindMother(mnational, out FemaleAnimal mother))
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
                                            EventLogWriter.WriteEntry("SpanishOvinetFileImporter: Error could not import " + national + " as there were no brands left ot use", EventLogEntryType.Error);
                                        }
                                    }
                                }

                            }

                            // Reports the row index against the row count, so progress starts at 2
                            // and stays below the count.
                            OnProgresschanged(i, sheetData.Rows.Count);
                        }
                    }
                }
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
            return LocaleManager.GetUIString("SpanishOvinetFileImporter_Name");
        }
    }
}
