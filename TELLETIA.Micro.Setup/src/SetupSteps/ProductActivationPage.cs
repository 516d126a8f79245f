using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;

using TELLETIA.Localization;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Setup.SetupSteps
{
    /// <summary>
    /// This is the product activation page of the <see cref="FirstRunWizard"/> wizard
    /// </summary>
    public partial class ProductActivationPage : UserControl, IWizardPage
    {
        #region Private Instance Fields
        /// <summary>
        /// Field initializers run before the constructor body, so the controller is ready when the
        /// introduction label is formatted.
        /// </summary>
        private TELLETIA.Micro.Settings.LicenceController iLicenceController = new TELLETIA.Micro.Settings.LicenceController();
        /// <summary>
        /// Next starts out labelled as a skip. CheckButtonDisplay relabels it once a valid
        /// activation key is entered.
        /// </summary>
        private string iNextButtonText = LocaleManager.GetUIString("ProductActivationPage_Button_Skip");
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductActivationPage"/>
        /// class.
        /// </summary>
        public ProductActivationPage()
        {
            this.InitializeComponent();
            // Loads the activation file's date, which DaysUntilActivationRequired reads; on the
            // full wizard's path nothing has loaded it yet.
            iLicenceController.CheckProductActivation();
            // The designer text is a format string: {0} is the days left before activation is
            // required and {1} is the product name. Translated resources must keep both
            // placeholders, and a stray brace throws FormatException.
            label_IntroductionText.Text = string.Format(label_IntroductionText.Text, iLicenceController.DaysUntilActivationRequired, Application.ProductName);
            // {0} is the product key and {1} is the system ID, so the user can request a code by
            // hand.
            label_ManualInput.Text = string.Format(label_ManualInput.Text, LicenceController.GetProductKey(), LicenceController.GetSystemID());
            // The box can take the focus only once the wizard shows the page.
            this.Load += delegate { textBox_ProductActivationKey.Focus(); };
        }

        private void CheckButtonDisplay()
        {
            // Input is uppercased and spaces are removed before checking, so "ab 12 cd" is checked
            // as "AB12CD". Other separators are kept.
            string activationKey = textBox_ProductActivationKey.Text.ToUpper().Replace(" ", "");
            if (!iLicenceController.CheckActivationKey(activationKey))
            {
                pictureBox_ActivationKeyValidation.Image = TELLETIA.Micro.Setup.Properties.Resources.Critical;
            }
            else
            {
                pictureBox_ActivationKeyValidation.Image = TELLETIA.Micro.Setup.Properties.Resources.OK;
                // The activation file is written as soon as a key validates. Any later edit that
                // also validates writes it again.
                iLicenceController.CreateActivationFile(activationKey);
                iNextButtonText = LocaleManager.GetUIString("ProductActivationPage_Button_Next");
                this.CallOnEnableNext();
                if (this.OnChangeNextButtonText != null)
                {
                    this.OnChangeNextButtonText(this, EventArgs.Empty);
                }
            }
        }

        private void CallOnDisableNext()
        {
            if (this.OnDisableNext != null)
            {
                this.OnDisableNext(this, EventArgs.Empty);
            }
        }

        private void CallOnEnableNext()
        {
            if (this.OnEnableNext != null)
            {
                this.OnEnableNext(this, EventArgs.Empty);
            }
        }

        private void CallOnChangeNextButtonText()
        {
            if (this.OnChangeNextButtonText != null)
            {
                this.OnChangeNextButtonText(this, EventArgs.Empty);
            }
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
            // While grace days remain, Next is enabled from the start so the user can skip
            // activation. At zero or below, it starts disabled.
            get { return iLicenceController.DaysUntilActivationRequired > 0; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is cancel enabled.
        /// </summary>
        public bool IsCancelEnabled
        {
            get { return true; }
        }

        #region OnEnableNext
        /// <summary>
        /// Occurs when [on enable next].
        /// </summary>
        public event EventHandler OnEnableNext;
        #endregion

        #region OnDisableNext
        /// <summary>
        /// Occurs when [on disable next].
        /// </summary>
        public event EventHandler OnDisableNext;
        #endregion

        #region OnChangeNextButtonText
        /// <summary>
        /// Occurs when [on change next button text].
        /// </summary>
        public event EventHandler OnChangeNextButtonText;
        #endregion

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
            get { return iNextButtonText; }
        }

        /// <summary>
        /// Gets the next page.
        /// </summary>
        public IWizardPage GetNextPage()
        {
            // After activation, or after skipping it, the wizard goes to the thank-you page.
            return new ThankYouPage();
        }

        /// <summary>
        /// Gets the previous page.
        /// </summary>
        public IWizardPage GetPreviousPage()
        {
            // Back returns a new ProductKeyPage, so nothing held by an earlier instance comes with
            // it.
            return new ProductKeyPage();
        }
        #endregion

        private void textBox_ProductKey_TextChanged(object sender, EventArgs e)
        {
            CheckButtonDisplay();
        }
        private void button_InternetActivation_Click(object sender, EventArgs e)
        {
            // Manual entry and the internet button stay hidden while the worker runs. Hiding the
            // button also stops a second RunWorkerAsync, which would throw while the worker is
            // busy.
            label_ManualInput.Visible = false;
            textBox_ProductActivationKey.Visible = false;
            pictureBox_ActivationKeyValidation.Visible = false;
            label_ActivationKey.Visible = false;
            button_InternetActivation.Visible = false;
            label_PleaseWait.Visible = true;
            progressBar_Activating.Visible = true;
            backgroundWorker_ProductActivator.RunWorkerAsync();
        }

        private void backgroundWorker_ProductActivator_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {

                string productKey = TELLETIA.Micro.Settings.LicenceController.GetProductKey();
                string systemId = TELLETIA.Micro.Settings.LicenceController.GetSystemID();
                // If an earlier activation key is still valid, it is sent as oldInfo along with
                // the product key and system ID.
                ProductActivationInfo activationKeyInfo = iLicenceController.GetProductActivationKey();
                string webAddress = string.Empty;

                if (activationKeyInfo.Valid)
                {
                    webAddress = string.Format("https://activation.example/product/v5.0/activate.php?key={0}&id={1}&oldInfo={2}", productKey, systemId, activationKeyInfo.Key);
                }
                else
                {
                    webAddress = string.Format("https://activation.example/product/v5.0/activate.php?key={0}&id={1}", productKey, systemId);
                }
                // Create a request for the URL.
                WebRequest request = WebRequest.Create(webAddress);

                // If required by the server, set the credentials.
                request.Credentials = CredentialCache.DefaultCredentials;

                // Get the response.
                using (WebResponse response = request.GetResponse())
                {
                    // Get the stream containing content returned by the server.
                    using (Stream dataStream = response.GetResponseStream())
                    {
                        // Open the stream using a StreamReader for easy access.
                        using (StreamReader reader = new StreamReader(dataStream))
                        {
                            // Read the content. 
                            // The reply is trimmed, as a trailing line break would fail the check.
                            e.Result = reader.ReadToEnd().Trim().ToUpper();
                            // Cleanup the streams and the response.
                            reader.Close();
                        }
                        dataStream.Close();
                    }
                    response.Close();
                }
            }
            catch
            {
                // Every failure is turned into a non-string result, which the completion handler
                // reports as a failed activation. Because DoWork never throws, reading e.Result
                // there can't throw either.
                e.Result = false;
            }
        }

        private void backgroundWorker_ProductActivator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RunWorkerCompletedEventHandler(backgroundWorker_ProductActivator_RunWorkerCompleted), sender, e);
            }
            else
            {
                // The controls hidden at the start are restored whatever the outcome was.
                label_ManualInput.Visible = true;
                textBox_ProductActivationKey.Visible = true;
                pictureBox_ActivationKeyValidation.Visible = true;
                label_ActivationKey.Visible = true;
                button_InternetActivation.Visible = true;
                label_PleaseWait.Visible = false;
                progressBar_Activating.Visible = false;

                if (e.Result is string)
                {
                    string activationKey = e.Result as string;
                    if (activationKey == "TOO MANY ACTIVATIONS")
                    {
                        MessageBox.Show(LocaleManager.GetUIString("ProductActivationPage_Error_TooManyActivations"), Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else if (iLicenceController.CheckActivationKey(activationKey))
                    {
                        // Setting Text raises TextChanged, which runs CheckButtonDisplay. That
                        // writes the activation file and enables Next.
                        textBox_ProductActivationKey.Text = activationKey;
                        // Both inputs are locked so the accepted key can't be edited or requested
                        // again.
                        button_InternetActivation.Enabled = false;
                        textBox_ProductActivationKey.Enabled = false;
                        label_ManualInput.Text = LocaleManager.GetUIString("ProductActivationPage_Message_ActivationSuccessfull");
                    }
                    else
                    {
                        // Any other reply is a failed activation too.
                        MessageBox.Show(LocaleManager.GetUIString("ProductActivationPage_Error_ActivationFailed"), Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else
                {
                    MessageBox.Show(LocaleManager.GetUIString("ProductActivationPage_Error_ActivationFailed"), Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }
    }
}
