/*
 * Reads a comma-separated file with one line per cow into the animal collection, and writes the
 * collection back out in the same column layout. Import turns off saves on the collection and
 * optionally skips a header line. It passes each line to ProcessCSVLine, which finds or creates
 * the female by the brand in column 0 and applies each later column by its fixed position. The
 * import filter decides which columns may change data, how feed is scaled and which flag each flag
 * column stands for. After all lines are applied, and only when the filter allows tag code
 * changes, duplicate tag codes among the processed animals are settled before saves are turned
 * back on. Export builds one line per female with ConvertFemaleToDosCSVLine using the same filter,
 * so a file written out can be read back into the same fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using TELLETIA.Micro.Data.Synchronisation;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Settings;

using Serilog;

namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    /// Import and export share one column order: column N written by ConvertFemaleToDosCSVLine is
    /// the column handled by the `i == N` branch of ProcessCSVLine. Moving a column in one method
    /// means moving it in the other, and in the export header.
    /// </summary>
    public class DosCowDataImporter : DataImporter
    {
        /// <summary>
        /// Settings read by both directions: feeding, milk recording and tag code permissions;
        /// whether in-parlour feed is in kilograms or in units of InParlourFeedUnitValue; and, for
        /// each flag column, whether it maps to the animal's own flag or to one of the sort flags A
        /// to F.
        /// </summary>
        DosCowDataImportFilter importFilter;

        private bool iUseCSVFormat;
        /// <summary>
        /// When true, Import skips the first line and Export writes a header line first. A header
        /// that is read as data anyway is still rejected, because its first field is "Cow Number".
        /// </summary>
        public bool UseCSVFormat
        {
            get { return iUseCSVFormat; }
            set { iUseCSVFormat = value; }
        }

        public DosCowDataImporter(AnimalCollection c) : base(c)
        {
            // A collection opened from a backup package takes its filter settings from that
            // package's file path. Any other collection uses the default settings source. Only the
            // import dialog filter of the loaded collection is kept.
            var filters = iAnimalCollection.IsBackupPackage ? DosCowDataImportFilterCollection.FromBackupPackage(iAnimalCollection.FilePath) : DosCowDataImportFilterCollection.FromFile();
            importFilter = filters.ImportDialogFilter;
        }

        /// <summary>
        /// The caller's filter is used as given and nothing is loaded, so a filter built in code
        /// can drive both Import and Export.
        /// </summary>
        public DosCowDataImporter(AnimalCollection c, DosCowDataImportFilter filter) : base(c)
        {
            importFilter = filter;
        }

        /// <summary>
        /// Process CSV Line
        /// </summary>
        public bool ProcessCSVLine(string csvLineData, out FemaleAnimal female)
        {
            // Stays -1 when the brand is new, and the end of the method uses that to add the new
            // animal to the collection. An existing animal is edited in place and not added again.
            int femaleIndex = -1;
            // Column 41 parses into this value and column 42 uses it, which works because the loop
            // visits columns in ascending order. When column 41 is missing or can't be parsed,
            // Unknown is what column 42 passes on.
            CalendarStatus statusEnum = CalendarStatus.Unknown;

            // Fields are split on commas outside quotes, and quotes are stripped per field
            // afterwards. A comma inside a name or other quoted text stays in its field.
            string[] lineFields = SplitCsvLine(csvLineData);

            // The out value is null on every early return, so a caller can use either the return
            // value or the null check.
            female = null;
            // Each field is handled only by its index. Columns with no branch (2, 3, 10, 24, 25,
            // 33 to 39, 43 to 50 on their own) are read but have no effect here. The method
            // returns false for a header, an empty brand, a male, or an animal pending deletion,
            // and true once a female's fields have been applied.
            for (int i = 0; i < lineFields.Length; i++)
            {
                // Quotes are removed only from the current field. Code that reads other columns
                // directly from lineFields has to strip or tolerate quotes itself, as the group
                // read-ahead does.
                string entry = lineFields[i].Replace("\"", "");

                if (i == 0)
                {
                    // Leading zeros are dropped so that "0042" and "42" name the same animal;
                    // Export pads brands back to four digits with zeros. A brand made only of
                    // zeros becomes empty, and the line is rejected below.
                    string brandNumberBeforeLengthCheck = entry.TrimStart('0');
                    // The upper-case comparison catches the header Export writes ("Cow Number") in
                    // any letter case, so a header line is never created as an animal.
                    if (brandNumberBeforeLengthCheck.ToUpper() == "COW NUMBER" || brandNumberBeforeLengthCheck.Length == 0)
                    {
                        return false;
                    }

                    // Brands longer than six characters are cut to their first six, so "1234567"
                    // is stored as "123456". The shortened brand may then match an existing
                    // animal, and this line's data goes to that animal.
                    if (brandNumberBeforeLengthCheck.Length > 6)
                    {
                        string newBrandValue = brandNumberBeforeLengthCheck.Substring(0, 6);
                        Log.Information("DosImport: Brand: " + brandNumberBeforeLengthCheck + " too long, trimmed to " + newBrandValue + ".");
                        brandNumberBeforeLengthCheck = newBrandValue;
                    }

                    // The lookup uses the trimmed and shortened brand, so the collection is
                    // searched with the same value that a new animal is created with.
                    femaleIndex = iAnimalCollection.IndexOf(brandNumberBeforeLengthCheck);

                    if (femaleIndex == -1)
                    {
                        // The new animal is not yet in the collection. Column handlers must not
                        // rely on finding it there, and it is added only after all its fields have
                        // been applied.
                        female = new FemaleAnimal(brandNumberBeforeLengthCheck);
                        Log.Information("DosImport: Animal: " + female.BrandNumber + " new animal.");
                    }
                    else
                    {
                        female = iAnimalCollection[femaleIndex] as FemaleAnimal;
                        // A male holding the brand is no cow of this file: its line is ignored.
                        if (female == null)
                        {
                            Log.Warning("DosImport: Animal: " + brandNumberBeforeLengthCheck + " is not a female, ignoring animal.");
                            return false;
                        }
                        // An animal already marked Deleted takes nothing from the line. The same
                        // holds within one import: after a "delete" in column 1, later lines with
                        // that brand in the same file are rejected here.
                        if (female.DataStatus == AnimalDataStatus.Deleted)
                        {
                            Log.Warning("DosImport: Animal: " + female.BrandNumber  + " previously marked for deletion and is still pending, ignoring animal.");
                            return false;
                        }
                        // Every path from here reaches the DisableChanges call and the
                        // EnableChanges and OnChanged calls at the end. No return falls between
                        // them, so change handling is always turned back on for an accepted
                        // animal.
                        Log.Information("DosImport: Animal: " + female.BrandNumber + " import.");
                    }

                    // Change handling is held off while the fields are written, then turned back
                    // on at the end and followed by a single OnChanged call named after this
                    // method.
                    female.DisableChanges();
                }
                else if (female != null)
                {
                    // The try wraps one field at a time. A failure is logged and the loop moves on
                    // to the next column, so one bad value leaves the other fields of the line
                    // applied.
                    try
                    {
                        // unhandled CSV Fields are removed, comma separeted ergo unused fields missing.
                        if (i == 1) // In parlour Feed kg
                        {
                            // Any value other than "delete", even an empty or unreadable one, sets
                            // the animal back to Current before the feed is looked at.
                            if (entry == "delete")
                            {
                                female.DataStatus = AnimalDataStatus.Deleted;
                                Log.Information("DosImport: Animal: " + female.BrandNumber + " marked for deletion.");
                            }
                            else
                            {
                                female.DataStatus = AnimalDataStatus.Current;
                                // With feeding changes off, or a value that isn't a number, the
                                // in-parlour feed is left as it was, but the data status above is
                                // still set.
                                if (importFilter.AllowFeedingChanges && float.TryParse(entry, out float newFeed))
                                {
                                    // In kilograms mode the column is the stored daily value.
                                    // Otherwise it is a per-milking count of feed units and is
                                    // converted below.
                                    if (importFilter.InParlourFeedIsKilograms)
                                    {
                                        female.InParlourFeed = newFeed;
                                    }
                                    else
                                    {
                                        // The conversion below needs the group's milkings per day,
                                        // and column 13 comes later in the loop, so the group is
                                        // read ahead here. A line with fewer than 14 fields keeps
                                        // the animal's current group for the conversion.
                                        if (lineFields.Length >= 14)
                                        {
                                            // Group should be set prior to updating feed values.
                                            try
                                            {
                                                // Column 13 is read straight from lineFields, so its
                                                // quotes are stripped here in the same way the loop
                                                // strips them for the current field. A number that
                                                // is not a known group leaves the group as it is.
                                                if (int.TryParse(lineFields[13].Replace("\"", ""), out int newGroupValue))
                                                {
                                                    int newGroupIndex = iAnimalCollection.Groups.IndexOf(newGroupValue);
                                                    if (newGroupIndex != -1)
                                                    {
                                                        female.Group = iAnimalCollection.Groups[newGroupIndex];
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                        // The same rounding as in Export. Example: 8 kg a day, 2
                                        // milkings, a unit of 0.5 gives 8 / 2 / 0.5 = 8. A file
                                        // value of 8 then leaves the stored kilograms untouched,
                                        // so an unchanged export and re-import doesn't rewrite the
                                        // feed through rounding. The file value is cut to an
                                        // integer before the comparison, so 8.7 also counts as 8.
                                        var currentVisibleFeedTarget = (int)Math.Round(female.InParlourFeed / female.Group.MilkingsPerDay / importFilter.InParlourFeedUnitValue);
                                        if (currentVisibleFeedTarget != (int)newFeed)
                                        {
                                            // Converts back to a daily total in kilograms.
                                            // Example: a file value of 10 units, a unit of 0.5 and
                                            // 2 milkings store 10 * 0.5 * 2 = 10 kg.
                                            female.InParlourFeed = newFeed * importFilter.InParlourFeedUnitValue * female.Group.MilkingsPerDay;
                                            Log.Information($"DosImport: Animal: {female.BrandNumber} In Parlour Feed updated to {female.InParlourFeed} Kg.");
                                        }
                                    }
                                }
                            }
                        }
                        else if (i == 4) // Total Feed kg
                        {
                            // The total is not per milking, so only the unit value scales it.
                            // Example: 300 units at 0.5 store 150 kg, and Export divides by 0.5
                            // again to write 000300.
                            if (importFilter.AllowFeedingChanges && float.TryParse(entry, out float newFeedKg))
                            {
                                if (importFilter.InParlourFeedIsKilograms)
                                {
                                    female.TotalInParlourFeed = newFeedKg;
                                }
                                else
                                {
                                    female.TotalInParlourFeed = newFeedKg * importFilter.InParlourFeedUnitValue;
                                }
                            }
                        }
                        else if (i == 5 && importFilter.AllowMilkRecordingsChanges) // Total Milk Yield
                        {
                            // The lactation total is only taken when the filter allows milk
                            // recording changes. Otherwise the index matches no later branch and
                            // the column is skipped.
                            if (float.TryParse(entry, out float newLYield))
                            {
                                female.MilkRecordings.LactationTotal = newLYield;
                            }
                        }
                        else if (i == 6) // Artificial Insemination
                        {
                            // Only the exact text "1" counts as true. "0", an empty field or any
                            // other text clears the target flag.
                            bool newFlagValue = entry == "1";
                            // None writes the column to the animal's own flag and logs only a real
                            // change. SortFlagA to SortFlagF send the column to that sort flag
                            // instead, without logging, and leave the own flag alone. Any other
                            // value changes nothing. Export reads from the same flag, so the
                            // mapping holds both ways.
                            if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.None)
                            {
                                if (female.ArtificialInseminationFlag.IsTrue() != newFlagValue)
                                {
                                    Log.Information($"DosImport: Animal: {female.BrandNumber} AI Flag updated to {newFlagValue}");
                                    female.ArtificialInseminationFlag.FromBoolean(newFlagValue);
                                }
                            }
                            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
                            {
                                female.SortFlagA.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
                            {
                                female.SortFlagB.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
                            {
                                female.SortFlagC.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
                            {
                                female.SortFlagD.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
                            {
                                female.SortFlagE.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
                            {
                                female.SortFlagF.FromBoolean(newFlagValue);
                            }
                        }
                        else if (i == 7) // Vet Hold
                        {
                            // If several flag columns map to the same sort flag, the column with
                            // the highest index wins, because the loop goes through the columns in
                            // ascending order.
                            bool newFlagValue = (entry == "1");
                            if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.None)
                            {
                                if (female.VeterinaryAttention.IsTrue() != newFlagValue)
                                {
                                    Log.Information($"DosImport: Animal: {female.BrandNumber} VET Flag updated to {newFlagValue}");
                                    female.VeterinaryAttention.FromBoolean(newFlagValue);
                                }
                            }
                            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
                            {
                                female.SortFlagA.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
                            {
                                female.SortFlagB.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
                            {
                                female.SortFlagC.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
                            {
                                female.SortFlagD.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
                            {
                                female.SortFlagE.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
                            {
                                female.SortFlagF.FromBoolean(newFlagValue);
                            }
                        }
                        else if (i == 8) // Mastitis Hold
                        {
                            bool newFlagValue = (entry == "1");
                            // The overall Mastitis value is compared, and all four quarter flags
                            // are then set to the column's value, so a change in the file sets or
                            // clears every quarter together.
                            if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.None)
                            {
                                if (female.Mastitis != newFlagValue)
                                {
                                    Log.Information($"DosImport: Animal: {female.BrandNumber} MAS Flag updated to {newFlagValue}");
                                    female.MastitisFrontLeft.FromBoolean(newFlagValue);
                                    female.MastitisFrontRight.FromBoolean(newFlagValue);
                                    female.MastitisBackLeft.FromBoolean(newFlagValue);
                                    female.MastitisBackRight.FromBoolean(newFlagValue);
                                }
                            }
                            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
                            {
                                female.SortFlagA.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
                            {
                                female.SortFlagB.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
                            {
                                female.SortFlagC.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
                            {
                                female.SortFlagD.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
                            {
                                female.SortFlagE.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
                            {
                                female.SortFlagF.FromBoolean(newFlagValue);
                            }
                        }
                        else if (i == 9) //  Dry Fement status
                        {
                            bool newFlagValue = (entry == "1");
                            // This column can only make the animal Dry. A 0 never clears a Dry
                            // status; other status changes come from columns 41 and 42.
                            if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.None)
                            {
                                if (female.Status != CalendarStatus.Dry && newFlagValue)
                                {
                                    Log.Information("DosImport: Animal: " + female.BrandNumber + " DRY Status set");
                                    female.Status = CalendarStatus.Dry;
                                }
                            }
                            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
                            {
                                female.SortFlagA.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
                            {
                                female.SortFlagB.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
                            {
                                female.SortFlagC.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
                            {
                                female.SortFlagD.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
                            {
                                female.SortFlagE.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
                            {
                                female.SortFlagF.FromBoolean(newFlagValue);
                            }
                        }
                        else if (i == 11) // Test cycle enabled
                        {
                            bool newFlagValue = (entry == "1");
                            // Same scheme as the other flag columns: "1" is true, and the filter
                            // chooses the test flag or a sort flag.
                            if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.None)
                            {
                                if (female.TestMilk.IsTrue() != newFlagValue)
                                {
                                    Log.Information($"DosImport: Animal: {female.BrandNumber} TEST Flag updated to {newFlagValue}");
                                    female.TestMilk.FromBoolean(newFlagValue);
                                }
                            }
                            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
                            {
                                female.SortFlagA.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
                            {
                                female.SortFlagB.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
                            {
                                female.SortFlagC.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
                            {
                                female.SortFlagD.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
                            {
                                female.SortFlagE.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
                            {
                                female.SortFlagF.FromBoolean(newFlagValue);
                            }
                        }
                        else if (i == 12)// Bull In
                        {
                            bool newFlagValue = (entry == "1");
                            // Same scheme as the other flag columns, applied to the bulling flag.
                            if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.None)
                            {
                                if (female.BullingFlag.IsTrue() != newFlagValue)
                                {
                                    Log.Information($"DosImport: Animal: {female.BrandNumber} BULL Flag updated to {newFlagValue}");
                                    female.BullingFlag.FromBoolean(newFlagValue);
                                }
                            }
                            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
                            {
                                female.SortFlagA.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
                            {
                                female.SortFlagB.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
                            {
                                female.SortFlagC.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
                            {
                                female.SortFlagD.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
                            {
                                female.SortFlagE.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
                            {
                                female.SortFlagF.FromBoolean(newFlagValue);
                            }
                        }
                        else if (i == 13) // Group
                        {
                            // A group number not found in the collection's groups leaves the
                            // animal in its current group. Because the group was read ahead at
                            // column 1, this usually sets the same group again.
                            if (int.TryParse(entry, out int newGroupValue))
                            {
                                int newGroupIndex = iAnimalCollection.Groups.IndexOf(newGroupValue);
                                if (newGroupIndex != -1)
                                {
                                    female.Group = iAnimalCollection.Groups[newGroupIndex];
                                }
                            }
                        }
                        else if (i == 14 && importFilter.AllowTagCodeChanges)// Tag Code
                        {
                            // Only the length is checked. A value of any other length is logged
                            // and ignored, so the animal keeps its previous tag code; this
                            // includes an empty field, which therefore can't clear a tag.
                            if (entry.Length == 16)
                            {
                                if (entry != female.TagCode)
                                {
                                    Log.Information("DosImport: Animal: " + female.BrandNumber + " tag code updated from " + female.TagCode + " to " + entry);
                                    female.TagCode = entry;
                                }
                            }
                            else
                            {
                                Log.Error($"DosImport: Animal: {female.BrandNumber} tag code {entry} is not 16 digits long, it is {entry.Length} digits long");
                            }
                        }
                        else if (i == 15) // Name
                        {
                            // Export pads names to 20 characters with spaces, and the trim removes
                            // that padding on the way back in.
                            female.Name = entry.Trim();
                        }
                        else if (i == 16) // Calving Date
                        {
                            // DateTime.TryParse uses the current culture, as ToShortDateString
                            // does on export, so a file written and read with the same regional
                            // settings keeps its dates. An unreadable date leaves the calving date
                            // unchanged.
                            if (DateTime.TryParse(entry, out DateTime result))
                            {
                                female.CalvingDate = result;
                            }
                        }
                        else if (i == 17) // Lactation Number
                        {
                            // Read before column 42, so a newer Calved status there adds one to
                            // this value. Example: a file value of 3 with a newer calving is
                            // stored as 4.
                            if (int.TryParse(entry, out int result))
                            {
                                female.LactationNumber = result;
                            }
                        }
                        else if (i == 18) // OOP A Feed
                        {
                            // Out-of-parlour values are stored as given, with no unit conversion,
                            // and only when the filter allows feeding changes.
                            if (importFilter.AllowFeedingChanges && float.TryParse(entry, out float result))
                            {
                                female.OutOfParlourFeed.FeedA = result;
                            }
                        }
                        else if (i == 19) // OOP B Feed
                        {
                            if (importFilter.AllowFeedingChanges && float.TryParse(entry, out float result))
                            {
                                female.OutOfParlourFeed.FeedB = result;
                            }
                        }
                        else if (i == 20) // OOP A Uneaten
                        {
                            // Same rule as the feed columns: feeding changes must be allowed and
                            // the value must be a number.
                            if (importFilter.AllowFeedingChanges && float.TryParse(entry, out float result))
                            {
                                female.OutOfParlourFeed.UneatenFeedA = result;
                            }
                        }
                        else if (i == 21) // OOP B Uneaten
                        {
                            if (importFilter.AllowFeedingChanges && float.TryParse(entry, out float result))
                            {
                                female.OutOfParlourFeed.UneatenFeedB = result;
                            }
                        }
                        else if (i == 22) // OOP A Feed Total
                        {
                            // Totals are written here and may be zeroed again at column 42 if the
                            // same line carries a newer calving.
                            if (importFilter.AllowFeedingChanges && float.TryParse(entry, out float result))
                            {
                                female.OutOfParlourFeed.TotalFeedA = result;
                            }
                        }
                        else if (i == 23) // OOP B Feed Total
                        {
                            if (importFilter.AllowFeedingChanges && float.TryParse(entry, out float result))
                            {
                                female.OutOfParlourFeed.TotalFeedB = result;
                            }
                        }
                        else if (i >= 26 && i <= 29 && importFilter.AllowMilkRecordingsChanges) // Milk Yield Recordings 0-3
                        {
                            // Columns 26 to 29 are milk records 0 to 3, with 0 the oldest. Index 0
                            // to 3 selects a default time from CreateTimeStampInfo, then index * 2
                            // + 44 gives that record's timestamp column, with its stall in the
                            // column before. Example: column 27 gives index 1, timestamp column 46
                            // and stall column 45.
                            if (float.TryParse(entry, out float result))
                            {
                                int index = i - 26;
                                DateTime defaultTimeStamp = CreateTimeStampInfo(female)[index];
                                DateTime timestamp = defaultTimeStamp;
                                // Stall used when no timestamp column could be parsed, and kept
                                // when parsing fails.
                                string stall = "G";

                                index *= 2;
                                index += 44;
                                if (lineFields.Length > index)
                                {
                                    if (DateTime.TryParse(lineFields[index], out timestamp))
                                    {
                                        stall = lineFields[index - 1];
                                    }
                                    else
                                    {
                                        // TryParse sets the out value to its default on failure,
                                        // so the default milking time is put back here.
                                        timestamp = defaultTimeStamp;
                                    }
                                }
                                const double beforeMilkingCompletesMAX = 1.5; // Assuming the cow hadn't calved before milking. A milking shouldn't be completed over 1.5 hours prior to the milking time.
                                double afterMilkingCompletesMAX = beforeMilkingCompletesMAX + (12d / female.Group.MilkingsPerDay); // Assuming the cow hadn't calved before milking. A milking should have been completed within a Max-Day-Gap / Milkings-per-day from the Max-Day-Gap.
                                // Example of the window: with 2 milkings a day the span is 1.5 +
                                // 12 / 2 = 7.5 hours, starting 1.5 hours before the timestamp;
                                // with 3 milkings it is 5.5 hours. When IndexOf finds a recording
                                // in that window, the value is treated as already recorded and
                                // nothing is added, so importing the same file twice adds no
                                // duplicates.
                                if (female.MilkRecordings.LactationCurve.IndexOf(timestamp.AddHours(-beforeMilkingCompletesMAX), TimeSpan.FromHours(afterMilkingCompletesMAX)) == -1)
                                {
                                    // The feed for this milking is the daily in-parlour feed split
                                    // evenly over the group's milkings. Example: 8 kg with 2
                                    // milkings records 4 kg.
                                    female.MilkRecordings.Add(result, stall, timestamp, female.InParlourFeed / female.Group.MilkingsPerDay);
                                    Log.Information(string.Format("DosImport: Animal: {0} Milk Recording Added {1} in stall {2} on {3}.", female.BrandNumber, result, stall, timestamp));
                                }
                            }
                        }
                        else if (i == 30) // SLOW
                        {
                            bool newFlagValue = (entry == "1");
                            // Same scheme as the other flag columns, applied to the slow milker
                            // value, which is a plain bool rather than a flag object.
                            if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.None)
                            {
                                if (female.SlowMilkerFlag != newFlagValue)
                                {
                                    Log.Information($"DosImport: Animal: {female.BrandNumber} SLOW Flag updated to {newFlagValue}");
                                    female.SlowMilkerFlag = newFlagValue;
                                }
                            }
                            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
                            {
                                female.SortFlagA.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
                            {
                                female.SortFlagB.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
                            {
                                female.SortFlagC.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
                            {
                                female.SortFlagD.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
                            {
                                female.SortFlagE.FromBoolean(newFlagValue);
                            }
                            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
                            {
                                female.SortFlagF.FromBoolean(newFlagValue);
                            }
                        }
                        else if (i == 31) // Mastitis Hold Days
                        {
                            // Applies only when the animal has mastitis and the MAS column maps to
                            // its own flags. Column 8 of the same line has already been applied by
                            // this point. Each quarter gets a non-persistent date running from
                            // today to now plus the given days, so 3 ends three days from the
                            // import time. Zero or negative values are ignored.
                            if (female.Mastitis && importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.None)
                            {
                                if (double.TryParse(entry, out double result))
                                {
                                    if (result > 0)
                                    {
                                        female.MastitisFrontLeft.UpdateValue(Flag.NonPersistentDate, DateTime.Now.Date, DateTime.Now.AddDays(result));
                                        female.MastitisFrontRight.UpdateValue(Flag.NonPersistentDate, DateTime.Now.Date, DateTime.Now.AddDays(result));
                                        female.MastitisBackLeft.UpdateValue(Flag.NonPersistentDate, DateTime.Now.Date, DateTime.Now.AddDays(result));
                                        female.MastitisBackRight.UpdateValue(Flag.NonPersistentDate, DateTime.Now.Date, DateTime.Now.AddDays(result));
                                    }
                                }
                            }
                        }
                        else if (i == 32) // OOP Visit Count
                        {
                            // Stored as given. No filter setting guards this column.
                            if (int.TryParse(entry, out int result))
                            {
                                female.OutOfParlourFeed.Visits = result;
                            }
                        }

                        // Skipping values 33-35 as they are currently not in use

                        else if (i == 40) // National Animal Number
                        {
                            // Any difference replaces the stored number, so an empty field clears
                            // it.
                            if (female.NationalAnimalNumber != entry)
                            {
                                Log.Information("DosImport: Animal: " + female.BrandNumber + " National Number updated to " + entry);
                                female.NationalAnimalNumber = entry;
                            }
                        }
                        else if (i == 41) // Status
                        {
                            try
                            {
                                // The parse ignores letter case and accepts the names Export
                                // writes with Status.ToString(). Text that matches no name leaves
                                // the value Unknown.
                                statusEnum = (CalendarStatus)Enum.Parse(typeof(CalendarStatus), entry, true);
                            }
                            catch (ArgumentNullException) { }
                            catch (ArgumentException) { }
                            catch (OverflowException) { }
                        }
                        else if (i == 42) // Status Date
                        {
                            if (DateTime.TryParse(entry, out DateTime status_date))
                            {
                                // The calving reset runs only when the file's status date is later
                                // than the stored one, so importing the same file again doesn't
                                // count a lactation twice. The historical status below is set
                                // whatever the order of the dates.
                                if (female.InCalendarStatusDate.CompareTo(status_date) < 0)
                                {
                                    // After calving the animal starts a new lactation curve and its feed totals are reset.
                                    if (statusEnum == CalendarStatus.Calved)
                                    {
                                        // Columns 4, 5, 17, 22 and 23 of this line were applied
                                        // earlier in the loop, so this increments the file's
                                        // lactation number and zeroes the totals the line just
                                        // set.
                                        ++female.LactationNumber;
                                        female.OutOfParlourFeed.TotalFeedA = 0;
                                        female.OutOfParlourFeed.TotalFeedB = 0;
                                        female.TotalInParlourFeed = 0;
                                        female.MilkRecordings.LactationTotal = 0;
                                        female.MilkRecordings.LactationCurveCollection.BeginNewCurve();
                                        Log.Information($"DosImport: Animal: {female.BrandNumber} new status of {statusEnum}, new lactation curve and feed total reset.");
                                    }
                                }

                                // Runs for older dates as well, with Unknown when column 41 didn't
                                // parse.
                                female.SetHistoricalStatus(statusEnum, status_date);
                            }
                        }
                        else if (i == 51 && importFilter.AllowMilkRecordingsChanges) // Day milk recording is zero thus new lactation.
                        {
                            // Column 51 is the lactation curve total written by Export. A zero
                            // there starts a new curve only if the current curve already holds
                            // entries, so an empty curve is not split again.
                            if (float.TryParse(entry, out float result) && result == 0)
                            {
                                if (female.MilkRecordings.LactationCurve.Count > 0)
                                {
                                    female.MilkRecordings.LactationCurveCollection.BeginNewCurve();
                                    Log.Information("DosImport: Animal: " + female.BrandNumber + " new lactation curve started.");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the message is logged. The field's change is dropped, and the rest
                        // of the line still runs.
                        Log.Error("DosImport: Exception: " + ex.Message);
                    }
                }
            }

            // A new animal enters the collection only now, with all of its fields already set.
            if (femaleIndex == -1)
            {
                iAnimalCollection.Add(female);
            }
            female.EnableChanges();
            female.OnChanged("ProcessCSVLine");
            return true;
        }

        /// <summary>
        /// Walks the line character by character. A quote toggles the in-quotes state and is kept
        /// in the field, and a comma splits only outside quotes. Example: 12,"Red, B",3 gives 12 /
        /// "Red, B" / 3, with the quotes removed later. An empty line gives one empty field, a
        /// trailing comma gives a trailing empty field, and an unmatched quote keeps the rest of
        /// the line in one field.
        /// </summary>
        private static string[] SplitCsvLine(string line)
        {
            var fields = new List<string>();
            var current = new StringBuilder();
            bool inQuotes = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                }
                if (c == ',' && !inQuotes)
                {
                    fields.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }
            // The last field has no comma after it, so it is added once the loop ends.
            fields.Add(current.ToString());
            return fields.ToArray();
        }

        /// <summary>
        /// Applies every line of the file to the collection, then settles duplicate tag codes.
        /// Lines are applied one at a time, so a failure part way through leaves the earlier lines
        /// applied.
        /// </summary>
        public override void Import(string path)
        {

            // Thrown before the backup or any change, so a missing path leaves the collection
            // untouched.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            // The input is handed to the base class's BackupImportFile with this name pattern
            // before any animal is changed.
            BackupImportFile("DosImport {0}.csv", path);
            
            // Disable saving while the file is processed
            iAnimalCollection.DisableSaves();

            // Gathers each accepted animal for the tag check. An animal on several lines appears
            // several times, and each check sees the same object.
            var AnimalsToCheckIfTagCodeIsInUseOnMoreThanOneAnimal = new List<FemaleAnimal>();

            // Read as ASCII, the encoding Export writes. The .NET ASCII decoder turns bytes above
            // 127 into '?'.
            using (StreamReader reader = new StreamReader(File.OpenRead(path), Encoding.ASCII)) {
                if (iUseCSVFormat) // The first line of the file is excluded when it is CSV, as Export writes the header only then
                {
                    reader.ReadLine();
                }
                // Any exception from reading or from ProcessCSVLine turns saves back on and is
                // reported as FileFormatException. The original exception is not passed on, and
                // lines already applied stay in the collection.
                try
                {
                    string inputLine;
                    while ((inputLine = reader.ReadLine()) != null)
                    {
                        // To keep the user up-to-date with the import progress, whenever
                        // it is appropriate, the user is given progress of the parsing
                        // as a percentage. The current position is the percentage of
                        // the file that has been parsed. 
                        OnProgresschanged(reader.BaseStream.Position, reader.BaseStream.Length);

                        if (ProcessCSVLine(inputLine, out FemaleAnimal processed))
                        {
                            AnimalsToCheckIfTagCodeIsInUseOnMoreThanOneAnimal.Add(processed);
                        }
                        // Lets the window process pending messages between lines, so the progress
                        // display updates during a long import run on the UI thread.
                        Application.DoEvents();
                    }
                }
                catch
                {
                    iAnimalCollection.EnableSaves();
                    throw new FileFormatException();
                }
                reader.BaseStream.Close();
                reader.Close();
            }

            if (importFilter.AllowTagCodeChanges) {
                // We can now verify if any animals tag code is in use by another and verify that it isn't a duplicate
                foreach (FemaleAnimal animal in AnimalsToCheckIfTagCodeIsInUseOnMoreThanOneAnimal) {
                    // Empty tags and the all-zero tag given to losing animals below are left out,
                    // so many animals can hold them without being compared.
                    if (!string.IsNullOrEmpty(animal.TagCode) && animal.TagCode != "0000000000000000"){
                        Animal olderAnimal = null;
                        // Searches the whole collection, not only the animals in this file, so an
                        // imported tag can also lose to an animal the file never mentioned.
                        foreach (Animal otherAnimal in iAnimalCollection.Where(a => a.TagCode == animal.TagCode)) {
                            // A processed animal loses its tag when an animal with a different
                            // brand holds the same tag and is older (an earlier BirthDate). The
                            // oldest animal of the group keeps the tag.
                            if (otherAnimal.BrandNumber != animal.BrandNumber && otherAnimal.BirthDate < animal.BirthDate) {
                                olderAnimal = otherAnimal;
                            }
                        }

                        // Example: brand 10 and brand 20 share a tag and brand 10 was born
                        // earlier. When brand 20 is checked its tag is zeroed, and when brand 10
                        // is checked no older holder is found, so it keeps the tag.
                        if (olderAnimal != null) {
                            Log.Error($"DosImport: Animal {animal.BrandNumber} has the same Electronic ID ({animal.TagCode}) as {olderAnimal.BrandNumber} - {animal.BrandNumber} tag code zero'd.");
                            animal.TagCode = "0000000000000000";
                        }
                    }
                }
            }

            // Re-enable saving and write to file if necessary
            iAnimalCollection.EnableSaves();
        }

        /// <summary>
        /// Returns four default milking start times, oldest at index 0 and newest at index 3. Index
        /// 3 is the latest start at or before now, and the others step back through earlier
        /// milkings. Times come from the morning, midday and evening start settings, chosen by the
        /// group's milkings per day. When now equals a start time exactly, that milking counts as
        /// not yet started.
        /// </summary>
        public static DateTime[] CreateTimeStampInfo(Animal female)
        {
            DateTime[] timeStamp = new DateTime[4];
            DateTime now = DateTime.Now;
            DateTime nowDate = DateTime.Now.Date;

            DateTime morningMilkingStart = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
            DateTime middayMilkingStart = nowDate.Add(MicroSettings.Instance.MiddayMilkingStartTime);
            DateTime eveningMilkingStart = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);

            // Three milkings rotate through morning, midday and evening. Example: with now after
            // the evening start, the result is yesterday's evening, then today's morning, midday
            // and evening.
            if (female.Group.MilkingsPerDay == 3)
            {
                if (now <= morningMilkingStart)
                {
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.MiddayMilkingStartTime);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    timeStamp[0] = timeStamp[3].AddDays(-1);
                }
                else if (now <= middayMilkingStart)
                {
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.MiddayMilkingStartTime);
                    timeStamp[0] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                }
                else if (now <= eveningMilkingStart)
                {
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.MiddayMilkingStartTime);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[0] = nowDate.Add(MicroSettings.Instance.MiddayMilkingStartTime);
                }
                else
                {
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.MiddayMilkingStartTime);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    timeStamp[0] = timeStamp[3].AddDays(-1);
                }
            }
            else if (female.Group.MilkingsPerDay == 2)
            {
                if (now <= morningMilkingStart)
                {
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[0] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                }
                else if (now <= eveningMilkingStart)
                {
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[0] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                }
                else
                {
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.EveningMilkingStartTime);
                    timeStamp[0] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                }
            }
            else
            {

                // Any other milkings per day uses the morning start on four days in a row. The
                // last of them is today if the morning start has passed, otherwise yesterday.
                if (now <= morningMilkingStart)
                {
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[0] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                }
                else
                {
                    timeStamp[3] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[2] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[1] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                    nowDate = nowDate.AddDays(-1);
                    timeStamp[0] = nowDate.Add(MicroSettings.Instance.MorningMilkingStartTime);
                }
            }

            return timeStamp;
        }


        /// <summary>
        /// Writes the 52 fields ProcessCSVLine reads, in the same order, without a line end.
        /// Columns the import ignores are filled with computed values or fixed zero placeholders so
        /// the positions after them stay in place.
        /// </summary>
        public string ConvertFemaleToDosCSVLine(FemaleAnimal female)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Pads short brands with zeros to four characters, so 7 becomes 0007. Longer brands
            // are written in full, and the import strips the zeros again.
            stringBuilder.Append(female.BrandNumber.PadLeft(4, '0'));
            stringBuilder.Append(",");
            // In kilograms mode the value is written as 00.0, so 8 kg becomes 08.0. Otherwise it
            // is written as the rounded per-milking unit count, using the same expression the
            // import compares against, so an unchanged value reads back without rewriting the
            // kilograms.
            if (importFilter.InParlourFeedIsKilograms)
            {
                stringBuilder.Append(female.InParlourFeed.ToString("00.0"));
            }
            else
            {
                var target = (int)Math.Round(female.InParlourFeed / female.Group.MilkingsPerDay / importFilter.InParlourFeedUnitValue);
                stringBuilder.Append(target.ToString("00"));
            }
            stringBuilder.Append(",");
            // Daily yield and days in milk fill columns 2 and 3, which the import does not read
            // back.
            stringBuilder.Append(female.MilkRecordings.DailyMilkYield.ToString("0000.0"));
            stringBuilder.Append(",");
            stringBuilder.Append(female.DaysInMilk.ToString("000"));
            stringBuilder.Append(",");

            if (importFilter.InParlourFeedIsKilograms)
            {
                // Format 000000 rounds to a whole number, so fractions of a kilogram in the total
                // are lost on the way out.
                stringBuilder.Append(female.TotalInParlourFeed.ToString("000000"));
            }
            else
            {
                 var total = (int)Math.Round(female.TotalInParlourFeed / importFilter.InParlourFeedUnitValue);
                 stringBuilder.Append(total.ToString("000000"));
            }
            
            stringBuilder.Append(",");
            stringBuilder.Append(female.MilkRecordings.LactationTotal.ToString("000000"));
            stringBuilder.Append(",");
            // The flag columns use the same mapping as the import, each appending its own comma.
            // An unknown mapping writes 0, which keeps the column count fixed.
            if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.None)
            {
                stringBuilder.Append(female.ArtificialInseminationFlag.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
            {
                stringBuilder.Append(female.SortFlagA.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
            {
                stringBuilder.Append(female.SortFlagB.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
            {
                stringBuilder.Append(female.SortFlagC.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
            {
                stringBuilder.Append(female.SortFlagD.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
            {
                stringBuilder.Append(female.SortFlagE.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.AI == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
            {
                stringBuilder.Append(female.SortFlagF.IsTrue() ? "1," : "0,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.None)
            {
                stringBuilder.Append(female.VeterinaryAttention.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
            {
                stringBuilder.Append(female.SortFlagA.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
            {
                stringBuilder.Append(female.SortFlagB.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
            {
                stringBuilder.Append(female.SortFlagC.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
            {
                stringBuilder.Append(female.SortFlagD.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
            {
                stringBuilder.Append(female.SortFlagE.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.VET == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
            {
                stringBuilder.Append(female.SortFlagF.IsTrue() ? "1," : "0,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.None)
            {
                stringBuilder.Append(female.Mastitis ? "1," : "0,");
            }
            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
            {
                stringBuilder.Append(female.SortFlagA.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
            {
                stringBuilder.Append(female.SortFlagB.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
            {
                stringBuilder.Append(female.SortFlagC.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
            {
                stringBuilder.Append(female.SortFlagD.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
            {
                stringBuilder.Append(female.SortFlagE.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.MAS == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
            {
                stringBuilder.Append(female.SortFlagF.IsTrue() ? "1," : "0,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.None)
            {
                stringBuilder.Append(female.Status == CalendarStatus.Dry ? "1," : "0,");
            }
            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
            {
                stringBuilder.Append(female.SortFlagA.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
            {
                stringBuilder.Append(female.SortFlagB.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
            {
                stringBuilder.Append(female.SortFlagC.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
            {
                stringBuilder.Append(female.SortFlagD.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
            {
                stringBuilder.Append(female.SortFlagE.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.DRY == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
            {
                stringBuilder.Append(female.SortFlagF.IsTrue() ? "1," : "0,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            // Column 10 is always 00, and the import ignores it.
            stringBuilder.Append("00,"); // Days Left Dry Off
            if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.None)
            {
                stringBuilder.Append(female.TestMilk.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
            {
                stringBuilder.Append(female.SortFlagA.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
            {
                stringBuilder.Append(female.SortFlagB.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
            {
                stringBuilder.Append(female.SortFlagC.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
            {
                stringBuilder.Append(female.SortFlagD.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
            {
                stringBuilder.Append(female.SortFlagE.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.TEST == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
            {
                stringBuilder.Append(female.SortFlagF.IsTrue() ? "1," : "0,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.None)
            {
                stringBuilder.Append(female.BullingFlag.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
            {
                stringBuilder.Append(female.SortFlagA.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
            {
                stringBuilder.Append(female.SortFlagB.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
            {
                stringBuilder.Append(female.SortFlagC.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
            {
                stringBuilder.Append(female.SortFlagD.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
            {
                stringBuilder.Append(female.SortFlagE.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.BULL == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
            {
                stringBuilder.Append(female.SortFlagF.IsTrue() ? "1," : "0,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            // Group number, then the tag code in quotes.
            stringBuilder.Append(female.Group.Number.ToString("00"));
            stringBuilder.Append(",\"");
            stringBuilder.Append(female.TagCode);
            stringBuilder.Append("\",");
            string text = female.Name;
            // Names are padded or cut to exactly 20 characters, so "Daisy" gets 15 trailing
            // spaces. The quotes let a comma in the name survive SplitCsvLine.
            if (text.Length < 20)
            {
                text = text.PadRight(20, ' ');
            }
            else if (text.Length > 20)
            {
                text = text.Substring(0, 20);
            }
            stringBuilder.Append("\"");
            stringBuilder.Append(text);
            stringBuilder.Append("\",\"");
            // Short date in the current culture, matching the DateTime.TryParse used by the
            // import.
            stringBuilder.Append(female.CalvingDate.ToShortDateString());
            stringBuilder.Append("\",");
            stringBuilder.Append(female.LactationNumber.ToString("00"));
            stringBuilder.Append(",");
            stringBuilder.Append(female.OutOfParlourFeed.FeedA.ToString("00.0"));
            stringBuilder.Append(",");
            stringBuilder.Append(female.OutOfParlourFeed.FeedB.ToString("00.0"));
            stringBuilder.Append(",");
            stringBuilder.Append(female.OutOfParlourFeed.UneatenFeedA.ToString("00.0"));
            stringBuilder.Append(",");
            stringBuilder.Append(female.OutOfParlourFeed.UneatenFeedB.ToString("00.0"));
            stringBuilder.Append(",");
            stringBuilder.Append(female.OutOfParlourFeed.TotalFeedA.ToString("00000"));
            stringBuilder.Append(",");
            stringBuilder.Append(female.OutOfParlourFeed.TotalFeedB.ToString("00000")); // OOP Total B
            // Columns 24 and 25 are fixed placeholders that the import skips.
            stringBuilder.Append(",0000.0,000,"); // OOP Diff B, OOP Day Diff B
            LactationCurveDataCollection lactationCurve = female.MilkRecordings.LactationCurve;
            // Milk records 0 and 1 are the fourth and third newest curve entries. With a shorter
            // curve, the lookup throws and the catch writes 00.0.
            try
            {
                stringBuilder.Append(lactationCurve[lactationCurve.Count - 4].Value.ToString("00.0"));
            }
            catch
            {
                stringBuilder.Append("00.0");
            }
            stringBuilder.Append(",");
            try
            {
                stringBuilder.Append(lactationCurve[lactationCurve.Count - 3].Value.ToString("00.0"));
            }
            catch
            {
                stringBuilder.Append("00.0");
            }
            stringBuilder.Append(",");
            // Records 2 and 3 come from the curve's previous and newest recordings, with no count
            // check.
            stringBuilder.Append(lactationCurve.PreviousRecording.Value.ToString("00.0")); // Milk Yield Record 2
            stringBuilder.Append(",");
            stringBuilder.Append(lactationCurve.NewestRecording.Value.ToString("00.0")); // Milk Yield Record 3
            stringBuilder.Append(",");
            if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.None)
            {
                stringBuilder.Append(female.SlowMilkerFlag ? "1," : "0,");
            }
            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagA)
            {
                stringBuilder.Append(female.SortFlagA.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagB)
            {
                stringBuilder.Append(female.SortFlagB.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagC)
            {
                stringBuilder.Append(female.SortFlagC.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagD)
            {
                stringBuilder.Append(female.SortFlagD.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagE)
            {
                stringBuilder.Append(female.SortFlagE.IsTrue() ? "1," : "0,");
            }
            else if (importFilter.SLOW == DosCowDataImportFilter.ImportFlagSkew.SortFlagF)
            {
                stringBuilder.Append(female.SortFlagF.IsTrue() ? "1," : "0,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            // Column 31 is always 00. The import reads column 31 as hold days but ignores zero.
            stringBuilder.Append("00,"); // Mastitis Hold Days, Never used
            stringBuilder.Append(female.OutOfParlourFeed.Visits.ToString("000")); // OOP Visits - seen value was 48 for 2 OOP weights
            // I'm assuming this means the number of accepted OOP weights.
            stringBuilder.Append(",00000,000,000,0000,0000,0000,"); //OOP Total Time, Yokel Feed Used, Yokel Feed Count, Yokel Visits Current, Yokel Visits Previous, Yokel Visit Limit
            // Column 39, then the national number, status name and status date in quotes. The
            // status name is the text the import's case-insensitive parse reads back.
            stringBuilder.Append(female.MilkRecordings.AverageDailyMilkYieldForXDays.ToString("00.0"));
            stringBuilder.Append(",\""); //{0} Day Average Milk Yield
            stringBuilder.Append(female.NationalAnimalNumber);
            stringBuilder.Append("\"");
            stringBuilder.Append(",\"");
            stringBuilder.Append(female.Status.ToString());
            stringBuilder.Append("\"");
            stringBuilder.Append(",\"");
            stringBuilder.Append(female.InCalendarStatusDate.ToShortDateString());
            stringBuilder.Append("\"");
            stringBuilder.Append(",");
            // Columns 43 to 50 hold a stall and a timestamp for each record. Stall 0L is written
            // as empty. When the curve is too short for a record, both fields are left empty, and
            // each branch still produces exactly two column slots. Timestamps use
            // DateTime.ToString() unquoted, and the import's DateTime.TryParse reads them back.
            string stallNumber = string.Empty;
            if (lactationCurve.Count - 4 >= 0)
            {
                stallNumber = lactationCurve[lactationCurve.Count - 4].StallNumber;
                if (stallNumber != "0L")
                {
                    stringBuilder.Append(stallNumber);
                }
                stringBuilder.Append(",");
                stringBuilder.Append(lactationCurve[lactationCurve.Count - 4].StartTimeStamp.ToString());
            }
            else
            {
                stringBuilder.Append(",");
            }
            stringBuilder.Append(",");
            if (lactationCurve.Count - 3 >= 0)
            {
                stallNumber = lactationCurve[lactationCurve.Count - 3].StallNumber;
                if (stallNumber != "0L")
                {
                    stringBuilder.Append(stallNumber);
                }
                stringBuilder.Append(",");
                stringBuilder.Append(lactationCurve[lactationCurve.Count - 3].StartTimeStamp.ToString());
            }
            else
            {
                stringBuilder.Append(",");
            }
            stringBuilder.Append(",");

            stallNumber = lactationCurve.PreviousRecording.StallNumber;
            if (stallNumber != "0L")
            {
                stringBuilder.Append(stallNumber);
            }
            stringBuilder.Append(",");
            // A start time equal to DateTime.MinValue counts as no recording, and an empty field
            // is written.
            if (!lactationCurve.PreviousRecording.StartTimeStamp.Equals(DateTime.MinValue))
            {
                stringBuilder.Append(lactationCurve.PreviousRecording.StartTimeStamp.ToString());
            }
            stringBuilder.Append(",");
            stallNumber = lactationCurve.NewestRecording.StallNumber;
            if (stallNumber != "0L")
            {
                stringBuilder.Append(stallNumber);
            }
            stringBuilder.Append(",");
            if (!lactationCurve.NewestRecording.StartTimeStamp.Equals(DateTime.MinValue))
            {
                stringBuilder.Append(lactationCurve.NewestRecording.StartTimeStamp.ToString());
            }
            stringBuilder.Append(",");
            // Column 51. The import treats a zero here as the start of a new lactation curve.
            stringBuilder.Append(lactationCurve.LactationTotal.ToString());

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Export
        /// </summary>
        public override void Export(string path)
        {
            // Every failure is caught, logged and shown in an error message box, so Export never
            // throws to its caller.
            try
            {

                string folderFileFormat = "DosExport {0}.csv";
                // Day-first date with no colons, so the name is valid as a file name. The FFFF
                // fraction separates exports made within the same second, and trailing zeros of
                // the fraction are left out.
                string exportFileName = String.Format(folderFileFormat, DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss-FFFF"));
                // Older exports matching this name pattern with a wildcard are pruned in the
                // export folder, with 50 passed as the limit, before the new file is added.
                Paths.PruneOldBackups(Paths.GetFolderPath(Paths.FolderPaths.Export), String.Format(folderFileFormat, "*"), 50);
                string exportFilePath = System.IO.Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.Export), exportFileName);
                // Create or open a file for writing
                using (StreamWriter outputFile = new StreamWriter(exportFilePath, false, System.Text.Encoding.ASCII))
                {
                    if (iUseCSVFormat)
                    {
                        // The {0} in the header is filled with the averaging days setting, so the
                        // column reads, for example, "7 Day Average Milk Yield". The header lists
                        // the same 52 columns ConvertFemaleToDosCSVLine writes.
                        outputFile.WriteLine("Cow Number,In Parlour Feed,Milk Yield,Lactation Days,Total Feed,Total Milk Yield,AI,VET,MAS,DRY,Days Left,TST,BULL,Group,Tag Code,Name,Calving Date," +
                          "Lactation,Out of Parlour Feed A,Out of Parlour Feed B,OOP Uneaten Feed A,OOP Uneaten Feed B,OOP Total Feed A,OOP Total Feed B,OOP Add, Days Add,Milk Yield Record 0," +
                          "Milk Yield Record 1,Milk Yield Record 2,Milk Yield Record 3,SLOW,Mastitis Hold Milk, OOP Visits,OOP Visit Length,Yokel Visits,Yokel Previous Visits,Yokel Visit Limit," +
                          "Yokel Visit Length,Yokel Previous Visits Length,{0} Day Average Milk Yield,National Animal Number,Status,Status Date," +
                          "Milk Yield Record 0 Stall,Milk Yield Record 0 Time Stamp,Milk Yield Record 1 Stall,Milk Yield Record 1 Time Stamp,Milk Yield Record 2 Stall," +
                          "Milk Yield Record 2 Time Stamp,Milk Yield Record 3 Stall,Milk Yield Record 3 Time Stamp,Lactation Curve Total", MicroSettings.Instance.AverageMilkYieldSourceNumberOfDaysToAverage);
                    }

                    // Write the animals to the file
                    for (int i = 0; i < iAnimalCollection.Count; i++)
                    {
                        // Males are skipped without a log entry. Females pending deletion are
                        // logged and skipped, matching the import's rule.
                        FemaleAnimal female = iAnimalCollection[i] as FemaleAnimal;
                        if (female != null) {
                            if (female.DataStatus == AnimalDataStatus.Deleted)
                            {
                                Serilog.Log.Warning("DosExport: Animal: {animalBrand} previously marked for deletion and is still pending, ignoring animal.", female.BrandNumber);
                            }
                            else 
                            {
                                Serilog.Log.Information("DosExport: Animal: {animalBrand} exported.", female.BrandNumber);
                                outputFile.WriteLine(ConvertFemaleToDosCSVLine(female));
                            }
                        }

                        // Progress is reported for every animal, skipped or not, so the count
                        // matches the collection.
                        OnProgresschanged(i, iAnimalCollection.Count);
                    }

                    outputFile.Close();
                }

                // The timestamped file stays in the export folder, and a copy overwrites whatever
                // is at the chosen path.
                System.IO.File.Copy(exportFilePath, path, true);
                Serilog.Log.Information("DosExport: Output file copied to {outputPath}", path);
            }
            catch (Exception ex)
            {
                Log.Error("DosExport: Exception: " + ex.Message);
                MessageBox.Show(TELLETIA.Localization.LocaleManager.GetUIString("DataImporterForm_Messages_FileOpenWriteError"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Takes the base dialog and sets its filter and title from the localized interface
        /// strings.
        /// </summary>
        public override OpenFileDialog FileDialog
        {
            get
            {
                var dialog = base.FileDialog;
                dialog.Filter = TELLETIA.Localization.LocaleManager.GetUIString("DataImporterForm_OpenFileDialog_Filter");
                dialog.Title = TELLETIA.Localization.LocaleManager.GetUIString("DataImporterForm_OpenFileDialog_Title");

                return dialog;
            }
        }

        /// <summary>
        /// The name of the type of file that should be imported using this importer. If the
        /// Import method is changed completely, this method may no longer be valid.
        /// </summary>
        /// <returns>The name of the file imported.</returns>
        public override string ToString()
        {
            // The localized display name of this importer.
            return TELLETIA.Localization.LocaleManager.GetUIString("DataImporterForm_Name");
        }
    }
}
