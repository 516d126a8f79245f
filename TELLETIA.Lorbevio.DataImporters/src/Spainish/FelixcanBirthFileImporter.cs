using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using TELLETIA.Localization;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Settings;
using ExcelDataReader;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    /// <summary>
    /// The Felixcan Excel Birth File Importer
    /// </summary>
    public class FelixcanBirthFileImporter : DataImporter
    {

        internal struct BirthEvent
        {
            internal string number;
            internal string sex;
            internal DateTime birth;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="c">Animal Collection</param>
        public FelixcanBirthFileImporter(AnimalCollection c) : base(c) { }

        private bool FindFather(FemaleAnimal mother, DateTime birthDate, out MaleAnimal father)
        {
            // The look-back window, counted back from the birth, is one calving period plus three
            // heat cycles; with 283 days until calving and 21 between heat cycles it spans 346 days.
            long HeatCyclesThreshould;
            DateTime DataThreshould = birthDate;
            DataThreshould = DataThreshould.AddDays(-AnimalCalendarSettings.Instance.DaysUntillCalving);
            DataThreshould = DataThreshould.AddDays(-3 * AnimalCalendarSettings.Instance.DaysBetweenHeatCycles);
            HeatCyclesThreshould = birthDate.Subtract(DataThreshould).Ticks;

            // Look through all history items prior to birthing for a heat cycle
            for (int i = mother.AnimalHistoryEventCollection.Count - 1; i >= 0; i--)
            {
                IAnimalHistoryEvent historyEvent = mother.AnimalHistoryEventCollection[i];
                // Make sure we do not look back further than applicable
                DataThreshould = birthDate;
                if (DataThreshould.Subtract(historyEvent.EventTimeStamp).Ticks >= HeatCyclesThreshould)
                    break;

                // Find if we have a service event we are interested in
                if (historyEvent is AnimalServiceEvent serviceEvent)
                {
                    Guid maleId = serviceEvent.MaleGUID;
                    // Find the matching male
                    for (int j = 0; j < this.iAnimalCollection.Count; j++)
                    {
                        Animal animal = this.iAnimalCollection[j];
                        if (animal.UniqueIdentifier.Equals(maleId))
                        {
                            if (animal is MaleAnimal animalMale)
                            {
                                father = animalMale;
                                return true;
                            }
                            break;
                        }
                    }
                    // Only the most recent service in the window is used; if its male is not
                    // found, no earlier service is tried.
                    break;
                }
            }
            father = null;
            return false;
        }

        private bool FindMother(string tag, out FemaleAnimal mother, bool create = true)
        {
            // An empty tag or the all-zero tag never matches or creates a mother.
            if ((tag.Length > 0) && tag != "0000000000000000")
            {
                int index = this.iAnimalCollection.IndexOf(tag);
                if (index >= 0)
                {
                    // A male under that tag is no mother.
                    mother = this.iAnimalCollection[index] as FemaleAnimal;
                    return mother != null;
                }
                else
                {
                    if (create)
                    {
                        // Look for brand number, take account that the NYD name might have letters before it.
                        List<string> list = new List<string>
                        {
                            // look for just the NYD number
                            tag.Substring(tag.Length - 5, 5).TrimStart('0')
                        };
                        // Look for the NYD number with a letter
                        for (char c = 'A'; c != 'Z'; c++)
                        {
                            list.Add(string.Format("{0}{1}", c, tag.Substring(tag.Length - 5, 5)));
                        }
                        // check all levels
                        for (int nIndex = 0; nIndex < list.Count; nIndex++)
                        {
                            string Name = list[nIndex];
                            // The first name not yet in the collection is used, bare number first,
                            // then A, B and so on.
                            if (this.iAnimalCollection.IndexOf(Name) == -1)
                            {
                                // Create the mother as we can not find her
                                mother = new FemaleAnimal(Name, tag);
                                this.iAnimalCollection.Add(mother);
                                return true;
                            }
                        }
                    }
                }

            }
            mother = null;
            return false;
        }

        /// <summary>
        /// Import method - Parses the XLSX datafile and imports the birth events.
        /// </summary>
        /// <param name="path">File location</param>
        public override void Import(string path)
        {
            // Check if file exists
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            try
            {
                this.BackupImportFile("Felixcan Birth {0}" + Path.GetExtension(path), path);
                // Saves are suspended for the whole import and re-enabled in finally, even on
                // cancel or error.
                this.iAnimalCollection.DisableSaves();

                using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    // Auto-detect format, supports:
                    //  - Binary Excel files (2.0-2003 format; *.xls)
                    //  - OpenXml Excel files (2007 format; *.xlsx, *.xlsb)
                    using (IExcelDataReader excelReader = ExcelReaderFactory.CreateReader(stream))
                    {
                        XLSXFileImporterOptions options;

                        // read header line and get columns
                        Dictionary<string, string> SheetNameColumnNames = new Dictionary<string, string>();
                        DataSet ds = excelReader.AsDataSet();
                        string ColumnNames = string.Empty;
                        foreach (DataTable dataTable in ds.Tables)
                        {
                            // Make sure we have a sheet containing some data
                            if (dataTable.Rows.Count > 1)
                            {
                                ColumnNames = string.Empty;
                                // Row 1 is shown as the column header, so row 0 is treated as a
                                // title row; sheets with fewer than two rows are not offered.
                                foreach (object obj in dataTable.Rows[1].ItemArray)
                                {
                                    ColumnNames += string.Format("{0},", obj);
                                }
                                SheetNameColumnNames.Add(dataTable.TableName, ColumnNames.TrimEnd(','));
                            }
                        }

                        XLSXOptionsForm form = new XLSXOptionsForm(SheetNameColumnNames);

                        // If the form is closed with the Ok button     
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }

                        options = form.Options;
                        form.Dispose();

                        DataTable dataTab = ds.Tables[options.SheetName];

                        // read each row into a temporary event

                        Dictionary<string, List<BirthEvent>> IndexedBirthEvents = new Dictionary<string, List<BirthEvent>>();

                        // Data rows are read from row 1, so the header row itself goes through the
                        // parser and is normally dropped by the failed date parse.
                        for (int row = 1; row < dataTab.Rows.Count; row++)
                        {
                            DataRow line = dataTab.Rows[row];

                            BirthEvent be;

                            // 0 - NºPartoCria
                            // 1 - PartoCria
                            // 2 - SexoCria
                            // 3 - FechaPartoCria
                            string eid = line.ItemArray[0].ToString();
                            be.number = line.ItemArray[1].ToString();
                            be.sex = line.ItemArray[2].ToString().ToUpper();
                            string BirthDate = line.ItemArray[3].ToString();

                            if (DateTime.TryParse(BirthDate, out DateTime birthDate))
                            {
                                be.birth = birthDate;

                                // The EID padded to 16 digits
                                string paddedEid = eid.PadLeft(16, '0');

                                if (IndexedBirthEvents.TryGetValue(paddedEid, out List<BirthEvent> birthEvents))
                                {
                                    birthEvents.Add(be);
                                }
                                else
                                {
                                    IndexedBirthEvents.Add(paddedEid, new List<BirthEvent>() { be });
                                }
                            }
                            else
                            {
                                EventLogWriter.WriteEntry("FelixcanBirthFileImporter: Error could not import birth date " + BirthDate + " for " + eid, EventLogEntryType.Error, EventLogWriterSources.Import);
                            }
                            OnProgresschanged(row, dataTab.Rows.Count);

                        }

                        // Go through the birth events
                        int Progress = 0;
                        foreach (KeyValuePair<string, List<BirthEvent>> birthEvent in IndexedBirthEvents)
                        {
                            string eid = birthEvent.Key;
                            List<BirthEvent> birthEvents = birthEvent.Value;

                            // The whole group uses the first row's date, even when later rows give
                            // a different one.
                            DateTime birthDate = birthEvents[0].birth;

                            // Find the mother
                            if (this.FindMother(eid, out FemaleAnimal mother, true))
                            {
                                // Set the female in calving status
                                mother.SetStatus(CalendarStatus.Calved, birthDate, true, false);
                                // Each birth event starts a new lactation: the count goes up and
                                // lactation totals are cleared.
                                mother.LactationNumber += 1;

                                // Reset Lactation Totals
                                mother.TotalInParlourFeed = 0;
                                mother.OutOfParlourFeed.TotalFeedA = 0;
                                mother.OutOfParlourFeed.TotalFeedB = 0;
                                mother.MilkRecordings.LactationTotal = 0;

                                // Remove and re-add lactation curve data
                                LactationCurveDataCollection oldData = mother.MilkRecordings.LactationCurve;
                                // Curve points on or after the calving date move to a newly begun
                                // curve; i is stepped back because RemoveAt shifts the following
                                // items down.
                                if (oldData.Count > 0)
                                {
                                    mother.MilkRecordings.LactationCurveCollection.BeginNewCurve();
                                    for (int i = 0; i < oldData.Count; i++)
                                    {
                                        LactationCurveDataItem tmp = oldData[i];
                                        if (tmp.StartTimeStamp.CompareTo(birthDate) >= 0)
                                        {
                                            oldData.RemoveAt(i);
                                            mother.MilkRecordings.LactationCurve.Add(tmp);
                                            i--;
                                        }
                                    }
                                }

                                // Find the father
                                this.FindFather(mother, birthDate, out MaleAnimal father);

                                // Create the animal offsprings
                                // 0 - NºPartoCria
                                // 1 - PartoCria
                                // 2 - SexoCria
                                // 3 - FechaPartoCria

                                OffspringInfo[] offSpring = new OffspringInfo[birthEvents.Count];
                                for (int i = 0; i < birthEvents.Count; i++)
                                {
                                    BirthEvent be = birthEvents[i];

                                    // An unrecognised sex code falls back to a normal male birth.
                                    bool BirthNormal = true;
                                    OffspringSexs Sex = OffspringSexs.Male;

                                    if (be.sex == "M")
                                    {
                                        BirthNormal = true;
                                        Sex = OffspringSexs.Male;
                                    }
                                    else if (be.sex == "H")
                                    {
                                        BirthNormal = true;
                                        Sex = OffspringSexs.Female;
                                    }
                                    else if (be.sex == "MUERTO")
                                    {
                                        BirthNormal = false;
                                        Sex = OffspringSexs.Male;
                                    }


                                    // Add the offpring sire and dam
                                    offSpring[i] = new OffspringInfo(Sex, BirthNormal, BirthNormal, string.Empty, be.number, string.Empty, string.Empty)
                                    {
                                        EventTimeStamp = birthDate
                                    };
                                }

                                // Create the event
                                AnimalBirthEvent e = new AnimalBirthEvent(offSpring, AnimalBirthEase.Unknown, mother.UniqueIdentifier, father?.UniqueIdentifier ?? Guid.Empty)
                                {
                                    EventTimeStamp = birthDate
                                };
                                // Add it to the female
                                mother.AnimalHistoryEventCollection.Add(e);
                                // Add it to the male
                                father?.AnimalHistoryEventCollection.Add(e);
                            }
                            // Update the Dialog
                            OnProgresschanged(Progress++, IndexedBirthEvents.Count);
                        }
                    }
                }

                OnProgresschanged(100, 100);
            }
            catch
            {
                // Any failure, including a cancelled or unknown sheet, is reported as a
                // FileFormatException and the original exception is lost.
                throw new FileFormatException();
            }
            finally
            {
                this.iAnimalCollection.EnableSaves();
            }
        }

        /// <summary>
        /// Export method - not supported for this importer
        /// </summary>
        /// <param name="path">N.A.</param>
        public override void Export(string path)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Dialog parameters - returns an instance of dialog with specified settings
        /// </summary>
        public override OpenFileDialog FileDialog
        {
            get
            {
                OpenFileDialog dlg = base.FileDialog;
                dlg.Filter = LocaleManager.GetUIString("XLSX_OpenFileDialog_Filter");
                dlg.Title = LocaleManager.GetUIString("XLSX_OpenFileDialog_Title");
                return dlg;
            }
        }

        /// <summary>
        /// Returns the dataimporter displayed name
        /// </summary>
        public override string ToString()
        {
            return LocaleManager.GetUIString("FelixcanBirthFileImporter_Name");
        }

    }
}
