/*
 * Lists each control that answered by host name, or a localised unknown-name text, and address, in
 * the same order as the event's MicroIPAddresses, so a list index picks the matching host. OK
 * writes the pick into the shared event arguments, and closing the form by any route then sets
 * Cancel from whether a pick was made.
 */
using System;
using System.Windows.Forms;
using TELLETIA.Localization;
using TELLETIA.Lorbevio.Communications;

namespace TELLETIA.Lorbevio
{
    /// <summary>
    /// Asks which of the Micro M5 controls that answered on the network to use: OK sets the
    /// event's MicroToUse, and closing the form without one sets its Cancel.
    /// </summary>
    public partial class MultipleMicroChoiceForm : Form
    {
        private readonly MultipleMicroControlsFoundEventArgs iChoice;

        public MultipleMicroChoiceForm(MultipleMicroControlsFoundEventArgs choice)
        {
            InitializeComponent();
            button_OK.Text = LocaleManager.GetUIString("Button_Text_Ok");
            button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Cancel");
            iChoice = choice;
            // Items are added in MicroIPAddresses order, which button_OK_Click relies on to map
            // SelectedIndex straight back to a host.
            foreach (MicroHostInformation host in choice.MicroIPAddresses)
                listBox_ComputerList.Items.Add((string.IsNullOrEmpty(host.HostName) ? LocaleManager.GetUIString("MultipleMicroChoiceForm_ComputerList_UnknownHostName") : host.HostName) + " (" + host.Address + ")");
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // With nothing selected the index is -1; a warning is shown and the form stays open.
            if (listBox_ComputerList.SelectedIndex < 0)
            {
                MessageBox.Show(this, LocaleManager.GetUIString("MultipleMicroChoiceForm_Error_NoSelection"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            iChoice.MicroToUse = iChoice.MicroIPAddresses[listBox_ComputerList.SelectedIndex];
            // Setting DialogResult closes the modal form, which raises FormClosed.
            DialogResult = DialogResult.OK;
        }

        private void MultipleMicroChoiceForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancel is true only while MicroToUse is still null, so Cancel, Escape or the close
            // box all cancel.
            iChoice.Cancel = iChoice.MicroToUse == null;
        }
    }
}
