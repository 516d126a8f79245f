using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TELLETIA.Localization;
using TELLETIA.Lorbevio.Communications;
using TELLETIA.Lorbevio.Communications.MicroMarque3s;
using TELLETIA.Lorbevio.Communications.Mk3OutOfParlour;
using TELLETIA.Micro.Data;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// A device stand-in of stubs/ on its own serial link of stubs/serial-link.sh: the program's
    /// end /dev/ttyUSB91, the device's end /tmp/telletia-serial/ttyUSB91. The device keeps its
    /// herd, clock and settings in a JSON state file, which a test seeds and reads back.
    /// </summary>
    internal sealed class SerialBus : IDisposable
    {
        public const string Port = "/dev/ttyUSB91";
        private const string DeviceEnd = "/tmp/telletia-serial/ttyUSB91";
        internal static readonly string Stubs = TestSetup.FindStubs();
        private readonly Process iLink, iDevice;

        public string StatePath { get; } = Path.Combine(TestSetup.NewFolder(), "state.json");

        /// <summary>
        /// Starts the link and, unless script is null (a silent line), the stand-in on it with the
        /// given state. The port is remembered as the provider's last good one, as a former
        /// connection leaves it, so the search starts there.
        /// </summary>
        public SerialBus(string script, string lastGoodPortSetting, JObject state = null)
        {
            SetSetting(lastGoodPortSetting, Port);
            iLink = StickReaderTests.StartLink(Port, DeviceEnd);
            if (script != null)
            {
                File.WriteAllText(StatePath, (state ?? new JObject()).ToString());
                iDevice = Start("python3", Quote(Path.Combine(Stubs, script)) + " " + DeviceEnd + " --state " + Quote(StatePath));
                string pts = ReadLink(DeviceEnd);
                Assert.True(StickReaderTests.WaitFor(() => Directory.GetFiles("/proc/" + iDevice.Id + "/fd").Any(fd => ReadLink(fd) == pts), 5000), "the stand-in did not start");
            }
        }

        public JObject State => JObject.Parse(File.ReadAllText(StatePath));

        public void Dispose()
        {
            if (iDevice != null && !iDevice.HasExited)
            {
                iDevice.Kill();
                iDevice.WaitForExit();
            }
            StickReaderTests.StopLink(iLink);
        }

        /// <summary>
        /// Sets one of 002's user settings (Properties.Settings, internal to 002).
        /// </summary>
        public static void SetSetting(string name, object value)
        {
            Type settings = typeof(ConnectionControl).Assembly.GetType("TELLETIA.Lorbevio.Communications.Properties.Settings");
            settings.GetProperty(name).SetValue(settings.GetProperty("Default").GetValue(null), value);
        }

        /// <summary>
        /// Shows a connection dialog as the menu does and presses Start once it is shown, then
        /// Cancel (Close) when the job has ended; a clock dialog the job opens is answered OK.
        /// Returns the dialog's last header text; closedByCancel tells whether Cancel closed it (a
        /// dialog that stays is disposed, which also ends one that refuses to close).
        /// </summary>
        public static string RunDialog(ConnectionControl dialog, out bool closedByCancel)
        {
            return RunDialog(() => { using (dialog) dialog.ShowDialog(); }, () => dialog, out closedByCancel);
        }

        /// <summary>
        /// The same for the dialog that show opens, as the main window's menu does.
        /// </summary>
        public static string RunDialog(Action show, Func<Form> opened, out bool closedByCancel)
        {
            bool closed = false;
            string header = null;
            // The job runs inside the tick that presses Start; Mono fires no timer again while its
            // tick runs, so a second timer answers the clock dialog.
            var clock = new System.Windows.Forms.Timer { Interval = 50 };
            clock.Tick += (s, e) =>
            {
                TimeErrorForm form = Application.OpenForms.OfType<TimeErrorForm>().FirstOrDefault(f => f.Visible);
                if (form != null)
                    Press(form, "button_OK");
            };
            var user = new System.Windows.Forms.Timer { Interval = 50 };
            user.Tick += (s, e) =>
            {
                Form dialog = opened();
                if (dialog == null || !dialog.Visible)
                    return;
                user.Stop();
                Press(dialog, "button_Start");
                header = dialog.Controls.Find("label_Header", true)[0].Text;
                Press(dialog, "button_Cancel");
                closed = !dialog.Visible;
                if (!closed)
                    dialog.Dispose();
            };
            clock.Start();
            user.Start();
            show();
            user.Dispose();
            clock.Dispose();
            closedByCancel = closed;
            return header;
        }

        private static void Press(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        private static Process Start(string program, string arguments)
        {
            return Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false });
        }

        private static string Quote(string path) => "\"" + path + "\"";

        private static string ReadLink(string path)
        {
            byte[] target = new byte[256];
            int length = readlink(path, target, target.Length);
            return length < 0 ? null : Encoding.UTF8.GetString(target, 0, length);
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);
    }

    /// <summary>
    /// What the serial controllers' dialogs do when no control answers on any port.
    /// </summary>
    public class SerialBusTests
    {
        /// <summary>
        /// A line with no device on it (and every other port) gives the provider's own error, and
        /// Cancel then closes the dialog.
        /// </summary>
        [Theory]
        [InlineData("LastGoodMicroMarque3sCommPort", "MicroMarque3sProvider_Error_CouldNotFindControl")]
        [InlineData("LastGoodMk3OutOfParlourCommPort", "Mk3OutOfParlourProvider_Error_CouldNotFindControl")]
        public void SilentLineGivesTheControlNotFoundErrorAndCancelCloses(string portSetting, string error)
        {
            TestSetup.WriteRefusedLicenceFile();
            AnimalCollection herd = AnimalCollection.Load(null);
            herd.Add(new FemaleAnimal("42"));
            using (new SerialBus(null, portSetting))
            {
                ConnectionControl dialog = portSetting.Contains("Marque")
                    ? (ConnectionControl)new MicroMarque3sConnectionForm(CommunicationDirections.Send, herd, false, false)
                    : new Mk3OutOfParlourConnectionForm(CommunicationDirections.Send, herd, false, false);
                Assert.Equal(LocaleManager.GetUIString(error), SerialBus.RunDialog(dialog, out bool closedByCancel));
                Assert.True(closedByCancel);
            }
        }
    }
}
