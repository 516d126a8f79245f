/*
 * Models the Micro M5 out-of-parlour settings, including ten OOP_DISABLED_PERIOD entries, and
 * converts them to and from a byte array. ReadStream checks the header, then reads each field in a
 * fixed order and builds ten fresh periods. It reads the maximum period feed only when Version is
 * at least 0x0102, then checks the footer, and it throws ArgumentException on a header or footer
 * mismatch. ToArray writes the same layout at fixed offsets, so its offsets and ReadStream's order
 * must change together. Both methods store currentDay as whole seconds after the Unix epoch.
 */
using System;
using System.Text;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    /// <summary>
    /// One period with an active flag, a day value, and start and end times held as hour and minute
    /// bytes; each period takes eight bytes in the settings block.
    /// </summary>
    public class OOP_DISABLED_PERIOD
    {
        public bool active { get; set; }
        public OOP_DISABLED_DAY dayOfWeek { get; set; }
        public byte startHour { get; set; }
        public byte startMinute { get; set; }
        /// <summary>
        /// Adds startHour and startMinute to today's local date and ignores dayOfWeek. For example,
        /// 22 and 30 give 22:30 today, and an hour of 25 rolls over to 01:00 tomorrow because
        /// AddHours carries past midnight.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                DateTime startTime = DateTime.Now;
                startTime = startTime.Date;
                startTime = startTime.AddHours(startHour);
                return startTime.AddMinutes(startMinute);
            }
        }
        public byte endHour { get; set; }
        public byte endMinute { get; set; }
        /// <summary>
        /// Built the same way from endHour and endMinute on today's date, so a period from 22:00 to
        /// 02:00 yields an EndTime earlier than its StartTime.
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                DateTime endTime = DateTime.Now;
                endTime = endTime.Date;
                endTime = endTime.AddHours(endHour);
                return endTime.AddMinutes(endMinute);
            }
        }

        // Constructor
        public OOP_DISABLED_PERIOD()
        {
            active = false;
            dayOfWeek = OOP_DISABLED_DAY.OOP_DISABLED_DAY_EVERYDAY;
            startHour = 0;
            startMinute = 0;
            endHour = 0;
            endMinute = 0;
        }
    }

    public class MicroM5OutOfParlourSettings : MicroM5SettingsBase
    {
        private const ushort OOP_SETTINGS_HEADER = 35757;
        private const ushort OOP_SETTINGS_VERSION = 0x0100;
        private const ushort OOP_SETTINGS_FOOTER = 48331;

        // Fields
        public ushort Version { get; set; }
        public OOP_SYSTEM_TYPES oopType { get; set; }
        public byte stalls { get; set; }
        public byte feedersToRun { get; set; }
        public byte periods { get; set; }
        public ushort secondsBetweenFeeds { get; set; }
        public byte feedPeriodCarryOver { get; set; }
        /// <summary>
        /// ReadStream replaces this array with ten new entries, and ToArray's layout has room for
        /// exactly ten of them, at offsets 12 to 91.
        /// </summary>
        public OOP_DISABLED_PERIOD[] disabledPeriods { get; set; }
        public byte startOfDayHour { get; set; }
        public byte startOfDayMinute { get; set; }
        /// <summary>
        /// Only the constructors and ReadStream set this value.
        /// </summary>
        public DateTime currentDay { get; protected set; }
        public byte currentPeriod { get; set; }
        public UInt64 masterTag { get; set; }
        public byte visitCountWarning { get; set; }
        public byte visitLengthWarning { get; set; }
        public OOP_FEEDERS feederSetup { get; set; }
        public byte uneatenFeedWarningLevel { get; set; }
        /// <summary>
        /// Present in the block only when Version is 0x0102 or higher. The parameterless
        /// constructor leaves it at 0 and sets Version to 0x0100, so a default instance never
        /// writes it.
        /// </summary>
        public ushort maximumPeriodFeed { get; set; }

        // Constructors
        public MicroM5OutOfParlourSettings()
        {
            // sensible defaults
            Version = OOP_SETTINGS_VERSION;
            oopType = OOP_SYSTEM_TYPES.OOP_SYSTEM_TYPE__NONE;
            stalls = 4;
            feedersToRun = 4;
            secondsBetweenFeeds = 30;
            periods = 4;
            feedPeriodCarryOver = 20;
            disabledPeriods = new OOP_DISABLED_PERIOD[]
            {
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD(),
                new OOP_DISABLED_PERIOD()
            }; 
            startOfDayHour = 0;
            startOfDayMinute = 0;
            currentDay = DateTime.Now.Date;
            currentPeriod = 0;
            masterTag = 0;
            visitCountWarning = 50;
            visitLengthWarning = 5;
            feederSetup = OOP_FEEDERS.OOP_FEEDERS__FEED_A;
            uneatenFeedWarningLevel = 2;
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one leaves every field at its type default
        /// until the input fills it, so disabledPeriods starts null.
        /// </summary>
        public MicroM5OutOfParlourSettings(byte[] buffer, int offset, int length) : base(buffer, offset, length)
        {
        }
        public MicroM5OutOfParlourSettings(string path) : base(path)
        {
        }

        // Methods
        protected override void ReadStream()
        {
            // Get and check header
            ushort header = ReadUInt16();
            if (header != OOP_SETTINGS_HEADER)
            {
                throw new ArgumentException("Header is incorrect");
            }

            // Read fields
            Version = ReadUInt16();
            oopType = (OOP_SYSTEM_TYPES)ReadUInt16();
            stalls = ReadUInt8();
            feedersToRun = ReadUInt8();
            secondsBetweenFeeds = ReadUInt16();
            periods = ReadUInt8();
            feedPeriodCarryOver = ReadUInt8();

            // Read OOP disabled periods
            disabledPeriods = new OOP_DISABLED_PERIOD[10];
            for (int ii = 0; ii < disabledPeriods.Length; ii++)
            {
                // Each period takes eight bytes: the active flag over two bytes, the day value
                // over two, then the start hour, start minute, end hour and end minute.
                disabledPeriods[ii] = new OOP_DISABLED_PERIOD()
                {
                    active = ReadBoolean(),
                    dayOfWeek = (OOP_DISABLED_DAY)ReadUInt16(),
                    startHour = ReadUInt8(),
                    startMinute = ReadUInt8(),
                    endHour = ReadUInt8(),
                    endMinute = ReadUInt8()
                };
            }

            startOfDayHour = ReadUInt8();
            startOfDayMinute = ReadUInt8();
            UInt64 tempCurrentDay = ReadUInt64();
            // The stored seconds are added to the epoch, so 86400 gives the day after it; the
            // result has DateTimeKind Unspecified.
            currentDay = (new DateTime(1970, 1, 1)).AddSeconds(tempCurrentDay);
            currentPeriod = ReadUInt8();
            // reserved 1 byte
            UInt16 tempReserved = ReadUInt8();
            masterTag = ReadUInt64();
            visitCountWarning = ReadUInt8();
            visitLengthWarning = ReadUInt8();
            feederSetup = (OOP_FEEDERS)ReadUInt16();
            uneatenFeedWarningLevel = ReadUInt8();
            // Reserved by update in v2.6.9
            var reservedSpare = ReadUInt8();

            if (Version >= 0x0102)
            {
                maximumPeriodFeed = ReadUInt16();
            }

            // Get and check footer
            ushort footer = ReadUInt16();
            // Reached only after every earlier field has been read, so a footer mismatch also
            // shows that the Version-dependent length did not fit the data.
            if (footer != OOP_SETTINGS_FOOTER)
            {
                throw new ArgumentException("Footer is incorrect");
            }

        }

        public override byte[] ToArray()
        {
            // The block is laid out as ReadStream reads it: 12 header bytes, ten 8-byte periods at
            // offsets 12 to 91, 26 more bytes to 117, the maximum period feed from V1.02, then the
            // footer.
            byte[] output = new byte[2 + 2 + 2 + 1 + 1 + 2 + 1 + 1
                + ((2 + 2 + 1 + 1 + 1 + 1) * 10)         // OOP disabled periods
                + 1 + 1 + 8 + 1 + 1 + 8 + 1 + 1 + 2 + 1 + 1 // more data
                + (Version >= 0x0102 ? 2 : 0)            // maximum period feed
                + 2];                                    // footer
            // The array totals 120 bytes for a Version below 0x0102 and 122 otherwise.
            output.Initialize();

            // Write data
            Array.Copy(BitConverter.GetBytes(OOP_SETTINGS_HEADER), 0, output, 0, 2);
            Array.Copy(BitConverter.GetBytes(Version), 0, output, 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort)oopType), 0, output, 4, 2);
            output[6] = stalls;
            output[7] = feedersToRun;
            Array.Copy(BitConverter.GetBytes(secondsBetweenFeeds), 0, output, 8, 2);
            output[10] = periods;
            output[11] = feedPeriodCarryOver;

            int curpos = 12;
            foreach (OOP_DISABLED_PERIOD disabledPeriod in disabledPeriods)
            {
                // Only the first of the flag's two bytes is written; the second stays zero, which
                // gives the two-byte layout ReadBoolean reads.
                Array.Copy(BitConverter.GetBytes(disabledPeriod.active), 0, output, curpos + 0, 1);
                Array.Copy(BitConverter.GetBytes((ushort)disabledPeriod.dayOfWeek), 0, output, curpos + 2, 2);
                output[curpos + 4] = disabledPeriod.startHour;
                output[curpos + 5] = disabledPeriod.startMinute;
                output[curpos + 6] = disabledPeriod.endHour;
                output[curpos + 7] = disabledPeriod.endMinute;

                curpos += 8;
            }

            output[92] = startOfDayHour;
            output[93] = startOfDayMinute;
            // The cast drops any fractional seconds. Values set by the constructor or by
            // ReadStream are already whole seconds.
            TimeSpan currentDayOffset = currentDay.Subtract(new DateTime(1970, 1, 1));
            Array.Copy(BitConverter.GetBytes((UInt64)currentDayOffset.TotalSeconds), 0, output, 94, 8);
            output[102] = currentPeriod;
            // 1 byte reserved - leave as 0
            Array.Copy(BitConverter.GetBytes(masterTag), 0, output, 104, 8);
            output[112] = visitCountWarning;
            output[113] = visitLengthWarning;
            Array.Copy(BitConverter.GetBytes((ushort)feederSetup), 0, output, 114, 2);
            output[116] = uneatenFeedWarningLevel;
            // 1 byte reserved - leave as 0
            if (Version >= 0x0102)
            {
                Array.Copy(BitConverter.GetBytes(maximumPeriodFeed), 0, output, 118, 2);
            }

            // Writing at Length minus 2 puts the footer at 118 for a Version below 0x0102 and at
            // 120 otherwise.
            Array.Copy(BitConverter.GetBytes(OOP_SETTINGS_FOOTER), 0, output, output.Length - 2, 2);
            return output;
        }
    }
}
