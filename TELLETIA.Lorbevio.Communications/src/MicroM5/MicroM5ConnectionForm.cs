/*
 * Runs one animal-data transfer with a MicroM5 controller through a MicroM5Provider that the form
 * creates for itself. The constructor picks the caption, header and Start handler from the
 * direction. When upload is true, the Load handler starts that transfer straight away instead of
 * waiting for a Start click. Each Start handler disables Start, runs the provider call, then shows
 * the error or clean image, and the provider's progress events drive the header and progress bar.
 * Cancel and closing both go through the provider's Cancel flag while it is connected.
 */
using TELLETIA.Lorbevio.Communications.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using TELLETIA.Localization;
using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
public class MicroM5ConnectionForm : ConnectionControl
{
    /// <summary>
    /// Created once in the constructor and used by every handler; its state (IsConnected,
    /// IsConnecting, Cancel) decides what Cancel and closing do.
    /// </summary>
    private MicroM5Provider m_MicroMarque4Provider;
    private IContainer components;

    /// <summary>
    /// The direction selects exactly one Start handler. Get and GetDosCSV download,
    /// SendWarningFlags uploads warning flags, GetOutOfParlourAttentionList downloads the attention
    /// list, and every other direction, Send included, uploads animals.
    /// </summary>
    public MicroM5ConnectionForm(CommunicationDirections direction
		, MicroM5ProviderControls controls
		, AnimalCollection animals
        , Boolean upload
        , Boolean delete)
    {
        this.InitializeComponent();
        this.iDirection = direction;

        if (direction == CommunicationDirections.Get || direction == CommunicationDirections.GetDosCSV)
        {
            this.Text = LocaleManager.GetUIString("MicroM5ConnectionForm_Download_Title");
            this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Download_Header");
            this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Download");
            this.button_Start.Click += new EventHandler(this.MicroDownloadButton_Click);
        }
        else if (direction == CommunicationDirections.SendWarningFlags)
        {
            this.Text = LocaleManager.GetUIString("MicroM5ConnectionForm_Upload_Title");
            this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Upload_Header");
            this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Upload");
            this.button_Start.Click += new System.EventHandler(MicroUploadWarningFlagsButton_Click);
        }
		else if (direction == CommunicationDirections.GetOutOfParlourAttentionList)
		{
			this.Text = LocaleManager.GetUIString("MicroM5ConnectionForm_Download_Title");
			this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Download_Header");
			this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Download");
			this.button_Start.Click += new EventHandler(this.MicroDownloadAttentionListButton_Click);
		}
        else
        {
            this.Text = LocaleManager.GetUIString("MicroM5ConnectionForm_Upload_Title");
            this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Upload_Header");
            this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Upload");
            this.button_Start.Click += new System.EventHandler(MicroUploadButton_Click);
        }

        this.button_Cancel.Click += new EventHandler(this.MicroCancelButton_Click);
        this.FormClosing += new FormClosingEventHandler(ConnectionControl_FormClosing);
        this.Load += new System.EventHandler(ConnectionControl_Load);

        this.iAnimalCollection = animals;
        this.iConnectAndUpload = upload;

        // The upload flag is also stored in iConnectAndUpload for ConnectionControl_Load and is
        // passed negated here. Both events are hooked before any transfer can start, since
        // transfers begin only from Load or a Start click.
        this.m_MicroMarque4Provider = new MicroM5Provider(animals, controls, true, delete, !upload);
		m_MicroMarque4Provider.OnMultipleMicrosFound += new MultipleMicroControlsFoundEventHandler(m_MicroMarque4Provider_OnMultipleMicrosFound);
        this.m_MicroMarque4Provider.ProgressChanged += new CommunicationsProgressChangedEventHandler(m_MicroMarque4Provider_ProgressChanged);
    }

	/// <summary>
	/// For an indeterminate task the bar becomes a marquee and keeps its range. Otherwise it is
	/// rescaled to 0..Maximum on every event, so Maximum 200 with Progress 50 shows a quarter-full
	/// bar.
	/// </summary>
	private void m_MicroMarque4Provider_ProgressChanged(object sender, CommunicationsProgressChangedEventArgs e)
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
		// Pumps pending window messages so the new text and bar are drawn and queued clicks such
		// as Cancel are handled, because the Start handlers call the provider synchronously on the
		// UI thread.
		Application.DoEvents();
	}

	private void m_MicroMarque4Provider_OnMultipleMicrosFound(object sender, MultipleMicroControlsFoundEventArgs e)
	{
		// Re-raises the provider's event with this form as sender; with no subscribers it is
		// dropped.
		if (OnMultipleMicrosFound != null) OnMultipleMicrosFound(this, e);
	}

	public event MultipleMicroControlsFoundEventHandler OnMultipleMicrosFound;

	private void MicroCancelButton_Click(object sender, EventArgs e)
	{
		// Only a connected or connecting provider is asked to stop. The button is disabled so the
		// request is made once from it, and the header shows the canceling text.
		if (this.m_MicroMarque4Provider.IsConnected || m_MicroMarque4Provider.IsConnecting)
		{
			this.m_MicroMarque4Provider.Cancel = true;
			this.DialogResult = DialogResult.Cancel;
			this.button_Cancel.Enabled = false;
			this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Label_Canceling");
		}
        else if (!(e is FormClosingEventArgs)) this.Close();
    }

    private void MicroDownloadButton_Click(object sender, EventArgs e)
    {
        // Start is disabled and the message loop pumped before the blocking provider call, so the
        // button is drawn disabled and clicks on it during the transfer are ignored.
        this.button_Start.Enabled = false;
        Application.DoEvents();

        // A failed download shows the error image only when the user did not cancel; a cancelled
        // download and a successful one both show the clean image.
        if (!this.m_MicroMarque4Provider.Download())
        {
            if (!m_MicroMarque4Provider.Cancel)
            {
                pictureBox1.Image = Resources.error;
            }
            else
            {
                pictureBox1.Image = Resources.clean;
            }
        }
        else pictureBox1.Image = Resources.clean;
        // The button now reads Close, but its click still goes to MicroCancelButton_Click, which
        // closes the form once the provider is neither connected nor connecting.
        this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

	private void MicroDownloadAttentionListButton_Click(object sender, EventArgs e)
	{
		this.button_Start.Enabled = false;
		Application.DoEvents();

		// Unlike the animal download and upload handlers, any false result here shows the error
		// image, cancelled or not.
		if (!this.m_MicroMarque4Provider.DownloadOOPAttentionsList()) pictureBox1.Image = Resources.error;
		else pictureBox1.Image = Resources.clean;
		this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
	}

    private void MicroUploadWarningFlagsButton_Click(object sender, EventArgs e)
    {
        this.button_Start.Enabled = false;
        Application.DoEvents();

        // As with the attention list, a cancelled warning-flag upload also shows the error image.
        if (!this.m_MicroMarque4Provider.UploadWarningFlags()) pictureBox1.Image = Resources.error;
        else pictureBox1.Image = Resources.clean;
        this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

    private void MicroUploadButton_Click(object sender, EventArgs e)
    {
        this.button_Start.Enabled = false;
        Application.DoEvents();

        // Same image rule as MicroDownloadButton_Click: a user cancel is not shown as an error.
        if (!this.m_MicroMarque4Provider.Upload())
        {
            if (!this.m_MicroMarque4Provider.Cancel)
            {
                pictureBox1.Image = Resources.error;
            }
            else
            {
                pictureBox1.Image = Resources.clean;
            }
        }
        else pictureBox1.Image = Resources.clean;
        this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

    private void ConnectionControl_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Closing is held off while the provider is connected. The cancel handler then gets the
        // closing arguments, so it does not call Close again.
        if (this.m_MicroMarque4Provider.IsConnected)
        {
            e.Cancel = true;
            this.MicroCancelButton_Click(sender, e);
        }
    }

    /// <summary>
    /// Starts only Get, GetDosCSV, Send, SendDosCSV and SendWarningFlags without a click; other
    /// directions, GetOutOfParlourAttentionList included, still wait for Start.
    /// </summary>
    private void ConnectionControl_Load(object sender, EventArgs e)
    {
        if (this.iConnectAndUpload)
        {
            this.ShowInTaskbar = true;
            this.ShowIcon = true;
            if (iDirection == CommunicationDirections.Get || iDirection == CommunicationDirections.GetDosCSV)
            {
                MicroDownloadButton_Click(this, System.EventArgs.Empty);
            }
            else if (iDirection == CommunicationDirections.Send || iDirection == CommunicationDirections.SendDosCSV)
            {
                MicroUploadButton_Click(this, System.EventArgs.Empty);
            }
            else if (iDirection == CommunicationDirections.SendWarningFlags)
            {
                MicroUploadWarningFlagsButton_Click(this, System.EventArgs.Empty);
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MicroM5ConnectionForm));
        ((ISupportInitialize)(this.pictureBox1)).BeginInit();
        this.SuspendLayout();
        resources.ApplyResources(this, "$this");
        this.Name = "MicroMarque4ConnectionForm";
        ((ISupportInitialize)(this.pictureBox1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

}
