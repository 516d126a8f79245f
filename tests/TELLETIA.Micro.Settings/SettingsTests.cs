/*
 * Exercises the settings library against the machine's real event logs, folders and licence files:
 * event log entries written and read back by source, known folders created on lookup, old backups
 * pruned by age, product keys refused, the activation date kept across cultures, and MicroSettings
 * surviving binary serialisation and merge. The licence and activation files sit at fixed paths
 * shared by several tests, so each test writes or deletes them itself instead of relying on what
 * an earlier test left.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using TELLETIA.Micro.Settings;
using Xunit;

namespace TELLETIA.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void EventLogEntriesAreWrittenAndReadBack()
        {
            string message = "Settings test " + Guid.NewGuid();
            EventLogWriter.WriteEntry(message, EventLogEntryType.Warning, EventLogWriterSources.TaskScheduler);
            EventLogWriter.WriteEntry(message + " default", EventLogEntryType.Information);

            EventLogEntry entry = EventLogWriter.GetEntries(EventLogWriterSources.TaskScheduler).Cast<EventLogEntry>().Single(e => e.Message == message);
            Assert.Equal(EventLogEntryType.Warning, entry.EntryType);
            // The writer is expected to record the source's enum value as the entry's category
            // number.
            Assert.Equal((short)EventLogWriterSources.TaskScheduler, entry.CategoryNumber);
            // The entry written without a source is looked for under Import, so the test requires
            // the no-source overload to write where GetEntries(Import) reads.
            Assert.Contains(EventLogWriter.GetEntries(EventLogWriterSources.Import).Cast<EventLogEntry>(), e => e.Message == message + " default");

            EventLogWriter.Clear(EventLogWriterSources.TaskScheduler);
            Assert.Equal(0, EventLogWriter.Count(EventLogWriterSources.TaskScheduler));
        }

        [Fact]
        public void PathsCreateFoldersAndPruneOldBackups()
        {
            // Looking a folder up must also create it, which is why the existence checks follow
            // without any explicit create.
            string backups = Paths.GetFolderPath(Paths.FolderPaths.Backups);
            Assert.True(Directory.Exists(backups));
            string licence = Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile);
            Assert.True(Directory.Exists(Path.GetDirectoryName(licence)));
            // The licence and activation files must resolve to different paths, since tests below
            // delete and check each one separately.
            Assert.NotEqual(licence, Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioActivationFile));

            string folder = Paths.CheckDirectoryCreate(Path.Combine(TestSetup.NewFolder(), "prune"));
            // Last-write times run from today (Backup 0) to today plus four days (Backup 4), so
            // Backup 4 is the newest.
            for (int i = 0; i < 5; i++)
            {
                string file = Path.Combine(folder, "Backup " + i + ".csv");
                File.WriteAllText(file, "");
                File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddDays(i));
            }
            // This file does not match the pattern, so pruning must leave it alone whatever its
            // age.
            File.WriteAllText(Path.Combine(folder, "Other.txt"), "");

            // Keeping the 2 newest matches leaves Backup 3 and Backup 4 and deletes Backup 0 to
            // Backup 2.
            Paths.PruneOldBackups(folder, "Backup *.csv", 2);

            // Names are sorted because Directory.GetFiles returns them in no fixed order.
            Assert.Equal(new[] { "Backup 3.csv", "Backup 4.csv", "Other.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Theory]
        [InlineData("")]
        [InlineData("ABCD-EFGH")]
        [InlineData("1234-5678-9ABC-DEF0-0000")]
        public void MalformedAndWrongProductKeysAreRefused(string key)
        {
            Assert.False(new LicenceController().CheckProductKey(key));
        }

        [Theory]
        [InlineData("6796-FF7D-7E73-40A2-0224")]
        [InlineData("0000-0000-0000-0000-0000")]
        public void LockedAndAllZeroKeysAreRefusedAndRemoveTheLicenceFiles(string key)
        {
            TestSetup.WriteRefusedLicenceFile();
            Assert.True(new LicenceController().CreateActivationFile("0"));

            Assert.False(new LicenceController().CheckProductKey(key));

            Assert.False(File.Exists(Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile)));
            Assert.False(File.Exists(Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioActivationFile)));
        }

        [Fact]
        public void WithoutALicenceFileNothingIsLicenced()
        {
            // File.Delete does not throw when the file is already missing, so this works on a
            // clean machine too.
            File.Delete(Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile));

            LicenceController controller = new LicenceController();
            Assert.False(controller.CheckLicenceFile());
            Assert.Equal(LicencedComponent.None, LicenceController.GetLicencedComponents());
        }

        [Fact]
        public void TheLicenceFileHoldsTheKeyButARefusedKeyDoesNotPass()
        {
            TestSetup.WriteRefusedLicenceFile();

            // The key is read back from the file even though CheckLicenceFile refuses it, so
            // reading the key and accepting it are separate steps.
            Assert.Equal(TestSetup.RefusedProductKey, LicenceController.GetProductKey());
            Assert.False(new LicenceController().CheckLicenceFile());
            Assert.False(LicenceController.IsDemoVersion());
            Assert.Equal(LicencedComponent.None, LicenceController.GetLicencedComponents());
        }

        [Fact]
        public void ActivationFileDateSurvivesACultureChange()
        {
            // The thread culture is restored in the finally block so later tests do not run under
            // en-GB.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Assert.True(new LicenceController().CreateActivationFile("KEY"));
                // The date is written under en-US and read under en-GB; a date formatted and
                // parsed with each thread's culture would shift, e.g. 4/3 is 3 April in en-US but
                // 4 March in en-GB.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                ProductActivationInfo info = new LicenceController().GetProductActivationKey();

                Assert.True(info.Valid);
                Assert.Equal("KEY", info.Key);
                // Only the date part is compared, since the time stamp carries the time of
                // writing.
                Assert.Equal(DateTime.Today, info.TimeStamp.Date);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MicroSettingsSurviveSerialization()
        {
            // The values cover strings, an enum, a TimeSpan and integers, so each kind of field is
            // round-tripped.
            MicroSettings settings = new MicroSettings
            {
                Farmer = "Hill Farm",
                Activation = "1234",
                SystemAnimalType = MicroSettings.AnimalType.Goats,
                EveningMilkingStartTime = new TimeSpan(16, 30, 0),
                OutOfParlourNumberOfStalls = 7,
                DeviationPercentage = 35,
                SlowMilkersACRSetting = 100,
            };

            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, settings);
                // The stream is rewound so Deserialize reads from the start rather than from the
                // end left by Serialize.
                stream.Position = 0;
                MicroSettings copy = (MicroSettings)formatter.Deserialize(stream);

                Assert.Equal("Hill Farm", copy.Farmer);
                Assert.Equal("1234", copy.Activation);
                Assert.Equal(MicroSettings.AnimalType.Goats, copy.SystemAnimalType);
                Assert.Equal(new TimeSpan(16, 30, 0), copy.EveningMilkingStartTime);
                Assert.Equal(7, copy.OutOfParlourNumberOfStalls);
                Assert.Equal(35, copy.DeviationPercentage);
                Assert.Equal(100, copy.SlowMilkersACRSetting);

                // Merging the copy into a default instance must carry its values across.
                MicroSettings merged = new MicroSettings();
                merged.Merge(copy);
                Assert.Equal(7, merged.OutOfParlourNumberOfStalls);
                Assert.Equal("Hill Farm", merged.Farmer);
            }
        }
    }
}
