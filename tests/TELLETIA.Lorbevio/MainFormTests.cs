/*
 * Opens MainForm straight on a herd and drives it through its menus, then checks the list view,
 * the status bar, the message boxes and the herd file. The constructor turns off
 * WindowsFormsSynchronizationContext.AutoInstall (Dispose turns it back on) and resets the
 * licence, groups and milk-pickup setting, which are shared between tests. Message boxes and
 * dialogs are answered by WinForms timers started before the click that opens them, so the timers
 * tick inside the modal loop. Pump runs Application.DoEvents while waiting for work that finishes
 * on other threads. Private members of MainForm and of Mono's WinForms (iAnimals, iStickReader,
 * openFileDialog1, ImportFile, msgbox_text, FileDialog's controls) are reached by reflection. The
 * serial, update, cloud and Micro M5 tests build on helpers from StickReaderTests,
 * PremiumServicesTests, MicroM5Tests and SerialBus.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TELLETIA.Localization;
using TELLETIA.Lorbevio;
using TELLETIA.Lorbevio.Communications.MicroMarque3s;
using TELLETIA.Lorbevio.StickReaders;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.PremiumServices;
using TELLETIA.Micro.Settings;
using TELLETIA.Micro.Setup;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The main window opened directly on a herd, behind the licence gate. Its message boxes are
    /// answered by a timer on the window's thread, as a user would. Mono's WinForms
    /// synchronization context posts to the first thread that made one, which in the test host
    /// need not be this test's thread; without it the web clients' events and the uploads'
    /// continuations come on worker threads, and the window invokes them onto its own.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        public MainFormTests()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            TestSetup.WriteRefusedLicenceFile();
            GroupCollection.Instance.Reset();
            // MicroSettings.Instance is shared, so each test sets the milk pickup to the same
            // value.
            MicroSettings.Instance.DailyMilkPickup = MicroSettings.DailyMilkPickupTimes.Midnight;
        }

        public void Dispose()
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
        }

        [Fact]
        public void HerdFromItsFileIsListedAndSaveWritesItBack()
        {
            string path = NewHerdPath();
            AnimalCollection herd = AnimalCollection.Load(path);
            // Group 2, "Dry", is added so the cow can be placed in it.
            GroupCollection.Instance.Add(new Group(2, "Dry"));
            FemaleAnimal cow = new FemaleAnimal("42", "0982000123456789") { Group = GroupCollection.Instance[1], Status = CalendarStatus.Pregnant };
            // Recorded at 1 am today, so the milking counts toward the current day.
            cow.MilkRecordings.Add(11.5f, "3", DateTime.Now.Date.AddHours(1));
            herd.Add(cow);
            herd.Add(new MaleAnimal("100"));
            // The groups are reset before the herd is reloaded, so the "Dry" shown in the list has
            // to come back from the herd file.
            GroupCollection.Instance.Reset();

            // The herd is reloaded from its file rather than taken from memory, so the list shows
            // what the Adds saved.
            MainForm form = Show(AnimalCollection.Load(path));
            try
            {
                ListView list = (ListView)form.Controls["listView_Animals"];
                // The expected numbers are formatted with ToString("0.0") under the current
                // culture, so the decimal separator matches whatever the list uses.
                Assert.Equal(new[] { "42", "0982000123456789", "Dry", "Pregnant", "0", 11.5f.ToString("0.0"), 0f.ToString("0.0") },
                    list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("100", list.Items[1].Text);

                ((Animal)list.Items[0].Tag).Name = "Daisy";
                // Save has to write the name change, since the window is closed before the file is
                // read again.
                Click(form, "saveToolStripMenuItem");
            }
            finally
            {
                form.Close();
            }
            Assert.Equal("Daisy", AnimalCollection.Load(path)[0].Name);
        }

        /// <summary>
        /// The reader is connected from the menu; its tag line goes through a serial link of its
        /// own (not a port the readers probe) into the reader's DataReceived handler, which Mono
        /// never raises.
        /// </summary>
        [Fact]
        public void TagReadByTheStickReaderSelectsItsAnimal()
        {
            const string programEnd = "/tmp/telletia-serial/main-window-reader", deviceEnd = "/tmp/telletia-serial/main-window-device";
            AnimalCollection herd = AnimalCollection.Load(NewHerdPath());
            herd.Add(new FemaleAnimal("7", "0982000000000007"));
            herd.Add(new FemaleAnimal("42", "0982000123456789"));
            MainForm form = Show(herd);
            // The link is started only after the window is shown; its two ends lie outside the
            // ports that the readers probe.
            Process link = StickReaderTests.StartLink(programEnd, deviceEnd);
            try
            {
                // The menu item makes the window create its reader and keep it in iStickReader,
                // which is read below.
                Click(form, "connectAllflexToolStripMenuItem");
                IStickReader reader = (IStickReader)typeof(MainForm).GetField("iStickReader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                using (SerialPort port = new SerialPort(programEnd, 9600) { ReadTimeout = 500 })
                using (SerialPort device = new SerialPort(deviceEnd, 9600))
                {
                    port.Open();
                    device.Open();
                    device.Write("L 982 000123456789\r\n");
                    // 20 is the length of the line just written; Pump keeps the window's messages
                    // running while it waits.
                    Assert.True(Pump(() => port.BytesToRead == 20));
                    // The test's own port is handed over as the sender, so the reader parses these
                    // bytes, and the window then selects the animal that has tag 0982000123456789.
                    StickReaderTests.DataReceived(reader, port);
                }

                ListView list = (ListView)form.Controls["listView_Animals"];
                Assert.Equal("42", list.SelectedItems.Cast<ListViewItem>().Single().Text);
            }
            finally
            {
                form.Close();
                StickReaderTests.StopLink(link);
            }
        }

        [Fact]
        public void UpdateFoundByTheMenusCheckIsOfferedDownloadedAndReadyToInstall()
        {
            // Against the installed version set here, 5.0.13 from this server counts as an update
            // and 5.0.12 in the next test does not.
            PremiumServicesTests.SetInstalledVersion();
            string payload = Path.Combine(TestSetup.NewFolder(), "setup.msi");
            File.WriteAllBytes(payload, new byte[300000]);
            using (PremiumServicesTests.StandIn server = new PremiumServicesTests.StandIn("--version 5.0.13 --payload \"" + payload + "\""))
            {
                PremiumServicesTests.PointAt(server.Root);
                MainForm form = Show(AnimalCollection.Load(NewHerdPath()));
                List<string> status = new List<string>();
                ToolStripItem label = StatusLabel(form);
                // Every status text is collected as it changes, because the download progress text
                // is only shown for a moment.
                label.TextChanged += (sender, e) => status.Add(label.Text);
                try
                {
                    // "Yes" answers the update offer and starts the download; "No" turns down
                    // installing it, which leaves no update in progress.
                    List<string> asked = Answer("Yes", "No");
                    Click(form, "checkForUpdatesToolStripMenuItem");

                    Assert.True(Pump(() => asked.Count == 2));
                    Assert.Equal(new[] { LocaleManager.GetUIString("MainForm_Updates_UpdateAvailable"), LocaleManager.GetUIString("ProgramUpdateReadyToInstallMessageForm_Description") }, asked);
                    // A progress text is the localized "downloading" string, a space, then a value
                    // ending in "%".
                    Assert.Contains(status, s => s.StartsWith(LocaleManager.GetUIString("MainForm_Updates_DownloadingUpdate") + " ") && s.EndsWith("%"));
                    Assert.False(ProgramUpdateChecker.SoftwareUpdateInProgress);
                }
                finally
                {
                    form.Close();
                }
            }
        }

        /// <summary>
        /// The start-up check stays quiet when there is no update, the user's own check is
        /// answered, and a check whose server cannot be reached is told in the status bar.
        /// </summary>
        [Fact]
        public void OnlyTheUsersCheckIsToldThatThereIsNoUpdateAndAFailedCheckIsShown()
        {
            PremiumServicesTests.SetInstalledVersion();
            AnimalCollection herd = AnimalCollection.Load(NewHerdPath());
            MainForm form = Show(herd);
            try
            {
                // Only one answer is prepared, so a box opened by the start-up check would take it
                // and make the Empty assertion fail.
                List<string> asked = Answer("OK");
                using (PremiumServicesTests.StandIn server = new PremiumServicesTests.StandIn("--version 5.0.12"))
                {
                    PremiumServicesTests.PointAt(server.Root);
                    ProgramUpdateChecker.BeginBackgroundUpdateCheck(herd);
                    Assert.True(Pump(() => !ProgramUpdateChecker.CheckInProgress));
                    // A further 500 ms of messages gives any late box from the background check a
                    // chance to appear before the assertion.
                    Pump(() => false, 500);
                    Assert.Empty(asked);

                    Click(form, "checkForUpdatesToolStripMenuItem");
                    Assert.True(Pump(() => asked.Count == 1));
                    Assert.Equal(LocaleManager.GetUIString("MainForm_Updates_NoUpdatesAvailable"), asked[0]);
                }

                // A free port has nothing listening on it, so the check cannot connect and the
                // error is shown in the status bar.
                PremiumServicesTests.PointAt("http://127.0.0.1:" + PremiumServicesTests.FreePort());
                Click(form, "checkForUpdatesToolStripMenuItem");
                Assert.True(Pump(() => StatusLabel(form).Text == LocaleManager.GetUIString("MainForm_Updates_ErrorDownloading")));
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// With the stored cloud settings enabled, the window logs in with the stored account (the
        /// stand-in takes uploads only with the log-in's token) and uploads a changed animal, and
        /// with an animal moved to another group, that group.
        /// </summary>
        [Fact]
        public void ChangedAnimalIsUploadedWithTheGroupItMovedTo()
        {
            string store = Path.Combine(TestSetup.NewFolder(), "store.json");
            using (PremiumServicesTests.StandIn server = new PremiumServicesTests.StandIn("--account farmer:secret --store \"" + store + "\""))
            {
                // The same account the server was started with.
                PremiumServicesTests.PointAt(server.Root, "farmer", "secret");
                AnimalCollection herd = AnimalCollection.Load(NewHerdPath());
                FemaleAnimal cow = new FemaleAnimal("10");
                herd.Add(cow);
                GroupCollection.Instance.Add(new Group(2, "Dry"));
                MainForm form = Show(herd);
                try
                {
                    // The change made while the window is open is what sets off the uploads.
                    cow.Group = GroupCollection.Instance[1];
                    // Each step is null-checked, because the store may be missing or only half
                    // written while it is polled.
                    Assert.True(Pump(() => Kept(store)?["groups"]?["farmer"]?["2"] != null));
                }
                finally
                {
                    form.Close();
                }
            }
            // Read once the server has been disposed, so the store holds everything it kept.
            JObject kept = Kept(store);
            // Values().Single() requires exactly one stored animal, whatever key it is kept under.
            Assert.Equal("10", (string)kept["animals"]["farmer"].Values().Single()["Brand"]);
            Assert.Equal(2, (int)kept["animals"]["farmer"].Values().Single()["Group"]);
            Assert.Equal("Dry", (string)kept["groups"]["farmer"]["2"]["Name"]);
        }

        /// <summary>
        /// With no licence the program opens the first-run wizard; Cancel, answered Yes, ends the
        /// program before its herd or main window are opened.
        /// </summary>
        [Fact]
        public void WithoutALicenceCancellingTheWizardEndsTheProgram()
        {
            // With no licence file, the program starts with the first-run wizard.
            File.Delete(Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile));
            bool cancelled = false, mainFormOpened = false;
            // The timer is created on this thread, so it ticks inside the message loops that the
            // entry point runs here.
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 50 };
            user.Tick += delegate
            {
                Form wizard = Application.OpenForms.OfType<FirstRunWizard>().FirstOrDefault();
                // The flag makes sure Cancel is clicked only once, even while the wizard stays
                // open for the confirmation box.
                if (wizard != null && !cancelled)
                {
                    cancelled = true;
                    ((Button)wizard.Controls["button_Cancel"]).PerformClick();
                }
                // A main window that opens is noted and closed, so the program still ends and the
                // test fails instead of hanging.
                foreach (MainForm form in Application.OpenForms.OfType<MainForm>().ToList())
                {
                    mainFormOpened = true;
                    form.Close();
                }
            };
            user.Start();
            // "Yes" confirms the cancelling of the wizard.
            List<string> asked = Answer("Yes");
            try
            {
                // The program's entry point runs on this thread with the herd path as its only
                // argument, and returns when the program ends.
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { NewHerdPath() } });
            }
            finally
            {
                user.Dispose();
            }

            Assert.True(cancelled);
            Assert.Single(asked);
            Assert.False(mainFormOpened);
        }

        /// <summary>
        /// File > Open, answered with a file that is no herd, says so and keeps the open herd.
        /// </summary>
        [Fact]
        public void OpenOnAFileThatIsNoHerdSaysSoAndKeepsTheOpenHerd()
        {
            AnimalCollection herd = AnimalCollection.Load(NewHerdPath());
            herd.Add(new FemaleAnimal("42"));
            string notAHerd = Path.Combine(TestSetup.NewFolder(), "Notes.dat");
            File.WriteAllText(notAHerd, "not a herd");
            MainForm form = Show(herd);
            try
            {
                // The window's own dialog is fetched, so the timer can fill in the very dialog
                // that the menu opens.
                OpenFileDialog dialog = (OpenFileDialog)typeof(MainForm).GetField("openFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 50 };
                user.Tick += delegate
                {
                    // Mono shows the file dialog as a form named DialogForm; the timer is disposed
                    // first so it fills in the name and presses Open only once.
                    if (Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "DialogForm"))
                    {
                        user.Dispose();
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = notAHerd;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                    }
                };
                user.Start();
                List<string> asked = Answer("OK");
                Click(form, "openToolStripMenuItem");

                Assert.True(Pump(() => asked.Count == 1));
                // The text starts with the localized load error and a line break, which further
                // detail follows.
                Assert.StartsWith(LocaleManager.GetUIString("Program_Error_FileLoadError") + "\r\n", asked[0]);
                // The window still holds the same herd object, not a newly loaded one.
                Assert.Same(herd, GetHerd(form));
                Assert.Equal("42", ((ListView)form.Controls["listView_Animals"]).Items.Cast<ListViewItem>().Single().Text);
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// Archive takes the selected animal out of the herd into the herd's archive list, and
        /// Restore, offered by brand, puts it back; the herd file keeps each change.
        /// </summary>
        [Fact]
        public void ArchivedAnimalLeavesTheHerdAndIsRestoredByBrand()
        {
            string path = NewHerdPath();
            AnimalCollection herd = AnimalCollection.Load(path);
            FemaleAnimal cow = new FemaleAnimal("42");
            herd.Add(cow);
            herd.Add(new FemaleAnimal("43"));
            MainForm form = Show(herd);
            try
            {
                ((ListView)form.Controls["listView_Animals"]).Items[0].Selected = true;
                // Archive acts on the selected first item, "42", and Save then writes the change
                // to the file.
                Click(form, "archiveAnimalToolStripMenuItem");
                Click(form, "saveToolStripMenuItem");
            }
            finally
            {
                form.Close();
            }
            AnimalCollection archived = AnimalCollection.Load(path);
            // The archive entry is found by brand together with the cow's ShortUniqueID.
            Assert.True(archived.AnimalIsArchivedAnimal("42", cow.ShortUniqueID));
            Assert.Equal(-1, archived.IndexOf("42"));

            // The window is opened again on the herd as loaded from disk.
            form = Show(archived);
            try
            {
                ListView list = (ListView)form.Controls["listView_Animals"];
                Assert.Equal(new[] { "43" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                ToolStripMenuItem restore = (ToolStripMenuItem)((ToolStripMenuItem)form.MainMenuStrip.Items["fileToolStripMenuItem"]).DropDownItems["restoreAnimalToolStripMenuItem"];
                // The Restore submenu lists each archived animal by its brand.
                restore.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "42").PerformClick();
                // The restored animal goes to the end of the list.
                Assert.Equal(new[] { "43", "42" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // With nothing left in the archive, Restore is turned off.
                Assert.False(restore.Enabled);
                Click(form, "saveToolStripMenuItem");
            }
            finally
            {
                form.Close();
            }
            AnimalCollection restored = AnimalCollection.Load(path);
            Assert.Empty(restored.ArchivedAnimals);
            // The restored animal keeps its UniqueIdentifier, so it is the same animal and not a
            // new one.
            Assert.Equal(cow.UniqueIdentifier, restored[restored.IndexOf("42")].UniqueIdentifier);
        }

        [Fact]
        public void ImportAndExportMenusListTheImportersAndAnImportIsShown()
        {
            MainForm form = Show(AnimalCollection.Load(NewHerdPath()));
            try
            {
                ToolStripMenuItem file = (ToolStripMenuItem)form.MainMenuStrip.Items["fileToolStripMenuItem"];
                string[] imports = ((ToolStripMenuItem)file.DropDownItems["importToolStripMenuItem"]).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                string[] exports = ((ToolStripMenuItem)file.DropDownItems["exportToolStripMenuItem"]).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                // Distinct() means that two entries with the same text would lower the count and
                // fail the check.
                Assert.Equal(20, imports.Distinct().Count());
                Assert.Equal(8, exports.Distinct().Count());
                Assert.DoesNotContain(imports.Concat(exports), t => t.Contains("ERROR"));

                // The third import entry is the warning-flag importer.
                ToolStripItem warningFlags = ((ToolStripMenuItem)file.DropDownItems["importToolStripMenuItem"]).DropDownItems[2];
                Assert.Equal(LocaleManager.GetUIString("WarningFlagDataImporter_Name"), warningFlags.Text);
                // The ImportFile overload is chosen by its parameter types (DataImporter, string),
                // which skips the file dialog.
                typeof(MainForm).GetMethod("ImportFile", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(TELLETIA.Lorbevio.DataImporters.DataImporter), typeof(string) }, null)
                    .Invoke(form, new object[] { new TELLETIA.Lorbevio.DataImporters.WarningFlagDataImporter(GetHerd(form)), DataImporterJobTests.DataFile("WarningFlags.txt") });

                ListView list = (ListView)form.Controls["listView_Animals"];
                // The list shows the three animals that WarningFlags.txt brings in.
                Assert.Equal(new[] { "42", "43", "44" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// The Controllers menu opens the controller's dialog on the herd; Start runs the job and
        /// the list shows the herd the control sent.
        /// </summary>
        [Fact]
        public void HerdGotFromTheMicroMarque3sIsListed()
        {
            MainForm form = Show(AnimalCollection.Load(NewHerdPath()));
            try
            {
                // The bus runs micro-marque-3s.py with the port setting it uses, seeded with two
                // cows, "0042" and "0050".
                using (new SerialBus("micro-marque-3s.py", "LastGoodMicroMarque3sCommPort", new JObject { ["cows"] = new JObject { ["0042"] = new JObject(), ["0050"] = new JObject() } }))
                {
                    SerialBus.SetSetting("IgnoreTimeErrorOnMicroMarque3s", true);
                    ToolStripItem get = Controllers(form, "microMarque3sToolStripMenuItem").DropDownItems["getFromMicroMarque3sToolStripMenuItem"];
                    Assert.Equal(LocaleManager.GetUIString("MainForm_DownloadButton_GetFromMicroMarque3s"), get.Text);
                    // RunDialog clicks the menu item and finds the ConnectionControl window that
                    // appears.
                    SerialBus.RunDialog(get.PerformClick, () => Application.OpenForms.OfType<TELLETIA.Lorbevio.Communications.ConnectionControl>().FirstOrDefault(), out _);
                }
                ListView list = (ListView)form.Controls["listView_Animals"];
                // The brands are listed without leading zeros; they are sorted first because the
                // list's order is not fixed.
                Assert.Equal(new[] { "42", "50" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(b => b));
            }
            finally
            {
                form.Close();
                // The time-error setting is cleared again so it does not reach other tests.
                SerialBus.SetSetting("IgnoreTimeErrorOnMicroMarque3s", false);
            }
        }

        /// <summary>
        /// With the live link on, a flags message of the Micro M5 is applied to the cow, and an
        /// animal the control changed is downloaded from the control that sent the message.
        /// </summary>
        [Fact]
        public void MicroM5LiveLinkAppliesFlagsAndGetsTheChangedAnimal()
        {
            AnimalCollection herd = AnimalCollection.Load(NewHerdPath());
            FemaleAnimal cow = new FemaleAnimal("42");
            herd.Add(cow);
            MainForm form = Show(herd);
            ToolStripMenuItem liveLink = (ToolStripMenuItem)Controllers(form, "microM5ToolStripMenuItem").DropDownItems["microM5LiveLinkToolStripMenuItem"];
            try
            {
                using (MicroM5Tests.StandIn m5 = new MicroM5Tests.StandIn(MicroM5Tests.Seed))
                {
                    liveLink.PerformClick();
                    // After the flags message for 42, the cow's MastitisBackLeft is expected to
                    // become true.
                    m5.Type("flags 42 0x40");
                    Assert.True(Pump(() => cow.MastitisBackLeft.IsTrue(), 5000));
                    m5.Type("changed 42");
                    // After "changed 42" the window downloads the animal; the tag and milk value
                    // come from MicroM5Tests.Seed.
                    Assert.True(Pump(() => cow.TagCode == "0964000012345678", 10000));
                    Assert.Equal(12.5f, cow.MilkRecordings.LactationCurve.Cast<LactationCurveDataItem>().First().Value);
                }
            }
            finally
            {
                // The live link is switched off if it is still on, so it does not outlast the
                // window.
                if (liveLink.Checked)
                    liveLink.PerformClick();
                form.Close();
            }
        }

        /// <summary>
        /// With two Micro M5 controls on the network, Get Selected Animal asks which one to use and
        /// gets the animal from the one chosen. Discovery runs only in network namespaces, so the
        /// window runs in the program's, in Mono's C# shell.
        /// </summary>
        [Fact]
        public void SeveralMicroM5sAskWhichToUseAndTheChosenOneIsUsed()
        {
            string script = Path.Combine(TestSetup.NewFolder(), "choose.csx");
            // The script builds its own herd and window, answers the choice form by picking
            // M5-0002, and prints the offered controls and then herd[0]'s tag.
            File.WriteAllText(script, @"using System.Linq; using System.Windows.Forms; using TELLETIA.Lorbevio; using TELLETIA.Micro.Data;
                var herd = AnimalCollection.Load(null);
                herd.Add(new FemaleAnimal(""42""));
                var form = new MainForm(herd);
                form.Show();
                ((ListView)form.Controls[""listView_Animals""]).Items[0].Selected = true;
                var user = new Timer { Interval = 50 };
                user.Tick += (s, e) => {
                    var choice = Application.OpenForms.OfType<MultipleMicroChoiceForm>().FirstOrDefault();
                    if (choice == null) return;
                    user.Stop();
                    var controls = (ListBox)choice.Controls[""listBox_ComputerList""];
                    System.Console.WriteLine(string.Join(""; "", controls.Items.Cast<string>().OrderBy(c => c)));
                    controls.SelectedIndex = controls.Items.Cast<string>().ToList().FindIndex(c => c.StartsWith(""M5-0002""));
                    ((Button)choice.Controls[""button_OK""]).PerformClick();
                };
                user.Start();
                ((ToolStripMenuItem)((ToolStripMenuItem)form.MainMenuStrip.Items[""controllersToolStripMenuItem""]).DropDownItems[""microM5ToolStripMenuItem""]).DropDownItems[""refreshFromMicroM5ToolStripMenuItem""].PerformClick();
                System.Console.WriteLine(herd[0].TagCode);
                ");
            using (MicroM5Tests.Namespaces net = MicroM5Tests.Namespaces.Make(2))
            {
                // Make returns null where namespaces cannot be created; the test then returns
                // without checking anything.
                if (net == null)
                    return; // No namespaces here (not root).
                // Two controls, each in its own namespace with its own serial number and a
                // different tag for animal 42.
                using (new MicroM5Tests.StandIn(@"{""animals"": [{""brand"": ""42"", ""eid"": ""0964000000000001""}]}", "ip", "netns exec " + net.Controls[0] + " python3 ", "--bind 0.0.0.0 --serial M5-0001"))
                using (new MicroM5Tests.StandIn(@"{""animals"": [{""brand"": ""42"", ""eid"": ""0964000000000002""}]}", "ip", "netns exec " + net.Controls[1] + " python3 ", "--bind 0.0.0.0 --serial M5-0002"))
                {
                    string[] lines = net.Run(script);
                    // Only the last two output lines are compared: the sorted list of offered
                    // controls and the tag taken from M5-0002.
                    Assert.Equal(new[] { "M5-0001 (10.231.8.2); M5-0002 (10.231.9.2)", "0964000000000002" }, lines.Skip(lines.Length - 2));
                }
            }
        }

        /// <summary>
        /// Get Selected Animal with no Micro M5 to be found says so in the status bar.
        /// </summary>
        [Fact]
        public void GetSelectedAnimalWithNoMicroM5SaysItWasNotFound()
        {
            AnimalCollection herd = AnimalCollection.Load(NewHerdPath());
            herd.Add(new FemaleAnimal("42"));
            MainForm form = Show(herd);
            try
            {
                ((ListView)form.Controls["listView_Animals"]).Items[0].Selected = true;
                Controllers(form, "microM5ToolStripMenuItem").DropDownItems["refreshFromMicroM5ToolStripMenuItem"].PerformClick();
                // Read straight after the click with no Pump, so the failed search has already
                // finished when PerformClick returns.
                Assert.Equal(LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl"), StatusLabel(form).Text);
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// The Micro Marque 3s's Send Settings sends the settings file that Get Settings writes, so
        /// it is offered only while that file is there.
        /// </summary>
        [Fact]
        public void MicroMarque3sSendSettingsIsOfferedOnlyWithTheSettingsFile()
        {
            // The settings file is deleted first, so the menu starts with nothing to send.
            File.Delete(MicroMarque3sSettingsDownloader.DefaultLogFilePath);
            MainForm form = Show(AnimalCollection.Load(NewHerdPath()));
            try
            {
                ToolStripMenuItem microMarque3s = Controllers(form, "microMarque3sToolStripMenuItem");
                // The enabled state is checked with the drop-down open, and the drop-down is
                // closed before the file changes.
                microMarque3s.ShowDropDown();
                Assert.False(microMarque3s.DropDownItems["sendMicroMarque3sSettingsToolStripMenuItem"].Enabled);
                microMarque3s.HideDropDown();

                // An empty settings list is enough; only the file's presence matters.
                MicroMarque3sSettingsSerializer.Serialize(MicroMarque3sSettingsDownloader.DefaultLogFilePath, new List<MicroMarque3sSetting>());
                microMarque3s.ShowDropDown();
                Assert.True(microMarque3s.DropDownItems["sendMicroMarque3sSettingsToolStripMenuItem"].Enabled);
                microMarque3s.HideDropDown();
            }
            finally
            {
                form.Close();
            }
        }

        private static ToolStripMenuItem Controllers(MainForm form, string controller)
        {
            // The controller's submenu under Controllers, looked up by name.
            return (ToolStripMenuItem)((ToolStripMenuItem)form.MainMenuStrip.Items["controllersToolStripMenuItem"]).DropDownItems[controller];
        }

        private static AnimalCollection GetHerd(MainForm form)
        {
            // The herd the window is holding right now, read from its private field.
            return (AnimalCollection)typeof(MainForm).GetField("iAnimals", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static string NewHerdPath()
        {
            // A new folder each time, so every herd file starts out missing.
            return Path.Combine(TestSetup.NewFolder(), "AnimalCollection.dat");
        }

        private static MainForm Show(AnimalCollection herd)
        {
            MainForm form = new MainForm(herd);
            form.Show();
            return form;
        }

        private static ToolStripItem StatusLabel(Form form)
        {
            return form.Controls.OfType<StatusStrip>().Single().Items["toolStripStatusLabel_Status"];
        }

        private static void Click(Form form, string menuItem)
        {
            // Only the first-level drop-down items of the top menus are searched; Single throws if
            // no item or more than one has the name.
            form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Name == menuItem).PerformClick();
        }

        /// <summary>
        /// Runs the window's messages until the condition holds.
        /// </summary>
        private static bool Pump(Func<bool> condition, int milliseconds = 30000)
        {
            return StickReaderTests.WaitFor(() =>
            {
                // Running the message queue lets timers, Invoke calls and posted continuations run
                // while the condition is polled.
                Application.DoEvents();
                return condition();
            }, milliseconds);
        }

        /// <summary>
        /// Answers each message box that opens with the next button of answers, and gives the
        /// texts the boxes asked.
        /// </summary>
        private static List<string> Answer(params string[] answers)
        {
            List<string> asked = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Mono's message box form is found by its type name, and its text is read from
                // msgbox_text.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    asked.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    // The nth box gets the nth answer; First throws if the box has no button with
                    // that text.
                    box.Controls.OfType<Button>().First(b => b.Text == answers[asked.Count - 1]).PerformClick();
                    // After the last answer the timer is disposed, so any further box is left
                    // open.
                    if (asked.Count == answers.Length)
                        timer.Dispose();
                }
            };
            timer.Start();
            return asked;
        }

        /// <summary>
        /// What the cloud stand-in keeps, or null while its file is missing or being written.
        /// </summary>
        private static JObject Kept(string store)
        {
            try
            {
                // Any failure, whether the file is missing or half-written JSON, gives null so the
                // caller keeps polling.
                return JObject.Parse(File.ReadAllText(store));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
