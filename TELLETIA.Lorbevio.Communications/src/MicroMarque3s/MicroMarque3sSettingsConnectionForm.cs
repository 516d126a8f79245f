/*
 * Provides a dialog that sends or fetches a list of settings through a downloader object and shows
 * its progress. The constructor picks upload or download wording and wires the start button, the
 * cancel button, closing and load handlers according to the direction. The transfer runs
 * synchronously inside the start button handler, and progress events repaint the label and bar
 * through Application.DoEvents. When initiate is true, the load handler starts the transfer by
 * calling the matching button handler. While a connection is open, cancelling or closing only sets
 * the downloader's cancel flag instead of closing the form.
 */
using TELLETIA.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    public class MicroMarque3sSettingsConnectionForm : ConnectionControl
    {
        /// <summary>
        /// Created once per form in the constructor and shared by every handler, which queries its
        /// connection state and sets its cancel flag.
        /// </summary>
        private MicroMarque3sSettingsDownloader iMicroMarque3sProvider;

        private System.ComponentModel.IContainer components;

        public MicroMarque3sSettingsConnectionForm(System.Collections.Generic.List<MicroMarque3sSetting> settings, CommunicationDirections d, bool initiate, bool delete)
        {
            this.InitializeComponent();
            this.iDirection = d;
            // Both download directions get download wording and handler, and any other direction
            // falls through to upload.
            if (d == CommunicationDirections.Get || d == CommunicationDirections.GetDosCSV)
            {
                this.Text = LocaleManager.GetUIString("MicroMarque3sConnectionForm_Download_Title");              
                this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Download_Header");
                this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Download");
                this.button_Start.Click += new System.EventHandler(this.MicroDownloadButton_Click);
            }
            else
            {
                this.Text = LocaleManager.GetUIString("MicroMarque3sConnectionForm_Upload_Title");
                this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Upload_Header");
                this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Upload");
                this.button_Start.Click += new System.EventHandler(this.MicroUploadButton_Click);
            }

            this.button_Cancel.Click += new System.EventHandler(this.MicroCancelButton_Click);
            this.FormClosing += new FormClosingEventHandler(this.ConnectionControl_FormClosing);
            this.Load += new System.EventHandler(this.ConnectionControl_Load);               

            // The downloader gets the inverse of initiate as its second argument, so it is false
            // whenever the form starts the transfer itself on load.
            this.iMicroMarque3sProvider = new MicroMarque3sSettingsDownloader(settings, !initiate, delete);
            this.iMicroMarque3sProvider.ProgressChanged += new TELLETIA.Lorbevio.Communications.CommunicationsProgressChangedEventHandler(this.iMicroMarque3sProvider_ProgressChanged);

            this.iConnectAndUpload = initiate;
        }

        private void iMicroMarque3sProvider_ProgressChanged(object sender, TELLETIA.Lorbevio.Communications.CommunicationsProgressChangedEventArgs e)
        {
            this.label_Header.Text = e.Description;

            // An indeterminate task switches the bar to marquee, and the range values are left
            // untouched.
            if (e.IndeterminateTaskLength)
            {
                this.progressBar_Progress.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                this.progressBar_Progress.Style = ProgressBarStyle.Continuous;
                this.progressBar_Progress.Minimum = 0;
                this.progressBar_Progress.Maximum = e.Maximum;
                // Progress is capped at the maximum because setting a value above it would throw,
                // so progress 120 of 100 shows 100.
                this.progressBar_Progress.Value = (e.Progress > e.Maximum) ? e.Maximum : e.Progress;
            }

            // The transfer runs on the UI thread, so this pumps messages so that the new text and
            // bar position are painted and the cancel button can be clicked.
            Application.DoEvents();
        }

        private void MicroUploadButton_Click(Object sender, EventArgs e)
        {
            // Start upload.
            this.button_Start.Enabled = false;
            // Lets the disabled start button repaint before the blocking upload begins.
            Application.DoEvents();
            if (!this.iMicroMarque3sProvider.Upload())
            {
                this.pictureBox1.Image = TELLETIA.Lorbevio.Communications.Properties.Resources.error;
            }
            else
            {
                this.pictureBox1.Image = TELLETIA.Lorbevio.Communications.Properties.Resources.clean;
            }

            // The start button stays disabled, so the form can only be closed after a transfer.
            this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
        }

        private void MicroDownloadButton_Click(Object sender, EventArgs e)
        {
            // Start download.
            this.button_Start.Enabled = false;
            Application.DoEvents();
            if (!this.iMicroMarque3sProvider.Download())
            {
                this.pictureBox1.Image = TELLETIA.Lorbevio.Communications.Properties.Resources.error;
            }
            else
            {
                this.pictureBox1.Image = TELLETIA.Lorbevio.Communications.Properties.Resources.clean;
            }

            this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
        }

        private void MicroCancelButton_Click(Object sender, EventArgs e)
        {
            // While connecting or connected, cancel only sets the flag and leaves the form open so
            // the running transfer can stop itself.
            if (this.iMicroMarque3sProvider.IsConnecting || this.iMicroMarque3sProvider.IsConnected)
            {
                this.iMicroMarque3sProvider.Cancel = true;
                this.DialogResult = DialogResult.Cancel;
                this.button_Cancel.Enabled = false;
                this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Label_Canceling");
            }
            else
            {
                // When called from the closing handler, the form is already closing, so Close is
                // not called again.
                if (!(e is FormClosingEventArgs)) this.Close();
            }
        }

        private void ConnectionControl_FormClosing(Object sender, FormClosingEventArgs e)
        {
            if (this.iMicroMarque3sProvider.IsConnected)
            {
                // Closing is refused while connected. The user must close again after the
                // cancellation has taken effect.
                e.Cancel = true;
                this.MicroCancelButton_Click(sender, e);
            }
        }

        private void ConnectionControl_Load(Object sender, EventArgs e)
        {
            // The start handlers are called directly, so the transfer begins as soon as the form
            // loads without a click.
            if (this.iConnectAndUpload)
            {
                this.ShowInTaskbar = true;
                this.ShowIcon = true;
                if (this.iDirection == CommunicationDirections.Get || this.iDirection == CommunicationDirections.GetDosCSV)
                {
                    this.MicroDownloadButton_Click(this, EventArgs.Empty);
                }
                else if (this.iDirection == CommunicationDirections.Send || this.iDirection == CommunicationDirections.SendDosCSV)
                {
                    this.MicroUploadButton_Click(this, EventArgs.Empty);
                }
            }    
        }
        
        /// <summary>
        /// Disposes the designer container only on explicit disposal, not during finalization.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the localized resources for this form between BeginInit and EndInit on the
        /// picture box, with layout suspended.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MicroMarque3sSettingsConnectionForm));
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "MicroMarque3sSettingsConnectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
