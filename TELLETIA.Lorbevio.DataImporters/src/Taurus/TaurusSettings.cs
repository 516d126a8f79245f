using System;
using System.IO;
using System.IO.Packaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using TELLETIA.Micro.Data;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// The TAURUS settings
    /// </summary>
    [Serializable]
    public class TaurusSettings : ISerializable
    {
        /// <summary>
        /// Is Taurus Imports enabled?
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Is InPalour Milk tuple enabled?
        /// </summary>
        public bool InParlourMilkEnabled { get; set; }

        /// <summary>
        /// Is In Palour Feed tuple enabled?
        /// </summary>
        public bool InParlourFeedEnabled { get; set; }

        /// <summary>
        /// Is Out Of Parlour Feed tuple enabled?
        /// </summary>
        public bool OutOfParlourFeedEnabled { get; set; }

        /// <summary>
        /// The source file directory, TAURUS1 at the root of the system drive. Mono on Linux
        /// reports no system directory; there the root of the file system stands for the drive.
        /// </summary>
        public string InstallationPath { get; set; } = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory == string.Empty ? "/" : Environment.SystemDirectory), "TAURUS1");

        /// <summary>
        /// Dump all records and data to log file?
        /// </summary>
        public bool Dump { get; set; } = false;

        /// <summary>
        /// Get and set the minimum date for this valid input, before this date input for cows will be ignored.
        /// If this is not set no records will be ignored
        /// </summary>
        public DateTime MinimumDate { get; set; } = DateTime.MinValue;

        /// <summary>
        /// States if the settings is from legacy backup
        /// </summary>
        private bool iIsFromBackupPackage;
        /// <summary>
        /// The path of the backup file the legacy settings are from.
        /// </summary>
        private string iBackupPackagePath = string.Empty;

        private TaurusSettings()
        {
        }

        /// <summary>
        /// Write the settings
        /// </summary>
        /// <param name="info">The serialisation Info collection</param>
        /// <param name="context">The serialisation context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Enabled", this.Enabled);
            info.AddValue("InParlourMilkEnabled", this.InParlourMilkEnabled);
            info.AddValue("InParlourFeedEnabled", this.InParlourFeedEnabled);
            info.AddValue("OutOfParlourFeedEnabled", this.OutOfParlourFeedEnabled);

            info.AddValue("InstallationPath", this.InstallationPath);
            info.AddValue("MinimumDate", this.MinimumDate);
        }

        /// <summary>
        /// Only the three parlour flags are read unconditionally; Enabled, InstallationPath and
        /// MinimumDate are optional so that data written without them still loads, keeping the
        /// property defaults.
        /// </summary>
        private TaurusSettings(SerializationInfo info, StreamingContext context)
        {
            // Restore the settings
            if (info.HasValue("Enabled"))
            {
                this.Enabled = info.GetBoolean("Enabled");
            }
            this.InParlourMilkEnabled = info.GetBoolean("InParlourMilkEnabled");
            this.InParlourFeedEnabled = info.GetBoolean("InParlourFeedEnabled");
            this.OutOfParlourFeedEnabled = info.GetBoolean("OutOfParlourFeedEnabled");

            if (info.HasValue("InstallationPath"))
            {
                this.InstallationPath = info.GetString("InstallationPath");
            }

            if (info.HasValue("MinimumDate"))
            {
                this.MinimumDate = info.GetDateTime("MinimumDate");
            }
        }

        /// <summary>
        /// Saves the TaurusSettings to file
        /// </summary>
        public void Save()
        {
            string filename = Paths.GetFolderPath(Paths.FolderPaths.TaurusSettings);
            // Settings loaded from a backup package are written back into that package, never to
            // the local settings file.
            if (iIsFromBackupPackage)
            {
                // The part URI is built from the local settings file name, so the package part and
                // the local file share one name.
                Uri backupUri = PackUriHelper.CreatePartUri(new Uri(".\\" + Path.GetFileName(filename), UriKind.Relative));

                using (Package backup = Package.Open(iBackupPackagePath, FileMode.Open))
                {
                    if (backup.PartExists(backupUri))
                    {
                        // An existing part is deleted and recreated because a package part cannot
                        // be replaced in place.
                        backup.DeletePart(backupUri);
                    }

                    // The content type says xml, but the part holds BinaryFormatter output.
                    PackagePart part = backup.CreatePart(backupUri, "Application/xml", CompressionOption.Normal);
                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Serialize(part.GetStream(), this);
                }
            }
            else
            {
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                {
                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Serialize(fs, this);
                    fs.Close();
                    fs.Dispose();
                }
            }

        }

        /// <summary>
        /// Loads the TaurusSettings from file - a new settings file is created if non exists
        /// </summary>
        /// <returns>A TaurusSettings</returns>
        public static TaurusSettings FromFile()
        {
            TaurusSettings settings;
            try
            {
                string filename = Paths.GetFolderPath(Paths.FolderPaths.TaurusSettings);
                // A missing file is not an error: defaults are created and written out at once.
                if (!File.Exists(filename))
                {
                    settings = new TaurusSettings();
                    settings.Save();
                }
                else
                {
                    using (FileStream fs = new FileStream(filename, FileMode.Open))
                    {
                        BinaryFormatter binFormat = new BinaryFormatter();
                        // The binder limits deserialisation to TaurusSettings; any other type in
                        // the stream throws, and the catch below falls back to defaults.
                        binFormat.Binder = new TaurusSettingsBinder();
                        settings = binFormat.Deserialize(fs) as TaurusSettings;
                        fs.Close();
                        fs.Dispose();
                        if (settings == null)
                        {
                            settings = new TaurusSettings();
                        }
                    }
                }
            }
            catch
            {
                // Any load failure replaces the stored file with defaults, so unreadable settings
                // are overwritten rather than kept.
                settings = new TaurusSettings();
                settings.Save();
            }

            return settings;
        }

        /// <summary>
        /// Get the Settings from a backup package
        /// </summary>
        /// <param name="path">The path to the backup</param>
        /// <returns>A TaurusSettings</returns>
        public static TaurusSettings FromBackupPackage(string path)
        {
            bool isNew = false;
            TaurusSettings settings = null;
            string filename = Paths.GetFolderPath(Paths.FolderPaths.TaurusSettings);
            Uri backupUri = PackUriHelper.CreatePartUri(new Uri(".\\" + Path.GetFileName(filename), UriKind.Relative));

            using (Package backup = Package.Open(path, FileMode.Open))
            {
                if (backup.PartExists(backupUri))
                {
                    PackagePart part = backup.GetPart(backupUri);

                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Binder = new TaurusSettingsBinder();
                    using (System.IO.Stream partStream = part.GetStream())
                    {
                        settings = binFormat.Deserialize(partStream) as TaurusSettings;
                    }
                }
            }

            // A missing part yields default settings, which are then saved into the package.
            if (settings == null)
            {
                settings = new TaurusSettings();
                isNew = true;
            }

            // These flags are set before Save so the default settings go into the package and not
            // to the local file.
            settings.iIsFromBackupPackage = true;
            settings.iBackupPackagePath = path;
            if (isNew)
            {
                settings.Save();
            }
            return settings;
        }

        /// <summary>
        /// Restricts deserialisation to the settings type
        /// </summary>
        private sealed class TaurusSettingsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the type name is compared; the assembly name is ignored.
                if (typeName == typeof(TaurusSettings).FullName)
                {
                    return typeof(TaurusSettings);
                }
                throw new SerializationException("Unexpected type " + typeName);
            }
        }
    }
}
