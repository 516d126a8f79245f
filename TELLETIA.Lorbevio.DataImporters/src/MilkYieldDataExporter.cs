namespace TELLETIA.Lorbevio.DataImporters
{
    using System;
    using System.Linq;
    using System.Text;
    using TELLETIA.Micro.Data;
    using System.IO;
    using TELLETIA.Localization;
    using System.Windows.Forms;
    using TELLETIA.Micro.Data.Serialization;
    using LactationCurveAttributes = TELLETIA.Micro.Data.LactationCurveAttributes;

    /// <summary>
    /// Merges milk yield data into a cow collection
    /// </summary>
    public class MilkYieldDataExporter : DataImporter
    {
        /// <summary>
        /// Constructor for MilkYieldDataExporter
        /// </summary>
        /// <param name="animals">Cow collection to merge data to</param>
        /// <exception cref="ArgumentNullException">A reference to an AnimalCollection must be given to the constructor
        /// of all DataImporters</exception>
        public MilkYieldDataExporter(AnimalCollection animals)
            : base(animals)
        {
        }

        /// <summary>
        /// Processes one csv line and adds milk yield data to the selected cow collection
        /// </summary>
        /// <param name="csvLineData">One csv line from milk yield data file</param>
        public void ProcessCSVLine(string csvLineData) 
        {
            String[] columns = csvLineData.Replace("\"", String.Empty).Split(',');
            // Lines with fewer than eight columns are skipped silently; extra columns are ignored.
            if(columns.Length < 8) return;

            bool ok = true;
            string cow = columns[0];
            // Parsing follows the current culture, so a file from a machine with a different date
            // or decimal format can fail here and the line is dropped.
            ok &= DateTime.TryParse(columns[1], out DateTime timestamp);
            string stall = columns[2];
            ok &= float.TryParse(columns[3], out float value);
            ok &= float.TryParse(columns[4], out float conductivity);
            ok &= float.TryParse(columns[5], out float muletime);
            ok &= TimeSpan.TryParse(columns[6], out TimeSpan dropTime);
            string motherServer = columns[7]; 

            // One unparsable field drops the whole line; there is no partial import.
            if(ok) 
            {
                int cowIndex = this.iAnimalCollection.IndexOf(cow);
                // The cast gives null for a non-female animal, whose line is skipped like an
                // unknown brand's.
                FemaleAnimal curcow = cowIndex == -1 ? null : this.iAnimalCollection[cowIndex] as FemaleAnimal;
                if(curcow != null)
                {
                    // A recording already stored for the same timestamp is kept and the imported
                    // line is ignored, so importing the same file twice adds nothing.
                    if(!curcow.MilkRecordings.LactationCurveCollection.TryGetRecord(timestamp, out LactationCurveDataItem existing))
                    {
                        int addedAt = curcow.MilkRecordings.Add(value, stall, timestamp);
                        // The new record is looked up in CurrentCurve by the index Add returned,
                        // so Add is expected to place it in the current curve.
                        var item = curcow.MilkRecordings.LactationCurveCollection.CurrentCurve[addedAt];
                        item.Conductivity = conductivity;
                        // The drop time is an offset from the milking timestamp, e.g. 06:00 plus
                        // 00:07:30 gives a last drop at 06:07:30.
                        item.LastDropTimeStamp = timestamp.Add(dropTime);
                    }
                }
            }
        }

        /// <summary>
        /// Performs data import from all currently scheduled sources to cow collection
        /// </summary>
        public override void Import(string path) 
        {
            if(!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            using(StreamReader sr = new StreamReader(File.OpenRead(path), Encoding.ASCII))
            {
                sr.ReadLine();

                try
                {
                    // Saves stay disabled for the whole import, and are enabled again after it or
                    // after a failed read. They are disabled only once the file is open and its
                    // header read, so a file that can't be read leaves them on.
                    this.iAnimalCollection.DisableSaves();

                    String line;
                    while((line = sr.ReadLine()) != null) 
                    {
                        // Progress is the buffered stream position against the file length, so it
                        // runs ahead of the lines processed.
                        this.OnProgresschanged(sr.BaseStream.Position, sr.BaseStream.Length);
                        this.ProcessCSVLine(line);
                        Application.DoEvents();
                    }
                }
                catch
                {
                    this.iAnimalCollection.EnableSaves();
                    throw new FileFormatException();
                }
                
                
                sr.BaseStream.Close();
                sr.Close();
            }

            this.iAnimalCollection.EnableSaves();
        }

        /// <summary>
        /// Performs data export of all milk yield data from cow collection
        /// </summary>
        public override void Export(string path)
        {
            // The full date range and a time-of-day window from 00:00 up to 23:59:59.999 include
            // every record, and stall 0L is kept.
            Export(path, DateTime.MinValue, DateTime.MaxValue, new TimeSpan(0, 0, 0), new TimeSpan(0, 23, 59, 59, 999), false);
        }

        /// <summary>
        /// Performs data export of filtered milk yield data from cow collection
        /// </summary>
        public void Export(string path, DateTime from, DateTime to, TimeSpan start, TimeSpan end, bool ignore0L)
        {
            try
            {
                using(StreamWriter sw = new StreamWriter(path, false, Encoding.ASCII))
                {
                    sw.WriteLine("Brand,TimeStamp,Stall,Value,Conductivity,Length,Feed");
                    for(int i=0; i < this.iAnimalCollection.Count; i++)
                    {
                        Animal a = this.iAnimalCollection[i];
                        if(a is FemaleAnimal)
                        {
                            FemaleAnimal fe = a as FemaleAnimal;
                            LactationCurveCollection lcc = fe.MilkRecordings.LactationCurveCollection;
                            for(int l=0; l < lcc.Count; l++)
                            {
                                LactationCurveDataCollection lactation = lcc[l];
                                for(int lr=0; lr < lactation.Count; lr++)                                
                                {
                                    var lrecord = lactation[lr];
                                    // When ignore0L is set, records with stall 0L or an empty
                                    // stall are skipped.
                                    if(ignore0L && (lrecord.StallNumber == "0L" || lrecord.StallNumber == String.Empty)) continue;
                                    DateTime dt = lrecord.LastDropTimeStamp;
                                    // Both bounds are inclusive and are tested against the last
                                    // drop time, while the start time is what gets written.
                                    if(dt.CompareTo(from) < 0 || dt.CompareTo(to) > 0) continue;

                                    TimeSpan ts = lrecord.LastDropTimeStamp.TimeOfDay;
                                    // The time-of-day window is tested independently of the date
                                    // range, so 05:00 to 07:00 keeps only morning milkings on
                                    // every day.
                                    if(ts.CompareTo(start) < 0 || ts.CompareTo(end) > 0) continue;

                                    // Fields are separated by a comma and a space and follow the
                                    // current culture, which the importer does not read back in
                                    // the same layout.
                                    sw.Write(String.Format("{0}, {1}, {2}, {3}, {4}, {5}",
                                        fe.BrandNumber,
                                        lrecord.StartTimeStamp,
                                        lrecord.StallNumber,
                                        lrecord.Value,
                                        lrecord.Conductivity,
                                        lrecord.MilkingLength));

                                    if(lrecord.TryGetAttribute<LactationCurveAttributes.FeedHistoryAttribute>(out LactationCurveAttributes.FeedHistoryAttribute feedAttribute))
                                    {
                                        sw.Write(String.Format(", {0}", feedAttribute.FeedValue));
                                    }
                                    else
                                    {
                                        // Records without a feed history attribute get 0.0, so
                                        // every row has all seven columns.
                                        sw.Write(", 0.0");
                                    }
                                    sw.WriteLine();
                                }
                            }
                        }

                        // Progress counts animals, not records, and reports the index before the
                        // increment, so it never reaches the total.
                        this.OnProgresschanged(i, this.iAnimalCollection.Count);
                    }
                    sw.Close();
                }
            }
            catch
            {
                MessageBox.Show(
                    LocaleManager.GetUIString("MilkYieldDataExporter_Error_CouldNotWriteToFile"),
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// Gets a configured instance of OpenFileDialog
        /// </summary>
        public override OpenFileDialog  FileDialog
        {
            get
            {
                OpenFileDialog ofd = base.FileDialog;
                ofd.Filter = LocaleManager.GetUIString("MilkYieldDataExporter_OpenFileDialog_Filter");
                ofd.Title = LocaleManager.GetUIString("MilkYieldDataExporter_OpenFileDialog_Title");

                return ofd;
            }
        }

        /// <summary>
        /// Gets the selfexplaining name of this DataImporter
        /// </summary>
        public override string ToString()
        {
            return LocaleManager.GetUIString("MilkYieldDataExporter_Name");
        }
    }
}
