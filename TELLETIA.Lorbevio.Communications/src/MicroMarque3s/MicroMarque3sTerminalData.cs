/*
 * Holds one decoded state of a MicroMarque3s terminal: a 16-character display buffer plus side,
 * flags, two op codes and mode flags. The window properties cut the buffer into fixed slices: cow
 * number 0–3, ration 4–5, milk yield 6–8, stall 9–10 and cumulative totals 11–15, covering all 16
 * characters.
 */
using System;
using System.Text;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s {

  /// <summary>
  /// Holds the conversions from the terminals data.
  /// </summary>
  public class MicroMarque3sTerminalData {

    public StringBuilder DisplayDigits { get; set; }

    public string CowNumberWindow {
      get {
        return DisplayDigits.ToString().Substring(0, 4);
      }
    }

    public string RationWindow {
      get {
        return DisplayDigits.ToString().Substring(4, 2);
      }
    }

    public string MilkYieldWindow {
      get {
        return DisplayDigits.ToString().Substring(6, 3);
      }
    }

    public string StallNumberWindow {
      get {
        return DisplayDigits.ToString().Substring(9, 2);
      }
    }

    public string CulmativeTotalsWindow {
      get {
        return DisplayDigits.ToString().Substring(11, 5);
      }
    }

    public MicroMarque3sSide Side { get; set; }

    public MicroMarque3sFlagsSetting Flags { get; set; }

    public byte OpCode1 { get; set; }

    public byte OpCode2 { get; set; }

    public bool ProgramMode { get; set; }

    public bool RequestValue { get; set; }

    public MicroMarque3sTerminalData() {
      ProgramMode = false;
      RequestValue = false;
      Side = MicroMarque3sSide.Left;
      // Sixteen spaces let every window take its substring before any digits arrive; a shorter
      // buffer would make the later windows throw.
      DisplayDigits = new StringBuilder(new string(' ', 16));
      OpCode1 = 0xFF;
      OpCode2 = 0xFF;
    }

  }
}
