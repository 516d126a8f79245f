namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    partial class SpanishTagDataDiskImporterOptionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpanishTagDataDiskImporterOptionsForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_Import = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_Header = new System.Windows.Forms.Label();
            this.label_FileFirstLine = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_NationalAnimalNumberLabel = new System.Windows.Forms.Label();
            this.numericUpDown_NationalAnimalNumberColumn = new System.Windows.Forms.NumericUpDown();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NationalAnimalNumberColumn)).BeginInit();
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
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::TELLETIA.Lorbevio.DataImporters.Properties.Resources.binary;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label_NationalAnimalNumberLabel
            // 
            resources.ApplyResources(this.label_NationalAnimalNumberLabel, "label_NationalAnimalNumberLabel");
            this.label_NationalAnimalNumberLabel.Name = "label_NationalAnimalNumberLabel";
            // 
            // numericUpDown_NationalAnimalNumberColumn
            // 
            resources.ApplyResources(this.numericUpDown_NationalAnimalNumberColumn, "numericUpDown_NationalAnimalNumberColumn");
            this.numericUpDown_NationalAnimalNumberColumn.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_NationalAnimalNumberColumn.Name = "numericUpDown_NationalAnimalNumberColumn";
            this.numericUpDown_NationalAnimalNumberColumn.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // SpanishTagDataDiskImporterOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.numericUpDown_NationalAnimalNumberColumn);
            this.Controls.Add(this.label_NationalAnimalNumberLabel);
            this.Controls.Add(this.label_FileFirstLine);
            this.Controls.Add(this.label_Header);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpanishTagDataDiskImporterOptionsForm";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NationalAnimalNumberColumn)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_Import;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label_Header;
        private System.Windows.Forms.Label label_FileFirstLine;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label_NationalAnimalNumberLabel;
        private System.Windows.Forms.NumericUpDown numericUpDown_NationalAnimalNumberColumn;
    }
}
