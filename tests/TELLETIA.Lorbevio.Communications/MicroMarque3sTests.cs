using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using TELLETIA.Lorbevio.Communications;
using TELLETIA.Lorbevio.Communications.MicroMarque3s;
using TELLETIA.Lorbevio.DataImporters;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Settings;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The Micro Marque 3s jobs as the main window runs them: MicroMarque3sConnectionForm on the
    /// herd, Start pressed, against the control stand-in stubs/micro-marque-3s.py.
    /// </summary>
    public class MicroMarque3sTests
    {
        public MicroMarque3sTests()
        {
            TestSetup.WriteRefusedLicenceFile();
            GroupCollection.Instance.Reset();
            SerialBus.SetSetting("IgnoreTimeErrorOnMicroMarque3s", false);
        }

        private static SerialBus StandIn(JObject state = null)
        {
            return new SerialBus("micro-marque-3s.py", "LastGoodMicroMarque3sCommPort", state);
        }

        private static string Run(CommunicationDirections direction, AnimalCollection herd, bool delete = false)
        {
            return SerialBus.RunDialog(new MicroMarque3sConnectionForm(direction, herd, false, delete), out _);
        }

        [Fact]
        public void SendTheHerd()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42", "0964000012345678") { InParlourFeed = 8f });
            herd.Add(new FemaleAnimal("7"));
            herd.Add(new MaleAnimal("100"));
            using (SerialBus bus = StandIn())
            {
                Assert.Equal(TELLETIA.Localization.LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), Run(CommunicationDirections.Send, herd));
                JObject cows = (JObject)bus.State["cows"];
                Assert.Equal(new[] { "0007", "0042" }, cows.Properties().Select(p => p.Name).OrderBy(n => n));
                Assert.Equal("0964000012345678", (string)cows["0042"]["tag"]);
                // 8 kg a day over two milkings in units of 0.5 kg.
                Assert.Equal(8, (int)cows["0042"]["feed"]);
            }
        }

        /// <summary>
        /// A deleted cow is removed from the control and, with the dialog's leave to delete, from
        /// the herd.
        /// </summary>
        [Fact]
        public void DeleteRemovesTheCowFromTheControlAndTheHerd()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42") { DataStatus = AnimalDataStatus.Deleted });
            herd.Add(new FemaleAnimal("7"));
            using (SerialBus bus = StandIn(new JObject { ["cows"] = new JObject { ["0042"] = new JObject() } }))
            {
                Run(CommunicationDirections.Send, herd, delete: true);
                Assert.Equal(new[] { "0007" }, ((JObject)bus.State["cows"]).Properties().Select(p => p.Name));
                Assert.Equal(-1, herd.IndexOf("42"));
                Assert.Equal(1, herd.Count);
            }
        }

        /// <summary>
        /// Get takes the control's cows into the herd: known ones are updated, new ones added. With
        /// the filter's leave, the milkings come too, each at its stall (side and stall on a rotary).
        /// </summary>
        [Fact]
        public void GetTheHerd()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42") { InParlourFeed = 2f });
            JObject cows = new JObject
            {
                ["0042"] = new JObject { ["feed"] = 6, ["flags"] = 0x01, ["total_feed"] = 40, ["lactation_total"] = 12345,
                                         ["yesterday"] = 254, ["teats"] = new JArray(0x43, 0x43, 0x43, 0x43) },
                ["0050"] = new JObject { ["flags"] = 0x02 },
            };
            DosCowDataImportFilterCollection filters = DosCowDataImportFilterCollection.FromFile();
            filters.MicroMarque3s.AllowMilkRecordingsChanges = true;
            filters.Save();
            try
            {
                using (StandIn(new JObject { ["cows"] = cows, ["settings"] = new JObject { ["701"] = "ROT" } }))
                {
                    Run(CommunicationDirections.Get, herd);
                }
            }
            finally
            {
                File.Delete(Paths.GetFolderPath(Paths.FolderPaths.LocalApplicationData_Collections));
            }
            FemaleAnimal daisy = (FemaleAnimal)herd[herd.IndexOf("42")];
            // 6 units of 0.5 kg a milking, two milkings a day.
            Assert.Equal(6f, daisy.InParlourFeed);
            Assert.Equal(20f, daisy.TotalInParlourFeed);
            Assert.Equal(1234.5f, daisy.MilkRecordings.LactationTotal);
            Assert.True(daisy.ArtificialInseminationFlag.IsTrue());
            // The newest milking comes first.
            Assert.Equal(4, daisy.MilkRecordings.LactationCurve.Count);
            Assert.Equal(25.4f, daisy.MilkRecordings.LactationCurve[0].Value);
            Assert.Equal("3R", daisy.MilkRecordings.LactationCurve[0].StallNumber);
            Assert.True(herd[herd.IndexOf("50")].VeterinaryAttention.IsTrue());
            Assert.Equal(2, herd.Count);
        }

        /// <summary>
        /// Only the cows whose warning flags changed are sent, and they are then marked sent.
        /// </summary>
        [Fact]
        public void SendWarningFlags()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            FemaleAnimal daisy = new FemaleAnimal("42");
            daisy.VeterinaryAttention.FromBoolean(true);
            daisy.BullingFlag.FromBoolean(true);
            daisy.WarningFlagsChanged = true;
            herd.Add(daisy);
            FemaleAnimal other = new FemaleAnimal("7");
            other.VeterinaryAttention.FromBoolean(true);
            herd.Add(other);
            JObject cows = new JObject { ["0042"] = new JObject(), ["0007"] = new JObject() };
            using (SerialBus bus = StandIn(new JObject { ["cows"] = cows }))
            {
                Run(CommunicationDirections.SendWarningFlags, herd);
                Assert.Equal(0x22, (int)bus.State["cows"]["0042"]["flags"]);
                Assert.Null(bus.State["cows"]["0007"]["flags"]);
            }
            Assert.False(daisy.WarningFlagsChanged);
        }

        /// <summary>
        /// A control clock more than five minutes out opens the clock dialog; OK sets the control's
        /// clock to the computer's.
        /// </summary>
        [Fact]
        public void ClockCheckSetsTheControlsClockFromItsDialog()
        {
            using (SerialBus bus = StandIn(new JObject { ["clock_offset"] = -7200 }))
            {
                Run(CommunicationDirections.Send, AnimalCollection.Load(null));
                Assert.InRange((int)bus.State["clock_offset"], -5, 5);
            }
        }
    }
}
