/*
 * Shows a file's first line and lets the user pick which column holds the national animal number.
 * Import closes the dialog with OK, and Cancel closes it with Cancel. The caller then reads
 * Options.
 */
using System;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    public partial class SpanishTagDataDiskImporterOptionsForm : Form
    {
        /// <summary>
        /// The control counts columns from 1 and the options from 0, so column 2 on screen becomes
        /// index 1.
        /// </summary>
        public SpanishTagDataDiskImporterOptions Options => new SpanishTagDataDiskImporterOptions()
        {
            NationalAnimalNumberColumn = (int)numericUpDown_NationalAnimalNumberColumn.Value - 1
        };

        public SpanishTagDataDiskImporterOptionsForm(string firstLine)
        {
            InitializeComponent();
            label_FileFirstLine.Text = firstLine;
        }

        /// <summary>
        /// Setting DialogResult before Close lets ShowDialog return OK to the caller, which then
        /// reads Options.
        /// </summary>
        private void button_Import_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
