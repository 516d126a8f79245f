using System;
using System.Windows.Forms;
using TELLETIA.Lorbevio.Communications.Properties;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    /// <summary>
    /// Asks whether to set the Micro Marque 3s control's clock to the computer's (OK does); "ignore in
    /// future" is kept in IgnoreTimeErrorOnMicroMarque3s.
    /// </summary>
    public class MicroMarque3sTimeErrorForm : TimeErrorForm
    {
        public MicroMarque3sTimeErrorForm(DateTime timeOnControl) : base(timeOnControl, "MicroMarque3sTimeErrorForm")
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Settings.Default.IgnoreTimeErrorOnMicroMarque3s = IgnoreInFuture;
            Settings.Default.Save();
            base.OnFormClosed(e);
        }
    }
}
