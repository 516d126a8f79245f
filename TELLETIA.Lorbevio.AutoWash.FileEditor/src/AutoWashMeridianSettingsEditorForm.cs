/*
 * A Windows Forms dialog for editing an M2Bus wash settings object. The constructor lists the
 * supported file versions and shows a new default settings object. OpenSettings replaces that
 * object with one read from a file. LoadData copies the object into the controls, and SaveData
 * copies the controls back before the Save button writes the file. Choosing a version enables only
 * the controls that apply to it. The settings object and filePath are shared by all of these
 * methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public class AutoWashMeridianSettingsEditorForm : Form
    {
        private IContainer components;

        private GroupBox groupBox_GeneralSettings;

        private CheckBox checkBox_EnablePowerFlushSystem;

        private CheckBox checkBox_EnablePulse8Control;

        private CheckBox checkBox_EnableMilkPumpControl;

        private NumericUpDown numericUpDown_MPCCount;

        private Label label_MPCCount;

        private Panel panel1;
        private Button button_Save;
        private Button button_Close;
        private PictureBox pictureBox1;

        private CheckBox checkBox_EnableMMHub;

        private CheckBox checkBox_EnableMPCSystem;

        private CheckBox checkBox_EnableRemoteVacuumSensor;

        private CheckBox checkBox_EnableAirBlast;

        private SaveFileDialog saveFileDialog;
        /// <summary>
        /// Stays null until OpenSettings succeeds or the user picks a file in the save dialog. Once
        /// set, every later Save writes to it without asking.
        /// </summary>
        private string filePath;
        /// <summary>
        /// Assigning this from outside does not refresh the controls, because only the constructor
        /// and OpenSettings call LoadData.
        /// </summary>
        public AutoWashM2BusSettings M2BusSettings { get; set; }

        public AutoWashMeridianSettingsEditorForm()
        {
            InitializeComponent();
            // The combo box exists only after InitializeComponent, and it must hold the versions
            // before LoadData so that setting SelectedItem can match one of them.
            comboBox_FileVersion.Items.AddRange(AutoWashM2BusSettings.GetSupportedVersions());

            M2BusSettings = new AutoWashM2BusSettings();
            LoadData();
        }

        public bool OpenSettings(string path)
        {
            try
            {
                // The field is replaced only if loading returns normally. After an
                // ArgumentException, the previous settings and filePath stay in place. Other
                // exception types are not caught and reach the caller.
                M2BusSettings = new AutoWashM2BusSettings(path);
            }
            catch (ArgumentException e)
            {
                MessageBox.Show("Error loading wash settings file: " + e.Message, Application.ProductName);
                return false;
            }
            filePath = path;
            LoadData();
            return true;
        }

        private void LoadData()
        {
            // The combo box finds the item with Equals, and Version compares by value, so an equal
            // version from the file selects the listed item. A change of index raises
            // SelectedIndexChanged, which sets which controls are enabled.
            comboBox_FileVersion.SelectedItem = M2BusSettings.FileVersion;
            checkBox_EnablePowerFlushSystem.Checked = M2BusSettings.EnablePowerFlushLink;
            checkBox_EnablePulse8Control.Checked = M2BusSettings.EnablePulse8Link;
            checkBox_EnableMilkPumpControl.Checked = M2BusSettings.EnableMilkPumpLink;
            checkBox_EnableMMHub.Checked = M2BusSettings.EnableMMHub;
            checkBox_EnableMPCSystem.Checked = M2BusSettings.EnableMilkingPointControlLink;
            checkBox_EnableRemoteVacuumSensor.Checked = M2BusSettings.EnableRemoteVacuumSensorLink;
            checkBox_EnableAirBlast.Checked = M2BusSettings.EnableAirblastLink;
            // The control only accepts 1 to 256, so a count outside that range in the file is
            // shown at the nearest limit of the control.
            numericUpDown_MPCCount.Value = Math.Min(Math.Max(M2BusSettings.MPCCount, numericUpDown_MPCCount.Minimum), numericUpDown_MPCCount.Maximum);
        }

        private void SaveData()
        {
            M2BusSettings.FileVersion = (Version)comboBox_FileVersion.SelectedItem;
            M2BusSettings.EnablePowerFlushLink = checkBox_EnablePowerFlushSystem.Checked;
            M2BusSettings.EnablePulse8Link = checkBox_EnablePulse8Control.Checked;
            M2BusSettings.EnableMilkPumpLink = checkBox_EnableMilkPumpControl.Checked;
            M2BusSettings.EnableMMHub = checkBox_EnableMMHub.Checked;
            M2BusSettings.EnableMilkingPointControlLink = checkBox_EnableMPCSystem.Checked;
            M2BusSettings.EnableRemoteVacuumSensorLink = checkBox_EnableRemoteVacuumSensor.Checked;
            M2BusSettings.EnableAirblastLink = checkBox_EnableAirBlast.Checked;
            // The control keeps the value between 1 and 256, so the cast fits a ushort. For
            // example, 256 is stored as 256.
            M2BusSettings.MPCCount = (ushort)numericUpDown_MPCCount.Value;
        }

        private void button_Save_Click(object sender, EventArgs e)
        {
            // This runs before the dialog, so the settings object holds the control values even if
            // the user then cancels.
            SaveData();
            if (filePath == null)
            {
                // Cancelling leaves filePath null, so nothing is written and the next Save asks
                // again.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                filePath = saveFileDialog.FileName;
            }

            // Errors raised while writing are not caught here.
            M2BusSettings.Save(filePath);
        }

        private Label label18;
        private ComboBox comboBox_FileVersion;

        /// <summary>
        /// Only versions 1.0 and 2.0 are handled. Any other selection leaves each control's Enabled
        /// state as it was.
        /// </summary>
        private void comboBox_FileVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedVersion = (Version)comboBox_FileVersion.SelectedItem;

            // The comparison is by value, including the unset build and revision parts. A
            // Version(1, 0, 0) has build 0, so it would not match.
            if (selectedVersion == new Version(1, 0))
            {
                checkBox_EnablePowerFlushSystem.Enabled = true;
                checkBox_EnablePulse8Control.Enabled = true;
                checkBox_EnableMilkPumpControl.Enabled = true;
                // Disabled controls keep their values. SaveData copies them into the settings,
                // but a 1.0 file does not hold them.
                checkBox_EnableMMHub.Enabled = false;
                checkBox_EnableMPCSystem.Enabled = false;
                checkBox_EnableRemoteVacuumSensor.Enabled = false;
                checkBox_EnableAirBlast.Enabled = true;
                numericUpDown_MPCCount.Enabled = false;
            }
            else if (selectedVersion == new Version(2, 0))
            {
                checkBox_EnablePowerFlushSystem.Enabled = true;
                checkBox_EnablePulse8Control.Enabled = true;
                checkBox_EnableMilkPumpControl.Enabled = true;
                checkBox_EnableMMHub.Enabled = true;
                checkBox_EnableMPCSystem.Enabled = true;
                checkBox_EnableRemoteVacuumSensor.Enabled = true;
                checkBox_EnableAirBlast.Enabled = true;
                numericUpDown_MPCCount.Enabled = true;
            }
        }

        /// <summary>
        /// The components container is disposed here, and the child controls are disposed by the
        /// base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoWashMeridianSettingsEditorForm));
            this.groupBox_GeneralSettings = new System.Windows.Forms.GroupBox();
            this.checkBox_EnableMMHub = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableMPCSystem = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableRemoteVacuumSensor = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableAirBlast = new System.Windows.Forms.CheckBox();
            this.numericUpDown_MPCCount = new System.Windows.Forms.NumericUpDown();
            this.label_MPCCount = new System.Windows.Forms.Label();
            this.checkBox_EnablePowerFlushSystem = new System.Windows.Forms.CheckBox();
            this.checkBox_EnablePulse8Control = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableMilkPumpControl = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.comboBox_FileVersion = new System.Windows.Forms.ComboBox();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox_GeneralSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MPCCount)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_GeneralSettings
            // 
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnableMMHub);
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnableMPCSystem);
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnableRemoteVacuumSensor);
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnableAirBlast);
            this.groupBox_GeneralSettings.Controls.Add(this.numericUpDown_MPCCount);
            this.groupBox_GeneralSettings.Controls.Add(this.label_MPCCount);
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnablePowerFlushSystem);
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnablePulse8Control);
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnableMilkPumpControl);
            this.groupBox_GeneralSettings.Location = new System.Drawing.Point(54, 6);
            this.groupBox_GeneralSettings.Name = "groupBox_GeneralSettings";
            this.groupBox_GeneralSettings.Size = new System.Drawing.Size(558, 184);
            this.groupBox_GeneralSettings.TabIndex = 7;
            this.groupBox_GeneralSettings.TabStop = false;
            this.groupBox_GeneralSettings.Text = "Global M2Bus Settings";
            // 
            // checkBox_EnableMMHub
            // 
            this.checkBox_EnableMMHub.AutoSize = true;
            this.checkBox_EnableMMHub.Location = new System.Drawing.Point(6, 157);
            this.checkBox_EnableMMHub.Name = "checkBox_EnableMMHub";
            this.checkBox_EnableMMHub.Size = new System.Drawing.Size(103, 17);
            this.checkBox_EnableMMHub.TabIndex = 8;
            this.checkBox_EnableMMHub.Text = "Enable MM Hub";
            this.checkBox_EnableMMHub.UseVisualStyleBackColor = true;
            // 
            // checkBox_EnableMPCSystem
            // 
            this.checkBox_EnableMPCSystem.AutoSize = true;
            this.checkBox_EnableMPCSystem.Location = new System.Drawing.Point(6, 134);
            this.checkBox_EnableMPCSystem.Name = "checkBox_EnableMPCSystem";
            this.checkBox_EnableMPCSystem.Size = new System.Drawing.Size(227, 17);
            this.checkBox_EnableMPCSystem.TabIndex = 7;
            this.checkBox_EnableMPCSystem.Text = "Enable Milking Point Control (MPC) System";
            this.checkBox_EnableMPCSystem.UseVisualStyleBackColor = true;
            // 
            // checkBox_EnableRemoteVacuumSensor
            // 
            this.checkBox_EnableRemoteVacuumSensor.AutoSize = true;
            this.checkBox_EnableRemoteVacuumSensor.Location = new System.Drawing.Point(6, 111);
            this.checkBox_EnableRemoteVacuumSensor.Name = "checkBox_EnableRemoteVacuumSensor";
            this.checkBox_EnableRemoteVacuumSensor.Size = new System.Drawing.Size(177, 17);
            this.checkBox_EnableRemoteVacuumSensor.TabIndex = 6;
            this.checkBox_EnableRemoteVacuumSensor.Text = "Enable Remote Vacuum Sensor";
            this.checkBox_EnableRemoteVacuumSensor.UseVisualStyleBackColor = true;
            // 
            // checkBox_EnableAirBlast
            // 
            this.checkBox_EnableAirBlast.AutoSize = true;
            this.checkBox_EnableAirBlast.Location = new System.Drawing.Point(6, 88);
            this.checkBox_EnableAirBlast.Name = "checkBox_EnableAirBlast";
            this.checkBox_EnableAirBlast.Size = new System.Drawing.Size(133, 17);
            this.checkBox_EnableAirBlast.TabIndex = 5;
            this.checkBox_EnableAirBlast.Text = "Enable AirBlast Control";
            this.checkBox_EnableAirBlast.UseVisualStyleBackColor = true;
            // 
            // numericUpDown_MPCCount
            // 
            this.numericUpDown_MPCCount.Location = new System.Drawing.Point(373, 133);
            this.numericUpDown_MPCCount.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.numericUpDown_MPCCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_MPCCount.Name = "numericUpDown_MPCCount";
            this.numericUpDown_MPCCount.Size = new System.Drawing.Size(67, 20);
            this.numericUpDown_MPCCount.TabIndex = 4;
            this.numericUpDown_MPCCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label_MPCCount
            // 
            this.label_MPCCount.AutoSize = true;
            this.label_MPCCount.Location = new System.Drawing.Point(296, 135);
            this.label_MPCCount.Name = "label_MPCCount";
            this.label_MPCCount.Size = new System.Drawing.Size(64, 13);
            this.label_MPCCount.TabIndex = 3;
            this.label_MPCCount.Text = "MPC Count:";
            // 
            // checkBox_EnablePowerFlushSystem
            // 
            this.checkBox_EnablePowerFlushSystem.AutoSize = true;
            this.checkBox_EnablePowerFlushSystem.Location = new System.Drawing.Point(6, 65);
            this.checkBox_EnablePowerFlushSystem.Name = "checkBox_EnablePowerFlushSystem";
            this.checkBox_EnablePowerFlushSystem.Size = new System.Drawing.Size(157, 17);
            this.checkBox_EnablePowerFlushSystem.TabIndex = 2;
            this.checkBox_EnablePowerFlushSystem.Text = "Enable Power Flush System";
            this.checkBox_EnablePowerFlushSystem.UseVisualStyleBackColor = true;
            // 
            // checkBox_EnablePulse8Control
            // 
            this.checkBox_EnablePulse8Control.AutoSize = true;
            this.checkBox_EnablePulse8Control.Location = new System.Drawing.Point(6, 42);
            this.checkBox_EnablePulse8Control.Name = "checkBox_EnablePulse8Control";
            this.checkBox_EnablePulse8Control.Size = new System.Drawing.Size(133, 17);
            this.checkBox_EnablePulse8Control.TabIndex = 1;
            this.checkBox_EnablePulse8Control.Text = "Enable Pulse 8 Control";
            this.checkBox_EnablePulse8Control.UseVisualStyleBackColor = true;
            // 
            // checkBox_EnableMilkPumpControl
            // 
            this.checkBox_EnableMilkPumpControl.AutoSize = true;
            this.checkBox_EnableMilkPumpControl.Location = new System.Drawing.Point(6, 19);
            this.checkBox_EnableMilkPumpControl.Name = "checkBox_EnableMilkPumpControl";
            this.checkBox_EnableMilkPumpControl.Size = new System.Drawing.Size(147, 17);
            this.checkBox_EnableMilkPumpControl.TabIndex = 0;
            this.checkBox_EnableMilkPumpControl.Text = "Enable Milk Pump Control";
            this.checkBox_EnableMilkPumpControl.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.comboBox_FileVersion);
            this.panel1.Controls.Add(this.button_Save);
            this.panel1.Controls.Add(this.button_Close);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 203);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(624, 47);
            this.panel1.TabIndex = 6;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 17);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(64, 13);
            this.label18.TabIndex = 8;
            this.label18.Text = "File Version:";
            // 
            // comboBox_FileVersion
            // 
            this.comboBox_FileVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FileVersion.FormattingEnabled = true;
            this.comboBox_FileVersion.Location = new System.Drawing.Point(82, 14);
            this.comboBox_FileVersion.Name = "comboBox_FileVersion";
            this.comboBox_FileVersion.Size = new System.Drawing.Size(67, 21);
            this.comboBox_FileVersion.TabIndex = 7;
            this.comboBox_FileVersion.SelectedIndexChanged += new System.EventHandler(this.comboBox_FileVersion_SelectedIndexChanged);
            // 
            // button_Save
            // 
            this.button_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Save.Location = new System.Drawing.Point(427, 12);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(75, 23);
            this.button_Save.TabIndex = 1;
            this.button_Save.Text = "Save";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Close.Location = new System.Drawing.Point(523, 12);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.TabIndex = 0;
            this.button_Close.Text = "Close";
            this.button_Close.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(36, 34);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "*.dat";
            this.saveFileDialog.Filter = "Auto Wash M2Bus Settings File (*.dat)|*.dat|All Files (*.*)|*.*";
            this.saveFileDialog.Title = "Save Settings File";
            // 
            // AutoWashMeridianSettingsEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(624, 250);
            this.Controls.Add(this.groupBox_GeneralSettings);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoWashMeridianSettingsEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto Wash M2Bus Settings Editor";
            this.groupBox_GeneralSettings.ResumeLayout(false);
            this.groupBox_GeneralSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MPCCount)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
