/*
 * Holds one step of a wash program as a fixed 30-byte record and turns it into readable text. The
 * buffer constructor checks the length and the marker words at offsets 0 and 28, then reads each
 * field at a fixed offset. ToArray writes the same offsets back, and Clone relies on that round
 * trip to copy a step. GetHeaderString, GetOutputString and GetM2BusString describe the step's end
 * condition, its output bitmask and its bus-device bitmask. The last two build comma-separated
 * lists by testing bits through the two private subset checks.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public class AutoWashProgramStep
    {
        /// <summary>
        /// Marker word that must sit at offset 0 of every step record. BitConverter reads and
        /// writes it in the running machine's byte order.
        /// </summary>
        public const ushort CYCLE_DATA_HEADER = 0x80AC;
        /// <summary>
        /// Marker word that must sit at offset 28, the last two bytes of the 30-byte record.
        /// </summary>
        public const ushort CYCLE_DATA_FOOTER = 0xAC01;

        public AutoWashProgramStepHeader Header { get; set; }
        public AutoWashProgramStepCycleFlags Flags { get; set; }
        public AutoWashProgramStepM2BusFlags M2BusDevices { get; set; }
        /// <summary>
        /// Threshold compared against the condition named by Header, or the pump volume when Header
        /// is HEADER_PUMP; GetHeaderString formats it either way.
        /// </summary>
        public float EndValue { get; set; }
        /// <summary>
        /// Stored on the wire as a count of tenths of a second, so any precision finer than 100 ms
        /// is lost when the step is serialized.
        /// </summary>
        public TimeSpan CycleLength { get; set; }
        public AutoWashProgramOutputs Outputs { get; set; }


        /// <summary>
        /// Builds a step that runs until the user stops it, with every output off and a one-hour
        /// cycle. ToArray would store that cycle as 36000.
        /// </summary>
        public AutoWashProgramStep()
        {
            Header = AutoWashProgramStepHeader.HEADER_USER_STOP;
            Flags = AutoWashProgramStepCycleFlags.CYCLE_FLAGS_NONE;
            EndValue = 0.0f;
            CycleLength = new TimeSpan(1, 0, 0);
            Outputs = AutoWashProgramOutputs.OUTPUT_ALL_OFF;
            M2BusDevices = AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__ALL_PARLOUR_WASHING;
        }

        /// <summary>
        /// Parses a record laid out as ToArray writes it. A buffer longer than 30 bytes is accepted
        /// and the extra bytes are ignored. A null buffer fails on the length check with a
        /// NullReferenceException rather than an ArgumentException.
        /// </summary>
        public AutoWashProgramStep(byte[] buffer)
        {
            // The length check must come first so that the footer read at offset 28 cannot run
            // past the end of the array.
            if (buffer.Length < 30)
                throw new ArgumentException("buffer is of incorrect length");
            if (BitConverter.ToUInt16(buffer, 0) != CYCLE_DATA_HEADER)
                throw new ArgumentException("Step header is incorrect");
            if (BitConverter.ToUInt16(buffer, 28) != CYCLE_DATA_FOOTER)
                throw new ArgumentException("Step footer is incorrect");
            // Header is a single byte, and byte 3 is skipped as padding. The enum cast does not
            // validate, so an unknown value is kept; GetHeaderString later reports it as an
            // invalid header.
            Header = (AutoWashProgramStepHeader)buffer[2];
            // As with Header, flag and mask values are cast unchecked, so any bit pattern from the
            // buffer is kept as is.
            Flags = (AutoWashProgramStepCycleFlags)BitConverter.ToUInt16(buffer, 4);
            EndValue = BitConverter.ToSingle(buffer, 6);
            // The stored count is in tenths of a second, so a raw 36000 becomes 3,600,000 ms, one
            // hour. The multiply is done in double arithmetic, so no count wraps.
            CycleLength = TimeSpan.FromMilliseconds(BitConverter.ToUInt32(buffer, 10) * 100.0);
            Outputs = (AutoWashProgramOutputs)BitConverter.ToUInt32(buffer, 14);
            M2BusDevices = (AutoWashProgramStepM2BusFlags)BitConverter.ToUInt16(buffer, 18);
        }
        /// <summary>
        /// Writes the fixed layout: marker at 0, header at 2, padding at 3, flags at 4, end value
        /// at 6, timer at 10, outputs at 14, bus devices at 18 and footer at 28. Bytes 20 to 27
        /// stay zero from the new array.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] Buffer = new byte[30];
            // Converts back to tenths of a second, truncating rather than rounding. For example,
            // 1.25 s is 1250 ms, which becomes 12.5 and is stored as 12, so it reads back as 1.2
            // s.
            UInt32 tmpTimerValue = (uint)(CycleLength.TotalMilliseconds / 100.0);
            Array.Copy(BitConverter.GetBytes(CYCLE_DATA_HEADER), 0, Buffer, 0, 2);
            // Only the low byte of the header enum is stored, matching the single byte the
            // constructor reads.
            Buffer[2] = (byte)Header;
            // Padding byte; the constructor never reads it.
            Buffer[3] = 0x00;
            Array.Copy(BitConverter.GetBytes((UInt16)Flags), 0, Buffer, 4, 2);
            Array.Copy(BitConverter.GetBytes(EndValue), 0, Buffer, 6, 4);
            Array.Copy(BitConverter.GetBytes(tmpTimerValue), 0, Buffer, 10, 4);
            Array.Copy(BitConverter.GetBytes((UInt32)Outputs), 0, Buffer, 14, 4);
            Array.Copy(BitConverter.GetBytes((UInt16)M2BusDevices), 0, Buffer, 18, 2);
            // Offsets 20 to 27 are skipped, so anything a parsed buffer held there is not carried
            // into the output.
            Array.Copy(BitConverter.GetBytes(CYCLE_DATA_FOOTER), 0, Buffer, 28, 2);
            return Buffer;
        }

        /// <summary>
        /// Builds the lookup table on every call and picks the format arguments by header. It
        /// returns a fixed error text for any header missing from the table. string.Format uses the
        /// current culture, so decimal separators follow the machine settings.
        /// </summary>
        public string GetHeaderString()
        {
            Dictionary< AutoWashProgramStepHeader, string> StringValues = new Dictionary <AutoWashProgramStepHeader, string>();
            StringValues.Add(AutoWashProgramStepHeader.HEADER_USER_STOP, "Until User Presses Stop");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_TIME, "Wait Time: {0:c}");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_TROUGH_TEMP_LT, "Until Wash Trough Temperature is less than {0:0}°C");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_TROUGH_TEMP_GT, "Until Wash Trough Temperature is greater than {0:0}°C");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_HEAD_TEMP_LT, "Until Return Water Temperature is less than {0:0}°C");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_HEAD_TEMP_GT, "Until Return Water Temperature is greater than {0:0}°C");

            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_FLOOR_TEMP_LT, "Until Temp Probe 3 Temperature is less than {0:0}°C");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_FLOOR_TEMP_GT, "Until Temp Probe 3 Temperature is greater than {0:0}°C");

            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_TROUGH_LEVEL_LT, "Until Trough Level is less than {0:0}cm");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_TROUGH_LEVEL_GT, "Until Trough Level is greater than {0:0}cm");

            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_VACUUM_VALUE_LT, "Until Vacuum Level is less than {0:0}kPa");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_VACUUM_VALUE_GT, "Until Vacuum Level is greater than {0:0}kPa");

            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_CONDUCTIVITY_LT, "Until Conductivity is less than {0:0}");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_CONDUCTIVITY_GT, "Until Conductivity is greater than {0:0}");

            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_INPUT_1_OFF, "Until Input 1 is Off");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_INPUT_1_ON, "Until Input 1 is On");

            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_INPUT_2_OFF, "Until Input 2 is Off");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_UNTIL_INPUT_2_ON, "Until Input 2 is On");

            StringValues.Add(AutoWashProgramStepHeader.HEADER_PUMP, "Chemical Pump {0}, {1:0.000}Litres");

            StringValues.Add(AutoWashProgramStepHeader.HEADER_STOP, "Stop Step");
            StringValues.Add(AutoWashProgramStepHeader.HEADER_PAUSE_INC_REMOTE, "Pause Step");

            // This check runs before any formatting, so the indexer below never throws for an
            // unknown header.
            if (StringValues.ContainsKey(Header) == false)
                return "Error: Invalid Step Header";

            // Names the first chemical pump found, checking pumps 1 to 4 in order. If none is set,
            // the index stays 1. For example, pumps 2 and 3 set with an EndValue of 1.5 gives
            // "Chemical Pump 2, 1.500Litres".
            if (Header == AutoWashProgramStepHeader.HEADER_PUMP)
            {
                int index = 1;
                if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PUMP_1))
                    index = 1;
                else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PUMP_2))
                    index = 2;
                else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PUMP_3))
                    index = 3;
                else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PUMP_4))
                    index = 4;

                return string.Format(StringValues[Header], index, EndValue);
            }
            else if (Header == AutoWashProgramStepHeader.HEADER_UNTIL_TIME)
                return string.Format(StringValues[Header], CycleLength);
            else
                return string.Format(StringValues[Header], EndValue);
        }

        /// <summary>
        /// Returns true only when every bit of the given mask is set in Outputs. Passing several
        /// pumps ORed together therefore asks whether all of them are on.
        /// </summary>
        private bool OutputIsEnabled(AutoWashProgramOutputs ouput)
        {
            return ((Outputs & ouput) == ouput);
        }
        /// <summary>
        /// Appends a label for each set output in a fixed order and returns an empty string when
        /// none match. IsFirstAdded decides whether a ", " separator goes before the next label.
        /// </summary>
        public string GetOutputString()
        {
            bool IsFirstAdded = false;
            string OutputString = string.Empty;

            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_HOT_WATER_1))
            {
                OutputString = "Hot Water 1";
                IsFirstAdded = true;
            }

            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_HOT_WATER_2))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Hot Water 2";
                IsFirstAdded = true;
            }

            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_COLD_WATER))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Cold Water";
                IsFirstAdded = true;
            }

            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_WASH_LINE_VB))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Wash Line Vacuum Build Up";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_DRAIN))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Drain";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_DIVERTER))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Diverter";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_SEPARATION))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Separation";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_END_OF_WASH))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "End of Wash";
                IsFirstAdded = true;
            }
            // The three vacuum pumps are merged into one label. Pump 1 is checked first, then pump
            // 2, then pump 3 alone, so no pump is named twice.
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_VAC_PUMP_1))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Vacuum Pump";
                IsFirstAdded = true;

                //since item 1 has been added check remaining items
                if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_VAC_PUMP_2 | AutoWashProgramOutputs.OUTPUT_VAC_PUMP_3))
                    OutputString += "s 1, 2 & 3";
                else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_VAC_PUMP_2))
                    OutputString += "s 1 & 2";
                else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_VAC_PUMP_3))
                    OutputString += "s 1 & 3";
                else
                    OutputString += " 1";
            }
            else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_VAC_PUMP_2))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Vacuum Pump";
                IsFirstAdded = true;

                //since item 1 has been added check remaining items
                if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_VAC_PUMP_3))
                    OutputString += "s 2 & 3";
                else
                    OutputString += " 2";
            }
            else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_VAC_PUMP_3))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Vacuum Pump 3";
                IsFirstAdded = true;
            }

            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_VAC_PUMP_STOP))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Vacuum Pump Stop";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_MILK_PUMP_1))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Milk Pump 1";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_MILK_PUMP_2))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Milk Pump 2";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_AIR_BLAST))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Air Blast";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PULSATION))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Pulsation";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_AUTO_DRAIN))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Auto Drain";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_1))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Output 1";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_2))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Output 2";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_3))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Output 3";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.MILKING_LED))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Milking LED";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.WASHING_LED))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Washing LED";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_SSR_1))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Output SSR 1";
                IsFirstAdded = true;
            }
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_SSR_2))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Output SSR 2";
                IsFirstAdded = true;
            }
            // The else-if chain names only the lowest-numbered chemical pump that is set, as
            // GetHeaderString does. With pumps 1 and 4 both set, only "Chemical Pump 1" appears.
            if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PUMP_1))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Chemical Pump 1";
                IsFirstAdded = true;
            }
            else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PUMP_2))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Chemical Pump 2";
                IsFirstAdded = true;
            }
            else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PUMP_3))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Chemical Pump 3";
                IsFirstAdded = true;
            }
            else if (OutputIsEnabled(AutoWashProgramOutputs.OUTPUT_PUMP_4))
            {
                if (IsFirstAdded)
                    OutputString += ", ";

                OutputString += "Chemical Pump 4";
                IsFirstAdded = true;
            }

            return OutputString;
        }

        /// <summary>
        /// Same all-bits subset test as OutputIsEnabled, applied to the bus-device mask.
        /// </summary>
        private bool M2BusDeviceIsEnabled(AutoWashProgramStepM2BusFlags device)
        {
            return ((M2BusDevices & device) == device);
        }
        /// <summary>
        /// Lists the enabled bus devices in a fixed order, separated by ", ", and returns an empty
        /// string when none are set.
        /// </summary>
        public string GetM2BusString()
        {
            bool IsFirstAdded = false;
            string M2BusString = string.Empty;


            if (M2BusDeviceIsEnabled(AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__AIRBLAST))
            {
                // The first entry needs no separator, so the += onto an empty string simply sets
                // the text.
                M2BusString += "AirBlast";
                IsFirstAdded = true;
            }

            if (M2BusDeviceIsEnabled(AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__MILK_PUMP))
            {
                if (IsFirstAdded)
                    M2BusString += ", ";

                M2BusString += "Milk Pump";
                IsFirstAdded = true;
            }
            if (M2BusDeviceIsEnabled(AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__MM_HUB))
            {
                if (IsFirstAdded)
                    M2BusString += ", ";

                M2BusString += "MM Hub";
                IsFirstAdded = true;
            }

            if (M2BusDeviceIsEnabled(AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__MPC))
            {
                if (IsFirstAdded)
                    M2BusString += ", ";

                M2BusString += "MPC";
                IsFirstAdded = true;
            }
            if (M2BusDeviceIsEnabled(AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__POWERFLUSH))
            {
                if (IsFirstAdded)
                    M2BusString += ", ";

                M2BusString += "PowerFlush";
                IsFirstAdded = true;
            }

            if (M2BusDeviceIsEnabled(AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__PULSE8))
            {
                if (IsFirstAdded)
                    M2BusString += ", ";

                M2BusString += "Pulse8";
                IsFirstAdded = true;
            }
            
            return M2BusString;
        }

        /// <summary>
        /// Copies the step by serializing and parsing it again. The copy is separate from the
        /// original, but it carries the round-trip effects of ToArray: the cycle length is
        /// truncated to tenths of a second and only the low byte of the header is kept.
        /// </summary>
        public AutoWashProgramStep Clone()
        {
            return new AutoWashProgramStep(ToArray());
        }
    }
}
