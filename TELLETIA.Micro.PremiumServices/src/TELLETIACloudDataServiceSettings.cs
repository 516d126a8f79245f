/*
 * Holds the cloud account credentials, the environment choice, the account state and a string
 * dictionary of application settings, persisted with BinaryFormatter through the ISerializable
 * members. FromFile reads the settings file and writes defaults when the file is missing or
 * unreadable. FromBackupPackage reads a part with the same name from an Open Packaging package,
 * limiting the types it will deserialize, and marks the instance so that Save writes back into
 * that package. ServerAddress lets an application setting keyed by a server origin redirect any
 * URL built on that origin.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;
using TELLETIA.Micro.Settings;
using System.IO.Packaging;

namespace TELLETIA.Micro.PremiumServices
{
	[ Serializable]
	public class TELLETIACloudDataServiceSettings : ISerializable
	{
		/// <summary>
		/// Not written by GetObjectData, so only FromBackupPackage sets it; a deserialized instance
		/// starts in file mode.
		/// </summary>
		private bool iIsFromBackupPackage;

		/// <summary>
		/// New settings default to the production API root.
		/// </summary>
		public bool IsProductionUser { get; set; } = true;
		public bool Enabled { get; set; }
		public string Name { get; set; } = string.Empty;
		public string Email { get; set; } = string.Empty;
		public string Password { get; set; } = string.Empty;
		public string AccountState { get; set; }
		public string AccountType { get; set; }
		public Dictionary<string,string> Settings { get; set;} = new Dictionary<string, string>();

		string iBackupPackagePath = string.Empty;

		public TELLETIACloudDataServiceSettings() : base() {
		}

		/// <summary>
		/// These names must match the ones the private constructor reads back; the package mode and
		/// path are deliberately left out.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Enabled", this.Enabled);
			info.AddValue("IsProductionUser", this.IsProductionUser);
			info.AddValue("Name", this.Name);
			info.AddValue("Email", this.Email);
			info.AddValue("Password", this.Password);
			info.AddValue("AccountState", this.AccountState);
			info.AddValue("AccountType", this.AccountType);
			info.AddValue("Settings", this.Settings, typeof(Dictionary<string, string>));
		}


        public string GetApplicationSetting(string name)
        {
			// A missing name throws KeyNotFoundException.
			return Settings[name];
        }


        /// <summary>
        /// Gives the address with its server ("https://data.herdcloud.example") replaced by the
        /// application setting of that name, which points it at another machine, such as
        /// "http://127.0.0.1:8080"; without that setting the address is kept.
        /// </summary>
        public string ServerAddress(string address)
        {
            string server = new Uri(address).GetLeftPart(UriPartial.Authority);
            return Settings.ContainsKey(server) ? GetApplicationSetting(server) + address.Substring(server.Length) : address;
        }


        public void DeleteApplicationSetting(string name)
        {
			// Removing a name that is not present does nothing.
			Settings.Remove(name);
        }

        /// <summary>
        /// A stream that lacks any of these names throws SerializationException, which FromFile
        /// turns into fresh defaults.
        /// </summary>
        private TELLETIACloudDataServiceSettings(SerializationInfo info, StreamingContext context)
		{
			this.Enabled = info.GetBoolean("Enabled");
			this.IsProductionUser = info.GetBoolean("IsProductionUser");
			this.Name = info.GetString("Name");
			this.Email = info.GetString("Email");
			this.Password = info.GetString("Password");
			this.AccountState = info.GetString("AccountState");
			this.AccountType = info.GetString("AccountType");
			this.Settings = (Dictionary<string,string>)info.GetValue("Settings", typeof(Dictionary<string, string>));
		}

		/// <summary>
		/// In package mode the old part is deleted and a new one is created, so the content is
		/// replaced rather than appended.
		/// </summary>
		public void Save()
		{
			string FilePath = Paths.GetFolderPath(Paths.FolderPaths.CloudServiceSettingsFile);
			if ( iIsFromBackupPackage)
			{
				Uri partUri = PackUriHelper.CreatePartUri(new Uri(".\\" + Path.GetFileName(FilePath), UriKind.Relative));

				using (Package package = System.IO.Packaging.Package.Open(iBackupPackagePath, FileMode.Open))
				{
					if (package.PartExists(partUri))
						package.DeletePart( partUri );

					PackagePart part = package.CreatePart(partUri, "Application/xml", System.IO.Packaging.CompressionOption.Normal);


					BinaryFormatter bf = new BinaryFormatter();
					bf.Serialize( part.GetStream(), this);
				}
			}
			else
			{
				// FileMode.Create truncates any existing file.
				using (FileStream fs = new FileStream( FilePath, FileMode.Create))
				{
					BinaryFormatter bf = new BinaryFormatter();
					bf.Serialize(fs, this);
					fs.Close();
					fs.Dispose();
				}
			}
		}

		public static TELLETIACloudDataServiceSettings FromFile()
		{
			TELLETIACloudDataServiceSettings settings;
			try {
				string FilePath = Paths.GetFolderPath(Paths.FolderPaths.CloudServiceSettingsFile);
				// A missing file gets defaults that are saved right away, so the file exists on
				// the next load.
				if ( !System.IO.File.Exists( FilePath))
				{
					settings = new TELLETIACloudDataServiceSettings();
					settings.Save();
				}
				else
				{
					using (FileStream fs = new FileStream( FilePath, FileMode.Open))
					{
						BinaryFormatter bf = new BinaryFormatter();
						settings = bf.Deserialize( fs) as TELLETIACloudDataServiceSettings;
						fs.Close();
						fs.Dispose();

						// Data of another type gives defaults here without saving, so the file is
						// left as it was.
						if ( settings == null)
							settings = new TELLETIACloudDataServiceSettings(); 
					}
				}
			} catch {
				// An unreadable file is overwritten with defaults, and the old contents are lost.
				settings = new TELLETIACloudDataServiceSettings();
				settings.Save();
			}
			return settings;
		}

		/// <summary>
		/// There is no catch here, so a package that cannot be opened throws to the caller.
		/// </summary>
		public static TELLETIACloudDataServiceSettings FromBackupPackage( string path)
		{
			bool createNewSettings=false;
			TELLETIACloudDataServiceSettings settings=null;

			string filePath = Paths.GetFolderPath(Paths.FolderPaths.CloudServiceSettingsFile);
			Uri partUri = PackUriHelper.CreatePartUri(new Uri(".\\" + Path.GetFileName( filePath), UriKind.Relative));

			using (Package package = System.IO.Packaging.Package.Open(path, FileMode.Open))
			{
				if (package.PartExists(partUri))
				{
					PackagePart part = package.GetPart(partUri);

					BinaryFormatter bf = new BinaryFormatter();
					// The binder refuses any type that is not on its list, so stray types in the
					// package fail instead of being created.
					bf.Binder = new BackupPackageBinder();

					using ( Stream strm = part.GetStream())
					{
						settings = bf.Deserialize(strm) as TELLETIACloudDataServiceSettings;
					}
				}
			}

			if ( settings == null)
			{
				settings = new TELLETIACloudDataServiceSettings();
				createNewSettings = true;
			}

			// Set after deserialization, because these fields are not serialized.
			settings.iIsFromBackupPackage = true;
			settings.iBackupPackagePath = path;

			// Only newly created defaults are written into the package; loaded settings are left
			// untouched.
			if ( createNewSettings)
				settings.Save();

			return settings;
		}

		private sealed class BackupPackageBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Type.GetType returns null for names it cannot resolve, and those fall through to
				// the exception.
				Type type = Type.GetType(typeName + ", " + assemblyName);
				// The string comparer's type is allowed because Dictionary serializes its comparer
				// along with its entries.
				if (type == typeof(TELLETIACloudDataServiceSettings) || type == typeof(Dictionary<string, string>)
					|| type == typeof(KeyValuePair<string, string>) || type == typeof(KeyValuePair<string, string>[])
					|| type == typeof(string) || (type != null && type == EqualityComparer<string>.Default.GetType()))
					return type;
				throw new SerializationException("Unexpected type in backup package: " + typeName);
			}
		}
	}
}
