namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    partial class AutoWashProgramEditorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoWashProgramEditorForm));
            this.listView_Steps = new System.Windows.Forms.ListView();
            this.columnHeader_Condition = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Outputs = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_M2BusDevices = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_Add = new System.Windows.Forms.Button();
            this.button_Insert = new System.Windows.Forms.Button();
            this.button_Delete = new System.Windows.Forms.Button();
            this.button_MoveUp = new System.Windows.Forms.Button();
            this.button_MoveDown = new System.Windows.Forms.Button();
            this.button_Edit = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.washSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m2BusSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog_Settings = new System.Windows.Forms.OpenFileDialog();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView_Steps
            // 
            this.listView_Steps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Condition,
            this.columnHeader_Outputs,
            this.columnHeader_M2BusDevices});
            this.listView_Steps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Steps.FullRowSelect = true;
            this.listView_Steps.GridLines = true;
            this.listView_Steps.HideSelection = false;
            this.listView_Steps.Location = new System.Drawing.Point(0, 24);
            this.listView_Steps.MultiSelect = false;
            this.listView_Steps.Name = "listView_Steps";
            this.listView_Steps.Size = new System.Drawing.Size(784, 337);
            this.listView_Steps.TabIndex = 1;
            this.listView_Steps.UseCompatibleStateImageBehavior = false;
            this.listView_Steps.View = System.Windows.Forms.View.Details;
            this.listView_Steps.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_Steps_MouseDoubleClick);
            // 
            // columnHeader_Condition
            // 
            this.columnHeader_Condition.Text = "Condition";
            this.columnHeader_Condition.Width = 300;
            // 
            // columnHeader_Outputs
            // 
            this.columnHeader_Outputs.Text = "Outputs";
            this.columnHeader_Outputs.Width = 300;
            // 
            // columnHeader_M2BusDevices
            // 
            this.columnHeader_M2BusDevices.Text = "M2Bus Devices";
            this.columnHeader_M2BusDevices.Width = 170;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.button_Add);
            this.panel1.Controls.Add(this.button_Insert);
            this.panel1.Controls.Add(this.button_Delete);
            this.panel1.Controls.Add(this.button_MoveUp);
            this.panel1.Controls.Add(this.button_MoveDown);
            this.panel1.Controls.Add(this.button_Edit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(784, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(100, 337);
            this.panel1.TabIndex = 2;
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point(12, 12);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(75, 23);
            this.button_Add.TabIndex = 0;
            this.button_Add.Text = "Add";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // button_Insert
            // 
            this.button_Insert.Location = new System.Drawing.Point(12, 41);
            this.button_Insert.Name = "button_Insert";
            this.button_Insert.Size = new System.Drawing.Size(75, 23);
            this.button_Insert.TabIndex = 1;
            this.button_Insert.Text = "Insert";
            this.button_Insert.UseVisualStyleBackColor = true;
            this.button_Insert.Click += new System.EventHandler(this.button_Insert_Click);
            // 
            // button_Delete
            // 
            this.button_Delete.Location = new System.Drawing.Point(12, 70);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(75, 23);
            this.button_Delete.TabIndex = 2;
            this.button_Delete.Text = "Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // button_MoveUp
            // 
            this.button_MoveUp.Location = new System.Drawing.Point(12, 99);
            this.button_MoveUp.Name = "button_MoveUp";
            this.button_MoveUp.Size = new System.Drawing.Size(75, 23);
            this.button_MoveUp.TabIndex = 3;
            this.button_MoveUp.Text = "Move Up";
            this.button_MoveUp.UseVisualStyleBackColor = true;
            this.button_MoveUp.Click += new System.EventHandler(this.button_MoveUp_Click);
            // 
            // button_MoveDown
            // 
            this.button_MoveDown.Location = new System.Drawing.Point(12, 128);
            this.button_MoveDown.Name = "button_MoveDown";
            this.button_MoveDown.Size = new System.Drawing.Size(75, 23);
            this.button_MoveDown.TabIndex = 4;
            this.button_MoveDown.Text = "Move Down";
            this.button_MoveDown.UseVisualStyleBackColor = true;
            this.button_MoveDown.Click += new System.EventHandler(this.button_MoveDown_Click);
            // 
            // button_Edit
            // 
            this.button_Edit.Location = new System.Drawing.Point(12, 157);
            this.button_Edit.Name = "button_Edit";
            this.button_Edit.Size = new System.Drawing.Size(75, 23);
            this.button_Edit.TabIndex = 5;
            this.button_Edit.Text = "Edit...";
            this.button_Edit.UseVisualStyleBackColor = true;
            this.button_Edit.Click += new System.EventHandler(this.button_Edit_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(884, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.washSettingsToolStripMenuItem,
            this.m2BusSettingsToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.settingsToolStripMenuItem.Text = "&Settings";
            // 
            // washSettingsToolStripMenuItem
            // 
            this.washSettingsToolStripMenuItem.Name = "washSettingsToolStripMenuItem";
            this.washSettingsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.washSettingsToolStripMenuItem.Text = "&Wash Settings File...";
            this.washSettingsToolStripMenuItem.Click += new System.EventHandler(this.washSettingsToolStripMenuItem_Click);
            // 
            // m2BusSettingsToolStripMenuItem
            // 
            this.m2BusSettingsToolStripMenuItem.Name = "m2BusSettingsToolStripMenuItem";
            this.m2BusSettingsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m2BusSettingsToolStripMenuItem.Text = "&M2Bus Settings File...";
            this.m2BusSettingsToolStripMenuItem.Click += new System.EventHandler(this.m2BusSettingsToolStripMenuItem_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "*.wcf";
            this.openFileDialog.Filter = "Auto Wash Program File (*.wcf)|*.wcf|All Files (*.*)|*.*";
            this.openFileDialog.Title = "Open Wash Program File";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "*.wcf";
            this.saveFileDialog.Filter = "Auto Wash Program File (*.wcf)|*.wcf|All Files (*.*)|*.*";
            this.saveFileDialog.Title = "Save Wash Program File";
            // 
            // openFileDialog_Settings
            // 
            this.openFileDialog_Settings.DefaultExt = "*.dat";
            this.openFileDialog_Settings.Filter = "Auto Wash Settings File (*.dat)|*.dat|All Files (*.*)|*.*";
            this.openFileDialog_Settings.Title = "Open Settings File";
            // 
            // AutoWashProgramEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 361);
            this.Controls.Add(this.listView_Steps);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "AutoWashProgramEditorForm";
            this.Text = "Auto Wash Program Editor";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listView_Steps;
        private System.Windows.Forms.ColumnHeader columnHeader_Condition;
        private System.Windows.Forms.ColumnHeader columnHeader_Outputs;
        private System.Windows.Forms.ColumnHeader columnHeader_M2BusDevices;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.Button button_Insert;
        private System.Windows.Forms.Button button_Delete;
        private System.Windows.Forms.Button button_MoveUp;
        private System.Windows.Forms.Button button_MoveDown;
        private System.Windows.Forms.Button button_Edit;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem washSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m2BusSettingsToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog_Settings;
    }
}
