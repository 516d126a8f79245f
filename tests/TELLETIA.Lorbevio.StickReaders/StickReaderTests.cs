/*
 * Tests the Allflex and Datamars stick readers over a pseudo-terminal pair made by serial-link.sh.
 * Some tests connect a reader end to end against stick-reader.py; others write raw reads into a
 * port the test opens and pass them to the reader's private handler. Device is the end the readers
 * open, and DeviceEnd is the far end that the test or the script writes to. The reader's
 * serialPort field and its serialPort_DataReceived method are reached by reflection, so renaming
 * either breaks these tests at run time, not at compile time. StartLink, StopLink, DataReceived
 * and WaitFor are internal because MainFormTests uses them too. The libc calls and /proc/self/fd
 * tie the tests to Linux.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using TELLETIA.Lorbevio.StickReaders;
using TELLETIA.Lorbevio.StickReaders.Allflex;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The stick readers on the serial link of stubs/serial-link.sh, with the stand-in reader of
    /// stubs/stick-reader.py. Mono's SerialPort never raises DataReceived, so where bytes have
    /// arrived the tests call the reader's own DataReceived handler, as the event would.
    /// </summary>
    public class StickReaderTests
    {
        private const string Device = "/dev/ttyUSB90";
        private const string DeviceEnd = "/tmp/telletia-serial/ttyUSB90";
        /// <summary>
        /// The stubs folder is looked up once for the whole class.
        /// </summary>
        private static readonly string Stubs = TestSetup.FindStubs();

        [Fact]
        public void AllflexReaderFindsTheStandInAndReadsItsTag()
        {
            // "982 000123456789" comes back as "0982000123456789": the three-digit country is
            // padded to four digits and the 12-digit number is kept. No options are passed to the
            // script.
            Assert.Equal("0982000123456789", ConnectAndReadTag(new AllflexISOStickReader(), "", "982 000123456789"));
        }

        [Fact]
        public void DatamarsReaderFindsAReaderWithTheDatamarsBanner()
        {
            // With "--datamars" the script shows the banner this reader looks for; "12 34 56"
            // loses its spaces and is padded to 16 digits.
            Assert.Equal("0000000000123456", ConnectAndReadTag(new DatamarsGES3SStickReader(), "--datamars ", "12 34 56"));
        }

        [Theory]
        [InlineData(typeof(AllflexISOStickReader))]
        [InlineData(typeof(DatamarsGES3SStickReader))]
        public void NoiseLineIsDroppedAndLaterTagsAreRead(Type readerType)
        {
            // The first read, "XYZ", yields no tag; the next read's "L 7" gives 7 padded to 16
            // digits.
            Assert.Equal(new[] { "0000000000000007" }, Parse(readerType, "XYZ\r\n", "L 7\r\n"));
        }

        [Theory]
        [InlineData(typeof(AllflexISOStickReader))]
        [InlineData(typeof(DatamarsGES3SStickReader))]
        public void TwoLinesInOneReadAreBothTaken(Type readerType)
        {
            // The first read holds two complete lines and gives two tags; in the second read "p"
            // gives nothing and "L 3" still gives a tag, so three tags in all.
            Assert.Equal(new[] { "0000000000000001", "0000000000000002", "0000000000000003" },
                Parse(readerType, "L 1\r\nL 2\r\n", "p\r\nL 3\r\n"));
        }

        [Theory]
        [InlineData(typeof(AllflexISOStickReader))]
        [InlineData(typeof(DatamarsGES3SStickReader))]
        public void ShortLineIsDroppedAndASplitLineWaitsForItsEnd(Type readerType)
        {
            // The bare "L" gives nothing; "L 12 34" has no line end yet, so it is kept and joined
            // with " 56\r\n" from the next read, giving 123456.
            Assert.Equal(new[] { "0000000000123456" }, Parse(readerType, "L\r\nL 12 34", " 56\r\n"));
        }

        [Theory]
        [InlineData(typeof(AllflexISOStickReader))]
        [InlineData(typeof(DatamarsGES3SStickReader))]
        public void ProbeThatFailsClosesThePort(Type readerType)
        {
            // The reader is created by reflection so that each InlineData type gets the same
            // steps.
            IStickReader reader = (IStickReader) Activator.CreateInstance(readerType);
            using (Process link = StartLink())
            {
                // The link's path is resolved to its pseudo-terminal, the name that OpenFiles
                // compares against the process's open descriptors.
                string pts = ReadLink(Device);
                try
                {
                    // Connect returns while probing goes on, so the wait below watches the probe
                    // open the port.
                    Assert.True(reader.Connect());
                    // The reader is pulled out while the probe waits for its banner (every listed
                    // port that opens is probed for a second, so the wait allows for many).
                    Assert.True(WaitFor(() => OpenFiles(pts) > 0, 30000));
                    // Stopping the link removes the pseudo-terminal while the probe still holds
                    // it.
                    StopLink(link);
                    // A port left open would be closed only later, by its finalizer.
                    Assert.True(WaitFor(() => OpenFiles(pts) == 0, 1000));
                }
                finally
                {
                    // Disconnect runs in finally, so a reader still probing does not go on into
                    // the next test.
                    Disconnect(reader);
                }
            }
        }

        private static string ConnectAndReadTag(IStickReader reader, string standInOptions, string tag)
        {
            // Set from the TagRecieved handler; it stays null if no tag is raised.
            string read = null;
            // Set by the reader's connected and disconnected events and waited on below, with time
            // limits.
            ManualResetEventSlim connected = new ManualResetEventSlim(), disconnected = new ManualResetEventSlim();
            reader.StickReaderConnected += (sender, e) => connected.Set();
            reader.StickReaderDisconnected += (sender, e) => disconnected.Set();
            reader.TagRecieved += (sender, e) => read = e.TagCode;
            using (Process link = StartLink())
            using (Process standIn = Start("python3", "\"" + Path.Combine(Stubs, "stick-reader.py") + "\" " + standInOptions + DeviceEnd))
            {
                try
                {
                    // Connect starts the search; the connected event may take up to 30 seconds
                    // while ports are probed.
                    Assert.True(reader.Connect());
                    Assert.True(connected.Wait(30000));
                    // The tag is written to the script through its redirected standard input,
                    // which Start sets up.
                    standIn.StandardInput.WriteLine(tag);
                    // The reader's private port is read by reflection, so the test can see how
                    // many bytes are queued on it.
                    SerialPort port = (SerialPort) reader.GetType().GetField("serialPort", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reader);
                    // Waits for the tag text plus four more bytes; for the 16-character Allflex
                    // tag that is 20, the same length as the "L 982 000123456789\r\n" line in
                    // MainFormTests.
                    Assert.True(WaitFor(() => port.BytesToRead >= tag.Length + 4, 5000));
                    // Hands the queued bytes to the reader's handler, since no DataReceived event
                    // arrives.
                    DataReceived(reader, port);
                    // Disconnect is called here so that the disconnected event can be checked; it
                    // is called again in finally, so a second call must also return true in time.
                    Disconnect(reader);
                    Assert.True(disconnected.Wait(5000));
                }
                finally
                {
                    Disconnect(reader);
                    // The script is stopped and waited for before the link is torn down.
                    standIn.Kill();
                    standIn.WaitForExit();
                    StopLink(link);
                }
            }
            // The tag from the last TagRecieved event, or null.
            return read;
        }

        /// <summary>
        /// Sends each read through the link into an open port and hands it to the reader's handler;
        /// returns the tags the reader raised.
        /// </summary>
        private static string[] Parse(Type readerType, params string[] reads)
        {
            // This reader is never connected; the bytes reach it through a port the test opens
            // itself.
            IStickReader reader = (IStickReader) Activator.CreateInstance(readerType);
            var tags = new System.Collections.Generic.List<string>();
            // Tags are collected in the order the reader raises them.
            reader.TagRecieved += (sender, e) => tags.Add(e.TagCode);
            using (Process link = StartLink())
            using (SerialPort port = new SerialPort(Device, 9600) { ReadTimeout = 500 })
            using (SerialPort deviceEnd = new SerialPort(DeviceEnd, 9600))
            {
                try
                {
                    port.Open();
                    deviceEnd.Open();
                    foreach (string read in reads)
                    {
                        deviceEnd.Write(read);
                        // Waits until exactly this read's bytes are queued, so each read reaches
                        // the handler as one piece; the split-line test depends on this.
                        Assert.True(WaitFor(() => port.BytesToRead == read.Length, 5000));
                        DataReceived(reader, port);
                    }
                }
                finally
                {
                    // The link is stopped before the using blocks close both ports.
                    StopLink(link);
                }
            }
            return tags.ToArray();
        }

        internal static void DataReceived(IStickReader reader, SerialPort port)
        {
            // The test's port is passed as the sender and null as the event arguments, so the
            // handler reads whatever that port holds.
            reader.GetType().GetMethod("serialPort_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(reader, new object[] { port, null });
        }

        /// <summary>
        /// Disonnect gives up when a probe holds the reader's lock for over a second; a reader left
        /// probing would take the bytes of later tests.
        /// </summary>
        private static void Disconnect(IStickReader reader)
        {
            // reader.Disonnect is retried until it returns true, for up to 60 seconds.
            Assert.True(WaitFor(reader.Disonnect, 60000));
        }

        internal static Process StartLink(string device = Device, string deviceEnd = DeviceEnd)
        {
            // The script gets both paths; it creates them as links to the two ends of one
            // pseudo-terminal pair.
            Process link = Start("sh", "\"" + Path.Combine(Stubs, "serial-link.sh") + "\" " + device + " " + deviceEnd);
            // Neither end can be opened until both link files exist.
            Assert.True(WaitFor(() => File.Exists(device) && File.Exists(deviceEnd), 5000), "the serial link did not start");
            return link;
        }

        internal static void StopLink(Process link)
        {
            // Nothing is sent if the link has already ended.
            if (!link.HasExited)
            {
                kill(link.Id, 15); // SIGTERM, so socat removes its links
                link.WaitForExit();
            }
        }

        private static Process Start(string program, string arguments)
        {
            // UseShellExecute has to be false for RedirectStandardInput to work.
            return Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardInput = true });
        }

        internal static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is always checked at least once; after that it is polled every 10 ms
            // until it holds or the time runs out.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// How many of this process's file descriptors are open on the pseudo-terminal.
        /// </summary>
        private static int OpenFiles(string pts)
        {
            // Each entry in /proc/self/fd is a link to the file it has open; Split drops a suffix
            // such as " (deleted)", so a removed pseudo-terminal still counts.
            return Directory.GetFiles("/proc/self/fd").Count(fd => ReadLink(fd)?.Split(' ')[0] == pts);
        }

        private static string ReadLink(string path)
        {
            // readlink writes no terminating zero and returns the byte count, or -1 on failure; a
            // target longer than 256 bytes is cut short.
            byte[] target = new byte[256];
            int length = readlink(path, target, target.Length);
            return length < 0 ? null : Encoding.UTF8.GetString(target, 0, length);
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        [DllImport("libc")]
        private static extern int kill(int pid, int signal);
    }
}
