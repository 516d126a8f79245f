/*
 * Runs a dialog that drives one Mk3 out-of-parlour transfer, choosing a download, an
 * attention-list download or an upload from the requested direction and wiring the Start button to
 * the matching handler. Each handler calls the provider synchronously on the UI thread, and the
 * provider's progress events update the header text and progress bar while Application.DoEvents
 * keeps the form painting. Cancel and close requests become a cancel flag on the provider while it
 * is connecting or connected. When created with initiate set, the transfer starts by itself as the
 * form loads.
 */
using System;
using System.Windows.Forms;
using TELLETIA.Micro.Data;
using TELLETIA.Lorbevio.Communications.Properties;

namespace TELLETIA.Lorbevio.Communications.Mk3OutOfParlour
{
	/// <summary>
	/// This class implements the ConnectionControl functionality for Outdoor Parlours with
	/// serial port communications capability with Lorbevio Mk3
	/// </summary>
	public class Mk3OutOfParlourConnectionForm : ConnectionControl
	{
		private Mk3OutOfParlourProvider iOutOfParlourProvider;
		private System.ComponentModel.IContainer components;
		
		public Mk3OutOfParlourConnectionForm(CommunicationDirections d, AnimalCollection c, bool initiate, bool delete) : base()
		{
			InitializeComponent();

			// Set up Text resources
			iDirection = d;
			// Both download directions share one handler; every direction not named in these two
			// checks, including Send, is treated as an upload.
			if (d == CommunicationDirections.Get || d == CommunicationDirections.GetDosCSV)
			{
				this.Text = TELLETIA.Localization.LocaleManager.GetUIString("Mk3OutOfParlourConnectionForm_Download_Title");
				label_Header.Text = TELLETIA.Localization.LocaleManager.GetUIString("ConnectionControl_Download_Header");
				button_Start.Text = TELLETIA.Localization.LocaleManager.GetUIString("Button_Text_Download");
				button_Start.Click += new EventHandler(MicroDownloadButton_Click);
			}
			else if (d == CommunicationDirections.GetOutOfParlourAttentionList)
			{
				this.Text = TELLETIA.Localization.LocaleManager.GetUIString("Mk3OutOfParlourConnectionForm_DownloadAttentionList_Title");
				label_Header.Text = TELLETIA.Localization.LocaleManager.GetUIString("ConnectionControl_Download_Header");
				button_Start.Text = TELLETIA.Localization.LocaleManager.GetUIString("Button_Text_Download");
				button_Start.Click += new EventHandler(MicroDownloadAttentionListButton_Click);
			}
			else
			{
				this.Text = TELLETIA.Localization.LocaleManager.GetUIString("Mk3OutOfParlourConnectionForm_Upload_Title");
				label_Header.Text = TELLETIA.Localization.LocaleManager.GetUIString("ConnectionControl_Upload_Header");
				button_Start.Text = TELLETIA.Localization.LocaleManager.GetUIString("Button_Text_Upload");
				button_Start.Click += new EventHandler(MicroUploadButton_Click);
			}
			button_Cancel.Click += new EventHandler(MicroCancelButton_Click);
			this.FormClosing += new FormClosingEventHandler(ConnectionControl_FormClosing);
			this.Load += new EventHandler(ConnectionControl_Load);
			
			// Instantiate the parlourprovider
			iOutOfParlourProvider = new Mk3OutOfParlourProvider(c, !initiate, delete);
			iOutOfParlourProvider.ProgressChanged += new CommunicationsProgressChangedEventHandler(iOutOfParlourProvider_ProgressChanged);
			
			iAnimalCollection = c;
			// Read by ConnectionControl_Load to decide whether to start the transfer without
			// waiting for a click.
			iConnectAndUpload = initiate;
		}

		/// <summary>
		/// Events without a known length switch the bar to marquee; otherwise Maximum and Progress
		/// are copied straight in, so Progress must lie between 0 and Maximum or setting Value
		/// throws.
		/// </summary>
		private void iOutOfParlourProvider_ProgressChanged(object sender, CommunicationsProgressChangedEventArgs e)
		{
			this.label_Header.Text = e.Description;
			if (e.IndeterminateTaskLength)
			{
				this.progressBar_Progress.Style = ProgressBarStyle.Marquee;
			}
			else
			{
				this.progressBar_Progress.Style = ProgressBarStyle.Continuous;
				this.progressBar_Progress.Minimum = 0;
				this.progressBar_Progress.Maximum = e.Maximum;
				this.progressBar_Progress.Value = e.Progress;
			}
			// Lets the form repaint and take clicks while the provider call blocks the UI thread.
			Application.DoEvents();
		}

		private void MicroUploadButton_Click(object sender, EventArgs e)
		{
			// Disabling Start before pumping messages stops a second click from starting another
			// transfer while this one runs.
			this.button_Start.Enabled = false;
			Application.DoEvents();
			if (!iOutOfParlourProvider.Upload())
			{
				pictureBox1.Image = Resources.error;
			}
			else
			{
				pictureBox1.Image = Resources.clean;
			}

			// Once the transfer ends, the Cancel button is relabelled as a Close button.
			this.button_Cancel.Text = TELLETIA.Localization.LocaleManager.GetUIString("Button_Text_Close");
		}

		private void MicroDownloadButton_Click(object sender, EventArgs e)
		{
			this.button_Start.Enabled = false;
			Application.DoEvents();
			// The device is emptied first; because of short-circuiting a failed Delete skips
			// Download, and either failure shows the error image.
			if (!iOutOfParlourProvider.Delete() || !iOutOfParlourProvider.Download())
			{
				pictureBox1.Image = Resources.error;
			}
			else
			{
				pictureBox1.Image = Resources.clean;
			}
			this.button_Cancel.Text = TELLETIA.Localization.LocaleManager.GetUIString("Button_Text_Close");
		}

		private void MicroDownloadAttentionListButton_Click(object sender, EventArgs e)
		{
			this.button_Start.Enabled = false;
			Application.DoEvents();
			if (!iOutOfParlourProvider.DownloadAttentionList())
			{
				pictureBox1.Image = Resources.error;
			}
			else
			{
				pictureBox1.Image = Resources.clean;
			}
			this.button_Cancel.Text = TELLETIA.Localization.LocaleManager.GetUIString("Button_Text_Close");
		}

		private void MicroCancelButton_Click(object sender, EventArgs e)
		{
			// While a transfer is connecting or connected, the click only raises the provider's
			// Cancel flag and disables the button instead of closing.
			if (iOutOfParlourProvider.IsConnecting || iOutOfParlourProvider.IsConnected)
			{
				iOutOfParlourProvider.Cancel = true;
				this.DialogResult = DialogResult.Cancel;
				this.button_Cancel.Enabled = false;
				this.label_Header.Text = TELLETIA.Localization.LocaleManager.GetUIString("ConnectionControl_Label_Canceling");
			}
			else if (!(e is FormClosingEventArgs))
			{
				// With no transfer under way the button simply closes the dialog; a
				// FormClosingEventArgs caller does not trigger Close.
				this.Close();
			}
		}

		private void ConnectionControl_FormClosing(object sender, FormClosingEventArgs e)
		{
			// While the provider is connected a close attempt becomes a cancel request instead.
			if (iOutOfParlourProvider.IsConnected)
			{
				e.Cancel = true;
				MicroCancelButton_Click(sender, e);
			}
		}

		private void ConnectionControl_Load(object sender, EventArgs e)
		{
			// Only the Get, GetDosCSV, Send and SendDosCSV directions start automatically; an
			// attention-list form still waits for Start.
			if (iConnectAndUpload)
			{
				ShowInTaskbar = true;
				ShowIcon = true;
				if (iDirection == CommunicationDirections.Get || iDirection == CommunicationDirections.GetDosCSV)
				{
					MicroDownloadButton_Click(this, EventArgs.Empty);
				}
				else if (iDirection == CommunicationDirections.Send || iDirection == CommunicationDirections.SendDosCSV)
				{
					MicroUploadButton_Click(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Frees the designer components container before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mk3OutOfParlourConnectionForm));
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.Name = "Mk3OutOfParlourConnectionForm";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
