/*
 * Runs each Spanish identification importer, and the Danish one, against a sample file and checks
 * the animals, tags, parents and births it leaves in the herd. The constructor resets the state
 * the tests share (licence file, group collection, thread culture) and Dispose restores the
 * culture, so tests do not affect one another. Where an importer opens an options form, the test
 * registers the form's answer before calling Import. The answer is set up through
 * DataImporterJobTests.PressWhenShown, so it is already waiting when the form opens. Later tests
 * import the same file twice to check that known animals are matched, not added again.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TELLETIA.Lorbevio.DataImporters.Danish;
using TELLETIA.Lorbevio.DataImporters.Spainish;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Settings;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The Spanish and Danish identification imports as the Import menu runs them, their options
    /// forms answered as a user would, then the rules they rest on.
    /// </summary>
    public class IdentificationImportTests : IDisposable
    {
        /// <summary>
        /// Taken when the class is constructed, before the constructor replaces the culture, so
        /// Dispose can give the thread back the culture it had before this test.
        /// </summary>
        private readonly CultureInfo iCulture = Thread.CurrentThread.CurrentCulture;

        public IdentificationImportTests()
        {
            // GroupCollection.Instance is shared by every test, so each test starts from a refused
            // licence and a reset group collection.
            TestSetup.WriteRefusedLicenceFile();
            GroupCollection.Instance.Reset();
            // The sample files are written in the day/month order of a Spanish herd's machine.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
        }

        public void Dispose()
        {
            // Without this, the en-GB culture would carry over to the next test run on the same
            // thread.
            Thread.CurrentThread.CurrentCulture = iCulture;
        }

        private static string Sample(string name)
        {
            // The sample files are found through the helper that the other importer tests use.
            return DataImporterJobTests.DataFile(name);
        }

        private static AnimalBirthEvent[] Births(Animal animal)
        {
            AnimalHistoryEventCollection history = animal.AnimalHistoryEventCollection;
            // The history is read by Count and indexer, then filtered to birth events, so service
            // and other events are left out; an animal with no births gives an empty array.
            return Enumerable.Range(0, history.Count).Select(i => history[i]).OfType<AnimalBirthEvent>().ToArray();
        }

        /// <summary>
        /// Picks the first sheet offered and, where the form asks for it, the column of the
        /// national numbers, then presses OK.
        /// </summary>
        private static void ChooseSheetWhenShown<T>(int column = 1) where T : Form
        {
            DataImporterJobTests.PressWhenShown<T>("buttonOk", form =>
            {
                ((ComboBox)form.Controls.Find("comboBoxSheetName", true)[0]).SelectedIndex = 0;
                // Find returns an empty array when the form has no such control, so forms without
                // a brand-number column are left at their own setting and only the sheet and OK
                // are used.
                foreach (NumericUpDown columns in form.Controls.Find("numericUpDownBrandNumberColumn", true))
                    columns.Value = column;
            });
        }

        [Fact]
        public void SpanishTagDataDiskMakesACowOfEachNationalNumber()
        {
            // A herd loaded with a null path; only the Danish test loads from a real file, because
            // it has to reload the herd to check a save.
            AnimalCollection herd = AnimalCollection.Load(null);

            // Column 2 is chosen for the national numbers, and the import button is pressed.
            DataImporterJobTests.PressWhenShown<SpanishTagDataDiskImporterOptionsForm>("button_Import",
                form => ((NumericUpDown)form.Controls.Find("numericUpDown_NationalAnimalNumberColumn", true)[0]).Value = 2);
            new SpanishTagDataDiskImporter(herd).Import(Sample("SpanishTagDataDisk.csv"));

            // One animal per data row, in file order.
            Assert.Equal(new[] { "A56789", "A56790" }, herd.Select(a => a.BrandNumber));
            // ES is country 724: its numeric code, then the rest of the number in 12 digits.
            Assert.Equal("0724000123456789", herd[0].TagCode);
            Assert.Equal("ES0123456789", herd[0].NationalAnimalNumber);
        }

        [Fact]
        public void SpanishXLSXIdentificationReadsTheChosenColumnBelowTheHeaderRow()
        {
            AnimalCollection herd = AnimalCollection.Load(null);

            // The second column is chosen; the test's name says reading starts on the row below
            // the header.
            ChooseSheetWhenShown<SpanishXLSXIdentificationOptionsForm>(2);
            new SpanishXLSXIdentificationFileImporter(herd).Import(Sample("SpanishIdentification.xlsx"));

            Assert.Equal(new[] { "A78901", "A78902" }, herd.Select(a => a.BrandNumber));
            // The same 16-digit form as the tag-disk import: 0724, then the national number's 12
            // digits.
            Assert.Equal("0724012345678901", herd[0].TagCode);
        }

        [Fact]
        public void FelixcanIdentificationMakesTheAnimalsAndTheirMothers()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            string backups = Paths.GetFolderPath(Paths.FolderPaths.Backups);
            // The backups folder is listed before the import so that Except can pick out the one
            // file the import adds.
            string[] before = Directory.GetFiles(backups);

            ChooseSheetWhenShown<XLSXOptionsForm>();
            new FelixcanIdentificationFileImporter(herd).Import(Sample("FelixcanIdentification.xlsx"));

            // The mother comes first in the herd, ahead of the two animals read from the file.
            Assert.Equal(new[] { "54321", "45678", "45679" }, herd.Select(a => a.BrandNumber));
            FemaleAnimal heifer = (FemaleAnimal)herd[1];
            Assert.Equal("0000000012345678", heifer.TagCode);
            Assert.Equal(new DateTime(2022, 3, 1), heifer.BirthDate);
            // The imported heifer is expected to have Barren status.
            Assert.Equal(CalendarStatus.Barren, heifer.Status);
            Assert.Same(herd[0], heifer.Mother);
            Assert.Null(herd[2].Mother);
            // The file is kept among the backups under its own extension.
            Assert.Matches(@"Felixcan Identification [-\d ]+\.xlsx$", Assert.Single(Directory.GetFiles(backups).Except(before)));
        }

        [Fact]
        public void FelixcanBirthCalvesTheMotherAndRecordsTheCalvesAndTheSire()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            // LactationNumber starts at 1, so the calving's increment to 2 can be seen.
            FemaleAnimal mother = new FemaleAnimal("45678", "0000000012345678") { LactationNumber = 1 };
            MaleAnimal bull = new MaleAnimal("B1");
            // Served 280 days before the calving, which lies long before today.
            mother.AnimalHistoryEventCollection.Add(new AnimalServiceEvent(AnimalServiceEventType.NaturalService, bull.UniqueIdentifier) { EventTimeStamp = new DateTime(2023, 5, 30) });
            // The bull is in the herd so the birth can also be recorded in its own history, which
            // is checked below.
            herd.Add(mother);
            herd.Add(bull);

            ChooseSheetWhenShown<XLSXOptionsForm>();
            new FelixcanBirthFileImporter(herd).Import(Sample("FelixcanBirth.xlsx"));

            Assert.Equal(CalendarStatus.Calved, mother.Status);
            Assert.Equal(2, mother.LactationNumber);
            AnimalBirthEvent birth = Births(mother).Single();
            Assert.Equal(new DateTime(2024, 3, 5), birth.EventTimeStamp);
            Assert.Equal(bull.UniqueIdentifier, birth.Father);
            // Assert.Same checks that the mother and the bull hold the very same event object.
            Assert.Same(birth, Births(bull).Single());
            // A heifer calf, then a stillborn one.
            Assert.Equal(new[] { OffspringSexs.Female, OffspringSexs.Male }, birth.Offspring.Select(o => o.OffspringSex).ToArray());
            Assert.Equal(new[] { true, false }, birth.Offspring.Select(o => o.Alive));
        }

        [Fact]
        public void OvinetLinksEachAnimalToItsMotherByNationalNumber()
        {
            AnimalCollection herd = AnimalCollection.Load(null);

            ChooseSheetWhenShown<XLSXOptionsForm>();
            new SpanishOvinetFileImporter(herd).Import(Sample("Ovinet.xlsx"));

            // The brands follow the national numbers: ES012345678901 gives 78901, and the mother's
            // ES012345600001 gives 1 once its leading zeros are dropped.
            Assert.Equal(new[] { "1", "78901" }, herd.Select(a => a.BrandNumber));
            Assert.Equal("ES012345678901", herd[1].NationalAnimalNumber);
            Assert.Equal(new DateTime(2022, 3, 1), herd[1].BirthDate);
            // The mother is found by national number and linked as an animal of the same herd.
            Assert.Same(herd[0], herd[1].Mother);
        }

        [Fact]
        public void SpanishSemicolonFilesAddMalesParentsTagsAndGeneticValues()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            herd.Add(new FemaleAnimal("7") { NationalAnimalNumber = "ES012345600001" });
            // The seeded animals give the later files something to match: "42" for the six-month
            // file, and "7" and "B9" as parents, each found by its national number.
            herd.Add(new MaleAnimal("B9") { NationalAnimalNumber = "ES012345699999" });

            // The header line and the male that left the herd are skipped.
            new MaleAnimalImporter(herd).Import(Sample("MaleAnimals.csv"));
            // Three seeded animals plus the one new male make 4.
            Assert.Equal(4, herd.Count);
            MaleAnimal male = (MaleAnimal)herd[3];
            Assert.Equal("7901", male.BrandNumber);
            Assert.Equal("0724000012345678", male.TagCode);
            Assert.Equal(new DateTime(2022, 2, 15), male.BirthDate);

            // The six-month file updates the seeded "42" (still herd[0]) with a national number
            // and a tag.
            new SixMonthOldAnimalsImporter(herd).Import(Sample("SixMonthOldAnimals.csv"));
            FemaleAnimal heifer = (FemaleAnimal)herd[0];
            Assert.Equal("ES012345678901", heifer.NationalAnimalNumber);
            Assert.Equal("0724000012345678", heifer.TagCode);

            // The heifer's own national number only exists after the six-month import, so this
            // import has to come after it.
            new ParentDataImporter(herd).Import(Sample("ParentData.csv"));
            Assert.Same(herd[1], heifer.Mother);
            Assert.Same(herd[2], heifer.Father);

            // The genetic value is applied, and the animal's data status is expected to be Current
            // afterwards.
            new GeneticValueImporter(herd).Import(Sample("GeneticValues.csv"));
            Assert.Equal(1.5f, heifer.GeneticValue);
            Assert.Equal(AnimalDataStatus.Current, heifer.DataStatus);
        }

        [Fact]
        public void DanishImportNeedsTheAceProviderThatMonoLacks()
        {
            // A real herd file is used here so that saving can be checked by loading the file
            // again.
            string herdPath = DataImporterJobTests.NewFile("AnimalCollection.dat");
            AnimalCollection herd = AnimalCollection.Load(herdPath);

            // Mono's OleDb is not implemented, so the workbook is never opened.
            Assert.Throws<FileFormatException>(() => new DanishXLSXIdentificationFileImporter(herd).Import(Sample("SpanishIdentification.xlsx")));

            // Saves are on again after the failed file.
            herd.Add(new FemaleAnimal("5"));
            // A fresh Load reads only the file, so finding "5" at index 0 shows that the Add was
            // written to disk.
            Assert.Equal(0, AnimalCollection.Load(herdPath).IndexOf("5"));
        }

        [Fact]
        public void FelixcanIdentificationImportedAgainKeepsTheBrands()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            // Each run needs its own ChooseSheetWhenShown, because the importer shows its form
            // every time it imports.
            for (int i = 0; i < 2; i++)
            {
                ChooseSheetWhenShown<XLSXOptionsForm>();
                new FelixcanIdentificationFileImporter(herd).Import(Sample("FelixcanIdentification.xlsx"));
            }

            // Still three animals: the second run matches the animals already in the herd rather
            // than adding copies.
            Assert.Equal(new[] { "54321", "45678", "45679" }, herd.Select(a => a.BrandNumber));
        }

        [Fact]
        public void OvinetImportedAgainFindsTheBrandWithoutItsLeadingZeros()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            // The second run has to match the animals the first run made.
            for (int i = 0; i < 2; i++)
            {
                ChooseSheetWhenShown<XLSXOptionsForm>();
                new SpanishOvinetFileImporter(herd).Import(Sample("Ovinet.xlsx"));
            }

            // ES012345600001 is brand 1, held since the first import.
            Assert.Equal(new[] { "1", "78901" }, herd.Select(a => a.BrandNumber));
        }

        [Fact]
        public void FelixcanBirthOfATagHeldByAMaleChangesNothing()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            // A male carries the tag that the birth file names for its mother.
            MaleAnimal male = new MaleAnimal("45678") { TagCode = "0000000012345678" };
            herd.Add(male);

            ChooseSheetWhenShown<XLSXOptionsForm>();
            new FelixcanBirthFileImporter(herd).Import(Sample("FelixcanBirth.xlsx"));

            // Nothing is added: no calf and no birth event on the male.
            Assert.Single(herd);
            Assert.Empty(Births(male));
        }
    }
}
