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
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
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
