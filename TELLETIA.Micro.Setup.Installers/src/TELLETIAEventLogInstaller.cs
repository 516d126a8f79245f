namespace TELLETIA.Micro.Setup.Installers
{
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.Diagnostics;

    /// <summary>
    /// RunInstaller(true) lets InstallUtil and setup custom actions discover this class and run its
    /// Installers collection.
    /// </summary>
    [RunInstaller(true)]
    public class TELLETIAEventLogInstaller : Installer
    {
        
        /// <summary>
        /// One installer per source. A source can belong to only one log, so each source name here
        /// must not be registered under another log on the machine. Only the first eight characters
        /// of a custom log name count, so no two logs here (nor in EventLogWriter) may share them.
        /// </summary>
        private EventLogInstaller iEventLogInstaller;
        private EventLogInstaller iLiveLinkLogInstaller;
        private EventLogInstaller iTaskSchedulerLogInstaller;
        private EventLogInstaller iMovementServicesLogInstaller;
        
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Each child installer is added to Installers, and the base Install and Uninstall act on
        /// that collection.
        /// </summary>
        public TELLETIAEventLogInstaller()
            : base()
        {


            // This call is required by the Designer.
            InitializeComponent();

            // Create an instance of an EventLogInstaller.
            iEventLogInstaller = new EventLogInstaller();

            // Set the source of the event log, to be created.
            iEventLogInstaller.Source = "TELLETIA Lorbevio M5";

            // Set the event log that the source writes entries to.
            iEventLogInstaller.Log = "TELLETIA";


            // Add the event log installer to the Installer collection.
            Installers.Add(iEventLogInstaller);
            
            // Create an instance of an EventLogInstaller.
            iLiveLinkLogInstaller = new EventLogInstaller();

            // Set the source of the event log, to be created.
           iLiveLinkLogInstaller.Source = "TELLETIA Lorbevio M5 - Live Link";

            // Set the event log that the source writes entries to.
            iLiveLinkLogInstaller.Log = "Live Link (TELLETIA)";


            // Add the event log installer to the Installer collection.
            Installers.Add(iLiveLinkLogInstaller);
            
            // Create an instance of an EventLogInstaller.
            iTaskSchedulerLogInstaller = new EventLogInstaller();

            // Set the source of the event log, to be created.
            iTaskSchedulerLogInstaller.Source = "TELLETIA Lorbevio M5 - Task Scheduler";

            // Set the event log that the source writes entries to.
            iTaskSchedulerLogInstaller.Log = "Task Scheduler (TELLETIA)";


            // Add the event log installer to the Installer collection.
            Installers.Add(iTaskSchedulerLogInstaller);

            // Create an instance of an EventLogInstaller.
            iMovementServicesLogInstaller = new EventLogInstaller();

            // Set the source of the event log, to be created.
            iMovementServicesLogInstaller.Source = "TELLETIA Lorbevio M5 - Movement Services";

            // Set the event log that the source writes entries to.
            iMovementServicesLogInstaller.Log = "Movement Services (TELLETIA)";


            // Add the event log installer to the Installer collection.
            Installers.Add(iMovementServicesLogInstaller);
            
        }

        /// <summary>
        /// Registering event sources needs administrative rights, so installation must run
        /// elevated.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            // Without this call none of the four event log installers run, and no source or log is
            // created.
            base.Install(stateSaver);
        }

        /// <summary>
        /// Overrides the Uninstall method.
        /// </summary>
        /// <param name="savedState" type="IDictionary">
        /// <para>
        /// An <see cref="System.Collections.IDictionary" /> that contains the state of the computer before the installer made any changes.
        /// </para>
        /// </param>
        public override void Uninstall(IDictionary savedState)
        {
            // Without this call the child installers' uninstall actions do not run.
            base.Uninstall(savedState);
        }

        /// <summary>
        /// Overrides the Dispose method.
        /// </summary>
        /// <param name="disposing" type="bool">
        /// <para>
        ///    A <see cref="bool" />
        /// </para>
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The null check keeps Dispose from failing if it runs before InitializeComponent has
            // set the container.
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
