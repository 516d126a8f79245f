namespace TELLETIA.Lorbevio.DataImporters
{
    partial class TagDataDiskImporterOptionsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagDataDiskImporterOptionsForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_Import = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_Header = new System.Windows.Forms.Label();
            this.label_FileFirstLine = new System.Windows.Forms.Label();
            this.numericUpDown_CowNumberColumn = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_TagNumberColumn = new System.Windows.Forms.NumericUpDown();
            this.label_TagCodeLabel = new System.Windows.Forms.Label();
            this.label_BrandNumberLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.checkBox_NationalAnimalNumber = new System.Windows.Forms.CheckBox();
            this.numericUpDown_NationalAnimalNumber = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GroupNumber = new System.Windows.Forms.NumericUpDown();
            this.checkBox_GroupNumber = new System.Windows.Forms.CheckBox();
            this.checkBox_BirthDate = new System.Windows.Forms.CheckBox();
            this.numericUpDown_BirthDate = new System.Windows.Forms.NumericUpDown();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CowNumberColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TagNumberColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NationalAnimalNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GroupNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BirthDate)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.button_Import);
            this.panel1.Controls.Add(this.button_Cancel);
            this.panel1.Name = "panel1";
            // 
            // button_Import
            // 
            resources.ApplyResources(this.button_Import, "button_Import");
            this.button_Import.Name = "button_Import";
            this.button_Import.UseVisualStyleBackColor = true;
            this.button_Import.Click += new System.EventHandler(this.button_Import_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // label_Header
            // 
            resources.ApplyResources(this.label_Header, "label_Header");
            this.label_Header.Name = "label_Header";
            // 
            // label_FileFirstLine
            // 
            resources.ApplyResources(this.label_FileFirstLine, "label_FileFirstLine");
            this.label_FileFirstLine.Name = "label_FileFirstLine";
            // 
            // numericUpDown_CowNumberColumn
            // 
            resources.ApplyResources(this.numericUpDown_CowNumberColumn, "numericUpDown_CowNumberColumn");
            this.numericUpDown_CowNumberColumn.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_CowNumberColumn.Name = "numericUpDown_CowNumberColumn";
            this.numericUpDown_CowNumberColumn.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_TagNumberColumn
            // 
            resources.ApplyResources(this.numericUpDown_TagNumberColumn, "numericUpDown_TagNumberColumn");
            this.numericUpDown_TagNumberColumn.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_TagNumberColumn.Name = "numericUpDown_TagNumberColumn";
            this.numericUpDown_TagNumberColumn.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // label_TagCodeLabel
            // 
            resources.ApplyResources(this.label_TagCodeLabel, "label_TagCodeLabel");
            this.label_TagCodeLabel.Name = "label_TagCodeLabel";
            // 
            // label_BrandNumberLabel
            // 
            resources.ApplyResources(this.label_BrandNumberLabel, "label_BrandNumberLabel");
            this.label_BrandNumberLabel.Name = "label_BrandNumberLabel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::TELLETIA.Lorbevio.DataImporters.Properties.Resources.binary;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // checkBox_NationalAnimalNumber
            // 
            resources.ApplyResources(this.checkBox_NationalAnimalNumber, "checkBox_NationalAnimalNumber");
            this.checkBox_NationalAnimalNumber.Name = "checkBox_NationalAnimalNumber";
            this.checkBox_NationalAnimalNumber.UseVisualStyleBackColor = true;
            this.checkBox_NationalAnimalNumber.CheckedChanged += new System.EventHandler(this.checkBox_NationalAnimalNumber_CheckedChanged);
            // 
            // numericUpDown_NationalAnimalNumber
            // 
            resources.ApplyResources(this.numericUpDown_NationalAnimalNumber, "numericUpDown_NationalAnimalNumber");
            this.numericUpDown_NationalAnimalNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_NationalAnimalNumber.Name = "numericUpDown_NationalAnimalNumber";
            this.numericUpDown_NationalAnimalNumber.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // numericUpDown_GroupNumber
            // 
            resources.ApplyResources(this.numericUpDown_GroupNumber, "numericUpDown_GroupNumber");
            this.numericUpDown_GroupNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_GroupNumber.Name = "numericUpDown_GroupNumber";
            this.numericUpDown_GroupNumber.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // checkBox_GroupNumber
            // 
            resources.ApplyResources(this.checkBox_GroupNumber, "checkBox_GroupNumber");
            this.checkBox_GroupNumber.Name = "checkBox_GroupNumber";
            this.checkBox_GroupNumber.UseVisualStyleBackColor = true;
            this.checkBox_GroupNumber.CheckedChanged += new System.EventHandler(this.checkBox_GroupNumber_CheckedChanged);
            // 
            // checkBox_BirthDate
            // 
            resources.ApplyResources(this.checkBox_BirthDate, "checkBox_BirthDate");
            this.checkBox_BirthDate.Name = "checkBox_BirthDate";
            this.checkBox_BirthDate.UseVisualStyleBackColor = true;
            this.checkBox_BirthDate.CheckedChanged += new System.EventHandler(this.checkBox_BirthDate_CheckedChanged);
            // 
            // numericUpDown_BirthDate
            // 
            resources.ApplyResources(this.numericUpDown_BirthDate, "numericUpDown_BirthDate");
            this.numericUpDown_BirthDate.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_BirthDate.Name = "numericUpDown_BirthDate";
            this.numericUpDown_BirthDate.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // TagDataDiskImporterOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.checkBox_BirthDate);
            this.Controls.Add(this.numericUpDown_BirthDate);
            this.Controls.Add(this.checkBox_GroupNumber);
            this.Controls.Add(this.numericUpDown_GroupNumber);
            this.Controls.Add(this.numericUpDown_NationalAnimalNumber);
            this.Controls.Add(this.checkBox_NationalAnimalNumber);
            this.Controls.Add(this.label_TagCodeLabel);
            this.Controls.Add(this.label_BrandNumberLabel);
            this.Controls.Add(this.numericUpDown_TagNumberColumn);
            this.Controls.Add(this.numericUpDown_CowNumberColumn);
            this.Controls.Add(this.label_FileFirstLine);
            this.Controls.Add(this.label_Header);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TagDataDiskImporterOptionsForm";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CowNumberColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TagNumberColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NationalAnimalNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GroupNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BirthDate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_Import;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label_Header;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label_FileFirstLine;
        private System.Windows.Forms.NumericUpDown numericUpDown_CowNumberColumn;
        private System.Windows.Forms.NumericUpDown numericUpDown_TagNumberColumn;
        private System.Windows.Forms.Label label_TagCodeLabel;
        private System.Windows.Forms.Label label_BrandNumberLabel;
        private System.Windows.Forms.CheckBox checkBox_NationalAnimalNumber;
        private System.Windows.Forms.NumericUpDown numericUpDown_NationalAnimalNumber;
        private System.Windows.Forms.NumericUpDown numericUpDown_GroupNumber;
        private System.Windows.Forms.CheckBox checkBox_GroupNumber;
        private System.Windows.Forms.CheckBox checkBox_BirthDate;
        private System.Windows.Forms.NumericUpDown numericUpDown_BirthDate;
    }
}
