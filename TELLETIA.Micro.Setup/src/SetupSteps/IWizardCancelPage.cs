namespace TELLETIA.Micro.Setup.SetupSteps
{
    /// <summary>
    /// A wizard page that must clean up when the user cancels the wizard on it.
    /// </summary>
    public interface IWizardCancelPage
    {
        /// <summary>
        /// Undoes what the page has done; called before the wizard closes.
        /// </summary>
        void Cancel();
    }
}
