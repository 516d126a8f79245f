using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TELLETIA.Micro.Data.Rations;
using TELLETIA.Micro.Data.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Represents a group of animals
    /// </summary>
    [Serializable]
    public class Group: ISerializable, IEquatable<Group>
    {
        #region RationCalculationType Enum

        /// <summary>
        /// Represents all the ways in which a group of animals can have their rations calculated
        /// </summary>
        public enum RationCalculationType
        {
            /// <summary>
            /// No Ration allocation will be calculated - typically for a Dry-Cow group
            /// </summary>
            Disabled = 0,
            /// <summary>
            /// Allocation all or remaining ration based on Percentage
            /// </summary>
            Percentage,
            /// <summary>
            /// Allocation shall be calculated for all animals currently in parlour
            /// </summary>
            InParlourOnly,
            /// <summary>
            /// Allocation shall be calculated for all animals currently out of the parlour
            /// </summary>
            OutOfParlourOnly,
            /// <summary>
            /// Allocate a fixed amount for each animal currently in parlour
            /// </summary>
            FixedInParlour,
            /// <summary>
            /// Allocate a fixed amount for each animal currently out of parlour
            /// </summary>
            FixedOutOfParlour,
            /// <summary>
            /// Split the Total Ration Set for the Group evenly amongnst the number of IN Parlour animals
            /// </summary>
            SplitMaximumInParlour,
            /// <summary>
            /// Split the Total Ration Set for the Group evenly amongnst the number of OUT Parlour animals
            /// </summary>
            SplitMaximumOutOfParlour
        }
        #endregion

        #region Variables
        private byte iMilkingsPerDay = 2;

        private GroupSorting iGroupSortingFlag;

        private RationCalculationMethod iRationCalculationMethod = new DisabledRationCalculation();

        private string iName;

        private RationCurve iSteamingUpCurve = new RationCurve();

        private RationCurve iLeadFeedingCurve = new RationCurve();

        private bool iOverrideSteamingUp = false;

        private bool iOverrideLeadFeeding = false;

        private RationCalculationType iCalculationType;

        private double iRationCalculationValue;

        private int iNumber;

        private static int iCurrentGroupIndex = 0;

        private bool iIsMilking = true;

        #endregion Variables

        #region Properties
        /// <summary>
        /// Sub-sequent sorting for animals within a group
        /// </summary>
        public GroupSorting GroupSortingFlag
        {
            get
            {
                return iGroupSortingFlag;
            }
            set
            {
                iGroupSortingFlag = value;
            }
        }

        /// <summary>
        /// Gets or Sets the name of the gropup
        /// </summary>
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
        /// Gets or Sets the number of milkings per day expected by this group
        /// </summary>
        public byte MilkingsPerDay
        {
            get
            {
                return iMilkingsPerDay;
            }
            set
            {
                iMilkingsPerDay = value;
            }
        }

        /// <summary>
        /// Gets or Sets the method to be used for calculating the rations for the group
        /// </summary>
        public RationCalculationMethod RationCalculationMethod
        {
            get
            {
                return iRationCalculationMethod;
            }
            set
            {
                iRationCalculationMethod = value;
            }
        }

        public bool OverrideSteamingUp
        {
            get { return iOverrideSteamingUp; }
            set { iOverrideSteamingUp = value; }
        }

        public RationCurve SteamingUpCurve
        {
            get { return iSteamingUpCurve; }
            set { iSteamingUpCurve = value; }
        }

        public bool OverrideLeadFeeding
        {
            get { return iOverrideLeadFeeding; }
            set { iOverrideLeadFeeding = value; }
        }

        public RationCurve LeadFeedingCurve
        {
            get { return iLeadFeedingCurve; }
            set { iLeadFeedingCurve = value; }
        }

        /// <summary>
        /// Gets or Sets the method by which rations are calculated for this group.
        /// </summary>
        public RationCalculationType CalculationType
        {
            get
            {
                return iCalculationType;
            }
            set
            {
                iCalculationType = value;
            }
        }

        /// <summary>
        /// Gets or sets a value used for calculating the rations. This could be an amount or percentage depending upon the Calculation Type.
        /// </summary>
        public double RationCalculationValue
        {
            get
            {
                return iRationCalculationValue;
            }
            set
            {
                iRationCalculationValue = value;
            }
        }

        /// <summary>
        /// Gets or Sets the number of this group
        /// </summary>
        public int Number
        {
            get
            {
                return iNumber;
            }
            set
            {
                iNumber = value;
            }
        }

        /// <summary>
        /// Gets or Sets the flag for whether the group is for the
        /// purposes of milking
        /// </summary>
        public bool IsMilking
        {
            get
            {
                return iIsMilking;
            }
            set
            {
                iIsMilking = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Create a Group of a specified number with a specified name
        /// </summary>
        /// <param name="GroupNumber">Number of the group</param>
        /// <param name="Name">Name of the group</param>
        public Group(int GroupNumber, string Name)
        {
            iNumber = GroupNumber;
            iName = Name;
        }

        public Group()
        {
            iName = ""; 
        }

        /// <summary>
        /// Create a group with a specified group number
        /// </summary>
        /// <param name="number">Number of the group</param>
        public Group(int number)
        {
            iNumber = number;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates the SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data. </param>
        /// <param name="context">The destination (see StreamingContext) for this serialization. </param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iName", iName);
            info.AddValue("iCalculateRations", iCalculationType, typeof(RationCalculationType));
            info.AddValue("iRationCalculationValue", iRationCalculationValue);
            info.AddValue("iNumber", iNumber);
            info.AddValue("iGroupSortingFlag", iGroupSortingFlag, typeof(GroupSorting));
            info.AddValue("iRationCalculationMethod", iRationCalculationMethod, typeof(RationCalculationMethod));
            info.AddValue("iMilkingsPerDay", iMilkingsPerDay);
            info.AddValue("iIsMilking", iIsMilking);

            info.AddValue("iOverrideLeadFeeding", iOverrideLeadFeeding);
            info.AddValue("iLeadFeedingCurve", iLeadFeedingCurve, typeof(RationCurve));
            info.AddValue("iOverrideSteamingUp", iOverrideSteamingUp);
            info.AddValue("iSteamingUpCurve", iSteamingUpCurve, typeof(RationCurve));

        }

        /// <summary>
        /// Constructor used for deserialization. Sets default values that value to be set from the serialized data is not found. 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public Group(SerializationInfo info, StreamingContext context)
        {
            try
            {
                iName = info.GetString("iName");
            }
            catch (SerializationException)
            {
                iName = info.GetString("Name");

                try
                {
                    float mPlus = info.GetSingle("mPlus");
                    float minFeed = info.GetSingle("minFeed");
                    float maxFeed = info.GetSingle("maxFeed");
                    float concRate = info.GetSingle("concRate");

                    FeedToYieldCalculation mp = null;

                    for (int i = 0; i < GroupCollection.Instance.RationCalculations.Count; i++)
                    {
                        RationCalculationMethod r = GroupCollection.Instance.RationCalculations[i];

                        if (r is FeedToYieldCalculation)
                        {
                            FeedToYieldCalculation f = r as FeedToYieldCalculation;

                            if (f.ConcentrateRate == concRate &&
                                f.MaintenancePlus == mPlus &&
                                f.MaximumFeed == maxFeed &&
                                f.MinimumFeed == minFeed)
                            {
                                mp = f;
                                break;
                            }
                        }
                    }

                    if (mp == null)
                    {
                        mp = new FeedToYieldCalculation();
                        mp.MaintenancePlus = mPlus;
                        mp.ConcentrateRate = concRate;
                        mp.MinimumFeed = minFeed;
                        mp.MaximumFeed = maxFeed;

                        GroupCollection.Instance.RationCalculations.Add(mp);
                    }

                    bool val = info.GetBoolean("CalculateRations");

                    if (val)
                        iRationCalculationMethod = mp;
                    

                    val = info.GetBoolean("EnablePercentageSplit");

                    if (val)
                    {
                        iCalculationType = RationCalculationType.Percentage;
                        iRationCalculationValue = info.GetInt32("PercentageSplit");
                    }
                }

                catch { }

                GroupCollection groups = GroupCollection.Instance;

                if (Group.iCurrentGroupIndex == 0)
                    groups.Clear();

                iNumber = Group.iCurrentGroupIndex++;

                if (!groups.Contains(this))
                    groups.Add(this);

                return;
            }

            try
            {
                iCalculationType = (RationCalculationType)info.GetValue("iCalculateRations", typeof(RationCalculationType));
            }
            catch
            {
                iCalculationType = RationCalculationType.Disabled;
            }

            try
            {
                iNumber = info.GetInt32("iNumber");
            }
            catch { }

            try
            {
                iRationCalculationValue = info.GetDouble("iRationCalculationValue");
            }
            catch
            {
                iRationCalculationValue = 0; 
            }
            

            try
            {
                iGroupSortingFlag = (GroupSorting)info.GetValue("iGroupSortingFlag", typeof(GroupSorting));

                iRationCalculationMethod = (RationCalculationMethod)info.GetValue("iRationCalculationMethod", typeof(RationCalculationMethod));

                iMilkingsPerDay = info.GetByte("iMilkingsPerDay");

                if (info.HasValue("iIsMilking"))
                    iIsMilking = info.GetBoolean("iIsMilking");

                if (info.HasValue("iOverrideLeadFeeding"))
                {

                    iOverrideLeadFeeding = info.GetBoolean("iOverrideLeadFeeding");
                    iLeadFeedingCurve = (RationCurve)info.GetValue("iLeadFeedingCurve", typeof(RationCurve));

                    iOverrideSteamingUp = info.GetBoolean("iOverrideSteamingUp");
                    iSteamingUpCurve = (RationCurve)info.GetValue("iSteamingUpCurve", typeof(RationCurve));
                }
            }
            catch { }

        }

        #endregion

        #region Default Overrides
        public override string ToString()
        {
            return string.Format("{0} - {1}", iNumber, iName);
        }

        public override bool Equals(object obj)
        {
            if (obj is Group)
                return Equals(obj as Group);
            else if (obj is int)
                return ((int)obj == iNumber);

            return base.Equals(obj);
        }

        public bool Equals(Group other)
        {
            return other.Number == iNumber;
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Represents a strongly typed collection of group objects
    /// </summary>
    [Serializable]
    public class GroupCollection : ISerializable, IEnumerable
    {
        #region Singleton Instance, Properties & Constructors
        private GroupCollection()
        {
            Reset();
        }

        class NestedGroupCollection
        {
            static NestedGroupCollection() { }

            internal static GroupCollection instance = new GroupCollection();
        }

        /// <summary>
        /// Gets the single instance of the group collection
        /// </summary>
        public static GroupCollection Instance
        {
            get
            {
                return NestedGroupCollection.instance;
            }
        }

        
        #endregion

        #region Method collection and enumerator
        /// <summary>
        /// Initialises the group collection, typcially for deserialised collections.
        /// </summary>
        public void InitialiseGroupCollection()
        {
            for (int i = 0; i < List.Count; i++)
            {
                Group g = List[i] as Group;

                if (!(g.RationCalculationMethod is DisabledRationCalculation))
                {
                    for (int j = 0; j < iRationCalculations.Count; j++)
                    {
                        RationCalculationMethod m = iRationCalculations[j];

                        if (g.RationCalculationMethod.UniqueIdentifier == m.UniqueIdentifier)
                        {
                            g.RationCalculationMethod = m;
                            break;
                        }
                    }
                }
            }
        }
                

        /// <summary>
        /// Resets the collection resulting in a collection of a single default group.
        /// </summary>
        public void Reset()
        {
            List.Clear();
            this.Add(new Group(1, LocaleManager.GetUIString("GroupCollection_DefaultGroupName")));
            iDefaultMilkingsPerDay = 2;
            iRationCalculations = new RationCalculationCollection();
        }

        /// <summary>
        /// Gets or Sets the default number of milkings per day expected by groups
        /// </summary>
        public byte DefaultMilkingsPerDay
        {
            get
            {
                return iDefaultMilkingsPerDay;
            }
            set
            {
                iDefaultMilkingsPerDay = value;
            }
        }

        /// <summary>
        /// Gets the maximum milkings per day expected by all the groups
        /// </summary>
        public byte MaximumMilkingsPerDay
        {
            get
            {
                byte maxMPD = 1;

                for (int i = 0; i < List.Count; i++)
                {
                    byte mpd = (List[i] as Group).MilkingsPerDay;

                    if (mpd > maxMPD)
                        maxMPD = mpd;
                }

                return maxMPD;
            }
        }

        /// <summary>
        /// Gets or Sets the ration calculation methods for the groups in this collection.
        /// </summary>
        public TELLETIA.Micro.Data.Rations.RationCalculationCollection RationCalculations
        {
            get { return iRationCalculations; }
            set { iRationCalculations = value; }
        }
        #endregion
  
        #region Variables
        private byte iDefaultMilkingsPerDay = 2;

        private TELLETIA.Micro.Data.Rations.RationCalculationCollection iRationCalculations = new TELLETIA.Micro.Data.Rations.RationCalculationCollection();

        /// <summary>
        /// Internal .Net ArrayList that is the repository for the group objects
        /// </summary>
        protected ArrayList List = new ArrayList();
        #endregion

        #region Indexers
        /// <summary>
        /// Gets or Sets a group at a given index
        /// </summary>
        public Group this[int index]
        {
            get
            {
                return List[index] as Group;
            }
            set
            {
                List[index] = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Get the index of a particular group
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public int IndexOf(Group g)
        {
            return List.IndexOf(g);
        }

        /// <summary>
        /// Get group according to group number
        /// </summary>
        /// <param name="GroupNumber"></param>
        /// <returns></returns>
        public int IndexOf(int GroupNumber)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if ((List[i] as Group).Number == GroupNumber)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Add a group to the collection
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(Group value)
        {
            return List.Add(value);
        }

        /// <summary>
        /// Insert a group at a particular position within the collection
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void Insert(int index, Group value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// Remove a particular group
        /// </summary>
        /// <param name="value"></param>
        public void Remove(Group value)
        {
            List.Remove(value);
        }

        /// <summary>
        /// Check a group exists within the collection
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(Group value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// Remove all groups from the collection
        /// </summary>
        public void Clear()
        {
            List.Clear();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of groups currently contained within the collection
        /// </summary>
        public int Count
        {
            get
            {
                return List.Count;
            }
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates the SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iRationCalculations", iRationCalculations, typeof(TELLETIA.Micro.Data.Rations.RationCalculationCollection));
            info.AddValue("iList", List, typeof(ArrayList));
            info.AddValue("iDefaultMilkingsPerDay", iDefaultMilkingsPerDay);
        }

        /// <summary>
        /// Deserialize a specified group collection.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private GroupCollection(SerializationInfo info, StreamingContext context)
        {
            try
            {
                iRationCalculations = info.GetValue("iRationCalculations", typeof(TELLETIA.Micro.Data.Rations.RationCalculationCollection)) as TELLETIA.Micro.Data.Rations.RationCalculationCollection;
                iDefaultMilkingsPerDay = info.GetByte("iDefaultMilkingsPerDay");
            }
            catch
            {

            }

            try
            {
                List = (ArrayList)info.GetValue("iList", typeof(ArrayList));
            }
            catch
            {
                Reset();
            }

            NestedGroupCollection.instance = this;
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Get an enumerator for iteratiion through the collection
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
        #endregion

        #region Interchange Functionality

        /// <summary>
        /// Parse a string of soap formatted data to create a completely new group collection
        /// </summary>
        /// <param name="s"></param>
        public void Parse(string s)
        {
            //  Convert string to stream
            try
            {
                MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(s));

                // Only the types a group collection holds are read; any other type name makes
                // deserialization fail, which surfaces as a FormatException.
                SoapFormatter sf = new SoapFormatter();
                sf.Binder = new PacketTypeBinder(typeof(GroupCollection), typeof(Group), typeof(Group.RationCalculationType),
                    typeof(GroupSorting), typeof(RationCalculationCollection), typeof(DisabledRationCalculation),
                    typeof(FeedToYieldCalculation), typeof(RationCurve), typeof(RationCurvePoint),
                    typeof(RationCalculationCurvePointType), typeof(ArrayList), typeof(object[]), typeof(Guid));

                GroupCollection gc = (GroupCollection)(sf.Deserialize(m));

                m.Close();

                gc.InitialiseGroupCollection();
            }
            catch
            {
                throw new FormatException("The format of s is not valid");
            }
        }

        /// <summary>
        /// Convert the group collection to a soap buffer
        /// </summary>
        /// <returns></returns>
        public string ToSoapPacket()
        {
            try
            {
                MemoryStream stream = new MemoryStream();

                SoapFormatter soapFormatter = new SoapFormatter();

                soapFormatter.Serialize(stream, this);

                stream.Flush();

                stream.Seek(0, SeekOrigin.Begin);

                return (new StreamReader(stream, true)).ReadToEnd();
            }
            catch
            {
            }

            return "ERROR";
        }
        #endregion
    }
}
