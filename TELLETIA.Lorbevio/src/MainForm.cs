/*
 * Keeps one herd in iAnimals and redraws it into the list view through ShowAnimals after every
 * action that can change it: opening, archiving, restoring, imports, controller dialogs and live
 * messages. OpenHerd swaps in a herd and creates a cloud service for it. When that service is
 * enabled, one login task is started, and each animal's upload request waits on that task before
 * sending. Import and export menus are built from factory tables, so each click creates a fresh
 * importer on the herd open at that moment. Update checker and live link events are queued onto
 * the form with BeginInvoke, the stick reader gets the form as its SynchronizingObject, and
 * FormClosed releases the reader, the live link and the static update subscriptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELLETIA.Localization;
using TELLETIA.Lorbevio.Communications;
using TELLETIA.Lorbevio.Communications.MicroM5;
using TELLETIA.Lorbevio.Communications.MicroM5.UDP;
using TELLETIA.Lorbevio.Communications.MicroMarque3s;
using TELLETIA.Lorbevio.Communications.Mk3OutOfParlour;
using TELLETIA.Lorbevio.DataImporters;
using TELLETIA.Lorbevio.DataImporters.Danish;
using TELLETIA.Lorbevio.DataImporters.Spainish;
using TELLETIA.Lorbevio.DataImporters.Taurus;
using TELLETIA.Lorbevio.StickReaders;
using TELLETIA.Lorbevio.StickReaders.Allflex;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.Synchronisation;
using TELLETIA.Micro.PremiumServices;

namespace TELLETIA.Lorbevio
{
    /// <summary>
    /// The main window: the herd as a list, its file, the stick reader, the update check and the
    /// upload of changed animals to the herd cloud.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// The open herd. OpenHerd replaces it, and every menu handler and each import or export
        /// lambda reads it at click time rather than keeping its own copy.
        /// </summary>
        private AnimalCollection iAnimals;
        /// <summary>
        /// The connected stick reader, or null. There is at most one, because ConnectStickReader
        /// disconnects the previous reader before storing a new one.
        /// </summary>
        private IStickReader iStickReader;
        /// <summary>
        /// The cloud service for the open herd, recreated by each OpenHerd. Animal_UploadRequested
        /// copies it into a local before its first await.
        /// </summary>
        private TELLETIACloudDataService iCloudService;
        /// <summary>
        /// The login started by OpenHerd when the cloud is enabled. Every upload awaits this one
        /// task: the first uploads wait for it, and once it has completed, later awaits continue at
        /// once.
        /// </summary>
        private Task<TELLETIACloudDataServiceResult> iCloudLogIn;
        /// <summary>
        /// The provider kept from the last settings download that returned control settings. It
        /// stays null until such a download, and the settings Send item is enabled only while it is
        /// set.
        /// </summary>
        private MicroM5Provider iMicroM5Settings;
        /// <summary>
        /// The live message listener while its menu item is checked, otherwise null. The menu click
        /// toggles it, and MainForm_FormClosed closes it.
        /// </summary>
        private MicroM5UDPHelper iMicroM5LiveLink;

        /// <summary>
        /// Localizes the menu and column texts, subscribes to the static update checker, fills the
        /// import and export menus, and opens the given herd last.
        /// </summary>
        public MainForm(AnimalCollection animals)
        {
            InitializeComponent();
            exitToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_MainMenu_FileMenu_Exit");
            checkForUpdatesToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_Updates_CheckForUpdates");
            restoreAnimalToolStripMenuItem.Text = LocaleManager.GetUIString("ArchivedAnimalsForm_Animal_Restore");
            columnHeader_Brand.Text = LocaleManager.GetUIString("CowData_CowNumber");
            columnHeader_Tag.Text = LocaleManager.GetUIString("CowData_TagCode");
            columnHeader_Group.Text = LocaleManager.GetUIString("CowData_Group");
            columnHeader_Status.Text = LocaleManager.GetUIString("CowData_CowStatus");
            columnHeader_DaysInMilk.Text = LocaleManager.GetUIString("CowData_DaysInMilk");
            columnHeader_LactationTotal.Text = LocaleManager.GetUIString("CowData_LactationTotal");
            getFromMicroM5ToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_DownloadButton_GetFromMicroM5");
            sendToMicroM5ToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_UploadButton_SendToMicroM5");
            // The attention-list items of both controller types take their text from the same
            // locale key.
            getMicroM5AttentionsToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_NavigationMenu_Feeding_OutOfParlourAttentions");
            getFromMicroMarque3sToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_DownloadButton_GetFromMicroMarque3s");
            sendToMicroMarque3sToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_UploadButton_SendToMicroMarque3s");
            getFromOutOfParlourToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_DownloadButton_GetFromOutOfParlour");
            sendToOutOfParlourToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_UploadButton_SendToOutOfParlour");
            getOutOfParlourAttentionsToolStripMenuItem.Text = LocaleManager.GetUIString("MainForm_NavigationMenu_Feeding_OutOfParlourAttentions");
            // The reader label starts as not connected. Only the reader's connected and
            // disconnected events change it afterwards.
            toolStripStatusLabel_StickReader.Text = LocaleManager.GetUIString("StickReaderMessage_NotConnected");

            // The update checker's events come on its web client's threads and are shown here.
            ProgramUpdateChecker.SoftwareUpdateAvailable += ProgramUpdateChecker_SoftwareUpdateAvailable;
            ProgramUpdateChecker.NoSoftwareUpdateAvailable += ProgramUpdateChecker_NoSoftwareUpdateAvailable;
            ProgramUpdateChecker.DownloadProgressChanged += ProgramUpdateChecker_DownloadProgressChanged;
            // These are static events, so the checker keeps a reference to this form until
            // MainForm_FormClosed removes each of the five handlers.
            ProgramUpdateChecker.SoftwareUpdateReadyToInstall += ProgramUpdateChecker_SoftwareUpdateReadyToInstall;
            ProgramUpdateChecker.SoftwareUpdateDownloadFailed += ProgramUpdateChecker_SoftwareUpdateDownloadFailed;

            // The constructor's herd is used only to build an importer for its menu name. The
            // click lambda calls the factory again with iAnimals, so after another file is opened,
            // an import runs on that file's herd with a new importer.
            foreach (Func<AnimalCollection, DataImporter> create in iImports)
                importToolStripMenuItem.DropDownItems.Add(DataImporterName(create(animals)), null, (s, e) => ImportFile(create(iAnimals)));
            // Exports follow the same rule: the menu name comes from the first herd, and the
            // export itself runs on the herd open when clicked.
            foreach (Func<AnimalCollection, DataImporter> create in iExports)
                exportToolStripMenuItem.DropDownItems.Add(DataImporterName(create(animals)), null, (s, e) => ExportFile(create(iAnimals)));

            // Runs after the menus are built, so the list, the restore menu and the cloud setup
            // belong to the herd passed in.
            OpenHerd(animals);
        }

        /// <summary>
        /// Shows the herd and, when the stored cloud settings are enabled, logs in with the stored
        /// account and uploads each animal whose upload is requested.
        /// </summary>
        private void OpenHerd(AnimalCollection animals)
        {
            // Stored before ShowAnimals, which reads the field rather than the parameter.
            iAnimals = animals;
            ShowAnimals();

            // A new service on every open, so the stored cloud settings and account used are those
            // of the herd just opened.
            iCloudService = new TELLETIACloudDataService(animals);
            if (iCloudService.Settings.Enabled)
            {
                // The login is not awaited here, so the window shows without waiting; uploads
                // await the kept task instead.
                iCloudLogIn = iCloudService.TryAuthenticate(iCloudService.Settings.Name, iCloudService.Settings.Password);
                foreach (Animal animal in animals)
                {
                    // Runs only when the cloud is enabled: each animal's BuildGraph is called
                    // before its UploadRequested is subscribed.
                    animal.BuildGraph();
                    animal.UploadRequested += Animal_UploadRequested;
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from iAnimals in collection order, so row i always shows animal i,
        /// which StickReader_TagRecieved relies on. Each row's Tag holds its Animal for the archive
        /// and refresh handlers. The restore menu is rebuilt afterwards.
        /// </summary>
        private void ShowAnimals()
        {
            // BeginUpdate and EndUpdate hold off repainting while every row is cleared and added
            // again.
            listView_Animals.BeginUpdate();
            listView_Animals.Items.Clear();
            foreach (Animal animal in iAnimals)
            {
                // A FemaleAnimal gets its status name from CalendarStatusHelper and the milk
                // columns. Any other animal is cast to MaleAnimal for its status and shows empty
                // milk columns. The yields use "0.0", so 23.46 shows as 23.5.
                FemaleAnimal female = animal as FemaleAnimal;
                listView_Animals.Items.Add(new ListViewItem(new string[] {
                    animal.BrandNumber,
                    animal.TagCode,
                    animal.Group.Name,
                    female != null ? CalendarStatusHelper.GetName(female.Status) : MaleAnimalStatusHelper.GetName(((MaleAnimal)animal).Status),
                    female != null ? female.DaysInMilk.ToString() : string.Empty,
                    female != null ? female.MilkRecordings.TodaysDailyYield.ToString("0.0") : string.Empty,
                    female != null ? female.MilkRecordings.LactationTotal.ToString("0.0") : string.Empty }) { Tag = animal });
            }
            listView_Animals.EndUpdate();

            // Restore offers the herd's archived animals by brand.
            restoreAnimalToolStripMenuItem.DropDownItems.Clear();
            // Each entry's lambda captures its own info, because a foreach variable is new on each
            // pass. It restores that animal and calls ShowAnimals, which rebuilds this menu from
            // the archive again.
            foreach (ArchivedAnimalInfo info in iAnimals.ArchivedAnimals)
                restoreAnimalToolStripMenuItem.DropDownItems.Add(info.BrandNumber, null, (s, e) => { iAnimals.Restore(info); ShowAnimals(); });
            // Enabled only when at least one archived animal was added.
            restoreAnimalToolStripMenuItem.Enabled = restoreAnimalToolStripMenuItem.DropDownItems.Count > 0;
        }

        /// <summary>
        /// Handles one animal's upload request. Both iCloudService and iCloudLogIn are read before
        /// the first await, so a herd reopened while this waits does not change the service or
        /// login this upload uses.
        /// </summary>
        private async void Animal_UploadRequested(object sender, SynchronisationEventArgs e)
        {
            TELLETIACloudDataService service = iCloudService;
            Animal animal = (Animal)sender;
            // An upload requested before the login finishes waits here, so no animal update goes
            // out ahead of authentication.
            await iCloudLogIn;
            await service.TryUpdateAnimal(animal);
            // The cloud animal names its group by number, so a move to another group sends that
            // group too.
            if (e.MemberName == "Group")
                await service.TryUpdateGroup(animal.Group);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the open herd as it is.
            if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                // Load runs before OpenHerd, so a file that throws while loading replaces no
                // field.
                OpenHerd(AnimalCollection.Load(openFileDialog1.FileName));
            }
            catch (Exception ex)
            {
                // The open herd stays.
                MessageBox.Show(this, LocaleManager.GetUIString("Program_Error_FileLoadError") + "\r\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The label is set and the strip refreshed before Save. Save runs on the form's
            // thread, so without Refresh the text would not paint until saving had ended.
            toolStripStatusLabel_Status.Text = LocaleManager.GetUIString("Mainform_Messages_SavingData");
            statusStrip1.Refresh();
            iAnimals.Save();
            toolStripStatusLabel_Status.Text = string.Empty;
        }

        private void archiveAnimalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only when exactly one row is selected. The row's Tag is the Animal that
            // ShowAnimals stored, and the redraw also rebuilds the restore menu.
            if (listView_Animals.SelectedItems.Count == 1)
            {
                iAnimals.Archive((Animal)listView_Animals.SelectedItems[0].Tag);
                ShowAnimals();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosed, where the reader, the live link and the update
            // subscriptions are released.
            Close();
        }

        #region Imports and exports
        /// <summary>
        /// The herd file imports, each made on the open herd when it is chosen.
        /// </summary>
        private static readonly Func<AnimalCollection, DataImporter>[] iImports =
        {
            a => new DosCowDataImporter(a),
            a => new DosCowDataImporter(a) { UseCSVFormat = true },
            a => new WarningFlagDataImporter(a),
            a => new TagDataDiskImporter(a),
            a => new NMRDataImporter(a),
            a => new CISLabResultsImporter(a),
            a => new MilkYieldDataExporter(a),
            a => new CCFCowDataImporter(a),
            a => new LactationsBinDataMerger(a),
            a => new TaurusDataExchange(a),
            a => new SpanishTagDataDiskImporter(a),
            a => new SpanishXLSXIdentificationFileImporter(a),
            a => new DanishXLSXIdentificationFileImporter(a),
            a => new FelixcanIdentificationFileImporter(a),
            a => new FelixcanBirthFileImporter(a),
            a => new SpanishOvinetFileImporter(a),
            a => new MaleAnimalImporter(a),
            a => new ParentDataImporter(a),
            a => new SixMonthOldAnimalsImporter(a),
            a => new GeneticValueImporter(a),
        };

        /// <summary>
        /// The herd file exports.
        /// </summary>
        private static readonly Func<AnimalCollection, DataImporter>[] iExports =
        {
            a => new DosCowDataImporter(a),
            a => new DosCowDataImporter(a) { UseCSVFormat = true },
            a => new WarningFlagDataImporter(a),
            a => new TagDataDiskImporter(a),
            a => new MilkYieldDataExporter(a),
            a => new CattleEyeExporter(a),
            a => new CCFCowDataImporter(a),
            a => new TaurusDataExchange(a),
        };

        /// <summary>
        /// Menu text is the importer's ToString. The CSV variant of DosCowDataImporter gets "
        /// (CSV)" added, so if both variants give "X", the second entry reads "X (CSV)".
        /// </summary>
        private static string DataImporterName(DataImporter importer)
        {
            DosCowDataImporter dosCow = importer as DosCowDataImporter;
            return dosCow != null && dosCow.UseCSVFormat ? importer + " (CSV)" : importer.ToString();
        }

        /// <summary>
        /// The importer supplies its own open dialog and filter. Cancelling it imports nothing and
        /// does not redraw the list.
        /// </summary>
        private void ImportFile(DataImporter importer)
        {
            OpenFileDialog dialog = importer.FileDialog;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                ImportFile(importer, dialog.FileName);
        }

        /// <summary>
        /// Imports the file into the herd and shows the herd again; a file the importer cannot
        /// read is reported by the importer's name.
        /// </summary>
        private void ImportFile(DataImporter importer, string path)
        {
            // Subscribed on a new importer each time, because every click creates one, so handlers
            // do not pile up on a shared object.
            importer.ProgressChanged += DataImporter_ProgressChanged;
            try
            {
                // An exception here is shown with the importer's name as the caption. The herd is
                // redrawn either way, so changes made before a failure still show.
                importer.Import(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, LocaleManager.GetUIString("DataImporterForm_Messages_FileError") + "\r\n" + ex.Message, importer.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Clears the last percentage that DataImporter_ProgressChanged wrote.
            toolStripStatusLabel_Status.Text = string.Empty;
            ShowAnimals();
        }

        private void ExportFile(DataImporter importer)
        {
            // The importer's open dialog is used only for its filter and title, which are copied
            // to the shared save dialog.
            OpenFileDialog dialog = importer.FileDialog;
            // The filter and title are set each time because taurusTemplateToolStripMenuItem_Click
            // sets its own on the same dialog.
            saveFileDialog1.Filter = dialog.Filter;
            saveFileDialog1.Title = dialog.Title;
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                importer.ProgressChanged += DataImporter_ProgressChanged;
                // The export writes to the chosen file. The list is not redrawn, and the status is
                // cleared once the export returns.
                importer.Export(saveFileDialog1.FileName);
                toolStripStatusLabel_Status.Text = string.Empty;
            }
        }

        /// <summary>
        /// Writes a template of the Standard Link 2.0 blocks that the Taurus settings send.
        /// </summary>
        private void taurusTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Set on every click, since saveFileDialog1 also serves the exports with their own
            // filter.
            saveFileDialog1.Filter = "Standard Link 2.0 (*.2)|*.2|All files (*.*)|*.*";
            saveFileDialog1.Title = taurusTemplateToolStripMenuItem.Text;
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                new TaurusDataExchange(iAnimals).Dump(saveFileDialog1.FileName);
        }

        /// <summary>
        /// Builds TAUPRO2, the program the herd-management PC runs for an exchange, in the Taurus
        /// installation folder, with the parlour flags of the Taurus settings.
        /// </summary>
        private void installTaupro2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The settings are read from a new exchange object built on the open herd.
            TaurusSettings settings = new TaurusDataExchange(iAnimals).Settings;
            // The second argument is true when either in-parlour option is on; for example, feed
            // off and milk on gives true. The third argument follows the out-of-parlour feed
            // setting alone.
            bool installed = TaurusDataExchangeInstaller.Install(settings.InstallationPath, settings.InParlourFeedEnabled || settings.InParlourMilkEnabled, settings.OutOfParlourFeedEnabled);
            // On success the status bar shows the installation path; otherwise it shows the
            // write-error text.
            toolStripStatusLabel_Status.Text = installTaupro2ToolStripMenuItem.Text + ": " + (installed ? settings.InstallationPath : LocaleManager.GetUIString("DataImporterForm_Messages_FileOpenWriteError"));
        }

        private void uninstallTaupro2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same installation path from the settings as the install handler.
            TaurusDataExchangeInstaller.Uninstall(new TaurusDataExchange(iAnimals).Settings.InstallationPath);
        }

        private void DataImporter_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The sender's ToString and the percentage, so an importer named X at 40 shows "X
            // 40%". Refresh repaints because the import runs on the form's thread.
            toolStripStatusLabel_Status.Text = sender + " " + e.ProgressPercentage + "%";
            statusStrip1.Refresh();
        }
        #endregion

        #region Controllers
        /// <summary>
        /// Shows a controller's dialog, where Start runs its job, then the herd as the job left it.
        /// </summary>
        private void RunController(Form dialog)
        {
            // The using disposes the dialog once it closes. ShowAnimals then runs however the
            // dialog was closed, since the job may have changed the herd.
            using (dialog)
            {
                dialog.ShowDialog(this);
            }
            ShowAnimals();
        }

        private void RunMicroM5(MicroM5ConnectionForm dialog)
        {
            // Subscribed before the dialog shows, so a search that finds several controls can ask
            // the user.
            dialog.OnMultipleMicrosFound += MicroM5_OnMultipleMicrosFound;
            RunController(dialog);
        }

        /// <summary>
        /// Several Micro M5 controls answered: the user chooses the one to use, or cancels.
        /// </summary>
        private void MicroM5_OnMultipleMicrosFound(object sender, MultipleMicroControlsFoundEventArgs e)
        {
            // Shown modally with the event args, so the raising provider does not continue until
            // this form has closed.
            using (MultipleMicroChoiceForm choice = new MultipleMicroChoiceForm(e))
            {
                choice.ShowDialog(this);
            }
        }

        private void getFromMicroM5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunMicroM5(new MicroM5ConnectionForm(CommunicationDirections.Get, MicroM5ProviderControls.AllControls, iAnimals, false, false));
        }

        private void sendToMicroM5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the Send variants pass true as the last constructor argument; the Get,
            // warning-flag and attention forms pass false.
            RunMicroM5(new MicroM5ConnectionForm(CommunicationDirections.Send, MicroM5ProviderControls.AllControls, iAnimals, false, true));
        }

        private void sendWarningFlagsToMicroM5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunMicroM5(new MicroM5ConnectionForm(CommunicationDirections.SendWarningFlags, MicroM5ProviderControls.AllControls, iAnimals, false, false));
        }

        private void getMicroM5AttentionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The attention list asks only the out-of-parlour controls.
            RunMicroM5(new MicroM5ConnectionForm(CommunicationDirections.GetOutOfParlourAttentionList, MicroM5ProviderControls.OutOfParlour, iAnimals, false, false));
        }

        private void refreshFromMicroM5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only on exactly one selected row. A null host makes DownloadFromMicroM5 search
            // the network for the control.
            if (listView_Animals.SelectedItems.Count == 1)
                DownloadFromMicroM5(((Animal)listView_Animals.SelectedItems[0].Tag).BrandNumber, null);
        }

        /// <summary>
        /// Downloads one animal from the Micro M5 at host, or from the one found on the network;
        /// the provider's progress shows in the status bar, and a control it cannot find, or a
        /// choice that was cancelled, is told only there.
        /// </summary>
        private void DownloadFromMicroM5(string brand, MicroHostInformation host)
        {
            // The provider is used without a dialog, so its progress can only be shown in the
            // status bar.
            MicroM5Provider provider = new MicroM5Provider(iAnimals, MicroM5ProviderControls.AllControls, false, false, true);
            provider.OnMultipleMicrosFound += MicroM5_OnMultipleMicrosFound;
            // Each progress description overwrites the label, leaving the latest one showing.
            provider.ProgressChanged += (s, e) => toolStripStatusLabel_Status.Text = e.Description;
            // With a host, the provider connects to that host directly. Without one, Connect
            // searches and may raise OnMultipleMicrosFound.
            bool connected = host != null ? provider.Connect(host) : provider.Connect();
            if (connected)
            {
                // The download and disconnect run only after a successful connection.
                provider.DownloadAnimal(brand);
                provider.Disconnect();
            }
            // After a connection, ErrorInformation always replaces the label, so an empty value
            // clears the last progress text. After a failed connection, it is written only when it
            // has text, so the last progress description otherwise stays.
            if (connected || !string.IsNullOrEmpty(provider.ErrorInformation))
                toolStripStatusLabel_Status.Text = provider.ErrorInformation;
            // Redraws whether or not anything was downloaded.
            ShowAnimals();
        }

        private void getMicroM5EventLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (MicroM5SettingsConnectionForm dialog = new MicroM5SettingsConnectionForm(MicroM5SettingsConnectionFormFunctions.GetEventLog, false))
            {
                dialog.OnMultipleMicrosFound += MicroM5_OnMultipleMicrosFound;
                dialog.ShowDialog(this);
                // A null list leaves the status bar unchanged. Otherwise the entry count is shown,
                // for example "text: 12" for twelve entries.
                if (dialog.EventLogEntries != null)
                    toolStripStatusLabel_Status.Text = getMicroM5EventLogToolStripMenuItem.Text + ": " + dialog.EventLogEntries.Count;
            }
        }

        /// <summary>
        /// The settings downloaded from the Micro M5 are kept until they are sent back.
        /// </summary>
        private void getMicroM5SettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (MicroM5SettingsConnectionForm dialog = new MicroM5SettingsConnectionForm(MicroM5SettingsConnectionFormFunctions.GetSettings, false))
            {
                dialog.OnMultipleMicrosFound += MicroM5_OnMultipleMicrosFound;
                dialog.ShowDialog(this);
                // Only a download that filled the control settings replaces the kept provider, so
                // a failed or cancelled one keeps the earlier settings. The reference is kept
                // after the dialog is disposed.
                if (dialog.Provider.MicroM5ControlSettings != null)
                    iMicroM5Settings = dialog.Provider;
            }
            // Enabled as soon as any download has been kept, and it stays enabled afterwards.
            sendMicroM5SettingsToolStripMenuItem.Enabled = iMicroM5Settings != null;
        }

        private void sendMicroM5SettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (MicroM5SettingsConnectionForm dialog = new MicroM5SettingsConnectionForm(MicroM5SettingsConnectionFormFunctions.SetSettings, false))
            {
                dialog.OnMultipleMicrosFound += MicroM5_OnMultipleMicrosFound;
                // All seven settings groups are copied from the kept provider into the new
                // dialog's provider before it shows, so the dialog starts with the downloaded
                // values.
                MicroM5Provider provider = dialog.Provider;
                provider.MicroM5ControlSettings = iMicroM5Settings.MicroM5ControlSettings;
                provider.MicroM5ControlParlourSettings = iMicroM5Settings.MicroM5ControlParlourSettings;
                provider.MicroM5ControlFeedingSettings = iMicroM5Settings.MicroM5ControlFeedingSettings;
                provider.MicroM5ControlSortingSettings = iMicroM5Settings.MicroM5ControlSortingSettings;
                provider.MicroM5ControlOutOfParlourSettings = iMicroM5Settings.MicroM5ControlOutOfParlourSettings;
                provider.MicroM5ControlRotaryStallInfo = iMicroM5Settings.MicroM5ControlRotaryStallInfo;
                provider.MicroM5ControlParlourFeedingCalibration = iMicroM5Settings.MicroM5ControlParlourFeedingCalibration;
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Listens for the Micro M5's live messages.
        /// </summary>
        private void microM5LiveLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The first click creates and subscribes a listener; the next click closes it and
            // clears the field.
            if (iMicroM5LiveLink == null)
            {
                iMicroM5LiveLink = new MicroM5UDPHelper(iAnimals);
                iMicroM5LiveLink.MessageRecieved += MicroM5LiveLink_MessageRecieved;
            }
            else
            {
                iMicroM5LiveLink.Close();
                iMicroM5LiveLink = null;
            }
            // The check mark follows whether a listener exists.
            microM5LiveLinkToolStripMenuItem.Checked = iMicroM5LiveLink != null;
        }

        /// <summary>
        /// A flags message is applied to its cow, and an animal the control changed, or one the
        /// herd lacks, is downloaded from that control.
        /// </summary>
        private void MicroM5LiveLink_MessageRecieved(object sender, MicroM5MessageBase e)
        {
            // Queued onto the form with BeginInvoke, so the herd list and the status bar are
            // changed only on the form's thread.
            BeginInvoke(new MethodInvoker(() =>
            {
                MicroM5AnimalFlagUpdateMessage flags = e as MicroM5AnimalFlagUpdateMessage;
                // A flag update is applied only when its animal is a FemaleAnimal, and then the
                // list is redrawn.
                if (flags != null && flags.Animal is FemaleAnimal)
                {
                    MicroM5Provider.UpdateAnimalFlags(flags.Flags, (FemaleAnimal)flags.Animal);
                    ShowAnimals();
                }
                else if (e.GetType() == typeof(MicroM5AnimalMessage) || e is MicroM5NewAnimalMessage)
                {
                    // A new-animal message carries the brand itself. A changed-animal message
                    // gives it through its animal.
                    string brand = e is MicroM5NewAnimalMessage ? ((MicroM5NewAnimalMessage)e).Brand : ((MicroM5AnimalMessage)e).Animal.BrandNumber;
                    // The host is built from the sender's address, so the download goes to the
                    // control that sent the message rather than to a network search.
                    DownloadFromMicroM5(brand, new MicroHostInformation(e.IPAddress, e.IPAddress.ToString()));
                }
            }));
        }

        private void getFromMicroMarque3sToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunController(new MicroMarque3sConnectionForm(CommunicationDirections.Get, iAnimals, false, false));
        }

        private void sendToMicroMarque3sToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // As with the other controllers, only Send passes true as the last argument.
            RunController(new MicroMarque3sConnectionForm(CommunicationDirections.Send, iAnimals, false, true));
        }

        private void sendWarningFlagsToMicroMarque3sToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunController(new MicroMarque3sConnectionForm(CommunicationDirections.SendWarningFlags, iAnimals, false, false));
        }

        /// <summary>
        /// The settings are downloaded to the settings file, and sent back from it: Send is
        /// offered only while the file is there.
        /// </summary>
        private void microMarque3sToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Checked each time the menu opens, so a settings file removed meanwhile disables
            // Send.
            sendMicroMarque3sSettingsToolStripMenuItem.Enabled = File.Exists(MicroMarque3sSettingsDownloader.DefaultLogFilePath);
        }

        private void getMicroMarque3sSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Get starts from an empty list for the dialog to fill.
            RunController(new MicroMarque3sSettingsConnectionForm(new List<MicroMarque3sSetting>(), CommunicationDirections.Get, false, false));
        }

        private void sendMicroMarque3sSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The file is read at click time; its existence was checked when the menu opened.
            RunController(new MicroMarque3sSettingsConnectionForm(MicroMarque3sSettingsSerializer.Deserialize(MicroMarque3sSettingsDownloader.DefaultLogFilePath), CommunicationDirections.Send, false, false));
        }

        private void getFromOutOfParlourToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunController(new Mk3OutOfParlourConnectionForm(CommunicationDirections.Get, iAnimals, false, false));
        }

        private void sendToOutOfParlourToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunController(new Mk3OutOfParlourConnectionForm(CommunicationDirections.Send, iAnimals, false, true));
        }

        private void getOutOfParlourAttentionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The attention list for this controller type uses the same dialog with its own
            // direction value.
            RunController(new Mk3OutOfParlourConnectionForm(CommunicationDirections.GetOutOfParlourAttentionList, iAnimals, false, false));
        }
        #endregion

        #region Stick reader
        private void connectAllflexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each menu item only picks the reader type. ConnectStickReader replaces any reader
            // already connected.
            ConnectStickReader(new AllflexISOStickReader());
        }

        private void connectDatamarsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConnectStickReader(new DatamarsGES3SStickReader());
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisconnectStickReader();
        }

        private void ConnectStickReader(IStickReader reader)
        {
            // The old reader is released first, so at most one reader holds the form's handlers.
            DisconnectStickReader();
            iStickReader = reader;
            // The form becomes the reader's SynchronizingObject before the events are subscribed,
            // because the handlers change form controls.
            reader.SynchronizingObject = this;
            reader.TagRecieved += StickReader_TagRecieved;
            reader.StickReaderConnected += StickReader_StickReaderConnected;
            reader.StickReaderDisconnected += StickReader_StickReaderDisconnected;
            // Connect comes last, so a connection event raised at once already finds its handler.
            reader.Connect();
        }

        /// <summary>
        /// Disonnect gives up while a probe holds the reader's lock, so it is asked again until it
        /// takes the request.
        /// </summary>
        private void DisconnectStickReader()
        {
            if (iStickReader != null)
            {
                // The empty body calls Disonnect again straight away. The form's thread is held
                // until it returns true.
                while (!iStickReader.Disonnect())
                {
                }
                // Cleared only after the reader has accepted the disconnect.
                iStickReader = null;
            }
        }

        /// <summary>
        /// Selects the animal with the tag that was read.
        /// </summary>
        private void StickReader_TagRecieved(object sender, StickReaderTagRecievedEventArgs e)
        {
            // The herd index equals the list row because ShowAnimals adds rows in collection
            // order. A negative result, for an unknown tag, leaves the selection unchanged.
            int index = iAnimals.IndexOf(e.TagCode);
            if (index >= 0)
            {
                ListViewItem item = listView_Animals.Items[index];
                item.Selected = true;
                item.Focused = true;
                // EnsureVisible scrolls the list so the found row is in view.
                item.EnsureVisible();
            }
        }

        private void StickReader_StickReaderConnected(object sender, EventArgs e)
        {
            toolStripStatusLabel_StickReader.Text = LocaleManager.GetUIString("StickReaderMessage_Connected");
        }

        private void StickReader_StickReaderDisconnected(object sender, EventArgs e)
        {
            toolStripStatusLabel_StickReader.Text = LocaleManager.GetUIString("StickReaderMessage_NotConnected");
        }
        #endregion

        #region Program updates
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The herd is passed to the check, and the result arrives later through the subscribed
            // events.
            ProgramUpdateChecker.BeginUpdateCheck(iAnimals);
        }

        private void ProgramUpdateChecker_SoftwareUpdateAvailable(object sender, EventArgs e)
        {
            // The question is shown on the form's thread, since this event comes from the
            // checker's web client.
            BeginInvoke(new MethodInvoker(() =>
            {
                if (MessageBox.Show(this, LocaleManager.GetUIString("MainForm_Updates_UpdateAvailable"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    toolStripStatusLabel_Status.Text = LocaleManager.GetUIString("MainForm_Updates_DownloadingNewUpdate");
                    // The download starts only after Yes. Its progress and its end come back
                    // through the DownloadProgressChanged and ReadyToInstall events.
                    ProgramUpdateChecker.InitiateUpdateDownload();
                }
            }));
        }

        /// <summary>
        /// Only a check the user asked for is answered; the background checks stay quiet.
        /// </summary>
        private void ProgramUpdateChecker_NoSoftwareUpdateAvailable(object sender, EventArgs e)
        {
            // IsBackgroundCheck is read on the event's thread before the message is queued.
            if (!ProgramUpdateChecker.IsBackgroundCheck)
                BeginInvoke(new MethodInvoker(() => MessageBox.Show(this, LocaleManager.GetUIString("MainForm_Updates_NoUpdatesAvailable"), Text)));
        }

        private void ProgramUpdateChecker_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Each progress event rewrites the label, for example "text 35%" at thirty-five
            // percent.
            BeginInvoke(new MethodInvoker(() => toolStripStatusLabel_Status.Text = LocaleManager.GetUIString("MainForm_Updates_DownloadingUpdate") + " " + e.ProgressPercentage + "%"));
        }

        /// <summary>
        /// Installing ends the program; Main then runs the installer.
        /// </summary>
        private void ProgramUpdateChecker_SoftwareUpdateReadyToInstall(object sender, EventArgs e)
        {
            BeginInvoke(new MethodInvoker(() =>
            {
                toolStripStatusLabel_Status.Text = string.Empty;
                // No leaves the update uninstalled and the status bar empty.
                if (MessageBox.Show(this, LocaleManager.GetUIString("ProgramUpdateReadyToInstallMessageForm_Description"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    ProgramUpdateChecker.InstallUpdate();
            }));
        }

        /// <summary>
        /// A check that failed and a download that failed are both told in the status bar, so an
        /// hourly check without a network does not interrupt the user.
        /// </summary>
        private void ProgramUpdateChecker_SoftwareUpdateDownloadFailed(object sender, EventArgs e)
        {
            // Only the status bar changes, so no dialog interrupts the user.
            BeginInvoke(new MethodInvoker(() => toolStripStatusLabel_Status.Text = LocaleManager.GetUIString("MainForm_Updates_ErrorDownloading")));
        }
        #endregion

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The reader may hold the thread in its disconnect loop. Then the live link closes,
            // and all five static handlers are removed so the checker no longer calls this closed
            // form.
            DisconnectStickReader();
            if (iMicroM5LiveLink != null)
                iMicroM5LiveLink.Close();
            ProgramUpdateChecker.SoftwareUpdateAvailable -= ProgramUpdateChecker_SoftwareUpdateAvailable;
            ProgramUpdateChecker.NoSoftwareUpdateAvailable -= ProgramUpdateChecker_NoSoftwareUpdateAvailable;
            ProgramUpdateChecker.DownloadProgressChanged -= ProgramUpdateChecker_DownloadProgressChanged;
            ProgramUpdateChecker.SoftwareUpdateReadyToInstall -= ProgramUpdateChecker_SoftwareUpdateReadyToInstall;
            ProgramUpdateChecker.SoftwareUpdateDownloadFailed -= ProgramUpdateChecker_SoftwareUpdateDownloadFailed;
        }
    }
}
