using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    /// <summary>
    /// The XLSX Options Dialog form
    /// </summary>
    public partial class XLSXOptionsForm : Form
    {
        /// <summary>
        /// Get the filter options from the dialog
        /// </summary>
        public XLSXFileImporterOptions Options => new XLSXFileImporterOptions()
        {
            SheetName = this.comboBoxSheetName.Text.Split(new[] { " {" }, 2, StringSplitOptions.None)[0]
        };

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="SheetNameColumnNamesDict">List of sheets that are contained in the XLSX file and their columns</param>
        public XLSXOptionsForm(Dictionary<string, string> SheetNameColumnNamesDict)
        {
            // Each item shows the sheet name followed by its header columns in braces; Options
            // splits on the first " {" to get the name back.
            this.InitializeComponent();

            foreach (KeyValuePair<string, string> kvp in SheetNameColumnNamesDict)
            { 
                this.comboBoxSheetName.Items.Add(kvp.Key + " {" + kvp.Value + "}");
            }

        }

        /// <summary>
        /// Enable Buttons when a sheet is selected in the dialog box
        /// </summary>
        private void comboBoxSheetName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK stays disabled until a sheet is chosen, so OK always comes with a selection.
            this.buttonOk.Enabled = true;
            this.buttonCancel.Enabled = true;
        }
    }
}
