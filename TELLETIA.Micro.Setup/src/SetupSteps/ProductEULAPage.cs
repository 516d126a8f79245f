using System;
using System.Windows.Forms;
using System.Reflection;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Setup.SetupSteps
{
    /// <summary>
    /// This is the license agreement page of the first time use wizard.
    /// </summary>
    public partial class ProductEULAPage : UserControl, IWizardPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductEULAPage"/> class.
        /// </summary>
        public ProductEULAPage()
        {
            this.InitializeComponent();
            Assembly sysassem = Assembly.GetExecutingAssembly();
            // The resource name must match the embedded RTF's manifest name exactly, spaces
            // included. GetManifestResourceStream returns null if no resource has that name.
            eulaBox.LoadFile(sysassem.GetManifestResourceStream("TELLETIA.Micro.Setup.Resources.Micro Marque 4 EULA.rtf"), RichTextBoxStreamType.RichText);
            // The designer text is a format string with {0} as the product name.
            label_EULATitle.Text = string.Format(label_EULATitle.Text, Application.ProductName);
            this.pictureBox1.Image = TELLETIA.Micro.Setup.Properties.Resources.TELLETIALorbevioLogo;
        }

        #region IWizardPage Members

        /// <summary>
        /// Gets a value indicating whether this instance is back enabled.
        /// </summary>
        public bool IsBackEnabled
        {
            get { return true; }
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
            // Next carries the agreement wording. Pressing it is how the user accepts, and it
            // leads straight to product key entry.
            get { return LocaleManager.GetUIString("ProductEULAPage_Button_IAgree"); }
        }

        /// <summary>
        /// Gets the next page.
        /// </summary>
        public IWizardPage GetNextPage()
        {
            return new ProductKeyPage();
        }

        /// <summary>
        /// Gets the previous page.
        /// </summary>
        public IWizardPage GetPreviousPage()
        {
            // Back builds a new WelcomePage each time, so no state is kept between visits.
            return new WelcomePage();
        }

        #endregion
    }
}
