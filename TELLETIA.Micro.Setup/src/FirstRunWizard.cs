using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TELLETIA.Localization;

namespace TELLETIA.Micro.Setup
{
    /// <summary>
    /// This form is the master form for the wizard.
    /// Each of the labels to be displayed to the user are passed to a page class,
    /// or is provided directly to an existing control.
    /// </summary>
    public partial class FirstRunWizard : Form
    {
        #region Private Instance Fields
        private TELLETIA.Micro.Setup.SetupSteps.IWizardPage iCurrentPage;
        #endregion
   
        #region Public properties

        /// <summary>
        /// The <see cref="TELLETIA.Micro.Setup.SetupSteps.IWizardPage"/> currently being displayed to the user
        /// </summary>
        public TELLETIA.Micro.Setup.SetupSteps.IWizardPage CurrentPage
        {
            get
            {
                return this.iCurrentPage;
            }
            set
            {
                // Take the outgoing page out of the panel before swapping, so the panel only ever
                // holds one page.
                panel_PageArea.Controls.Remove((UserControl)this.iCurrentPage);
                this.iCurrentPage = value;

                //The logic below determines what buttons are available to the user.
                button_Back.Enabled = value.IsBackEnabled;
                // The buttons take their initial state from the incoming page. After this, the
                // page can change Next only through the events wired below.
                button_Next.Enabled = value.IsNextEnabled;
                button_Cancel.Enabled = value.IsCancelEnabled;

                button_Next.Text = value.NextButtonText;
                // Pages raise these to enable or disable Next, or to relabel it, while they are on
                // screen.
                this.iCurrentPage.OnEnableNext += new EventHandler(this.iCurrentPage_OnEnableNext);
                this.iCurrentPage.OnDisableNext += new EventHandler(this.iCurrentPage_OnDisableNext);
                this.iCurrentPage.OnChangeNextButtonText += new EventHandler(this.iCurrentPage_OnChangeNextButtonText);

                // Every page must derive from UserControl. Otherwise this cast, and the one in the
                // Remove above, throw InvalidCastException.
                panel_PageArea.Controls.Add((UserControl)this.iCurrentPage);
                ((UserControl)this.iCurrentPage).Dock = DockStyle.Fill;

            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Back button is enabled
        /// </summary>
        public bool BackButtonEnabled
        {
            get
            {
                return button_Back.Enabled;
            }
            set
            {
                button_Back.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Next button is enabled
        /// </summary>
        public bool NextButtonEnabled
        {
            get
            {
                return button_Next.Enabled;
            }
            set
            {
                button_Next.Enabled = value;
            }
        }
        #endregion

        #region Events
        
        private void iCurrentPage_OnChangeNextButtonText(object sender, EventArgs e)
        {
            this.button_Next.Text = this.iCurrentPage.NextButtonText;
        }

        private void iCurrentPage_OnDisableNext(object sender, EventArgs e)
        {
            this.button_Next.Enabled = false;
        }

        private void iCurrentPage_OnEnableNext(object sender, EventArgs e)
        {
            this.button_Next.Enabled = true;
        }

        #endregion       
        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="FirstRunWizard"/> class
        /// </summary>
        public FirstRunWizard()
        {
            this.InitializeComponent();
            // This must come after InitializeComponent, because the setter uses the panel and
            // buttons it creates.
            this.CurrentPage = new TELLETIA.Micro.Setup.SetupSteps.WelcomePage();
            // Cancel is the default result. Only the finish path in button_Next_Click sets OK.
            this.DialogResult = DialogResult.Cancel;
            this.Text = Application.ProductName;
            this.Icon = TELLETIA.Micro.Setup.Properties.Resources.lorbevio_gold_icon;
        }
        #endregion

        #region Events

        /// <summary>
        /// On Cancel, check to see if the user really wants to exit
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult confirmation = MessageBox.Show(LocaleManager.GetUIString("FirstRunWizard_ConfirmExitMessage"),
                                                        Application.ProductName,
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Question);

            // Answering No leaves the wizard open on the same page with nothing changed.
            if (confirmation == DialogResult.Yes)
            {
                // Only pages that implement IWizardCancelPage get a chance to clean up, and they
                // do so before the form closes.
                if (this.iCurrentPage is TELLETIA.Micro.Setup.SetupSteps.IWizardCancelPage)
                {
                    ((this.iCurrentPage as TELLETIA.Micro.Setup.SetupSteps.IWizardCancelPage)).Cancel();
                }

                this.Close();
            }
        }

        /// <summary>
        /// On Next Button, the logic is to move to the next page, but if the user is 
        /// on the last page (<see cref="TELLETIA.Micro.Setup.SetupSteps.IWizardPage.IsWizardFinished"/>, the wizard is complete
        /// and the user should be allowed to finalize the wizard.
        /// </summary>
        private void button_Next_Click(object sender, EventArgs e)
        {
            //If we are on the last page, then the "Next" button results in closing the wizard
            if (this.CurrentPage.IsWizardFinished)
            {
                // IsWizardFinished is checked before GetNextPage, so the last page's GetNextPage
                // is never called.
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            //Move to the next page
            try
            {
                CurrentPage = CurrentPage.GetNextPage();
            }
            //The user canceled the load of the next page, need to exit the wizard.
            catch (CancelLoadingException)
            {
                // A cancelled page load closes the wizard with Cancel, so Licensing throws
                // CancelLoadingException.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// On Back, call the <see cref="TELLETIA.Micro.Setup.SetupSteps.IWizardPage.GetPreviousPage"/> method
        /// to get the previous page
        /// </summary>
        private void button_Back_Click(object sender, EventArgs e)
        {
            // There is no check here. A page with no previous page must keep IsBackEnabled false.
            this.CurrentPage = this.CurrentPage.GetPreviousPage();
        }

        #endregion        
    }
}
