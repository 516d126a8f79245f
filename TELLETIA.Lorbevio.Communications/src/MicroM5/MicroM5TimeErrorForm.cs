using System;
using System.Windows.Forms;
using TELLETIA.Lorbevio.Communications.Properties;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    /// <summary>
    /// Asks whether to set the Micro M5 control's clock to the computer's (OK does); "ignore in
    /// future" is kept in IgnoreTimeErrorOnMicroM5.
    /// </summary>
    public class MicroM5TimeErrorForm : TimeErrorForm
    {
        public MicroM5TimeErrorForm(DateTime timeOnControl) : base(timeOnControl, "MicroM5TimeErrorForm")
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Settings.Default.IgnoreTimeErrorOnMicroM5 = IgnoreInFuture;
            Settings.Default.Save();
            base.OnFormClosed(e);
        }
    }
}
