/*
 * Runs each importer and exporter against a herd from AnimalCollection.Load(null), then checks the
 * animals, recordings and files it leaves. The constructor prepares the process-wide state every
 * test relies on: the licence file, a reset group collection, the en-GB culture and no saved
 * import-filter store; Dispose puts the culture back. DataFile and NewFile give the sample inputs
 * and fresh output paths, Cow looks an animal up by brand, and PressWhenShown answers an
 * importer's modal options form. WriteSelfExtractingDataStream wraps a data stream the way a
 * self-extracting download carries it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TELLETIA.Localization;
using TELLETIA.Lorbevio.DataImporters;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.LactationCurveAttributes;
using TELLETIA.Micro.Settings;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// Each import and export of 003 as the main window's Import/Export menu runs it: the importer
    /// made on the herd, then Import or Export with the file the dialog gave.
    /// </summary>
    public class DataImporterJobTests : IDisposable
    {
        /// <summary>
        /// Captured when the instance is made, so Dispose can restore the thread's culture after
        /// the en-GB switch below. xUnit makes a new instance for each test, so each test restores
        /// the culture it started with.
        /// </summary>
        private readonly CultureInfo iCulture = Thread.CurrentThread.CurrentCulture;

        public DataImporterJobTests()
        {
            // Written before any importer is made, so every test starts from the same licence
            // file.
            TestSetup.WriteRefusedLicenceFile();
            // GroupCollection.Instance is static and shared by every herd in the process, so
            // groups made by an earlier test are cleared here.
            GroupCollection.Instance.Reset();
            // The sample files are written in the day/month order of a UK herd's machine.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            // The import-filter store starts from its built-in filters.
            File.Delete(Paths.GetFolderPath(Paths.FolderPaths.LocalApplicationData_Collections));
        }

        /// <summary>
        /// Only the culture is restored; the group collection and filter store are reset at the
        /// start of the next test instead.
        /// </summary>
        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = iCulture;
        }

        internal static string DataFile(string name)
        {
            // The samples sit under the test output folder, in
            // TELLETIA.Lorbevio.DataImporters/Data; CISLabResultsPluginTests reads them through
            // this method too.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TELLETIA.Lorbevio.DataImporters", "Data", name);
        }

        internal static string NewFile(string name)
        {
            // Each call asks for a new folder, so fixed names such as export.csv can be reused
            // across tests.
            return Path.Combine(TestSetup.NewFolder(), name);
        }

        internal static FemaleAnimal Cow(AnimalCollection herd, string brand)
        {
            // The cast throws InvalidCastException when the brand belongs to a MaleAnimal, so use
            // this only for cows.
            return (FemaleAnimal)herd[herd.IndexOf(brand)];
        }

        /// <summary>
        /// Presses a button of the options form once the importer shows it, as the user would,
        /// after making the choices given.
        /// </summary>
        internal static void PressWhenShown<T>(string button, Action<T> choose = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread, and only while a message loop runs. It is
            // started before Import, so its ticks come from inside the importer's modal ShowDialog
            // loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A form can already be in OpenForms before it is shown; waiting for Visible means
                // the click lands on the shown dialog.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form != null && form.Visible)
                {
                    // Stopped before the click, because the click can close the form and end
                    // ShowDialog; this way the button is pressed exactly once.
                    timer.Stop();
                    // Lets a test set the form's controls before the button is pressed.
                    choose?.Invoke(form);
                    ((Button)form.Controls.Find(button, true)[0]).PerformClick();
                }
            };
            timer.Start();
        }

        [Fact]
        public void DosCowDataFileUpdatesAndCreatesCows()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new MaleAnimal("100"));
            herd.Add(new FemaleAnimal("43"));

            // Cow 43 is absent from the file. The count of 3 (100, 43 and the new 42) shows that
            // she stays in the collection, only marked Deleted.
            new DosCowDataImporter(herd).Import(DataFile("DosCowData.csv"));

            FemaleAnimal daisy = Cow(herd, "42");
            Assert.Equal(12f, daisy.InParlourFeed);
            Assert.True(daisy.ArtificialInseminationFlag.IsTrue());
            // The comma in the quoted name stays in the name.
            Assert.Equal("Daisy, Jr", daisy.Name);
            // The herd owns no 42, so every value checked for her comes from the file's row.
            Assert.Equal("UK123456700042", daisy.NationalAnimalNumber);
            Assert.Equal(CalendarStatus.Calved, daisy.Status);
            Assert.Equal(3, daisy.LactationNumber);
            Assert.Equal(AnimalDataStatus.Current, daisy.DataStatus);
            // The import dialog's filter takes no tags and no milk recordings.
            Assert.Equal("0000000000000000", daisy.TagCode);
            Assert.Equal(0, daisy.MilkRecordings.LactationCurve.Count);
            Assert.Equal(AnimalDataStatus.Deleted, Cow(herd, "43").DataStatus);
            Assert.Equal(3, herd.Count);
        }

        [Fact]
        public void DosCowDataExportIsReadBackByTheImport()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42", "0964000012345678") { Name = "Daisy", InParlourFeed = 8f });
            Cow(herd, "42").VeterinaryAttention.FromBoolean(true);
            string path = NewFile("export.csv");

            // UseCSVFormat is set on both the exporter and the importer below, so the file is read
            // back in the format it was written in.
            new DosCowDataImporter(herd) { UseCSVFormat = true }.Export(path);

            string[] lines = File.ReadAllLines(path);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("Cow Number,In Parlour Feed,", lines[0]);
            // The brand is padded to four digits (42 becomes 0042) and the feed to two integer
            // digits with one decimal (8 becomes 08.0); each row has 52 fields.
            Assert.StartsWith("0042,08.0,", lines[1]);
            Assert.Equal(52, lines[1].Split(',').Length);

            // Reset again so the second herd starts with no groups, as a freshly opened herd
            // would.
            GroupCollection.Instance.Reset();
            AnimalCollection other = AnimalCollection.Load(null);
            new DosCowDataImporter(other) { UseCSVFormat = true }.Import(path);
            Assert.Equal(1, other.Count);
            Assert.Equal("Daisy", Cow(other, "42").Name);
            Assert.Equal(8f, Cow(other, "42").InParlourFeed);
            Assert.True(Cow(other, "42").VeterinaryAttention.IsTrue());
        }

        [Fact]
        public void ImportFilterStoreKeepsItsFiltersInTheSettingsFileAndInABackupPackage()
        {
            DosCowDataImportFilterCollection filters = DosCowDataImportFilterCollection.FromFile();
            // With the store file deleted by the constructor, only the four built-in filters
            // exist.
            Assert.Equal(4, filters.Count);
            Assert.Equal(LocaleManager.GetUIString("DosCowDataImportFilter_InbuiltFilter_ImportDialog"), filters.ImportDialogFilter.ToString());
            filters.ImportDialogFilter.SLOW = DosCowDataImportFilter.ImportFlagSkew.SortFlagC;
            filters.Add(new DosCowDataImportFilter("Herd program", true) { ApplicationPath = "/opt/herd" });
            filters.Save();

            DosCowDataImportFilterCollection again = DosCowDataImportFilterCollection.FromFile();
            Assert.Equal(DosCowDataImportFilter.ImportFlagSkew.SortFlagC, again.ImportDialogFilter.SLOW);
            // Built-in filters take indexes 0 to 3, so the added filter, found by its application
            // path, is at index 4.
            Assert.Equal(4, again.IndexOf("/opt/herd"));
            // A system filter whose name is no UI string shows its name.
            Assert.Equal("Herd program", again[4].ToString());
            Assert.False(again.ExternalApplicationDefault.AllowTagCodeChanges);

            string package = NewFile("herd.matrix");
            // The empty using block leaves an empty but valid package on disk for
            // FromBackupPackage to open.
            using (Package.Open(package, FileMode.Create)) { }
            DosCowDataImportFilterCollection packed = DosCowDataImportFilterCollection.FromBackupPackage(package);
            packed.ImportDialogFilter.AI = DosCowDataImportFilter.ImportFlagSkew.SortFlagA;
            packed.Save();
            // Saving a collection read from a package writes it back as the package's
            // Collections.dat part.
            using (Package p = Package.Open(package, FileMode.Open, FileAccess.Read))
                Assert.True(p.PartExists(new Uri("/Collections.dat", UriKind.Relative)));
            Assert.Equal(DosCowDataImportFilter.ImportFlagSkew.SortFlagA, DosCowDataImportFilterCollection.FromBackupPackage(package).ImportDialogFilter.AI);
            // The settings-file copy still has AI at None, so saving the packaged collection did
            // not touch the settings file.
            Assert.Equal(DosCowDataImportFilter.ImportFlagSkew.None, DosCowDataImportFilterCollection.FromFile().ImportDialogFilter.AI);
        }

        [Fact]
        public void WarningFlagFileIsImportedAndExported()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));

            new WarningFlagDataImporter(herd).Import(DataFile("WarningFlags.txt"));

            // Cows 43 and 44 are not in the herd; the import creates them, after 42.
            Assert.Equal(new[] { "42", "43", "44" }, herd.Select(a => a.BrandNumber));
            Assert.True(Cow(herd, "42").ArtificialInseminationFlag.IsTrue());
            Assert.True(Cow(herd, "43").SortFlagA.IsTrue());
            Assert.True(Cow(herd, "44").SortFlagA.IsTrue());
            Assert.False(Cow(herd, "44").VeterinaryAttention.IsTrue());
            Assert.True(herd.All(a => a.WarningFlagsChanged && a.DataStatus == AnimalDataStatus.Current));

            string path = NewFile("flags.txt");
            new WarningFlagDataImporter(herd).Export(path);
            // Each exported line is the four-digit brand followed by the set flags, each with its
            // trailing comma; a cow with no flags gives just "0043,".
            Assert.Equal(new[] { "0042,AI,VET,", "0043,", "0044," }, File.ReadAllLines(path));
        }

        [Fact]
        public void TagDataDiskIsImportedThroughItsOptionsFormAndExported()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));

            // Must be armed before Import, which shows its options form modally and blocks until
            // the form is answered.
            PressWhenShown<TagDataDiskImporterOptionsForm>("button_Import");
            new TagDataDiskImporter(herd).Import(DataFile("TagDataDisk.csv"));

            // The header line names no animal; short numeric tags are padded to 16 digits.
            Assert.Equal(2, herd.Count);
            // The header line adds no animal, so herd[0] is still cow 42.
            Assert.Equal("0964000012345678", herd[0].TagCode);
            Assert.Equal("0964000012345679", Cow(herd, "43").TagCode);

            string path = NewFile("tags.csv");
            new TagDataDiskImporter(herd).Export(path);
            Assert.Equal(new[] { "42,0964000012345678", "43,0964000012345679" }, File.ReadAllLines(path));
        }

        /// <summary>
        /// A self-extracting file as the recording service sends it: a program, then a ZIP local
        /// header for DSMEMBER.DAT with the deflated data stream after it.
        /// </summary>
        private static void WriteSelfExtractingDataStream(string path, byte[] dataStream)
        {
            // leaveOpen is true, so disposing the DeflateStream flushes its final block while the
            // MemoryStream stays readable for its length and bytes.
            MemoryStream deflated = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(deflated, CompressionMode.Compress, true))
                deflate.Write(dataStream, 0, dataStream.Length);
            byte[] name = Encoding.ASCII.GetBytes("DSMEMBER.DAT");
            using (BinaryWriter exe = new BinaryWriter(File.Create(path)))
            {
                // The leading bytes include "PK" not followed by 3 and 4, so a reader scanning for
                // the header must skip this false match.
                exe.Write(Encoding.ASCII.GetBytes("MZ program text PK not a header"));
                // The first 18 bytes of a ZIP local file header: signature PK 3 4, version 20,
                // flags 0, method 8 (deflate), then zero time, date and CRC fields.
                exe.Write(new byte[] { 0x50, 0x4B, 3, 4, 20, 0, 0, 0, 8, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
                // BinaryWriter writes little-endian, as ZIP expects: 4-byte compressed and
                // uncompressed sizes, then 2-byte name and extra-field lengths.
                exe.Write((int)deflated.Length);
                exe.Write(dataStream.Length);
                exe.Write((short)name.Length);
                exe.Write((short)0);
                exe.Write(name);
                // No extra field is written, so the deflated data follows the name directly,
                // matching the zero extra length above.
                exe.Write(deflated.ToArray());
            }
        }

        [Fact]
        public void NMRDataStreamIsImportedFromTheDatFileAndFromTheSelfExtractingFile()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            // Imported twice: the recording of the day is found again and keeps its values.
            new NMRDataImporter(herd).Import(DataFile("DataStream.dat"));
            // The second import of the same file must neither duplicate the cow nor the recording;
            // the single-recording assertion below checks both herds.
            new NMRDataImporter(herd).Import(DataFile("DataStream.dat"));

            string exe = NewFile("DataStream.EXE");
            // The wrapped bytes are the same .dat file, so both herds must end with identical
            // contents.
            WriteSelfExtractingDataStream(exe, File.ReadAllBytes(DataFile("DataStream.dat")));
            AnimalCollection other = AnimalCollection.Load(null);
            new NMRDataImporter(other).Import(exe);

            foreach (AnimalCollection h in new[] { herd, other })
            {
                FemaleAnimal daisy = Cow(h, "42");
                Assert.Equal(1, h.Count);
                Assert.Equal("UK1234567", daisy.NationalAnimalNumber);
                Assert.Equal(new DateTime(2020, 1, 1), daisy.BirthDate);
                Assert.Equal(3, daisy.LactationNumber);
                LactationCurveDataItem recording = Assert.Single(daisy.MilkRecordings.LactationCurve.Cast<LactationCurveDataItem>());
                Assert.Equal(new DateTime(2024, 3, 1, 15, 0, 0), recording.StartTimeStamp);
                Assert.Equal(25.5f, recording.Value);
                MilkQualityAttribute quality = recording.GetAttribute<MilkQualityAttribute>();
                Assert.Equal(new[] { 4.1f, 3.3f, 4.7f, 150f }, new[] { quality.Fats, quality.Protein, quality.Lactose, quality.SomaticCellCount });
            }
        }

        [Fact]
        public void CISLabResultsAreImportedThroughTheirOptionsForm()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            DateTime morning = new DateTime(2024, 3, 5, 6, 10, 0);
            // This 06:10 milking is on the report day, so the lab results attach to it rather than
            // to a new recording.
            Cow(herd, "42").MilkRecordings.Add(14.2f, "3L", morning);

            // Armed before Import for the same reason as in the tag data test.
            PressWhenShown<CISLabResultsImporterOptionsForm>("button_Import");
            new CISLabResultsImporter(herd).Import(DataFile("CISLabResults.csv"));

            // The morning milking of the report day takes the results.
            LactationCurveDataItem milking = Assert.Single(Cow(herd, "42").MilkRecordings.LactationCurve.Cast<LactationCurveDataItem>());
            Assert.Equal(4.1f, milking.GetAttribute<MilkQualityAttribute>().Fats);
            Assert.Equal(28f, milking.GetAttribute<MilkQualityAttribute>().Urea);
            // The missing cow and her recording are made, at noon of the report day.
            LactationCurveDataItem created = Assert.Single(Cow(herd, "44").MilkRecordings.LactationCurve.Cast<LactationCurveDataItem>());
            // Morning is 5 March at 06:10, so its date plus 12 hours gives 5 March at 12:00 for
            // the created recording.
            Assert.Equal(morning.Date.AddHours(12), created.StartTimeStamp);
            Assert.Equal(22f, created.Value);
            Assert.Equal(120f, created.GetAttribute<MilkQualityAttribute>().SomaticCellCount);
        }

        [Fact]
        public void MilkYieldFileIsExportedAndImported()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            herd.Add(new MaleAnimal("100"));
            DateTime milking = new DateTime(2024, 3, 5, 6, 10, 0);
            // The fourth argument is the feed, exported as the last field, 3.
            Cow(herd, "42").MilkRecordings.Add(14.2f, "3L", milking, 3f);

            string path = NewFile("yields.csv");
            new MilkYieldDataExporter(herd).Export(path);
            // Only cow 42 has a recording, so male 100 gives no line. Conductivity 0 and length
            // 00:00:00 come from a recording added without them, and the date is day/month because
            // of the en-GB culture.
            Assert.Equal(new[] { "Brand,TimeStamp,Stall,Value,Conductivity,Length,Feed", "42, 05/03/2024 06:10:00, 3L, 14.2, 0, 00:00:00, 3" }, File.ReadAllLines(path));

            AnimalCollection other = AnimalCollection.Load(null);
            other.Add(new FemaleAnimal("42"));
            other.Add(new MaleAnimal("100"));
            new MilkYieldDataExporter(other).Import(DataFile("MilkYields.csv"));
            LactationCurveDataItem added = Assert.Single(Cow(other, "42").MilkRecordings.LactationCurve.Cast<LactationCurveDataItem>());
            Assert.Equal("3L", added.StallNumber);
            Assert.Equal(5.1f, added.Conductivity);
            Assert.Equal(milking.AddMinutes(7.5), added.LastDropTimeStamp);
            // The imported row brings no feed history attribute with it.
            Assert.False(added.HasAttribute<FeedHistoryAttribute>());
        }

        [Fact]
        public void CattleEyeExportListsTheAnimalsSeenByTheSortGate()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42", "0964000012345678") { DateLastSeenBySortGate = new DateTime(2024, 3, 5, 6, 30, 0) });
            herd.Add(new FemaleAnimal("43"));
            string path = NewFile("cattleeye.csv");

            new CattleEyeExporter(herd).Export(path);

            // Cow 43 has no sort-gate sighting and is left out. The timestamp is written in ISO
            // form, not the en-GB date order.
            Assert.Equal(new[] { "BRAND,EID,GATE,TIMESTAMP", "42,0964000012345678,1,2024-03-05T06:30:00" }, File.ReadAllLines(path));
        }

        [Fact]
        public void CCFWholeHerdExportIsImportedIntoAnotherHerd()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42") { Name = "Daisy" });
            Cow(herd, "42").MilkRecordings.Add(14.2f, "3L", new DateTime(2024, 3, 5, 6, 10, 0));
            herd.Add(new MaleAnimal("100"));
            string path = NewFile("herd.txt");
            new CCFCowDataImporter(herd).Export(path);

            AnimalCollection other = AnimalCollection.Load(null);
            other.Add(new FemaleAnimal("42") { Name = "Old name" });
            other.Add(new FemaleAnimal("7"));
            new CCFCowDataImporter(other).Import(path);

            // The imported herd keeps its own cows in place (42 updated, 7 kept) and appends the
            // missing bull 100 at the end.
            Assert.Equal(new[] { "42", "7", "100" }, other.Select(a => a.BrandNumber));
            Assert.Equal("Daisy", Cow(other, "42").Name);
            Assert.Equal(14.2f, Cow(other, "42").MilkRecordings.LactationCurve[0].Value);
            // The animal's sex comes through the file, so 100 is made as a MaleAnimal.
            Assert.IsType<MaleAnimal>(other[2]);
        }

        [Fact]
        public void LactationBinaryMergeAddsTheRecordingsTheHerdLacks()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            DateTime first = new DateTime(2023, 6, 1, 6, 0, 0);
            Cow(herd, "42").MilkRecordings.Add(10f, "1L", first);

            LactationCurveCollection curves = new LactationCurveCollection();
            // The first curve repeats the herd's existing 10 litre recording at the same time and
            // stall, beside one new recording.
            curves.CurrentCurve.Add(new LactationCurveDataItem(10f, 0, first, "1L"));
            curves.CurrentCurve.Add(new LactationCurveDataItem(11f, 0, first.AddHours(10), "2L"));
            curves.BeginNewCurve();
            curves.CurrentCurve.Add(new LactationCurveDataItem(20f, 0, first.AddYears(1), "3L"));
            string path = NewFile("lactations.bin");
            using (FileStream stream = File.Create(path))
                new BinaryFormatter().Serialize(stream, new Dictionary<string, LactationCurveCollection> { { "42", curves }, { "99", new LactationCurveCollection() } });

            new LactationsBinDataMerger(herd).Import(path);

            LactationCurveCollection merged = Cow(herd, "42").MilkRecordings.LactationCurveCollection;
            // The 10 litre recording is not doubled, and the second curve comes in whole, giving
            // two curves.
            Assert.Equal(2, merged.Count);
            Assert.Equal(new[] { 10f, 11f }, merged[0].Cast<LactationCurveDataItem>().Select(r => r.Value));
            Assert.Equal(20f, Assert.Single(merged[1].Cast<LactationCurveDataItem>()).Value);
            // Brand 99's entry makes no animal, so the herd still holds only cow 42.
            Assert.Equal(1, herd.Count);
        }
    }
}
