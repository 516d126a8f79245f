/*
 * Runs licence checks and, when one fails, shows a FirstRunWizard dialog before the caller
 * continues. Initialise reports its outcome as an InitialisationResult, but a cancelled dialog or
 * an overdue activation throws CancelLoadingException instead of returning.
 */
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Setup
{
    public class Licensing
    {
        public enum InitialisationResult
        {
            Success,
            Failure,
            FileCreatedAndSettingsFormRequired
        }

        public static InitialisationResult Initialise()
        {
            LicenceController controller = new LicenceController();
            // A failed licence file check or a demo version takes the full wizard path, and
            // activation is only checked when neither holds.
            if (!controller.CheckLicenceFile() || LicenceController.IsDemoVersion())
            {
                FirstRunWizard frm = new FirstRunWizard();

                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    throw new CancelLoadingException();
                }
                return InitialisationResult.FileCreatedAndSettingsFormRequired;
            }
            else if (controller.IsActivationRequired())
            {
                FirstRunWizard frm = new FirstRunWizard();
                SetupSteps.ProductActivationPage productPage = new SetupSteps.ProductActivationPage();
                frm.CurrentPage = productPage;
                frm.BackButtonEnabled = false;

                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    throw new CancelLoadingException();
                }
                else if (!controller.CheckProductActivation())
                {
                    // A failed activation is tolerated while DaysUntilActivationRequired is
                    // nonzero, falling through to Success, but at zero loading is cancelled.
                    if (controller.DaysUntilActivationRequired == 0)
                    {
                        throw new CancelLoadingException();
                    }
                }
            }

            return InitialisationResult.Success;
        }
    }
}
