using System;
using System.Diagnostics;

namespace TAUPRO2
{
    /// <summary>
    /// TAUPRO2, the program the herd-management system runs for a Standard Link 2.0 exchange. It
    /// starts TELLETIA Lorbevio for the exchange, with its own arguments (the exchange files) and
    /// the in-parlour and out-of-parlour flags it was installed with, and waits for it. The
    /// installer fills in the application path, the version and the flags.
    /// </summary>
    internal static class Program
    {
        private const string ApplicationPath = @"__LORBEVIO_APPLICATION_PATH__";
        private static readonly bool InParlour = __LORBEVIO_IP_SETTING__;
        private static readonly bool OutOfParlour = __LORBEVIO_OOP_SETTING__;

        private static int Main(string[] args)
        {
            string arguments = "-taurus";
            foreach (string arg in args)
            {
                arguments += " \"" + arg + "\"";
            }
            if (InParlour)
            {
                arguments += " -ip";
            }
            if (OutOfParlour)
            {
                arguments += " -oop";
            }

            using (Process lorbevio = Process.Start(new ProcessStartInfo(ApplicationPath, arguments) { UseShellExecute = false }))
            {
                lorbevio.WaitForExit();
                return lorbevio.ExitCode;
            }
        }
    }
}
