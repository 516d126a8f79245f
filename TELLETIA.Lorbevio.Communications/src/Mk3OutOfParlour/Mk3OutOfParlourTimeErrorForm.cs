using System;
using System.Windows.Forms;
using TELLETIA.Lorbevio.Communications.Properties;

namespace TELLETIA.Lorbevio.Communications.Mk3OutOfParlour
{
    /// <summary>
    /// Asks whether to set the Mk3 out-of-parlour control's clock to the computer's (OK does); "ignore in
    /// future" is kept in IgnoreTimeErrorOnOutOfParlour.
    /// </summary>
    public class Mk3OutOfParlourTimeErrorForm : TimeErrorForm
    {
        public Mk3OutOfParlourTimeErrorForm(DateTime timeOnControl) : base(timeOnControl, "Mk3OutOfParlourTimeErrorForm")
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Settings.Default.IgnoreTimeErrorOnOutOfParlour = IgnoreInFuture;
            Settings.Default.Save();
            base.OnFormClosed(e);
        }
    }
}
