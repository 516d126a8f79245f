/*
 * Runs the Micro M5 communication jobs against the Python controller script micro-m5.py. StandIn
 * starts the script with a JSON herd, and the script keeps its state in a store file that the
 * tests read back. Dialog jobs go through RunDialog: a WinForms timer clicks Start and then Close
 * as a user would, and the header's final text is returned. Provider calls made directly are
 * guarded by OnLoopback so that they never broadcast. Only the discovery test builds Linux network
 * namespaces, through Namespaces and the ip tool.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TELLETIA.Localization;
using TELLETIA.Lorbevio.Communications;
using TELLETIA.Lorbevio.Communications.MicroM5;
using TELLETIA.Lorbevio.Communications.MicroM5.UDP;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Data.Attentions;
using TELLETIA.Micro.Data.Attentions.MicroM5;
using TELLETIA.Micro.Settings;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The Micro M5 jobs against the controller stand-in, stubs/micro-m5.py. The dialogs find the
    /// controller by a discovery broadcast, which only runs inside the network namespaces of the
    /// discovery test; elsewhere the dialog's provider is first connected to the stand-in on
    /// loopback with Connect(MicroHostInformation), and the job then runs through the dialog as
    /// the main window starts it.
    /// </summary>
    public class MicroM5Tests
    {
        /// <summary>
        /// The seed herd: cow 42 with tag, uid, flags, feed, lactation, one milking and two
        /// out-of-parlour feeds; cow 43 with only a tag; and male 7. It also holds two
        /// out-of-parlour attentions, one for stall 2 and one for cow 42.
        /// </summary>
        internal const string Seed = @"{""animals"": [
            {""brand"": ""42"", ""eid"": ""0964000012345678"", ""uid"": ""000102030405060708090a0b0c0d"", ""flags"": 20, ""feed"": 8.5, ""lactation"": 2,
             ""milkings"": [[1700100000, 12.5, 3, ""L"", 5.5, 400, 2.0]], ""oop_feeds"": [[4.0, 30.0, 1.0], [2.0, 10.0, 0.5]]},
            {""brand"": ""43"", ""eid"": ""0964000012345679""},
            {""brand"": ""7"", ""male"": true}],
          ""oop_attentions"": [{""time"": 1700000000, ""type"": 11, ""stall"": 2},
            {""time"": 1700000000, ""type"": 12, ""brand"": ""42"", ""feed"": 1.5, ""extra"": 65}]}";

        public MicroM5Tests()
        {
            // xunit builds a new instance for each test, so this runs before every test.
            TestSetup.WriteRefusedLicenceFile();
            // GroupCollection.Instance is one static object for the whole test process, so it is
            // reset before each test.
            GroupCollection.Instance.Reset();
        }

        [Fact]
        public void DiscoveryFindsTheControlInItsNetworkAndAnAbsentOneIsReported()
        {
            // The search runs in a separate csharp process because ip netns exec places a whole
            // process in a namespace.
            string script = Path.Combine(TestSetup.NewFolder(), "discover.csx");
            // The script prints "found:" with address=hostname pairs. It then prints
            // DownloadEventLog's result, the error information and the host version, separated by
            // "|".
            File.WriteAllText(script, "using System.Linq; using TELLETIA.Lorbevio.Communications.MicroM5;\n"
                + "System.Console.WriteLine(\"found:\" + string.Join(\";\", MicroM5Provider.FindControls().Select(h => h.Address + \"=\" + h.HostName)));\n"
                + "var p = new MicroM5Provider(null, MicroM5ProviderControls.AllControls, false, false, true);\n"
                + "System.Console.WriteLine(p.DownloadEventLog() + \"|\" + p.ErrorInformation + \"|\" + p.Host?.HostVersion);\n");
            using (Namespaces net = Namespaces.Make())
            {
                if (net == null)
                    return; // No namespaces here (not root): the other tests connect on loopback.
                // With program "ip" and this prefix, the command becomes "ip netns exec <control>
                // python3 script ...". The script binds to every address in the control's
                // namespace and reports M5-0042 as its host name.
                using (StandIn m5 = new StandIn(Seed, "ip", "netns exec " + net.Control + " python3 ", "--bind 0.0.0.0 --serial M5-0042"))
                {
                    string[] found = net.Run(script);
                    Assert.Equal("found:10.231.8.2=M5-0042", found[0]);
                    // The output reads True, an empty error and version 3.64.
                    Assert.Equal("True||3.64", found[1]);
                }
                // Disposing killed the script, so the same search finds nothing. The provider then
                // reports that it could not find a control, with no host.
                string[] absent = net.Run(script);
                Assert.Equal("found:", absent[0]);
                Assert.Equal("False|" + LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl") + "|", absent[1]);
            }
        }

        [Fact]
        public void RefusedConnectionGivesTheProvidersError()
        {
            // No script is running, so nothing answers on loopback.
            MicroM5Provider provider = OnLoopback(new MicroM5Provider(null, MicroM5ProviderControls.AllControls, false, false, true));
            Assert.False(provider.Connect(new MicroHostInformation(IPAddress.Loopback, "M5")));
            Assert.Equal("TELLETIA Micro M5: Connection to 127.0.0.1 failed, no responce", provider.ErrorInformation);
            // A failed connect leaves the provider disconnected.
            Assert.False(provider.IsConnected);
        }

        [Fact]
        public void DownloadFillsTheHerd()
        {
            string file = Path.Combine(TestSetup.NewFolder(), "AnimalCollection.dat");
            // The herd is loaded with a file path, and the reload at the end shows that the
            // download saved to it.
            AnimalCollection herd = AnimalCollection.Load(file);
            // Cow 43 has an in-parlour feed of 3 here but none in the seed, so the download sets
            // it to 0.
            herd.Add(new FemaleAnimal("43", "0964000012345679") { InParlourFeed = 3f });
            using (new StandIn(Seed))
            {
                // A completed job leaves the download-complete text in the header.
                Assert.Equal(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadComplete"),
                    RunDialog(new MicroM5ConnectionForm(CommunicationDirections.Get, MicroM5ProviderControls.InParlour, herd, true, false)));
            }

            FemaleAnimal cow = (FemaleAnimal)herd[herd.IndexOf("42")];
            Assert.Equal("0964000012345678", cow.TagCode);
            Assert.Equal(8.5f, cow.InParlourFeed);
            Assert.Equal(2, cow.LactationNumber);
            // The seed's flags set HoldMilk and front-left mastitis and leave back-left clear.
            Assert.True(cow.HoldMilk.IsTrue() && cow.MastitisFrontLeft.IsTrue() && !cow.MastitisBackLeft.IsTrue());
            Assert.Equal(12.5f, cow.MilkRecordings.LactationCurve.Cast<LactationCurveDataItem>().Single().Value);
            Assert.Equal(30f, cow.OutOfParlourFeed.TotalFeedA);
            Assert.Equal(0f, herd[herd.IndexOf("43")].InParlourFeed);
            // Brand 7, male in the seed, arrives as a MaleAnimal.
            Assert.IsType<MaleAnimal>(herd[herd.IndexOf("7")]);
            // Reloading the file finds all three animals.
            Assert.Equal(3, AnimalCollection.Load(file).Count);
        }

        [Fact]
        public void UploadSendsTheHerdAndDeletesAnimals()
        {
            // Load(null) gives a herd that is not read from a file.
            AnimalCollection herd = AnimalCollection.Load(null);
            FemaleAnimal cow = new FemaleAnimal("42", "0964000012345670") { InParlourFeed = 9f };
            // The custom attention goes out with the upload and appears in the store with code
            // LAME.
            cow.AnimalHistoryEventCollection.Add(new CustomAttentionHistoryEvent { AttentionCode = "LAME" });
            herd.Add(cow);
            // Cow 43 is marked deleted in the herd.
            herd.Add(new FemaleAnimal("43") { DataStatus = AnimalDataStatus.Deleted });
            herd.Add(new FemaleAnimal("44"));
            using (StandIn m5 = new StandIn(Seed))
            {
                RunDialog(new MicroM5ConnectionForm(CommunicationDirections.Send, MicroM5ProviderControls.AllControls, herd, true, true));

                JObject sent = m5.Animal("42");
                Assert.Equal("0964000012345670", (string)sent["eid"]);
                Assert.Equal(9.0, (double)sent["feed"]);
                // The uid sent is the cow's ShortUniqueID as text.
                Assert.Equal(cow.ShortUniqueID.ToString(), (string)sent["uid"]);
                Assert.Equal("LAME", (string)sent["attentions"].Single()["code"]);
                // Cow 43 is removed from the controller, and cow 44 is added to it. Brand 7, which
                // this herd never held, stays on the controller.
                Assert.Null(m5.Animal("43"));
                Assert.NotNull(m5.Animal("44"));
                Assert.NotNull(m5.Animal("7"));
            }
            // The upload also removes the deleted animal 43 from the herd.
            Assert.Equal(new[] { "42", "44" }, herd.Select(a => a.BrandNumber));
        }

        [Fact]
        public void WarningFlagsGoOnlyForAnimalsWhoseFlagsChanged()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            // Only cow 42 is marked as having changed flags.
            FemaleAnimal cow = new FemaleAnimal("42", "0964000012345678") { WarningFlagsChanged = true };
            cow.MastitisBackRight.FromBoolean(true);
            herd.Add(cow);
            herd.Add(new FemaleAnimal("43", "0964000012345679") { InParlourFeed = 6f });
            using (StandIn m5 = new StandIn(Seed))
            {
                RunDialog(new MicroM5ConnectionForm(CommunicationDirections.SendWarningFlags, MicroM5ProviderControls.AllControls, herd, true, false));

                // Cow 42's flags become 0x80, which stands for the one flag set in the herd,
                // back-right mastitis.
                Assert.Equal(0x80, (long)m5.Animal("42")["flags"]);
                // Cow 43's feed stays at 0.0 despite the 6 in the herd: this job sends neither
                // feed nor unchanged flags.
                Assert.Equal(0.0, (double)m5.Animal("43")["feed"]);
            }
        }

        [Fact]
        public void OneAnimalIsDownloadedAndAnUnknownOneLeavesTheHerd()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            // The provider is built with the herd so that downloads write into it.
            MicroM5Provider provider = OnLoopback(new MicroM5Provider(herd, MicroM5ProviderControls.AllControls, false, false, true));
            using (new StandIn(Seed))
            {
                Assert.True(provider.Connect(new MicroHostInformation(IPAddress.Loopback, "M5")));
                // One call downloads an animal the herd already holds, and the other downloads by
                // brand.
                Assert.True(provider.DownloadAnimal(herd[0]));
                // Brand 99 is not on the controller. The call still returns true, and the herd
                // stays at one animal.
                Assert.True(provider.DownloadAnimal("99"));
                provider.Disconnect();
            }
            Assert.Equal(8.5f, herd[0].InParlourFeed);
            Assert.Equal("0964000012345678", herd[0].TagCode);
            Assert.Equal(1, herd.Count);
        }

        [Fact]
        public void EventLogIsDownloaded()
        {
            // The settings form makes its provider public as Provider, so no reflection is needed.
            MicroM5SettingsConnectionForm form = new MicroM5SettingsConnectionForm(MicroM5SettingsConnectionFormFunctions.GetEventLog, true);
            using (new StandIn(Seed))
            {
                Assert.Equal(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadComplete"), RunDialog(form, form.Provider));
            }
            Assert.Equal("Control started, 3 animals", form.EventLogEntries.Last().Entry);
            Assert.Equal(1u, form.EventLogEntries[0].EventNumber);
            // The downloaded log is also written to MicroM5Log.BLG in the checked-in data folder.
            Assert.True(File.Exists(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.CheckedInData), "MicroM5Log.BLG")));
        }

        [Fact]
        public void ControllerSettingsAreDownloadedAndUploaded()
        {
            using (StandIn m5 = new StandIn(Seed))
            {
                // DownloadSettings runs a GetSettings dialog and returns the provider with the
                // settings blocks read from the controller.
                MicroM5Provider got = DownloadSettings();
                Assert.Equal(PARLOUR_TYPE.PARLOUR_TYPE_ABREAST, got.MicroM5ControlParlourSettings.ParlourType);
                Assert.Equal(8, got.MicroM5ControlParlourFeedingCalibration.Count);
                // The seed parlour is abreast, so there are no rotary stalls.
                Assert.Empty(got.MicroM5ControlRotaryStallInfo);
                got.MicroM5ControlSettings.EnableDHCPServer = true;
                got.MicroM5ControlParlourSettings.MilkingsPerDay = 3;
                got.MicroM5ControlParlourSettings.MicroAttentionFlags = 0x1234;
                got.MicroM5ControlFeedingSettings.StoredFeeding = true;
                got.MicroM5ControlOutOfParlourSettings.maximumPeriodFeed = 250;
                got.MicroM5ControlParlourFeedingCalibration[7].Calibration = 640;

                MicroM5SettingsConnectionForm set = new MicroM5SettingsConnectionForm(MicroM5SettingsConnectionFormFunctions.SetSettings, true);
                // Copies each MicroM5Control* property from the downloaded provider to the
                // SetSettings form's provider, so the upload sends the edited blocks.
                foreach (PropertyInfo settings in typeof(MicroM5Provider).GetProperties().Where(p => p.Name.StartsWith("MicroM5Control")))
                    settings.SetValue(set.Provider, settings.GetValue(got));
                RunDialog(set, set.Provider);
                // The script logs a line for each settings block that changes.
                Assert.Contains("Settings 0x38 changed", m5.Log());

                // A fresh download reads the values back from the controller, not from the edited
                // objects.
                MicroM5Provider back = DownloadSettings();
                Assert.True(back.MicroM5ControlSettings.EnableDHCPServer);
                Assert.Equal(3, back.MicroM5ControlParlourSettings.MilkingsPerDay);
                Assert.Equal(0x1234ul, back.MicroM5ControlParlourSettings.MicroAttentionFlags);
                Assert.True(back.MicroM5ControlFeedingSettings.StoredFeeding);
                Assert.Equal(250, back.MicroM5ControlOutOfParlourSettings.maximumPeriodFeed);
                Assert.Equal(640, back.MicroM5ControlParlourFeedingCalibration[7].Calibration);
            }
        }

        [Fact]
        public void SettingsBlocksReadBackAsWrittenInEachVersion()
        {
            // Each version's parlour settings block is written by ToArray and parsed back.
            foreach (ushort version in new ushort[] { 258, 259, 260, 261, 262, 263, 264, 265, 266, 267, 268, 275 })
            {
                byte[] block = new MicroM5ParlourSettings
                {
                    Version = version, EnableEntryExitGateControl = true, MilkingsPerDay = 3, MPCDoNotMilkFlags = 0x1122334455667788,
                    MPCRotaryRetentionMode = ROTARY_PARLOUR_RETENTION_MODE.ROTARY_PARLOUR_RETENTION_MODE__RETAIN_WHEN_MANUAL_MILKING, MicroEnableAttentions = true
                }.ToArray();
                MicroM5ParlourSettings read = new MicroM5ParlourSettings(block, 0, block.Length);
                Assert.True(read.EnableEntryExitGateControl && read.MilkingsPerDay == 3);
                // A version below 275 drops the attention, do-not-milk and retention fields, so
                // the whole expression is false. From 275 on, all three are kept.
                Assert.Equal(version >= 275, read.MicroEnableAttentions && read.MPCDoNotMilkFlags == 0x1122334455667788
                    && read.MPCRotaryRetentionMode == ROTARY_PARLOUR_RETENTION_MODE.ROTARY_PARLOUR_RETENTION_MODE__RETAIN_WHEN_MANUAL_MILKING);
            }
            foreach (ushort version in new ushort[] { 0x0100, 0x0101, 0x0102 })
            {
                byte[] block = new MicroM5ParlourFeedingSettings { Version = version, StoredFeeding = true, TrickleFeedDelay = 45 }.ToArray();
                MicroM5ParlourFeedingSettings read = new MicroM5ParlourFeedingSettings(block, 0, block.Length);
                Assert.True(read.StoredFeeding);
                // TrickleFeedDelay is kept from version 0x0101 on; 0x0100 reads it back as 0.
                Assert.Equal(version >= 0x0101 ? 45 : 0, read.TrickleFeedDelay);
            }
            foreach (ushort version in new ushort[] { 0x0100, 0x0102 })
            {
                byte[] block = new MicroM5OutOfParlourSettings { Version = version, uneatenFeedWarningLevel = 7, maximumPeriodFeed = 250 }.ToArray();
                MicroM5OutOfParlourSettings read = new MicroM5OutOfParlourSettings(block, 0, block.Length);
                Assert.Equal(7, read.uneatenFeedWarningLevel);
                // maximumPeriodFeed is kept from version 0x0102 on; 0x0100 reads it back as 0.
                Assert.Equal(version >= 0x0102 ? 250 : 0, read.maximumPeriodFeed);
            }
        }

        [Fact]
        public void OutOfParlourAttentionListGoesIntoTheHerdsAttentions()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            // Bytes 0 to 13 give the same uid as the seed's cow 42.
            FemaleAnimal cow = new FemaleAnimal("42") { ShortUniqueID = ShortUniqueID.FromArray(Enumerable.Range(0, 14).Select(i => (byte)i).ToArray()) };
            herd.Add(cow);
            using (new StandIn(Seed))
            {
                RunDialog(new MicroM5ConnectionForm(CommunicationDirections.GetOutOfParlourAttentionList, MicroM5ProviderControls.OutOfParlour, herd, false, false));
            }
            Assert.Equal(2, herd.AttentionCollection.Count);
            Assert.Equal(2, Enumerable.Range(0, 2).Select(i => herd.AttentionCollection[i]).OfType<StallNoVisitsAttention>().Single().StallNumber);
            AnimalUneatenFeedAttention uneaten = Enumerable.Range(0, 2).Select(i => herd.AttentionCollection[i]).OfType<AnimalUneatenFeedAttention>().Single();
            Assert.Same(cow, uneaten.Animal);
            Assert.Equal(1.5f, uneaten.Value);
            // The attention's extra value of 65 is the character 'A'.
            Assert.Equal('A', uneaten.FeederGroup);
            // Both attentions are filed in the herd's AttentionCollection, and the uneaten-feed
            // one points to this same cow object.
            Assert.Equal(AttentionSource.OutOfParlour, uneaten.Source);
        }

        [Fact]
        public void LiveMessagesUpdateTheHerd()
        {
            AnimalCollection herd = AnimalCollection.Load(null);
            FemaleAnimal cow = new FemaleAnimal("42");
            herd.Add(cow);
            // The helper's messages are queued so that the test thread can wait for each one with
            // a timeout.
            BlockingCollection<MicroM5MessageBase> messages = new BlockingCollection<MicroM5MessageBase>();
            // Built with the herd, the helper turns the brands in messages into that herd's
            // animals.
            MicroM5UDPHelper helper = new MicroM5UDPHelper(herd);
            helper.MessageRecieved += (sender, message) => messages.Add(message);
            MicroM5Provider provider = OnLoopback(new MicroM5Provider(herd, MicroM5ProviderControls.AllControls, false, false, true));
            try
            {
                using (StandIn m5 = new StandIn(Seed))
                {
                    Assert.True(provider.Connect(new MicroHostInformation(IPAddress.Loopback, "M5")));

                    // Type writes a command to the script's standard input. Here it makes the
                    // controller report cow 42 at stall 3, side 1.
                    m5.Type("stall 3 1 42");
                    MicroM5InParlourStallUpdateMessage stall = Next<MicroM5InParlourStallUpdateMessage>(messages);
                    Assert.Same(cow, stall.Animal);
                    Assert.Equal(3, stall.Stall);
                    Assert.Equal(1, stall.Side);

                    m5.Type("flags 42 0x40");
                    MicroM5AnimalFlagUpdateMessage flags = Next<MicroM5AnimalFlagUpdateMessage>(messages);
                    // A flag message does not change the cow by itself; UpdateAnimalFlags applies
                    // the flags.
                    MicroM5Provider.UpdateAnimalFlags(flags.Flags, (FemaleAnimal)flags.Animal);
                    Assert.True(cow.MastitisBackLeft.IsTrue());

                    m5.Type("yield 42 11.5 3 1");
                    Assert.Equal(11.5f, Next<MicroM5InParlourYieldUpdateMessage>(messages).Yield);
                    m5.Type("changed 42");
                    // "changed 42" raises an animal message. Downloading that animal brings the
                    // 11.5 yield in after the seed's 12.5.
                    Assert.True(provider.DownloadAnimal(Next<MicroM5AnimalMessage>(messages).Animal));
                    Assert.Equal(new[] { 12.5f, 11.5f }, cow.MilkRecordings.LactationCurve.Cast<LactationCurveDataItem>().Select(m => m.Value));

                    // Brand 5 is not in the herd, so the message is a new-animal message that
                    // carries only the brand.
                    m5.Type("changed 5");
                    Assert.Equal("5", Next<MicroM5NewAnimalMessage>(messages).Brand);
                    provider.Disconnect();
                }
            }
            finally
            {
                // The helper is closed in finally so that it is released even when an assertion
                // fails.
                helper.Close();
            }
        }

        /// <summary>
        /// Outside the discovery test's namespaces no discovery may broadcast: a search for the
        /// controller is stopped as it starts (Connect catches the exception and gives up).
        /// </summary>
        private static MicroM5Provider OnLoopback(MicroM5Provider provider)
        {
            // Compares against the localised searching text, so it matches whatever that string
            // is. Once connected, later progress passes through unchanged.
            provider.ProgressChanged += (sender, e) =>
            {
                if (e.Description == LocaleManager.GetUIString("MicroM5Provider_Label_Searching"))
                    throw new InvalidOperationException("discovery outside a network namespace");
            };
            return provider;
        }

        private static T Next<T>(BlockingCollection<MicroM5MessageBase> messages) where T : MicroM5MessageBase
        {
            // Waits up to 5 seconds for the next message. The test fails if none arrives or if the
            // message has another type.
            Assert.True(messages.TryTake(out MicroM5MessageBase message, 5000), "no message from the controller");
            return Assert.IsType<T>(message);
        }

        private static MicroM5Provider DownloadSettings()
        {
            MicroM5SettingsConnectionForm form = new MicroM5SettingsConnectionForm(MicroM5SettingsConnectionFormFunctions.GetSettings, true);
            RunDialog(form, form.Provider);
            return form.Provider;
        }

        private static string RunDialog(MicroM5ConnectionForm form)
        {
            // MicroM5ConnectionForm keeps its provider in a private field, which is read by
            // reflection.
            MicroM5Provider provider = (MicroM5Provider)typeof(MicroM5ConnectionForm).GetField("m_MicroMarque4Provider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return RunDialog(form, provider);
        }

        /// <summary>
        /// Shows the dialog with its provider connected to the stand-in on loopback, presses Start
        /// where the job does not start on Load, then Close once the job is done; returns the
        /// header's last text.
        /// </summary>
        private static string RunDialog(Form form, MicroM5Provider provider)
        {
            // The provider is connected before the form shows, so the job finds it already
            // connected.
            Assert.True(OnLoopback(provider).Connect(new MicroHostInformation(IPAddress.Loopback, "M5")));
            // Find searches child controls too. [0] throws if a button is missing.
            Button start = (Button)form.Controls.Find("button_Start", true)[0];
            Button close = (Button)form.Controls.Find("button_Cancel", true)[0];
            string header = null;
            // This timer stands in for the user. Its ticks run inside the ShowDialog loop.
            Timer user = new Timer { Interval = 50 };
            user.Tick += (s, e) =>
            {
                // Clicks Start while it is enabled. Otherwise it waits for the Cancel button to
                // read Close, which marks the job as finished.
                if (form.Visible && start.Enabled)
                    start.PerformClick();
                else if (close.Text == LocaleManager.GetUIString("Button_Text_Close"))
                {
                    // Stopped first so that no tick runs while the form closes.
                    user.Stop();
                    // The header is read before closing, because it holds the job's final status.
                    header = form.Controls.Find("label_Header", true)[0].Text;
                    // Disconnects here before closing the form.
                    if (provider.IsConnected)
                        provider.Disconnect();
                    close.PerformClick();
                }
            };
            user.Start();
            // Blocks until the timer clicks Close.
            form.ShowDialog();
            user.Dispose();
            // A null header means the form closed before the job finished.
            Assert.NotNull(header);
            return header;
        }

        /// <summary>
        /// stubs/micro-m5.py with the given herd, stopped when disposed.
        /// </summary>
        internal sealed class StandIn : IDisposable
        {
            private readonly Process process;
            private readonly string store;

            public StandIn(string seed, string program = "python3", string prefix = "", string options = "")
            {
                // The seed goes into a new store file. The script reads and writes that file
                // through --store, and Animal and Log read it back.
                store = Path.Combine(TestSetup.NewFolder(), "micro-m5.json");
                File.WriteAllText(store, seed);
                string script = Path.Combine(SerialBus.Stubs, "micro-m5.py");
                process = Process.Start(new ProcessStartInfo(program, prefix + "\"" + script + "\" --store \"" + store + "\" " + options)
                    { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
                // Reading the banner blocks until the script is up, so the test starts only once
                // it is ready.
                Assert.StartsWith("Micro M5 stand-in", process.StandardOutput.ReadLine());
            }

            public JObject Animal(string brand)
            {
                // Returns null when the brand is not in the store.
                return JObject.Parse(File.ReadAllText(store))["animals"].Cast<JObject>().FirstOrDefault(a => (string)a["brand"] == brand);
            }

            public string[] Log()
            {
                // Takes the fourth element of each entry in the store's log array.
                return JObject.Parse(File.ReadAllText(store))["log"].Select(entry => (string)entry[3]).ToArray();
            }

            public void Type(string line)
            {
                process.StandardInput.WriteLine(line);
            }

            public void Dispose()
            {
                // Killed and waited for, so the script has exited before the next test starts its
                // own.
                process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
        }

        /// <summary>
        /// The program's network namespace and a control's for each control, each control's joined
        /// to the program's by a veth pair of its own (the program 10.231.8.1 and the first control
        /// 10.231.8.2, the next 10.231.9.1 and .2, ...), each with its loopback; null where they
        /// cannot be made.
        /// </summary>
        internal sealed class Namespaces : IDisposable
        {
            public string Program { get; private set; }
            public string[] Controls { get; private set; }
            public string Control { get { return Controls[0]; } }

            public static Namespaces Make(int controls = 1)
            {
                // The names include this process's id, so that runs at the same time do not clash.
                string id = "telletia-m5-" + Process.GetCurrentProcess().Id;
                Namespaces net = new Namespaces { Program = id + "-p", Controls = Enumerable.Range(0, controls).Select(i => id + "-c" + i).ToArray() };
                // && stops at the first ip command that fails, and made stays false.
                bool made = Ip("netns add " + net.Program) && Ip("-n " + net.Program + " link set lo up");
                for (int i = 0; made && i < controls; i++)
                    made = Ip("netns add " + net.Controls[i])
                        && Ip("link add m5p" + i + " netns " + net.Program + " type veth peer name m5c netns " + net.Controls[i])
                        && Ip("-n " + net.Program + " addr add 10.231." + (8 + i) + ".1/24 dev m5p" + i) && Ip("-n " + net.Controls[i] + " addr add 10.231." + (8 + i) + ".2/24 dev m5c")
                        && Ip("-n " + net.Program + " link set m5p" + i + " up")
                        && Ip("-n " + net.Controls[i] + " link set lo up") && Ip("-n " + net.Controls[i] + " link set m5c up");
                if (made)
                    return net;
                // Deletes whatever namespaces were made before the failure.
                net.Dispose();
                return null;
            }

            /// <summary>
            /// Runs a C# script in the program's namespace, with the communications, the herd and the
            /// main program, and returns its lines.
            /// </summary>
            public string[] Run(string script)
            {
                // Runs in the build output folder, so the -r references resolve there.
                ProcessStartInfo start = new ProcessStartInfo("ip", "netns exec " + Program + " csharp -r:TELLETIA.Lorbevio.Communications.dll -r:TELLETIA.Micro.Data.dll -r:TELLETIA.Lorbevio.exe -r:System.Windows.Forms.dll \"" + script + "\"")
                    { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
                using (Process run = Process.Start(start))
                {
                    // Output is read to the end before WaitForExit so that a full pipe cannot
                    // stall the child. Empty lines are dropped.
                    string[] lines = run.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    run.WaitForExit();
                    return lines;
                }
            }

            public void Dispose()
            {
                // Deleting the namespaces also removes the veth pairs inside them.
                Ip("netns del " + Program);
                foreach (string control in Controls)
                    Ip("netns del " + control);
            }

            private static bool Ip(string arguments)
            {
                try
                {
                    using (Process ip = Process.Start(new ProcessStartInfo("ip", arguments) { UseShellExecute = false, RedirectStandardError = true }))
                    {
                        // Standard error is read and discarded, so a failed command prints nothing
                        // and its pipe cannot fill.
                        ip.StandardError.ReadToEnd();
                        ip.WaitForExit();
                        return ip.ExitCode == 0;
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // If ip cannot be started, the step counts as failed, so Make returns null.
                    return false;
                }
            }
        }
    }
}
