using System;
using System.IO;
using System.Windows.Forms;

using TELLETIA.Localization;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Setup.SetupSteps
{
    /// <summary>
    /// This is the product key page of the <see cref="FirstRunWizard"/> wizard. Next is enabled
    /// only while the typed key passes <see cref="LicenceController.CheckProductKey"/>, and only
    /// such a key is written to the licence file.
    /// </summary>
    public partial class ProductKeyPage : UserControl, IWizardPage, IWizardCancelPage
    {
        #region Private Instance Fields
        private LicenceController iLicenceController = new LicenceController();
        /// <summary>
        /// Whether this page wrote the licence file, so that Cancel removes only its own file.
        /// </summary>
        private bool iLicenceFileCreated;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductKeyPage"/> class.
        /// </summary>
        public ProductKeyPage()
        {
            this.InitializeComponent();
            // The box can take the focus only once the wizard shows the page.
            this.Load += delegate { textBox_ProductKey.Focus(); };
        }

        private void textBox_ProductKey_TextChanged(object sender, EventArgs e)
        {
            // Input is uppercased and trimmed before checking, as the keys are printed.
            string productKey = textBox_ProductKey.Text.ToUpper().Trim();
            if (iLicenceController.CheckProductKey(productKey) && iLicenceController.CreateLicenceFile(productKey))
            {
                iLicenceFileCreated = true;
                pictureBox_ProductKeyValidation.Image = TELLETIA.Micro.Setup.Properties.Resources.OK;
                if (this.OnEnableNext != null)
                {
                    this.OnEnableNext(this, EventArgs.Empty);
                }
            }
            else
            {
                pictureBox_ProductKeyValidation.Image = TELLETIA.Micro.Setup.Properties.Resources.Critical;
                if (this.OnDisableNext != null)
                {
                    this.OnDisableNext(this, EventArgs.Empty);
                }
            }
        }

        #region IWizardCancelPage Members

        /// <summary>
        /// Removes the licence file that this page wrote, so a cancelled wizard leaves no licence.
        /// </summary>
        public void Cancel()
        {
            if (iLicenceFileCreated)
            {
                File.Delete(Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile));
            }
        }

        #endregion

        #region IWizardPage Members

        /// <summary>
        /// Gets a value indicating whether this instance is back enabled.
        /// </summary>
        public bool IsBackEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is next enabled; no key is typed yet.
        /// </summary>
        public bool IsNextEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is cancel enabled.
        /// </summary>
        public bool IsCancelEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Occurs when a typed key passes the check.
        /// </summary>
        public event EventHandler OnEnableNext;

        /// <summary>
        /// Occurs when a typed key fails the check.
        /// </summary>
        public event EventHandler OnDisableNext;

        /// <summary>
        /// No events are fired as the button text never changes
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
            get { return LocaleManager.GetUIString("ProductKeyPage_Button_Next"); }
        }

        /// <summary>
        /// Gets the next page; the licence file holds the accepted key by now.
        /// </summary>
        public IWizardPage GetNextPage()
        {
            return new ProductActivationPage();
        }

        /// <summary>
        /// Gets the previous page.
        /// </summary>
        public IWizardPage GetPreviousPage()
        {
            return new ProductEULAPage();
        }

        #endregion
    }
}
