/*
 * Edits one wash program step in a dialog. The constructor builds two tables that map check boxes
 * to bit flags. It stores the step, opens the requested tab page and calls LoadData to copy the
 * step's fields into the controls. The OK button calls SaveData, which writes the controls back
 * onto the same Step object, and then closes the dialog with OK. LoadData and SaveData share the
 * two tables and the header array, so a control is mapped the same way in both directions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public partial class AutoWashProgramStepEditorForm : Form
    {
        /// <summary>
        /// The headers in the order of the end condition list.
        /// </summary>
        private static readonly AutoWashProgramStepHeader[] headers =
        {
            AutoWashProgramStepHeader.HEADER_USER_STOP,
            AutoWashProgramStepHeader.HEADER_UNTIL_TIME,
            AutoWashProgramStepHeader.HEADER_UNTIL_TROUGH_TEMP_LT,
            AutoWashProgramStepHeader.HEADER_UNTIL_TROUGH_TEMP_GT,
            AutoWashProgramStepHeader.HEADER_UNTIL_HEAD_TEMP_LT,
            AutoWashProgramStepHeader.HEADER_UNTIL_HEAD_TEMP_GT,
            AutoWashProgramStepHeader.HEADER_UNTIL_FLOOR_TEMP_LT,
            AutoWashProgramStepHeader.HEADER_UNTIL_FLOOR_TEMP_GT,
            AutoWashProgramStepHeader.HEADER_UNTIL_TROUGH_LEVEL_LT,
            AutoWashProgramStepHeader.HEADER_UNTIL_TROUGH_LEVEL_GT,
            AutoWashProgramStepHeader.HEADER_UNTIL_VACUUM_VALUE_LT,
            AutoWashProgramStepHeader.HEADER_UNTIL_VACUUM_VALUE_GT,
            AutoWashProgramStepHeader.HEADER_UNTIL_CONDUCTIVITY_LT,
            AutoWashProgramStepHeader.HEADER_UNTIL_CONDUCTIVITY_GT,
            AutoWashProgramStepHeader.HEADER_UNTIL_INPUT_1_OFF,
            AutoWashProgramStepHeader.HEADER_UNTIL_INPUT_1_ON,
            AutoWashProgramStepHeader.HEADER_UNTIL_INPUT_2_OFF,
            AutoWashProgramStepHeader.HEADER_UNTIL_INPUT_2_ON,
            AutoWashProgramStepHeader.HEADER_PUMP,
            AutoWashProgramStepHeader.HEADER_STOP,
            AutoWashProgramStepHeader.HEADER_PAUSE_INC_REMOTE,
        };

        /// <summary>
        /// Maps each output check box to its bit in Step.Outputs. LoadData and SaveData both loop
        /// over this table, so a new output check box needs only an entry here.
        /// </summary>
        private readonly Dictionary<CheckBox, AutoWashProgramOutputs> outputCheckBoxes;
        /// <summary>
        /// Maps each M2Bus check box to its bit in Step.M2BusDevices, read and written the same way
        /// as the output table.
        /// </summary>
        private readonly Dictionary<CheckBox, AutoWashProgramStepM2BusFlags> m2BusCheckBoxes;

        /// <summary>
        /// The step being edited. SaveData writes onto this object, so the caller reads the result
        /// from it after the dialog closes.
        /// </summary>
        public AutoWashProgramStep Step { get; set; }

        public AutoWashProgramStepEditorForm(AutoWashProgramStep step, AutoWashStepEditorPage page)
        {
            // Must run before the tables are built, because their keys are check box fields that
            // InitializeComponent creates. A null key would make the Dictionary initializer throw.
            InitializeComponent();
            outputCheckBoxes = new Dictionary<CheckBox, AutoWashProgramOutputs>
            {
                { checkBox_HotWater1, AutoWashProgramOutputs.OUTPUT_HOT_WATER_1 },
                { checkBox_HotWater2, AutoWashProgramOutputs.OUTPUT_HOT_WATER_2 },
                { checkBox_ColdWater, AutoWashProgramOutputs.OUTPUT_COLD_WATER },
                { checkBox_WashLineVacuumBuildUp, AutoWashProgramOutputs.OUTPUT_WASH_LINE_VB },
                { checkBox_Drain, AutoWashProgramOutputs.OUTPUT_DRAIN },
                { checkBox_Diverter, AutoWashProgramOutputs.OUTPUT_DIVERTER },
                { checkBox_Separation, AutoWashProgramOutputs.OUTPUT_SEPARATION },
                { checkBox_EndOfWash, AutoWashProgramOutputs.OUTPUT_END_OF_WASH },
                { checkBox_VacuumPump1, AutoWashProgramOutputs.OUTPUT_VAC_PUMP_1 },
                { checkBox_VacuumPump2, AutoWashProgramOutputs.OUTPUT_VAC_PUMP_2 },
                { checkBox_VacuumPump3, AutoWashProgramOutputs.OUTPUT_VAC_PUMP_3 },
                { checkBox_VacuumPumpStop, AutoWashProgramOutputs.OUTPUT_VAC_PUMP_STOP },
                { checkBox_MilkPump1, AutoWashProgramOutputs.OUTPUT_MILK_PUMP_1 },
                { checkBox_MilkPump2, AutoWashProgramOutputs.OUTPUT_MILK_PUMP_2 },
                { checkBox_AirBlast, AutoWashProgramOutputs.OUTPUT_AIR_BLAST },
                { checkBox_Pulsation, AutoWashProgramOutputs.OUTPUT_PULSATION },
                { checkBox_AutoDrain, AutoWashProgramOutputs.OUTPUT_AUTO_DRAIN },
                { checkBox_Output1, AutoWashProgramOutputs.OUTPUT_1 },
                { checkBox_Output2, AutoWashProgramOutputs.OUTPUT_2 },
                { checkBox_Output3, AutoWashProgramOutputs.OUTPUT_3 },
                { checkBox_MilkingLED, AutoWashProgramOutputs.MILKING_LED },
                { checkBox_WashingLED, AutoWashProgramOutputs.WASHING_LED },
                { checkBox_OutputSSR1, AutoWashProgramOutputs.OUTPUT_SSR_1 },
                { checkBox_OutputSSR2, AutoWashProgramOutputs.OUTPUT_SSR_2 },
                { checkBox_ChemicalPump1, AutoWashProgramOutputs.OUTPUT_PUMP_1 },
                { checkBox_ChemicalPump2, AutoWashProgramOutputs.OUTPUT_PUMP_2 },
                { checkBox_ChemicalPump3, AutoWashProgramOutputs.OUTPUT_PUMP_3 },
                { checkBox_ChemicalPump4, AutoWashProgramOutputs.OUTPUT_PUMP_4 },
            };
            m2BusCheckBoxes = new Dictionary<CheckBox, AutoWashProgramStepM2BusFlags>
            {
                { checkBox_M2BusMilkPump, AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__MILK_PUMP },
                { checkBox_M2BusPulse8, AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__PULSE8 },
                { checkBox_M2BusPowerFlush, AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__POWERFLUSH },
                { checkBox_M2BusAirBlast, AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__AIRBLAST },
                { checkBox_M2BusMPC, AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__MPC },
                { checkBox_M2BusMMHub, AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__MM_HUB },
            };

            // Step must be set before LoadData, which reads every field from it.
            Step = step;
            // The tab pages are in the order of AutoWashStepEditorPage.
            tabControl_Step.SelectedIndex = (int)page;
            // Runs last so that both tables and Step exist when the controls are filled.
            LoadData();
        }

        private void LoadData()
        {
            // A header that is not in the list selects nothing, and SaveData keeps it.
            comboBox_Header.SelectedIndex = Array.IndexOf(headers, Step.Header);
            // The NumericUpDown.Value setter throws if the value falls outside the control's
            // Minimum and Maximum, so a stored value beyond those limits fails here.
            numericUpDown_EndValue.Value = (decimal)Step.EndValue;
            // CycleLength is shown in whole or fractional seconds: a 1 minute 30 second cycle
            // shows as 90.
            numericUpDown_CycleLength.Value = (decimal)Step.CycleLength.TotalSeconds;
            // Only the MAX_TIME_STOP bit chooses the radio button; when that bit is clear, the
            // continue button is checked.
            radioButton_MaxTimeStop.Checked = (Step.Flags & AutoWashProgramStepCycleFlags.CYCLE_FLAGS_MAX_TIME_STOP) != 0;
            radioButton_MaxTimeContinue.Checked = !radioButton_MaxTimeStop.Checked;
            checkBox_StoreConductivity.Checked = (Step.Flags & AutoWashProgramStepCycleFlags.CYCLE_FLAGS_STORE_COND) != 0;
            checkBox_CheckConductivityDifference.Checked = (Step.Flags & AutoWashProgramStepCycleFlags.CYCLE_FLAGS_CHECK_COND_DIFF) != 0;
            foreach (KeyValuePair<CheckBox, AutoWashProgramOutputs> output in outputCheckBoxes)
            {
                // A box is checked only if every bit of its flag is set. For single-bit flags this
                // is the same as testing for any bit.
                output.Key.Checked = (Step.Outputs & output.Value) == output.Value;
            }
            foreach (KeyValuePair<CheckBox, AutoWashProgramStepM2BusFlags> device in m2BusCheckBoxes)
            {
                device.Key.Checked = (Step.M2BusDevices & device.Value) == device.Value;
            }
        }

        private void SaveData()
        {
            // When no header is selected, SelectedIndex is -1. Skipping the assignment avoids
            // indexing headers with -1 and leaves the old header in place.
            if (comboBox_Header.SelectedIndex >= 0)
            {
                Step.Header = headers[comboBox_Header.SelectedIndex];
            }
            Step.EndValue = (float)numericUpDown_EndValue.Value;
            Step.CycleLength = TimeSpan.FromSeconds((double)numericUpDown_CycleLength.Value);
            // The flags are rebuilt from scratch rather than edited. Cycle flag bits that these
            // controls do not show are therefore not carried over. For example, Stop checked with
            // Store Conductivity checked gives MAX_TIME_STOP | STORE_COND.
            AutoWashProgramStepCycleFlags flags = radioButton_MaxTimeStop.Checked ? AutoWashProgramStepCycleFlags.CYCLE_FLAGS_MAX_TIME_STOP : AutoWashProgramStepCycleFlags.CYCLE_FLAGS_MAX_TIME_CONTINUE;
            if (checkBox_StoreConductivity.Checked)
            {
                flags |= AutoWashProgramStepCycleFlags.CYCLE_FLAGS_STORE_COND;
            }
            if (checkBox_CheckConductivityDifference.Checked)
            {
                flags |= AutoWashProgramStepCycleFlags.CYCLE_FLAGS_CHECK_COND_DIFF;
            }
            Step.Flags = flags;
            // Bits with no check box, such as the inputs, keep their values.
            foreach (KeyValuePair<CheckBox, AutoWashProgramOutputs> output in outputCheckBoxes)
            {
                // Sets or clears one bit at a time and leaves the others as they are. For example,
                // if Outputs holds DRAIN | DIVERTER and only the drain box is unchecked, & ~DRAIN
                // leaves DIVERTER.
                Step.Outputs = output.Key.Checked ? Step.Outputs | output.Value : Step.Outputs & ~output.Value;
            }
            foreach (KeyValuePair<CheckBox, AutoWashProgramStepM2BusFlags> device in m2BusCheckBoxes)
            {
                // Same per-bit update as the outputs, applied to the M2Bus device mask.
                Step.M2BusDevices = device.Key.Checked ? Step.M2BusDevices | device.Value : Step.M2BusDevices & ~device.Value;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            SaveData();
            // Setting DialogResult on a modal form closes it, so ShowDialog returns OK only after
            // SaveData has run.
            DialogResult = DialogResult.OK;
        }
    }
}
