/*
 * Tests the herd data rules: how old serialized type names map to current types, how legacy milk
 * arrays load, how status and mastitis changes reach the history, steaming-up rations, yield
 * averages, saved round-trips and nested save suppression. xUnit builds a new instance for every
 * test, so the constructor resets the shared singletons before each one. RoundTrip passes every
 * saved-form test through the same binder that maps old type names, and History reads an animal's
 * events in index order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Data.Medicines;
using TELLETIA.Micro.Data.Rations;
using TELLETIA.Micro.Settings;
using Xunit;
using M3S = TELLETIA.Micro.Data.Attentions.MicroMarque3s;

namespace TELLETIA.Tests
{
    public class MicroDataRuleTests
    {
        /// <summary>
        /// Runs before every test. Resetting the group singleton and fixing the milk pickup at
        /// midnight keeps one test's groups or settings from changing the dates and yields another
        /// test expects.
        /// </summary>
        public MicroDataRuleTests()
        {
            TestSetup.WriteRefusedLicenceFile();
            GroupCollection.Instance.Reset();
            MicroSettings.Instance.DailyMilkPickup = MicroSettings.DailyMilkPickupTimes.Midnight;
        }

        private static IEnumerable<IAnimalHistoryEvent> History(Animal animal)
        {
            // The collection is only reachable by index and Count, so this yields events in index
            // order, and Last() below takes the highest index.
            return Enumerable.Range(0, animal.AnimalHistoryEventCollection.Count).Select(i => animal.AnimalHistoryEventCollection[i]);
        }

        private static T RoundTrip<T>(T graph)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The binder sits on the formatter, so it governs both writing and reading.
                BinaryFormatter formatter = new BinaryFormatter() { Binder = new AnimalCollectionSerializationBinder() };
                formatter.Serialize(stream, graph);
                // Rewinds to the start; without it Deserialize would begin at the end of the
                // stream.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void OldTypeNamesBindToTheCurrentTypesOrToPlaceholders()
        {
            AnimalCollectionSerializationBinder binder = new AnimalCollectionSerializationBinder();

            // Names from the old assembly, including the nested "+settings" type, resolve to
            // today's classes, while removed types resolve to the placeholder so an old file still
            // loads.
            Assert.Equal(typeof(AnimalCollection), binder.BindToType("MK3SLINK", "MK3SLINK.Cow"));
            Assert.Equal(typeof(MicroSettings), binder.BindToType("MK3SLINK", "MK3SLINK.Cow+settings"));
            Assert.Equal(typeof(DepreciatedTypePlaceholder), binder.BindToType("TELLETIA.Micro.Data", "TELLETIA.Micro.Data.SimpleCowList"));
            Assert.Equal(typeof(DepreciatedTypePlaceholder), binder.BindToType("TELLETIA.Micro.Data", "TELLETIA.Micro.Data.OutOfParlourAttention"));
        }

        [Fact]
        public void OldMilkRecordArraysKeepEveryMilking()
        {
            DateTime day = DateTime.Now.Date.AddDays(-3);
            // The wrapper serializes the old array layout under the MilkRecording type name, so
            // deserializing builds a MilkRecording from it; the third slot is an empty entry with
            // zero yield and the minimum time.
            LegacyTypeName legacy = new LegacyTypeName(new LegacyMilkRecords(
                new[] { 9f, 7f, 0f }, new[] { day.AddHours(7), day.AddHours(17), DateTime.MinValue }), typeof(MilkRecording).FullName);

            MilkRecording milk = RoundTrip<object>(legacy) as MilkRecording;

            // Only the two real milkings survive; the empty third slot is dropped.
            Assert.Equal(2, milk.LactationCurve.Count);
            // Both milkings fall on the same day, so that day's yield is 9 + 7 = 16.
            Assert.Equal(16, MilkRecording.GetDailyMilkYield(milk.LactationCurve, day, out bool low, out bool high));
        }

        [Serializable]
        private sealed class LegacyMilkRecords : System.Runtime.Serialization.ISerializable
        {
            private readonly float[] iYields;
            private readonly DateTime[] iTimes;

            public LegacyMilkRecords(float[] yields, DateTime[] times)
            {
                iYields = yields;
                iTimes = times;
            }

            public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                // These are the field names of the old layout; the total of 16 matches the sum of
                // the two real yields.
                info.AddValue("iLactationTotal", 16f);
                info.AddValue("iMilkRecords", iYields);
                info.AddValue("iMilkRecordTimes", iTimes);
                // Production rates are zero-filled to the same length as the yields.
                info.AddValue("iProductionRates", new float[iYields.Length]);
            }
        }

        [Fact]
        public void HistoricalStatusRecordsTheStatusItReplaced()
        {
            FemaleAnimal cow = new FemaleAnimal("20");
            cow.SetStatus(CalendarStatus.InHeat, DateTime.Now.AddDays(-10));

            // The event must hold InHeat, the status that was in force before this call, not the
            // new Served status.
            cow.SetHistoricalStatus(CalendarStatus.Served, DateTime.Now.AddDays(-9));

            FemaleAnimalStatusChangeEvent change = History(cow).OfType<FemaleAnimalStatusChangeEvent>().Last();
            Assert.Equal(CalendarStatus.Served, cow.Status);
            Assert.Equal(CalendarStatus.InHeat, change.OldStatus);
        }

        [Fact]
        public void MastitisIsRecordedWhenSetNotWhenCleared()
        {
            FemaleAnimal cow = new FemaleAnimal("21");

            cow.Mastitis = true;
            // Clearing the flag adds no second event, so exactly one mastitis event remains.
            cow.Mastitis = false;

            Assert.Single(History(cow).OfType<MastitisHistoryEvent>());
            Assert.False(cow.Mastitis);
        }

        [Fact]
        public void TreatmentHasMedicineOnlyWithOne()
        {
            Assert.True(new Treatment(Medicine.Create()).HasMedicine());
            Assert.False(new Treatment().HasMedicine());
        }

        [Fact]
        public void SteamingUpRationFollowsTheDaysSinceTheStatusWasSet()
        {
            FemaleAnimal cow = new FemaleAnimal("22");
            // The extra minute puts the elapsed time just past two whole days.
            cow.SetStatus(CalendarStatus.SteamingUp, DateTime.Now.AddDays(-2).AddMinutes(-1));

            float ration = new DisabledRationCalculation().CalculateRation(cow);

            // The shared curve rises from 1 on day 1 to 4 on day 14.
            Assert.Equal(1 + 3 / 13f * 2, ration, 3);
        }

        [Fact]
        public void AverageDailyYieldCountsTheOldestDay()
        {
            FemaleAnimal cow = new FemaleAnimal("23");
            // A single milking of 10 yesterday gives an average of 10.
            cow.MilkRecordings.Add(10, "1", DateTime.Now.Date.AddDays(-1).AddHours(7));
            Assert.Equal(10, cow.MilkRecordings.AverageDailyMilkYield);

            cow.MilkRecordings.Add(4, "1", DateTime.Now.Date.AddMinutes(1));
            // The expected 10 is the oldest day's total alone; averaging both days' totals would
            // give (10 + 4) / 2 = 7.
            Assert.Equal(10, cow.MilkRecordings.LactationCurve.GetAverageDailyMilkYield(5, false, true, 2));
        }

        [Fact]
        public void BrinkmanshipMonthTakesOnlyItsOwnYear()
        {
            DateTime calving = new DateTime(2023, 1, 15);
            LactationCurveDataCollection curve = new LactationCurveDataCollection();
            curve.Add(new LactationCurveDataItem(31, 0, new DateTime(2023, 3, 10, 7, 0, 0), "1"));
            curve.Add(new LactationCurveDataItem(62, 0, new DateTime(2024, 3, 10, 7, 0, 0), "1"));

            // Only the 2023 record counts: 31 over March's 31 days gives 1, whereas adding the
            // 2024 record would give 93 / 31 = 3.
            Assert.Equal(1, MilkRecording.GetBrinkmanshipAverageDailyYield(curve, calving, new DateTime(2024, 6, 1), 2));
        }

        [Fact]
        public void SavedAnimalsKeepTheirFlagsAttentionsAndCounts()
        {
            FemaleAnimal cow = new FemaleAnimal("24");
            cow.ColostrumFlag.UpdateValue(Flag.PersistentTrue);
            cow.AnimalHistoryEventCollection.Add(new CustomAttentionHistoryEvent() { Mode = CustomAttentionHistoryEventMode.NextXMilkings, MilkingsCount = 4 });
            M3S.StallUnlinkedTagAttention unlinked = new M3S.StallUnlinkedTagAttention() { TagCode = "0964000000000001", StallNumber = 2 };

            // A round-trip through the binder must keep the persistent colostrum flag and the
            // custom attention's milking count.
            FemaleAnimal back = RoundTrip(cow);

            Assert.True(back.ColostrumFlag.IsTrue());
            Assert.Equal(4, ((CustomAttentionHistoryEvent)back.AnimalHistoryEventCollection[0]).MilkingsCount);
            // The attention is round-tripped on its own, and its tag code must come back
            // unchanged.
            Assert.Equal("0964000000000001", RoundTrip(unlinked).TagCode);
        }

        [Fact]
        public void NestedDisableSavesWriteTheHerdAtTheLastEnable()
        {
            string path = Path.Combine(TestSetup.NewFolder(), "AnimalCollection.dat");
            // Loading from a path with no file gives an empty herd and writes nothing yet, which
            // the File.Exists check below relies on.
            AnimalCollection herd = AnimalCollection.Load(path);

            herd.DisableSaves();
            herd.DisableSaves();
            herd.Add(new FemaleAnimal("25"));
            // One enable out of two still leaves saves disabled, so the added animal is not
            // written yet.
            herd.EnableSaves();
            Assert.False(File.Exists(path));
            // The count returns to zero here, and the pending change is written at that point.
            herd.EnableSaves();
            Assert.True(File.Exists(path));
            Assert.True(AnimalCollection.Load(null).Save());
        }
    }
}
