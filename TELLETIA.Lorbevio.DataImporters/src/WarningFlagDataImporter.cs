/*
 * Reads and writes a comma-separated list of warning flags for each animal in iAnimalCollection.
 * Import opens the file as ASCII, holds off collection saves and passes each line to
 * ProcessCSVLine. That method finds the animal by its number with leading zeros stripped and
 * upper-cased, creates a FemaleAnimal when none matches, and applies each flag keyword it
 * recognises. A line whose number is ALL stores its fields in instance state, and later lines
 * holding only a number reuse them. Export writes one line per animal, built by
 * ConvertCowToDosCSVLine.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TELLETIA.Micro.Data;
using TELLETIA.Localization;
using TELLETIA.Micro.Data.Synchronisation;

namespace TELLETIA.Lorbevio.DataImporters
{
    public class WarningFlagDataImporter : DataImporter
    {
        private bool iProcessWithAll = false; // Some warning flag files could have this set of data
        /// <summary>
        /// Fields of the last ALL line, as split. Its first entry is overwritten by each later lone
        /// number, so the same array is reused for every such line.
        /// </summary>
        private string[] iAllLineData;

        public WarningFlagDataImporter(AnimalCollection animals) : base(animals)
        {
        }

        /// <summary>
        /// Field 0 names the animal and every later field is a flag keyword, matched after quotes
        /// are removed and upper-casing; unknown keywords are ignored. Example: "0042","ai","vet"
        /// gives number 42 and sets the AI and VET flags.
        /// </summary>
        public void ProcessCSVLine(string csvLineData)
        {
            Animal tmpAnimal = null;
            int tmpIndex = -1;

            string[] data = csvLineData.Split(',');
            if (iProcessWithAll && iAllLineData != null && data.Length == 1)
            {
                //fill in the animal number of the animal we are processing the files for
                iAllLineData[0] = data[0];
                data = iAllLineData;
            }

            for (int i = 0; i < data.Length; i++)
            {
                // Quotes are removed wherever they appear in the field, not only at its ends.
                string tmpData = data[i].Replace("\"", "");
                if (i == 0)
                {
                    //first one is the cow number that we are updating data for
                    string tmpAnimalNumber = tmpData.TrimStart('0').ToUpper();
                    // A blank line, or a number of zeros only, names no animal.
                    if (tmpAnimalNumber.Length == 0)
                    {
                        return;
                    }

                    #region deal with all keyword.
                    //remember these flags and apply them to each following line that holds only an animal number
                    if (tmpAnimalNumber == "ALL")
                    {
                        iProcessWithAll = true;
                        iAllLineData = data;
                        return;
                    }
                    #endregion

                    // Lookup uses the normalised number, so "0042" and "42" find the same animal;
                    // -1 means no match.
                    tmpIndex = iAnimalCollection.IndexOf(tmpAnimalNumber);

                    if (tmpIndex == -1)
                    {
                        // An unmatched number always yields a female animal. It joins the
                        // collection only after all its flags are set.
                        tmpAnimal = new FemaleAnimal(tmpAnimalNumber);
                    }
                    else
                    {
                        tmpAnimal = iAnimalCollection[tmpIndex];
                    }
                }
                else
                {
                    //the rest are flags
                    if (tmpAnimal != null)
                    {
                        // Called again for each flag field. A line with a number and no flags
                        // never calls it, yet still reaches EnableChanges at the end.
                        tmpAnimal.DisableChanges();
                        tmpAnimal.WarningFlagsChanged = true; //since we do not know what there is to set/unset, we just force it always

                        string tmpFlag = tmpData.ToUpper();
                        // A failure while setting one flag is swallowed, so the remaining fields
                        // of the line are still applied.
                        try
                        {
                            // Fields are applied left to right, so CLEAR,AI leaves AI set while
                            // AI,CLEAR leaves it cleared. CLEAR leaves the sort flags alone;
                            // CLEAR-SORT resets those.
                            if (tmpFlag == "CLEAR")
                            {
                                FemaleAnimal tmpFemale = tmpAnimal as FemaleAnimal;
                                if (tmpFemale != null)
                                {
                                    tmpFemale.ArtificialInseminationFlag.FromBoolean(false);
                                    tmpFemale.MastitisFrontLeft.FromBoolean(false);
                                    tmpFemale.MastitisFrontRight.FromBoolean(false);
                                    tmpFemale.MastitisBackLeft.FromBoolean(false);
                                    tmpFemale.MastitisBackRight.FromBoolean(false);
                                    tmpFemale.BullingFlag.FromBoolean(false);
                                    tmpFemale.SlowMilkerFlag = false;
                                }
                                // Veterinary attention exists on every animal, so it is cleared
                                // even when the animal is not female.
                                tmpAnimal.VeterinaryAttention.FromBoolean(false);
                            }
                            else if (tmpFlag == "AI")
                            {
                                FemaleAnimal tmpFemale = tmpAnimal as FemaleAnimal;
                                if (tmpFemale != null)
                                {
                                    tmpFemale.ArtificialInseminationFlag.FromBoolean(true);
                                }
                            }
                            else if (tmpFlag == "VET")
                            {
                                tmpAnimal.VeterinaryAttention.FromBoolean(true);
                            }
                            else if (tmpFlag == "MAS")
                            {
                                FemaleAnimal tmpFemale = tmpAnimal as FemaleAnimal;
                                if (tmpFemale != null)
                                {
                                    // MAS has no per-quarter form; it marks all four quarters
                                    // together.
                                    tmpFemale.MastitisFrontLeft.FromBoolean(true);
                                    tmpFemale.MastitisFrontRight.FromBoolean(true);
                                    tmpFemale.MastitisBackLeft.FromBoolean(true);
                                    tmpFemale.MastitisBackRight.FromBoolean(true);
                                }
                            }
                            else if (tmpFlag == "BULL")
                            {
                                FemaleAnimal tmpFemale = tmpAnimal as FemaleAnimal;
                                if (tmpFemale != null)
                                {
                                    tmpFemale.BullingFlag.FromBoolean(true);
                                }
                            }
                            else if (tmpFlag == "SLOW")
                            {
                                FemaleAnimal tmpFemale = tmpAnimal as FemaleAnimal;
                                if (tmpFemale != null)
                                {
                                    tmpFemale.SlowMilkerFlag = true;
                                }
                            }

                            #region Lorbevio 3.0 Sorting flags
                            else if (tmpFlag == "CLEAR-SORT")
                            {
                                // Works on any animal, female or not, and also turns QuickSort
                                // off.
                                tmpAnimal.SortFlagA.FromBoolean(false);
                                tmpAnimal.SortFlagB.FromBoolean(false);
                                tmpAnimal.SortFlagC.FromBoolean(false);
                                tmpAnimal.SortFlagD.FromBoolean(false);
                                tmpAnimal.SortFlagE.FromBoolean(false);
                                tmpAnimal.SortFlagF.FromBoolean(false);
                                tmpAnimal.QuickSort = false;
                            }
                            else if (tmpFlag == "SORT-A")
                            {
                                // Each SORT keyword sets only its own flag, so one line can set
                                // several.
                                tmpAnimal.SortFlagA.FromBoolean(true);
                            }
                            else if (tmpFlag == "SORT-B")
                            {
                                tmpAnimal.SortFlagB.FromBoolean(true);
                            }
                            else if (tmpFlag == "SORT-C")
                            {                              
                                tmpAnimal.SortFlagC.FromBoolean(true);
                            }
                            else if (tmpFlag == "SORT-D")
                            {
                                tmpAnimal.SortFlagD.FromBoolean(true);
                            }
                            else if (tmpFlag == "SORT-E")
                            {
                                tmpAnimal.SortFlagE.FromBoolean(true);
                            }
                            else if (tmpFlag == "SORT-F")
                            {
                                tmpAnimal.SortFlagF.FromBoolean(true);
                            }
                            else if (tmpFlag == "QUICK-SORT")
                            {
                                tmpAnimal.QuickSort = true;
                            }
                            #endregion
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // A line with an empty first field, or whose number is "ALL", returns earlier and never
            // reaches this point.
            if (tmpAnimal != null)
            {
                // A Recalved status is kept; any other status becomes Current once the line is
                // applied.
                if (tmpAnimal.DataStatus != AnimalDataStatus.Recalved)
                {
                    tmpAnimal.DataStatus = AnimalDataStatus.Current;
                }

                // tmpIndex stays -1 only when the animal was created above.
                if (tmpIndex == -1)
                {
                    iAnimalCollection.Add(tmpAnimal);
                }

                tmpAnimal.EnableChanges();
                // Raised once per line, after changes are enabled again.
                tmpAnimal.OnChanged("ProcessCSVLine");
            }
        }

        /// <summary>
        /// A missing file throws FileNotFoundException before saves are disabled, so nothing needs
        /// restoring then.
        /// </summary>
        public override void Import(string path)
        {
            if (!System.IO.File.Exists(path)) throw (new FileNotFoundException());

            // Saves are held off for the whole file, and enabled again before a failed line is
            // reported as a FileFormatException.
            iAnimalCollection.DisableSaves();

            // Turns ALL mode off so that an ALL line from a previous import does not apply here.
            // The stored fields stay, but they are unused until a new ALL line replaces them.
            iProcessWithAll = false;

            try
            {
            using (StreamReader tmpStreamReader = new StreamReader(File.OpenRead(path), Encoding.ASCII))
            {
                try
                {
                    string tmpLine;
                    while ((tmpLine = tmpStreamReader.ReadLine()) != null)
                    {
                        // Reports the byte position of the underlying stream before the line is
                        // processed. The reader buffers ahead, so this can reach the length while
                        // lines remain.
                        this.OnProgresschanged(tmpStreamReader.BaseStream.Position, tmpStreamReader.BaseStream.Length);
                        ProcessCSVLine(tmpLine);
                        // Pumps window messages between lines so the UI keeps redrawing during a
                        // long import.
                        Application.DoEvents();
                    }
                }
                catch
                {
                    // Any exception from a line is replaced by a FileFormatException without the
                    // original's details; lines already applied stay applied.
                    throw (new FileFormatException());
                }
                tmpStreamReader.BaseStream.Close();
                tmpStreamReader.Close();
            }
            }
            finally
            {
            iAnimalCollection.EnableSaves();
            }
        }

        /// <summary>
        /// Pads the number to four digits without shortening longer ones, and follows every keyword
        /// with a comma. Example: a female 42 with AI and MAS gives "0042,AI,MAS,", and an animal
        /// with no flags gives "0042,". Sort flags and QuickSort are never written.
        /// </summary>
        public string ConvertCowToDosCSVLine(Animal animal)
        {
            StringBuilder tmpStringBuilder = new StringBuilder();

            tmpStringBuilder.Append(animal.BrandNumber.PadLeft(4, '0')); //add padding
            tmpStringBuilder.Append(",");

            if (animal is FemaleAnimal)
            {
                FemaleAnimal tmpFemaleCow = animal as FemaleAnimal;
                if ((animal as FemaleAnimal).ArtificialInseminationFlag.IsTrue())
                {
                    tmpStringBuilder.Append("AI");
                    tmpStringBuilder.Append(",");
                }
                if (animal.VeterinaryAttention.IsTrue())
                {
                    tmpStringBuilder.Append("VET");
                    tmpStringBuilder.Append(",");
                }
                // Uses the single Mastitis property rather than the four quarter flags that MAS
                // sets on import.
                if (tmpFemaleCow.Mastitis)
                {
                    tmpStringBuilder.Append("MAS");
                    tmpStringBuilder.Append(",");
                }
                if (tmpFemaleCow.BullingFlag.IsTrue())
                {
                    tmpStringBuilder.Append("BULL");
                    tmpStringBuilder.Append(",");
                }
                if (tmpFemaleCow.SlowMilkerFlag)
                {
                    tmpStringBuilder.Append("SLOW");
                    tmpStringBuilder.Append(",");
                }
            }
            else
            {
                // An animal that is not female can only carry VET in the output.
                if (animal.VeterinaryAttention.IsTrue())
                {
                    tmpStringBuilder.Append("VET");
                    tmpStringBuilder.Append(",");
                }
            }
            return tmpStringBuilder.ToString();
        }

        /// <summary>
        /// Overwrites the file. Any failure is shown as a localised message box rather than thrown,
        /// so callers cannot tell that the export failed, and a partly written file may remain.
        /// </summary>
        public override void Export(string path)
        {
            try
            {
                using (StreamWriter tmpStreamWriter = new StreamWriter(path, false, Encoding.ASCII))
                {
                    {
                        for (int i = 0; i < iAnimalCollection.Count; ++i)
                        {
                            tmpStreamWriter.WriteLine(ConvertCowToDosCSVLine(iAnimalCollection[i]));
                            // Reported after each write with the zero-based index, so the last
                            // report is Count-1 of Count; an empty collection writes an empty file
                            // with no progress.
                            OnProgresschanged(i, iAnimalCollection.Count);
                        }
                    }
                    tmpStreamWriter.Close();
                }
            }
            catch
            {
                MessageBox.Show(LocaleManager.GetUIString("WarningFlagDataImporter_Error_CouldNotWriteToFile"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Takes the base dialog and sets a localised filter and title on it each time the property
        /// is read.
        /// </summary>
        public override OpenFileDialog FileDialog
        {
            get
            {
                OpenFileDialog tmpOpenFileDialog = base.FileDialog;
                tmpOpenFileDialog.Filter = LocaleManager.GetUIString("WarningFlagDataImporter_OpenFileDialog_Filter");
                tmpOpenFileDialog.Title = LocaleManager.GetUIString("WarningFlagDataImporter_OpenFileDialog_Title");

                return tmpOpenFileDialog;
            }
        }

        #region ToString

        /// <summary>
        /// The displayed name comes from the localised strings rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return LocaleManager.GetUIString("WarningFlagDataImporter_Name");
        }

        #endregion
    }
}
