/*
 * A window for editing one wash settings file. The constructor fills the drop-down lists and shows
 * a default `AutoWashSettings`; `OpenSettings` can then replace it with one read from disk.
 * `LoadData` copies `Settings` into the controls, and `SaveData` copies the controls back into it.
 * The Save button runs `SaveData` and writes the file, asking for a path when none is known yet.
 * Changing the version selection turns controls on or off to match what that layout stores.
 */
using System;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public partial class AutoWashSettingsEditorForm : Form
    {
        /// <summary>
        /// Null until `OpenSettings` succeeds or a save dialog returns a name. Once it is set, Save
        /// writes to it without asking again.
        /// </summary>
        private string filePath;
        /// <summary>
        /// The object `LoadData` reads and `SaveData` writes. Assigning it from outside does not
        /// refresh the controls, because `LoadData` runs only from the constructor and
        /// `OpenSettings`.
        /// </summary>
        public AutoWashSettings Settings { get; set; }

        public AutoWashSettingsEditorForm()
        {
            InitializeComponent();
            // The lists must be filled before LoadData, because selecting a value looks it up
            // among these items.
            comboBox_FileVersion.Items.AddRange(AutoWashSettings.GetSupportedVersions());
            // The same enum values go into all three pump lists, so `LoadData` can select a pump's
            // type by value in any of them.
            foreach (ComboBox comboBox in new[] { comboBox_VacuumPump1Type, comboBox_VacuumPump2Type, comboBox_VacuumPump3Type })
            {
                foreach (object pumpType in Enum.GetValues(typeof(AutoWashVacuumPumpType)))
                {
                    comboBox.Items.Add(pumpType);
                }
            }
            foreach (object boardType in Enum.GetValues(typeof(AutoWashBoardType)))
            {
                comboBox_IOBoardType.Items.Add(boardType);
            }

            // The form opens usable without a file. `filePath` stays null, so the first save asks
            // where to write.
            Settings = new AutoWashSettings();
            LoadData();
        }

        public bool OpenSettings(string path)
        {
            // Only `ArgumentException` is caught here. Any other exception from the load reaches
            // the caller.
            try
            {
                Settings = new AutoWashSettings(path);
            }
            catch (ArgumentException e)
            {
                // After a failed load, `Settings`, `filePath` and the controls all keep their
                // earlier state, and the caller gets false.
                MessageBox.Show("Error loading wash settings file: " + e.Message, Application.ProductName);
                return false;
            }
            // The path is stored only after a successful load, so a later Save overwrites the file
            // that was opened.
            filePath = path;
            LoadData();
            return true;
        }

        /// <summary>
        /// A `NumericUpDown` throws `ArgumentOutOfRangeException` when given a `Value` outside its
        /// `Minimum` to `Maximum` range, so a stored value beyond a control's range stops the load
        /// partway.
        /// </summary>
        private void LoadData()
        {
            // Setting the version first raises SelectedIndexChanged, which enables or disables the
            // controls that version holds.
            comboBox_FileVersion.SelectedItem = Settings.FileVersion;
            checkBox_EnableBuzzer.Checked = Settings.EnableBuzzer;
            checkBox_EnableWashTroughLockout.Checked = Settings.EnableWashTroughLockout;
            checkBox_EnableMilkTankLockout.Checked = Settings.EnableMilkTankLockout;
            numericUpDown_ConductivityMinimumChange.Value = Settings.MinimumConductivityChange;
            numericUpDown_MinimumVacuumLevel.Value = Settings.MinimumVacuumLevel;
            numericUpDown_MilkingVacuumLevel.Value = Settings.MilkingVacuumLevel;
            numericUpDown_WashingVacuumLevel.Value = Settings.WashingVacuumLevel;
            numericUpDown_MaximumVacuumLevel.Value = Settings.MaximumVacuumLevel;
            comboBox_VacuumPump1Type.SelectedItem = Settings.VacuumPump1Settings.PumpType;
            numericUpDown_VacuumPump1MinimumSpeed.Value = Settings.VacuumPump1Settings.MinimumSpeed;
            numericUpDown_VacuumPump1MaximumSpeed.Value = Settings.VacuumPump1Settings.MaximumSpeed;
            comboBox_VacuumPump2Type.SelectedItem = Settings.VacuumPump2Settings.PumpType;
            numericUpDown_VacuumPump2MinimumSpeed.Value = Settings.VacuumPump2Settings.MinimumSpeed;
            numericUpDown_VacuumPump2MaximumSpeed.Value = Settings.VacuumPump2Settings.MaximumSpeed;
            comboBox_VacuumPump3Type.SelectedItem = Settings.VacuumPump3Settings.PumpType;
            numericUpDown_VacuumPump3MinimumSpeed.Value = Settings.VacuumPump3Settings.MinimumSpeed;
            numericUpDown_VacuumPump3MaximumSpeed.Value = Settings.VacuumPump3Settings.MaximumSpeed;
            numericUpDown_ChemicalPump1Calibration.Value = Settings.ChemicalPump1Calibration;
            numericUpDown_ChemicalPump2Calibration.Value = Settings.ChemicalPump2Calibration;
            numericUpDown_ChemicalPump3Calibration.Value = Settings.ChemicalPump3Calibration;
            numericUpDown_ChemicalPump4Calibration.Value = Settings.ChemicalPump4Calibration;
            numericUpDown_IOBoardAddress.Value = Settings.IOBoardAddress;
            comboBox_IOBoardType.SelectedItem = Settings.IOBoardType;
        }

        /// <summary>
        /// Every control is read, whether enabled or not. A field the chosen version does not store
        /// still takes whatever value its control holds.
        /// </summary>
        private void SaveData()
        {
            // With nothing selected, this cast yields null and stores null as the version.
            Settings.FileVersion = (Version)comboBox_FileVersion.SelectedItem;
            Settings.EnableBuzzer = checkBox_EnableBuzzer.Checked;
            Settings.EnableWashTroughLockout = checkBox_EnableWashTroughLockout.Checked;
            Settings.EnableMilkTankLockout = checkBox_EnableMilkTankLockout.Checked;
            // The ranges of the controls keep these casts within the field sizes.
            Settings.MinimumConductivityChange = (ushort)numericUpDown_ConductivityMinimumChange.Value;
            Settings.MinimumVacuumLevel = (byte)numericUpDown_MinimumVacuumLevel.Value;
            Settings.MilkingVacuumLevel = (byte)numericUpDown_MilkingVacuumLevel.Value;
            Settings.WashingVacuumLevel = (byte)numericUpDown_WashingVacuumLevel.Value;
            Settings.MaximumVacuumLevel = (byte)numericUpDown_MaximumVacuumLevel.Value;
            // The pump settings are a struct, so each pump is written back whole.
            Settings.VacuumPump1Settings = ReadPumpSettings(Settings.VacuumPump1Settings, comboBox_VacuumPump1Type, numericUpDown_VacuumPump1MinimumSpeed, numericUpDown_VacuumPump1MaximumSpeed);
            Settings.VacuumPump2Settings = ReadPumpSettings(Settings.VacuumPump2Settings, comboBox_VacuumPump2Type, numericUpDown_VacuumPump2MinimumSpeed, numericUpDown_VacuumPump2MaximumSpeed);
            Settings.VacuumPump3Settings = ReadPumpSettings(Settings.VacuumPump3Settings, comboBox_VacuumPump3Type, numericUpDown_VacuumPump3MinimumSpeed, numericUpDown_VacuumPump3MaximumSpeed);
            Settings.ChemicalPump1Calibration = (ushort)numericUpDown_ChemicalPump1Calibration.Value;
            Settings.ChemicalPump2Calibration = (ushort)numericUpDown_ChemicalPump2Calibration.Value;
            Settings.ChemicalPump3Calibration = (ushort)numericUpDown_ChemicalPump3Calibration.Value;
            Settings.ChemicalPump4Calibration = (ushort)numericUpDown_ChemicalPump4Calibration.Value;
            Settings.IOBoardAddress = (byte)numericUpDown_IOBoardAddress.Value;
            // A type the file holds but the list lacks selects nothing and is kept as it was.
            if (comboBox_IOBoardType.SelectedItem != null)
            {
                Settings.IOBoardType = (AutoWashBoardType)comboBox_IOBoardType.SelectedItem;
            }
        }

        /// <summary>
        /// The struct arrives as a copy. The type is overwritten only when something is selected,
        /// both speeds are always overwritten, and any other fields pass through unchanged. The
        /// caller must assign the returned copy back, or the edits are lost.
        /// </summary>
        private static AutoWashVacuumPumpSettings ReadPumpSettings(AutoWashVacuumPumpSettings pumpSettings, ComboBox pumpType, NumericUpDown minimumSpeed, NumericUpDown maximumSpeed)
        {
            if (pumpType.SelectedItem != null)
            {
                pumpSettings.PumpType = (AutoWashVacuumPumpType)pumpType.SelectedItem;
            }
            pumpSettings.MinimumSpeed = (ushort)minimumSpeed.Value;
            pumpSettings.MaximumSpeed = (ushort)maximumSpeed.Value;
            return pumpSettings;
        }

        /// <summary>
        /// `SaveData` runs before the dialog, so `Settings` holds the control values even if the
        /// dialog is cancelled. A cancel leaves `filePath` null, and the next click asks again.
        /// Exceptions from `Save` are not caught here.
        /// </summary>
        private void button_Save_Click(object sender, EventArgs e)
        {
            SaveData();
            if (filePath == null)
            {
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                filePath = saveFileDialog.FileName;
            }

            Settings.Save(filePath);
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs on every change of selection, including the one `LoadData` makes. For example,
        /// choosing 1.6 turns on the conductivity change, chemical pumps, minimum and maximum
        /// vacuum, pump 1 type and milking level. It leaves the washing level, the per-pump blocks
        /// and the board type off.
        /// </summary>
        private void comboBox_FileVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // `Version` compares each component as a number, so 1.12 counts as later than 1.8,
            // unlike a text comparison.
            var selectedVersion = (Version)comboBox_FileVersion.SelectedItem;

            // Each layout holds the fields of the one before it and adds its own (see the layouts
            // read by AutoWashSettings). 1.5 to 1.8 hold only pump 1's type, which they use for all
            // three pumps. Disabled controls keep their values.
            numericUpDown_ConductivityMinimumChange.Enabled = selectedVersion >= new Version(1, 2);
            groupBox_ChemicalPumps.Enabled = selectedVersion >= new Version(1, 3);
            numericUpDown_MinimumVacuumLevel.Enabled = selectedVersion >= new Version(1, 5);
            numericUpDown_MaximumVacuumLevel.Enabled = selectedVersion >= new Version(1, 5);
            comboBox_VacuumPump1Type.Enabled = selectedVersion >= new Version(1, 5);
            numericUpDown_MilkingVacuumLevel.Enabled = selectedVersion >= new Version(1, 6);
            numericUpDown_WashingVacuumLevel.Enabled = selectedVersion >= new Version(1, 7);
            // From 1.12, the pump speeds, the pump 2 and 3 types and the board address are all
            // enabled together by this one flag.
            bool pumpBlocks = selectedVersion >= new Version(1, 12);
            numericUpDown_VacuumPump1MinimumSpeed.Enabled = pumpBlocks;
            numericUpDown_VacuumPump1MaximumSpeed.Enabled = pumpBlocks;
            comboBox_VacuumPump2Type.Enabled = pumpBlocks;
            numericUpDown_VacuumPump2MinimumSpeed.Enabled = pumpBlocks;
            numericUpDown_VacuumPump2MaximumSpeed.Enabled = pumpBlocks;
            comboBox_VacuumPump3Type.Enabled = pumpBlocks;
            numericUpDown_VacuumPump3MinimumSpeed.Enabled = pumpBlocks;
            numericUpDown_VacuumPump3MaximumSpeed.Enabled = pumpBlocks;
            numericUpDown_IOBoardAddress.Enabled = pumpBlocks;
            // The board type is the only control that needs 2.1. It stays off for every 1.x
            // layout, even where the board address is on.
            comboBox_IOBoardType.Enabled = selectedVersion >= new Version(2, 1);
        }
    }
}
