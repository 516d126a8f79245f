/*
 * Tests the update checker and the cloud data service against a Python server process that each
 * test starts on a free loopback port. PointAt stores cloud settings that route the program's
 * server addresses to that process, and SetInstalledVersion writes the version the checker
 * compares against. The checker reports results only through static events, so NextUpdateEvent
 * subscribes, starts the work, waits for the first event and then unsubscribes. The checker's
 * state is static and shared by every test, so the tests assert that the in-progress flags are
 * cleared afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.PremiumServices;
using TELLETIA.Micro.Settings;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The cloud service and the update checker against the stand-in servers of
    /// stubs/herdcloud-server.py, which each test starts on a free loopback port; the cloud
    /// settings' application settings point the code's server addresses at it.
    /// </summary>
    public class PremiumServicesTests
    {
        /// <summary>
        /// The version written to the registry; the theory runs one case with a newer server
        /// version and one with this same version.
        /// </summary>
        private const string InstalledVersion = "5.0.12";

        [Fact]
        public void GetSystemIDIsThisMachinesIdThroughTheWmiStandIn()
        {
            // The expected ID is the trimmed contents of the machine identifier file, so the ID
            // lookup must resolve to that file on this platform.
            Assert.Equal(File.ReadAllText("/etc/machine-id").Trim(), LicenceController.GetSystemID());
        }

        /// <summary>
        /// The check at start-up, which also starts the hourly one.
        /// </summary>
        [Theory]
        [InlineData("5.0.13", "available")]
        [InlineData(InstalledVersion, "none")]
        public void UpdateCheckComparesTheServersVersionWithTheInstalledOne(string serverVersion, string expected)
        {
            // The installed version must be in place before the check compares it with the
            // server's version.
            SetInstalledVersion();
            using (StandIn server = new StandIn("--version " + serverVersion))
            {
                PointAt(server.Root);
                // For example, 5.0.13 against 5.0.12 reports "available", while equal versions
                // report "none".
                Assert.Equal(expected, NextUpdateEvent(() => ProgramUpdateChecker.BeginBackgroundUpdateCheck(NewHerd())));
                // By the time the event arrives, the check is marked as a background check and is
                // no longer in progress.
                Assert.True(ProgramUpdateChecker.IsBackgroundCheck);
                Assert.False(ProgramUpdateChecker.CheckInProgress);
            }
        }

        [Fact]
        public void UpdateDownloadReportsProgressAndIsReadyToInstall()
        {
            string payload = Path.Combine(TestSetup.NewFolder(), "setup.msi");
            // 300000 bytes following the pattern i mod 256, so that the byte comparison below
            // detects any truncation or reordering.
            File.WriteAllBytes(payload, Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray());
            List<int> progress = new List<int>();
            DownloadProgressChangedEventHandler changed = (sender, e) => progress.Add(e.ProgressPercentage);
            ProgramUpdateChecker.DownloadProgressChanged += changed;
            try
            {
                using (StandIn server = new StandIn("--payload \"" + payload + "\""))
                {
                    PointAt(server.Root);
                    Assert.Equal("ready", NextUpdateEvent(ProgramUpdateChecker.InitiateUpdateDownload));
                }
            }
            finally
            {
                // The event is static; a handler left attached would keep filling this list during
                // later tests.
                ProgramUpdateChecker.DownloadProgressChanged -= changed;
            }
            Assert.NotEmpty(progress);
            Assert.Equal(100, ProgramUpdateChecker.CurrentPercentage);
            // The download is written to the temp folder under a fixed installer file name, and
            // its bytes must match the payload exactly.
            Assert.Equal(File.ReadAllBytes(payload), File.ReadAllBytes(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.TempFolder), "TELLETIA.Lorbevio.Setup.msi")));
        }

        [Fact]
        public void UpdateDownloadWithoutAnInstallerOnTheServerFails()
        {
            // With no payload option the server has no installer, so the download must end in
            // "failed" and clear DownloadInProgress.
            using (StandIn server = new StandIn(""))
            {
                PointAt(server.Root);
                Assert.Equal("failed", NextUpdateEvent(ProgramUpdateChecker.InitiateUpdateDownload));
                Assert.False(ProgramUpdateChecker.DownloadInProgress);
            }
        }

        /// <summary>
        /// A check that could not start (here for want of a herd) no longer blocks the later ones,
        /// and one whose server cannot be reached is reported as failed, not as "no update".
        /// </summary>
        [Fact]
        public void FailedUpdateChecksAreReportedAndDoNotBlockTheNextCheck()
        {
            // The port is released again before use, so nothing listens there and connections are
            // refused.
            PointAt("http://127.0.0.1:" + FreePort());
            // Without a herd the check cannot start; no event is awaited, and the in-progress flag
            // must not remain set.
            ProgramUpdateChecker.BeginUpdateCheck(null);
            Assert.False(ProgramUpdateChecker.CheckInProgress);

            // An unreachable server is reported through the failed event, not through the "no
            // update" event.
            Assert.Equal("failed", NextUpdateEvent(() => ProgramUpdateChecker.BeginUpdateCheck(NewHerd())));
            Assert.False(ProgramUpdateChecker.CheckInProgress);
        }

        /// <summary>
        /// The log-in keeps the server's bearer token, which the account-state call then sends to
        /// the user-info address under the API root.
        /// </summary>
        [Fact]
        public async Task LogInWithTheStoredAccountReadsTheAccountState()
        {
            using (StandIn server = new StandIn("--account farmer:secret"))
            {
                // The account and password are stored in the settings, and the log-in below reads
                // them back from there.
                PointAt(server.Root, "farmer", "secret");
                TELLETIACloudDataService service = new TELLETIACloudDataService(NewHerd());
                Assert.True(service.Settings.Enabled);

                TELLETIACloudDataServiceResult result = await service.TryAuthenticate(service.Settings.Name, service.Settings.Password);

                // On failure, the server's response text becomes the assertion message.
                Assert.True(result.Result, result.Responce);
                Assert.Equal("Active", service.Settings.AccountState);
            }
        }

        [Fact]
        public async Task LogInWithAWrongPasswordOrToAnUnreachableServerFails()
        {
            using (StandIn server = new StandIn("--account farmer:secret"))
            {
                PointAt(server.Root, "farmer", "wrong");
                TELLETIACloudDataService service = new TELLETIACloudDataService(NewHerd());
                TELLETIACloudDataServiceResult wrong = await service.TryAuthenticate(service.Settings.Name, service.Settings.Password);
                Assert.False(wrong.Result);
                // A wrong password gives a 401, and the account state stays unset because the
                // state call is never reached.
                Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
                Assert.Null(service.Settings.AccountState);
            }

            PointAt("http://127.0.0.1:" + FreePort(), "farmer", "secret");
            TELLETIACloudDataService offline = new TELLETIACloudDataService(NewHerd());
            TELLETIACloudDataServiceResult unreachable = await offline.TryAuthenticate("farmer", "secret");
            Assert.False(unreachable.Result);
            // With no server there is no HTTP status, so the code is 0, and the response carries
            // the exception text.
            Assert.Equal((HttpStatusCode)0, unreachable.StatusCode);
            Assert.Contains("Exception", unreachable.Responce);
        }

        /// <summary>
        /// Registration keeps the application settings, so the new account and the same name again
        /// both reach the stand-in, which takes the one and refuses the other.
        /// </summary>
        [Fact]
        public async Task RegisterANewAccountAndThenTheSameNameAgain()
        {
            using (StandIn server = new StandIn(""))
            {
                PointAt(server.Root);
                TELLETIACloudDataService service = new TELLETIACloudDataService(NewHerd());
                Assert.Equal("OK", (await service.TryRegister("farmer", "farmer@example.com", "secret", "M5")).Result);
                // Registering the same name again reaches the server, which now refuses it as
                // taken.
                Assert.Equal("ErrorNameTaken", (await service.TryRegister("farmer", "farmer@example.com", "secret", "M5")).Result);
            }
        }

        [Fact]
        public async Task AnAnimalWhoseUploadIsRequestedAndItsGroupAreUploaded()
        {
            // The licence file is written again because this test depends on it while the upload
            // runs.
            TestSetup.WriteRefusedLicenceFile();
            string store = Path.Combine(TestSetup.NewFolder(), "store.json");
            Group group;
            using (StandIn server = new StandIn("--account farmer:secret --store \"" + store + "\""))
            {
                PointAt(server.Root, "farmer", "secret");
                AnimalCollection herd = NewHerd();
                TELLETIACloudDataService service = new TELLETIACloudDataService(herd);
                Assert.True((await service.TryAuthenticate(service.Settings.Name, service.Settings.Password)).Result);
                FemaleAnimal cow = new FemaleAnimal("10") { Status = CalendarStatus.Pregnant };
                herd.Add(cow);
                List<Task<TELLETIACloudDataServiceResult>> uploads = new List<Task<TELLETIACloudDataServiceResult>>();
                // The graph is built before the handler is attached, so only the name change below
                // raises an upload request.
                cow.BuildGraph();
                // The handler runs synchronously when the name is set, so its task is already in
                // the list before WhenAll is called.
                cow.UploadRequested += (sender, e) => uploads.Add(service.TryUpdateAnimal((Animal)sender));

                cow.Name = "Daisy";
                group = cow.Group;
                uploads.Add(service.TryUpdateGroup(group));

                // Every upload, the animal's and the group's, must succeed.
                Assert.All(await Task.WhenAll(uploads), r => Assert.True(r.Result, r.Responce));
            }
            // The store is read only after the server has been disposed, when the process has
            // exited and released the file.
            JObject kept = JObject.Parse(File.ReadAllText(store));
            // Animals are kept per account name; the farmer account must hold exactly one.
            JToken animal = kept["animals"]["farmer"].Values().Single();
            Assert.Equal("10", (string)animal["Brand"]);
            Assert.Equal((int)CalendarStatus.Pregnant, (int)animal["Status"]);
            // Groups are kept per account and then by the group number written as a string.
            Assert.Equal(group.Name, (string)kept["groups"]["farmer"][group.Number.ToString()]["Name"]);
        }

        /// <summary>
        /// Starts the update check or download and gives the first of the checker's events.
        /// </summary>
        private static string NextUpdateEvent(Action start)
        {
            // A blocking collection lets the test wait for events raised on other threads.
            BlockingCollection<string> events = new BlockingCollection<string>();
            EventHandler available = (s, e) => events.Add("available"), none = (s, e) => events.Add("none");
            EventHandler ready = (s, e) => events.Add("ready"), failed = (s, e) => events.Add("failed");
            ProgramUpdateChecker.SoftwareUpdateAvailable += available;
            ProgramUpdateChecker.NoSoftwareUpdateAvailable += none;
            ProgramUpdateChecker.SoftwareUpdateReadyToInstall += ready;
            ProgramUpdateChecker.SoftwareUpdateDownloadFailed += failed;
            try
            {
                start();
                // The test waits up to 30 seconds and returns only the first event; any later
                // events are discarded with the collection.
                Assert.True(events.TryTake(out string name, 30000), "no event from the update checker");
                return name;
            }
            finally
            {
                // Unsubscribing in finally keeps these handlers from catching events in later
                // tests, even when the wait fails.
                ProgramUpdateChecker.SoftwareUpdateAvailable -= available;
                ProgramUpdateChecker.NoSoftwareUpdateAvailable -= none;
                ProgramUpdateChecker.SoftwareUpdateReadyToInstall -= ready;
                ProgramUpdateChecker.SoftwareUpdateDownloadFailed -= failed;
            }
        }

        /// <summary>
        /// Stores cloud settings whose application settings point both cloud servers and the
        /// update server at root.
        /// </summary>
        internal static void PointAt(string root, string name = "", string password = "")
        {
            TELLETIACloudDataServiceSettings settings = new TELLETIACloudDataServiceSettings { Enabled = true, Name = name, Password = password };
            // Keys are the program's server addresses and values are where to send them; the
            // second server is served under /test on the same root.
            settings.Settings["https://data.herdcloud.example"] = root;
            settings.Settings["https://test.herdcloud.example"] = root + "/test";
            // The settings are saved so that a service constructed afterwards loads them.
            settings.Save();
        }

        /// <summary>
        /// Writes the installed version into Mono's file-backed registry, which the test run keeps
        /// in its own folder (MONO_REGISTRY_PATH, tests/serial-link.runsettings).
        /// </summary>
        internal static void SetInstalledVersion()
        {
            // The test stops here, before writing anything, if the registry path variable is not
            // set.
            Assert.NotNull(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TELLETIA Agricultural Technology Ltd"))
                key.SetValue("TELLETIA Lorbevio M5 Version", InstalledVersion);
            // The version is read back through the checker, so this confirms the checker finds the
            // key just written.
            Assert.Equal(new Version(InstalledVersion), ProgramUpdateChecker.GetInstalledVersion());
        }

        private static AnimalCollection NewHerd()
        {
            // Each herd gets a fresh folder, so herds never share a data file.
            return AnimalCollection.Load(Path.Combine(TestSetup.NewFolder(), "AnimalCollection.dat"));
        }

        internal static int FreePort()
        {
            // Port 0 lets the system choose a free port; the listener is stopped at once, so the
            // port is only free at this moment and is not reserved.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The stand-in servers on a free loopback port, stopped when disposed.
        /// </summary>
        internal sealed class StandIn : IDisposable
        {
            private readonly Process process;

            public StandIn(string options)
            {
                string script = Path.Combine(TestSetup.FindStubs(), "herdcloud-server.py");
                // With port 0 the script picks its own port, and its standard output is redirected
                // so that its first line can be read.
                process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port 0 " + options) { UseShellExecute = false, RedirectStandardOutput = true });
                // This blocks until the server prints its root address, so the server is listening
                // before any test uses it.
                Root = process.StandardOutput.ReadLine();
                Assert.StartsWith("http://127.0.0.1:", Root);
            }

            public string Root { get; }

            public void Dispose()
            {
                // The test waits for the process to exit, so its port and store file are released
                // before the test reads them.
                process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
        }
    }
}
