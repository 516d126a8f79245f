namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    partial class AutoWashProgramStepEditorForm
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
            this.tabControl_Step = new System.Windows.Forms.TabControl();
            this.tabPage_Condition = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_Header = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown_EndValue = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDown_CycleLength = new System.Windows.Forms.NumericUpDown();
            this.groupBox_MaxTime = new System.Windows.Forms.GroupBox();
            this.radioButton_MaxTimeStop = new System.Windows.Forms.RadioButton();
            this.radioButton_MaxTimeContinue = new System.Windows.Forms.RadioButton();
            this.checkBox_StoreConductivity = new System.Windows.Forms.CheckBox();
            this.checkBox_CheckConductivityDifference = new System.Windows.Forms.CheckBox();
            this.tabPage_Outputs = new System.Windows.Forms.TabPage();
            this.checkBox_HotWater1 = new System.Windows.Forms.CheckBox();
            this.checkBox_HotWater2 = new System.Windows.Forms.CheckBox();
            this.checkBox_ColdWater = new System.Windows.Forms.CheckBox();
            this.checkBox_WashLineVacuumBuildUp = new System.Windows.Forms.CheckBox();
            this.checkBox_Drain = new System.Windows.Forms.CheckBox();
            this.checkBox_Diverter = new System.Windows.Forms.CheckBox();
            this.checkBox_Separation = new System.Windows.Forms.CheckBox();
            this.checkBox_EndOfWash = new System.Windows.Forms.CheckBox();
            this.checkBox_VacuumPump1 = new System.Windows.Forms.CheckBox();
            this.checkBox_VacuumPump2 = new System.Windows.Forms.CheckBox();
            this.checkBox_VacuumPump3 = new System.Windows.Forms.CheckBox();
            this.checkBox_VacuumPumpStop = new System.Windows.Forms.CheckBox();
            this.checkBox_MilkPump1 = new System.Windows.Forms.CheckBox();
            this.checkBox_MilkPump2 = new System.Windows.Forms.CheckBox();
            this.checkBox_AirBlast = new System.Windows.Forms.CheckBox();
            this.checkBox_Pulsation = new System.Windows.Forms.CheckBox();
            this.checkBox_AutoDrain = new System.Windows.Forms.CheckBox();
            this.checkBox_Output1 = new System.Windows.Forms.CheckBox();
            this.checkBox_Output2 = new System.Windows.Forms.CheckBox();
            this.checkBox_Output3 = new System.Windows.Forms.CheckBox();
            this.checkBox_MilkingLED = new System.Windows.Forms.CheckBox();
            this.checkBox_WashingLED = new System.Windows.Forms.CheckBox();
            this.checkBox_OutputSSR1 = new System.Windows.Forms.CheckBox();
            this.checkBox_OutputSSR2 = new System.Windows.Forms.CheckBox();
            this.checkBox_ChemicalPump1 = new System.Windows.Forms.CheckBox();
            this.checkBox_ChemicalPump2 = new System.Windows.Forms.CheckBox();
            this.checkBox_ChemicalPump3 = new System.Windows.Forms.CheckBox();
            this.checkBox_ChemicalPump4 = new System.Windows.Forms.CheckBox();
            this.tabPage_M2BusDevices = new System.Windows.Forms.TabPage();
            this.checkBox_M2BusMilkPump = new System.Windows.Forms.CheckBox();
            this.checkBox_M2BusPulse8 = new System.Windows.Forms.CheckBox();
            this.checkBox_M2BusPowerFlush = new System.Windows.Forms.CheckBox();
            this.checkBox_M2BusAirBlast = new System.Windows.Forms.CheckBox();
            this.checkBox_M2BusMPC = new System.Windows.Forms.CheckBox();
            this.checkBox_M2BusMMHub = new System.Windows.Forms.CheckBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.tabControl_Step.SuspendLayout();
            this.tabPage_Condition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EndValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CycleLength)).BeginInit();
            this.groupBox_MaxTime.SuspendLayout();
            this.tabPage_Outputs.SuspendLayout();
            this.tabPage_M2BusDevices.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl_Step
            // 
            this.tabControl_Step.Controls.Add(this.tabPage_Condition);
            this.tabControl_Step.Controls.Add(this.tabPage_Outputs);
            this.tabControl_Step.Controls.Add(this.tabPage_M2BusDevices);
            this.tabControl_Step.Location = new System.Drawing.Point(12, 12);
            this.tabControl_Step.Name = "tabControl_Step";
            this.tabControl_Step.SelectedIndex = 0;
            this.tabControl_Step.Size = new System.Drawing.Size(436, 300);
            this.tabControl_Step.TabIndex = 0;
            // 
            // tabPage_Condition
            // 
            this.tabPage_Condition.Controls.Add(this.label1);
            this.tabPage_Condition.Controls.Add(this.comboBox_Header);
            this.tabPage_Condition.Controls.Add(this.label2);
            this.tabPage_Condition.Controls.Add(this.numericUpDown_EndValue);
            this.tabPage_Condition.Controls.Add(this.label3);
            this.tabPage_Condition.Controls.Add(this.numericUpDown_CycleLength);
            this.tabPage_Condition.Controls.Add(this.groupBox_MaxTime);
            this.tabPage_Condition.Controls.Add(this.checkBox_StoreConductivity);
            this.tabPage_Condition.Controls.Add(this.checkBox_CheckConductivityDifference);
            this.tabPage_Condition.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Condition.Name = "tabPage_Condition";
            this.tabPage_Condition.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Condition.Size = new System.Drawing.Size(428, 274);
            this.tabPage_Condition.TabIndex = 0;
            this.tabPage_Condition.Text = "Condition";
            this.tabPage_Condition.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "End Condition:";
            // 
            // comboBox_Header
            // 
            this.comboBox_Header.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Header.FormattingEnabled = true;
            this.comboBox_Header.Items.AddRange(new object[] {
            "Until User Presses Stop",
            "Wait Time",
            "Until Wash Trough Temperature is less than",
            "Until Wash Trough Temperature is greater than",
            "Until Return Water Temperature is less than",
            "Until Return Water Temperature is greater than",
            "Until Temp Probe 3 Temperature is less than",
            "Until Temp Probe 3 Temperature is greater than",
            "Until Trough Level is less than",
            "Until Trough Level is greater than",
            "Until Vacuum Level is less than",
            "Until Vacuum Level is greater than",
            "Until Conductivity is less than",
            "Until Conductivity is greater than",
            "Until Input 1 is Off",
            "Until Input 1 is On",
            "Until Input 2 is Off",
            "Until Input 2 is On",
            "Chemical Pump",
            "Stop Step",
            "Pause Step"});
            this.comboBox_Header.Location = new System.Drawing.Point(110, 12);
            this.comboBox_Header.Name = "comboBox_Header";
            this.comboBox_Header.Size = new System.Drawing.Size(310, 21);
            this.comboBox_Header.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "End Value:";
            // 
            // numericUpDown_EndValue
            // 
            this.numericUpDown_EndValue.DecimalPlaces = 3;
            this.numericUpDown_EndValue.Location = new System.Drawing.Point(110, 40);
            this.numericUpDown_EndValue.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            196608});
            this.numericUpDown_EndValue.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147287040});
            this.numericUpDown_EndValue.Name = "numericUpDown_EndValue";
            this.numericUpDown_EndValue.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown_EndValue.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Cycle Length (s):";
            // 
            // numericUpDown_CycleLength
            // 
            this.numericUpDown_CycleLength.DecimalPlaces = 1;
            this.numericUpDown_CycleLength.Location = new System.Drawing.Point(110, 66);
            this.numericUpDown_CycleLength.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            65536});
            this.numericUpDown_CycleLength.Name = "numericUpDown_CycleLength";
            this.numericUpDown_CycleLength.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown_CycleLength.TabIndex = 5;
            // 
            // groupBox_MaxTime
            // 
            this.groupBox_MaxTime.Controls.Add(this.radioButton_MaxTimeStop);
            this.groupBox_MaxTime.Controls.Add(this.radioButton_MaxTimeContinue);
            this.groupBox_MaxTime.Location = new System.Drawing.Point(6, 96);
            this.groupBox_MaxTime.Name = "groupBox_MaxTime";
            this.groupBox_MaxTime.Size = new System.Drawing.Size(414, 70);
            this.groupBox_MaxTime.TabIndex = 6;
            this.groupBox_MaxTime.TabStop = false;
            this.groupBox_MaxTime.Text = "At Maximum Time";
            // 
            // radioButton_MaxTimeStop
            // 
            this.radioButton_MaxTimeStop.AutoSize = true;
            this.radioButton_MaxTimeStop.Location = new System.Drawing.Point(6, 19);
            this.radioButton_MaxTimeStop.Name = "radioButton_MaxTimeStop";
            this.radioButton_MaxTimeStop.Size = new System.Drawing.Size(47, 17);
            this.radioButton_MaxTimeStop.TabIndex = 0;
            this.radioButton_MaxTimeStop.TabStop = true;
            this.radioButton_MaxTimeStop.Text = "Stop";
            this.radioButton_MaxTimeStop.UseVisualStyleBackColor = true;
            // 
            // radioButton_MaxTimeContinue
            // 
            this.radioButton_MaxTimeContinue.AutoSize = true;
            this.radioButton_MaxTimeContinue.Location = new System.Drawing.Point(6, 42);
            this.radioButton_MaxTimeContinue.Name = "radioButton_MaxTimeContinue";
            this.radioButton_MaxTimeContinue.Size = new System.Drawing.Size(67, 17);
            this.radioButton_MaxTimeContinue.TabIndex = 1;
            this.radioButton_MaxTimeContinue.TabStop = true;
            this.radioButton_MaxTimeContinue.Text = "Continue";
            this.radioButton_MaxTimeContinue.UseVisualStyleBackColor = true;
            // 
            // checkBox_StoreConductivity
            // 
            this.checkBox_StoreConductivity.AutoSize = true;
            this.checkBox_StoreConductivity.Location = new System.Drawing.Point(6, 176);
            this.checkBox_StoreConductivity.Name = "checkBox_StoreConductivity";
            this.checkBox_StoreConductivity.Size = new System.Drawing.Size(115, 17);
            this.checkBox_StoreConductivity.TabIndex = 7;
            this.checkBox_StoreConductivity.Text = "Store Conductivity";
            this.checkBox_StoreConductivity.UseVisualStyleBackColor = true;
            // 
            // checkBox_CheckConductivityDifference
            // 
            this.checkBox_CheckConductivityDifference.AutoSize = true;
            this.checkBox_CheckConductivityDifference.Location = new System.Drawing.Point(6, 199);
            this.checkBox_CheckConductivityDifference.Name = "checkBox_CheckConductivityDifference";
            this.checkBox_CheckConductivityDifference.Size = new System.Drawing.Size(175, 17);
            this.checkBox_CheckConductivityDifference.TabIndex = 8;
            this.checkBox_CheckConductivityDifference.Text = "Check Conductivity Difference";
            this.checkBox_CheckConductivityDifference.UseVisualStyleBackColor = true;
            // 
            // tabPage_Outputs
            // 
            this.tabPage_Outputs.Controls.Add(this.checkBox_HotWater1);
            this.tabPage_Outputs.Controls.Add(this.checkBox_HotWater2);
            this.tabPage_Outputs.Controls.Add(this.checkBox_ColdWater);
            this.tabPage_Outputs.Controls.Add(this.checkBox_WashLineVacuumBuildUp);
            this.tabPage_Outputs.Controls.Add(this.checkBox_Drain);
            this.tabPage_Outputs.Controls.Add(this.checkBox_Diverter);
            this.tabPage_Outputs.Controls.Add(this.checkBox_Separation);
            this.tabPage_Outputs.Controls.Add(this.checkBox_EndOfWash);
            this.tabPage_Outputs.Controls.Add(this.checkBox_VacuumPump1);
            this.tabPage_Outputs.Controls.Add(this.checkBox_VacuumPump2);
            this.tabPage_Outputs.Controls.Add(this.checkBox_VacuumPump3);
            this.tabPage_Outputs.Controls.Add(this.checkBox_VacuumPumpStop);
            this.tabPage_Outputs.Controls.Add(this.checkBox_MilkPump1);
            this.tabPage_Outputs.Controls.Add(this.checkBox_MilkPump2);
            this.tabPage_Outputs.Controls.Add(this.checkBox_AirBlast);
            this.tabPage_Outputs.Controls.Add(this.checkBox_Pulsation);
            this.tabPage_Outputs.Controls.Add(this.checkBox_AutoDrain);
            this.tabPage_Outputs.Controls.Add(this.checkBox_Output1);
            this.tabPage_Outputs.Controls.Add(this.checkBox_Output2);
            this.tabPage_Outputs.Controls.Add(this.checkBox_Output3);
            this.tabPage_Outputs.Controls.Add(this.checkBox_MilkingLED);
            this.tabPage_Outputs.Controls.Add(this.checkBox_WashingLED);
            this.tabPage_Outputs.Controls.Add(this.checkBox_OutputSSR1);
            this.tabPage_Outputs.Controls.Add(this.checkBox_OutputSSR2);
            this.tabPage_Outputs.Controls.Add(this.checkBox_ChemicalPump1);
            this.tabPage_Outputs.Controls.Add(this.checkBox_ChemicalPump2);
            this.tabPage_Outputs.Controls.Add(this.checkBox_ChemicalPump3);
            this.tabPage_Outputs.Controls.Add(this.checkBox_ChemicalPump4);
            this.tabPage_Outputs.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Outputs.Name = "tabPage_Outputs";
            this.tabPage_Outputs.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Outputs.Size = new System.Drawing.Size(428, 274);
            this.tabPage_Outputs.TabIndex = 1;
            this.tabPage_Outputs.Text = "Outputs";
            this.tabPage_Outputs.UseVisualStyleBackColor = true;
            // 
            // checkBox_HotWater1
            // 
            this.checkBox_HotWater1.AutoSize = true;
            this.checkBox_HotWater1.Location = new System.Drawing.Point(6, 6);
            this.checkBox_HotWater1.Name = "checkBox_HotWater1";
            this.checkBox_HotWater1.Size = new System.Drawing.Size(74, 17);
            this.checkBox_HotWater1.TabIndex = 0;
            this.checkBox_HotWater1.Text = "Hot Water 1";
            this.checkBox_HotWater1.UseVisualStyleBackColor = true;
            // 
            // checkBox_HotWater2
            // 
            this.checkBox_HotWater2.AutoSize = true;
            this.checkBox_HotWater2.Location = new System.Drawing.Point(6, 29);
            this.checkBox_HotWater2.Name = "checkBox_HotWater2";
            this.checkBox_HotWater2.Size = new System.Drawing.Size(74, 17);
            this.checkBox_HotWater2.TabIndex = 1;
            this.checkBox_HotWater2.Text = "Hot Water 2";
            this.checkBox_HotWater2.UseVisualStyleBackColor = true;
            // 
            // checkBox_ColdWater
            // 
            this.checkBox_ColdWater.AutoSize = true;
            this.checkBox_ColdWater.Location = new System.Drawing.Point(6, 52);
            this.checkBox_ColdWater.Name = "checkBox_ColdWater";
            this.checkBox_ColdWater.Size = new System.Drawing.Size(68, 17);
            this.checkBox_ColdWater.TabIndex = 2;
            this.checkBox_ColdWater.Text = "Cold Water";
            this.checkBox_ColdWater.UseVisualStyleBackColor = true;
            // 
            // checkBox_WashLineVacuumBuildUp
            // 
            this.checkBox_WashLineVacuumBuildUp.AutoSize = true;
            this.checkBox_WashLineVacuumBuildUp.Location = new System.Drawing.Point(6, 75);
            this.checkBox_WashLineVacuumBuildUp.Name = "checkBox_WashLineVacuumBuildUp";
            this.checkBox_WashLineVacuumBuildUp.Size = new System.Drawing.Size(158, 17);
            this.checkBox_WashLineVacuumBuildUp.TabIndex = 3;
            this.checkBox_WashLineVacuumBuildUp.Text = "Wash Line Vacuum Build Up";
            this.checkBox_WashLineVacuumBuildUp.UseVisualStyleBackColor = true;
            // 
            // checkBox_Drain
            // 
            this.checkBox_Drain.AutoSize = true;
            this.checkBox_Drain.Location = new System.Drawing.Point(6, 98);
            this.checkBox_Drain.Name = "checkBox_Drain";
            this.checkBox_Drain.Size = new System.Drawing.Size(38, 17);
            this.checkBox_Drain.TabIndex = 4;
            this.checkBox_Drain.Text = "Drain";
            this.checkBox_Drain.UseVisualStyleBackColor = true;
            // 
            // checkBox_Diverter
            // 
            this.checkBox_Diverter.AutoSize = true;
            this.checkBox_Diverter.Location = new System.Drawing.Point(6, 121);
            this.checkBox_Diverter.Name = "checkBox_Diverter";
            this.checkBox_Diverter.Size = new System.Drawing.Size(56, 17);
            this.checkBox_Diverter.TabIndex = 5;
            this.checkBox_Diverter.Text = "Diverter";
            this.checkBox_Diverter.UseVisualStyleBackColor = true;
            // 
            // checkBox_Separation
            // 
            this.checkBox_Separation.AutoSize = true;
            this.checkBox_Separation.Location = new System.Drawing.Point(6, 144);
            this.checkBox_Separation.Name = "checkBox_Separation";
            this.checkBox_Separation.Size = new System.Drawing.Size(68, 17);
            this.checkBox_Separation.TabIndex = 6;
            this.checkBox_Separation.Text = "Separation";
            this.checkBox_Separation.UseVisualStyleBackColor = true;
            // 
            // checkBox_EndOfWash
            // 
            this.checkBox_EndOfWash.AutoSize = true;
            this.checkBox_EndOfWash.Location = new System.Drawing.Point(6, 167);
            this.checkBox_EndOfWash.Name = "checkBox_EndOfWash";
            this.checkBox_EndOfWash.Size = new System.Drawing.Size(74, 17);
            this.checkBox_EndOfWash.TabIndex = 7;
            this.checkBox_EndOfWash.Text = "End of Wash";
            this.checkBox_EndOfWash.UseVisualStyleBackColor = true;
            // 
            // checkBox_VacuumPump1
            // 
            this.checkBox_VacuumPump1.AutoSize = true;
            this.checkBox_VacuumPump1.Location = new System.Drawing.Point(6, 190);
            this.checkBox_VacuumPump1.Name = "checkBox_VacuumPump1";
            this.checkBox_VacuumPump1.Size = new System.Drawing.Size(86, 17);
            this.checkBox_VacuumPump1.TabIndex = 8;
            this.checkBox_VacuumPump1.Text = "Vacuum Pump 1";
            this.checkBox_VacuumPump1.UseVisualStyleBackColor = true;
            // 
            // checkBox_VacuumPump2
            // 
            this.checkBox_VacuumPump2.AutoSize = true;
            this.checkBox_VacuumPump2.Location = new System.Drawing.Point(6, 213);
            this.checkBox_VacuumPump2.Name = "checkBox_VacuumPump2";
            this.checkBox_VacuumPump2.Size = new System.Drawing.Size(86, 17);
            this.checkBox_VacuumPump2.TabIndex = 9;
            this.checkBox_VacuumPump2.Text = "Vacuum Pump 2";
            this.checkBox_VacuumPump2.UseVisualStyleBackColor = true;
            // 
            // checkBox_VacuumPump3
            // 
            this.checkBox_VacuumPump3.AutoSize = true;
            this.checkBox_VacuumPump3.Location = new System.Drawing.Point(166, 6);
            this.checkBox_VacuumPump3.Name = "checkBox_VacuumPump3";
            this.checkBox_VacuumPump3.Size = new System.Drawing.Size(86, 17);
            this.checkBox_VacuumPump3.TabIndex = 10;
            this.checkBox_VacuumPump3.Text = "Vacuum Pump 3";
            this.checkBox_VacuumPump3.UseVisualStyleBackColor = true;
            // 
            // checkBox_VacuumPumpStop
            // 
            this.checkBox_VacuumPumpStop.AutoSize = true;
            this.checkBox_VacuumPumpStop.Location = new System.Drawing.Point(166, 29);
            this.checkBox_VacuumPumpStop.Name = "checkBox_VacuumPumpStop";
            this.checkBox_VacuumPumpStop.Size = new System.Drawing.Size(104, 17);
            this.checkBox_VacuumPumpStop.TabIndex = 11;
            this.checkBox_VacuumPumpStop.Text = "Vacuum Pump Stop";
            this.checkBox_VacuumPumpStop.UseVisualStyleBackColor = true;
            // 
            // checkBox_MilkPump1
            // 
            this.checkBox_MilkPump1.AutoSize = true;
            this.checkBox_MilkPump1.Location = new System.Drawing.Point(166, 52);
            this.checkBox_MilkPump1.Name = "checkBox_MilkPump1";
            this.checkBox_MilkPump1.Size = new System.Drawing.Size(74, 17);
            this.checkBox_MilkPump1.TabIndex = 12;
            this.checkBox_MilkPump1.Text = "Milk Pump 1";
            this.checkBox_MilkPump1.UseVisualStyleBackColor = true;
            // 
            // checkBox_MilkPump2
            // 
            this.checkBox_MilkPump2.AutoSize = true;
            this.checkBox_MilkPump2.Location = new System.Drawing.Point(166, 75);
            this.checkBox_MilkPump2.Name = "checkBox_MilkPump2";
            this.checkBox_MilkPump2.Size = new System.Drawing.Size(74, 17);
            this.checkBox_MilkPump2.TabIndex = 13;
            this.checkBox_MilkPump2.Text = "Milk Pump 2";
            this.checkBox_MilkPump2.UseVisualStyleBackColor = true;
            // 
            // checkBox_AirBlast
            // 
            this.checkBox_AirBlast.AutoSize = true;
            this.checkBox_AirBlast.Location = new System.Drawing.Point(166, 98);
            this.checkBox_AirBlast.Name = "checkBox_AirBlast";
            this.checkBox_AirBlast.Size = new System.Drawing.Size(62, 17);
            this.checkBox_AirBlast.TabIndex = 14;
            this.checkBox_AirBlast.Text = "Air Blast";
            this.checkBox_AirBlast.UseVisualStyleBackColor = true;
            // 
            // checkBox_Pulsation
            // 
            this.checkBox_Pulsation.AutoSize = true;
            this.checkBox_Pulsation.Location = new System.Drawing.Point(166, 121);
            this.checkBox_Pulsation.Name = "checkBox_Pulsation";
            this.checkBox_Pulsation.Size = new System.Drawing.Size(62, 17);
            this.checkBox_Pulsation.TabIndex = 15;
            this.checkBox_Pulsation.Text = "Pulsation";
            this.checkBox_Pulsation.UseVisualStyleBackColor = true;
            // 
            // checkBox_AutoDrain
            // 
            this.checkBox_AutoDrain.AutoSize = true;
            this.checkBox_AutoDrain.Location = new System.Drawing.Point(166, 144);
            this.checkBox_AutoDrain.Name = "checkBox_AutoDrain";
            this.checkBox_AutoDrain.Size = new System.Drawing.Size(68, 17);
            this.checkBox_AutoDrain.TabIndex = 16;
            this.checkBox_AutoDrain.Text = "Auto Drain";
            this.checkBox_AutoDrain.UseVisualStyleBackColor = true;
            // 
            // checkBox_Output1
            // 
            this.checkBox_Output1.AutoSize = true;
            this.checkBox_Output1.Location = new System.Drawing.Point(166, 167);
            this.checkBox_Output1.Name = "checkBox_Output1";
            this.checkBox_Output1.Size = new System.Drawing.Size(56, 17);
            this.checkBox_Output1.TabIndex = 17;
            this.checkBox_Output1.Text = "Output 1";
            this.checkBox_Output1.UseVisualStyleBackColor = true;
            // 
            // checkBox_Output2
            // 
            this.checkBox_Output2.AutoSize = true;
            this.checkBox_Output2.Location = new System.Drawing.Point(166, 190);
            this.checkBox_Output2.Name = "checkBox_Output2";
            this.checkBox_Output2.Size = new System.Drawing.Size(56, 17);
            this.checkBox_Output2.TabIndex = 18;
            this.checkBox_Output2.Text = "Output 2";
            this.checkBox_Output2.UseVisualStyleBackColor = true;
            // 
            // checkBox_Output3
            // 
            this.checkBox_Output3.AutoSize = true;
            this.checkBox_Output3.Location = new System.Drawing.Point(166, 213);
            this.checkBox_Output3.Name = "checkBox_Output3";
            this.checkBox_Output3.Size = new System.Drawing.Size(56, 17);
            this.checkBox_Output3.TabIndex = 19;
            this.checkBox_Output3.Text = "Output 3";
            this.checkBox_Output3.UseVisualStyleBackColor = true;
            // 
            // checkBox_MilkingLED
            // 
            this.checkBox_MilkingLED.AutoSize = true;
            this.checkBox_MilkingLED.Location = new System.Drawing.Point(326, 6);
            this.checkBox_MilkingLED.Name = "checkBox_MilkingLED";
            this.checkBox_MilkingLED.Size = new System.Drawing.Size(74, 17);
            this.checkBox_MilkingLED.TabIndex = 20;
            this.checkBox_MilkingLED.Text = "Milking LED";
            this.checkBox_MilkingLED.UseVisualStyleBackColor = true;
            // 
            // checkBox_WashingLED
            // 
            this.checkBox_WashingLED.AutoSize = true;
            this.checkBox_WashingLED.Location = new System.Drawing.Point(326, 29);
            this.checkBox_WashingLED.Name = "checkBox_WashingLED";
            this.checkBox_WashingLED.Size = new System.Drawing.Size(74, 17);
            this.checkBox_WashingLED.TabIndex = 21;
            this.checkBox_WashingLED.Text = "Washing LED";
            this.checkBox_WashingLED.UseVisualStyleBackColor = true;
            // 
            // checkBox_OutputSSR1
            // 
            this.checkBox_OutputSSR1.AutoSize = true;
            this.checkBox_OutputSSR1.Location = new System.Drawing.Point(326, 52);
            this.checkBox_OutputSSR1.Name = "checkBox_OutputSSR1";
            this.checkBox_OutputSSR1.Size = new System.Drawing.Size(80, 17);
            this.checkBox_OutputSSR1.TabIndex = 22;
            this.checkBox_OutputSSR1.Text = "Output SSR 1";
            this.checkBox_OutputSSR1.UseVisualStyleBackColor = true;
            // 
            // checkBox_OutputSSR2
            // 
            this.checkBox_OutputSSR2.AutoSize = true;
            this.checkBox_OutputSSR2.Location = new System.Drawing.Point(326, 75);
            this.checkBox_OutputSSR2.Name = "checkBox_OutputSSR2";
            this.checkBox_OutputSSR2.Size = new System.Drawing.Size(80, 17);
            this.checkBox_OutputSSR2.TabIndex = 23;
            this.checkBox_OutputSSR2.Text = "Output SSR 2";
            this.checkBox_OutputSSR2.UseVisualStyleBackColor = true;
            // 
            // checkBox_ChemicalPump1
            // 
            this.checkBox_ChemicalPump1.AutoSize = true;
            this.checkBox_ChemicalPump1.Location = new System.Drawing.Point(326, 98);
            this.checkBox_ChemicalPump1.Name = "checkBox_ChemicalPump1";
            this.checkBox_ChemicalPump1.Size = new System.Drawing.Size(98, 17);
            this.checkBox_ChemicalPump1.TabIndex = 24;
            this.checkBox_ChemicalPump1.Text = "Chemical Pump 1";
            this.checkBox_ChemicalPump1.UseVisualStyleBackColor = true;
            // 
            // checkBox_ChemicalPump2
            // 
            this.checkBox_ChemicalPump2.AutoSize = true;
            this.checkBox_ChemicalPump2.Location = new System.Drawing.Point(326, 121);
            this.checkBox_ChemicalPump2.Name = "checkBox_ChemicalPump2";
            this.checkBox_ChemicalPump2.Size = new System.Drawing.Size(98, 17);
            this.checkBox_ChemicalPump2.TabIndex = 25;
            this.checkBox_ChemicalPump2.Text = "Chemical Pump 2";
            this.checkBox_ChemicalPump2.UseVisualStyleBackColor = true;
            // 
            // checkBox_ChemicalPump3
            // 
            this.checkBox_ChemicalPump3.AutoSize = true;
            this.checkBox_ChemicalPump3.Location = new System.Drawing.Point(326, 144);
            this.checkBox_ChemicalPump3.Name = "checkBox_ChemicalPump3";
            this.checkBox_ChemicalPump3.Size = new System.Drawing.Size(98, 17);
            this.checkBox_ChemicalPump3.TabIndex = 26;
            this.checkBox_ChemicalPump3.Text = "Chemical Pump 3";
            this.checkBox_ChemicalPump3.UseVisualStyleBackColor = true;
            // 
            // checkBox_ChemicalPump4
            // 
            this.checkBox_ChemicalPump4.AutoSize = true;
            this.checkBox_ChemicalPump4.Location = new System.Drawing.Point(326, 167);
            this.checkBox_ChemicalPump4.Name = "checkBox_ChemicalPump4";
            this.checkBox_ChemicalPump4.Size = new System.Drawing.Size(98, 17);
            this.checkBox_ChemicalPump4.TabIndex = 27;
            this.checkBox_ChemicalPump4.Text = "Chemical Pump 4";
            this.checkBox_ChemicalPump4.UseVisualStyleBackColor = true;
            // 
            // tabPage_M2BusDevices
            // 
            this.tabPage_M2BusDevices.Controls.Add(this.checkBox_M2BusMilkPump);
            this.tabPage_M2BusDevices.Controls.Add(this.checkBox_M2BusPulse8);
            this.tabPage_M2BusDevices.Controls.Add(this.checkBox_M2BusPowerFlush);
            this.tabPage_M2BusDevices.Controls.Add(this.checkBox_M2BusAirBlast);
            this.tabPage_M2BusDevices.Controls.Add(this.checkBox_M2BusMPC);
            this.tabPage_M2BusDevices.Controls.Add(this.checkBox_M2BusMMHub);
            this.tabPage_M2BusDevices.Location = new System.Drawing.Point(4, 22);
            this.tabPage_M2BusDevices.Name = "tabPage_M2BusDevices";
            this.tabPage_M2BusDevices.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_M2BusDevices.Size = new System.Drawing.Size(428, 274);
            this.tabPage_M2BusDevices.TabIndex = 2;
            this.tabPage_M2BusDevices.Text = "M2Bus Devices";
            this.tabPage_M2BusDevices.UseVisualStyleBackColor = true;
            // 
            // checkBox_M2BusMilkPump
            // 
            this.checkBox_M2BusMilkPump.AutoSize = true;
            this.checkBox_M2BusMilkPump.Location = new System.Drawing.Point(6, 6);
            this.checkBox_M2BusMilkPump.Name = "checkBox_M2BusMilkPump";
            this.checkBox_M2BusMilkPump.Size = new System.Drawing.Size(82, 17);
            this.checkBox_M2BusMilkPump.TabIndex = 0;
            this.checkBox_M2BusMilkPump.Text = "Milk Pump";
            this.checkBox_M2BusMilkPump.UseVisualStyleBackColor = true;
            // 
            // checkBox_M2BusPulse8
            // 
            this.checkBox_M2BusPulse8.AutoSize = true;
            this.checkBox_M2BusPulse8.Location = new System.Drawing.Point(6, 29);
            this.checkBox_M2BusPulse8.Name = "checkBox_M2BusPulse8";
            this.checkBox_M2BusPulse8.Size = new System.Drawing.Size(64, 17);
            this.checkBox_M2BusPulse8.TabIndex = 1;
            this.checkBox_M2BusPulse8.Text = "Pulse8";
            this.checkBox_M2BusPulse8.UseVisualStyleBackColor = true;
            // 
            // checkBox_M2BusPowerFlush
            // 
            this.checkBox_M2BusPowerFlush.AutoSize = true;
            this.checkBox_M2BusPowerFlush.Location = new System.Drawing.Point(6, 52);
            this.checkBox_M2BusPowerFlush.Name = "checkBox_M2BusPowerFlush";
            this.checkBox_M2BusPowerFlush.Size = new System.Drawing.Size(88, 17);
            this.checkBox_M2BusPowerFlush.TabIndex = 2;
            this.checkBox_M2BusPowerFlush.Text = "PowerFlush";
            this.checkBox_M2BusPowerFlush.UseVisualStyleBackColor = true;
            // 
            // checkBox_M2BusAirBlast
            // 
            this.checkBox_M2BusAirBlast.AutoSize = true;
            this.checkBox_M2BusAirBlast.Location = new System.Drawing.Point(6, 75);
            this.checkBox_M2BusAirBlast.Name = "checkBox_M2BusAirBlast";
            this.checkBox_M2BusAirBlast.Size = new System.Drawing.Size(76, 17);
            this.checkBox_M2BusAirBlast.TabIndex = 3;
            this.checkBox_M2BusAirBlast.Text = "AirBlast";
            this.checkBox_M2BusAirBlast.UseVisualStyleBackColor = true;
            // 
            // checkBox_M2BusMPC
            // 
            this.checkBox_M2BusMPC.AutoSize = true;
            this.checkBox_M2BusMPC.Location = new System.Drawing.Point(6, 98);
            this.checkBox_M2BusMPC.Name = "checkBox_M2BusMPC";
            this.checkBox_M2BusMPC.Size = new System.Drawing.Size(46, 17);
            this.checkBox_M2BusMPC.TabIndex = 4;
            this.checkBox_M2BusMPC.Text = "MPC";
            this.checkBox_M2BusMPC.UseVisualStyleBackColor = true;
            // 
            // checkBox_M2BusMMHub
            // 
            this.checkBox_M2BusMMHub.AutoSize = true;
            this.checkBox_M2BusMMHub.Location = new System.Drawing.Point(6, 121);
            this.checkBox_M2BusMMHub.Name = "checkBox_M2BusMMHub";
            this.checkBox_M2BusMMHub.Size = new System.Drawing.Size(64, 17);
            this.checkBox_M2BusMMHub.TabIndex = 5;
            this.checkBox_M2BusMMHub.Text = "MM Hub";
            this.checkBox_M2BusMMHub.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(292, 325);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(373, 325);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // AutoWashProgramStepEditorForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(460, 360);
            this.Controls.Add(this.tabControl_Step);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoWashProgramStepEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Step";
            this.tabControl_Step.ResumeLayout(false);
            this.tabPage_Condition.ResumeLayout(false);
            this.tabPage_Condition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EndValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CycleLength)).EndInit();
            this.groupBox_MaxTime.ResumeLayout(false);
            this.groupBox_MaxTime.PerformLayout();
            this.tabPage_Outputs.ResumeLayout(false);
            this.tabPage_Outputs.PerformLayout();
            this.tabPage_M2BusDevices.ResumeLayout(false);
            this.tabPage_M2BusDevices.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl_Step;
        private System.Windows.Forms.TabPage tabPage_Condition;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_Header;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDown_EndValue;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDown_CycleLength;
        private System.Windows.Forms.GroupBox groupBox_MaxTime;
        private System.Windows.Forms.RadioButton radioButton_MaxTimeStop;
        private System.Windows.Forms.RadioButton radioButton_MaxTimeContinue;
        private System.Windows.Forms.CheckBox checkBox_StoreConductivity;
        private System.Windows.Forms.CheckBox checkBox_CheckConductivityDifference;
        private System.Windows.Forms.TabPage tabPage_Outputs;
        private System.Windows.Forms.CheckBox checkBox_HotWater1;
        private System.Windows.Forms.CheckBox checkBox_HotWater2;
        private System.Windows.Forms.CheckBox checkBox_ColdWater;
        private System.Windows.Forms.CheckBox checkBox_WashLineVacuumBuildUp;
        private System.Windows.Forms.CheckBox checkBox_Drain;
        private System.Windows.Forms.CheckBox checkBox_Diverter;
        private System.Windows.Forms.CheckBox checkBox_Separation;
        private System.Windows.Forms.CheckBox checkBox_EndOfWash;
        private System.Windows.Forms.CheckBox checkBox_VacuumPump1;
        private System.Windows.Forms.CheckBox checkBox_VacuumPump2;
        private System.Windows.Forms.CheckBox checkBox_VacuumPump3;
        private System.Windows.Forms.CheckBox checkBox_VacuumPumpStop;
        private System.Windows.Forms.CheckBox checkBox_MilkPump1;
        private System.Windows.Forms.CheckBox checkBox_MilkPump2;
        private System.Windows.Forms.CheckBox checkBox_AirBlast;
        private System.Windows.Forms.CheckBox checkBox_Pulsation;
        private System.Windows.Forms.CheckBox checkBox_AutoDrain;
        private System.Windows.Forms.CheckBox checkBox_Output1;
        private System.Windows.Forms.CheckBox checkBox_Output2;
        private System.Windows.Forms.CheckBox checkBox_Output3;
        private System.Windows.Forms.CheckBox checkBox_MilkingLED;
        private System.Windows.Forms.CheckBox checkBox_WashingLED;
        private System.Windows.Forms.CheckBox checkBox_OutputSSR1;
        private System.Windows.Forms.CheckBox checkBox_OutputSSR2;
        private System.Windows.Forms.CheckBox checkBox_ChemicalPump1;
        private System.Windows.Forms.CheckBox checkBox_ChemicalPump2;
        private System.Windows.Forms.CheckBox checkBox_ChemicalPump3;
        private System.Windows.Forms.CheckBox checkBox_ChemicalPump4;
        private System.Windows.Forms.TabPage tabPage_M2BusDevices;
        private System.Windows.Forms.CheckBox checkBox_M2BusMilkPump;
        private System.Windows.Forms.CheckBox checkBox_M2BusPulse8;
        private System.Windows.Forms.CheckBox checkBox_M2BusPowerFlush;
        private System.Windows.Forms.CheckBox checkBox_M2BusAirBlast;
        private System.Windows.Forms.CheckBox checkBox_M2BusMPC;
        private System.Windows.Forms.CheckBox checkBox_M2BusMMHub;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
