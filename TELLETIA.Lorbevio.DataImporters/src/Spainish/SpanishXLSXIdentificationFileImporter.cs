/*
 * Sets tag codes for female animals from one chosen column of a spreadsheet, adding an animal for
 * each number not yet in the collection. Import turns collection saves off and offers each sheet's
 * header row in an options form that returns a sheet name and column. For each data row it then
 * builds a brand and a tag from the number. The tag replaces the number's two-letter prefix with a
 * four-digit ISO 3166 numeric country code when the lookup succeeds. Saves are turned back on in
 * the finally block, and any failure inside the import surfaces as FileFormatException.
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
    /// <summary>
    /// Choices returned by the options form: which sheet to read and which column holds the number.
    /// </summary>
    public class SpanishXLSXIdentificationOptions
    {
        public string SheetName { get; set; }
        /// <summary>
        /// Used directly as a zero-based index into each row's ItemArray.
        /// </summary>
        public int BrandNumberColumn { get; set; }
    }

    public class SpanishXLSXIdentificationFileImporter : DataImporter
    {
        public SpanishXLSXIdentificationFileImporter(AnimalCollection c) : base(c) { }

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
                SpanishXLSXIdentificationOptions result;

                using (var stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    // Auto-detect format, supports:
                    //  - Binary Excel files (2.0-2003 format; *.xls)
                    //  - OpenXml Excel files (2007 format; *.xlsx)
                    using (var excelReader = ExcelReaderFactory.CreateReader(stream))
                    {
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
                                // Sheet name to row index 1 joined with commas, with trailing
                                // commas trimmed; sheets with fewer than two rows are left out.
                                headerLines.Add(sheet.TableName, headers.TrimEnd(new char[] { ',' }));
                            }
                        }

                        SpanishXLSXIdentificationOptionsForm optionsForm = new SpanishXLSXIdentificationOptionsForm(headerLines);

                        if (optionsForm.ShowDialog() != DialogResult.OK)
                        {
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
                            string national = sheetData.Rows[i].ItemArray[result.BrandNumberColumn].ToString();
                            // A cell too short to give a five-character brand is skipped like an
                            // empty one.
                            if (national.Length >= 5)
                            {
                                // Only letter-prefixed brands are tried, A to Y, so there are 25
                                // candidates because the loop stops before 'Z'. The first one that
                                // is free or already holds this national number is used.
                                for (char b = 'A'; b != 'Z'; b++)
                                {
                                    string brand = string.Format("{0}{1}", b, national.Substring(national.Length - 5, 5));
                                    // Stays "0000" when the prefix is not found or the lookup
                                    // throws.
                                    string countryCode = "0000";

                                    if(national.Length >= 2)
                                    {
                                        try
                                        {
                                            // Lookup exceptions are swallowed just below, so an
                                            // unknown prefix never aborts the import.
                                            ISO3166Country iSO = ISO3166.FromAlpha2(national.Substring(0, 2));
                                            if (iSO != null)
                                            {
                                                countryCode = string.Format("{0:0000}", iSO.NumericCode);
                                            }
                                        }
                                        catch { }
                                    }

                                    // The first two characters are always dropped. For example,
                                    // ES0123456789 gives "0724" plus 000123456789, which is
                                    // 0724000123456789, and brand A56789.
                                    string natTag = countryCode + national.Substring(2, national.Length - 2).PadLeft(12, '0');
                                    

                                    // The country code and tag depend only on the number, so every
                                    // letter works with the same values; only the brand changes.
                                    int animalIndex = iAnimalCollection.IndexOf(brand);
                                    if (animalIndex == -1)
                                    {
                                        // A new animal gets only a brand, the tag and the national
                                        // number; no birth date, status or mother is set.
                                        FemaleAnimal animal = new FemaleAnimal(brand, natTag) { NationalAnimalNumber = national };
                                        iAnimalCollection.Add(animal);
                                        break;
                                    }
                                    else
                                    {
                                        var animal = iAnimalCollection[animalIndex];
                                        // An animal already holding this national number keeps its
                                        // brand and only has its tag code replaced.
                                        if(animal.NationalAnimalNumber == national)
                                        {
                                            animal.TagCode = natTag;
                                            break;
                                        }
                                        else if (b == 'Y')
                                        {
                                            // 'Y' is the last candidate, so this is logged when
                                            // every brand is held by a different animal; the row
                                            // is then skipped.
                                            EventLogWriter.WriteEntry("SpanishXLSXIdentificationFileImporter: Error could not import " + national + " as there were no brands left ot use", EventLogEntryType.Error);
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
            return LocaleManager.GetUIString("SpanishXLSXIdentificationFileImporter_Name");
        }

    }
}
