using System;
using System.Windows.Forms;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Setup.SetupSteps
{
    /// <summary>
    /// This is the first page of the first time use wizard.
    /// </summary>
    public partial class WelcomePage : UserControl, IWizardPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WelcomePage"/> class.
        /// </summary>
        public WelcomePage()
        {
            this.InitializeComponent();
            // The designer text is a format string with {0} as the product name.
            label_Header.Text = string.Format(label_Header.Text, Application.ProductName);
            this.pictureBox1.Image = TELLETIA.Micro.Setup.Properties.Resources.TELLETIALorbevioLogo;
        }

        #region IWizardPage Members

        /// <summary>
        /// Gets a value indicating whether this instance is back enabled; the first page has no
        /// previous page.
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
            get { return true; }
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
            get { return false; }
        }

        /// <summary>
        /// Gets the next button text.
        /// </summary>
        public string NextButtonText
        {
            get { return LocaleManager.GetUIString("WelcomePage_Button_Next"); }
        }

        /// <summary>
        /// Gets the next page.
        /// </summary>
        public IWizardPage GetNextPage()
        {
            return new ProductEULAPage();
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
