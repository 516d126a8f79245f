/*
 * Lets the user choose which columns of a comma-separated file hold each field, with the first
 * line of the file shown and used to guess defaults. The constructor splits that line on commas
 * and preselects the tag code and cow number columns. The buttons set DialogResult and close the
 * form, after which Options reads the controls.
 */
using System;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters
{
    public partial class TagDataDiskImporterOptionsForm : Form
    {
        /// <summary>
        /// Builds a new object on each read, turning the 1-based column shown to the user into a
        /// zero-based index, so 1 becomes 0; optional columns keep their number even when
        /// unchecked.
        /// </summary>
        public TagDataDiskImporterOptions Options => new TagDataDiskImporterOptions()
        {
            CowNumberColumn = (int)numericUpDown_CowNumberColumn.Value-1,
            TagCodeColumn = (int)numericUpDown_TagNumberColumn.Value-1,
            UseNationalAnimalNumberColumn = checkBox_NationalAnimalNumber.Checked,
            NationalAnimalNumberColumn = (int)numericUpDown_NationalAnimalNumber.Value-1,
            UseGroupNumberColumn = checkBox_GroupNumber.Checked,
            GroupNumberColumn = (int)numericUpDown_GroupNumber.Value-1,
            UseBirthDateColumn = checkBox_BirthDate.Checked,
            BirthDateColumn = (int)numericUpDown_BirthDate.Value-1,
            
        };

        public TagDataDiskImporterOptionsForm(string firstLine)
        {
            InitializeComponent();
            label_FileFirstLine.Text = firstLine;

            // If a search below finds nothing, the designer defaults stay: cow number 1, tag code
            // 2.
            string[] parts = firstLine.Split(',');

            // Search for column with at least 16 characters. This should be the tag code.
            for (int i = 0; i < parts.Length; i++)
            {
                // The first field of 16 or more characters wins; for "12,ABCDEFGHIJKLMNOP" that is
                // index 1, shown as 2.
                if (parts[i].Length >= 16)
                {
                    numericUpDown_TagNumberColumn.Value = i+1;
                    break;
                }
            }

            // Search for a column with at most four digits. This should be the cow number.
            for (int i = 0; i < parts.Length; i++)
            {
                // Requires a short integer; "-12" also passes, being three characters that parse.
                if (parts[i].Length <= 4 && int.TryParse(parts[i], out var _))
                {
                    numericUpDown_CowNumberColumn.Value = i + 1;
                    break;
                }
            }
        }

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

        private void checkBox_NationalAnimalNumber_CheckedChanged(object sender, EventArgs e)
        {
            // Only a checked column can have its number edited.
            numericUpDown_NationalAnimalNumber.Enabled = checkBox_NationalAnimalNumber.Checked;
        }

        private void checkBox_GroupNumber_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDown_GroupNumber.Enabled = checkBox_GroupNumber.Checked;
        }

        private void checkBox_BirthDate_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDown_BirthDate.Enabled = checkBox_BirthDate.Checked;
        }
    }
}
