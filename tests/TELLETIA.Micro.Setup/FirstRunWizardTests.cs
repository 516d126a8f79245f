using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TELLETIA.Micro.Settings;
using TELLETIA.Micro.Setup;
using TELLETIA.Micro.Setup.SetupSteps;
using Xunit;

namespace TELLETIA.Tests
{
    public class FirstRunWizardTests
    {
        /// <summary>
        /// Started with no licence, the wizard opens on the welcome page, Next leads to the EULA and
        /// "I agree" to the product key page, where no key or a refused key keeps Next disabled;
        /// Cancel asks, No stays and Yes ends start-up. Timers on the wizard's own message loop
        /// press its buttons and answer the confirmation box as a user would (Mono fires a timer
        /// while another timer's tick waits in the box's modal loop, but not its own).
        /// </summary>
        [Fact]
        public void Initialise_WithoutLicence_StopsAtProductKeyPageAndCancelRefusesStart()
        {
            string licenceFile = Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile);
            File.Delete(licenceFile);
            var seen = new List<string>();
            var answers = new Queue<string>(new[] { "No", "Yes" });
            Exception failure = null;
            int step = 0, ticks = 0;

            var user = new Timer { Interval = 50 };
            user.Tick += delegate
            {
                FirstRunWizard wizard = Application.OpenForms.OfType<FirstRunWizard>().FirstOrDefault();
                if (wizard == null || step == 4)
                {
                    return;
                }
                Control page = (Control)wizard.CurrentPage;
                seen.Add(page.GetType().Name + (wizard.NextButtonEnabled ? " next" : " no next"));
                if (++step == 3)
                {
                    page.Controls["textBox_ProductKey"].Text = TestSetup.RefusedProductKey;
                    seen.Add("refused key" + (wizard.NextButtonEnabled ? " next" : " no next"));
                }
                ((Button)wizard.Controls[step < 3 ? "button_Next" : "button_Cancel"]).PerformClick();
            };
            var answerer = new Timer { Interval = 50 };
            answerer.Tick += delegate
            {
                try
                {
                    Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is FirstRunWizard));
                    if (question != null)
                    {
                        string answer = answers.Dequeue();
                        question.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == answer).PerformClick();
                    }
                    else if (++ticks > 200)
                    {
                        throw new TimeoutException("The wizard did not close: " + string.Join(", ", seen));
                    }
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                    Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
                }
            };
            user.Start();
            answerer.Start();

            Assert.Throws<CancelLoadingException>(() => Licensing.Initialise());
            user.Dispose();
            answerer.Dispose();

            Assert.Null(failure);
            Assert.Equal(new[] { "WelcomePage next", "ProductEULAPage next", "ProductKeyPage no next", "refused key no next", "ProductKeyPage no next" }, seen);
            Assert.Empty(answers);
            Assert.False(File.Exists(licenceFile));
        }

        /// <summary>
        /// "I agree" shows the product key page with the focus in the key box, so the key can be
        /// typed at once instead of pressing the buttons' mnemonics.
        /// </summary>
        [Fact]
        public void ProductKeyPage_KeyBoxHasTheFocusWhenShown()
        {
            var wizard = new FirstRunWizard();
            wizard.Show();
            Button next = (Button)wizard.Controls["button_Next"];
            next.Focus();
            next.PerformClick();
            next.PerformClick();

            Assert.True(((Control)wizard.CurrentPage).Controls["textBox_ProductKey"].Focused);
            wizard.Close();
        }

        /// <summary>
        /// The thank-you page's Finish closes the wizard with OK, which Licensing takes as done;
        /// Back and Cancel are off there.
        /// </summary>
        [Fact]
        public void ThankYouPage_FinishClosesWizardWithOk()
        {
            var wizard = new FirstRunWizard { CurrentPage = new ThankYouPage() };
            wizard.Show();
            Assert.False(wizard.BackButtonEnabled);
            Assert.False(wizard.Controls["button_Cancel"].Enabled);

            ((Button)wizard.Controls["button_Next"]).PerformClick();

            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            Assert.False(wizard.Visible);
        }
    }
}
