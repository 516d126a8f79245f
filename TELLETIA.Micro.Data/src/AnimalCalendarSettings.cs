/*
 * Holds ten day-count settings for an animal breeding calendar as one shared instance and turns
 * them to and from SOAP text. ToSoapPacket writes the current object through GetObjectData. Parse
 * reads a packet through a binder that accepts only this class. The private constructor the
 * formatter calls during that read replaces the shared instance, so Parse saves that instance
 * beforehand and puts it back afterwards. Parse then copies the read values into the object it was
 * called on.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Implementing ISerializable makes the formatter use GetObjectData and the private constructor
    /// instead of reading fields by reflection.
    /// </summary>
    [Serializable]
    public class AnimalCalendarSettings : ISerializable  
    {
        public double DaysUntillFirstHeat
        {
            get { return iDaysUntillFirstHeat; }
            set { iDaysUntillFirstHeat = value; }
        }
        public double DaysBetweenHeatCycles
        {
            get { return iDaysBetweenHeatCycles; }
            set { iDaysBetweenHeatCycles = value; }
        }

        public double LengthOfPeriodWithMale
        {
            get { return iLengthOfPeriodWithMale; }
            set { iLengthOfPeriodWithMale = value; }
        }

        public double DaysBeforePD
        {
            get { return iDaysBeforePD; }
            set { iDaysBeforePD = value; }
        }

        public double DaysUntillCalving
        {
            get { return iDaysUntillCalving; }
            set { iDaysUntillCalving = value; }
        }
        public double DaysUntillHeatAfterCalving
        {
            get { return iDaysUntillHeatAfterCalving; }
            set { iDaysUntillHeatAfterCalving = value; }
        }
        public double DaysUntillNextService
        {
            get { return iDaysUntillNextService; }
            set { iDaysUntillNextService = value; }
        }
        public double DryOffPeriodStart
        {
            get { return iDryOffPeriodStart; }
            set { iDryOffPeriodStart = value; }
        }
        public double DryPeriodStart
        {
            get { return iDryPeriodStart; }
            set { iDryPeriodStart = value; }
        }
        public double DaysBeforeSteamingUp
        {
            get { return iDaysBeforeSteamingUp; }
            set { iDaysBeforeSteamingUp = value; }
        }

        /// <summary>
        /// The nested class's static constructor runs on first access, so the default instance is
        /// created lazily. After a herd file is loaded, this may return the object built by the
        /// deserialization constructor.
        /// </summary>
        public static AnimalCalendarSettings Instance
        {
            get { return AnimalCalendarSettings.NestedCowCalendarSettings.instance; }
        }

        private double iDaysUntillFirstHeat = 504; //24*21
        private double iDaysBetweenHeatCycles = 21; 
        /// <summary>
        /// Keeps this default of 21 when a packet has no entry for it.
        /// </summary>
        private double iLengthOfPeriodWithMale = 21;
        private double iDaysBeforePD = 40;
        private double iDaysUntillCalving = 281; //280 = 9,33*"30 dana" + 1
        private double iDaysUntillHeatAfterCalving = 28; //28
        private double iDaysUntillNextService = 60; //60
        private double iDryOffPeriodStart = 70; //70
        private double iDryPeriodStart = 56; //56
        private double iDaysBeforeSteamingUp = 20;



        public AnimalCalendarSettings()
        {

        }

        /// <summary>
        /// Serializes this object to SOAP XML in memory and reads it back as text. The reader
        /// detects a byte order mark and otherwise decodes as UTF-8, which matches the UTF-8 bytes
        /// Parse builds. Any failure returns the literal text ERROR instead of throwing.
        /// </summary>
        public string ToSoapPacket()
        {
            try
            {
                MemoryStream ms1 = new MemoryStream();
                SoapFormatter format1 = new SoapFormatter();
                format1.Serialize(ms1, this);
                ms1.Flush();
                // Rewinds to the start because serializing leaves the position at the end, and
                // reading from there would give an empty string.
                ms1.Seek(0, SeekOrigin.Begin);
                StreamReader sr2 = new StreamReader(ms1, true);

                return sr2.ReadToEnd();
            }
            catch { }
            
            return "ERROR";
        }

        /// <summary>
        /// Any failure, including a type the binder rejects or a missing required entry, surfaces
        /// as FormatException and the inner exception is dropped. Fields are assigned only after
        /// deserialization succeeds, so a failed parse leaves this object unchanged.
        /// </summary>
        public void Parse(string s)
        {
            try
            {
                MemoryStream ms1 = new MemoryStream(Encoding.UTF8.GetBytes(s));
                SoapFormatter format1 = new SoapFormatter();
                format1.Binder = new SettingsBinder();
                // Captured before deserializing because the constructor the formatter calls
                // overwrites the shared instance.
                AnimalCalendarSettings shared = Instance;
                AnimalCalendarSettings cs = (AnimalCalendarSettings)format1.Deserialize(ms1);
                AnimalCalendarSettings.NestedCowCalendarSettings.instance = shared;
                ms1.Close();

                // Each value is copied into this object rather than replacing it, so existing
                // references keep seeing the restored numbers.
                iDaysBeforePD = cs.DaysBeforePD;
                iLengthOfPeriodWithMale = cs.LengthOfPeriodWithMale;
                iDaysBeforeSteamingUp = cs.DaysBeforeSteamingUp;
                iDaysBetweenHeatCycles = cs.DaysBetweenHeatCycles;
                iDaysUntillCalving = cs.DaysUntillCalving;
                iDaysUntillFirstHeat = cs.DaysUntillFirstHeat;
                iDaysUntillHeatAfterCalving = cs.DaysUntillHeatAfterCalving;
                iDaysUntillNextService = cs.DaysUntillNextService;
                iDryOffPeriodStart = cs.DryOffPeriodStart;
                iDryPeriodStart = cs.DryPeriodStart;

            }
            catch
            {
                throw new System.FormatException("The format of s is not valid");
            }
        }


        #region ISerializable
        /// <summary>
        /// Writes each field under its own name. These keys must match the ones read by the
        /// deserialization constructor, or a round trip fails or loses the value.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iDaysBeforePD", iDaysBeforePD);
            info.AddValue("iDaysBeforeSteamingUp", iDaysBeforeSteamingUp);
            info.AddValue("iDaysBetweenHeatCycles", iDaysBetweenHeatCycles);
            info.AddValue("iDaysUntillCalving", iDaysUntillCalving);
            info.AddValue("iDaysUntillFirstHeat", iDaysUntillFirstHeat);
            info.AddValue("iDaysUntillHeatAfterCalving", iDaysUntillHeatAfterCalving);
            info.AddValue("iDaysUntillNextService", iDaysUntillNextService);
            info.AddValue("iDryOffPeriodStart", iDryOffPeriodStart);
            info.AddValue("iDryPeriodStart", iDryPeriodStart);
            info.AddValue("iLengthOfPeriodWithMale", iLengthOfPeriodWithMale);
        }

        /// <summary>
        /// The formatter calls this during deserialization. Every key except
        /// iLengthOfPeriodWithMale is required, and a missing one throws.
        /// </summary>
        private AnimalCalendarSettings(SerializationInfo info, StreamingContext context)
        {
            iDaysBeforePD = info.GetDouble("iDaysBeforePD");
            iDaysBeforeSteamingUp = info.GetDouble("iDaysBeforeSteamingUp");
            iDaysBetweenHeatCycles = info.GetDouble("iDaysBetweenHeatCycles");
            iDaysUntillCalving = info.GetDouble("iDaysUntillCalving");
            iDaysUntillFirstHeat = info.GetDouble("iDaysUntillFirstHeat");
            iDaysUntillHeatAfterCalving = info.GetDouble("iDaysUntillHeatAfterCalving");
            iDaysUntillNextService = info.GetDouble("iDaysUntillNextService");
            iDryOffPeriodStart = info.GetDouble("iDryOffPeriodStart");
            iDryPeriodStart = info.GetDouble("iDryPeriodStart");

            // A packet without this entry is still accepted, and the field keeps its initializer
            // value.
            try { iLengthOfPeriodWithMale = info.GetDouble("iLengthOfPeriodWithMale"); }
            catch { }

            // A herd file's settings become the shared instance as they are read; Parse puts its
            // own instance back.
            AnimalCalendarSettings.NestedCowCalendarSettings.instance = this;
        }
        #endregion

        /// <summary>
        /// Holds the shared instance, which the static constructor creates the first time the field
        /// is touched. The deserialization constructor and Parse also write it.
        /// </summary>
        private class NestedCowCalendarSettings
        {
            internal static AnimalCalendarSettings instance;

            static NestedCowCalendarSettings()
            {
                instance = new AnimalCalendarSettings();
            }

            public NestedCowCalendarSettings()
            {
            }
        }

        private sealed class SettingsBinder : SerializationBinder
        {
            /// <summary>
            /// The formatter calls this with the type names it finds in the packet. Any name other
            /// than this class's full name throws, which ends the deserialization.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(AnimalCalendarSettings).FullName)
                    return typeof(AnimalCalendarSettings);

                throw new SerializationException("Unexpected type in settings packet");
            }
        }
    }
}
