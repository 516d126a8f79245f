using System.Collections.Generic;
using System.Linq;
using TELLETIA.Lorbevio.DataImporters;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The CIS MIR plug-in as its recording framework runs it: the host makes it, hands it its
    /// services through Initialize, then opens a lab sheet with it.
    /// </summary>
    public class CISLabResultsPluginTests
    {
        [Fact]
        public void HostOpensALabSheetThroughThePlugin()
        {
            AnimalRestService animals = new AnimalRestService();
            CISLabResultsIO plugin = new CISLabResultsIO();
            plugin.Initialize(null, null, null, new ServiceManager(animals), null);
            List<ILorbevioData> list = new List<ILorbevioData>();

            Assert.Equal(2, plugin.OpenFile(DataImporterJobTests.DataFile("CISMIR.xlsx"), new Session(), list));

            // The sheet's animals are made in the animal service, once each, and handed back.
            Assert.Equal(new[] { "IT001", "M002" }, list.Cast<MilkAnimal>().Select(a => a.NationalNumber));
            Assert.Equal(new[] { "IT001", "M002" }, animals.Animals.Select(a => a.AVGAnimId));
            // Opened again, the sheet finds them in the service.
            Assert.Equal(2, plugin.OpenFile(DataImporterJobTests.DataFile("CISMIR.xlsx"), new Session(), new List<ILorbevioData>()));
            Assert.Equal(2, animals.Animals.Count);
        }

        [Fact]
        public void PluginMakesNoAnimalsUnlessAskedAndRefusesASheetWithoutItsColumns()
        {
            AnimalRestService animals = new AnimalRestService();
            CISLabResultsIO plugin = new CISLabResultsIO();
            plugin.Initialize(null, null, null, new ServiceManager(animals), null);
            plugin.SetOptions(new CISLabResultsImporterOptions { CreateAnimals = false });

            Assert.Equal(0, plugin.OpenFile(DataImporterJobTests.DataFile("CISMIR.xlsx"), new Session(), new List<ILorbevioData>()));
            Assert.Empty(animals.Animals);
            Assert.Throws<UnreadableFileException>(() => plugin.OpenFile(DataImporterJobTests.DataFile("SpanishIdentification.xlsx"), new Session(), new List<ILorbevioData>()));
        }
    }
}
