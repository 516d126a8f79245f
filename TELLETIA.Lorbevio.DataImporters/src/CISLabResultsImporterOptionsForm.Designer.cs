namespace TELLETIA.Lorbevio.DataImporters {
	partial class CISLabResultsImporterOptionsForm {
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button_Import;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Label label_Header;
		private System.Windows.Forms.PictureBox pictureBox1;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CISLabResultsImporterOptionsForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.button_Import = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.label_Header = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.checkBox_CreateMissingRecordings = new System.Windows.Forms.CheckBox();
			this.checkBox_CreateMissingAnimals = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.button_Import);
			this.panel1.Controls.Add(this.button_Cancel);
			resources.ApplyResources(this.panel1, "panel1");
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
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.button_Cancel, "button_Cancel");
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// label_Header
			// 
			resources.ApplyResources(this.label_Header, "label_Header");
			this.label_Header.Name = "label_Header";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::TELLETIA.Lorbevio.DataImporters.Properties.Resources.binary;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// checkBox_CreateMissingRecordings
			// 
			resources.ApplyResources(this.checkBox_CreateMissingRecordings, "checkBox_CreateMissingRecordings");
			this.checkBox_CreateMissingRecordings.Checked = true;
			this.checkBox_CreateMissingRecordings.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_CreateMissingRecordings.Name = "checkBox_CreateMissingRecordings";
			this.checkBox_CreateMissingRecordings.UseVisualStyleBackColor = true;
			// 
			// checkBox_CreateMissingAnimals
			// 
			resources.ApplyResources(this.checkBox_CreateMissingAnimals, "checkBox_CreateMissingAnimals");
			this.checkBox_CreateMissingAnimals.Checked = true;
			this.checkBox_CreateMissingAnimals.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_CreateMissingAnimals.Name = "checkBox_CreateMissingAnimals";
			this.checkBox_CreateMissingAnimals.UseVisualStyleBackColor = true;
			// 
			// CISLabResultsImporterOptionsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.checkBox_CreateMissingRecordings);
			this.Controls.Add(this.checkBox_CreateMissingAnimals);
			this.Controls.Add(this.label_Header);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CISLabResultsImporterOptionsForm";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.CheckBox checkBox_CreateMissingRecordings;
		private System.Windows.Forms.CheckBox checkBox_CreateMissingAnimals;
	}
}
