using System;
using System.IO;
using System.Linq;

namespace TELLETIA.Micro.Settings
{
    /// <summary>
    /// The program's folders and files, all kept under the user's local application data folder.
    /// </summary>
    public static class Paths
    {
        public enum FolderPaths
        {
            AnimalCollectionFile,
            ArchivedAnimals,
            Backups,
            CheckedInData,
            Export,
            Logs,
            TAUBackupFolder,
            TempFolder,
            CloudServiceSettingsFile,
            LocalApplicationData_Collections,
            TaurusSettings,
            TELLETIALorbevioActivationFile,
            TELLETIALorbevioLicenceFile
        }

        private static string Root
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TELLETIA", "Lorbevio"); }
        }

        /// <summary>
        /// Returns the path of a folder, or of a file for the members that name one. The folder
        /// (or the file's folder) is created when it does not exist.
        /// </summary>
        public static string GetFolderPath(FolderPaths folder)
        {
            switch (folder)
            {
                case FolderPaths.AnimalCollectionFile: return FilePath("AnimalCollection.dat");
                case FolderPaths.CloudServiceSettingsFile: return FilePath("CloudServiceSettings.dat");
                case FolderPaths.LocalApplicationData_Collections: return FilePath("Collections.dat");
                case FolderPaths.TaurusSettings: return FilePath("TaurusSettings.dat");
                case FolderPaths.TELLETIALorbevioActivationFile: return FilePath("Activation.lic");
                case FolderPaths.TELLETIALorbevioLicenceFile: return FilePath("Licence.lic");
                case FolderPaths.ArchivedAnimals: return CheckDirectoryCreate(Path.Combine(Root, "Archived Animals"));
                case FolderPaths.TAUBackupFolder: return CheckDirectoryCreate(Path.Combine(Root, "Backups", "Taurus"));
                case FolderPaths.CheckedInData: return CheckDirectoryCreate(Path.Combine(Root, "Checked In Data"));
                case FolderPaths.TempFolder: return CheckDirectoryCreate(Path.Combine(Root, "Temp"));
                default: return CheckDirectoryCreate(Path.Combine(Root, folder.ToString()));
            }
        }

        private static string FilePath(string fileName)
        {
            return Path.Combine(CheckDirectoryCreate(Root), fileName);
        }

        /// <summary>
        /// Creates the folder when it does not exist, and returns it.
        /// </summary>
        public static string CheckDirectoryCreate(string folder)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        /// <summary>
        /// Deletes the oldest files in the folder that match the pattern, so that no more than
        /// keep of them remain.
        /// </summary>
        public static void PruneOldBackups(string folder, string searchPattern, double keep = 50)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }

            foreach (FileInfo file in new DirectoryInfo(folder).GetFiles(searchPattern)
                .OrderByDescending(f => f.LastWriteTimeUtc).Skip((int)keep))
            {
                file.Delete();
            }
        }
    }
}
