using System;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters {
	/// <summary>
	/// Form to configure options for importing in CIS Lab Results files.
	/// </summary>
	public partial class CISLabResultsImporterOptionsForm : Form {
		/// <summary>
		/// Options chosen for configuring import.
		/// </summary>
		public CISLabResultsImporterOptions Options {
			// Options are read after ShowDialog returns. A modal form closed with Close is hidden
			// rather than disposed, so the check boxes still hold the user's choice.
			get {
				return new CISLabResultsImporterOptions() {
					CreateAnimals = this.checkBox_CreateMissingAnimals.Checked,
					CreateMilkRecordings = this.checkBox_CreateMissingRecordings.Checked
				};
			}
		}

		/// <summary>
		/// Initialized the new instance of the <see cref="CISLabResultsImporterOptionsForm"/> class.
		/// </summary>
		public CISLabResultsImporterOptionsForm() {
			InitializeComponent();
		}

		/// <summary>
		/// Handles the click event of the Import button.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void button_Import_Click(object sender, EventArgs e) {
			// ShowDialog returns this value, and ShowOptionsDialog hands back options only for OK.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Handles the click event of the Cancel button.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void button_Cancel_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
