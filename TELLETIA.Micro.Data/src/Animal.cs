/*
 * Holds one animal's identity, parentage, parlour data, sort and attention flags, feed figures and
 * history events as an abstract serializable base. Most property setters store the value and then
 * call OnChanged with a name, and edits inside the history collection are forwarded the same way.
 * GetObjectData writes named entries, and the serialization constructor reads them back, accepting
 * older key names and keeping field defaults for entries that are absent. Save writes to a
 * caller's stream, ArchiveAnimal writes an archive file through a temporary copy, and
 * RestoreAnimal reads that file back and marks the animal current. Equality and hashing go by
 * brand number, while string lookups also match the tag code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Data.Medicines;
using TELLETIA.Micro.Data.Synchronisation;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Both GetObjectData and the protected serialization constructor must be kept in step, because
    /// custom serialization through ISerializable stores only the keys they name.
    /// </summary>
    [Serializable()]
    public abstract class Animal : Synchronisable, IComparable, IComparable<Animal>, IComparable<int>, IComparable<String>, IEquatable<Animal>, IEquatable<string>, ISerializable
    {
        #region Fields
        /// <summary>
        /// The ParlourControlOffset setter stores this without calling OnChanged; when it is absent
        /// from a stored record, it is read back as 0.
        /// </summary>
        protected uint iParlourControlOffset;
        protected string iBrandNumber = "0";
        protected Guid iUniqueIdentifier = Guid.NewGuid();
        protected AnimalBreedCode iBreed = AnimalBreedCode.Unknown;
        protected string iName = "";
        /// <summary>
        /// Starts as sixteen '0' characters until a tag is assigned; Equals(string) and
        /// CompareTo(string) match against this value.
        /// </summary>
        protected string iTagCode = "0000000000000000";
        /// <summary>
        /// Both last-seen dates and the birth date stay at DateTime.MinValue until they are
        /// assigned or read from a stored record.
        /// </summary>
        protected DateTime iBirthDate = DateTime.MinValue;
        protected string iNationalAnimalNumber = "";
        protected string iIRNumber = "";
        /// <summary>
        /// This holds a position in GroupCollection.Instance, not a group number; the Group setter
        /// converts a group's Number into this index.
        /// </summary>
        protected int iGroup;
        /// <summary>
        /// The linked mother object takes precedence over iMotherIdentifier whenever it is set; see
        /// MotherIdentifier.
        /// </summary>
        protected FemaleAnimal iMother;
        protected Guid iMotherIdentifier = Guid.Empty;
        protected MaleAnimal iFather;
        protected Guid iFatherIdentifier = Guid.Empty;
        protected DateTime iDateLastSeenBySortGate = DateTime.MinValue;
        protected DateTime iDateLastSeenByOutOfParlour = DateTime.MinValue;
        /// <summary>
        /// Each sort flag starts as PersistentFalse, and stored records in the older four-flag
        /// layout leave E and F at this default.
        /// </summary>
        protected WarningFlag iSortFlagA = new WarningFlag(Flag.PersistentFalse);
        protected WarningFlag iSortFlagB = new WarningFlag(Flag.PersistentFalse);
        protected WarningFlag iSortFlagC = new WarningFlag(Flag.PersistentFalse);
        protected WarningFlag iSortFlagD = new WarningFlag(Flag.PersistentFalse);
        protected WarningFlag iSortFlagE = new WarningFlag(Flag.PersistentFalse);
        protected WarningFlag iSortFlagF = new WarningFlag(Flag.PersistentFalse);
        protected bool iQuickSort = false;
        protected bool iHeatAlert = false;
        protected bool iHealthAlert = false;

        protected bool iFed = false;
        protected WarningFlag iVeterinaryAttention = new WarningFlag(Flag.PersistentFalse);
        protected WarningFlag iFootAttention = new WarningFlag(Flag.PersistentFalse);
        /// <summary>
        /// The InParlourFeed setter moves the current value into iPreviousInParlourFeed before
        /// overwriting it.
        /// </summary>
        protected float iInParlourFeed = 0.0F;
        protected float iPreviousInParlourFeed = 0.0F;
        protected float iTotalInParlourFeed = 0.0F;
        private float iGeneticValue = 0;

        /// <summary>
        /// The handler attached to this collection must follow it whenever the collection object is
        /// replaced, so that history edits raise OnChanged on this animal.
        /// </summary>
        protected AnimalHistoryEventCollection iAnimalHistoryCollection = new AnimalHistoryEventCollection();
        protected bool iMicroM5ReUploadFlag = false;

        /// <summary>
        /// Stays Empty for deserialized animals that carry no stored short ID, because only the
        /// parameterless constructor generates a new one.
        /// </summary>
        protected ShortUniqueID iShortUniqueID = ShortUniqueID.Empty;
        #endregion

        #region Constructors

        /// <summary>
        /// New animals get a fresh short ID and start listening to their history collection; the
        /// serialization constructor does not run this body.
        /// </summary>
        protected Animal() : base()
        {
            iShortUniqueID = ShortUniqueID.NewShortUniqueID();
            iAnimalHistoryCollection.CollectionChanged += iAnimalHistoryCollection_CollectionChanged;
        }

        /// <summary>
        /// Each concrete animal type supplies its own copy.
        /// </summary>
        public abstract Animal Clone();

        #endregion
        #region Properties
        [UserEditable("CowData_CowNumber", false)]
        public string BrandNumber
        {
            get { return iBrandNumber; }
            set
            {
                iBrandNumber = value;
                OnChanged("BrandNumber");
            }
        }

        public Guid UniqueIdentifier
        {
            get { return iUniqueIdentifier; }
            set
            {
                iUniqueIdentifier = value;

                OnChanged("UniqueIdentifier");
            }
        }

        public uint ParlourControlOffset
        {
            // The setter does not call OnChanged, unlike most setters here.
            get { return iParlourControlOffset; }
            set
            {
                iParlourControlOffset = value;
            }
        }

        public AnimalBreedCode BreedCode
        {
            get { return iBreed; }
            set
            {
                iBreed = value;
                OnChanged("BreedCode");
            }
        }

        [UserEditable("CowData_Name", true)]
        public string Name
        {
            get { return iName; }
            set
            {
                iName = value;
                OnChanged("Name");
            }
        }

        [UserEditable("CowData_TagCode", true)]
        public string TagCode
        {
            get { return iTagCode; }
            set
            {
                iTagCode = value;
                OnChanged("TagCode");
            }
        }

        [UserEditable("CowData_BirthDate", true)]
        public DateTime BirthDate
        {
            get { return iBirthDate; }
            set
            {
                iBirthDate = value;
                OnChanged("BirthDate");
            }
        }

        [UserEditable("CowData_NationalAnimalNumber", true)]
        public string NationalAnimalNumber
        {
            get { return iNationalAnimalNumber; }
            set
            {
                iNationalAnimalNumber = value;
                OnChanged("NationalAnimalNumber");
            }
        }

        [UserEditable("CowData_IRNumber", true)]
        public string IRNumber
        {
            get { return iIRNumber; }
            set
            {
                iIRNumber = value;
                OnChanged("IRNumber");
            }
        }

        [UserEditable("CowData_Group", true)]
        public Group Group
        {
            // An index that has fallen outside the collection is reset to 0 and reported through
            // OnChanged. For example, an iGroup of 5 with three groups loaded makes the indexer
            // throw ArgumentOutOfRangeException, after which the first group is returned.
            get
            {
                try
                {
                    return GroupCollection.Instance[iGroup];
                }
                catch (ArgumentOutOfRangeException)
                {
                    GroupCollection groups = GroupCollection.Instance;
                    iGroup = 0;
                    OnChanged("Group");
                    return groups[iGroup];
                }
            }
            set
            {
                // This stores the position of the group whose number matches value.Number, not the
                // number itself.
                iGroup = GroupCollection.Instance.IndexOf(value.Number);
                OnChanged("Group");
            }
        }

        public FemaleAnimal Mother
        {
            get { return iMother; }
            set
            {
                iMother = value;
                OnChanged("Mother");
            }
        }

        public Guid MotherIdentifier
        {
            // The linked mother's own identifier wins over the stored one, so both values agree
            // while a mother object is attached.
            get { return (iMother == null) ? iMotherIdentifier : iMother.UniqueIdentifier; }
            set
            {
                // A linked mother whose identifier differs from the new value is detached, so the
                // getter then returns the stored identifier. Setting the same identifier keeps the
                // link.
                if (iMother != null)
                {
                    if (!iMother.UniqueIdentifier.Equals(value))
                        iMother = null;
                }

                iMotherIdentifier = value;

                OnChanged("MotherIdentifier");
            }
        }

        public MaleAnimal Father
        {
            get { return iFather; }
            set
            {
                iFather = value;
                OnChanged("Father");
            }
        }

        public Guid FatherIdentifier
        {

            // This mirrors MotherIdentifier, preferring the linked father object's identifier over
            // the stored one.
            get { return (iFather == null) ? iFatherIdentifier : iFather.UniqueIdentifier; }
            set
            {
                // A linked father whose identifier differs from the new value is detached; an
                // equal value keeps the link.
                if (iFather != null)
                {
                    if (!Father.UniqueIdentifier.Equals(value))
                        iFather = null;
                }

                iFatherIdentifier = value;

                OnChanged("FatherIdentifier");
            }
        }

        [UserEditable("CowData_DateLastSeenByDraftingGate", false)]
        public DateTime DateLastSeenBySortGate
        {
            get { return iDateLastSeenBySortGate; }
            set
            {
                iDateLastSeenBySortGate = value;
                OnChanged("DateLastSeenBySortGate");
            }
        }

        [UserEditable("CowData_DateLastSeenByOutOfParlour", false)]
        public DateTime DateLastSeenByOutOfParlour
        {
            get { return iDateLastSeenByOutOfParlour; }
            set
            {
                iDateLastSeenByOutOfParlour = value;
                OnChanged("DateLastSeenByOutOfParlour");
            }
        }

        [UserEditable("CowData_SortFlagA", true)]
        public WarningFlag SortFlagA
        {
            get { return iSortFlagA; }
            set
            {
                iSortFlagA = value;
                OnChanged("SortFlagA");
            }
        }

        [UserEditable("CowData_SortFlagB", true)]
        public WarningFlag SortFlagB
        {
            get { return iSortFlagB; }
            set
            {
                iSortFlagB = value;
                OnChanged("SortFlagB");
            }
        }

        [UserEditable("CowData_SortFlagC", true)]
        public WarningFlag SortFlagC
        {
            get { return iSortFlagC; }
            set
            {
                iSortFlagC = value;
                OnChanged("SortFlagC");
            }
        }

        [UserEditable("CowData_SortFlagD", true)]
        public WarningFlag SortFlagD
        {
            get { return iSortFlagD; }
            set
            {
                iSortFlagD = value;
                OnChanged("SortFlagD");
            }
        }

        [UserEditable("CowData_SortFlagE", true)]
        public WarningFlag SortFlagE
        {
            get { return iSortFlagE; }
            set
            {
                iSortFlagE = value;
                OnChanged("SortFlagE");
            }
        }

        [UserEditable("CowData_SortFlagF", true)]
        public WarningFlag SortFlagF
        {
            get { return iSortFlagF; }
            set
            {
                iSortFlagF = value;
                OnChanged("SortFlagF");
            }
        }

        [UserEditable("CowData_QuickSort", true)]
        public bool QuickSort
        {
            get { return iQuickSort; }
            set
            {
                iQuickSort = value;
                OnChanged("QuickSort");
            }
        }

        [UserEditable("CowData_HeatAlert", true)]
        public bool HeatAlert
        {
            get { return iHeatAlert; }
            set
            {
                iHeatAlert = value;
                OnChanged("HeatAlert");
            }
        }

        [UserEditable("CowData_HealthAlert", true)]
        public bool HealthAlert
        {
            get { return iHealthAlert; }
            set
            {
                iHealthAlert = value;
                OnChanged("HealthAlert");
            }
        }

        [UserEditable("CowData_Fed", false)]
        public bool Fed
        {
            get { return iFed; }
            // Fed changes do not call OnChanged.
            set
            {
                iFed = value;
            }
        }

        [UserEditable("CowData_InParlourFeed", true)]
        public float InParlourFeed
        {
            get { return iInParlourFeed; }
            set
            {
                // The outgoing value is kept before the overwrite. For example, a feed of 2.5
                // followed by setting 3.0 leaves PreviousInParlourFeed at 2.5 and InParlourFeed at
                // 3.0.
                iPreviousInParlourFeed = iInParlourFeed;
                iInParlourFeed = value;
                OnChanged("InParlourFeed");
            }
        }

        [UserEditable("CowData_PreviousInParlourFeed", true)]
        public float PreviousInParlourFeed
        {
            get { return iPreviousInParlourFeed; }
            set
            {
                // Setting this directly does not touch InParlourFeed.
                iPreviousInParlourFeed = value;
                OnChanged("PreviousInParlourFeed");
            }
        }

        [UserEditable("CowData_TotalInParlourFeed", true)]
        public float TotalInParlourFeed
        {
            get { return iTotalInParlourFeed; }
            set
            {
                iTotalInParlourFeed = value;
                OnChanged("TotalInParlourFeed");
            }
        }

        [UserEditable("CowData_VeterinaryAttention", true)]
        public WarningFlag VeterinaryAttention
        {
            get { return iVeterinaryAttention; }
            set
            {
                iVeterinaryAttention = value;
                OnChanged("VeterinaryAttention");
            }
        }

        [UserEditable("CowData_FootAttention", true)]
        public WarningFlag FootAttention
        {
            get { return iFootAttention; }
            set
            {
                iFootAttention = value;
                OnChanged("FootAttention");
            }
        }

        public float GeneticValue
        {
            get { return iGeneticValue; }
            set
            {
                iGeneticValue = value;
                OnChanged("GeneticValue");
            }
        }

        public AnimalHistoryEventCollection AnimalHistoryEventCollection
        {
            get { return iAnimalHistoryCollection; }
            set
            {
                // The handler is moved from the old collection to the new one, so only the current
                // collection raises OnChanged on this animal. The swap itself does not call
                // OnChanged.
                iAnimalHistoryCollection.CollectionChanged -= iAnimalHistoryCollection_CollectionChanged;
                iAnimalHistoryCollection = value;
                iAnimalHistoryCollection.CollectionChanged += iAnimalHistoryCollection_CollectionChanged;
            }
        }

        void iAnimalHistoryCollection_CollectionChanged(object sender, EventArgs e)
        {
            // History edits are reported under this fixed name rather than a property name.
            OnChanged("iAnimalHistoryCollection_CollectionChanged");
        }


        /// <summary>
        /// Each Treatment in the history is relinked to the Medicine instance in m that has the
        /// same MedicineGUID, so treatments share the collection's objects. It must run once m is
        /// loaded, because deserialized treatments hold their own Medicine copies.
        /// </summary>
        public void InitialiseAnimalHistoryEventCollection(MedicineCollection m)
        {
            for (int i = 0; i < iAnimalHistoryCollection.Count; i++)
            {
                IAnimalHistoryEvent e = iAnimalHistoryCollection[i];
                // Events of other kinds are left untouched.
                if (e is Treatment)
                {
                    Treatment t = e as Treatment;

                    Medicine med = m[t.Medicine.MedicineGUID];
                    if (med != null)
                    {
                        t.Medicine = med;
                    }
                    else
                    {
                        // A medicine that is missing from m is replaced with Medicine.Empty, so
                        // later code never sees a null Medicine on a treatment.
                        t.Medicine = TELLETIA.Micro.Data.Medicines.Medicine.Empty;
                    }
                }
            }
        }


        public bool MicroM5ReUploadFlag
        {
            get { return iMicroM5ReUploadFlag; }
            set
            {
                iMicroM5ReUploadFlag = value;
                OnChanged("MicroM5ReUploadFlag");
            }
        }

        public ShortUniqueID ShortUniqueID
        {
            get
            {
                return iShortUniqueID;
            }
            set
            {
                iShortUniqueID = value;
                OnChanged("ShortUniqueID");
            }
        }

        /// <summary>
        /// Data Status in previous milking.
        /// </summary>
        public AnimalDataStatus DataStatusOnInParlour
        {
            // The two per-event status setters do not call OnChanged; only DataStatus does.
            get { return iDataStatusOnInParlour; }
            set
            {
                iDataStatusOnInParlour = value;
            }
        }

        /// <summary>
        /// Data Status in previous out of parlour event.
        /// </summary>
        public AnimalDataStatus DataStatusOnOutOfParlour
        {
            get { return iDataStatusOnOutOfParlour; }
            set
            {
                iDataStatusOnOutOfParlour = value;
            }
        }
        /// <summary>
        /// The current Data Status.
        /// </summary>
        public AnimalDataStatus DataStatus
        {
            get { return iDataStatus; }
            set
            {
                iDataStatus = value;
                OnChanged("DataStatus");
            }
        }

        public bool WarningFlagsChanged
        {
            get { return iWarningFlagsChanged; }
            set
            {
                iWarningFlagsChanged = value;
                OnChanged("WarningFlagsChanged");
            }
        }

        [UserEditable("CowData_CustomAttentionCodes", false)]
        public string CustomAttentionCodes
        {
            // This is computed on each read from the history events and has no setter.
            get { return iAnimalHistoryCollection.GetCustomCodes(); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies identity, descriptive data, flags, feed values, statuses, history, breed and
        /// genetic value from another animal by writing fields directly, so no per-property
        /// OnChanged is raised. A single OnChanged("Replace") follows only when save is true.
        /// Parentage, short ID, parlour offset, alerts, previous feed, the out-of-parlour date and
        /// the re-upload flag keep their current values.
        /// </summary>
        public virtual void Replace(Animal animal, bool save)
        {
            iUniqueIdentifier = animal.UniqueIdentifier;
            iBrandNumber = animal.BrandNumber;
            iBirthDate = animal.BirthDate;
            iName = animal.Name;
            iNationalAnimalNumber = animal.NationalAnimalNumber;
            iTagCode = animal.TagCode;
            iIRNumber = animal.IRNumber;
            // The raw index is copied rather than going through Group, so no range check or reset
            // happens here.
            iGroup = animal.iGroup;
            iQuickSort = animal.QuickSort;
            iSortFlagA = animal.SortFlagA;
            iSortFlagB = animal.SortFlagB;
            iSortFlagC = animal.SortFlagC;
            iSortFlagD = animal.SortFlagD;
            iSortFlagE = animal.SortFlagE;
            iSortFlagF = animal.SortFlagF;
            iFed = animal.Fed;
            iFootAttention = animal.FootAttention;
            iVeterinaryAttention = animal.VeterinaryAttention;
            iDateLastSeenBySortGate = animal.DateLastSeenBySortGate;
            iInParlourFeed = animal.InParlourFeed;
            iTotalInParlourFeed = animal.TotalInParlourFeed;
            iDataStatus = animal.DataStatus;
            iDataStatusOnOutOfParlour = animal.DataStatusOnOutOfParlour;
            iDataStatusOnInParlour = animal.DataStatusOnInParlour;
            // The same collection object is assigned, so both animals reference one history
            // collection afterwards.
            iAnimalHistoryCollection = animal.AnimalHistoryEventCollection;
            iBreed = animal.BreedCode;
            iGeneticValue = animal.GeneticValue;
            if (save)
                OnChanged("Replace");
        }

        public virtual bool Save(Stream stream)
        {
            try
            {
                // The File streaming context is passed through to GetObjectData. The stream is
                // flushed but not closed, so the caller still owns it.
                BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
                formatter.Serialize(stream, this);
                stream.Flush();
            }
            catch (Exception e)
            {
                // Any failure is logged under the brand number and reported as false rather than
                // thrown.
                EventLogWriter.WriteEntry(String.Format("CORE: Error in save(stream) call for base animal: {0}\r\nException: {1}", iBrandNumber, e.ToString()), EventLogEntryType.Error, EventLogWriterSources.AnimalDB);
                return false;
            }
            return true;
        }

        public bool ArchiveAnimal()
        {
            // The status is set before serializing so the archive file records Archived; it stays
            // Archived on this object even if the write below fails.
            this.iDataStatus = AnimalDataStatus.Archived;

            // The archive file is named from the unique identifier, as Animal.<guid>.baf in the
            // archived-animals folder, and the temporary file beside it uses .tmp.
            String writeName = Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.ArchivedAnimals), String.Format("Animal.{0}.baf", iUniqueIdentifier.ToString()));
            String copyName = Path.ChangeExtension(writeName, ".tmp");
            try
            {
                // The data is written to the temporary file first and then copied over the final
                // name, so a failed write leaves any earlier archive file for this animal in
                // place.
                using (FileStream fs = new FileStream(copyName, FileMode.Create))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(fs, this);
                    // Passing true asks the OS to flush to disk before the copy reads the file.
                    fs.Flush(true);
                    fs.Close();
                }
                File.Copy(copyName, writeName, true);
                File.Delete(copyName);
            }
            catch (Exception e)
            {
                EventLogWriter.WriteEntry(String.Format("CORE: Error in archive call for animal: {0}\r\nException: {1}", iBrandNumber, e.ToString()), EventLogEntryType.Error, EventLogWriterSources.AnimalDB);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when the file does not exist or when reading fails, and logs the failure.
        /// The archive file is left in place after a restore.
        /// </summary>
        public static Animal RestoreAnimal(ArchivedAnimalInfo archived)
        {

            try
            {
                if (File.Exists(archived.FilePath))
                {
                    using (FileStream sw = new FileStream(archived.FilePath, FileMode.Open))
                    {
                        // Types are resolved through AnimalCollectionSerializationBinder while
                        // reading.
                        BinaryFormatter formatter = new BinaryFormatter() { Binder = new AnimalCollectionSerializationBinder() };
                        Animal c = (Animal)formatter.Deserialize(sw);
                        // This is set through the property, so the restored object raises
                        // OnChanged for DataStatus.
                        c.DataStatus = AnimalDataStatus.Current;
                        return c;
                    }
                }
            }
            catch (Exception e)
            {
                EventLogWriter.WriteEntry(String.Format("CORE: Error in restore call for anima: {0}\r\nException: {1}", archived.BrandNumber, e.ToString()), EventLogEntryType.Error, EventLogWriterSources.AnimalDB);
            }

            return null;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Reads stored entries in independent try blocks. A missing key makes GetValue throw
        /// SerializationException, which ends only its own block and leaves that block's remaining
        /// fields at their initializer values, after which the next block runs. Optional later
        /// entries are checked with HasValue first.
        /// </summary>
        protected Animal(SerializationInfo info, StreamingContext context)
        {
            //get unique identifier
            try
            {
                // Records stored under the older key iCowUniqueIdentifier are still accepted.
                if (info.HasValue("iUniqueIdentifier"))
                {
                    iUniqueIdentifier = (Guid)info.GetValue("iUniqueIdentifier", typeof(Guid));
                }
                else if (info.HasValue("iCowUniqueIdentifier"))
                {
                    iUniqueIdentifier = (Guid)info.GetValue("iCowUniqueIdentifier", typeof(Guid));
                }
                else
                {
                    // With neither identifier key present, the constructor returns immediately and
                    // skips every read below, including the history subscription at its end.
                    return;
                }

                // An empty stored identifier is replaced with a new one, so no restored animal
                // keeps Guid.Empty.
                if (iUniqueIdentifier.Equals(Guid.Empty))
                {
                    iUniqueIdentifier = Guid.NewGuid();
                }
            }
            catch (SerializationException) { };

            // get data
            try
            {
                // These keys must match the names GetObjectData writes. Several keep older names,
                // such as iCowDataStatus and iCowNumber.
                iBirthDate = info.GetDateTime("iBirthDate");
                iName = info.GetString("iName");
                iNationalAnimalNumber = info.GetString("iNationalAnimalNumber");
                iTagCode = info.GetString("iTagCode");
                iDataStatus = (AnimalDataStatus)info.GetValue("iCowDataStatus", typeof(AnimalDataStatus));
                iDataStatusOnInParlour = (AnimalDataStatus)info.GetValue("iCowDataStatusOnInParlour", typeof(AnimalDataStatus));
                iDataStatusOnOutOfParlour = (AnimalDataStatus)info.GetValue("iCowDataStatusOnOutOfParlour", typeof(AnimalDataStatus));

                // Any failure reading the group falls back to index 0 without ending the
                // surrounding block.
                try
                {
                    iGroup = info.GetInt32("iGroup");
                }
                catch
                {
                    iGroup = 0;
                }

                iQuickSort = info.GetBoolean("iQuickSort");
                iFed = info.GetBoolean("iFed");
                iIRNumber = info.GetString("iIRNumber");
                iVeterinaryAttention = (WarningFlag)info.GetValue("iVeterinaryAttention", typeof(WarningFlag));
                iDateLastSeenBySortGate = info.GetDateTime("iDateLastSeenBySortGate");
                iFootAttention = (WarningFlag)info.GetValue("iFootAttention", typeof(WarningFlag));

                iInParlourFeed = info.GetSingle("iInParlourFeed");
                iTotalInParlourFeed = info.GetSingle("iTotalInParlourFeed");

                // The brand number is stored under the key iCowNumber.
                iBrandNumber = info.GetString("iCowNumber");

                // Stored records without a genetic value keep 0.
                if (info.HasValue("iGeneticValue"))
                {
                    iGeneticValue = info.GetSingle("iGeneticValue");
                }

            }
            catch (SerializationException) { };

            // get data that was added in later versions

            try
            {
                // A null stored collection is replaced with an empty one, so the subscription at
                // the end always has a collection to attach to.
                iAnimalHistoryCollection = info.GetValue("iAnimalHistoryCollection", typeof(AnimalHistoryEventCollection)) as AnimalHistoryEventCollection;
                if (iAnimalHistoryCollection == null)
                {
                    iAnimalHistoryCollection = new AnimalHistoryEventCollection();
                }

                iBreed = (AnimalBreedCode)info.GetValue("iBreed", typeof(AnimalBreedCode));
                if (iBreed == null)
                {
                    iBreed = AnimalBreedCode.Unknown;
                }

                // added as part of the multiple mother possibility
                if (info.HasValue("iMotherIdentifier"))
                {
                    iMotherIdentifier = (Guid)info.GetValue("iMotherIdentifier", typeof(Guid));
                    iFatherIdentifier = (Guid)info.GetValue("iFatherIdentifier", typeof(Guid));
                }

                if (info.HasValue("iPreviousInParlourFeed"))
                    iPreviousInParlourFeed = info.GetSingle("iPreviousInParlourFeed");

            }
            catch (SerializationException) { };

            try
            {
                // The older layout with four named sort flags maps onto A to D, and E and F keep
                // their PersistentFalse defaults.
                if (info.HasValue("iSortFirstLeft"))
                {
                    iSortFlagA = (WarningFlag)info.GetValue("iSortFirstLeft", typeof(WarningFlag));
                    iSortFlagB = (WarningFlag)info.GetValue("iSortFirstRight", typeof(WarningFlag));
                    iSortFlagC = (WarningFlag)info.GetValue("iSortSecondLeft", typeof(WarningFlag));
                    iSortFlagD = (WarningFlag)info.GetValue("iSortSecondRight", typeof(WarningFlag));

                }
                else
                {
                    iSortFlagA = (WarningFlag)info.GetValue("iSortFlagA", typeof(WarningFlag));
                    iSortFlagB = (WarningFlag)info.GetValue("iSortFlagB", typeof(WarningFlag));
                    iSortFlagC = (WarningFlag)info.GetValue("iSortFlagC", typeof(WarningFlag));
                    iSortFlagD = (WarningFlag)info.GetValue("iSortFlagD", typeof(WarningFlag));
                    iSortFlagE = (WarningFlag)info.GetValue("iSortFlagE", typeof(WarningFlag));
                    iSortFlagF = (WarningFlag)info.GetValue("iSortFlagF", typeof(WarningFlag));
                }

                if (info.HasValue("iParlourControlOffset"))
                {
                    iParlourControlOffset = info.GetUInt32("iParlourControlOffset");
                }
                else
                {
                    iParlourControlOffset = 0;
                }

                // Without a stored short ID the field stays Empty, because the parameterless
                // constructor that generates one is not called here.
                if (info.HasValue("iShortUniqueID"))
                    iShortUniqueID = (ShortUniqueID)info.GetValue("iShortUniqueID", typeof(ShortUniqueID));

                // The heat and health alerts are written together, so the presence of iHeatAlert
                // is taken to mean iHealthAlert is also present.
                if (info.HasValue("iHeatAlert"))
                {
                    iHeatAlert = info.GetBoolean("iHeatAlert");
                    iHealthAlert = info.GetBoolean("iHealthAlert");
                }


                if (info.HasValue("iDateLastSeenByOutOfParlour"))
                    iDateLastSeenByOutOfParlour = info.GetDateTime("iDateLastSeenByOutOfParlour");

            }
            catch (SerializationException) { }
            // The subscription is made last so it attaches to whichever collection ended up in the
            // field: the stored one, the empty replacement or the initializer default.
            iAnimalHistoryCollection.CollectionChanged += iAnimalHistoryCollection_CollectionChanged;
        }

        /// <summary>
        /// Writes every key the constructor reads in its current layout. The key names are the
        /// contract with existing files, so renaming one means older files no longer supply that
        /// value. The re-upload flag, iWarningFlagsChanged and the parent objects themselves are
        /// not written.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iUniqueIdentifier", iUniqueIdentifier, typeof(Guid));
            info.AddValue("iParlourControlOffset", iParlourControlOffset);
            info.AddValue("iCowNumber", iBrandNumber);
            info.AddValue("iBirthDate", iBirthDate);
            info.AddValue("iName", iName);
            info.AddValue("iNationalAnimalNumber", iNationalAnimalNumber);
            info.AddValue("iTagCode", iTagCode);
            info.AddValue("iCowDataStatus", iDataStatus, typeof(AnimalDataStatus));
            info.AddValue("iCowDataStatusOnInParlour", iDataStatusOnInParlour, typeof(AnimalDataStatus));
            info.AddValue("iCowDataStatusOnOutOfParlour", iDataStatusOnOutOfParlour, typeof(AnimalDataStatus));
            info.AddValue("iGroup", iGroup);
            info.AddValue("iQuickSort", iQuickSort);
            info.AddValue("iSortFlagA", iSortFlagA, typeof(WarningFlag));
            info.AddValue("iSortFlagB", iSortFlagB, typeof(WarningFlag));
            info.AddValue("iSortFlagC", iSortFlagC, typeof(WarningFlag));
            info.AddValue("iSortFlagD", iSortFlagD, typeof(WarningFlag));
            info.AddValue("iSortFlagE", iSortFlagE, typeof(WarningFlag));
            info.AddValue("iSortFlagF", iSortFlagF, typeof(WarningFlag));
            info.AddValue("iFed", iFed);
            info.AddValue("iIRNumber", iIRNumber);
            info.AddValue("iVeterinaryAttention", iVeterinaryAttention, typeof(WarningFlag));
            info.AddValue("iDateLastSeenBySortGate", iDateLastSeenBySortGate);
            info.AddValue("iFootAttention", iFootAttention, typeof(WarningFlag));
            info.AddValue("iAnimalHistoryCollection", iAnimalHistoryCollection, typeof(AnimalHistoryEventCollection));
            info.AddValue("iInParlourFeed", iInParlourFeed);
            info.AddValue("iPreviousInParlourFeed", iPreviousInParlourFeed);
            info.AddValue("iTotalInParlourFeed", iTotalInParlourFeed);
            info.AddValue("iBreed", iBreed, typeof(AnimalBreedCode));
            info.AddValue("iGeneticValue", iGeneticValue);


            // The properties are used here so that a linked parent's own identifier is the one
            // stored.
            info.AddValue("iMotherIdentifier", MotherIdentifier, typeof(Guid));
            info.AddValue("iFatherIdentifier", FatherIdentifier, typeof(Guid));

            info.AddValue("iShortUniqueID", iShortUniqueID, typeof(ShortUniqueID));

            info.AddValue("iHeatAlert", iHeatAlert);
            info.AddValue("iHealthAlert", iHealthAlert);

            info.AddValue("iDateLastSeenByOutOfParlour", iDateLastSeenByOutOfParlour);


        }
        #endregion

        /// <summary>
        /// Data Status in previous milking.
        /// </summary>
        protected AnimalDataStatus iDataStatusOnInParlour;
        /// <summary>
        /// Data Status in previous out of parlour event.
        /// </summary>
        protected AnimalDataStatus iDataStatusOnOutOfParlour;
        /// <summary>
        /// The current Data Status.
        /// </summary>
        protected AnimalDataStatus iDataStatus;

        /// <summary>
        /// This is neither serialized nor copied by Replace.
        /// </summary>
        private bool iWarningFlagsChanged;
        #region Overrides/Interface Implementation

        public override int GetHashCode()
        {
            // The hash depends only on the brand number, in line with Equals(Animal).
            return iBrandNumber.GetHashCode();
        }

        public override string ToString()
        {
            return iBrandNumber;
        }

        /// <summary>
        /// Another Animal matches on brand number, a string matches either the brand number or the
        /// tag code, and any other object never matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Animal)
            {
                return iBrandNumber.Equals(((Animal)obj).iBrandNumber);
            }
            else if (obj is string)
            {
                return (iBrandNumber == (string)obj) || (iTagCode.Equals((string)obj));
            }
            return false;
        }

        /// <summary>
        /// An Animal is compared by brand text, an int goes to CompareTo(int), a string is compared
        /// with the tag code, and anything else yields -1. Brand text order differs from
        /// CompareTo(Animal): "10" against "9" gives a negative result here but a positive one
        /// there.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Animal)
            {
                return iBrandNumber.CompareTo(((Animal)obj).iBrandNumber);
            }
            else if (obj is int)
            {
                return CompareTo((int)obj);
            }
            else if (obj.GetType() == typeof(string))
            {
                return iTagCode.CompareTo((string)obj);
            }
            return -1;
        }

        #region IEquatable<T>

        public bool Equals(Animal other)
        {
            return (other != null) && (iBrandNumber == other.BrandNumber);
        }

        public bool Equals(String other)
        {
            return (iBrandNumber == other) || (iTagCode == other);
        }

        #endregion

        #region IComparable<T> Members

        /// <summary>
        /// When both brands parse as integers they are compared numerically, otherwise as text. For
        /// example, "9" against "10" compares 9 with 10 and returns -1, while "A9" against "10"
        /// falls back to string comparison.
        /// </summary>
        public int CompareTo(Animal other)
        {
            int thisnum = 0, othernum = 0;
            if (int.TryParse(iBrandNumber, out thisnum) && int.TryParse(other.BrandNumber, out othernum))
                return thisnum.CompareTo(othernum);
            return iBrandNumber.CompareTo(other.BrandNumber);
        }

        /// <summary>
        /// A numeric brand is compared as a number; otherwise the int is turned into text. For
        /// example, brand "25" against 30 is negative, and brand "X1" against 30 compares "X1" with
        /// "30".
        /// </summary>
        public int CompareTo(int other)
        {
            int thisnum = 0;
            if (int.TryParse(iBrandNumber, out thisnum))
                return thisnum.CompareTo(other);
            return iBrandNumber.CompareTo(other.ToString());
        }

        public int CompareTo(String other)
        {
            // This compares by tag code, not brand number.
            return iTagCode.CompareTo(other);
        }

        #endregion

        #endregion

    }
}
