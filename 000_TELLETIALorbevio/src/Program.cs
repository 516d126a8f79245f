using System;
using System.Windows.Forms;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.PremiumServices;
using TELLETIA.Micro.Settings;
using TELLETIA.Micro.Setup;

namespace TELLETIA.Lorbevio
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application: the licence gate, then the herd named on the
        /// command line, or the default herd file, in the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Must run before any form is created, or visual styles and text rendering settings do
            // not take effect.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                Licensing.Initialise();
            }
            catch (CancelLoadingException)
            {
                return;
            }

            AnimalCollection animals = AnimalCollection.Load(args.Length > 0 ? args[0] : Paths.GetFolderPath(Paths.FolderPaths.AnimalCollectionFile));
            MainForm mainForm = new MainForm(animals);
            // The start-up check, which also starts the hourly one, once the window can show its
            // answer.
            mainForm.Load += delegate { ProgramUpdateChecker.BeginBackgroundUpdateCheck(animals); };
            Application.Run(mainForm);

            // An update that the user chose to install ended the message loop.
            if (ProgramUpdateChecker.SoftwareUpdateInProgress)
                ProgramUpdateChecker.RunInstaller();
        }
    }
}
