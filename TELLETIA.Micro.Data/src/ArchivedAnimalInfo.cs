using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO.Packaging;
using System.Runtime.Serialization.Formatters.Binary;

using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
	/// <summary>
	/// Class used to hold information about our archived animals.
	/// </summary>
	[Serializable()]
	public class ArchivedAnimalInfo : IEquatable<ArchivedAnimalInfo>, IEquatable<Guid>, IComparable, IComparable<ArchivedAnimalInfo>, IComparable<Guid>
    {
		#region Properties
		/// <summary>
		/// Gets the brand number.
		/// </summary>
		/// <value>The brand number.</value>
		public string BrandNumber
        {
			get { return iBrandNumber; }
        }

		/// <summary>
		/// Gets the unique identifier.
		/// </summary>
		/// <value>The unique identifier.</value>
		public Guid UniqueIdentifier
        {
			get { return iUniqueIdentifier; }
        }

		/// <summary>
		/// Gets the short unique identifier.
		/// </summary>
		/// <value>The short unique identifier.</value>
		public ShortUniqueID ShortUniqueID
        {
			get { return iShortUniqueID; }
        }
		#endregion

		#region Private Variables
		private string iBrandNumber = string.Empty;
        private Guid iUniqueIdentifier = Guid.Empty;
        private ShortUniqueID iShortUniqueID = ShortUniqueID.Empty;
		#endregion

		/// <summary>
		/// Constructor with 3 arguments
		/// </summary>
		/// <param name="brand">animals brand number</param>
		/// <param name="id">animals unique id</param>
		/// <param name="shortUniqueID">animals short unique ID</param>
		public ArchivedAnimalInfo(string brand, Guid id, ShortUniqueID shortUniqueID)
        {
			iBrandNumber = brand;
			iUniqueIdentifier = id;
			iShortUniqueID = shortUniqueID;
		}

		/// <summary>
		/// Constructor with 1 argument
		/// </summary>
		/// <param name="animal"></param>
		public ArchivedAnimalInfo(Animal animal)
        {
			iBrandNumber = animal.BrandNumber;
			iUniqueIdentifier = animal.UniqueIdentifier;
			iShortUniqueID = animal.ShortUniqueID;
			animal.ArchiveAnimal();
		}

        #region LoadArchivedAnimals()
        /// <summary>
        /// Gets the file name used to save our archived animal's data to.
        /// </summary>
        public string FileName
        {
            get { return string.Format("Animal.{0}.baf", iUniqueIdentifier.ToString()); }
        }

        /// <summary>
        /// Gets the file path used to save our archived animal's data to.
        /// </summary>
        public string FilePath
        {
            get { return Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.ArchivedAnimals), FileName); }
        }

        /// <summary>
        /// Loads an archived animal.
        /// </summary>
        /// <returns>The Animal Information requested</returns>
        public Animal LoadArchivedAnimal()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    using (FileStream stream = new FileStream(FilePath, FileMode.Open))
                    {
                        Animal a = (Animal)new BinaryFormatter() { Binder = new AnimalCollectionSerializationBinder() }.Deserialize(stream);
                        stream.Close();
                        return a;
                    }
                }
            }
            catch (Exception Ex)
            {
                EventLogWriter.WriteEntry(string.Format("CORE: Error in load archived animal: {0}\r\nException: {1}", iBrandNumber, Ex.ToString()), EventLogEntryType.Error, EventLogWriterSources.TELLETIACore);
            }
            return null;
        }

        /// <summary>
        /// Loads the archived animals.
        /// </summary>
        /// <param name="animals">The animal collection.</param>
        /// <param name="archived">The animal list.</param>
        /// <returns>true is all archived are loaded successfully</returns>
        public static bool LoadArchivedAnimals(AnimalCollection animals, List<Animal> archived)
        {
            ArchivedAnimalInfo[] infos = animals.ArchivedAnimals;
            try
            {
                if (animals.IsBackupPackage) // our archives are stored in the .matrix file!
                {
                    using (Package p = System.IO.Packaging.Package.Open(animals.FilePath, System.IO.FileMode.Open))
                    {
                        BinaryFormatter bf = new BinaryFormatter() { Binder = new AnimalCollectionSerializationBinder() };
                        for (int i = 0; i < infos.Length; i++)
                        {
                            System.Uri archiveURI = PackUriHelper.CreatePartUri(new Uri("Archived Animals/" + infos[i].FileName, UriKind.Relative));
                            if (p.PartExists(archiveURI))
                            {
                                using (Stream stream = p.GetPart(archiveURI).GetStream())
                                {
                                    archived.Add(bf.Deserialize(stream) as Animal);
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < infos.Length; i++)
                    {
                        Animal archivedAnimal = infos[i].LoadArchivedAnimal();
                        if (archivedAnimal != null)
                        {
                            archived.Add(archivedAnimal);
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Object Serialization

        /// <summary>
        /// Serialization ctor - Inflate the object
        /// </summary>
        public ArchivedAnimalInfo(SerializationInfo info, StreamingContext context)
        {
            iBrandNumber = info.GetString("iBrandNumber");
            iUniqueIdentifier = (Guid)info.GetValue("iUniqueIdentifier", typeof(Guid));
			iShortUniqueID = (ShortUniqueID)info.GetValue("iShortUniqueID", typeof(ShortUniqueID));
        }

        /// <summary>
        /// Serialization function - Deflate the object
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iBrandNumber", iBrandNumber);
            info.AddValue("iUniqueIdentifier", iUniqueIdentifier);
			info.AddValue("iShortUniqueID", iShortUniqueID);
        }
        #endregion

        #region Overrides
		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
        {
			return iUniqueIdentifier.GetHashCode();
        }
		/// <summary>
		/// Gets a value indicating whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj is ArchivedAnimalInfo)
				return Equals(obj as ArchivedAnimalInfo);
			else if (obj is Guid)
				return Equals((Guid)obj);
			else if (obj is ShortUniqueID)
				return Equals((ShortUniqueID)obj);
			else
				return base.Equals(obj);
		}
		#endregion

		#region Implenting IComparable, IComparable<Animal>, IComparable<Guid>, IEquatable<Animal>, IEquatable<Guid>
		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(ArchivedAnimalInfo other)
        {
			return iUniqueIdentifier.Equals(other.iUniqueIdentifier);
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(Guid other)
        {
			return iUniqueIdentifier.Equals(other);
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(ShortUniqueID other)
        {
			return iShortUniqueID?.Equals(other) ?? false;
        }

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="obj">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj"/> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="obj"/>. Greater than zero This instance follows <paramref name="obj"/> in the sort order.
		/// </returns>
		public int CompareTo(object obj)
		{
			if (obj is ArchivedAnimalInfo)
				return CompareTo(obj as ArchivedAnimalInfo);
			else if (obj is Guid)
				return CompareTo((Guid)obj);
			else if (obj is ShortUniqueID)
				return CompareTo((ShortUniqueID)obj);
			else
				return -1;
		}

		/// <summary>
		/// Compares the current instance with another animal and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other animal.
		/// </summary>
		/// <param name="other">An animal to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other"/> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other"/>. Greater than zero This instance follows <paramref name="other"/> in the sort order.
		/// </returns>
		public int CompareTo(ArchivedAnimalInfo other)
        {
			return iUniqueIdentifier.CompareTo(other.iUniqueIdentifier);
        }

		/// <summary>
		/// Compares the current instance with a Guid unique identifier and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other animal.
		/// </summary>
		/// <param name="other">An <see cref="System.Guid" /> to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other" /> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other" />. Greater than zero This instance follows <paramref name="other" /> in the sort order.
		/// </returns>
		public int CompareTo(Guid other)
        {
			return iUniqueIdentifier.CompareTo(other);
        }

		/// <summary>
		/// Compares the current instance with a short unique ID and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other animal.
		/// </summary>
		/// <param name="other">An <see cref="ShortUniqueID" /> to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other" /> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other" />. Greater than zero This instance follows <paramref name="other" /> in the sort order.
		/// </returns>
		public int CompareTo(ShortUniqueID other)
		{
			return iShortUniqueID?.CompareTo(other) ?? -1;
		}

		#endregion
	}
}
