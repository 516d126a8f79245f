/*
 * Writes MicroMarque3s subroutine settings to a comma-separated text file and reads them back.
 * Serialize writes a timestamp line and a column header, then one line per executed setting, or
 * one line per element for feeder calibration and IDS subroutine lists. Deserialize starts from a
 * fresh list from MicroMarque3sSetting.BuildSubroutineList, checks the same two header lines,
 * matches each data line to a setting by its subroutine number and parses fields from index 2 on
 * by the setting's ExpectedType. The int value of subroutine 2 sets the software version that
 * decides which lines are accepted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TELLETIA.Localization;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s {
  /// <summary>
  /// Serializes and Deserializes MicroMarque3s Settings to and from a file.
  /// </summary>
  public abstract class MicroMarque3sSettingsSerializer {

    public static void Serialize(string path, List<MicroMarque3sSetting> settings) {
      // FileMode.Create replaces any existing file at path.
      using (StreamWriter sw = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.ReadWrite))) {

        sw.WriteLine("Subroutines downloaded at {0}", DateTime.Now.ToString());
        sw.WriteLine("Subroutine,Description,Value");

        for (int i = 0; i < settings.Count; i++) {

          MicroMarque3sSetting setting = settings[i];

          // Settings not marked Executed are left out of the file.
          if (setting.Executed) {

            if (setting.ExpectedType == typeof(List<MicroMarque3sFeederCalibration>)) {
              List<MicroMarque3sFeederCalibration> calibrations = (List<MicroMarque3sFeederCalibration>)setting.Value;

              foreach (MicroMarque3sFeederCalibration calibration in calibrations) {
                // A calibration line has five fields: subroutine, description, stall, side and
                // value; Deserialize reads stall, side and value from fields 2, 3 and 4.
                sw.WriteLine("{0},{1},{2},{3},{4}", setting.Subroutine.ToString(), setting.Description, calibration.Stall, calibration.Side, calibration.Value);
              }
            } else if (setting.ExpectedType == typeof(List<MicroMarque3sIDSSubroutine>)) {
              List<MicroMarque3sIDSSubroutine> idsSubs = (List<MicroMarque3sIDSSubroutine>)setting.Value;

              foreach (MicroMarque3sIDSSubroutine subroutine in idsSubs) {
                // Deserialize reads five values from fields 2 to 6 and the entry's description
                // from field 7, so SerializedValue is expected to fill fields 2 to 6.
                sw.WriteLine("{0},{1},{2},{3}", setting.Subroutine.ToString(), setting.Description, subroutine.SerializedValue, subroutine.Description);
              }
            } else {
              if (setting.ExpectedType == typeof(MicroMarque3sIDSSubroutine)) {
                sw.WriteLine("{0},{1},{2}", setting.Subroutine.ToString(), setting.Description, ((MicroMarque3sIDSSubroutine)setting.Value).SerializedValue);
              } else {
                // Other values use their default string form; a flags enum holding several names
                // becomes text like "A, B", whose commas spread it over several fields that
                // Deserialize ORs back together.
                sw.WriteLine("{0},{1},{2}", setting.Subroutine.ToString(), setting.Description, setting.Value);
              }
            }
          }
        }
      }
    }

    public static List<MicroMarque3sSetting> Deserialize(string path) {
      // Starting from the full list means every known subroutine has an entry even when the file
      // is empty of data or its headers do not match.
      List<MicroMarque3sSetting> settings = MicroMarque3sSetting.BuildSubroutineList();

      // -1 means no version read yet; only an accepted subroutine 2 line with an int value changes
      // it.
      int softwareVersion = -1;

      using (StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open))) {

        string downloadLineFix = sr.ReadLine();
        string headers = sr.ReadLine();

        // A file whose first two lines differ from what Serialize writes is not parsed, and the
        // fresh list is returned.
        if (downloadLineFix.StartsWith("Subroutines downloaded at ")
          && headers == "Subroutine,Description,Value") {
          while (sr.Peek() >= 0) {
            string[] line = sr.ReadLine().Split(new char[] { ',' });

            int subroutine = 0;
            // Lines whose first field is not an integer, such as blank lines, are skipped.
            bool success = int.TryParse(line[0], out subroutine);
            if (success) {
              for (int index = 0; index < settings.Count; index++) {
                MicroMarque3sSetting setting = settings[index];
                // Before the version is known only subroutine 2 passes the test, unless a
                // setting's minimum is -1 or lower. Afterwards a line is kept only when the
                // version lies in the setting's range: version 5 admits a range of 3 to 7 but not
                // 6 to 9. Subroutine 2 itself is then checked against its range too.
                if (setting.Subroutine == subroutine) {
                  //ignore if the software versions don't match.
                  if ((softwareVersion == -1 && subroutine == 2) || (softwareVersion >= setting.MinimumSoftwareVersion && softwareVersion <= setting.MaximumSoftwareVersion)) {
                    //now convert from a string into a real value.
                    if (setting.ExpectedType == typeof(bool)) {
                      bool result = false;
                      if (bool.TryParse(line[2], out result)) {
                        setting.Value = result;
                        setting.Executed = true;
                      }
                    } else if (setting.ExpectedType == typeof(int)) {
                      int result = 0;
                      if (int.TryParse(line[2], out result)) {
                        if (subroutine == 2) { //We need to watch out for decoding the stall version.
                          // Every later line is tested against this version, so lines before
                          // subroutine 2 are dropped.
                          softwareVersion = result;
                        }

                        setting.Value = result;
                        setting.Executed = true;
                      }
                    } else if (setting.ExpectedType == typeof(MicroMarque3sFlagsSetting)) {
                      try {
                        MicroMarque3sFlagsSetting flags = MicroMarque3sFlagsSetting.None;
                        // Each field from index 2 is parsed case-insensitively and ORed in; one
                        // unknown name throws, and the catch drops the whole line, leaving the
                        // setting unchanged.
                        for (int pos = 2; pos < line.Length; pos++) {
                          flags = flags | (MicroMarque3sFlagsSetting)Enum.Parse(typeof(MicroMarque3sFlagsSetting), line[pos], true);
                        }

                        setting.Value = flags;
                        setting.Executed = true;
                      } catch { }
                    } else if (setting.ExpectedType == typeof(MicroMarque3sGateInformationSetting)
                      || setting.ExpectedType == typeof(MicroMarque3sParlourType) || setting.ExpectedType == typeof(MicroMarque3sAnimalType)) {
                      try {
                        // Single-valued enums read only field 2; a name that does not parse leaves
                        // the setting unchanged.
                        setting.Value = Enum.Parse(setting.ExpectedType, line[2], true);
                        setting.Executed = true;
                      } catch { }
                    } else if (setting.ExpectedType == typeof(MicroMarque3sGateFlagsSetting)) {
                      try {
                        MicroMarque3sGateFlagsSetting flags = MicroMarque3sGateFlagsSetting.None;
                        for (int pos = 2; pos < line.Length; pos++) {
                          flags = flags | (MicroMarque3sGateFlagsSetting)Enum.Parse(typeof(MicroMarque3sGateFlagsSetting), line[pos], true);
                        }

                        setting.Value = flags;
                        setting.Executed = true;
                      } catch { }
                    } else if (setting.ExpectedType == typeof(List<MicroMarque3sFeederCalibration>)) {
                      int stall = 0;
                      int value = 0;
                      // The description in field 1 is not read back. Executed is set whenever
                      // stall and value parse, even if the side fails and no entry is added; an
                      // entry equal to one already in the list is not added again.
                      if (int.TryParse(line[2], out stall) && int.TryParse(line[4], out value)) {
                        try {
                          MicroMarque3sSide side = (MicroMarque3sSide)Enum.Parse(typeof(MicroMarque3sSide), line[3], true);
                          MicroMarque3sFeederCalibration calibration = new MicroMarque3sFeederCalibration(stall, side, value);

                          if (setting.Value == null) {
                            setting.Value = new List<MicroMarque3sFeederCalibration>();
                          }

                          List<MicroMarque3sFeederCalibration> calibrations = (List<MicroMarque3sFeederCalibration>)setting.Value;

                          if (!calibrations.Contains(calibration)) {
                            calibrations.Add(calibration);
                          }
                        } catch { }
                        setting.Executed = true;
                      }
                    } else if (setting.ExpectedType == typeof(MicroMarque3sIDSSubroutine) || setting.ExpectedType == typeof(List<MicroMarque3sIDSSubroutine>)) {
                      bool hasAnyChanges = false;
                      bool result0 = false;
                      // Fields 2 and 3 are bools and 4 to 6 ints; a field that fails keeps false
                      // or 0, and the line is used if at least one parses.
                      bool success1 = bool.TryParse(line[2], out result0);
                      bool result1 = false;
                      bool success2 = bool.TryParse(line[3], out result1);
                      int result2 = 0;
                      bool success3 = int.TryParse(line[4], out result2);
                      int result3 = 0;
                      bool success4 = int.TryParse(line[5], out result3);
                      int result4 = 0;
                      bool success5 = int.TryParse(line[6], out result4);

                      hasAnyChanges = success1 | success2 | success3 | success4 | success5;

                      if (hasAnyChanges) {
                        MicroMarque3sIDSSubroutine subroutine1 = new MicroMarque3sIDSSubroutine(result0, result1, result2, result3, result4);

                        // A single IDS setting is replaced by each matching line, so the last
                        // wins; the list form appends every matching line.
                        if (setting.ExpectedType == typeof(MicroMarque3sIDSSubroutine)) {
                          setting.Value = subroutine1;
                        } else if (setting.ExpectedType == typeof(List<MicroMarque3sIDSSubroutine>)) {
                          if (setting.Value == null) {
                            setting.Value = new List<MicroMarque3sIDSSubroutine>();
                          }

                          List<MicroMarque3sIDSSubroutine> subroutines = (List<MicroMarque3sIDSSubroutine>)setting.Value;
                          subroutine1.Description = line[7];
                          subroutines.Add(subroutine1);
                        }

                        setting.Executed = true;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      return settings;
    }

  }
}
