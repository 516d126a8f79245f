namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    partial class AutoWashSettingsEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoWashSettingsEditorForm));
            this.groupBox_GeneralSettings = new System.Windows.Forms.GroupBox();
            this.checkBox_EnableBuzzer = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableWashTroughLockout = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableMilkTankLockout = new System.Windows.Forms.CheckBox();
            this.label_ConductivityMinimumChange = new System.Windows.Forms.Label();
            this.numericUpDown_ConductivityMinimumChange = new System.Windows.Forms.NumericUpDown();
            this.groupBox_VacuumLevels = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown_MinimumVacuumLevel = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown_MilkingVacuumLevel = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDown_WashingVacuumLevel = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDown_MaximumVacuumLevel = new System.Windows.Forms.NumericUpDown();
            this.groupBox_VacuumPumps = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBox_VacuumPump1Type = new System.Windows.Forms.ComboBox();
            this.numericUpDown_VacuumPump1MinimumSpeed = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_VacuumPump1MaximumSpeed = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBox_VacuumPump2Type = new System.Windows.Forms.ComboBox();
            this.numericUpDown_VacuumPump2MinimumSpeed = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_VacuumPump2MaximumSpeed = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox_VacuumPump3Type = new System.Windows.Forms.ComboBox();
            this.numericUpDown_VacuumPump3MinimumSpeed = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_VacuumPump3MaximumSpeed = new System.Windows.Forms.NumericUpDown();
            this.groupBox_ChemicalPumps = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDown_ChemicalPump1Calibration = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.numericUpDown_ChemicalPump2Calibration = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.numericUpDown_ChemicalPump3Calibration = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.numericUpDown_ChemicalPump4Calibration = new System.Windows.Forms.NumericUpDown();
            this.groupBox_IOBoard = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDown_IOBoardAddress = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBox_IOBoardType = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.comboBox_FileVersion = new System.Windows.Forms.ComboBox();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox_GeneralSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ConductivityMinimumChange)).BeginInit();
            this.groupBox_VacuumLevels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MinimumVacuumLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MilkingVacuumLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WashingVacuumLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaximumVacuumLevel)).BeginInit();
            this.groupBox_VacuumPumps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump1MinimumSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump1MaximumSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump2MinimumSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump2MaximumSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump3MinimumSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump3MaximumSpeed)).BeginInit();
            this.groupBox_ChemicalPumps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChemicalPump1Calibration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChemicalPump2Calibration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChemicalPump3Calibration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChemicalPump4Calibration)).BeginInit();
            this.groupBox_IOBoard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_IOBoardAddress)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_GeneralSettings
            // 
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnableBuzzer);
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnableWashTroughLockout);
            this.groupBox_GeneralSettings.Controls.Add(this.checkBox_EnableMilkTankLockout);
            this.groupBox_GeneralSettings.Controls.Add(this.label_ConductivityMinimumChange);
            this.groupBox_GeneralSettings.Controls.Add(this.numericUpDown_ConductivityMinimumChange);
            this.groupBox_GeneralSettings.Location = new System.Drawing.Point(54, 6);
            this.groupBox_GeneralSettings.Name = "groupBox_GeneralSettings";
            this.groupBox_GeneralSettings.Size = new System.Drawing.Size(558, 92);
            this.groupBox_GeneralSettings.TabIndex = 0;
            this.groupBox_GeneralSettings.TabStop = false;
            this.groupBox_GeneralSettings.Text = "General Settings";
            // 
            // checkBox_EnableBuzzer
            // 
            this.checkBox_EnableBuzzer.AutoSize = true;
            this.checkBox_EnableBuzzer.Location = new System.Drawing.Point(6, 19);
            this.checkBox_EnableBuzzer.Name = "checkBox_EnableBuzzer";
            this.checkBox_EnableBuzzer.Size = new System.Drawing.Size(91, 17);
            this.checkBox_EnableBuzzer.TabIndex = 0;
            this.checkBox_EnableBuzzer.Text = "Enable Buzzer";
            this.checkBox_EnableBuzzer.UseVisualStyleBackColor = true;
            // 
            // checkBox_EnableWashTroughLockout
            // 
            this.checkBox_EnableWashTroughLockout.AutoSize = true;
            this.checkBox_EnableWashTroughLockout.Location = new System.Drawing.Point(6, 42);
            this.checkBox_EnableWashTroughLockout.Name = "checkBox_EnableWashTroughLockout";
            this.checkBox_EnableWashTroughLockout.Size = new System.Drawing.Size(163, 17);
            this.checkBox_EnableWashTroughLockout.TabIndex = 1;
            this.checkBox_EnableWashTroughLockout.Text = "Enable Wash Trough Lockout";
            this.checkBox_EnableWashTroughLockout.UseVisualStyleBackColor = true;
            // 
            // checkBox_EnableMilkTankLockout
            // 
            this.checkBox_EnableMilkTankLockout.AutoSize = true;
            this.checkBox_EnableMilkTankLockout.Location = new System.Drawing.Point(6, 65);
            this.checkBox_EnableMilkTankLockout.Name = "checkBox_EnableMilkTankLockout";
            this.checkBox_EnableMilkTankLockout.Size = new System.Drawing.Size(155, 17);
            this.checkBox_EnableMilkTankLockout.TabIndex = 2;
            this.checkBox_EnableMilkTankLockout.Text = "Enable Milk Tank Lockout";
            this.checkBox_EnableMilkTankLockout.UseVisualStyleBackColor = true;
            // 
            // label_ConductivityMinimumChange
            // 
            this.label_ConductivityMinimumChange.AutoSize = true;
            this.label_ConductivityMinimumChange.Location = new System.Drawing.Point(296, 20);
            this.label_ConductivityMinimumChange.Name = "label_ConductivityMinimumChange";
            this.label_ConductivityMinimumChange.Size = new System.Drawing.Size(153, 13);
            this.label_ConductivityMinimumChange.TabIndex = 3;
            this.label_ConductivityMinimumChange.Text = "Minimum Conductivity Change:";
            // 
            // numericUpDown_ConductivityMinimumChange
            // 
            this.numericUpDown_ConductivityMinimumChange.Location = new System.Drawing.Point(460, 18);
            this.numericUpDown_ConductivityMinimumChange.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_ConductivityMinimumChange.Name = "numericUpDown_ConductivityMinimumChange";
            this.numericUpDown_ConductivityMinimumChange.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_ConductivityMinimumChange.TabIndex = 4;
            // 
            // groupBox_VacuumLevels
            // 
            this.groupBox_VacuumLevels.Controls.Add(this.label1);
            this.groupBox_VacuumLevels.Controls.Add(this.numericUpDown_MinimumVacuumLevel);
            this.groupBox_VacuumLevels.Controls.Add(this.label2);
            this.groupBox_VacuumLevels.Controls.Add(this.numericUpDown_MilkingVacuumLevel);
            this.groupBox_VacuumLevels.Controls.Add(this.label3);
            this.groupBox_VacuumLevels.Controls.Add(this.numericUpDown_WashingVacuumLevel);
            this.groupBox_VacuumLevels.Controls.Add(this.label4);
            this.groupBox_VacuumLevels.Controls.Add(this.numericUpDown_MaximumVacuumLevel);
            this.groupBox_VacuumLevels.Location = new System.Drawing.Point(54, 104);
            this.groupBox_VacuumLevels.Name = "groupBox_VacuumLevels";
            this.groupBox_VacuumLevels.Size = new System.Drawing.Size(558, 72);
            this.groupBox_VacuumLevels.TabIndex = 1;
            this.groupBox_VacuumLevels.TabStop = false;
            this.groupBox_VacuumLevels.Text = "Vacuum Levels (kPa)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Minimum:";
            // 
            // numericUpDown_MinimumVacuumLevel
            // 
            this.numericUpDown_MinimumVacuumLevel.Location = new System.Drawing.Point(90, 20);
            this.numericUpDown_MinimumVacuumLevel.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_MinimumVacuumLevel.Name = "numericUpDown_MinimumVacuumLevel";
            this.numericUpDown_MinimumVacuumLevel.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_MinimumVacuumLevel.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Milking:";
            // 
            // numericUpDown_MilkingVacuumLevel
            // 
            this.numericUpDown_MilkingVacuumLevel.Location = new System.Drawing.Point(90, 46);
            this.numericUpDown_MilkingVacuumLevel.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_MilkingVacuumLevel.Name = "numericUpDown_MilkingVacuumLevel";
            this.numericUpDown_MilkingVacuumLevel.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_MilkingVacuumLevel.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(296, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Washing:";
            // 
            // numericUpDown_WashingVacuumLevel
            // 
            this.numericUpDown_WashingVacuumLevel.Location = new System.Drawing.Point(380, 20);
            this.numericUpDown_WashingVacuumLevel.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_WashingVacuumLevel.Name = "numericUpDown_WashingVacuumLevel";
            this.numericUpDown_WashingVacuumLevel.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_WashingVacuumLevel.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(296, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Maximum:";
            // 
            // numericUpDown_MaximumVacuumLevel
            // 
            this.numericUpDown_MaximumVacuumLevel.Location = new System.Drawing.Point(380, 46);
            this.numericUpDown_MaximumVacuumLevel.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_MaximumVacuumLevel.Name = "numericUpDown_MaximumVacuumLevel";
            this.numericUpDown_MaximumVacuumLevel.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_MaximumVacuumLevel.TabIndex = 7;
            // 
            // groupBox_VacuumPumps
            // 
            this.groupBox_VacuumPumps.Controls.Add(this.label5);
            this.groupBox_VacuumPumps.Controls.Add(this.label6);
            this.groupBox_VacuumPumps.Controls.Add(this.label7);
            this.groupBox_VacuumPumps.Controls.Add(this.label8);
            this.groupBox_VacuumPumps.Controls.Add(this.comboBox_VacuumPump1Type);
            this.groupBox_VacuumPumps.Controls.Add(this.numericUpDown_VacuumPump1MinimumSpeed);
            this.groupBox_VacuumPumps.Controls.Add(this.numericUpDown_VacuumPump1MaximumSpeed);
            this.groupBox_VacuumPumps.Controls.Add(this.label9);
            this.groupBox_VacuumPumps.Controls.Add(this.comboBox_VacuumPump2Type);
            this.groupBox_VacuumPumps.Controls.Add(this.numericUpDown_VacuumPump2MinimumSpeed);
            this.groupBox_VacuumPumps.Controls.Add(this.numericUpDown_VacuumPump2MaximumSpeed);
            this.groupBox_VacuumPumps.Controls.Add(this.label10);
            this.groupBox_VacuumPumps.Controls.Add(this.comboBox_VacuumPump3Type);
            this.groupBox_VacuumPumps.Controls.Add(this.numericUpDown_VacuumPump3MinimumSpeed);
            this.groupBox_VacuumPumps.Controls.Add(this.numericUpDown_VacuumPump3MaximumSpeed);
            this.groupBox_VacuumPumps.Location = new System.Drawing.Point(54, 182);
            this.groupBox_VacuumPumps.Name = "groupBox_VacuumPumps";
            this.groupBox_VacuumPumps.Size = new System.Drawing.Size(558, 126);
            this.groupBox_VacuumPumps.TabIndex = 2;
            this.groupBox_VacuumPumps.TabStop = false;
            this.groupBox_VacuumPumps.Text = "Vacuum Pumps";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(90, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Type";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(250, 19);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Minimum Speed";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(380, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Maximum Speed";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 41);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "Pump 1:";
            // 
            // comboBox_VacuumPump1Type
            // 
            this.comboBox_VacuumPump1Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_VacuumPump1Type.FormattingEnabled = true;
            this.comboBox_VacuumPump1Type.Location = new System.Drawing.Point(90, 38);
            this.comboBox_VacuumPump1Type.Name = "comboBox_VacuumPump1Type";
            this.comboBox_VacuumPump1Type.Size = new System.Drawing.Size(140, 21);
            this.comboBox_VacuumPump1Type.TabIndex = 4;
            // 
            // numericUpDown_VacuumPump1MinimumSpeed
            // 
            this.numericUpDown_VacuumPump1MinimumSpeed.Location = new System.Drawing.Point(250, 38);
            this.numericUpDown_VacuumPump1MinimumSpeed.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_VacuumPump1MinimumSpeed.Name = "numericUpDown_VacuumPump1MinimumSpeed";
            this.numericUpDown_VacuumPump1MinimumSpeed.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown_VacuumPump1MinimumSpeed.TabIndex = 5;
            // 
            // numericUpDown_VacuumPump1MaximumSpeed
            // 
            this.numericUpDown_VacuumPump1MaximumSpeed.Location = new System.Drawing.Point(380, 38);
            this.numericUpDown_VacuumPump1MaximumSpeed.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_VacuumPump1MaximumSpeed.Name = "numericUpDown_VacuumPump1MaximumSpeed";
            this.numericUpDown_VacuumPump1MaximumSpeed.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown_VacuumPump1MaximumSpeed.TabIndex = 6;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 69);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(44, 13);
            this.label9.TabIndex = 7;
            this.label9.Text = "Pump 2:";
            // 
            // comboBox_VacuumPump2Type
            // 
            this.comboBox_VacuumPump2Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_VacuumPump2Type.FormattingEnabled = true;
            this.comboBox_VacuumPump2Type.Location = new System.Drawing.Point(90, 66);
            this.comboBox_VacuumPump2Type.Name = "comboBox_VacuumPump2Type";
            this.comboBox_VacuumPump2Type.Size = new System.Drawing.Size(140, 21);
            this.comboBox_VacuumPump2Type.TabIndex = 8;
            // 
            // numericUpDown_VacuumPump2MinimumSpeed
            // 
            this.numericUpDown_VacuumPump2MinimumSpeed.Location = new System.Drawing.Point(250, 66);
            this.numericUpDown_VacuumPump2MinimumSpeed.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_VacuumPump2MinimumSpeed.Name = "numericUpDown_VacuumPump2MinimumSpeed";
            this.numericUpDown_VacuumPump2MinimumSpeed.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown_VacuumPump2MinimumSpeed.TabIndex = 9;
            // 
            // numericUpDown_VacuumPump2MaximumSpeed
            // 
            this.numericUpDown_VacuumPump2MaximumSpeed.Location = new System.Drawing.Point(380, 66);
            this.numericUpDown_VacuumPump2MaximumSpeed.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_VacuumPump2MaximumSpeed.Name = "numericUpDown_VacuumPump2MaximumSpeed";
            this.numericUpDown_VacuumPump2MaximumSpeed.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown_VacuumPump2MaximumSpeed.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 97);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(44, 13);
            this.label10.TabIndex = 11;
            this.label10.Text = "Pump 3:";
            // 
            // comboBox_VacuumPump3Type
            // 
            this.comboBox_VacuumPump3Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_VacuumPump3Type.FormattingEnabled = true;
            this.comboBox_VacuumPump3Type.Location = new System.Drawing.Point(90, 94);
            this.comboBox_VacuumPump3Type.Name = "comboBox_VacuumPump3Type";
            this.comboBox_VacuumPump3Type.Size = new System.Drawing.Size(140, 21);
            this.comboBox_VacuumPump3Type.TabIndex = 12;
            // 
            // numericUpDown_VacuumPump3MinimumSpeed
            // 
            this.numericUpDown_VacuumPump3MinimumSpeed.Location = new System.Drawing.Point(250, 94);
            this.numericUpDown_VacuumPump3MinimumSpeed.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_VacuumPump3MinimumSpeed.Name = "numericUpDown_VacuumPump3MinimumSpeed";
            this.numericUpDown_VacuumPump3MinimumSpeed.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown_VacuumPump3MinimumSpeed.TabIndex = 13;
            // 
            // numericUpDown_VacuumPump3MaximumSpeed
            // 
            this.numericUpDown_VacuumPump3MaximumSpeed.Location = new System.Drawing.Point(380, 94);
            this.numericUpDown_VacuumPump3MaximumSpeed.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_VacuumPump3MaximumSpeed.Name = "numericUpDown_VacuumPump3MaximumSpeed";
            this.numericUpDown_VacuumPump3MaximumSpeed.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown_VacuumPump3MaximumSpeed.TabIndex = 14;
            // 
            // groupBox_ChemicalPumps
            // 
            this.groupBox_ChemicalPumps.Controls.Add(this.label11);
            this.groupBox_ChemicalPumps.Controls.Add(this.numericUpDown_ChemicalPump1Calibration);
            this.groupBox_ChemicalPumps.Controls.Add(this.label12);
            this.groupBox_ChemicalPumps.Controls.Add(this.numericUpDown_ChemicalPump2Calibration);
            this.groupBox_ChemicalPumps.Controls.Add(this.label13);
            this.groupBox_ChemicalPumps.Controls.Add(this.numericUpDown_ChemicalPump3Calibration);
            this.groupBox_ChemicalPumps.Controls.Add(this.label14);
            this.groupBox_ChemicalPumps.Controls.Add(this.numericUpDown_ChemicalPump4Calibration);
            this.groupBox_ChemicalPumps.Location = new System.Drawing.Point(54, 314);
            this.groupBox_ChemicalPumps.Name = "groupBox_ChemicalPumps";
            this.groupBox_ChemicalPumps.Size = new System.Drawing.Size(558, 72);
            this.groupBox_ChemicalPumps.TabIndex = 3;
            this.groupBox_ChemicalPumps.TabStop = false;
            this.groupBox_ChemicalPumps.Text = "Chemical Pump Calibrations";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(44, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Pump 1:";
            // 
            // numericUpDown_ChemicalPump1Calibration
            // 
            this.numericUpDown_ChemicalPump1Calibration.Location = new System.Drawing.Point(90, 20);
            this.numericUpDown_ChemicalPump1Calibration.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_ChemicalPump1Calibration.Name = "numericUpDown_ChemicalPump1Calibration";
            this.numericUpDown_ChemicalPump1Calibration.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_ChemicalPump1Calibration.TabIndex = 1;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 48);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(44, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "Pump 2:";
            // 
            // numericUpDown_ChemicalPump2Calibration
            // 
            this.numericUpDown_ChemicalPump2Calibration.Location = new System.Drawing.Point(90, 46);
            this.numericUpDown_ChemicalPump2Calibration.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_ChemicalPump2Calibration.Name = "numericUpDown_ChemicalPump2Calibration";
            this.numericUpDown_ChemicalPump2Calibration.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_ChemicalPump2Calibration.TabIndex = 3;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(296, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(44, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "Pump 3:";
            // 
            // numericUpDown_ChemicalPump3Calibration
            // 
            this.numericUpDown_ChemicalPump3Calibration.Location = new System.Drawing.Point(380, 20);
            this.numericUpDown_ChemicalPump3Calibration.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_ChemicalPump3Calibration.Name = "numericUpDown_ChemicalPump3Calibration";
            this.numericUpDown_ChemicalPump3Calibration.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_ChemicalPump3Calibration.TabIndex = 5;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(296, 48);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(44, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "Pump 4:";
            // 
            // numericUpDown_ChemicalPump4Calibration
            // 
            this.numericUpDown_ChemicalPump4Calibration.Location = new System.Drawing.Point(380, 46);
            this.numericUpDown_ChemicalPump4Calibration.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_ChemicalPump4Calibration.Name = "numericUpDown_ChemicalPump4Calibration";
            this.numericUpDown_ChemicalPump4Calibration.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_ChemicalPump4Calibration.TabIndex = 7;
            // 
            // groupBox_IOBoard
            // 
            this.groupBox_IOBoard.Controls.Add(this.label15);
            this.groupBox_IOBoard.Controls.Add(this.numericUpDown_IOBoardAddress);
            this.groupBox_IOBoard.Controls.Add(this.label16);
            this.groupBox_IOBoard.Controls.Add(this.comboBox_IOBoardType);
            this.groupBox_IOBoard.Location = new System.Drawing.Point(54, 392);
            this.groupBox_IOBoard.Name = "groupBox_IOBoard";
            this.groupBox_IOBoard.Size = new System.Drawing.Size(558, 50);
            this.groupBox_IOBoard.TabIndex = 4;
            this.groupBox_IOBoard.TabStop = false;
            this.groupBox_IOBoard.Text = "IO Board";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(48, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Address:";
            // 
            // numericUpDown_IOBoardAddress
            // 
            this.numericUpDown_IOBoardAddress.Location = new System.Drawing.Point(90, 20);
            this.numericUpDown_IOBoardAddress.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_IOBoardAddress.Name = "numericUpDown_IOBoardAddress";
            this.numericUpDown_IOBoardAddress.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_IOBoardAddress.TabIndex = 1;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(296, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(64, 13);
            this.label16.TabIndex = 2;
            this.label16.Text = "Board Type:";
            // 
            // comboBox_IOBoardType
            // 
            this.comboBox_IOBoardType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_IOBoardType.FormattingEnabled = true;
            this.comboBox_IOBoardType.Location = new System.Drawing.Point(380, 19);
            this.comboBox_IOBoardType.Name = "comboBox_IOBoardType";
            this.comboBox_IOBoardType.Size = new System.Drawing.Size(170, 21);
            this.comboBox_IOBoardType.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.comboBox_FileVersion);
            this.panel1.Controls.Add(this.button_Save);
            this.panel1.Controls.Add(this.button_Close);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 450);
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
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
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
            this.saveFileDialog.Filter = "Auto Wash Settings File (*.dat)|*.dat|All Files (*.*)|*.*";
            this.saveFileDialog.Title = "Save Settings File";
            // 
            // AutoWashSettingsEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.button_Close;
            this.ClientSize = new System.Drawing.Size(624, 497);
            this.Controls.Add(this.groupBox_GeneralSettings);
            this.Controls.Add(this.groupBox_VacuumLevels);
            this.Controls.Add(this.groupBox_VacuumPumps);
            this.Controls.Add(this.groupBox_ChemicalPumps);
            this.Controls.Add(this.groupBox_IOBoard);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoWashSettingsEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto Wash Settings Editor";
            this.groupBox_GeneralSettings.ResumeLayout(false);
            this.groupBox_GeneralSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ConductivityMinimumChange)).EndInit();
            this.groupBox_VacuumLevels.ResumeLayout(false);
            this.groupBox_VacuumLevels.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MinimumVacuumLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MilkingVacuumLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WashingVacuumLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaximumVacuumLevel)).EndInit();
            this.groupBox_VacuumPumps.ResumeLayout(false);
            this.groupBox_VacuumPumps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump1MinimumSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump1MaximumSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump2MinimumSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump2MaximumSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump3MinimumSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_VacuumPump3MaximumSpeed)).EndInit();
            this.groupBox_ChemicalPumps.ResumeLayout(false);
            this.groupBox_ChemicalPumps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChemicalPump1Calibration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChemicalPump2Calibration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChemicalPump3Calibration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChemicalPump4Calibration)).EndInit();
            this.groupBox_IOBoard.ResumeLayout(false);
            this.groupBox_IOBoard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_IOBoardAddress)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_GeneralSettings;
        private System.Windows.Forms.CheckBox checkBox_EnableBuzzer;
        private System.Windows.Forms.CheckBox checkBox_EnableWashTroughLockout;
        private System.Windows.Forms.CheckBox checkBox_EnableMilkTankLockout;
        private System.Windows.Forms.Label label_ConductivityMinimumChange;
        private System.Windows.Forms.NumericUpDown numericUpDown_ConductivityMinimumChange;
        private System.Windows.Forms.GroupBox groupBox_VacuumLevels;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDown_MinimumVacuumLevel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDown_MilkingVacuumLevel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDown_WashingVacuumLevel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDown_MaximumVacuumLevel;
        private System.Windows.Forms.GroupBox groupBox_VacuumPumps;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBox_VacuumPump1Type;
        private System.Windows.Forms.NumericUpDown numericUpDown_VacuumPump1MinimumSpeed;
        private System.Windows.Forms.NumericUpDown numericUpDown_VacuumPump1MaximumSpeed;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox_VacuumPump2Type;
        private System.Windows.Forms.NumericUpDown numericUpDown_VacuumPump2MinimumSpeed;
        private System.Windows.Forms.NumericUpDown numericUpDown_VacuumPump2MaximumSpeed;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBox_VacuumPump3Type;
        private System.Windows.Forms.NumericUpDown numericUpDown_VacuumPump3MinimumSpeed;
        private System.Windows.Forms.NumericUpDown numericUpDown_VacuumPump3MaximumSpeed;
        private System.Windows.Forms.GroupBox groupBox_ChemicalPumps;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numericUpDown_ChemicalPump1Calibration;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDown_ChemicalPump2Calibration;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numericUpDown_ChemicalPump3Calibration;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown numericUpDown_ChemicalPump4Calibration;
        private System.Windows.Forms.GroupBox groupBox_IOBoard;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numericUpDown_IOBoardAddress;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox comboBox_IOBoardType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox comboBox_FileVersion;
        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
