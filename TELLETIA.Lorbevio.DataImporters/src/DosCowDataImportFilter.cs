/*
 * Holds the settings for cow-data import filters: seven ImportFlagSkew choices, several Allow
 * flags, an application path and in-parlour feed units. DosCowDataImportFilter writes itself
 * through ISerializable with a version stamp, and it reads older streams by filling in defaults
 * for any values they lack. DosCowDataImportFilterCollection keeps filters in an ArrayList, and
 * its named accessors read slots 0 to 3 as the built-in filters. A collection comes from FromFile,
 * which reads a BinaryFormatter file, or from FromBackupPackage, which reads the same data from a
 * part of a System.IO.Packaging package. Save writes back to whichever of the two the collection
 * came from.
 */
namespace TELLETIA.Lorbevio.DataImporters
{
    using System;
    using System.Collections;
    using System.Text;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    using System.IO;
    using System.IO.Packaging;

    using TELLETIA.Micro.Settings;
    using TELLETIA.Localization;
    using TELLETIA.Micro.Data;

    /// <summary>
    /// One import filter's settings. Field initializers give the defaults that every constructor
    /// starts from, including the deserialization constructor, so a value missing from an older
    /// stream keeps its initializer.
    /// </summary>
    [Serializable()]
    public class DosCowDataImportFilter: ISerializable
    {
        public Version FileVersion
        {
            get
            {
                return iFileVersion;
            }
        }
        /// <summary>
        /// Set from the stream when deserializing, or 1.0 when the stream has no stamp; a filter
        /// built in code reports CurrentFileVersion.
        /// </summary>
        private Version iFileVersion = CurrentFileVersion;

        public string Name
        {
            get
            {
                return iName;
            }
            set
            {
                iName = value;
            }
        }
        /// <summary>
        /// For system filters this is used as a localization key by ToString rather than as display
        /// text.
        /// </summary>
        private string iName = "";

        public bool IsSystemFilter
        {
            get
            {
                return iIsSystemFilter;
            }
            set
            {
                iIsSystemFilter = value;
            }
        }
        private bool iIsSystemFilter = false;

        public bool AllowAccess
        {
            get
            {
                return iAllowAccess;
            }
            set
            {
                iAllowAccess = value;
            }
        }
        private bool iAllowAccess = true;

        public string ApplicationPath
        {
            get
            {
                return iApplicationPath;
            }
            set
            {
                iApplicationPath = value;
            }
        }
        private string iApplicationPath = "";

        public bool AllowTagCodeChanges
        {
            get { return iAllowTagCodeChanges; }
            set { iAllowTagCodeChanges = value; }
        }
        private bool iAllowTagCodeChanges = false;

        public bool AllowMilkRecordingsChanges
        {
            get { return iAllowMilkRecordingsChanges; }
            set { iAllowMilkRecordingsChanges = value; }
        }
        private bool iAllowMilkRecordingsChanges = false;

        public bool AllowFeedingChanges
        {
            get { return iAllowFeedingChanges; }
            set { iAllowFeedingChanges = value; }
        }
        private bool iAllowFeedingChanges = true;

        public bool InParlourFeedIsKilograms
        {
            get { return iInParlourFeedIsKilograms; }
            set { iInParlourFeedIsKilograms = value; }
        }
        /// <summary>
        /// Together with InParlourFeedUnitValue this describes the in-parlour feed unit;
        /// deserialization takes the unit value from MicroSettings when the stream lacks it.
        /// </summary>
        private bool iInParlourFeedIsKilograms = true;

        public float InParlourFeedUnitValue
        {
            get { return iInParlourFeedUnitValue; }
            set { iInParlourFeedUnitValue = value; }
        }
        private float iInParlourFeedUnitValue= 0.5f;

        /// <summary>
        /// Values are stored as int in the stream, so renumbering the members would change how
        /// already saved filters read back.
        /// </summary>
        [Serializable()]
        public enum ImportFlagSkew : int
        {
            None = 0,
            SortFlagA = 1,
            SortFlagB = 2,
            SortFlagC = 3,
            SortFlagD = 4,
            SortFlagE = 5,
            SortFlagF = 6,
            Ignore = 7
        }

        /// <summary>
        /// Stamped into every stream by GetObjectData; deserialization compares against 2.1 to
        /// decide whether iAllowFeedingChanges was written.
        /// </summary>
        private static Version CurrentFileVersion = new Version(2, 1);

        /// <summary>
        /// AI, VET, MAS, DRY, TEST, BULL and SLOW are seven independent ImportFlagSkew choices, all
        /// None by default, and all written and read together.
        /// </summary>
        public ImportFlagSkew AI
        {
            get
            {
                return iAI;
            }
            set
            {
                iAI = value;
            }
        }
        private ImportFlagSkew iAI = ImportFlagSkew.None;

        public ImportFlagSkew VET
        {
            get
            {
                return iVET;
            }
            set
            {
                iVET = value;
            }
        }
        private ImportFlagSkew iVET = ImportFlagSkew.None;

        public ImportFlagSkew MAS
        {
            get
            {
                return iMAS;
            }
            set
            {
                iMAS = value;
            }
        }
        private ImportFlagSkew iMAS = ImportFlagSkew.None;

        public ImportFlagSkew DRY
        {
            get
            {
                return iDRY;
            }
            set
            {
                iDRY = value;
            }
        }
        private ImportFlagSkew iDRY = ImportFlagSkew.None;

        public ImportFlagSkew TEST
        {
            get
            {
                return iTEST;
            }
            set
            {
                iTEST = value;
            }
        }
        private ImportFlagSkew iTEST = ImportFlagSkew.None;

        public ImportFlagSkew BULL
        {
            get
            {
                return iBULL;
            }
            set
            {
                iBULL = value;
            }
        }
        private ImportFlagSkew iBULL = ImportFlagSkew.None;

        public ImportFlagSkew SLOW
        {
            get
            {
                return iSLOW;
            }
            set
            {
                iSLOW = value;
            }
        }
        private ImportFlagSkew iSLOW = ImportFlagSkew.None;
        /// <summary>
        /// Only the name and the system flag are set; every other setting keeps its field
        /// initializer, for example InParlourFeedUnitValue 0.5 and AllowFeedingChanges true.
        /// </summary>
        public DosCowDataImportFilter(string name, bool system)
        {
            iName = name;
            iIsSystemFilter = system;
        }

        /// <summary>
        /// Copies every setting from prototype except Name, IsSystemFilter and FileVersion. The
        /// first two come from the arguments, and FileVersion stays at CurrentFileVersion.
        /// </summary>
        public DosCowDataImportFilter(DosCowDataImportFilter prototype, string name, bool system): this(name, system)
        {
            iAI = prototype.AI;
            iVET = prototype.VET;
            iMAS = prototype.MAS;
            iDRY = prototype.DRY;
            iTEST = prototype.TEST;
            iBULL = prototype.BULL;
            iSLOW = prototype.SLOW;
            
            iAllowTagCodeChanges = prototype.AllowTagCodeChanges;
            iAllowMilkRecordingsChanges = prototype.AllowMilkRecordingsChanges;
            iAllowFeedingChanges= prototype.AllowFeedingChanges;
            iInParlourFeedIsKilograms = prototype.InParlourFeedIsKilograms;
            iInParlourFeedUnitValue = prototype.InParlourFeedUnitValue;
            iAllowAccess = prototype.AllowAccess;
            iApplicationPath = prototype.ApplicationPath;
        }

        /// <summary>
        /// Returns a new instance on every get, so changes to it do not reach later callers or any
        /// collection.
        /// </summary>
        public static DosCowDataImportFilter DefaultFilter
        {
            get
            {
                return new DosCowDataImportFilter("DosCowDataImportFilter_InbuiltFilter_Default", true);
            }
        }

        /// <summary>
        /// Writes each field under its own field name, and the deserialization constructor reads
        /// them back by those names, so renaming a key breaks reading existing files.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iAI", iAI, typeof(ImportFlagSkew));
            info.AddValue("iVET", iVET, typeof(ImportFlagSkew));
            info.AddValue("iMAS", iMAS, typeof(ImportFlagSkew));
            info.AddValue("iDRY", iDRY, typeof(ImportFlagSkew));
            info.AddValue("iTEST", iTEST, typeof(ImportFlagSkew));
            info.AddValue("iBULL", iBULL, typeof(ImportFlagSkew));
            info.AddValue("iSLOW", iSLOW, typeof(ImportFlagSkew));

            info.AddValue("iAllowTagCodeChanges", iAllowTagCodeChanges);
            info.AddValue("iName", iName);
            info.AddValue("iIsSystemFilter", iIsSystemFilter);
            info.AddValue("iAllowAccess", iAllowAccess);
            info.AddValue("iApplicationPath", iApplicationPath);
            info.AddValue("iAllowMilkRecordingsChanges", iAllowMilkRecordingsChanges);
            
            info.AddValue("iInParlourFeedIsKilograms", iInParlourFeedIsKilograms);
            info.AddValue("iInParlourFeedUnitValue", iInParlourFeedUnitValue);
            info.AddValue("iAllowFeedingChanges", iAllowFeedingChanges);

            // The current version is written rather than iFileVersion, so a filter read from a 1.0
            // stream is stamped 2.1 when it is saved again.
            info.AddValue("iFileVersion", CurrentFileVersion, typeof(System.Version));
        }

        public DosCowDataImportFilter(SerializationInfo info, StreamingContext context)
        {
            // Streams without a stamp are treated as version 1.0, which later keeps
            // iAllowFeedingChanges at its default of true.
            if (info.HasValue("iFileVersion"))
                iFileVersion = (Version)info.GetValue("iFileVersion", typeof(Version));
            else
                iFileVersion = new Version(1, 0);

            // These seven reads sit outside the try, so a stream lacking any flag makes the
            // constructor throw.
            iAI = (ImportFlagSkew)info.GetValue("iAI", typeof(ImportFlagSkew));
            iVET = (ImportFlagSkew)info.GetValue("iVET", typeof(ImportFlagSkew));
            iMAS = (ImportFlagSkew)info.GetValue("iMAS", typeof(ImportFlagSkew));
            iDRY = (ImportFlagSkew)info.GetValue("iDRY", typeof(ImportFlagSkew));
            iTEST = (ImportFlagSkew)info.GetValue("iTEST", typeof(ImportFlagSkew));
            iBULL = (ImportFlagSkew)info.GetValue("iBULL", typeof(ImportFlagSkew));
            iSLOW = (ImportFlagSkew)info.GetValue("iSLOW", typeof(ImportFlagSkew));
            
            
            // If a read in this block throws, the values already read are kept, and the rest keep
            // their field initializers.
            try
            {
                iAllowTagCodeChanges = info.GetBoolean("iAllowTagCodeChanges");

                iName = info.GetString("iName");
                iIsSystemFilter = info.GetBoolean("iIsSystemFilter");
                // Older streams stored system filters under display names; these four are mapped
                // to the resource keys that ToString localizes, and any other name is left as it
                // is.
                if (iIsSystemFilter)
                {
                    if (iName == "TELLETIA Lorbevio - Import dialog")
                        iName = "DosCowDataImportFilter_InbuiltFilter_ImportDialog";
                    else if (iName == "TELLETIA Lorbevio - Micro Marque 3s Upload / Download")
                        iName = "DosCowDataImportFilter_InbuiltFilter_Mk3sUploadDownload";
                    else if (iName == "TELLETIA Lorbevio - Mk3 Out of Parlour Upload / Download")
                        iName = "DosCowDataImportFilter_InbuiltFilter_OutOfParlourUploadDownload";
                    else if (iName == "TELLETIA Lorbevio - External Application default")
                        iName = "DosCowDataImportFilter_InbuiltFilter_ExternalApplicationDefault";
                }
                
                iAllowAccess = info.GetBoolean("iAllowAccess");
                iApplicationPath = info.GetString("iApplicationPath");
                iAllowMilkRecordingsChanges = info.GetBoolean("iAllowMilkRecordingsChanges");

                // Read only when present; otherwise the initializer value true stays.
                if (info.HasValue("iInParlourFeedIsKilograms"))
                    iInParlourFeedIsKilograms = info.GetBoolean("iInParlourFeedIsKilograms");
                // When the stream lacks a unit value, the current MicroSettings FeedPerUnit is
                // used instead of the 0.5 initializer.
                if (info.HasValue("iInParlourFeedUnitValue"))
                    iInParlourFeedUnitValue = info.GetSingle("iInParlourFeedUnitValue");
                else
                    iInParlourFeedUnitValue = Micro.Settings.MicroSettings.Instance.FeedPerUnit;

                // Read only from streams stamped 2.1 or later that also contain the key; otherwise
                // it stays true.
                if (iFileVersion >= new Version(2, 1) && info.HasValue("iAllowFeedingChanges"))
                    iAllowFeedingChanges = info.GetBoolean("iAllowFeedingChanges");
            }
            catch { }
        }

        /// <summary>
        /// For a system filter, the name is looked up in LocaleManager, and the raw name is
        /// returned when no UI string exists; other filters always return their raw name.
        /// </summary>
        public override string ToString()
        {
            if (iIsSystemFilter)
            {
                if (LocaleManager.TryGetUIString(iName, out string localizedName))
                    return localizedName;
            }

            return iName;
        }
    }

    /// <summary>
    /// Ordered set of filters, serialized as a single ArrayList. Instances are created only inside
    /// this class, by the private constructors and the two static loaders.
    /// </summary>
    [Serializable()]
    public class DosCowDataImportFilterCollection : ISerializable
    {
        /// <summary>
        /// The getter uses as, so a slot holding something other than a filter reads as null
        /// instead of throwing.
        /// </summary>
        public DosCowDataImportFilter this[int index]
        {
            get
            {
                return iFilters[index] as DosCowDataImportFilter;
            }
            set
            {
                iFilters[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return iFilters.Count;
            }
        }

        /// <summary>
        /// Linear search on ApplicationPath that returns the first matching index, or -1 when none
        /// matches. With two filters whose paths are "a" and "b", IndexOf("b") returns 1.
        /// </summary>
        public int IndexOf(string application)
        {
            for (int q= 0; q< iFilters.Count; q++)
            {
                if ((iFilters[q] as DosCowDataImportFilter).ApplicationPath == application)
                    return q;
            }
            return -1;
        }

        /// <summary>
        /// Appends at the end and returns the new index, so the four built-in slots at 0 to 3 keep
        /// their positions.
        /// </summary>
        public int Add(DosCowDataImportFilter filter)
        {
            return iFilters.Add(filter);
        }

        /// <summary>
        /// Slots 0 to 3 are read by position as ImportDialog, Mk3s, OutOfParlour and
        /// ExternalApplicationDefault; with fewer entries those accessors throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private ArrayList iFilters;
        public DosCowDataImportFilter ImportDialogFilter
        {
            get
            {
                return iFilters[0] as DosCowDataImportFilter;
            }
        }

        public DosCowDataImportFilter MicroMarque3s
        {
            get
            {
                return iFilters[1] as DosCowDataImportFilter;
            }
        }

        public DosCowDataImportFilter Mk3OutOfParlour
        {
            get
            {
                return iFilters[2] as DosCowDataImportFilter;
            }
        }

        /// <summary>
        /// Each get sets the milk-recording and tag-code flags to false on the stored instance
        /// itself, so the change stays in the collection and is written by a later Save.
        /// </summary>
        public DosCowDataImportFilter ExternalApplicationDefault
        {
            get
            {
                DosCowDataImportFilter filter = iFilters[3] as DosCowDataImportFilter;
                filter.AllowMilkRecordingsChanges = false;
                filter.AllowTagCodeChanges = false;
                return filter;
            }
        }

        /// <summary>
        /// Both are left at these defaults by both constructors and are set only by
        /// FromBackupPackage, which switches Save to write into that package.
        /// </summary>
        private string iBackupPackagePath = string.Empty;
        private bool iIsFromBackupPackage = false;

        /// <summary>
        /// Limits BinaryFormatter to the types listed below when reading from a backup package.
        /// </summary>
        private sealed class FilterTypeBinder : SerializationBinder
        {
            /// <summary>
            /// object[] is needed because an ArrayList serializes its items through a backing
            /// array; Version covers the iFileVersion stamp.
            /// </summary>
            private static readonly Type[] AllowedTypes = new Type[]
            {
                typeof(DosCowDataImportFilterCollection),
                typeof(DosCowDataImportFilter),
                typeof(DosCowDataImportFilter.ImportFlagSkew),
                typeof(ArrayList),
                typeof(Version),
                typeof(object[])
            };

            /// <summary>
            /// Matches on the full type name alone and ignores the assembly name. Any other type
            /// throws, which makes Deserialize fail instead of building that type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type allowed in AllowedTypes)
                {
                    if (allowed.FullName == typeName)
                        return allowed;
                }
                throw new SerializationException("Unexpected type in filter data: " + typeName);
            }
        }

        /// <summary>
        /// Builds the four built-in system filters in the order that the positional accessors
        /// expect.
        /// </summary>
        private DosCowDataImportFilterCollection()
        {
            iFilters = new ArrayList();
            iFilters.Add(new DosCowDataImportFilter("DosCowDataImportFilter_InbuiltFilter_ImportDialog", true));
            iFilters.Add(new DosCowDataImportFilter("DosCowDataImportFilter_InbuiltFilter_Mk3sUploadDownload", true));
            iFilters.Add(new DosCowDataImportFilter("DosCowDataImportFilter_InbuiltFilter_OutOfParlourUploadDownload", true));
            // The external-application filter starts with tag-code and milk-recording changes
            // turned off, the same values its accessor forces.
            iFilters.Add(new DosCowDataImportFilter("DosCowDataImportFilter_InbuiltFilter_ExternalApplicationDefault", true) { AllowTagCodeChanges = false, AllowMilkRecordingsChanges = false });
        }

        /// <summary>
        /// Only the list is written; the backup-package fields are not stored and are set again
        /// after loading.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iFilters", iFilters, typeof(ArrayList));
        }

        /// <summary>
        /// Restores the list exactly as it was saved, so the slot order and count come from the
        /// stream rather than from the default constructor.
        /// </summary>
        private DosCowDataImportFilterCollection(SerializationInfo info, StreamingContext context)
        {
            iFilters = (ArrayList)info.GetValue("iFilters", typeof(ArrayList));
        }

        /// <summary>
        /// Writes to the local file unless the collection was loaded from a backup package, in
        /// which case it replaces the matching part inside that package.
        /// </summary>
        public void Save()
        {
            if (!iIsFromBackupPackage)
            {
                // The value returned for LocalApplicationData_Collections is used as a file path;
                // FileMode.Create creates the file or truncates an existing one.
                string file = Paths.GetFolderPath(Paths.FolderPaths.LocalApplicationData_Collections);
                using (FileStream fs = new FileStream(file, FileMode.Create))
                {
                    // Construct a BinaryFormatter and use it to serialize the data to the stream.
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(fs, this);

                    fs.Close(); fs.Dispose();
                }
            }
            else
            {
                string file = Paths.GetFolderPath(Paths.FolderPaths.LocalApplicationData_Collections);
                // The part name is the file name of the local collections path, the same one
                // FromBackupPackage looks for, so saving and loading meet on one part.
                Uri path = PackUriHelper.CreatePartUri(new Uri(Path.GetFileName(file), UriKind.Relative));
                using (Package package = Package.Open(iBackupPackagePath, FileMode.Open))
                {
                    // An existing part is deleted first because CreatePart cannot create a part
                    // whose name is already present.
                    if (package.PartExists(path))
                        package.DeletePart(path);
                    PackagePart part = package.CreatePart(path, "Application/xml", CompressionOption.Normal);

                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(part.GetStream(), this);

                }
            }
        }

        /// <summary>
        /// Loads the collection from the local file. Any failure while reading, including an
        /// unreadable stream, gives a fresh default collection that is then saved over the file.
        /// </summary>
        public static DosCowDataImportFilterCollection FromFile()
        {
            DosCowDataImportFilterCollection coll;
            try
            {
                string file = Paths.GetFolderPath(Paths.FolderPaths.LocalApplicationData_Collections);
                // On first run there is no file yet, so the defaults are created and written at
                // once.
                if (!File.Exists(file))
                {
                    coll = new DosCowDataImportFilterCollection();
                    coll.Save();
                }
                else
                {
                    using (FileStream fs = new FileStream(file, FileMode.Open))
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        coll = formatter.Deserialize(fs) as DosCowDataImportFilterCollection;
                        fs.Close(); fs.Dispose();

                        // A stream holding some other type deserializes to null here, and that
                        // case gets defaults without saving.
                        if (coll == null)
                            coll = new DosCowDataImportFilterCollection();
                    }
                }
            }
            catch
            {
                // The defaults are saved here, so the unreadable file is overwritten.
                coll = new DosCowDataImportFilterCollection();
                coll.Save();
            }
            return coll;
        }

        /// <summary>
        /// Loads from the package at path and binds the returned collection to it, so that a later
        /// Save writes back into that package.
        /// </summary>
        public static DosCowDataImportFilterCollection FromBackupPackage(string path)
        {
            bool resave = false;

            DosCowDataImportFilterCollection coll = null;
            string file = Paths.GetFolderPath(Paths.FolderPaths.LocalApplicationData_Collections);
            Uri partPath = PackUriHelper.CreatePartUri(new Uri(Path.GetFileName(file), UriKind.Relative));
            // FileMode.Open needs the package to exist already, and the part is read with
            // FilterTypeBinder. A type outside its list throws out of this method, since nothing
            // here catches it.
            using (Package package = Package.Open(path, FileMode.Open))
            {
                if (package.PartExists(partPath))
                {
                    PackagePart part = package.GetPart(partPath);

                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new FilterTypeBinder();
                    using (var stream = part.GetStream())
                    {
                        coll = formatter.Deserialize(stream) as DosCowDataImportFilterCollection;
                    }
                }
            }

            // A missing part or a non-collection payload gives defaults, which are marked for
            // saving into the package.
            if (coll == null)
            {
                coll = new DosCowDataImportFilterCollection();
                resave = true;
            }

            // The collection is bound to the package before the resave so that Save writes into
            // the package instead of the local file.
            coll.iIsFromBackupPackage = true;
            coll.iBackupPackagePath = path;
            if (resave)
                coll.Save();

            return coll;
        }
    }
}
