/*
 * Checks a web service for a newer program version, downloads the setup package and hands it to
 * the Windows installer, through static state and events. BeginUpdateCheck sends the system ID,
 * the installed version read from the registry, the animal count and the UI language. The
 * completion handler compares the returned version text with the installed one and raises
 * SoftwareUpdateAvailable, NoSoftwareUpdateAvailable or SoftwareUpdateDownloadFailed.
 * BeginBackgroundUpdateCheck adds an hourly timer that repeats the check. InitiateUpdateDownload
 * saves the package to the temp folder with progress events, then InstallUpdate closes the
 * application and RunInstaller starts msiexec on that same file.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Settings;
using System.Linq;

namespace TELLETIA.Micro.PremiumServices
{
	public abstract class ProgramUpdateChecker
	{
		/// <summary>
		/// Set only by InstallUpdate and never cleared here, so it stays true while the application
		/// shuts down.
		/// </summary>
		private static bool iSoftwareUpdateInProgress;
		public static bool SoftwareUpdateInProgress => iSoftwareUpdateInProgress;

		private static bool iIsBackgroundCheck;
		public static bool IsBackgroundCheck => iIsBackgroundCheck;

		private static bool iCheckInProgress;
		public static bool CheckInProgress => iCheckInProgress;

		private static bool iDownloadInProgress;
		public static bool DownloadInProgress => iDownloadInProgress;

		/// <summary>
		/// Created once by the first BeginBackgroundUpdateCheck and kept for the life of the
		/// process.
		/// </summary>
		private static Timer iBackgroundUpdateCheckTimer;

		public static event EventHandler SoftwareUpdateReadyToInstall;
		public static event EventHandler SoftwareUpdateAvailable;
		public static event EventHandler NoSoftwareUpdateAvailable;
		public static event EventHandler SoftwareUpdateDownloadFailed;

		public static Version GetInstalledVersion()
		{
			try
			{
				// Tries the native registry path first, then the 32-bit view under Wow6432Node.
				RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TELLETIA Agricultural Technology Ltd");
				if (key == null)
					key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\TELLETIA Agricultural Technology Ltd");

				string keyName = "TELLETIA Lorbevio M5 Version";
				// If neither key exists, key is null and the exception drops into the empty catch.
				if (key.GetValueNames().Contains( keyName))
					return new Version(key.GetValue(keyName).ToString());
			}
			catch
			{
			}
			// Missing key, missing value or unparsable text all give 0.0, so any server version
			// above 0.0 counts as newer.
			return new Version();
		}

		public static void BeginBackgroundUpdateCheck( AnimalCollection animals)
		{
			if (iBackgroundUpdateCheckTimer == null)
			{
				// A Windows Forms timer raises Tick on the UI thread, so it needs a running
				// message loop.
				iBackgroundUpdateCheckTimer = new Timer();
				// trigger every hour
				iBackgroundUpdateCheckTimer.Interval = 3600000;
				// The collection is kept in Tag for every later tick; later calls do not replace
				// it, because the timer is built only once.
				iBackgroundUpdateCheckTimer.Tag = animals;
				iBackgroundUpdateCheckTimer.Tick +=new EventHandler(iBackgroundUpdateCheckTimer_Tick);
				iBackgroundUpdateCheckTimer.Start();
			}

			// An immediate check also runs on each call, unless one is already pending.
			if (!iCheckInProgress)
			{
				iIsBackgroundCheck = true;
				BeginUpdateCheck( animals);
				iIsBackgroundCheck = true;
			}
		}

		private static void iBackgroundUpdateCheckTimer_Tick(object sender, EventArgs e)
		{
			// A tick is skipped while an earlier check is still waiting for its reply.
			if (!iCheckInProgress && iBackgroundUpdateCheckTimer.Tag  is AnimalCollection)
			{
				iIsBackgroundCheck = true;
				BeginUpdateCheck(iBackgroundUpdateCheckTimer.Tag  as AnimalCollection);
				iIsBackgroundCheck = true;
			}
		}

		/// <summary>
		/// Only one check runs at a time; a call made while one is pending does nothing.
		/// </summary>
		public static void BeginUpdateCheck( AnimalCollection animals)
		{
			try
			{
				if (!iCheckInProgress)
				{
					// Set before the request starts and cleared on every completion path, or in
					// the catch if starting fails.
					iCheckInProgress = true;

					WebClient request = new WebClient();
					request.DownloadDataCompleted += new DownloadDataCompletedEventHandler(request_DownloadDataCompleted);
					// The host passes through ServerAddress, so an application setting can
					// redirect it. With version 5.0.3, 120 animals and a German UI, the query ends
					// in &v=5.0.3&a=120&lang=de.
					request.DownloadDataAsync(new Uri(TELLETIACloudDataServiceSettings.FromFile().ServerAddress(string.Format("https://data.herdcloud.example/lorbevio/v5.0/update.php?id={0}&v={1}&a={2}&lang={3}",
						LicenceController.GetSystemID(), GetInstalledVersion(), animals.Count, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName))));

					iIsBackgroundCheck = false;
				}
			}
			catch
			{
				// a check that could not start does not block the later ones
				iCheckInProgress = false;
			}
		}

		/// <summary>
		/// Clears the check flag before raising the event, so a handler may start a new check
		/// straight away.
		/// </summary>
		private static void NotifySoftwareUpdateAvailable()
		{
			iCheckInProgress = false;
			if (SoftwareUpdateAvailable != null)
				SoftwareUpdateAvailable.Invoke(null, EventArgs.Empty);
		}

		public static int CurrentPercentage { get; private set; }
		public static event DownloadProgressChangedEventHandler DownloadProgressChanged;
		
		/// <summary>
		/// A second call while a download runs is ignored; each download gets a new client held in
		/// the static request field.
		/// </summary>
		public static void InitiateUpdateDownload()
		{
			if (!iDownloadInProgress)
			{
				iDownloadInProgress = true;
				request = new WebClient();
				CurrentPercentage = 0;

				request.DownloadProgressChanged += new DownloadProgressChangedEventHandler(request_DownloadProgressChanged);
				request.DownloadFileCompleted += new AsyncCompletedEventHandler(request_DownloadFileCompleted);

				// The same temp path and file name that RunInstaller passes to msiexec.
				string downloadFile = Paths.GetFolderPath(Paths.FolderPaths.TempFolder) + @"\TELLETIA.Lorbevio.Setup.msi";

				request.DownloadFileAsync(new Uri(TELLETIACloudDataServiceSettings.FromFile().ServerAddress(@"https://data.herdcloud.example/lorbevio/v5.0/payloads/TELLETIA.Lorbevio.Setup.msi")), downloadFile);
			}
		}

		private static void request_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// Stored before the event is forwarded, so listeners that read CurrentPercentage see
			// the new value.
			CurrentPercentage = e.ProgressPercentage;
			if ( DownloadProgressChanged != null)
				DownloadProgressChanged.Invoke(sender, e);
		}

		private static void request_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
		{
			// a server that could not be reached is a failure, not "no update"
			if (e.Error != null)
			{
				iCheckInProgress = false;
				if (SoftwareUpdateDownloadFailed != null)
					SoftwareUpdateDownloadFailed.Invoke(sender, e);
				return;
			}
			try
			{
				Version currentVersion = GetInstalledVersion();
				// The reply body is a bare version string. For example, "5.1" against an installed
				// 5.0.3 is newer, because the minor part 1 beats 0.
				Version newVersion = new Version(new System.Text.ASCIIEncoding().GetString(e.Result));

				if (newVersion > currentVersion)
				{
					NotifySoftwareUpdateAvailable();
					return;
				}
			}
			catch
			{
			}
			// Reached when the server version is not newer, or when its text fails to parse.
			iCheckInProgress = false;
			if (NoSoftwareUpdateAvailable != null)
				NoSoftwareUpdateAvailable.Invoke(null, EventArgs.Empty);
		}

		private static WebClient request;
		private static void request_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			iDownloadInProgress = false;

			// A cancelled download resets progress to 0 and raises no event.
			if (!e.Cancelled)
			{
				CurrentPercentage = 100;
				if (e.Error == null && SoftwareUpdateReadyToInstall != null)
				{
					SoftwareUpdateReadyToInstall.Invoke(sender, e);
					return;
				}
				else
					if ( SoftwareUpdateDownloadFailed != null)
				{
					SoftwareUpdateDownloadFailed.Invoke(sender, e);
					return;
				}
			}
			else
				CurrentPercentage = 0;
		}

		public static void InstallUpdate()
		{
			iSoftwareUpdateInProgress = true;
			// The flag is set first, so it already reads true while Application.Exit closes the
			// forms.
			Application.Exit();
		}

		public static void RunInstaller()
		{
			System.Diagnostics.Process P = new System.Diagnostics.Process();
			P.StartInfo.FileName = "msiexec";
			P.StartInfo.WorkingDirectory = Paths.GetFolderPath(Paths.FolderPaths.TempFolder);
			// /passive shows only a progress bar and asks no questions; ADDLOCAL=ALL installs
			// every feature locally.
			P.StartInfo.Arguments = string.Format(@" /passive /i ""{0}\TELLETIA.Lorbevio.Setup.msi"" ADDLOCAL=ALL", Paths.GetFolderPath(Paths.FolderPaths.TempFolder));
			P.Start();
		}
	}
}
