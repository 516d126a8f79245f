/*
 * Tests the AutoWash wash program, controller settings and M2Bus settings editors. One test starts
 * the built exe under mono for each file kind, and the rest drive the forms in process. Those
 * tests reach private controls and event handlers by reflection and then check the files the forms
 * write. A modal form opened during a call is handled by a WinForms timer that polls
 * Application.OpenForms from inside the modal loop. Open wraps a file load so that any message box
 * is closed and its text returned.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TELLETIA.Lorbevio.AutoWash.FileEditor;
using Xunit;

namespace TELLETIA.Tests
{
    public class AutoWashFileEditorTests
    {
        // One step: wait 90 s, vacuum pumps 1 and 3, chemical pump 2, all parlour devices on.
        private static readonly byte[] SampleStep =
        {
            0xAC, 0x80, 0x10, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x84, 0x03, 0x00, 0x00, 0x00,
            0x05, 0x00, 0x20, 0x1F, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x01, 0xAC,
        };

        [Theory]
        [InlineData(null, null)]
        [InlineData("-open", "program.WCF")]
        [InlineData("-open", "settings.dat")]
        public void ProgramStartsAnEditorForEachFileKind(string option, string fileName)
        {
            string folder = TestSetup.NewFolder();
            File.WriteAllBytes(Path.Combine(folder, "program.WCF"), SampleStep);
            // A default settings object is saved so that the settings.dat case opens a readable
            // file.
            new AutoWashSettings().Save(Path.Combine(folder, "settings.dat"));
            // The build output, not xunit's shadow copy, holds the exe's config and libraries.
            string arguments = "\"" + new Uri(typeof(AutoWashProgram).Assembly.CodeBase).LocalPath + "\"";
            if (option != null)
            {
                // The file path is quoted so that a folder name with spaces stays one argument.
                arguments += " " + option + " \"" + Path.Combine(folder, fileName) + "\"";
            }

            // Standard error is redirected so that an editor that quits early puts its error text
            // into the assertion message.
            using (Process editor = Process.Start(new ProcessStartInfo("mono", arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                // An editor that shows keeps running until it is closed.
                bool exited = editor.WaitForExit(5000);
                // Passing means the editor was still running after 5 seconds, so it is killed to
                // end the test.
                if (!exited)
                {
                    editor.Kill();
                }
                // If the editor exited within 5 seconds, the start counts as failed.
                Assert.False(exited, editor.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void EmptyEditorListsTheDefaultProgram()
        {
            using (var editor = new AutoWashProgramEditorForm())
            {
                // The first column of each row of a new editor with no file shows the three
                // default steps.
                Assert.Equal(new[] { "Until User Presses Stop", "Stop Step", "Pause Step" }, Rows(editor).Select(row => row[0]));
            }
        }

        [Fact]
        public void WashProgramIsEditedAddedToAndSaved()
        {
            string path = Path.Combine(TestSetup.NewFolder(), "program.wcf");
            File.WriteAllBytes(path, SampleStep);
            using (var editor = new AutoWashProgramEditorForm())
            {
                // Null means no message box was shown, and true means OpenWashProgram reported the
                // file as loaded.
                Assert.Null(Open(() => editor.OpenWashProgram(path), true));
                // Row 0 holds the columns for the sample step: the timer, the pumps and the
                // parlour devices.
                Assert.Equal(new[] { "Wait Time: 00:01:30", "Vacuum Pumps 1 & 3, Chemical Pump 2", "AirBlast, Milk Pump, MPC, PowerFlush, Pulse8" }, Rows(editor)[0]);

                // The step editor opens on the page asked for and works on a copy until OK.
                using (OnModal(form => form is AutoWashProgramStepEditorForm, form =>
                {
                    // EditStep blocks in the step editor's ShowDialog, and the timer's tick runs
                    // this handler inside that modal loop. The using disposes the timer if no step
                    // editor ever opens.
                    Assert.Equal((int)AutoWashStepEditorPage.Outputs, Field<TabControl>(form, "tabControl_Step").SelectedIndex);
                    Field<CheckBox>(form, "checkBox_Drain").Checked = true;
                    Field<CheckBox>(form, "checkBox_VacuumPump3").Checked = false;
                    // The step is read after the checkboxes change, which shows that the edits
                    // have not reached the program yet.
                    Assert.Equal("Vacuum Pumps 1 & 3, Chemical Pump 2", editor.WashProgram.Program[0].GetOutputString());
                    // OK commits the copy. The reopened file shows pump 3 gone and Drain added.
                    Call(form, "button_OK_Click", null, EventArgs.Empty);
                }))
                {
                    // EditStep is private and takes the step index and the tab page to open on.
                    Call(editor, "EditStep", 0, AutoWashStepEditorPage.Outputs);
                }
                // Add appends a step, so the saved program has two steps and the new one shows
                // "Until User Presses Stop".
                Call(editor, "button_Add_Click", null, EventArgs.Empty);
                // The save writes to the path the program was opened from, which is the file the
                // second editor reopens.
                Call(editor, "saveToolStripMenuItem_Click", null, EventArgs.Empty);
            }

            // A second editor reads the file again, so the checks see what was written and not the
            // first editor's memory.
            using (var editor = new AutoWashProgramEditorForm())
            {
                Assert.Null(Open(() => editor.OpenWashProgram(path), true));
                string[][] rows = Rows(editor);
                Assert.Equal(2, rows.Length);
                Assert.Equal(new[] { "Wait Time: 00:01:30", "Drain, Vacuum Pump 1, Chemical Pump 2", "AirBlast, Milk Pump, MPC, PowerFlush, Pulse8" }, rows[0]);
                Assert.Equal("Until User Presses Stop", rows[1][0]);
            }
        }

        [Fact]
        public void TimerLongerThanFiftyDaysReadsBackWhole()
        {
            // Sixty days is 5,184,000,000 ms, more than 2^32 ms (about 49.7 days). Clone must
            // carry the whole span back.
            var step = new AutoWashProgramStep { CycleLength = TimeSpan.FromDays(60) };
            Assert.Equal(TimeSpan.FromDays(60), step.Clone().CycleLength);
        }

        /// <summary>
        /// Gives one theory case for each version AutoWashSettings reports as supported.
        /// </summary>
        public static TheoryData<Version> SettingsVersions()
        {
            var versions = new TheoryData<Version>();
            foreach (Version version in AutoWashSettings.GetSupportedVersions())
            {
                versions.Add(version);
            }
            return versions;
        }

        [Theory]
        [MemberData(nameof(SettingsVersions))]
        public void SettingsFileOfEachVersionKeepsItsValuesThroughTheEditor(Version version)
        {
            string path = Path.Combine(TestSetup.NewFolder(), "settings.dat");
            // Every field gets a value other than its default, so a field the editor drops or
            // moves shows up as a byte difference.
            var settings = new AutoWashSettings
            {
                FileVersion = version, EnableBuzzer = true, EnableMilkTankLockout = true, MinimumConductivityChange = 321,
                MinimumVacuumLevel = 40, MilkingVacuumLevel = 41, WashingVacuumLevel = 42, MaximumVacuumLevel = 50,
                VacuumPump1Settings = new AutoWashVacuumPumpSettings { PumpType = AutoWashVacuumPumpType.VACPUMP_RVS, MinimumSpeed = 1000, MaximumSpeed = 2000 },
                VacuumPump2Settings = new AutoWashVacuumPumpSettings { PumpType = AutoWashVacuumPumpType.VACPUMP_PULSED, MinimumSpeed = 1100, MaximumSpeed = 2100 },
                ChemicalPump1Calibration = 101, ChemicalPump2Calibration = 102, ChemicalPump3Calibration = 103, ChemicalPump4Calibration = 104,
                IOBoardAddress = 7, IOBoardType = AutoWashBoardType.HALTYPE_PLANTWASHER_365,
            };
            settings.Save(path);
            // These bytes, written directly by AutoWashSettings, are what the editor's save must
            // reproduce.
            byte[] written = File.ReadAllBytes(path);

            using (var editor = new AutoWashSettingsEditorForm())
            {
                Assert.Null(Open(() => editor.OpenSettings(path), true));
                Assert.Equal(version, Field<ComboBox>(editor, "comboBox_FileVersion").SelectedItem);
                // The file is deleted first, so the bytes compared afterwards can only come from
                // the editor's save.
                File.Delete(path);
                Call(editor, "button_Save_Click", null, EventArgs.Empty);
            }

            Assert.Equal(written, File.ReadAllBytes(path));
            Assert.Equal(version, new AutoWashSettings(path).FileVersion);
        }

        [Fact]
        public void SettingsEditorUpgradesAnOldFile()
        {
            string path = Path.Combine(TestSetup.NewFolder(), "settings.dat");
            // A version 1.0 file with only the buzzer set.
            new AutoWashSettings { FileVersion = new Version(1, 0), EnableBuzzer = true }.Save(path);

            using (var editor = new AutoWashSettingsEditorForm())
            {
                Assert.Null(Open(() => editor.OpenSettings(path), true));
                var conductivity = Field<NumericUpDown>(editor, "numericUpDown_ConductivityMinimumChange");
                var boardType = Field<ComboBox>(editor, "comboBox_IOBoardType");
                // The controls for fields that a 1.0 file lacks start disabled.
                Assert.False(conductivity.Enabled);
                Assert.False(boardType.Enabled);

                // Setting SelectedItem runs the combo's change handler, which enables those
                // controls for 2.1.
                Field<ComboBox>(editor, "comboBox_FileVersion").SelectedItem = new Version(2, 1);
                Assert.True(conductivity.Enabled);
                Assert.True(boardType.Enabled);
                conductivity.Value = 555;
                Call(editor, "button_Save_Click", null, EventArgs.Empty);
            }

            var saved = new AutoWashSettings(path);
            // The file is saved in the version chosen in the combo, and values from the old file
            // are kept.
            Assert.Equal(new Version(2, 1), saved.FileVersion);
            Assert.True(saved.EnableBuzzer);
            Assert.Equal(555, saved.MinimumConductivityChange);
            // Fields a 1.0 file lacks take the defaults, not zeros.
            Assert.Equal(AutoWashBoardType.HALTYPE_PLANTWASHER_PRO, saved.IOBoardType);
            Assert.Equal(5000, saved.VacuumPump3Settings.MaximumSpeed);
            Assert.Equal(46, saved.MilkingVacuumLevel);
        }

        /// <summary>
        /// A version 1 file is 12 bytes and a version 2 file 14. A version 1 file reads back the MM
        /// hub as false and the MPC count as 1, not the values set.
        /// </summary>
        [Theory]
        [InlineData(1, 12)]
        [InlineData(2, 14)]
        public void M2BusSettingsOfEachVersionAreEditedAndSaved(int major, int length)
        {
            string path = Path.Combine(TestSetup.NewFolder(), "m2bus.dat");
            new AutoWashM2BusSettings { FileVersion = new Version(major, 0), EnableMilkPumpLink = true, EnableAirblastLink = true, MPCCount = 3, EnableMMHub = true }.Save(path);

            using (var editor = new AutoWashMeridianSettingsEditorForm())
            {
                Assert.Null(Open(() => editor.OpenSettings(path), true));
                // Only Pulse8 is switched on through its checkbox; PowerFlush, never set, must
                // stay off.
                Field<CheckBox>(editor, "checkBox_EnablePulse8Control").Checked = true;
                Call(editor, "button_Save_Click", null, EventArgs.Empty);
            }

            // The length shows that the file was saved in the version it was opened with.
            Assert.Equal(length, new FileInfo(path).Length);
            var saved = new AutoWashM2BusSettings(path);
            Assert.Equal(new Version(major, 0), saved.FileVersion);
            Assert.True(saved.EnableMilkPumpLink && saved.EnablePulse8Link && saved.EnableAirblastLink);
            Assert.False(saved.EnablePowerFlushLink);
            Assert.Equal(major == 2, saved.EnableMMHub);
            Assert.Equal(major == 2 ? 3 : 1, saved.MPCCount);
        }

        [Fact]
        public void RejectedFilesShowTheErrorAndKeepWhatWasOpen()
        {
            string folder = TestSetup.NewFolder();
            // The sample is cloned so that the shared array stays intact for other tests.
            byte[] badMarker = (byte[])SampleStep.Clone();
            // Changing the final byte makes the load fail with the footer error.
            badMarker[29] = 0;
            File.WriteAllBytes(Path.Combine(folder, "bad.wcf"), badMarker);
            // Three bytes are too few for any settings file.
            File.WriteAllBytes(Path.Combine(folder, "short.dat"), new byte[] { 0xAC, 0x1B, 0x00 });
            new AutoWashSettings().Save(Path.Combine(folder, "settings.dat"));

            using (var editor = new AutoWashProgramEditorForm())
            {
                // The open returns false, and the message box text joins the editor's prefix to
                // the loader's message.
                Assert.Equal("Error loading wash program file: Step footer is incorrect", Open(() => editor.OpenWashProgram(Path.Combine(folder, "bad.wcf")), false));
                // The three default steps remain: a failed open keeps the program that was already
                // open.
                Assert.Equal(3, editor.WashProgram.Program.Count);
            }
            using (var editor = new AutoWashSettingsEditorForm())
            {
                Assert.Equal("Error loading wash settings file: Error: Could not correctly read the file", Open(() => editor.OpenSettings(Path.Combine(folder, "short.dat")), false));
                // The default settings, version 2.0, stay in place after the failed open.
                Assert.Equal(new Version(2, 0), editor.Settings.FileVersion);
            }
            using (var editor = new AutoWashMeridianSettingsEditorForm())
            {
                // A controller settings file is not an M2Bus file.
                Assert.Equal("Error loading wash settings file: Error: Footer is incorrect", Open(() => editor.OpenSettings(Path.Combine(folder, "settings.dat")), false));
                // A count the control can't show opens at its nearest limit.
                new AutoWashM2BusSettings { MPCCount = 0 }.Save(Path.Combine(folder, "m2bus.dat"));
                // A file with an MPC count of 0 still opens as loaded.
                Assert.Null(Open(() => editor.OpenSettings(Path.Combine(folder, "m2bus.dat")), true));
                Assert.Equal(1, Field<NumericUpDown>(editor, "numericUpDown_MPCCount").Value);
            }
        }

        /// <summary>
        /// Runs an open that must return loaded, closes the message box it may show, and returns
        /// the box's text (null when none shows).
        /// </summary>
        private static string Open(Func<bool> open, bool loaded)
        {
            // The message stays null unless a message box appears.
            string message = null;
            // The message box form is recognised by a type name that contains "MessageBox".
            using (OnModal(form => form.GetType().Name.Contains("MessageBox"), form =>
            {
                // The box's text is taken from its private string fields whose names contain
                // "text", joined with spaces. This relies on the WinForms implementation's field
                // names.
                message = string.Join(" ", form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(field => field.FieldType == typeof(string) && field.Name.Contains("text")).Select(field => field.GetValue(form)));
                // Closing the box ends its modal loop so that the open call can return.
                form.Close();
            }))
            {
                // open blocks while a box is shown, and the timer closes the box from within.
                Assert.Equal(loaded, open());
            }
            return message;
        }

        /// <summary>
        /// Hands the next modal form that matches to handle, from inside its message loop.
        /// </summary>
        private static Timer OnModal(Func<Form, bool> matches, Action<Form> handle)
        {
            // A System.Windows.Forms.Timer ticks on the UI thread's message loop, which a modal
            // ShowDialog keeps running. So the handler runs while the caller is still blocked.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(matches);
                if (form != null)
                {
                    // The timer is disposed before handle runs, so handle runs at most once, even
                    // if it opens more modal forms itself.
                    timer.Dispose();
                    handle(form);
                }
            };
            timer.Start();
            // The timer is returned so that the caller's using disposes it when no form ever
            // matches.
            return timer;
        }

        private static string[][] Rows(AutoWashProgramEditorForm editor)
        {
            // Each list item becomes an array of its subitem texts, with the first column first.
            return Field<ListView>(editor, "listView_Steps").Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(subItem => subItem.Text).ToArray()).ToArray();
        }

        private static T Field<T>(object form, string name)
        {
            // Reads a private instance field such as a designer control. A wrong name fails with a
            // NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void Call(object form, string name, params object[] arguments)
        {
            // Calls a private method. An exception thrown inside it arrives wrapped in a
            // TargetInvocationException.
            form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, arguments);
        }
    }
}
