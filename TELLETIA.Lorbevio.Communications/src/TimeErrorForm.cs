using System;
using System.Windows.Forms;
using TELLETIA.Localization;

namespace TELLETIA.Lorbevio.Communications
{
    /// <summary>
    /// The base of the controllers' clock dialogs: shows the control's and the computer's time.
    /// OK asks the provider to set the control's clock; the check box asks it not to ask again.
    /// The texts are the UI strings that start with the dialog's name.
    /// </summary>
    public partial class TimeErrorForm : Form
    {
        protected TimeErrorForm()
        {
            InitializeComponent();
        }

        protected TimeErrorForm(DateTime timeOnControl, string name) : this()
        {
            Text = LocaleManager.GetUIString(name + "_Title");
            label_Header.Text = LocaleManager.GetUIString(name + "_Header");
            label_TimeOnControl.Text = LocaleManager.GetUIString(name + "_Label_TimeOnControl");
            label_TimeOnComputer.Text = LocaleManager.GetUIString(name + "_Label_TimeOncomputer");
            checkBox_IgnoreInFuture.Text = LocaleManager.GetUIString(name + "_CheckBox_IgnoreInFuture");
            label_ControlTime.Text = timeOnControl.ToString();
            label_ComputerTime.Text = DateTime.Now.ToString();
        }

        /// <summary>
        /// Whether the user asked not to be told of a time error again.
        /// </summary>
        public bool IgnoreInFuture => checkBox_IgnoreInFuture.Checked;
    }
}
