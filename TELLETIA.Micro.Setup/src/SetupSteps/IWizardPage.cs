using System;

namespace TELLETIA.Micro.Setup.SetupSteps
{
    /// <summary>
    /// A page of the <see cref="FirstRunWizard"/>. Every page must also derive from UserControl,
    /// because the wizard puts it in its page area.
    /// </summary>
    public interface IWizardPage
    {
        /// <summary>
        /// Gets a value indicating whether the Back button is enabled while this page is shown.
        /// </summary>
        bool IsBackEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the Next button is enabled when this page is shown.
        /// </summary>
        bool IsNextEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the Cancel button is enabled while this page is shown.
        /// </summary>
        bool IsCancelEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether Next on this page closes the wizard.
        /// </summary>
        bool IsWizardFinished { get; }

        /// <summary>
        /// Gets the text of the Next button.
        /// </summary>
        string NextButtonText { get; }

        /// <summary>
        /// Raised when the page enables Next.
        /// </summary>
        event EventHandler OnEnableNext;

        /// <summary>
        /// Raised when the page disables Next.
        /// </summary>
        event EventHandler OnDisableNext;

        /// <summary>
        /// Raised when <see cref="NextButtonText"/> has changed.
        /// </summary>
        event EventHandler OnChangeNextButtonText;

        /// <summary>
        /// Gets the page that Next leads to. Throws CancelLoadingException to end the wizard.
        /// </summary>
        IWizardPage GetNextPage();

        /// <summary>
        /// Gets the page that Back leads to.
        /// </summary>
        IWizardPage GetPreviousPage();
    }
}
