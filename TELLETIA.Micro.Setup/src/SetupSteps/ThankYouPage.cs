using System;
using System.Windows.Forms;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Setup.SetupSteps
{
    /// <summary>
    /// This is the last page of the <see cref="FirstRunWizard"/> wizard; its Finish button closes
    /// the wizard.
    /// </summary>
    public partial class ThankYouPage : UserControl, IWizardPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThankYouPage"/> class.
        /// </summary>
        public ThankYouPage()
        {
            this.InitializeComponent();
            label_Message.Text = LocaleManager.GetUIString("ThankYouPage_Message_TELLETIALorbevio");
        }

        #region IWizardPage Members

        /// <summary>
        /// Gets a value indicating whether this instance is back enabled; the licence and the
        /// activation are already written.
        /// </summary>
        public bool IsBackEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is next enabled.
        /// </summary>
        public bool IsNextEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is cancel enabled.
        /// </summary>
        public bool IsCancelEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// No events are fired as these buttons never get "disabled"
        /// </summary>
        public event EventHandler OnEnableNext
        {
            add { }
            remove { }
        }

        /// <summary>
        /// No events are fired as these buttons never get "disabled"
        /// </summary>
        public event EventHandler OnDisableNext
        {
            add { }
            remove { }
        }

        /// <summary>
        /// No events are fired as these buttons never change
        /// </summary>
        public event EventHandler OnChangeNextButtonText
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is wizard finished.
        /// </summary>
        public bool IsWizardFinished
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the next button text.
        /// </summary>
        public string NextButtonText
        {
            get { return LocaleManager.GetUIString("ThankYouPage_Button_Finish"); }
        }

        /// <summary>
        /// Gets the next page; never called, as Next finishes the wizard on this page.
        /// </summary>
        public IWizardPage GetNextPage()
        {
            return null;
        }

        /// <summary>
        /// Gets the previous page; never called, as Back stays disabled.
        /// </summary>
        public IWizardPage GetPreviousPage()
        {
            return null;
        }

        #endregion
    }
}
