using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using TELLETIA.Localization;
using TELLETIA.Lorbevio.Communications;
using TELLETIA.Lorbevio.Communications.Mk3OutOfParlour;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.Attentions;
using TELLETIA.Micro.Data.Attentions.MicroMarque3s;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The Mk3 out-of-parlour feeder jobs as the main window runs them: Mk3OutOfParlourConnectionForm
    /// on the herd, Start pressed, against the feeder stand-in stubs/mk3-out-of-parlour.py.
    /// </summary>
    public class Mk3OutOfParlourTests
    {
        public Mk3OutOfParlourTests()
        {
            TestSetup.WriteRefusedLicenceFile();
            GroupCollection.Instance.Reset();
            SerialBus.SetSetting("IgnoreTimeErrorOnOutOfParlour", false);
        }

        private static SerialBus StandIn(JObject state = null)
        {
            return new SerialBus("mk3-out-of-parlour.py", "LastGoodMk3OutOfParlourCommPort", state);
        }

        private static string Run(CommunicationDirections direction, AnimalCollection herd)
        {
            return SerialBus.RunDialog(new Mk3OutOfParlourConnectionForm(direction, herd, false, false), out _);
        }

        /// <summary>
        /// Feeds go in tenths; a new cow the feeder acknowledges is current on it.
        /// </summary>
        [Fact]
        public void SendTheHerd()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            FemaleAnimal daisy = new FemaleAnimal("42", "0964000012345678") { DataStatus = AnimalDataStatus.Added };
            daisy.OutOfParlourFeed.FeedA = 4.5f;
            daisy.OutOfParlourFeed.TotalFeedA = 123.4f;
            herd.Add(daisy);
            herd.Add(new FemaleAnimal("7"));
            using (SerialBus bus = StandIn())
            {
                Assert.Equal(LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), Run(CommunicationDirections.Send, herd));
                JObject cows = (JObject)bus.State["cows"];
                Assert.Equal(new[] { "0007", "0042" }, cows.Properties().Select(p => p.Name).OrderBy(n => n));
                Assert.Equal(45, (int)cows["0042"]["feed_a"]);
                Assert.Equal(1234, (int)cows["0042"]["total_a"]);
                Assert.Equal("0964000012345678", (string)cows["0042"]["tag"]);
            }
            Assert.Equal(AnimalDataStatus.Current, daisy.DataStatusOnOutOfParlour);
        }

        /// <summary>
        /// A feeder older than firmware 207 gets a new cow as the main window sends it, with leave
        /// to delete, and the cow stays in the herd.
        /// </summary>
        [Fact]
        public void SendANewCowToAnOldFeeder()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            FemaleAnimal daisy = new FemaleAnimal("42") { DataStatus = AnimalDataStatus.Added };
            herd.Add(daisy);
            using (SerialBus bus = StandIn(new JObject { ["version"] = 206 }))
            {
                SerialBus.RunDialog(new Mk3OutOfParlourConnectionForm(CommunicationDirections.Send, herd, false, true), out _);
                Assert.NotNull(bus.State["cows"]["0042"]);
            }
            Assert.Same(daisy, herd.Single());
            Assert.Equal(AnimalDataStatus.Current, daisy.DataStatusOnOutOfParlour);
        }

        /// <summary>
        /// Deleted cows leave the feeder; without leave to delete, a cow stays in the herd until the
        /// in-parlour control has deleted it too.
        /// </summary>
        [Fact]
        public void DeleteKeepsACowTheInParlourControlStillHas()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42") { DataStatus = AnimalDataStatus.Deleted });
            herd.Add(new FemaleAnimal("43") { DataStatus = AnimalDataStatus.Deleted, DataStatusOnInParlour = AnimalDataStatus.Deleted });
            herd.Add(new FemaleAnimal("7"));
            JObject cows = new JObject { ["0042"] = new JObject(), ["0043"] = new JObject(), ["0007"] = new JObject() };
            using (SerialBus bus = StandIn(new JObject { ["cows"] = cows }))
            {
                Run(CommunicationDirections.Send, herd);
                Assert.Equal(new[] { "0007" }, ((JObject)bus.State["cows"]).Properties().Select(p => p.Name));
            }
            Assert.Equal(AnimalDataStatus.Deleted, herd[herd.IndexOf("42")].DataStatusOnOutOfParlour);
            Assert.Equal(-1, herd.IndexOf("43"));
            Assert.Equal(2, herd.Count);
        }

        /// <summary>
        /// Get takes the feeder's cows into the herd (feeds and totals back from tenths) and its
        /// attention list into the herd's attentions.
        /// </summary>
        [Fact]
        public void GetTheHerdAndItsAttentionList()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            JObject state = new JObject
            {
                ["cows"] = new JObject
                {
                    ["0042"] = new JObject { ["feed_a"] = 45, ["total_a"] = 1234, ["visits"] = 3 },
                    ["0050"] = new JObject(),
                },
                ["attentions"] = new JArray
                {
                    new JObject { ["type"] = 2, ["data"] = "0042", ["minutes"] = 90 },
                    new JObject { ["type"] = 10, ["data"] = "0003" },
                },
            };
            using (StandIn(state))
            {
                Assert.Equal(LocaleManager.GetUIString("ConnectionControl_Messages_DownloadComplete"), Run(CommunicationDirections.Get, herd));
            }
            FemaleAnimal daisy = (FemaleAnimal)herd[herd.IndexOf("42")];
            Assert.Equal(4.5f, daisy.OutOfParlourFeed.FeedA);
            Assert.Equal(123.4f, daisy.OutOfParlourFeed.TotalFeedA);
            Assert.Equal(3, daisy.OutOfParlourFeed.Visits);
            Assert.NotEqual(-1, herd.IndexOf("50"));
            Assert.Equal(2, herd.AttentionCollection.Count);
            AnimalNoVisitsAttention noVisits = Assert.IsType<AnimalNoVisitsAttention>(herd.AttentionCollection[0]);
            Assert.Same(daisy, noVisits.Animal);
            Assert.Equal(DateTime.Today.AddDays(-1).AddMinutes(90), noVisits.TimeStamp);
            StallFeederFuseAttention fuse = Assert.IsType<StallFeederFuseAttention>(herd.AttentionCollection[1]);
            Assert.Equal(3, fuse.StallNumber);
            Assert.Equal(AttentionSource.OutOfParlour, fuse.Source);
        }

        /// <summary>
        /// The attention list alone disconnects when it is done, so the dialog's Close closes it.
        /// </summary>
        [Fact]
        public void AttentionListAloneLeavesADialogThatCloses()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            using (StandIn(new JObject { ["attentions"] = new JArray { new JObject { ["type"] = 2, ["data"] = "0042", ["minutes"] = 90 } } }))
            {
                SerialBus.RunDialog(new Mk3OutOfParlourConnectionForm(CommunicationDirections.GetOutOfParlourAttentionList, herd, false, false), out bool closed);
                Assert.True(closed);
            }
            Assert.IsType<AnimalNoVisitsAttention>(herd.AttentionCollection[0]);
        }

        /// <summary>
        /// A feeder clock more than five minutes out opens the clock dialog; OK sets the feeder's
        /// clock to the computer's.
        /// </summary>
        [Fact]
        public void ClockCheckSetsTheFeedersClockFromItsDialog()
        {
            using (SerialBus bus = StandIn(new JObject { ["clock_offset"] = 7200 }))
            {
                Run(CommunicationDirections.Send, AnimalCollection.Load(null));
                Assert.InRange((int)bus.State["clock_offset"], -5, 5);
            }
        }
    }
}
