using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using TELLETIA.Localization;
using TELLETIA.Lorbevio.Communications;
using TELLETIA.Lorbevio.Communications.MicroMarque3s;
using Xunit;

namespace TELLETIA.Tests
{
    /// <summary>
    /// The Micro Marque 3s settings as the main window runs them: MicroMarque3sSettingsConnectionForm
    /// walks the keypad terminal of stubs/micro-marque-3s.py through the control's subroutines,
    /// reading them into Mk3sSettings.txt (Get) or setting them from a list (Send).
    /// </summary>
    public class MicroMarque3sSettingsTests
    {
        private static SerialBus StandIn(JObject state)
        {
            return new SerialBus("micro-marque-3s.py", "LastGoodMicroMarque3sCommPort", state);
        }

        private static string Run(List<MicroMarque3sSetting> settings, CommunicationDirections direction)
        {
            // The returned string is compared with localized completion messages, and the out
            // value is discarded.
            return SerialBus.RunDialog(new MicroMarque3sSettingsConnectionForm(settings, direction, false, false), out _);
        }

        private static MicroMarque3sSetting Setting(List<MicroMarque3sSetting> settings, int subroutine)
        {
            // Last picks the final entry when a subroutine appears more than once, and it throws
            // if none matches.
            return settings.Last(s => s.Subroutine == subroutine);
        }

        [Fact]
        public void DownloadTheSettingsToTheFileAndUploadThemBack()
        {
            // Deleting the file first means the later Deserialize reads what this Get wrote, not a
            // file left by an earlier run.
            File.Delete(MicroMarque3sSettingsDownloader.DefaultLogFilePath);
            JObject state = new JObject
            {
                ["settings"] = new JObject { ["975"] = "NO ", ["7"] = 5, ["995"] = 3, ["701"] = "ABR" },
                ["calibration"] = new JObject { ["2R"] = 180 },
            };
            using (SerialBus bus = StandIn(state))
            {
                Assert.Equal(LocaleManager.GetUIString("ConnectionControl_Messages_DownloadComplete"), Run(new List<MicroMarque3sSetting>(), CommunicationDirections.Get));

                List<MicroMarque3sSetting> settings = MicroMarque3sSettingsSerializer.Deserialize(MicroMarque3sSettingsDownloader.DefaultLogFilePath);
                Assert.Equal(464, Setting(settings, 2).Value);
                Assert.Equal(false, Setting(settings, 975).Value);
                Assert.Equal(5, Setting(settings, 7).Value);
                Assert.Equal(MicroMarque3sFlagsSetting.AI | MicroMarque3sFlagsSetting.VET, Setting(settings, 995).Value);
                Assert.Equal(MicroMarque3sParlourType.Abreast, Setting(settings, 701).Value);
                var cups = (List<MicroMarque3sFeederCalibration>)Setting(settings, 987).Value;
                Assert.Equal(4, cups.Count);
                // Stall 2's right side is the one seeded as "2R".
                Assert.Equal(180, cups.Single(c => c.Stall == 2 && c.Side == MicroMarque3sSide.Right).Value);
                Assert.Equal("Device Present: True, Firmware Version: 4.12", Setting(settings, 600).Value.ToString());
                Assert.Equal(4, ((List<MicroMarque3sIDSSubroutine>)Setting(settings, 605).Value).Count);

                Setting(settings, 975).Value = true;
                Setting(settings, 7).Value = 6;
                Setting(settings, 995).Value = MicroMarque3sFlagsSetting.AI | MicroMarque3sFlagsSetting.MAS;
                Setting(settings, 701).Value = MicroMarque3sParlourType.Rotary;
                Setting(settings, 327).Value = MicroMarque3sGateInformationSetting.ShowTagCode;
                Setting(settings, 996).Value = MicroMarque3sGateFlagsSetting.DRY | MicroMarque3sGateFlagsSetting.ClearAfterSorting;
                // cups is the list held by setting 987, so this edit reaches the Send.
                cups.Single(c => c.Stall == 1 && c.Side == MicroMarque3sSide.Left).Value = 190;
                Assert.Equal(LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), Run(settings, CommunicationDirections.Send));

                JObject kept = bus.State;
                Assert.Equal("YES", (string)kept["settings"]["975"]);
                Assert.Equal(6, (int)kept["settings"]["7"]);
                Assert.Equal(5, (int)kept["settings"]["995"]);
                Assert.Equal("ROT", (string)kept["settings"]["701"]);
                Assert.Equal("TAG", (string)kept["settings"]["327"]);
                Assert.Equal(0x208, (int)kept["settings"]["996"]);
                Assert.Equal(190, (int)kept["calibration"]["1L"]);
                // The unedited 2R entry keeps its value, so the upload did not clear calibrations
                // it did not change.
                Assert.Equal(180, (int)kept["calibration"]["2R"]);
            }
        }

        /// <summary>
        /// Firmware before 463 has no parlour-type subroutine (701); the feeder calibration then
        /// walks a herringbone's two sides.
        /// </summary>
        [Fact]
        public void DownloadWithoutTheParlourTypeOfOldFirmware()
        {
            using (StandIn(new JObject { ["version"] = 462 }))
            {
                var settings = new List<MicroMarque3sSetting>();
                Assert.Equal(LocaleManager.GetUIString("ConnectionControl_Messages_DownloadComplete"), Run(settings, CommunicationDirections.Get));
                // The setting list still has an entry for 701, but its value stays null.
                Assert.Null(Setting(settings, 701).Value);
                Assert.Equal(4, ((List<MicroMarque3sFeederCalibration>)Setting(settings, 987).Value).Count);
            }
        }
    }
}
