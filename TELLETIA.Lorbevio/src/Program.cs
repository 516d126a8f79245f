using System;
using System.Windows.Forms;
using TELLETIA.Localization;
using TELLETIA.Lorbevio.DataImporters.Taurus;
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

            // TAUPRO2 starts the program with -taurus and the herd-management PC's exchange files
            // (input, output, errors), then its parlour flags, which the Taurus settings also hold.
            bool taurusExchange = args.Length >= 4 && args[0] == "-taurus";
            AnimalCollection animals;
            try
            {
                animals = AnimalCollection.Load(args.Length > 0 && !taurusExchange ? args[0] : Paths.GetFolderPath(Paths.FolderPaths.AnimalCollectionFile));
            }
            catch (Exception ex)
            {
                MessageBox.Show(LocaleManager.GetUIString("Program_Error_FileLoadError") + "\r\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (taurusExchange)
            {
                new TaurusDataExchange(animals).Exchange(args[1], args[2], args[3]);
                return;
            }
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
