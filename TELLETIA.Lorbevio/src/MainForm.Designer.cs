namespace TELLETIA.Lorbevio
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taurusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.archiveAnimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreAnimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taurusTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installTaupro2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uninstallTaupro2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stickReadersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectAllflexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectDatamarsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controllersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.microM5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getFromMicroM5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToMicroM5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendWarningFlagsToMicroM5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getMicroM5AttentionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshFromMicroM5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getMicroM5EventLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getMicroM5SettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMicroM5SettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.microM5LiveLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.microMarque3sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getFromMicroMarque3sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToMicroMarque3sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendWarningFlagsToMicroMarque3sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getMicroMarque3sSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMicroMarque3sSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outOfParlourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getFromOutOfParlourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToOutOfParlourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getOutOfParlourAttentionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listView_Animals = new System.Windows.Forms.ListView();
            this.columnHeader_Brand = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Tag = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Group = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Status = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_DaysInMilk = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_DailyYield = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_LactationTotal = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_StickReader = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.controllersToolStripMenuItem,
            this.stickReadersToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(784, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripSeparator2,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.taurusToolStripMenuItem,
            this.archiveAnimalToolStripMenuItem,
            this.restoreAnimalToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.importToolStripMenuItem.Text = "&Import";
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exportToolStripMenuItem.Text = "&Export";
            // 
            // taurusToolStripMenuItem
            // 
            this.taurusToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.taurusTemplateToolStripMenuItem,
            this.installTaupro2ToolStripMenuItem,
            this.uninstallTaupro2ToolStripMenuItem});
            this.taurusToolStripMenuItem.Name = "taurusToolStripMenuItem";
            this.taurusToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.taurusToolStripMenuItem.Text = "&Taurus";
            // 
            // taurusTemplateToolStripMenuItem
            // 
            this.taurusTemplateToolStripMenuItem.Name = "taurusTemplateToolStripMenuItem";
            this.taurusTemplateToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.taurusTemplateToolStripMenuItem.Text = "Write Template...";
            this.taurusTemplateToolStripMenuItem.Click += new System.EventHandler(this.taurusTemplateToolStripMenuItem_Click);
            // 
            // installTaupro2ToolStripMenuItem
            // 
            this.installTaupro2ToolStripMenuItem.Name = "installTaupro2ToolStripMenuItem";
            this.installTaupro2ToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.installTaupro2ToolStripMenuItem.Text = "Install TAUPRO2";
            this.installTaupro2ToolStripMenuItem.Click += new System.EventHandler(this.installTaupro2ToolStripMenuItem_Click);
            // 
            // uninstallTaupro2ToolStripMenuItem
            // 
            this.uninstallTaupro2ToolStripMenuItem.Name = "uninstallTaupro2ToolStripMenuItem";
            this.uninstallTaupro2ToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.uninstallTaupro2ToolStripMenuItem.Text = "Uninstall TAUPRO2";
            this.uninstallTaupro2ToolStripMenuItem.Click += new System.EventHandler(this.uninstallTaupro2ToolStripMenuItem_Click);
            // 
            // archiveAnimalToolStripMenuItem
            // 
            this.archiveAnimalToolStripMenuItem.Name = "archiveAnimalToolStripMenuItem";
            this.archiveAnimalToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.archiveAnimalToolStripMenuItem.Text = "&Archive Animal";
            this.archiveAnimalToolStripMenuItem.Click += new System.EventHandler(this.archiveAnimalToolStripMenuItem_Click);
            // 
            // restoreAnimalToolStripMenuItem
            // 
            this.restoreAnimalToolStripMenuItem.Name = "restoreAnimalToolStripMenuItem";
            this.restoreAnimalToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.restoreAnimalToolStripMenuItem.Text = "&Restore Animal";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // controllersToolStripMenuItem
            // 
            this.controllersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.microM5ToolStripMenuItem,
            this.microMarque3sToolStripMenuItem,
            this.outOfParlourToolStripMenuItem});
            this.controllersToolStripMenuItem.Name = "controllersToolStripMenuItem";
            this.controllersToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.controllersToolStripMenuItem.Text = "&Controllers";
            // 
            // microM5ToolStripMenuItem
            // 
            this.microM5ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getFromMicroM5ToolStripMenuItem,
            this.sendToMicroM5ToolStripMenuItem,
            this.sendWarningFlagsToMicroM5ToolStripMenuItem,
            this.getMicroM5AttentionsToolStripMenuItem,
            this.refreshFromMicroM5ToolStripMenuItem,
            this.getMicroM5EventLogToolStripMenuItem,
            this.getMicroM5SettingsToolStripMenuItem,
            this.sendMicroM5SettingsToolStripMenuItem,
            this.microM5LiveLinkToolStripMenuItem});
            this.microM5ToolStripMenuItem.Name = "microM5ToolStripMenuItem";
            this.microM5ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.microM5ToolStripMenuItem.Text = "Micro M5";
            // 
            // getFromMicroM5ToolStripMenuItem
            // 
            this.getFromMicroM5ToolStripMenuItem.Name = "getFromMicroM5ToolStripMenuItem";
            this.getFromMicroM5ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.getFromMicroM5ToolStripMenuItem.Text = "Get from Micro M5";
            this.getFromMicroM5ToolStripMenuItem.Click += new System.EventHandler(this.getFromMicroM5ToolStripMenuItem_Click);
            // 
            // sendToMicroM5ToolStripMenuItem
            // 
            this.sendToMicroM5ToolStripMenuItem.Name = "sendToMicroM5ToolStripMenuItem";
            this.sendToMicroM5ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.sendToMicroM5ToolStripMenuItem.Text = "Send to Micro M5";
            this.sendToMicroM5ToolStripMenuItem.Click += new System.EventHandler(this.sendToMicroM5ToolStripMenuItem_Click);
            // 
            // sendWarningFlagsToMicroM5ToolStripMenuItem
            // 
            this.sendWarningFlagsToMicroM5ToolStripMenuItem.Name = "sendWarningFlagsToMicroM5ToolStripMenuItem";
            this.sendWarningFlagsToMicroM5ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.sendWarningFlagsToMicroM5ToolStripMenuItem.Text = "Send Warning Flags";
            this.sendWarningFlagsToMicroM5ToolStripMenuItem.Click += new System.EventHandler(this.sendWarningFlagsToMicroM5ToolStripMenuItem_Click);
            // 
            // getMicroM5AttentionsToolStripMenuItem
            // 
            this.getMicroM5AttentionsToolStripMenuItem.Name = "getMicroM5AttentionsToolStripMenuItem";
            this.getMicroM5AttentionsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.getMicroM5AttentionsToolStripMenuItem.Text = "Out of Parlour Attentions";
            this.getMicroM5AttentionsToolStripMenuItem.Click += new System.EventHandler(this.getMicroM5AttentionsToolStripMenuItem_Click);
            // 
            // refreshFromMicroM5ToolStripMenuItem
            // 
            this.refreshFromMicroM5ToolStripMenuItem.Name = "refreshFromMicroM5ToolStripMenuItem";
            this.refreshFromMicroM5ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.refreshFromMicroM5ToolStripMenuItem.Text = "Get Selected Animal";
            this.refreshFromMicroM5ToolStripMenuItem.Click += new System.EventHandler(this.refreshFromMicroM5ToolStripMenuItem_Click);
            // 
            // getMicroM5EventLogToolStripMenuItem
            // 
            this.getMicroM5EventLogToolStripMenuItem.Name = "getMicroM5EventLogToolStripMenuItem";
            this.getMicroM5EventLogToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.getMicroM5EventLogToolStripMenuItem.Text = "Get Event Log";
            this.getMicroM5EventLogToolStripMenuItem.Click += new System.EventHandler(this.getMicroM5EventLogToolStripMenuItem_Click);
            // 
            // getMicroM5SettingsToolStripMenuItem
            // 
            this.getMicroM5SettingsToolStripMenuItem.Name = "getMicroM5SettingsToolStripMenuItem";
            this.getMicroM5SettingsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.getMicroM5SettingsToolStripMenuItem.Text = "Get Settings";
            this.getMicroM5SettingsToolStripMenuItem.Click += new System.EventHandler(this.getMicroM5SettingsToolStripMenuItem_Click);
            // 
            // sendMicroM5SettingsToolStripMenuItem
            // 
            this.sendMicroM5SettingsToolStripMenuItem.Name = "sendMicroM5SettingsToolStripMenuItem";
            this.sendMicroM5SettingsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.sendMicroM5SettingsToolStripMenuItem.Text = "Send Settings";
            this.sendMicroM5SettingsToolStripMenuItem.Enabled = false;
            this.sendMicroM5SettingsToolStripMenuItem.Click += new System.EventHandler(this.sendMicroM5SettingsToolStripMenuItem_Click);
            // 
            // microM5LiveLinkToolStripMenuItem
            // 
            this.microM5LiveLinkToolStripMenuItem.Name = "microM5LiveLinkToolStripMenuItem";
            this.microM5LiveLinkToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.microM5LiveLinkToolStripMenuItem.Text = "Live Link";
            this.microM5LiveLinkToolStripMenuItem.Click += new System.EventHandler(this.microM5LiveLinkToolStripMenuItem_Click);
            // 
            // microMarque3sToolStripMenuItem
            // 
            this.microMarque3sToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getFromMicroMarque3sToolStripMenuItem,
            this.sendToMicroMarque3sToolStripMenuItem,
            this.sendWarningFlagsToMicroMarque3sToolStripMenuItem,
            this.getMicroMarque3sSettingsToolStripMenuItem,
            this.sendMicroMarque3sSettingsToolStripMenuItem});
            this.microMarque3sToolStripMenuItem.Name = "microMarque3sToolStripMenuItem";
            this.microMarque3sToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.microMarque3sToolStripMenuItem.Text = "Micro Marque 3s";
            this.microMarque3sToolStripMenuItem.DropDownOpening += new System.EventHandler(this.microMarque3sToolStripMenuItem_DropDownOpening);
            // 
            // getFromMicroMarque3sToolStripMenuItem
            // 
            this.getFromMicroMarque3sToolStripMenuItem.Name = "getFromMicroMarque3sToolStripMenuItem";
            this.getFromMicroMarque3sToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.getFromMicroMarque3sToolStripMenuItem.Text = "Get from Micro Marque 3s";
            this.getFromMicroMarque3sToolStripMenuItem.Click += new System.EventHandler(this.getFromMicroMarque3sToolStripMenuItem_Click);
            // 
            // sendToMicroMarque3sToolStripMenuItem
            // 
            this.sendToMicroMarque3sToolStripMenuItem.Name = "sendToMicroMarque3sToolStripMenuItem";
            this.sendToMicroMarque3sToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.sendToMicroMarque3sToolStripMenuItem.Text = "Send to Micro Marque 3s";
            this.sendToMicroMarque3sToolStripMenuItem.Click += new System.EventHandler(this.sendToMicroMarque3sToolStripMenuItem_Click);
            // 
            // sendWarningFlagsToMicroMarque3sToolStripMenuItem
            // 
            this.sendWarningFlagsToMicroMarque3sToolStripMenuItem.Name = "sendWarningFlagsToMicroMarque3sToolStripMenuItem";
            this.sendWarningFlagsToMicroMarque3sToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.sendWarningFlagsToMicroMarque3sToolStripMenuItem.Text = "Send Warning Flags";
            this.sendWarningFlagsToMicroMarque3sToolStripMenuItem.Click += new System.EventHandler(this.sendWarningFlagsToMicroMarque3sToolStripMenuItem_Click);
            // 
            // getMicroMarque3sSettingsToolStripMenuItem
            // 
            this.getMicroMarque3sSettingsToolStripMenuItem.Name = "getMicroMarque3sSettingsToolStripMenuItem";
            this.getMicroMarque3sSettingsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.getMicroMarque3sSettingsToolStripMenuItem.Text = "Get Settings";
            this.getMicroMarque3sSettingsToolStripMenuItem.Click += new System.EventHandler(this.getMicroMarque3sSettingsToolStripMenuItem_Click);
            // 
            // sendMicroMarque3sSettingsToolStripMenuItem
            // 
            this.sendMicroMarque3sSettingsToolStripMenuItem.Name = "sendMicroMarque3sSettingsToolStripMenuItem";
            this.sendMicroMarque3sSettingsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.sendMicroMarque3sSettingsToolStripMenuItem.Text = "Send Settings";
            this.sendMicroMarque3sSettingsToolStripMenuItem.Click += new System.EventHandler(this.sendMicroMarque3sSettingsToolStripMenuItem_Click);
            // 
            // outOfParlourToolStripMenuItem
            // 
            this.outOfParlourToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getFromOutOfParlourToolStripMenuItem,
            this.sendToOutOfParlourToolStripMenuItem,
            this.getOutOfParlourAttentionsToolStripMenuItem});
            this.outOfParlourToolStripMenuItem.Name = "outOfParlourToolStripMenuItem";
            this.outOfParlourToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.outOfParlourToolStripMenuItem.Text = "Mk3 Out of Parlour";
            // 
            // getFromOutOfParlourToolStripMenuItem
            // 
            this.getFromOutOfParlourToolStripMenuItem.Name = "getFromOutOfParlourToolStripMenuItem";
            this.getFromOutOfParlourToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.getFromOutOfParlourToolStripMenuItem.Text = "Get from Out of Parlour";
            this.getFromOutOfParlourToolStripMenuItem.Click += new System.EventHandler(this.getFromOutOfParlourToolStripMenuItem_Click);
            // 
            // sendToOutOfParlourToolStripMenuItem
            // 
            this.sendToOutOfParlourToolStripMenuItem.Name = "sendToOutOfParlourToolStripMenuItem";
            this.sendToOutOfParlourToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.sendToOutOfParlourToolStripMenuItem.Text = "Send to Out of Parlour";
            this.sendToOutOfParlourToolStripMenuItem.Click += new System.EventHandler(this.sendToOutOfParlourToolStripMenuItem_Click);
            // 
            // getOutOfParlourAttentionsToolStripMenuItem
            // 
            this.getOutOfParlourAttentionsToolStripMenuItem.Name = "getOutOfParlourAttentionsToolStripMenuItem";
            this.getOutOfParlourAttentionsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.getOutOfParlourAttentionsToolStripMenuItem.Text = "Out of Parlour Attentions";
            this.getOutOfParlourAttentionsToolStripMenuItem.Click += new System.EventHandler(this.getOutOfParlourAttentionsToolStripMenuItem_Click);
            // 
            // stickReadersToolStripMenuItem
            // 
            this.stickReadersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectAllflexToolStripMenuItem,
            this.connectDatamarsToolStripMenuItem,
            this.disconnectToolStripMenuItem});
            this.stickReadersToolStripMenuItem.Name = "stickReadersToolStripMenuItem";
            this.stickReadersToolStripMenuItem.Size = new System.Drawing.Size(88, 20);
            this.stickReadersToolStripMenuItem.Text = "Stick Readers";
            // 
            // connectAllflexToolStripMenuItem
            // 
            this.connectAllflexToolStripMenuItem.Name = "connectAllflexToolStripMenuItem";
            this.connectAllflexToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.connectAllflexToolStripMenuItem.Text = "Connect Allflex ISO";
            this.connectAllflexToolStripMenuItem.Click += new System.EventHandler(this.connectAllflexToolStripMenuItem_Click);
            // 
            // connectDatamarsToolStripMenuItem
            // 
            this.connectDatamarsToolStripMenuItem.Name = "connectDatamarsToolStripMenuItem";
            this.connectDatamarsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.connectDatamarsToolStripMenuItem.Text = "Connect Datamars GES3S";
            this.connectDatamarsToolStripMenuItem.Click += new System.EventHandler(this.connectDatamarsToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.disconnectToolStripMenuItem.Text = "Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // listView_Animals
            // 
            this.listView_Animals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Brand,
            this.columnHeader_Tag,
            this.columnHeader_Group,
            this.columnHeader_Status,
            this.columnHeader_DaysInMilk,
            this.columnHeader_DailyYield,
            this.columnHeader_LactationTotal});
            this.listView_Animals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Animals.FullRowSelect = true;
            this.listView_Animals.HideSelection = false;
            this.listView_Animals.Location = new System.Drawing.Point(0, 24);
            this.listView_Animals.MultiSelect = false;
            this.listView_Animals.Name = "listView_Animals";
            this.listView_Animals.Size = new System.Drawing.Size(784, 515);
            this.listView_Animals.TabIndex = 1;
            this.listView_Animals.UseCompatibleStateImageBehavior = false;
            this.listView_Animals.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_Brand
            // 
            this.columnHeader_Brand.Width = 90;
            // 
            // columnHeader_Tag
            // 
            this.columnHeader_Tag.Width = 140;
            // 
            // columnHeader_Group
            // 
            this.columnHeader_Group.Width = 110;
            // 
            // columnHeader_Status
            // 
            this.columnHeader_Status.Width = 100;
            // 
            // columnHeader_DaysInMilk
            // 
            this.columnHeader_DaysInMilk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader_DaysInMilk.Width = 90;
            // 
            // columnHeader_DailyYield
            // 
            this.columnHeader_DailyYield.Text = "Daily Yield";
            this.columnHeader_DailyYield.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader_DailyYield.Width = 90;
            // 
            // columnHeader_LactationTotal
            // 
            this.columnHeader_LactationTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader_LactationTotal.Width = 110;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Status,
            this.toolStripStatusLabel_StickReader});
            this.statusStrip1.Location = new System.Drawing.Point(0, 539);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(784, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_Status
            // 
            this.toolStripStatusLabel_Status.Name = "toolStripStatusLabel_Status";
            this.toolStripStatusLabel_Status.Size = new System.Drawing.Size(600, 17);
            this.toolStripStatusLabel_Status.Spring = true;
            this.toolStripStatusLabel_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_StickReader
            // 
            this.toolStripStatusLabel_StickReader.Name = "toolStripStatusLabel_StickReader";
            this.toolStripStatusLabel_StickReader.Size = new System.Drawing.Size(169, 17);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Herd files (*.dat;*.matrix)|*.dat;*.matrix|All files (*.*)|*.*";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.listView_Animals);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "TELLETIA Lorbevio M5";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem taurusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem taurusTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installTaupro2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uninstallTaupro2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem archiveAnimalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreAnimalToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controllersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem microM5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getFromMicroM5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendToMicroM5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendWarningFlagsToMicroM5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getMicroM5AttentionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshFromMicroM5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getMicroM5EventLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getMicroM5SettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendMicroM5SettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem microM5LiveLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem microMarque3sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getFromMicroMarque3sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendToMicroMarque3sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendWarningFlagsToMicroMarque3sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getMicroMarque3sSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendMicroMarque3sSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outOfParlourToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getFromOutOfParlourToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendToOutOfParlourToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getOutOfParlourAttentionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stickReadersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectAllflexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectDatamarsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ListView listView_Animals;
        private System.Windows.Forms.ColumnHeader columnHeader_Brand;
        private System.Windows.Forms.ColumnHeader columnHeader_Tag;
        private System.Windows.Forms.ColumnHeader columnHeader_Group;
        private System.Windows.Forms.ColumnHeader columnHeader_Status;
        private System.Windows.Forms.ColumnHeader columnHeader_DaysInMilk;
        private System.Windows.Forms.ColumnHeader columnHeader_DailyYield;
        private System.Windows.Forms.ColumnHeader columnHeader_LactationTotal;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Status;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_StickReader;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
