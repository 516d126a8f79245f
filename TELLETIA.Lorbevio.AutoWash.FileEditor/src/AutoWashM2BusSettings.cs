/*
 * Reads and writes a settings file of link-enable flags in one of two layouts, chosen by a header
 * value at the start of the file and closed by a fixed footer value. The path constructor reads
 * the header, fills only the fields that layout holds, then checks the footer. Save writes the
 * layout named by FileVersion, in the same field order. The read and write helpers come from
 * AutoWashSettingsBase, so the reading and writing side of each layout must be changed together.
 */
using System;
using System.IO;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public class AutoWashM2BusSettings : AutoWashSettingsBase
    {
        public Version FileVersion { get; set; }
        public bool EnableMilkPumpLink { get; set; }
        public bool EnablePulse8Link { get; set; }
        public bool EnablePowerFlushLink { get; set; }
        public bool EnableAirblastLink { get; set; }
        public bool EnableRemoteVacuumSensorLink { get; set; }
        public bool EnableMilkingPointControlLink { get; set; }
        public UInt16 MPCCount { get; set; }
        public bool EnableMMHub { get; set; }

        /// <summary>
        /// New settings use the version 2 layout, with every link off and an MPC count of one.
        /// </summary>
        public AutoWashM2BusSettings()
        {
            FileVersion = new Version(2, 0);
            EnableMilkPumpLink = false;
            EnablePulse8Link = false;
            EnablePowerFlushLink = false;
            EnableAirblastLink = false;
            EnableRemoteVacuumSensorLink = false;
            EnableMilkingPointControlLink = false;
            MPCCount = 1;
            EnableMMHub = false;
        }
        /// <summary>
        /// Each version listed here has a matching branch in both the path constructor and Save. A
        /// version added only here can be neither read nor written.
        /// </summary>
        static public Version[] GetSupportedVersions ()
        {
            return new Version[] { 
                new Version(1, 0), // File header = 2987 = 0x0BAB
                new Version(2, 0) // File header = 7083 = 0x1BAB
            };
        }

        public AutoWashM2BusSettings(string path)
        {
            // This is set before reading so that a version 1 file, which holds no MPC count, still
            // ends with 1. The flags that version 1 lacks keep their default of false.
            MPCCount = 1;
            using (FileStream f = new FileStream(path, FileMode.Open))
            {
                UInt16 header = ReadUInt16(f);
                if (header == 2987)
                {
                    FileVersion = new Version(1, 0);
                    EnableMilkPumpLink = ReadBoolean(f);
                    EnablePulse8Link = ReadBoolean(f);
                    EnablePowerFlushLink = ReadBoolean(f);
                    EnableAirblastLink = ReadBoolean(f);
                }
                else if (header == 7083)
                {
                    FileVersion = new Version(2, 0);
                    EnableMilkPumpLink = ReadBooleanByte(f);
                    EnablePulse8Link = ReadBooleanByte(f);
                    EnablePowerFlushLink = ReadBooleanByte(f);
                    EnableAirblastLink = ReadBooleanByte(f);
                    EnableRemoteVacuumSensorLink = ReadBooleanByte(f);
                    EnableMilkingPointControlLink = ReadBooleanByte(f);
                    MPCCount = ReadUInt16(f);
                    // This last flag is read with the same helper as the version 1 flags, not the
                    // byte form used for the six flags before it. Save must write it the same way.
                    EnableMMHub = ReadBoolean(f);
                }
                // With an unknown header neither branch runs, so no fields are read and
                // FileVersion stays null. The value right after the header is then checked as the
                // footer.
                UInt16 footer = ReadUInt16(f);
                if (footer != 48330)
                {
                    // The using block still closes the stream when this exception is thrown.
                    throw new ArgumentException("Error: Footer is incorrect");
                }
            }
        }

        public override void Save(string path)
        {
            
            using (FileStream f = new FileStream(path, FileMode.Create))
            {
                // Version equality compares every component, so new Version(2, 0, 0) does not
                // equal new Version(2, 0). Such a value matches neither branch, and the newly
                // created file is left empty.
                if (FileVersion== new Version(1,0))
                {
                    WriteUInt16(f, 2987);
                    WriteBoolean(f, EnableMilkPumpLink);
                    WriteBoolean(f, EnablePulse8Link);
                    WriteBoolean(f, EnablePowerFlushLink);
                    WriteBoolean(f, EnableAirblastLink);
                    WriteUInt16(f, 48330);
                }
                else if (FileVersion == new Version(2, 0))
                {
                    WriteUInt16(f, 7083);
                    WriteBooleanByte(f, EnableMilkPumpLink);
                    WriteBooleanByte(f, EnablePulse8Link);
                    WriteBooleanByte(f, EnablePowerFlushLink);
                    WriteBooleanByte(f, EnableAirblastLink);
                    WriteBooleanByte(f, EnableRemoteVacuumSensorLink);
                    WriteBooleanByte(f, EnableMilkingPointControlLink);
                    WriteUInt16(f, MPCCount);
                    WriteBoolean(f, EnableMMHub);
                    WriteUInt16(f, 48330);
                }
            }
        }
    }
}
