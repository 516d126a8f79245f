using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using TELLETIA.Localization;
using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.DataImporters
{
    public class TagDataDiskImporter : DataImporter
    {
        public TagDataDiskImporter(AnimalCollection c) : base(c)
        {
        }

        /// <summary>
        /// Reads the first line so the options form can offer its columns, then rewinds and reads
        /// the whole file, including that first line.
        /// </summary>
        public override void Import(string path)
        {
            // Saving is suspended during the bulk import, and the finally block always
            // turns it back on and saves, even after a failure or cancel.
            iAnimalCollection.DisableSaves();

            // Open the file that contains the description of the fields in the CSV file.
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    StreamReader sr = new StreamReader(fs);
                    string firstLine = sr.ReadLine();
                    TagDataDiskImporterOptionsForm ico = new TagDataDiskImporterOptionsForm(firstLine);
                    if (ico.ShowDialog() != DialogResult.OK)
                        return;

                    TagDataDiskImporterOptions options = ico.Options;
                    // The highest column index in use. Rows with no more fields than this are
                    // skipped, so every index used below is present.
                    int requiredNumberColumns = Math.Max(options.CowNumberColumn, options.TagCodeColumn);
                    if (options.UseGroupNumberColumn)
                    {
                        requiredNumberColumns = Math.Max(requiredNumberColumns, options.GroupNumberColumn);
                    }
                    if (options.UseNationalAnimalNumberColumn)
                    {
                        requiredNumberColumns = Math.Max(requiredNumberColumns, options.NationalAnimalNumberColumn);
                    }
                    if (options.UseBirthDateColumn)
                    {
                        requiredNumberColumns = Math.Max(requiredNumberColumns, options.BirthDateColumn);
                    }

                    // Restart from the beginning of the file to read datas
                    fs.Seek(0, SeekOrigin.Begin);
                    sr = new StreamReader(fs);

                    // By default we are using a skirt format
                    bool isEID = false;

                    while (sr.Peek() >= 0)
                    {
                        string readline = sr.ReadLine().Replace("\"", "");
                        string[] thisLine = readline.Split(',');
                        if (thisLine.Length == 0)
                            continue;
                        if (thisLine.Length <= requiredNumberColumns)
                            continue;
                        if ((thisLine[options.CowNumberColumn] == "") || (thisLine[options.TagCodeColumn] == ""))
                            continue;

                        // This detection code base on the fact that SKIRT has no letters in it's numbers.
                        string tag = thisLine[options.TagCodeColumn].ToUpper();
                        // A tag holds digits and the hex letters A-F only: a word with other letters,
                        // such as a header line's "Tag", is no tag, and its row is skipped.
                        if (tag.IndexOfAny("GHIJKLMNOPQRSTUVWXYZ".ToCharArray()) != -1)
                            continue;
                        // When the first tag of at least 16 characters containing a hex letter
                        // appears, the reader rewinds and every row is read again in EID mode. A
                        // row is the trigger only while isEID is false, so the rescan happens once at most.
                        if (!isEID && tag.Length >= 16 && (tag.IndexOfAny(new char[] { 'A', 'B', 'C', 'D', 'E', 'F' }) != -1))
                        {
                            fs.Seek(0, SeekOrigin.Begin);
                            sr = new StreamReader(fs);
                            isEID = true;
                        }
                        else // It's not necessary to do a full analyse of the tag code column to decide if it is a SKIRT or a EID (ISO 11784)
                        {
                            // If it is an EID, this does nessesary conversion for usage into Lorbevio.
                            if (isEID)
                            {
                                // The tag needs at least 16 hex digits. The country code is the 10
                                // bits made from the 8 bits of the byte at 4-5 and the top 2
                                // bits of the byte at 6-7. The national ID is the low 38 bits of
                                // the 10 digits at 6-15. The result is a 4-digit country code
                                // followed by a 12-digit ID, 16 digits in all.
                                byte tagSystemByte;
                                byte countryByte;
                                ulong animalEID;
                                if (tag.Length < 16
                                    || !byte.TryParse(tag.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out tagSystemByte)
                                    || !byte.TryParse(tag.Substring(6, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out countryByte)
                                    || !ulong.TryParse(tag.Substring(6, 10), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out animalEID))
                                    continue;
                                UInt16 countryCode = (UInt16)((countryByte & 0xC0 | tagSystemByte << 8) >> 6);
                                animalEID &= 0x3FFFFFFFFF;
                                tag = countryCode.ToString("0000") + animalEID.ToString("000000000000");
                            }
                            else
                            {
                                // Numeric tags are left-padded to 16 digits so they match the EID
                                // length.
                                if (tag.Length != 16)
                                    tag = tag.PadLeft(16, '0');
                            }

                            string brandNumber = thisLine[options.CowNumberColumn];
                            int thisIndex = iAnimalCollection.IndexOf(brandNumber);
                            int thisEIDIndex = iAnimalCollection.IndexOf(tag);
                            Animal thisAnimal = null;
                            // Matching goes by brand number first, then by tag. The all-zero tag
                            // is not allowed to match, so blank tags do not merge unrelated
                            // animals.
                            if (thisIndex != -1)
                            {
                                thisAnimal = iAnimalCollection[thisIndex];
                                thisAnimal.DisableChanges();
                                thisAnimal.TagCode = tag;
                            }
                            else
                            {
                                if ((thisEIDIndex != -1) && (tag != "0000000000000000"))
                                {
                                    thisAnimal = iAnimalCollection[thisEIDIndex];
                                    thisAnimal.DisableChanges();
                                    thisAnimal.BrandNumber = brandNumber;
                                }
                                else
                                {
                                    thisAnimal = new FemaleAnimal(brandNumber, tag);
                                    thisAnimal.DisableChanges();
                                    iAnimalCollection.Add(thisAnimal);
                                }
                            }

                            if (options.UseGroupNumberColumn)
                            {
                                int intTry = 0;
                                if (Int32.TryParse(thisLine[options.GroupNumberColumn], out intTry))
                                {
                                    int gindex = GroupCollection.Instance.IndexOf(intTry);
                                    if (gindex != -1)
                                    {
                                        thisAnimal.Group = GroupCollection.Instance[gindex];
                                    }
                                }
                            }

                            if (options.UseNationalAnimalNumberColumn)
                            {
                                thisAnimal.NationalAnimalNumber = thisLine[options.NationalAnimalNumberColumn];
                            }

                            DateTime dtTry;
                            if (options.UseBirthDateColumn)
                            {
                                if (DateTime.TryParse(thisLine[options.BirthDateColumn], out dtTry))
                                {
                                    thisAnimal.BirthDate = dtTry;
                                }
                            }
                            thisAnimal.EnableChanges();
                            thisAnimal.OnChanged("Import");

                            OnProgresschanged(sr.BaseStream.Position, sr.BaseStream.Length);
                        }
                    }
                    sr.Close();
                    sr.Dispose();
                }
            }
            catch
            {
                MessageBox.Show(LocaleManager.GetUIString("TagDataDiskImporter_Error_CouldNotProcessFile"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                iAnimalCollection.EnableSaves();
                iAnimalCollection.Save();
            }
        }

        /// <summary>
        /// Writes one "brand,tag" line per animal in ASCII. Any write failure is reported in a
        /// message box instead of being thrown.
        /// </summary>
        public override void Export(string path)
        {
            try
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path, false, System.Text.Encoding.ASCII))
                {
                    for (int i = 0; i < iAnimalCollection.Count; i++)
                    {
                        Animal thisAnimal = iAnimalCollection[i];
                        sw.WriteLine(string.Format("{0},{1}", thisAnimal.BrandNumber, thisAnimal.TagCode));
                        OnProgresschanged(i, iAnimalCollection.Count);
                    }
                    sw.Close();
                }
            }
            catch
            {
                MessageBox.Show(LocaleManager.GetUIString("TagDataDiskImporter_Error_CouldNotWriteToFile"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override System.Windows.Forms.OpenFileDialog FileDialog
        {
            get
            {
                OpenFileDialog ret = base.FileDialog;
                ret.Filter = LocaleManager.GetUIString("TagDataDiskImporter_OpenFileDialog_Filter");
                ret.Title = LocaleManager.GetUIString("TagDataDiskImporter_OpenFileDialog_Title");
                return ret;
            }
        }

        public override string ToString()
        {
            return LocaleManager.GetUIString("TagDataDiskImporter_Name");
        }
    }
}
