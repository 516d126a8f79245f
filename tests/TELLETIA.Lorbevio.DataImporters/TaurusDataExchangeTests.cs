/*
 * Runs the Taurus exchange end to end: importing a sample file, exporting, answering a request
 * file, dumping a template, and installing and removing TAUPRO2. It then checks the rules for milk
 * export, value widths, synchronisation changes and the error file for rejected lines. Export
 * writes to a new file and returns its lines. ImportLines writes the given lines, imports them
 * with an error path, and returns the error lines, or none if no error file was written. Each test
 * starts from a reset group collection with no saved Taurus settings file.
 */
using System;
using System.IO;
using System.Linq;
using TELLETIA.Lorbevio.DataImporters.Taurus;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Settings;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The Standard Link 2.0 exchange with a herd-management PC as the Import/Export menu and
    /// TAUPRO2 run it, then the rules of its blocks and values.
    /// </summary>
    public class TaurusDataExchangeTests
    {
        public TaurusDataExchangeTests()
        {
            TestSetup.WriteRefusedLicenceFile();
            GroupCollection.Instance.Reset();
            // Each test starts from the default settings: no minimum date, no milk or feed blocks.
            File.Delete(Paths.GetFolderPath(Paths.FolderPaths.TaurusSettings));
        }

        private static string[] Export(TaurusDataExchange exchange)
        {
            string path = DataImporterJobTests.NewFile("export.2");
            exchange.Export(path);
            return File.ReadAllLines(path);
        }

        private static string[] ImportLines(AnimalCollection herd, params string[] lines)
        {
            string path = DataImporterJobTests.NewFile("import.2");
            string errors = DataImporterJobTests.NewFile("errors.2");
            File.WriteAllLines(path, lines);
            new TaurusDataExchange(herd).Import(path, errors);
            // An import with no errors can leave no error file, so a missing file is taken as an
            // empty list.
            return File.Exists(errors) ? File.ReadAllLines(errors) : new string[0];
        }

        [Fact]
        public void ImportAddsRemovesAndUpdatesCowsAndExportSendsThemBack()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("7", "0964000000000007"));

            // Cow 7 is already in the herd before the import; after it the asserts expect cows 42
            // and 43 with the values below and cow 7 marked Deleted.
            new TaurusDataExchange(herd).Import(DataImporterJobTests.DataFile("Taurus.2"));

            FemaleAnimal added = DataImporterJobTests.Cow(herd, "42");
            Assert.Equal("0964000012345678", added.TagCode);
            Assert.Equal(new DateTime(2023, 1, 15), added.BirthDate);
            Assert.Equal(new DateTime(2024, 3, 1), added.CalvingDate);
            Assert.Equal(new DateTime(2023, 12, 1), added.DryDate);
            Assert.Equal(3, added.LactationNumber);
            Assert.Equal(12.5f, added.InParlourFeed);
            // A cow the general cow data names, and the herd lacks, is added.
            Assert.Equal(2, DataImporterJobTests.Cow(herd, "43").LactationNumber);
            Assert.Equal(AnimalDataStatus.Deleted, DataImporterJobTests.Cow(herd, "7").DataStatus);

            string[] lines = Export(new TaurusDataExchange(herd));
            // Two header lines and one DN definition line come first; the VN data lines after them
            // carry the same 201863 as that definition.
            Assert.StartsWith("DH201861", lines[0]);
            Assert.StartsWith("VH201861", lines[1]);
            Assert.StartsWith("DN20186300201896060", lines[2]);
            // Cow, calving, tag, service, group, dry-off, birth and heat dates of cows 42 and 43;
            // cow 7, removed, is not sent.
            Assert.Matches("^VN201863    4220240301964000012345678000101.. .2023120120230115", lines[3]);
            Assert.StartsWith("VN201863    4320240210", lines[4]);
            // Only the EN and ZN closing lines follow the two cow lines.
            Assert.Equal(new[] { "EN", "ZN" }, lines.Skip(5));
        }

        [Fact]
        public void ExchangeAnswersTheRequestedBlocks()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42", "0964000012345678") { CalvingDate = new DateTime(2024, 3, 1) });
            string output = DataImporterJobTests.NewFile("output.2");

            new TaurusDataExchange(herd).Exchange(DataImporterJobTests.DataFile("TaurusRequest.2"), output, DataImporterJobTests.NewFile("errors.2"));

            string[] lines = File.ReadAllLines(output);
            // The reply goes back to the sender named in the request's header.
            Assert.Contains("HERDPC", lines[1]);
            // In this reply cow 42's line holds the tag without its leading zero, then the calving
            // date 20240301, in that order.
            Assert.Equal(new[] { "DN201863002018960600020181215000200042080", "VN201863    4296400001234567820240301", "EN", "ZN" }, lines.Skip(2));
        }

        [Fact]
        public void DumpWritesATemplateOfEveryBlock()
        {
            string path = DataImporterJobTests.NewFile("dump.2");

            new TaurusDataExchange(AnimalCollection.Load(null)).Dump(path);

            string[] lines = File.ReadAllLines(path);
            Assert.StartsWith("CH Fixed dumpfile", lines[0]);
            // There is one ? for each character of each field of the block, so the sum 6 + 8 + 15
            // + 8 + 2 + 8 + 8 + 8 is the width of a full line after the prefix.
            Assert.Contains("VN201863" + new string('?', 6 + 8 + 15 + 8 + 2 + 8 + 8 + 8), lines);
            Assert.Contains("VN201864" + new string('?', 6 + 2), lines);
        }

        [Fact]
        public void InstallerBuildsTaupro2AndUninstallRemovesIt()
        {
            string folder = TestSetup.NewFolder();

            Assert.True(TaurusDataExchangeInstaller.Install(folder, true, false));
            string program = Path.Combine(folder, "TAUPRO2.EXE");
            // Reading the assembly name checks that the written TAUPRO2.EXE is a loadable .NET
            // assembly, not just a file.
            Assert.Equal("TAUPRO2", System.Reflection.AssemblyName.GetAssemblyName(program).Name);

            Assert.True(TaurusDataExchangeInstaller.Uninstall(folder));
            // Uninstall must remove the program file, not only return true.
            Assert.False(File.Exists(program));
        }

        [Fact]
        public void ExportSendsEachMilkingOnce()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            DateTime milking = new DateTime(2024, 3, 5, 6, 10, 0);
            DataImporterJobTests.Cow(herd, "42").MilkRecordings.Add(14.2f, "3L", milking);
            TaurusDataExchange exchange = new TaurusDataExchange(herd);
            // Milk export is switched on for this exchange object only.
            exchange.Settings.InParlourMilkEnabled = true;

            // The 14.2 milking at 06:10 on 2024-03-05 appears as 142 after the date and time
            // digits.
            Assert.Single(Export(exchange), l => l.StartsWith("VN201866    4220240305061000142 103"));
            // A second export from the same exchange finds that milking already sent and writes no
            // milk line.
            Assert.DoesNotContain(Export(exchange), l => l.StartsWith("VN201866"));
            DataImporterJobTests.Cow(herd, "42").MilkRecordings.Add(13.9f, "3L", milking.AddHours(10));
            // Even from a new exchange exactly one milk line comes out: the new milking ten hours
            // later, with the first not sent again.
            Assert.Single(Export(new TaurusDataExchange(herd)), l => l.StartsWith("VN201866"));
        }

        [Fact]
        public void ValuesAtTheTopOfTheirWidthAndShortTagsAreSent()
        {
            // The lactation field is two digits: 99 fits, and 100 overflows and is written as
            // question marks.
            Assert.Equal("99", new TaurusElement(TaurusElementType.LactationNumber).FormatValue(99));
            Assert.Equal("??", new TaurusElement(TaurusElementType.LactationNumber).FormatValue(100));
            // A feed ration of 999 is written as six digits, 999000.
            Assert.Equal("999000", new TaurusElement(TaurusElementType.FeedRation).FormatValue(999f));
            // The short tag 12345 is right-aligned in spaces; Substring(1) skips the value's first
            // character before the comparison.
            Assert.Equal("         12345", new TaurusElement(TaurusElementType.ElectronicID).GetValue(new FemaleAnimal("5", "12345")).Substring(1));
        }

        [Fact]
        public void SynchronisationChangesKeepTheNewTagAndTheCopyOnTheFarm()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42", "0964000012345678"));
            herd.Add(new FemaleAnimal("43", "0964000012345679"));
            herd.Add(new FemaleAnimal("45", "0964000012345680"));
            string definition = "DN201862002018980100020189606000201812150002018500600020185115000201695080";

            // Each change line holds the old brand and tag, then the new brand and tag, then a
            // date. Cow 42 keeps its brand and takes a new tag, and cow 43 becomes 44 with the
            // same tag.
            ImportLines(herd, definition,
                "VN2018623    42964000012345678    42964000099999999" + "20230115",
                "VN2018623    43964000012345679    44964000012345679" + "20230116",
                // A new number the herd already holds leaves the cow as it was.
                "VN2018623    45964000012345680    42964000012345680" + "20230117");

            Assert.Equal("0964000099999999", DataImporterJobTests.Cow(herd, "42").TagCode);
            // The old brand 43 is kept as a Deleted cow, and 44 is added as Current with 43's tag.
            Assert.Equal(AnimalDataStatus.Deleted, DataImporterJobTests.Cow(herd, "43").DataStatus);
            Assert.Equal(AnimalDataStatus.Current, DataImporterJobTests.Cow(herd, "44").DataStatus);
            Assert.Equal("0964000012345679", DataImporterJobTests.Cow(herd, "44").TagCode);
            Assert.NotEqual(AnimalDataStatus.Deleted, DataImporterJobTests.Cow(herd, "45").DataStatus);
            Assert.Equal("0964000012345680", DataImporterJobTests.Cow(herd, "45").TagCode);
        }

        [Fact]
        public void RejectedLinesAreReportedAndLeaveTheCowOpenToChanges()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));

            // No header, a line that is no block, then a feed line of an unknown feed type.
            string[] errors = ImportLines(herd, "XX", "DN201865002018590100020189606000201828063", "VN2018657    42012500");

            // TrimEnd drops the padding of each VF line. Each one holds the rejected line, then a
            // number and a message; the bare XX line shows only the number and message.
            Assert.Equal(new[] { "VF092Illegal line type", "VF2018657    42012500103Incorrect format" }, errors.Where(l => l.StartsWith("VF")).Select(l => l.TrimEnd()));
            // The feed line's errors come under that block's definition and section title.
            Assert.Contains(errors, l => l.StartsWith("DF201865"));
            Assert.Contains("CFFeed data errors", errors);
            // Changing cow 42's name must still raise UploadRequested, so the rejected feed line
            // has not left change events off for that cow.
            bool changed = false;
            herd[0].UploadRequested += (s, e) => changed = true;
            herd[0].Name = "Daisy";
            Assert.True(changed);
        }
    }
}
