/*
 * Drives one MicroMarque3s transfer from a dialog. The constructor picks the title, header text
 * and Start handler from the communication direction, and builds a MicroMarque3sProvider over the
 * animal collection. Start, or form load when initiate was set, calls the provider's Download,
 * Upload or UploadWarningFlags synchronously while its ProgressChanged events update the header
 * and progress bar. The result picks the error or clean image, and Cancel becomes Close. Cancel
 * and form closing both go through MicroCancelButton_Click, which asks a busy provider to stop
 * instead of closing.
 */
using System;
using System.Windows.Forms;
using TELLETIA.Lorbevio.Communications.Properties;
using TELLETIA.Localization;
using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s {
  /// <summary>
  ///  Handles the communication between the MicroMarque3s and Lorbevio.
  /// </summary>
  public partial class MicroMarque3sConnectionForm : ConnectionControl {

    private MicroMarque3sProvider iMicroMarque3sProvider = null;

    public MicroMarque3sConnectionForm(CommunicationDirections d,
                                       AnimalCollection c,
                                       bool initiate,
                                       bool delete)
      : base() {
      this.InitializeComponent();

      iDirection = d;
      if (d == CommunicationDirections.Get || d == CommunicationDirections.GetDosCSV) {
        this.Text = LocaleManager.GetUIString("MicroMarque3sConnectionForm_Download_Title");
        this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Download_Header");
        this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Download");
        this.button_Start.Click += MicroDownloadButton_Click;
      } else if (d == CommunicationDirections.SendWarningFlags) {
        this.Text = LocaleManager.GetUIString("MicroMarque3sConnectionForm_Upload_Title");
        this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Upload_Header");
        this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Upload");
        this.button_Start.Click += MicroUploadWarningFlagsButton_Click;
      } else {
        // Every direction other than Get, GetDosCSV and SendWarningFlags, including Send and
        // SendDosCSV, gets the plain upload handler.
        this.Text = LocaleManager.GetUIString("MicroMarque3sConnectionForm_Upload_Title");
        this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Upload_Header");
        this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Upload");
        this.button_Start.Click += MicroUploadButton_Click;
      }
      this.button_Cancel.Click += MicroCancelButton_Click;
      this.FormClosing += ConnectionControl_FormClosing;
      this.Load += ConnectionControl_Load;

      iAnimalCollection = c;
      // The provider gets the negation of initiate; initiate itself is kept so the Load handler
      // can start the transfer without a click.
      iMicroMarque3sProvider = new MicroMarque3sProvider(c, !initiate, delete);
      iMicroMarque3sProvider.ProgressChanged += iMicroMarque3sProvider_ProgressChanged;
      iConnectAndUpload = initiate;
    }

    private void iMicroMarque3sProvider_ProgressChanged(object sender, CommunicationsProgressChangedEventArgs e) {
      this.label_Header.Text = e.Description;
      if (e.IndeterminateTaskLength) {
        this.progressBar_Progress.Style = ProgressBarStyle.Marquee;
      } else {
        this.progressBar_Progress.Style = ProgressBarStyle.Continuous;
        this.progressBar_Progress.Minimum = 0;
        this.progressBar_Progress.Maximum = e.Maximum;
        // ProgressBar rejects a Value above Maximum, so Progress is clamped: Progress 120 with
        // Maximum 100 sets Value to 100.
        this.progressBar_Progress.Value = e.Progress > e.Maximum ? e.Maximum : e.Progress;
      }
      // The handlers call the provider synchronously, so pumping messages here lets the header and
      // bar repaint before that call returns.
      Application.DoEvents();
    }

    private void MicroUploadWarningFlagsButton_Click(object sender, EventArgs e) {

      //disable the start button.
      this.button_Start.Enabled = false;
      // Lets the disabled button repaint before the blocking call; Start is never re-enabled, so
      // the form runs one transfer.
      Application.DoEvents();

      if (!iMicroMarque3sProvider.UploadWarningFlags()) {
        this.pictureBox1.Image = Resources.error;
      } else {
        this.pictureBox1.Image = Resources.clean;
      }
      this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

    private void MicroUploadButton_Click(object sender, EventArgs e) {

      //disable the start button.
      this.button_Start.Enabled = false;
      Application.DoEvents();

      if (!iMicroMarque3sProvider.Upload()) {
        this.pictureBox1.Image = Resources.error;
      } else {
        this.pictureBox1.Image = Resources.clean;
      }
      this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

    private void MicroDownloadButton_Click(object sender, EventArgs e) {

      //disable the download button.
      this.button_Start.Enabled = false;
      Application.DoEvents();

      // Download runs only if Delete returns true, and a failure of either shows the error image.
      if (iMicroMarque3sProvider.Delete()
        && iMicroMarque3sProvider.Download()) {
        this.pictureBox1.Image = Resources.clean;
      } else {
        this.pictureBox1.Image = Resources.error;
      }
      this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

    private void MicroCancelButton_Click(object sender, EventArgs e) {
      // While the provider is busy, cancel only sets its Cancel flag, marks the dialog cancelled
      // and disables the button, leaving the form open. Otherwise the form closes, except when the
      // call came with FormClosingEventArgs, since the form is then already closing.
      if (iMicroMarque3sProvider.IsConnecting
          || iMicroMarque3sProvider.IsConnected) {
        iMicroMarque3sProvider.Cancel = true;
        this.DialogResult = DialogResult.Cancel;
        this.button_Cancel.Enabled = false;
        this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Label_Canceling");
      } else if (!(e is FormClosingEventArgs)) {
        this.Close();
      }
    }

    private void ConnectionControl_FormClosing(object sender, FormClosingEventArgs e) {
      // Closing while connected is refused and turned into a cancel request.
      if (iMicroMarque3sProvider.IsConnected) {
        e.Cancel = true;
        MicroCancelButton_Click(sender, e);
      }
    }

    private void ConnectionControl_Load(object sender, EventArgs e) {
      // With initiate set, the form shows in the taskbar and starts the handler matching the
      // direction; directions other than the five listed start nothing.
      if (iConnectAndUpload) {
        this.ShowInTaskbar = true;
        this.ShowIcon = true;
        if (iDirection == CommunicationDirections.Get ||
            iDirection == CommunicationDirections.GetDosCSV) {
          MicroDownloadButton_Click(this, EventArgs.Empty);
        } else if (iDirection == CommunicationDirections.Send ||
                   iDirection == CommunicationDirections.SendDosCSV) {
          MicroUploadButton_Click(this, EventArgs.Empty);
        } else if (iDirection == CommunicationDirections.SendWarningFlags) {
          this.MicroUploadWarningFlagsButton_Click(this, EventArgs.Empty);
        }
      }
    }

  }
}
