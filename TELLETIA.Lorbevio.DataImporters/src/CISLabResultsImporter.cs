/*
 * Reads a comma-separated lab report into the shared animal collection and attaches milk quality
 * results to each animal's milk recording for the report day. Import takes the report date from
 * the header line. It then asks the user, through an options dialog, whether missing animals and
 * recordings may be created, and walks the remaining lines one per animal. Saves on the collection
 * are switched off for the run and switched back on when the import completes, is cancelled or
 * fails. Export is not supported, and the file dialog and display name come from localized
 * strings.
 */
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.LactationCurveAttributes;
using TELLETIA.Localization;
using System;
using System.Windows.Forms;
using System.IO;

namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    /// Importer for CIS lab results
    /// </summary>
    public class CISLabResultsImporter
        : DataImporter
    {
        /// <summary>Main constructor</summary>
        /// <param name="c">AnimalCollection for this importer</param>
        public CISLabResultsImporter(AnimalCollection c)
            : base(c)
        {
        }

        /// <summary>
        ///   Import animal collection data from a specified import file path
        /// </summary>
        /// <param name="path">Path to import file</param>
        public override void Import(string path)
        {
            // The existence check runs before the reader opens, so a missing path surfaces as
            // FileNotFoundException rather than the FileFormatException that later failures
            // become.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }
            //Read Results in CSV to objects
            using (StreamReader results = new StreamReader(File.OpenRead(path), true))
            {
                //Read CIS csv file format
                try
                {
                    // Saves are disabled once the file is open, so a file that can't be opened
                    // leaves them on.
                    iAnimalCollection.DisableSaves();

                    string line;

                    DateTime date = DateTime.Now;
                    // The first line is a header, not a result; an empty file throws here, and the
                    // catch below turns that into FileFormatException.
                    if ((line = results.ReadLine()) != null)
                    {
                        // Position counts bytes the reader has already buffered, so progress
                        // advances in buffer-sized steps rather than once per line.
                        OnProgresschanged(results.BaseStream.Position, results.BaseStream.Length);
                        //Report starting information consists of
                        //
                        //Ignored fields
                        // This report was created on 
                        // by
                        //Date of report
                        string[] fields = line.Split(',');
                        // Only the fourth comma-separated field matters here because it holds the
                        // report date; the text before it is ignored.
                        if (fields.Length >= 4)
                        {
                            // DateTime.Parse uses the current culture, so the header date must be
                            // in a format that culture accepts; a parse failure also ends as
                            // FileFormatException.
                            date = DateTime.Parse(fields[3]);
                        }
                        else
                        {
                            throw new FileFormatException();
                        }
                    }
                    else
                    {
                        throw new FileFormatException();
                    }

                    // Every result is stamped at noon of the report day, so a header time of 08:30
                    // becomes 12:00 the same day, and recordings created below carry that time.
                    date = date.Date.AddHours(12d);

                    CISLabResultsImporterOptionsForm f = new CISLabResultsImporterOptionsForm();
                    // The dialog opens only after the header is validated, so a malformed file
                    // fails before the user is asked anything; cancelling re-enables saves here
                    // because the return skips the call after the using block.
                    if (f.ShowDialog() != DialogResult.OK)
                    {
                        iAnimalCollection.EnableSaves();
                        return;
                    }
                    CISLabResultsImporterOptions options = f.Options;

                    while ((line = results.ReadLine()) != null)
                    {
                        OnProgresschanged(results.BaseStream.Position, results.BaseStream.Length);
                        // Column layout used below: field 2 is the animal ID, 4 fat, 5 protein, 6
                        // lactose, 7 somatic cell count, 8 milk volume and 10 urea; fields 0, 1, 3
                        // and 9 are not read.
                        string[] fields = line.Split(',');

                        //To improve backward compatibility - just ignore lines unmatching
                        //a result.
                        if (fields.Length >= 3)
                        {
                            // Each value is optional: a missing column or text that float.TryParse
                            // rejects leaves that property unset. For example, fields 4 to 7 of
                            // '3.8', '3.2', '' and 'x' set fat and protein only, and hasMQA stays
                            // false only if nothing parsed.
                            MilkQualityAttribute mqa = new MilkQualityAttribute();
                            bool hasMQA = false;

                            if (fields.Length > 4)
                            {
                                if (float.TryParse(fields[4], out float fatTest))
                                {
                                    mqa.Fats = fatTest;
                                    hasMQA = true;
                                }
                            }

                            if (fields.Length > 5)
                            {
                                if (float.TryParse(fields[5], out float protein))
                                {
                                    mqa.Protein = protein;
                                    hasMQA = true;
                                }
                            }

                            if (fields.Length > 6)
                            {
                                if (float.TryParse(fields[6], out float lactose))
                                {
                                    mqa.Lactose = lactose;
                                    hasMQA = true;
                                }
                            }

                            if (fields.Length > 7)
                            {
                                if (float.TryParse(fields[7], out float scc))
                                {
                                    mqa.SomaticCellCount = scc;
                                    hasMQA = true;
                                }
                            }

                            // Volume is used only when a new recording must be created; if column
                            // 8 is absent or unparsable, that recording gets 0.
                            float milkVolume = 0f;
                            bool hasVolume = false;
                            if (fields.Length > 8)
                            {
                                hasVolume = float.TryParse(fields[8], out milkVolume);
                            }

                            if (fields.Length > 10)
                            {
                                if (float.TryParse(fields[10], out float urea))
                                {
                                    mqa.Urea = urea;
                                    hasMQA = true;
                                }
                            }

                            //Attempt to locate cow with ID
                            int index = iAnimalCollection.IndexOf(fields[2]);
                            //If fails create new animal
                            if (index == -1)
                            {
                                // Without CreateAnimals, rows for unknown IDs are skipped, and
                                // continue also bypasses the DoEvents call at the end of the loop.
                                if (options.CreateAnimals == false)
                                {
                                    continue;
                                }
                                index = iAnimalCollection.Add(new FemaleAnimal(fields[2]));
                            }
                            // The as cast yields null when the ID belongs to an animal that is not
                            // a FemaleAnimal, and that row is then dropped without error.
                            FemaleAnimal f2 = iAnimalCollection[index] as FemaleAnimal;
                            if (f2 != null)
                            {
                                //Now attempt to find date of result: any recording of the report day
                                int i = f2.MilkRecordings.LactationCurve.IndexOf(date.Date, new TimeSpan(23, 59, 59));
                                if (i == -1)
                                {
                                    // An existing recording on the report day is reused; only when
                                    // none exists and CreateMilkRecordings is on is one added at
                                    // noon, with an empty string as its second argument.
                                    if (options.CreateMilkRecordings == false)
                                    {
                                        continue;
                                    }
                                    i = f2.MilkRecordings.Add(milkVolume, string.Empty, date);
                                }

                                //Add the Results Attribute
                                if (hasMQA)
                                {
                                    // Results go onto the recording that i names, either the one
                                    // found or the one just added; a row with no parsed quality
                                    // value adds no attribute.
                                    f2.MilkRecordings.LactationCurve[i].AddAttribute(mqa);
                                }
                            }
                        }
                        // Processes pending window messages after each line so the UI and progress
                        // display stay responsive during long imports.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                catch
                {
                    // Any exception, including the format exceptions thrown above, restores saves
                    // and is replaced by a new FileFormatException, so callers see one exception
                    // type for every failure inside the reader block.
                    iAnimalCollection.EnableSaves();
                    throw new FileFormatException();
                }
                finally
                {
                    results.BaseStream.Close();
                    results.Close();
                }
            }
            // Reached only when the loop completes; the cancel and failure paths enable saves
            // themselves.
            iAnimalCollection.EnableSaves();
        }

        /// <summary>
        ///   Export animal data to a specified file pasth
        /// </summary>
        /// <param name="path">File path to export to</param>
        public override void Export(string path)
        {
            // Only import is offered; every export call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Get the file open dialog for importing
        /// </summary>
        public override OpenFileDialog FileDialog
        {
            get
            {
                // Starts from the base dialog and overrides only its filter and title with
                // localized CSV strings.
                OpenFileDialog ofd = base.FileDialog;
                ofd.Filter = LocaleManager.GetUIString("CSV_OpenFileDialog_Filter");
                ofd.Title = LocaleManager.GetUIString("CSV_OpenFileDialog_Title");
                return ofd;
            }
        }

        /// <summary>
        ///   Get textual representation of the importer
        /// </summary>
        /// <returns>Importer name</returns>
        public override string ToString()
        {
            // Returns the localized display name for this importer.
            return LocaleManager.GetUIString("CISLabResultsImporter_Name");
        }
    }
}
