using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using TELLETIA.Micro.Data.Attentions;
using TELLETIA.Micro.Data.Medicines;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// The herd: every animal, the archived animals, the attentions and medicines, and the herd
    /// file they are kept in together with the settings, the groups and the calendar settings.
    /// </summary>
    [Serializable()]
    public class AnimalCollection : ISerializable, IEnumerable<Animal>
    {
        // ArrayLists for storing the animals and the archived animals' information
        private ArrayList iAnimals = new ArrayList();
        private ArrayList iArchivedAnimals = new ArrayList();
        private AttentionCollection iAttentionCollection = new AttentionCollection();
        private MedicineCollection iMedicineCollection = new MedicineCollection();

        [NonSerialized]
        private string iFilePath;
        [NonSerialized]
        private bool iIsBackupPackage;
        [NonSerialized]
        private int iSavesDisabled;

        private AnimalCollection()
        {
        }

        #region Properties
        public int Count
        {
            get { return iAnimals.Count; }
        }

        public Animal this[int index]
        {
            get { return iAnimals[index] as Animal; }
            set
            {
                iAnimals[index] = value;
                Save();
            }
        }

        /// <summary>
        /// Gets the groups, which travel in the herd file.
        /// </summary>
        public GroupCollection Groups
        {
            get { return GroupCollection.Instance; }
        }

        public AttentionCollection AttentionCollection
        {
            get { return iAttentionCollection; }
        }

        public MedicineCollection MedicineCollection
        {
            get { return iMedicineCollection; }
        }

        public ArchivedAnimalInfo[] ArchivedAnimals
        {
            get { return iArchivedAnimals.Cast<ArchivedAnimalInfo>().ToArray(); }
        }

        /// <summary>
        /// Gets the file the herd was opened from: a herd file, or a backup package.
        /// </summary>
        public string FilePath
        {
            get { return iFilePath; }
        }

        /// <summary>
        /// Gets a value telling whether the herd was opened from a backup package (.matrix), in
        /// which the other settings files and the archived animals are parts.
        /// </summary>
        public bool IsBackupPackage
        {
            get { return iIsBackupPackage; }
        }
        #endregion

        #region Animals
        public int Add(Animal animal)
        {
            int index = iAnimals.Add(animal);
            Save();
            return index;
        }

        public void Remove(Animal animal)
        {
            iAnimals.Remove(animal);
            Save();
        }

        public void RemoveAt(int index)
        {
            iAnimals.RemoveAt(index);
            Save();
        }

        /// <summary>
        /// Writes the animal's archive file and keeps its information in the archive list in
        /// place of the animal.
        /// </summary>
        public void Archive(Animal animal)
        {
            iArchivedAnimals.Add(new ArchivedAnimalInfo(animal));
            Remove(animal);
        }

        /// <summary>
        /// Puts an archived animal back in the herd and drops it from the archive list; an archive
        /// file that cannot be read leaves both as they are.
        /// </summary>
        public void Restore(ArchivedAnimalInfo info)
        {
            Animal animal = Animal.RestoreAnimal(info);
            if (animal != null)
            {
                animal.InitialiseAnimalHistoryEventCollection(iMedicineCollection);
                iArchivedAnimals.Remove(info);
                Add(animal);
            }
        }

        /// <summary>
        /// Sorts the animals by brand number: shorter brands first, then character by character.
        /// </summary>
        public void Sort()
        {
            AnimalBrandComparer brands = new AnimalBrandComparer();
            iAnimals.Sort(Comparer<Animal>.Create((x, y) => brands.Compare(x.BrandNumber, y.BrandNumber)));
        }

        /// <summary>
        /// Gets the index of the animal with a brand number or tag code, or -1.
        /// </summary>
        public int IndexOf(string brandOrTag)
        {
            for (int i = 0; i < iAnimals.Count; i++)
            {
                if (this[i].Equals(brandOrTag))
                    return i;
            }
            return -1;
        }

        public int IndexOf(Animal animal)
        {
            return iAnimals.IndexOf(animal);
        }

        public int IndexOf(ShortUniqueID id)
        {
            for (int i = 0; i < iAnimals.Count; i++)
            {
                if (id.Equals(this[i].ShortUniqueID))
                    return i;
            }
            return -1;
        }

        public int IndexOfNationalAnimalNumber(string nationalAnimalNumber)
        {
            for (int i = 0; i < iAnimals.Count; i++)
            {
                if (this[i].NationalAnimalNumber == nationalAnimalNumber)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Adds a male with no brand number yet, for an importer to fill in.
        /// </summary>
        /// <returns>The index of the new male.</returns>
        public int CreateTemporaryMaleAnimal()
        {
            return Add(new MaleAnimal());
        }

        /// <summary>
        /// Gets a value telling whether the animal with this brand number and short unique ID has
        /// been archived.
        /// </summary>
        public bool AnimalIsArchivedAnimal(string brand, ShortUniqueID id)
        {
            return ArchivedAnimals.Any(a => a.BrandNumber == brand && a.Equals(id));
        }

        public IEnumerator<Animal> GetEnumerator()
        {
            return iAnimals.Cast<Animal>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region Herd file
        /// <summary>
        /// Opens a herd file, or a backup package (.matrix) that holds the herd file as a part of
        /// the same name. A path where no file is yet gives an empty herd that is saved there.
        /// </summary>
        public static AnimalCollection Load(string path)
        {
            AnimalCollection animals = new AnimalCollection();
            bool isBackupPackage = string.Equals(Path.GetExtension(path), ".matrix", StringComparison.OrdinalIgnoreCase);
            if (isBackupPackage)
            {
                using (Package package = Package.Open(path, FileMode.Open, FileAccess.Read))
                using (Stream stream = package.GetPart(PackagePartUri).GetStream())
                {
                    animals = (AnimalCollection)NewFormatter().Deserialize(stream);
                }
            }
            else if (File.Exists(path))
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    animals = (AnimalCollection)NewFormatter().Deserialize(stream);
                }
            }
            animals.Groups.InitialiseGroupCollection();
            foreach (Animal a in animals)
                a.InitialiseAnimalHistoryEventCollection(animals.iMedicineCollection);
            animals.iFilePath = path;
            animals.iIsBackupPackage = isBackupPackage;
            return animals;
        }

        private static Uri PackagePartUri
        {
            get { return PackUriHelper.CreatePartUri(new Uri(Path.GetFileName(Paths.GetFolderPath(Paths.FolderPaths.AnimalCollectionFile)), UriKind.Relative)); }
        }

        private static BinaryFormatter NewFormatter()
        {
            return new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File)) { Binder = new AnimalCollectionSerializationBinder() };
        }

        public void DisableSaves()
        {
            iSavesDisabled++;
        }

        /// <summary>
        /// Ends one DisableSaves; the last one saves the changes made in between.
        /// </summary>
        public void EnableSaves()
        {
            if (iSavesDisabled > 0 && --iSavesDisabled == 0)
                Save();
        }

        /// <summary>
        /// Writes the herd file, unless saves are disabled or the herd has no file.
        /// </summary>
        /// <returns>false when the file could not be written.</returns>
        public bool Save()
        {
            if (iSavesDisabled > 0 || string.IsNullOrEmpty(iFilePath))
                return true;

            try
            {
                if (iIsBackupPackage)
                {
                    // A herd opened from a backup package is written back into it.
                    using (Package package = Package.Open(iFilePath, FileMode.Open))
                    {
                        if (package.PartExists(PackagePartUri))
                            package.DeletePart(PackagePartUri);
                        PackagePart part = package.CreatePart(PackagePartUri, "Application/xml", CompressionOption.Normal);
                        using (Stream stream = part.GetStream())
                            NewFormatter().Serialize(stream, this);
                    }
                    return true;
                }
                string copyName = iFilePath + ".tmp";
                using (FileStream fs = new FileStream(copyName, FileMode.Create))
                {
                    NewFormatter().Serialize(fs, this);
                }
                File.Copy(copyName, iFilePath, true);
                File.Delete(copyName);
            }
            catch (Exception e)
            {
                EventLogWriter.WriteEntry(String.Format("CORE: Error in save call for the herd file: {0}\r\nException: {1}", iFilePath, e.ToString()), EventLogEntryType.Error, EventLogWriterSources.AnimalDB);
                return false;
            }
            return true;
        }
        #endregion

        #region ISerializable Members
        private AnimalCollection(SerializationInfo info, StreamingContext context)
        {
            iAnimals = (ArrayList)info.GetValue("iAnimals", typeof(ArrayList));
            // The settings, groups and calendar settings in the file make themselves the current
            // ones as they are read. Parts that older files lack keep their defaults.
            if (info.HasValue("iMedicineCollection"))
                iMedicineCollection = (MedicineCollection)info.GetValue("iMedicineCollection", typeof(MedicineCollection));
            if (info.HasValue("iAttentionCollection"))
                iAttentionCollection = (AttentionCollection)info.GetValue("iAttentionCollection", typeof(AttentionCollection));
            if (info.HasValue("iArchivedAnimals"))
                iArchivedAnimals = (ArrayList)info.GetValue("iArchivedAnimals", typeof(ArrayList));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iAnimals", iAnimals, typeof(ArrayList));
            info.AddValue("iSettings", MicroSettings.Instance, typeof(MicroSettings));
            info.AddValue("iGroups", GroupCollection.Instance, typeof(GroupCollection));
            info.AddValue("iCalendarSettings", AnimalCalendarSettings.Instance, typeof(AnimalCalendarSettings));
            info.AddValue("iMedicineCollection", iMedicineCollection, typeof(MedicineCollection));
            info.AddValue("iAttentionCollection", iAttentionCollection, typeof(AttentionCollection));
            info.AddValue("iArchivedAnimals", iArchivedAnimals, typeof(ArrayList));
        }
        #endregion
    }
}
