/*
 * Checks importer rules across several formats. It covers a DosCow tag import against a tag an
 * older cow already holds, hexadecimal tag reading from a tag data disk, and how the NMR, CCF,
 * CIS, milk-yield, CattleEye and Taurus importers answer empty, wrong or locked files. Each test
 * builds its herd in memory or at a fresh file path and asserts on the cows and the herd file
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using TELLETIA.Lorbevio.DataImporters;
using TELLETIA.Lorbevio.DataImporters.Taurus;
using TELLETIA.Micro.Data;
using Xunit;

namespace TELLETIA.Tests
{
    public class DataImporterRuleTests
    {
        public DataImporterRuleTests()
        {
            // The licence file is rewritten before every test, and the shared
            // GroupCollection.Instance is reset so groups added by one test do not appear in the
            // next.
            TestSetup.WriteRefusedLicenceFile();
            GroupCollection.Instance.Reset();
        }

        [Fact]
        public void DosCowTagHeldByAnOlderCowIsTakenFromTheImportedCow()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("7", "0964000012345678") { BirthDate = new DateTime(2015, 4, 1) });
            herd.Add(new FemaleAnimal("42") { BirthDate = new DateTime(2020, 4, 1) });
            string path = DataImporterJobTests.NewFile("tags.csv");
            // Brand 0042 is in the first field, and fourteen commas put the quoted tag in the
            // fifteenth; cow 7 already holds that tag.
            File.WriteAllText(path, "0042" + new string(',', 14) + "\"0964000012345678\"\r\n");

            // Tag changes are allowed here. The asserts expect cow 7, born 2015 and so older than
            // cow 42, to keep the tag, while cow 42 is left with the zero tag.
            DosCowDataImportFilter filter = new DosCowDataImportFilter("Tags", false) { AllowTagCodeChanges = true };
            new DosCowDataImporter(herd, filter).Import(path);

            Assert.Equal("0000000000000000", DataImporterJobTests.Cow(herd, "42").TagCode);
            Assert.Equal("0964000012345678", DataImporterJobTests.Cow(herd, "7").TagCode);
        }

        [Fact]
        public void TagDataDiskReadsHexadecimalTagsAsIso11784()
        {
            AnimalCollection herd = AnimalCollection.Load(null);

            DataImporterJobTests.PressWhenShown<TagDataDiskImporterOptionsForm>("button_Import");
            new TagDataDiskImporter(herd).Import(DataImporterJobTests.DataFile("TagDataDiskEID.csv"));

            // Country 964 from the 10 bits after the first 16, then the 38-bit national number.
            Assert.Equal("0964000012345678", DataImporterJobTests.Cow(herd, "42").TagCode);
        }

        [Fact]
        public void HarmlessMistakesGetTheImportersOwnHandling()
        {
            string herdPath = DataImporterJobTests.NewFile("AnimalCollection.dat");
            AnimalCollection herd = AnimalCollection.Load(herdPath);
            string empty = DataImporterJobTests.NewFile("empty.dat");
            File.WriteAllText(empty, "");
            string notAHerd = DataImporterJobTests.NewFile("herd.txt");
            File.WriteAllText(notAHerd, "not a herd");

            // An empty file gives NMR no progress reports and no exception, but text that is not a
            // herd raises NotSupportedException.
            NMRDataImporter nmr = new NMRDataImporter(herd);
            int reports = 0;
            nmr.ProgressChanged += (s, e) => reports++;
            nmr.Import(empty);
            Assert.Equal(0, reports);
            Assert.Throws<NotSupportedException>(() => nmr.Import(notAHerd));
            Assert.ThrowsAny<SerializationException>(() => new CCFCowDataImporter(herd).Import(notAHerd));
            Assert.Throws<FileFormatException>(() => new CISLabResultsImporter(herd).Import(empty));
            // None of the failed imports above may add a cow.
            Assert.Equal(0, herd.Count);

            // A file another program holds open can't be read, and the Taurus exchange shows that.
            string locked = DataImporterJobTests.NewFile("locked.csv");
            File.WriteAllText(locked, "Brand\n");
            // Every 50 ms this closes any open MessageBoxForm, so the box Taurus shows for the
            // locked file cannot hold the test up.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer() { Interval = 50 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")?.Close();
            closer.Start();
            // FileShare.None keeps every importer below from opening the file until the using
            // block ends.
            using (File.Open(locked, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Assert.ThrowsAny<IOException>(() => new MilkYieldDataExporter(herd).Import(locked));
                Assert.ThrowsAny<IOException>(() => new CattleEyeExporter(herd).Import(locked));
                Assert.ThrowsAny<IOException>(() => new CISLabResultsImporter(herd).Import(locked));
                // No exception is expected from Taurus; it reports the failure in a message box,
                // which the timer closes.
                new TaurusDataExchange(herd).Import(locked, DataImporterJobTests.NewFile("errors.2"));
            }
            closer.Dispose();

            // Saves are on again after each failed file.
            herd.Add(new FemaleAnimal("5"));
            // Adding cow 5 must save at once: reloading herdPath finds it at index 0, which fails
            // if a failed import left saves off.
            Assert.Equal(0, AnimalCollection.Load(herdPath).IndexOf("5"));
        }
    }
}
