/*
 * Loads and saves the auto-wash settings file. The file is a binary record whose first 16-bit word
 * identifies one of ten layouts and whose last 16-bit word is a footer fixed by that layout. The
 * path constructor first applies the defaults from the parameterless constructor. It then reads
 * fields in the layout's exact order through the base class's stream helpers, and throws when the
 * footer does not match. FileVersion carries the detected layout, and Save picks the layout to
 * write from it, so a file with a recognized header is saved back in the layout it was loaded
 * from. Fields a layout has no room for keep their defaults on load and are left out on save.
 */
using System.IO;
using System;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public class AutoWashSettings : AutoWashSettingsBase
    {
        /// <summary>
        /// Set by the path constructor to the layout it detected, and read by Save to choose the
        /// layout to write.
        /// </summary>
        public System.Version FileVersion { get; set; }
        public bool EnableBuzzer { get; set; }
        public bool EnableWashTroughLockout { get; set; }
        public bool EnableMilkTankLockout { get; set; }
        /// <summary>
        /// Stored as a 16-bit word in every layout from 1.2 on, so a 1.0 file keeps the default of
        /// 200.
        /// </summary>
        public UInt16 MinimumConductivityChange { get; set; }
        /// <summary>
        /// The four vacuum levels are single bytes on disk. Layouts 1.0 to 1.3 store none of them,
        /// and 1.5 stores only minimum and maximum. 1.6 adds milking. Washing first appears in
        /// 1.7/1.8 after the chemical calibrations, and from 1.12 on sits between milking and
        /// maximum.
        /// </summary>
        public byte MinimumVacuumLevel { get; set; }
        public byte MilkingVacuumLevel { get; set; }
        public byte WashingVacuumLevel { get; set; }
        public byte MaximumVacuumLevel { get; set; }
        /// <summary>
        /// Only 1.12 and later store three full pump records of six bytes each. Layouts 1.5 to 1.8
        /// store a single pump type, which the reader copies to all three pumps and which Save
        /// takes from pump 1 alone.
        /// </summary>
        public AutoWashVacuumPumpSettings VacuumPump1Settings { get; set; }
        public AutoWashVacuumPumpSettings VacuumPump2Settings { get; set; }
        public AutoWashVacuumPumpSettings VacuumPump3Settings { get; set; }
        /// <summary>
        /// Each calibration is a 16-bit word, stored in every layout from 1.3 on as a block of four
        /// in pump order.
        /// </summary>
        public UInt16 ChemicalPump1Calibration { get; set; }
        public UInt16 ChemicalPump2Calibration { get; set; }
        public UInt16 ChemicalPump3Calibration { get; set; }
        public UInt16 ChemicalPump4Calibration { get; set; }
        /// <summary>
        /// Stored in 1.12 and later as one byte followed by a zero pad byte.
        /// </summary>
        public byte IOBoardAddress { get; set; }
        /// <summary>
        /// Stored only in 2.1, as a 16-bit word after the address pad; files in every other layout
        /// keep the default set below.
        /// </summary>
        public AutoWashBoardType IOBoardType { get; set; }

        /// <summary>
        /// Sets the values a new settings object saves with, and the values the path constructor
        /// keeps for any field the file's layout does not store.
        /// </summary>
        public AutoWashSettings()
        {
            // With 2.0 here, a freshly built object is saved in the 0x1bac layout unless the
            // caller changes FileVersion.
            FileVersion = new Version(2, 0);
            EnableBuzzer = false;
            EnableWashTroughLockout = true;
            EnableMilkTankLockout = false;
            MinimumConductivityChange = 200;
            MinimumVacuumLevel = 44;
            MilkingVacuumLevel = 46;
            WashingVacuumLevel = 46;
            MaximumVacuumLevel = 48;

            // The speeds 3500 and 5000 match the values the 1.5, 1.6 and 1.7/1.8 readers give
            // pumps whose files store no speeds.
            AutoWashVacuumPumpSettings vacuumPumpSettings = new AutoWashVacuumPumpSettings();
            vacuumPumpSettings.PumpType = AutoWashVacuumPumpType.VACPUMP_SWITCHED;
            vacuumPumpSettings.MinimumSpeed = 3500;
            vacuumPumpSettings.MaximumSpeed = 5000;

            // The pump settings are a struct, so each pump gets its own copy of these values.
            VacuumPump1Settings = vacuumPumpSettings;
            VacuumPump2Settings = vacuumPumpSettings;
            VacuumPump3Settings = vacuumPumpSettings;
            ChemicalPump1Calibration = 250;
            ChemicalPump2Calibration = 250;
            ChemicalPump3Calibration = 250;
            ChemicalPump4Calibration = 250;
            // Files older than 1.12 keep this address, and files older than 2.1 keep the board
            // type on the next line.
            IOBoardAddress = 0;
            IOBoardType = AutoWashBoardType.HALTYPE_PLANTWASHER_PRO;
        }

        /// <summary>
        /// Reads one six-byte pump record: type, minimum speed and maximum speed, each a 16-bit
        /// word. Object initializer assignments run in the order written, so this order is the
        /// on-disk order and must stay in step with WriteAutoWashVacuumPumpSettings. The type is
        /// cast from the raw word with no range check, so an unknown number becomes an unnamed enum
        /// value rather than an error.
        /// </summary>
        static AutoWashVacuumPumpSettings ReadAutoWashVacuumPumpSettings(FileStream fs)
        {
            return new AutoWashVacuumPumpSettings()
            {
                PumpType = (AutoWashVacuumPumpType)AutoWashSettingsBase.ReadUInt16(fs),
                MinimumSpeed = AutoWashSettingsBase.ReadUInt16(fs),
                MaximumSpeed = AutoWashSettingsBase.ReadUInt16(fs)
            };
        }

        /// <summary>
        /// Writes the six-byte pump record in the same type, minimum, maximum order that
        /// ReadAutoWashVacuumPumpSettings expects.
        /// </summary>
        static void WriteAutoWashVacuumPumpSettings(FileStream fs, AutoWashVacuumPumpSettings vacSettings)
        {
            AutoWashSettingsBase.WriteUInt16(fs, (UInt16)vacSettings.PumpType);
            AutoWashSettingsBase.WriteUInt16(fs, vacSettings.MinimumSpeed);
            AutoWashSettingsBase.WriteUInt16(fs, vacSettings.MaximumSpeed);
        }

        /// <summary>
        /// The first 16-bit word picks the layout and the footer the file must end with. This
        /// constructor runs the default constructor first, so any property a layout lacks keeps
        /// the default value set there. An unknown header word matches no branch, and the next word
        /// must still equal 0xbcca.
        /// </summary>
        public AutoWashSettings(string path) : this()
        {
            // FileMode.Open requires the file to exist. The using block closes the stream on every
            // exit, including when the footer check throws.
            using (FileStream fs = new FileStream(path, FileMode.Open))
            {
                // The header word, like every later multi-byte field, is read in the machine's
                // byte order by ReadUInt16.
                ushort versionClassifier = AutoWashSettingsBase.ReadUInt16(fs);
                // Each recognized branch overwrites this with the footer its own layout ends with.
                ushort correctFooter = 0xbcca;

                // Layout 1.0 is 10 bytes: header, three two-byte booleans, footer.
                if (versionClassifier == 0xacac)
                {
                    FileVersion = new Version(1, 0);
                    EnableBuzzer = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableWashTroughLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableMilkTankLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    correctFooter = 0xcaca;
                }
                else if (versionClassifier == 0xaacc)
                {
                    // Layout 1.2 adds the conductivity word before the footer, for 12 bytes.
                    FileVersion = new Version(1, 2);
                    EnableBuzzer = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableWashTroughLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableMilkTankLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    MinimumConductivityChange = AutoWashSettingsBase.ReadUInt16(fs);
                    correctFooter = 0xcaca;
                }
                else if (versionClassifier == 0xcaac)
                {
                    // Layouts 1.3 and 1.5 share header 0xcaac, so the file length decides. 1.3 is
                    // exactly 2 + 6 + 2 + 8 + 2 = 20 bytes (header, booleans, conductivity, four
                    // calibrations, footer), while 1.5 is 26 bytes. Any other length is read as
                    // 1.5 and throws if the bytes run out or the footer differs.
                    if (fs.Length == 20)
                    {
                        FileVersion = new Version(1, 3);
                        EnableBuzzer = AutoWashSettingsBase.ReadBoolean(fs);
                        EnableWashTroughLockout = AutoWashSettingsBase.ReadBoolean(fs);
                        EnableMilkTankLockout = AutoWashSettingsBase.ReadBoolean(fs);
                        MinimumConductivityChange = AutoWashSettingsBase.ReadUInt16(fs);
                        ChemicalPump1Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                        ChemicalPump2Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                        ChemicalPump3Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                        ChemicalPump4Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                        correctFooter = 0xcaca;
                    }
                    else
                    {
                        // After conductivity, 1.5 stores the pump type, then minimum and maximum
                        // vacuum as single bytes and a two-byte boolean, then the calibrations.
                        // Milking and washing levels keep their defaults.
                        FileVersion = new Version(1, 5);
                        EnableBuzzer = AutoWashSettingsBase.ReadBoolean(fs);
                        EnableWashTroughLockout = AutoWashSettingsBase.ReadBoolean(fs);
                        EnableMilkTankLockout = AutoWashSettingsBase.ReadBoolean(fs);
                        MinimumConductivityChange = AutoWashSettingsBase.ReadUInt16(fs);
                        // 1.5 stores only one pump type and no speeds. The speeds take the same
                        // values as the default constructor, and each pump gets a copy.
                        AutoWashVacuumPumpSettings vacSettings = new AutoWashVacuumPumpSettings();
                        vacSettings.PumpType = (AutoWashVacuumPumpType)AutoWashSettingsBase.ReadUInt16(fs);
                        vacSettings.MinimumSpeed = 3500;
                        vacSettings.MaximumSpeed = 5000;
                        VacuumPump1Settings = vacSettings;
                        VacuumPump2Settings = vacSettings;
                        VacuumPump3Settings = vacSettings;
                        MinimumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                        MaximumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                        AutoWashSettingsBase.ReadBoolean(fs); // IsVariableSpeedVacPump
                        ChemicalPump1Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                        ChemicalPump2Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                        ChemicalPump3Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                        ChemicalPump4Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                        // 1.5 and 1.6 end with 0xbaca rather than the 0xcaca of the older layouts.
                        correctFooter = 0xbaca;
                    }
                }
                else if (versionClassifier == 0xcaab)
                {
                    // Layout 1.6 is 26 bytes. It reads three vacuum-level bytes and discards a
                    // fourth before the single pump type, and leaves WashingVacuumLevel at its
                    // default.
                    FileVersion = new Version(1, 6);
                    EnableBuzzer = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableWashTroughLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableMilkTankLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    MinimumConductivityChange = AutoWashSettingsBase.ReadUInt16(fs);
                    MinimumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MilkingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MaximumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    // This byte completes the four-byte level block; its value is ignored, and
                    // Save writes 0 here.
                    AutoWashSettingsBase.ReadUInt8(fs);
                    AutoWashVacuumPumpSettings vacSettings = new AutoWashVacuumPumpSettings();
                    vacSettings.PumpType = (AutoWashVacuumPumpType)AutoWashSettingsBase.ReadUInt16(fs);
                    vacSettings.MinimumSpeed = 3500;
                    vacSettings.MaximumSpeed = 5000;
                    VacuumPump1Settings = vacSettings;
                    VacuumPump2Settings = vacSettings;
                    VacuumPump3Settings = vacSettings;
                    ChemicalPump1Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump2Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump3Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump4Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    correctFooter = 0xbaca;
                }
                else if (versionClassifier == 0xcbab || (versionClassifier == 0x0bab && fs.Length == 28))
                {
                    // Header 0x0bab is also used by 1.12, so the condition above takes it as 1.8
                    // only when the file is exactly 28 bytes. That is 2 header + 6 booleans + 2
                    // conductivity + 4 levels + 2 pump type + 8 calibrations + 2 washing and pad +
                    // 2 footer. A 0x0bab file of any other length falls through to the 1.12
                    // branch.
                    if (versionClassifier == 0x0bab)
                    {
                        FileVersion = new Version(1, 8);
                    }
                    else
                    {
                        FileVersion = new Version(1, 7);
                    }

                    EnableBuzzer = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableWashTroughLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableMilkTankLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    MinimumConductivityChange = AutoWashSettingsBase.ReadUInt16(fs);
                    MinimumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MilkingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MaximumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    // Pad byte after the three vacuum levels, discarded.
                    AutoWashSettingsBase.ReadUInt8(fs);
                    AutoWashVacuumPumpSettings vacSettings = new AutoWashVacuumPumpSettings();
                    vacSettings.PumpType = (AutoWashVacuumPumpType)AutoWashSettingsBase.ReadUInt16(fs);
                    vacSettings.MinimumSpeed = 3500;
                    vacSettings.MaximumSpeed = 5000;
                    VacuumPump1Settings = vacSettings;
                    VacuumPump2Settings = vacSettings;
                    VacuumPump3Settings = vacSettings;
                    ChemicalPump1Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump2Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump3Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump4Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    // In 1.7 and 1.8 the washing level comes after the calibrations and is
                    // followed by one discarded pad byte, an order that differs from 1.12.
                    WashingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    AutoWashSettingsBase.ReadUInt8(fs);
                    correctFooter = 0xbcca;
                }
                else if (versionClassifier == 0x0bab)
                {
                    // Layout 1.12 is 44 bytes. After conductivity come all four vacuum levels, the
                    // four calibrations, three six-byte pump records, the board address and a pad
                    // byte. Unlike the older layouts, each pump keeps its own type and speeds.
                    FileVersion = new Version(1, 12);
                    EnableBuzzer = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableWashTroughLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    EnableMilkTankLockout = AutoWashSettingsBase.ReadBoolean(fs);
                    MinimumConductivityChange = AutoWashSettingsBase.ReadUInt16(fs);
                    MinimumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MilkingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    WashingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MaximumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    ChemicalPump1Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump2Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump3Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump4Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    // Each call consumes six bytes, and the pumps are read in order 1, 2, 3, as
                    // Save writes them.
                    VacuumPump1Settings = ReadAutoWashVacuumPumpSettings(fs);
                    VacuumPump2Settings = ReadAutoWashVacuumPumpSettings(fs);
                    VacuumPump3Settings = ReadAutoWashVacuumPumpSettings(fs);
                    IOBoardAddress = AutoWashSettingsBase.ReadUInt8(fs);
                    // Pad byte after the board address, discarded; Save writes 0 here.
                    AutoWashSettingsBase.ReadUInt8(fs);
                    correctFooter = 0xbcca;
                }
                else if (versionClassifier == 0x1bac)
                {
                    // Layout 2.0 stores the three flags as one byte each, followed by a pad byte,
                    // so conductivity starts at offset 6 instead of 8. The rest matches 1.12, for
                    // 42 bytes in all.
                    FileVersion = new Version(2, 0);
                    EnableBuzzer = AutoWashSettingsBase.ReadBooleanByte(fs);
                    EnableWashTroughLockout = AutoWashSettingsBase.ReadBooleanByte(fs);
                    EnableMilkTankLockout = AutoWashSettingsBase.ReadBooleanByte(fs);
                    // Pad byte after the one-byte flags, discarded.
                    AutoWashSettingsBase.ReadUInt8(fs);
                    MinimumConductivityChange = AutoWashSettingsBase.ReadUInt16(fs);
                    MinimumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MilkingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    WashingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MaximumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    ChemicalPump1Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump2Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump3Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump4Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    VacuumPump1Settings = ReadAutoWashVacuumPumpSettings(fs);
                    VacuumPump2Settings = ReadAutoWashVacuumPumpSettings(fs);
                    VacuumPump3Settings = ReadAutoWashVacuumPumpSettings(fs);
                    IOBoardAddress = AutoWashSettingsBase.ReadUInt8(fs);
                    AutoWashSettingsBase.ReadUInt8(fs);
                    correctFooter = 0xbcca;
                }
                else if (versionClassifier == 0x1bad)
                {
                    // Layout 2.1 is 2.0 with the board type word added before the footer, 44 bytes
                    // in all.
                    FileVersion = new Version(2, 1);
                    EnableBuzzer = AutoWashSettingsBase.ReadBooleanByte(fs);
                    EnableWashTroughLockout = AutoWashSettingsBase.ReadBooleanByte(fs);
                    EnableMilkTankLockout = AutoWashSettingsBase.ReadBooleanByte(fs);
                    AutoWashSettingsBase.ReadUInt8(fs);
                    MinimumConductivityChange = AutoWashSettingsBase.ReadUInt16(fs);
                    MinimumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MilkingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    WashingVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    MaximumVacuumLevel = AutoWashSettingsBase.ReadUInt8(fs);
                    ChemicalPump1Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump2Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump3Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    ChemicalPump4Calibration = AutoWashSettingsBase.ReadUInt16(fs);
                    VacuumPump1Settings = ReadAutoWashVacuumPumpSettings(fs);
                    VacuumPump2Settings = ReadAutoWashVacuumPumpSettings(fs);
                    VacuumPump3Settings = ReadAutoWashVacuumPumpSettings(fs);
                    IOBoardAddress = AutoWashSettingsBase.ReadUInt8(fs);
                    AutoWashSettingsBase.ReadUInt8(fs);
                    // The board type is cast from the raw word with no range check.
                    IOBoardType = (AutoWashBoardType)AutoWashSettingsBase.ReadUInt16(fs);
                    correctFooter = 0xbcca;
                }

                // The footer is the only integrity check made here: field values are not
                // validated, and bytes after the footer are never read. A stream that ends early
                // has already thrown from the base read helpers before this point.
                if (AutoWashSettingsBase.ReadUInt16(fs) != correctFooter)
                {
                    throw new ArgumentException("Error: Footer is incorrect");
                }
            }
        }

        /// <summary>
        /// Lists the ten versions that both the path constructor and Save handle, in ascending
        /// order. A new array is built on each call, so changes a caller makes to it do not carry
        /// over.
        /// </summary>
        public static Version[] GetSupportedVersions()
        {
            return new Version[]
            {
                new Version(1, 0),
                new Version(1, 2),
                new Version(1, 3),
                new Version(1, 5),
                new Version(1, 6),
                new Version(1, 7),
                new Version(1, 8),
                new Version(1, 12),
                new Version(2, 0),
                new Version(2, 1)
            };
        }

        /// <summary>
        /// Writes the layout chosen by FileVersion, following the same field order as the path
        /// constructor. A change to a layout must be made in both places, or reloading will fail
        /// the footer check or shift values into the wrong fields.
        /// </summary>
        public override void Save(string path)
        {
            // FileMode.Create replaces any existing file before the first write, so a FileVersion
            // that matches no branch leaves an empty file.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                // Version equality compares all four components, so only two-part values such as
                // those from GetSupportedVersions match. For example, new Version(1, 2, 0) has
                // Build 0, not -1, and so is not equal to new Version(1, 2).
                if (FileVersion == new Version(1, 0))
                {
                    AutoWashSettingsBase.WriteUInt16(fs, 0xacac);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xcaca);
                    return;
                }
                else if (FileVersion == new Version(1, 2))
                {
                    AutoWashSettingsBase.WriteUInt16(fs, 0xaacc);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt16(fs, MinimumConductivityChange);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xcaca);
                    return;
                }
                else if (FileVersion == new Version(1, 3))
                {
                    AutoWashSettingsBase.WriteUInt16(fs, 0xcaac);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt16(fs, MinimumConductivityChange);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump1Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump2Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump3Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump4Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xcaca);
                    return;
                }
                else if (FileVersion == new Version(1, 5))
                {
                    // 1.5 reuses the 0xcaac header of 1.3, and the reader tells the two apart by
                    // this layout's 26-byte length.
                    AutoWashSettingsBase.WriteUInt16(fs, 0xcaac);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt16(fs, MinimumConductivityChange);
                    // Only pump 1's type is saved. The other pumps and all speeds are not written,
                    // so on reload every pump gets this type with speeds 3500 and 5000.
                    AutoWashSettingsBase.WriteUInt16(fs, (UInt16)VacuumPump1Settings.PumpType);
                    AutoWashSettingsBase.WriteUInt8(fs, MinimumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MaximumVacuumLevel);
                    // Fills the two-byte boolean slot that the reader discards.
                    AutoWashSettingsBase.WriteBoolean(fs, false);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump1Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump2Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump3Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump4Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xbaca);
                    return;
                }
                else if (FileVersion == new Version(1, 6))
                {
                    AutoWashSettingsBase.WriteUInt16(fs, 0xcaab);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt16(fs, MinimumConductivityChange);
                    AutoWashSettingsBase.WriteUInt8(fs, MinimumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MilkingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MaximumVacuumLevel);
                    // Zero pad byte completing the four-byte level block.
                    AutoWashSettingsBase.WriteUInt8(fs, 0);
                    AutoWashSettingsBase.WriteUInt16(fs, (UInt16)VacuumPump1Settings.PumpType);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump1Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump2Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump3Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump4Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xbaca);
                    return;
                }
                else if (FileVersion == new Version(1, 7) || FileVersion == new Version(1, 8))
                {
                    // 1.8 and 1.12 share header 0x0bab, and the reader separates them by the
                    // 28-byte length this branch produces.
                    if (FileVersion == new Version(1, 8))
                    {
                        AutoWashSettingsBase.WriteUInt16(fs, 0x0bab);
                    }
                    else
                    {
                        AutoWashSettingsBase.WriteUInt16(fs, 0xcbab);
                    }

                    AutoWashSettingsBase.WriteBoolean(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt16(fs, MinimumConductivityChange);
                    AutoWashSettingsBase.WriteUInt8(fs, MinimumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MilkingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MaximumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, 0);
                    AutoWashSettingsBase.WriteUInt16(fs, (UInt16)VacuumPump1Settings.PumpType);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump1Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump2Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump3Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump4Calibration);
                    // In this layout the washing level and a zero pad byte go after the
                    // calibrations.
                    AutoWashSettingsBase.WriteUInt8(fs, WashingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, 0);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xbcca);
                    return;
                }
                else if (FileVersion == new Version(1, 12))
                {
                    // Same header as 1.8; the 44-byte length is what keeps the reader from taking
                    // this file as 1.8.
                    AutoWashSettingsBase.WriteUInt16(fs, 0x0bab);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBoolean(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt16(fs, MinimumConductivityChange);
                    AutoWashSettingsBase.WriteUInt8(fs, MinimumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MilkingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, WashingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MaximumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump1Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump2Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump3Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump4Calibration);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump1Settings);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump2Settings);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump3Settings);
                    AutoWashSettingsBase.WriteUInt8(fs, IOBoardAddress);
                    AutoWashSettingsBase.WriteUInt8(fs, 0);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xbcca);
                    return;
                }
                else if (FileVersion == new Version(2, 0))
                {
                    // 2.0 writes each flag as a single byte plus one zero pad byte after them,
                    // where earlier layouts used two bytes per flag.
                    AutoWashSettingsBase.WriteUInt16(fs, 0x1bac);
                    AutoWashSettingsBase.WriteBooleanByte(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBooleanByte(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBooleanByte(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt8(fs, 0);
                    AutoWashSettingsBase.WriteUInt16(fs, MinimumConductivityChange);
                    AutoWashSettingsBase.WriteUInt8(fs, MinimumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MilkingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, WashingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MaximumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump1Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump2Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump3Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump4Calibration);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump1Settings);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump2Settings);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump3Settings);
                    AutoWashSettingsBase.WriteUInt8(fs, IOBoardAddress);
                    AutoWashSettingsBase.WriteUInt8(fs, 0);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xbcca);
                    return;
                }
                else if (FileVersion == new Version(2, 1))
                {
                    // 2.1 writes the 2.0 sequence with the board type inserted just before the
                    // footer.
                    AutoWashSettingsBase.WriteUInt16(fs, 0x1bad);
                    AutoWashSettingsBase.WriteBooleanByte(fs, EnableBuzzer);
                    AutoWashSettingsBase.WriteBooleanByte(fs, EnableWashTroughLockout);
                    AutoWashSettingsBase.WriteBooleanByte(fs, EnableMilkTankLockout);
                    AutoWashSettingsBase.WriteUInt8(fs, 0);
                    AutoWashSettingsBase.WriteUInt16(fs, MinimumConductivityChange);
                    AutoWashSettingsBase.WriteUInt8(fs, MinimumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MilkingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, WashingVacuumLevel);
                    AutoWashSettingsBase.WriteUInt8(fs, MaximumVacuumLevel);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump1Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump2Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump3Calibration);
                    AutoWashSettingsBase.WriteUInt16(fs, ChemicalPump4Calibration);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump1Settings);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump2Settings);
                    WriteAutoWashVacuumPumpSettings(fs, VacuumPump3Settings);
                    AutoWashSettingsBase.WriteUInt8(fs, IOBoardAddress);
                    AutoWashSettingsBase.WriteUInt8(fs, 0);
                    // Board type as a 16-bit word, read back by the 2.1 branch of the path
                    // constructor.
                    AutoWashSettingsBase.WriteUInt16(fs, (UInt16)IOBoardType);
                    AutoWashSettingsBase.WriteUInt16(fs, 0xbcca);
                }
            }
        }
    }
}
