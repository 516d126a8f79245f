/*
 * Checks the herd data model. This covers lookups and sorting in the animal collection and saving
 * and loading herd files, including a file whose root type is named CowCollection, archived
 * animals and backup packages. It also covers groups in SOAP packets, treatment withdrawal, the
 * breeding calendar, milk recordings, ration calculation, out-of-parlour feed, attentions, the
 * movement services outbox, change events and the system thread pool. LegacyTypeName lets a test
 * write a herd file whose stored root type name, and chosen field values, differ from the object's
 * own, so those load paths can be reached. Before each test the constructor resets the licence
 * file, the shared groups and the milk pickup setting.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Data.Attentions;
using TELLETIA.Micro.Data.Medicines;
using TELLETIA.Micro.Data.MovementServices;
using TELLETIA.Micro.Data.Rations;
using TELLETIA.Micro.Data.Synchronisation;
using TELLETIA.Micro.Data.Threading;
using TELLETIA.Micro.Settings;
using Xunit;
using M5 = TELLETIA.Micro.Data.Attentions.MicroM5;

namespace TELLETIA.Tests
{
    /// <summary>
    /// Writes an object's data under another type name, as older versions of the program did.
    /// </summary>
    [Serializable]
    internal sealed class LegacyTypeName : ISerializable
    {
        /// <summary>
        /// The object whose serialized fields are copied into the output.
        /// </summary>
        private readonly ISerializable iInner;
        private readonly string iTypeName;
        /// <summary>
        /// Maps a field name to a value; a listed field gets that value instead, and all other
        /// fields are copied as the inner object wrote them.
        /// </summary>
        private readonly Dictionary<string, object> iReplaced;

        public LegacyTypeName(ISerializable inner, string typeName, Dictionary<string, object> replaced = null)
        {
            iInner = inner;
            iTypeName = typeName;
            iReplaced = replaced ?? new Dictionary<string, object>();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The inner object first writes into a scratch SerializationInfo, so its entries can
            // be copied one by one and some swapped before they reach the formatter.
            SerializationInfo data = new SerializationInfo(iInner.GetType(), new FormatterConverter());
            iInner.GetObjectData(data, context);
            foreach (SerializationEntry e in data)
                info.AddValue(e.Name, iReplaced.ContainsKey(e.Name) ? iReplaced[e.Name] : e.Value, e.ObjectType);
            // Setting FullTypeName and AssemblyName makes BinaryFormatter record this name instead
            // of LegacyTypeName, so a reader sees the stream as that type.
            info.FullTypeName = iTypeName;
            info.AssemblyName = "TELLETIA.Micro.Data";
        }

        public static void Write(string path, object graph)
        {
            // FileMode.Create makes a new file or truncates an existing one, and the graph is
            // written as its root.
            using (FileStream stream = new FileStream(path, FileMode.Create))
                new BinaryFormatter().Serialize(stream, graph);
        }
    }

    public class MicroDataJobTests
    {
        public MicroDataJobTests()
        {
            TestSetup.WriteRefusedLicenceFile();
            GroupCollection.Instance.Reset();
            // MicroSettings.Instance is shared across tests, and the milk tests build their days
            // from DateTime.Now.Date, so the pickup is fixed at midnight each time.
            MicroSettings.Instance.DailyMilkPickup = MicroSettings.DailyMilkPickupTimes.Midnight;
        }

        private static string NewHerdPath()
        {
            // A new folder on each call keeps every test's herd file apart.
            return Path.Combine(TestSetup.NewFolder(), "AnimalCollection.dat");
        }

        [Fact]
        public void AnimalsAreCreatedFoundAndSorted()
        {
            AnimalCollection herd = AnimalCollection.Load(NewHerdPath());
            // Brand 0042 is later found as 42. The same index also comes back from the tag, the
            // national number and the short unique ID.
            int cow = herd.Add(new FemaleAnimal("0042", "0964000012345678") { NationalAnimalNumber = "UK 1234" });
            herd.Add(new MaleAnimal("100"));
            herd.Add(new FemaleAnimal("9"));

            Assert.Equal(cow, herd.IndexOf("42"));
            Assert.Equal(cow, herd.IndexOf("0964000012345678"));
            Assert.Equal(cow, herd.IndexOfNationalAnimalNumber("UK 1234"));
            Assert.Equal(cow, herd.IndexOf(herd[cow].ShortUniqueID));
            Assert.Equal("TESTKE", Encoding.ASCII.GetString(herd[cow].ShortUniqueID.ToArray(), 0, 6));
            Assert.Equal(-1, herd.IndexOf("43"));

            herd.Sort();
            // Brands sort as numbers: 9, 42, 100. Sorted as text they would come out 100, 42, 9.
            Assert.Equal(new[] { "9", "42", "100" }, herd.Select(a => a.BrandNumber));
            // CreateTemporaryMaleAnimal returns an index into the herd, which is used here to
            // fetch the animal.
            Assert.IsType<MaleAnimal>(herd[herd.CreateTemporaryMaleAnimal()]);
        }

        [Fact]
        public void HerdIsSavedAndLoadedWithItsGroupsAndMedicines()
        {
            string path = NewHerdPath();
            AnimalCollection herd = AnimalCollection.Load(path);
            // Group 2 is added to the shared groups; the cow then takes Instance[1], which the
            // reloaded herd reports named Dry.
            GroupCollection.Instance.Add(new Group(2, "Dry") { MilkingsPerDay = 1 });
            Medicine penicillin = Medicine.Create();
            herd.MedicineCollection.Add(penicillin);
            FemaleAnimal cow = new FemaleAnimal("7") { Group = GroupCollection.Instance[1], HeatAlert = true };
            cow.MilkRecordings.Add(11.5f, "3", DateTime.Now.Date.AddHours(1));
            cow.AnimalHistoryEventCollection.Add(new Treatment(penicillin));

            // While saves are off, Add writes nothing; EnableSaves then writes the file.
            herd.DisableSaves();
            herd.Add(cow);
            Assert.False(File.Exists(path));
            herd.EnableSaves();
            Assert.True(File.Exists(path));

            // The shared groups are reset before loading, so the groups asserted below can only
            // come from the herd file.
            GroupCollection.Instance.Reset();
            AnimalCollection loaded = AnimalCollection.Load(path);
            FemaleAnimal back = (FemaleAnimal)loaded[loaded.IndexOf("7")];
            Assert.Equal("Dry", back.Group.Name);
            Assert.Equal(2, loaded.Groups.Count);
            Assert.Equal(11.5f, back.MilkRecordings.TodaysDailyYield);
            Assert.True(back.HeatAlert);
            // Same, not Equal: the treatment's medicine must be the very object in the loaded
            // medicine collection.
            Assert.Same(loaded.MedicineCollection[0], ((Treatment)back.AnimalHistoryEventCollection[0]).Medicine);
            Assert.False(loaded.IsBackupPackage);
        }

        /// <summary>
        /// The out-of-parlour downloads keep these attentions, which hold nothing of their own, in
        /// the herd file.
        /// </summary>
        [Fact]
        public void HerdWithTheNoVisitAndAntennaAttentionsSavesAndLoads()
        {
            string path = NewHerdPath();
            AnimalCollection herd = AnimalCollection.Load(path);
            FemaleAnimal cow = new FemaleAnimal("5");
            // Saves stay off while the cow and all five attentions are added, so the one save at
            // EnableSaves holds them together.
            herd.DisableSaves();
            herd.Add(cow);
            herd.AttentionCollection.AddRange(new AttentionBase[]
            {
                new M5.AnimalNoVisitsAttention() { Animal = cow },
                new M5.StallAntennaAttention() { StallNumber = 3 },
                new M5.StallNoVisitsAttention() { StallNumber = 4 },
                new TELLETIA.Micro.Data.Attentions.MicroMarque3s.AnimalNoVisitsAttention() { Animal = cow },
                new TELLETIA.Micro.Data.Attentions.MicroMarque3s.StallNoVisitsAttention() { StallNumber = 6 },
            });
            herd.EnableSaves();

            AttentionCollection loaded = AnimalCollection.Load(path).AttentionCollection;
            // Descriptions are compared in order. Using loaded.Count on the right makes an extra
            // or a lost attention fail the comparison too.
            Assert.Equal(Enumerable.Range(0, 5).Select(i => herd.AttentionCollection[i].Description), Enumerable.Range(0, loaded.Count).Select(i => loaded[i].Description));
        }

        [Fact]
        public void HerdFileOfTheOldCollectionTypeLoads()
        {
            string path = NewHerdPath();
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("12"));
            // The herd is written under the root type name CowCollection, so Load must accept that
            // name and still give an AnimalCollection.
            LegacyTypeName.Write(path, new LegacyTypeName(herd, "TELLETIA.Micro.Data.CowCollection"));

            AnimalCollection loaded = AnimalCollection.Load(path);

            Assert.Equal(0, loaded.IndexOf("12"));
        }

        [Fact]
        public void ArchivedAnimalIsKnownToTheHerdAndRestored()
        {
            FemaleAnimal cow = new FemaleAnimal("55");
            // Creating the info marks the cow Archived; its FilePath is read later in the package
            // test, so that file exists after construction.
            ArchivedAnimalInfo info = new ArchivedAnimalInfo(cow);
            Assert.Equal(AnimalDataStatus.Archived, cow.DataStatus);
            string path = NewHerdPath();
            // An empty herd is written with its iArchivedAnimals field replaced by a list holding
            // this info, which is how the loaded herd comes to know cow 55.
            LegacyTypeName.Write(path, new LegacyTypeName(AnimalCollection.Load(null), typeof(AnimalCollection).FullName,
                new Dictionary<string, object> { { "iArchivedAnimals", new ArrayList { info } } }));

            AnimalCollection herd = AnimalCollection.Load(path);
            List<Animal> archived = new List<Animal>();

            // Brand and short ID must both match: brand 56 with cow 55's ID is not taken as
            // archived.
            Assert.True(herd.AnimalIsArchivedAnimal("55", cow.ShortUniqueID));
            Assert.False(herd.AnimalIsArchivedAnimal("56", cow.ShortUniqueID));
            Assert.True(ArchivedAnimalInfo.LoadArchivedAnimals(herd, archived));
            Assert.Equal("55", archived.Single().BrandNumber);
            // Restoring keeps the UniqueIdentifier and sets the status back from Archived to
            // Current.
            Animal restored = Animal.RestoreAnimal(info);
            Assert.Equal(cow.UniqueIdentifier, restored.UniqueIdentifier);
            Assert.Equal(AnimalDataStatus.Current, restored.DataStatus);
        }

        [Fact]
        public void BackupPackageHoldsTheHerdAndItsArchivedAnimals()
        {
            FemaleAnimal cow = new FemaleAnimal("61");
            ArchivedAnimalInfo info = new ArchivedAnimalInfo(cow);
            string herdPart = Path.Combine(TestSetup.NewFolder(), "herd");
            LegacyTypeName.Write(herdPart, new LegacyTypeName(AnimalCollection.Load(null), typeof(AnimalCollection).FullName,
                new Dictionary<string, object> { { "iArchivedAnimals", new ArrayList { info } } }));
            string path = Path.Combine(TestSetup.NewFolder(), "Backup.matrix");
            // The backup is a System.IO.Packaging package, with the herd at /AnimalCollection.dat
            // and each archived animal's file under /Archived Animals/.
            using (Package package = Package.Open(path, FileMode.Create))
            {
                AddPart(package, "/AnimalCollection.dat", File.ReadAllBytes(herdPart));
                AddPart(package, "/Archived Animals/" + info.FileName, File.ReadAllBytes(info.FilePath));
            }
            // Deleting the file on disk means the later load can only find cow 61 inside the
            // package.
            File.Delete(info.FilePath);

            AnimalCollection herd = AnimalCollection.Load(path);
            List<Animal> archived = new List<Animal>();
            // The new cow is saved back into the package: FilePath stays the package path, and
            // reloading it finds cow 62 at index 0.
            herd.Add(new FemaleAnimal("62"));

            Assert.True(herd.IsBackupPackage);
            Assert.Equal(path, herd.FilePath);
            Assert.True(ArchivedAnimalInfo.LoadArchivedAnimals(herd, archived));
            Assert.Equal("61", archived.Single().BrandNumber);
            Assert.Equal(0, AnimalCollection.Load(path).IndexOf("62"));
        }

        private static void AddPart(Package package, string name, byte[] data)
        {
            PackagePart part = package.CreatePart(new Uri(name, UriKind.Relative), "Application/xml");
            using (Stream stream = part.GetStream())
                stream.Write(data, 0, data.Length);
        }

        [Fact]
        public void GroupsTravelInASoapPacket()
        {
            FeedToYieldCalculation method = new FeedToYieldCalculation() { Name = "Hohe Leistung" };
            GroupCollection.Instance.RationCalculations.Add(method);
            // The ü in the group name checks that non-ASCII text survives the packet.
            GroupCollection.Instance.Add(new Group(2, "Trockensteher Kühe") { RationCalculationMethod = method });
            string packet = GroupCollection.Instance.ToSoapPacket();
            // The reset comes between writing and parsing, so everything asserted after it comes
            // from the packet.
            GroupCollection.Instance.Reset();

            GroupCollection.Instance.Parse(packet);

            GroupCollection groups = GroupCollection.Instance;
            Assert.Equal(2, groups.Count);
            Assert.Equal("Trockensteher Kühe", groups[1].Name);
            // Same: the parsed group's method is the parsed ration calculation object itself.
            Assert.Same(groups.RationCalculations[0], groups[1].RationCalculationMethod);
        }

        [Fact]
        public void TreatmentsHoldMilkAndMeatForTheirWithdrawalPeriods()
        {
            MedicineCollection medicines = new MedicineCollection();
            Medicine medicine = Medicine.Create();
            medicine.Name = "Penicillin";
            medicine.NumberOfDaysToHoldMilk = 3;
            medicine.NumberOfDaysToHoldMeat = 10;
            medicine.Quantity = 100;
            medicines.Add(medicine);
            FemaleAnimal cow = new FemaleAnimal("3");
            // The treatment uses a dose of 20 from 100. RemainingQuantity is set to 80 by hand,
            // and removing the treatment gives the 20 back, to 100.
            Treatment treatment = new Treatment(medicines[medicine.MedicineGUID]) { EventTimeStamp = DateTime.Now.AddDays(-5), DoseQuantity = 20 };
            medicine.RemainingQuantity = 80;

            cow.AnimalHistoryEventCollection.Add(treatment);
            // Five days ago is past the 3-day milk hold but inside the 10-day meat hold; moving
            // the treatment to yesterday puts milk back on hold.
            Assert.False(cow.HoldAntibioticMilk);
            Assert.True(cow.AnimalHistoryEventCollection.HoldMeat());
            treatment.EventTimeStamp = DateTime.Now.AddDays(-1);
            Assert.True(cow.HoldAntibioticMilk);

            cow.AnimalHistoryEventCollection.Remove(treatment);
            Assert.False(cow.HoldAntibioticMilk);
            Assert.Equal(100, medicine.RemainingQuantity);
            Assert.True(medicines.HasUsableMedicines());
        }

        [Fact]
        public void BreedingCalendarSetsTheDueDates()
        {
            AnimalCalendarSettings calendar = AnimalCalendarSettings.Instance;
            FemaleAnimal cow = new FemaleAnimal("4");
            DateTime served = DateTime.Now.Date.AddDays(-50);

            cow.SetStatus(CalendarStatus.InHeat, served.AddDays(-1));
            // From InHeat a cow can be set to Served but not to Calved.
            Assert.True(cow.CheckCanSetStatus(CalendarStatus.Served));
            Assert.False(cow.CheckCanSetStatus(CalendarStatus.Calved));
            cow.SetStatus(CalendarStatus.Served, served);

            // Each date is counted in days from the service day, using the shared calendar
            // settings.
            Assert.Equal(served.AddDays(calendar.DaysUntillCalving), cow.PredictedNextCalvingDate);
            Assert.Equal(served.AddDays(calendar.DaysUntillCalving - calendar.DryOffPeriodStart), cow.DryingOffDate);
            Assert.Equal(served.AddDays(calendar.DaysUntillCalving - calendar.DryPeriodStart), cow.DryDate);
            Assert.Equal(served.AddDays(calendar.DaysBeforePD), cow.NextPregnancyDiagnosis);
            Assert.True(cow.NextPregnancyDiagnosisDue);
            // The second history event records the change from InHeat to Served.
            FemaleAnimalStatusChangeEvent change = (FemaleAnimalStatusChangeEvent)cow.AnimalHistoryEventCollection[1];
            Assert.Equal(CalendarStatus.InHeat, change.OldStatus);
            Assert.Equal(CalendarStatus.Served, change.NewStatus);
        }

        [Fact]
        public void MilkRecordingGivesDailyYieldsAveragesAndTotals()
        {
            FemaleAnimal cow = new FemaleAnimal("5");
            MilkRecording milk = cow.MilkRecordings;
            DateTime yesterday = DateTime.Now.Date.AddDays(-1);
            // Yesterday holds 10 + 8 = 18. Today has a zero, then 5 and 12 set as new values, and
            // only 12 counts toward today's yield.
            milk.Add(10, "1", yesterday.AddHours(7));
            milk.Add(8, "1", yesterday.AddHours(17));
            milk.Add(0, "2", DateTime.Now.Date.AddMinutes(1));
            milk.SetNewMilkingValue(5, 4.8f, DateTime.Now.Date.AddMinutes(2));
            milk.SetNewMilkingValue(12, 5.2f, DateTime.Now.Date.AddMinutes(3));

            Assert.Equal(18, milk.YesterdaysDailyYield);
            Assert.Equal(12, milk.TodaysDailyYield);
            Assert.Equal(12, milk.LactationTotal);
            // The average is (18 + 12) / 2 = 15 and the two-day total is 30; the lactation curve
            // keeps the last conductivity, 5.2.
            Assert.Equal(15, milk.AverageDailyMilkYield);
            Assert.Equal(30, milk.GetTotalMilkYield(DateTime.Now.Date.AddDays(1), yesterday));
            Assert.Equal(5.2f, milk.LactationCurve.NewestRecording.Conductivity);
        }

        [Fact]
        public void GroupMethodCalculatesTheRationFromYield()
        {
            FeedToYieldCalculation method = new FeedToYieldCalculation() { MaintenancePlus = 10, ConcentrateRate = 0.5f, MinimumFeed = 1, MaximumFeed = 12 };
            MicroSettings.Instance.MilkYieldSource = MicroSettings.FeedToYieldSource.Current;
            GroupCollection.Instance.Add(new Group(2, "High") { RationCalculationMethod = method });
            FemaleAnimal cow = new FemaleAnimal("6") { Group = GroupCollection.Instance[1] };
            DateTime yesterday = DateTime.Now.Date.AddDays(-1);
            cow.MilkRecordings.Add(12, "1", yesterday.AddHours(7));
            cow.MilkRecordings.Add(14, "1", yesterday.AddHours(17));

            // Yesterday's 12 + 14 = 26 gives (26 − 10) × 0.5 = 8.
            Assert.Equal(8, cow.Group.RationCalculationMethod.CalculateRation(cow));
            cow.MilkRecordings.Add(30, "1", yesterday.AddHours(20));
            // Another 30 makes 56, so (56 − 10) × 0.5 = 23, which is capped at MaximumFeed, 12.
            Assert.Equal(12, method.CalculateRation(cow));
            Assert.False(new DisabledRationCalculation().CanCalculateRation(cow));
        }

        [Fact]
        public void OutOfParlourFeedIsKeptPerDay()
        {
            OutOfParlour feed = new FemaleAnimal("8").OutOfParlourFeed;
            // The Visits and UneatenFeedA set directly below go into today's record, so there are
            // two daily records.
            feed.GetDailyFeedRecord(DateTime.Now.AddDays(-1)).Visits = 3;
            feed.GetDailyFeedRecord(DateTime.Now.AddDays(-1)).UneatenFeedA = 1;
            feed.Visits = 5;
            feed.UneatenFeedA = 0.5f;

            Assert.Equal(2, feed.DailyFeedRecords.Length);
            // The averages are taken over both days: visits (3 + 5) / 2 = 4 and uneaten feed (1 +
            // 0.5) / 2 = 0.75.
            Assert.Equal(4, feed.AverageNumberOfVisits);
            Assert.Equal(0.75f, feed.AverageUneatenFeedA);

            FeedUsageMonitor bin = new FeedUsageMonitor(FeedUsageMonitorBinLayout.SingleBin) { Enabled = true, InParlourBin = 100, OutOfParlourBin = 100 };
            bin.UseInParlourFeed(5);
            bin.UseOutOfParlourFeed(3);
            // With a single bin both feeds draw from InParlourBin, 100 − 5 − 3 = 92, and the
            // out-of-parlour daily total is also expected to be 8.
            Assert.Equal(92, bin.InParlourBin);
            Assert.Equal(8, bin.OutParlourDailyFeedTotal);
        }

        [Fact]
        public void AttentionsAreAddedOnceAndClearedBySource()
        {
            FemaleAnimal cow = new FemaleAnimal("8");
            DateTime time = DateTime.Now;
            AttentionCollection attentions = new AttentionCollection();
            attentions.Add(new M5.AnimalUneatenFeedAttention() { Animal = cow, TimeStamp = time, FeederGroup = 'A', Value = 1.5f, Source = AttentionSource.OutOfParlour });
            attentions.AddRange(new AttentionBase[]
            {
                new M5.AnimalUneatenFeedAttention() { Animal = cow, TimeStamp = time, FeederGroup = 'A', Source = AttentionSource.OutOfParlour },
                new M5.AnimalUneatenFeedAttention() { Animal = cow, TimeStamp = time, FeederGroup = 'B', Source = AttentionSource.OutOfParlour },
                new M5.AnimalNoVisitsAttention() { Animal = cow, TimeStamp = time, Source = AttentionSource.OutOfParlour },
                new TELLETIA.Micro.Data.Attentions.Generated.AnimalLowMilkYieldAttention() { Animal = cow, TimeStamp = time, Source = AttentionSource.DataGenerated },
            });

            // The two group-A uneaten attentions for the same cow and time count as one, though
            // only the first has a Value, so four of the five are kept.
            Assert.Equal(4, attentions.Count);
            // The cutoff is time with its hours taken off, which is earlier than every attention's
            // time; all three out-of-parlour ones go and the data-generated one stays.
            attentions.Clear(AttentionSource.OutOfParlour, time.AddHours(-time.Hour));
            Assert.Equal(1, attentions.Count);
            Assert.Equal(AttentionSource.DataGenerated, attentions[0].Source);
        }

        [Fact]
        public void MovementServicesOutboxNumbersItsTransactions()
        {
            MovementServicesEventCollection outbox = new MovementServicesEventCollection();
            FemaleAnimal cow = new FemaleAnimal("9") { NationalAnimalNumber = "UK 99" };
            BirthRegistrationEvent birth = new BirthRegistrationEvent(cow);
            MovementRegistrationEvent move = new MovementRegistrationEvent(cow, MovementRegistrationEventType.Off, "Market", "Pen 4", "Haulage Ltd");

            outbox.Add(birth);
            outbox.Add(move);
            // Each kind of transaction is numbered from 1; UpdateTransactionID then moves the move
            // to 2.
            Assert.StartsWith("TELLETIA-BIRTH-1-", birth.TransactionID);
            Assert.StartsWith("TELLETIA-MOVE-1-", move.TransactionID);
            Assert.Equal("Haulage Ltd", move.HaulierName);
            Assert.True(outbox.HasItemsToSend);
            Assert.False(outbox.HasItemsToRecieve);

            outbox.UpdateTransactionID(move);
            Assert.StartsWith("TELLETIA-MOVE-2-", move.TransactionID);
            MovementServicesEventCollection.AddError(move, "Unknown holding");
            MovementServicesEventCollection.AddError(move, "Bad date");
            // AddError joins errors with a comma and a space.
            Assert.Equal("Unknown holding, Bad date", move.ErrorDescription);
            birth.State = MovementServicesEventState.Transmitted;
            outbox.Remove(move);
            Assert.False(outbox.HasItemsToSend);
            // With the birth Transmitted and the move removed, nothing is left to send, and the
            // birth counts as an item to receive.
            Assert.True(outbox.HasItemsToRecieve);
        }

        [Fact]
        public void ChangesRaiseUploadRequestsThroughTheGraph()
        {
            FemaleAnimal cow = new FemaleAnimal("10");
            List<string> changes = new List<string>();
            // BuildGraph is called before subscribing, so changes in the feed and history reach
            // the cow's UploadRequested.
            cow.BuildGraph();
            cow.UploadRequested += (sender, e) => changes.Add(e.MemberName);

            cow.OutOfParlourFeed.FeedA = 2;
            cow.AnimalHistoryEventCollection.Add(new MastitisHistoryEvent());
            cow.DisableChanges();
            cow.Name = "Daisy";
            cow.EnableChanges();
            cow.OnChanged("Import");

            // The name change made while changes are off raises nothing, and OnChanged reports the
            // member name it is given.
            Assert.Equal(new[] { "FeedA", "iAnimalHistoryCollection_CollectionChanged", "Import" }, changes);
        }

        [Fact]
        public void SystemThreadRunsTakesMessagesAndStops()
        {
            int passes = 0;
            ManualResetEvent received = new ManualResetEvent(false);
            // hold starts set, so the work loop runs freely until the test resets it.
            ManualResetEvent hold = new ManualResetEvent(true);
            ConcurrentDictionary<int, int> runners = new ConcurrentDictionary<int, int>();
            SystemThread thread = SystemThreadPool.QueueUserWorkItem(this, "006 test thread",
                e => { hold.WaitOne(); runners[Thread.CurrentThread.ManagedThreadId] = 0; Interlocked.Increment(ref passes); Thread.Sleep(5); },
                (e, m) => { if (m.Message.MessageType == SystemThreadMessageTypes.SetAnimalInStall) received.Set(); else throw new InvalidOperationException(); });

            // A message the handler fails on is logged, and the thread goes on to the next one.
            Assert.True(SystemThreadPool.Instance.TryEnqueueMessage("006 test thread", new SystemThreadMessage(SystemThreadMessageTypes.StartScanning)));
            Assert.True(SystemThreadPool.Instance.TryEnqueueMessage("006 test thread", new SystemThreadMessage(SystemThreadMessageTypes.SetAnimalInStall, 3)));
            Assert.True(received.WaitOne(5000));
            // CompareTo against the name string gives 0 for the thread's own name.
            Assert.Equal(0, thread.CompareTo((object)"006 test thread"));

            // A Continue that comes before the loop has reached a Stop cancels it: the one thread
            // runs on, and no second one starts.
            hold.Reset();
            // The pause lets the loop reach hold.WaitOne before Stop and Continue are called.
            Thread.Sleep(50);
            thread.Stop();
            thread.Continue();
            // Cleared so only threads that run after hold is released are counted.
            runners.Clear();
            hold.Set();
            Thread.Sleep(100);
            Assert.Single(runners);
            Assert.True(thread.IsBusy());

            thread.Stop();
            // The thread can still be in the pool after Stop returns, so membership is polled for
            // up to 100 × 50 ms, 5 seconds.
            for (int i = 0; i < 100 && SystemThreadPool.Instance.ThreadIsMember("006 test thread"); i++)
                Thread.Sleep(50);

            Assert.False(SystemThreadPool.Instance.ThreadIsMember("006 test thread"));
            Assert.True(passes > 0);
            Assert.False(thread.IsBusy());
        }
    }
}
