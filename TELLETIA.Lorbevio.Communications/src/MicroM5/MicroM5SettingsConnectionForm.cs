/*
 * Runs one settings or event-log transfer with MicroM5 controllers through its own MicroM5Provider
 * and exposes the results through EventLogEntries and Provider. The constructor binds Start to the
 * handler for the chosen function. When initiate is true, the Load handler starts that transfer
 * without a click. Provider progress events drive the header and bar. Cancel sets the provider's
 * Cancel flag while it is connecting or connected, and closing is held off while it is connected.
 */
using TELLETIA.Lorbevio.Communications.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using TELLETIA.Localization;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{

/// <summary>
/// Dialog for the event log and the controller settings. GetEventLog downloads the event log,
/// GetSettings downloads the settings into the provider and SetSettings uploads the provider's
/// settings; the first two show download text, SetSettings upload text.
/// </summary>
public class MicroM5SettingsConnectionForm : ConnectionControl
{
    /// <summary>
    /// Built in the constructor with no animal collection and all controls; callers read the
    /// transferred data from it after the dialog runs.
    /// </summary>
    private MicroM5Provider m_MicroMarque4Provider;
    /// <summary>
    /// Selects the handler both in the constructor and in ConnectionControl_Load.
    /// </summary>
    private MicroM5SettingsConnectionFormFunctions function;
    private IContainer components;

	public List<MicroM5LogEntry> EventLogEntries
	{
		get
		{
			// Reads straight from the provider on each access, so it reflects whatever the
			// provider holds at that moment.
			return m_MicroMarque4Provider.EventLogEntries;
		}
	}

	/// <summary>
	/// The provider whose MicroM5Control* settings GetSettings fills and SetSettings sends.
	/// </summary>
	public MicroM5Provider Provider
	{
		get
		{
			return m_MicroMarque4Provider;
		}
	}

    /// <summary>
    /// GetEventLog and GetSettings share the download texts and differ only in the Start handler.
    /// Any other function value, SetSettings included, gets the upload texts and handler.
    /// </summary>
    public MicroM5SettingsConnectionForm(MicroM5SettingsConnectionFormFunctions d, Boolean initiate)
    {
        this.InitializeComponent();
        this.function = d;

    	if (d == MicroM5SettingsConnectionFormFunctions.GetEventLog || d == MicroM5SettingsConnectionFormFunctions.GetSettings)
        {
    	    this.Text = LocaleManager.GetUIString("MicroM5ConnectionForm_Download_Title");
            this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Download_Header");
            this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Download");
            if (d == MicroM5SettingsConnectionFormFunctions.GetSettings)
                this.button_Start.Click += new EventHandler(this.MicroDownloadSettingsButton_Click);
            else
                this.button_Start.Click += new EventHandler(this.MicroDownloadEventLogButton_Click);
        }
        else
        {
            this.Text = LocaleManager.GetUIString("MicroM5ConnectionForm_Upload_Title");
            this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Upload_Header");
            this.button_Start.Text = LocaleManager.GetUIString("Button_Text_Upload");
            this.button_Start.Click += new EventHandler(this.MicroUploadButton_Click);
        }


        this.button_Cancel.Click += new EventHandler(this.MicroCancelButton_Click);
        this.FormClosing += new FormClosingEventHandler(ConnectionControl_FormClosing);
        this.Load += new EventHandler(ConnectionControl_Load);

        // initiate goes negated to the provider and is stored in iConnectAndUpload so that Load
        // starts the transfer.
        this.m_MicroMarque4Provider = new MicroM5Provider(null, MicroM5ProviderControls.AllControls, !initiate, false, true);
		m_MicroMarque4Provider.OnMultipleMicrosFound += new MultipleMicroControlsFoundEventHandler(m_MicroMarque4Provider_OnMultipleMicrosFound);
        this.m_MicroMarque4Provider.ProgressChanged += new CommunicationsProgressChangedEventHandler(this.m_MicroMarque4Provider_ProgressChanged);
        this.iConnectAndUpload = initiate;
    }

	private void m_MicroMarque4Provider_OnMultipleMicrosFound(object sender, MultipleMicroControlsFoundEventArgs e)
	{
		// Re-raises the provider's event with this form as sender; with no subscribers it is
		// dropped.
		if (OnMultipleMicrosFound != null) OnMultipleMicrosFound(this, e);
	}

	public event MultipleMicroControlsFoundEventHandler OnMultipleMicrosFound;
    // -----------------------------
    // COMMUNICATION ROUTINES  BEGIN
    // -----------------------------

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
            // Progress is clamped to Maximum, so Progress 120 with Maximum 100 sets 100; a
            // ProgressBar throws when Value exceeds Maximum.
            this.progressBar_Progress.Value = e.Progress > e.Maximum ? e.Maximum : e.Progress;
        }
        // Pumps window messages so the header and bar repaint and queued clicks such as Cancel are
        // handled while the synchronous provider call runs.
        Application.DoEvents();
    }

    // -----------------------------
    // COMMUNICATION ROUTINES  END
    // -----------------------------

    private void MicroUploadButton_Click(object sender, EventArgs e)
    {
        // Start is disabled and drawn before the blocking call, so clicks on it during the
        // transfer are ignored.
        this.button_Start.Enabled = false;
        Application.DoEvents();

        // Any false result, a user cancel included, shows the error image.
        if (!this.m_MicroMarque4Provider.UploadMicroM5ControlSettings()) pictureBox1.Image = Resources.error;
        else pictureBox1.Image = Resources.clean;
        // The button now reads Close, and its click closes the form once the provider is neither
        // connecting nor connected.
        this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

    private void MicroDownloadEventLogButton_Click(object sender, EventArgs e)
    {
        this.button_Start.Enabled = false;
        Application.DoEvents();

        if (!this.m_MicroMarque4Provider.DownloadEventLog()) pictureBox1.Image = Resources.error;
        else pictureBox1.Image = Resources.clean;
        this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

    private void MicroDownloadSettingsButton_Click(object sender, EventArgs e)
    {
        this.button_Start.Enabled = false;
        Application.DoEvents();

        if (!this.m_MicroMarque4Provider.DownloadMicroM5ControlSettings()) pictureBox1.Image = Resources.error;
        else pictureBox1.Image = Resources.clean;
        this.button_Cancel.Text = LocaleManager.GetUIString("Button_Text_Close");
    }

    private void MicroCancelButton_Click(object sender, EventArgs e)
    {
        // Only an active provider is asked to stop; the button is disabled so the request is made
        // once, and the header shows the canceling text.
        if (this.m_MicroMarque4Provider.IsConnecting || this.m_MicroMarque4Provider.IsConnected)
        {
            this.m_MicroMarque4Provider.Cancel = true;
            this.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Enabled = false;
            this.label_Header.Text = LocaleManager.GetUIString("ConnectionControl_Label_Canceling");
        }
        else if (!(e is FormClosingEventArgs)) this.Close();
    }

    private void ConnectionControl_FormClosing(object sender, FormClosingEventArgs e)
    {
        // A close while connected is turned into a cancel request, and the FormClosingEventArgs
        // keep the cancel handler from calling Close again.
        if (this.m_MicroMarque4Provider.IsConnected)
        {
            e.Cancel = true;
            this.MicroCancelButton_Click(sender, e);
        }
    }

    private void ConnectionControl_Load(object sender, EventArgs e)
    {
        // Runs only when initiate was true, calling the same handler that Start would run for each
        // of the three functions.
        if (this.iConnectAndUpload)
        {
            this.ShowInTaskbar = true;
            this.ShowIcon = true;
            if (function == MicroM5SettingsConnectionFormFunctions.GetEventLog)
            {
    			MicroDownloadEventLogButton_Click(this, System.EventArgs.Empty);
            }
			else if (function == MicroM5SettingsConnectionFormFunctions.GetSettings)
			{
				MicroDownloadSettingsButton_Click(this, System.EventArgs.Empty);
			}
			else if (function == MicroM5SettingsConnectionFormFunctions.SetSettings)
			{
                MicroUploadButton_Click(this, System.EventArgs.Empty);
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MicroM5SettingsConnectionForm));
        ((ISupportInitialize)(this.pictureBox1)).BeginInit();
        this.SuspendLayout();
        resources.ApplyResources(this, "$this");
        this.Name = "MicroMarque3sSettingsConnectionForm";
        ((ISupportInitialize)(this.pictureBox1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}
