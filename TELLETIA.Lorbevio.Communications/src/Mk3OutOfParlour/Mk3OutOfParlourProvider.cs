/*
 * Exchanges herd data with an out-of-parlour feeding control over a serial port: Upload and Delete
 * send animal packets, and Download reads animal records and then the attention list. Upload and
 * Download first find a port that delivers data, then read the control's firmware version, clock
 * and cow count. Each later request is built in iTransmitBuffer and usually sent only after a
 * packet whose second byte is 0x09 arrives; the reply is read into iRecieveBuffer and parsed from
 * there. Both buffers, the serial device and the trace log file are fields that every helper
 * shares, so the log file must be open and Connect must have succeeded before any helper runs.
 * Each public operation also appends summary text to iLogString, which is written to the event log
 * when the operation ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using TELLETIA.Localization;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.Attentions.MicroMarque3s;
using TELLETIA.Micro.Settings;
using TELLETIA.Lorbevio.Communications.Properties;
using TELLETIA.Lorbevio.Communications.SerialPorts;
using TELLETIA.Micro.Data.Attentions;
using TELLETIA.Lorbevio.DataImporters;


namespace TELLETIA.Lorbevio.Communications.Mk3OutOfParlour
{
    /// <summary>
    /// Each public operation opens its own trace log, connects, and disconnects in a finally block,
    /// so one instance can run several operations in turn; because they all share the buffer and
    /// port fields, calls on one instance must not overlap.
    /// </summary>
    public class Mk3OutOfParlourProvider : CommunicationsProviderBase
    {
        #region Fields

        /// <summary>
        /// Firmware version as the three-digit number read by GetOutOfParlourInfo, so "207" gives
        /// 207. It stays -1 until a reply is accepted. Values below 207 turn off the visit-length
        /// and unlinked-tag-code reads, and they make Upload handle deleted animals as soon as they
        /// are sent.
        /// </summary>
        private int iOutOfParlourVersion = -1;
        /// <summary>
        /// Control's clock as decoded from the info reply; GetOutOfParlourInfo compares it with the
        /// PC clock to decide whether to offer a time update.
        /// </summary>
        private DateTime iOutOfParlourTime = DateTime.MinValue;
        /// <summary>
        /// Packet being built for the next TransmitBuffer call. TransmitBuffer appends the checksum
        /// and end byte to this list in place, so every sender clears and rebuilds it before the
        /// next send.
        /// </summary>
        private readonly List<byte> iTransmitBuffer = new List<byte>();
        /// <summary>
        /// Last packet read by WaitForSerialData. CheckSum, RecieveAnimal, RecieveAttention and the
        /// callers' tests of byte 1 all read this shared array, so its contents are valid only
        /// until the next wait.
        /// </summary>
        private byte[] iRecieveBuffer = new byte[0];
        /// <summary>
        /// Options for this provider from the import filter collection; only AllowTagCodeChanges is
        /// read here, and it decides whether downloaded tag codes overwrite the herd's.
        /// </summary>
        private DosCowDataImportFilter flagOptions;

        /// <summary>
        /// Set by Connect to the port that delivered data, and set to null by Disconnect;
        /// PurgeBuffer, WaitForSerialData and TransmitBuffer all assume it is set.
        /// </summary>
        private ICommunicationsDevice iSerialPort;
        /// <summary>
        /// Cow count reported by the control in the info reply; while it is zero, Download reports
        /// progress without counts.
        /// </summary>
        private int iNumberOfCowsInOutOfParlour;
        /// <summary>
        /// Seven-bit sum of the last packet sent with a checksum, appended to that packet by
        /// TransmitBuffer.
        /// </summary>
        private byte iTransmitChecksum;

        /// <summary>
        /// Per-operation trace file, opened by Upload, Download or DownloadAttentionList and closed
        /// in their finally blocks. Every helper writes to it, so it must be open before Connect or
        /// any transfer step is called.
        /// </summary>
        private StreamWriter iLogFile;
        /// <summary>
        /// Collects summary text for the event log. Nothing here clears it, so each event-log entry
        /// written by this instance carries everything appended since construction.
        /// </summary>
        protected StringBuilder iLogString = new StringBuilder();
        #endregion

        #region Constructor

        public Mk3OutOfParlourProvider(AnimalCollection c, bool allowUserInterface, bool allowDelete) : base(c, allowUserInterface, allowDelete, true)
        {
            DosCowDataImportFilterCollection collection = null;
            // Filter options are read from the backup package's path when the collection came from
            // a backup package, and otherwise from the default filter file; only the Mk3
            // out-of-parlour set is kept.
            if (c.IsBackupPackage)
                collection = DosCowDataImportFilterCollection.FromBackupPackage(c.FilePath);
            else
                collection = DosCowDataImportFilterCollection.FromFile();
            flagOptions = collection.Mk3OutOfParlour;

            iLogString.AppendFormat("TELLETIA Out of Parlour Meridian Log Entry {0}", DateTime.Now);
            iLogString.AppendLine();
            iLogString.AppendLine();
        }

        #endregion

        #region Connect/Disconnect/Purge

        /// <summary>
        /// Returns true once a port delivers a packet. The current port is reused if it is still
        /// open and sends data; otherwise every port name is tried in turn, with the last good port
        /// moved to the front. Detection only waits for data and writes nothing, so it depends on
        /// the control sending packets without being asked. On success iSerialPort stays open on
        /// the found port, and its trimmed name is stored as the last good port.
        /// </summary>
        private bool Connect()
        {
            iLogFile.WriteLine("Connect()");
            // iIsConnecting is cleared on every return path, while iIsConnected is set only when a
            // port is found by the search below.
            iIsConnecting = true;

            // An already open port is kept only if it delivers a packet now; this path returns
            // true without touching iIsConnected.
            if ((iSerialPort != null) && iSerialPort.IsOpen && WaitForSerialData())
            {
                iIsConnecting = false;
                return true;
            }

            var ports = new List<string>();
            ports.AddRange(SerialPort.GetPortNames());

            // With the stored port first, a control that has not moved is found after a single
            // wait. The move happens only when the stored name appears exactly in the system's
            // list.
            if (Properties.Settings.Default.LastGoodMk3OutOfParlourCommPort != "None")
            {
                iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour Connect: The last good com port was: {0}", Properties.Settings.Default.LastGoodMk3OutOfParlourCommPort);
                iLogString.AppendLine();
                if (ports.Contains(Properties.Settings.Default.LastGoodMk3OutOfParlourCommPort))
                {
                    ports.Remove(Properties.Settings.Default.LastGoodMk3OutOfParlourCommPort);
                    ports.Insert(0, Properties.Settings.Default.LastGoodMk3OutOfParlourCommPort);
                }
            }
            for (int i = 0; i < ports.Count; i++)
            {
                string port = ports[i];
                try
                {
                    iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour Connect: Opening {0}", port);
                    iLogString.AppendLine();

                    // Trailing characters that are not digits are dropped, so "COM3x" becomes
                    // "COM3". A name with no digits at all, such as "ABC", shrinks to empty and is
                    // skipped just below.
                    while (!Char.IsDigit(port, (port.Length - 1)))
                    {
                        port = port.Substring(0, port.Length - 1);
                        if (port.Length == 0)
                            break;
                    }
                    if (port.Length == 0)
                    {
                        iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour Connect: Name trimming failed and returned a 0 length string");
                        iLogString.AppendLine();
                        continue;
                    }

                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Searching", port)));
                    // A new wrapper replaces iSerialPort for each candidate; a candidate that
                    // fails is closed below, or in the catch, before the next one is tried.
                    iSerialPort = new SerialPortWrapper(port);

                    // Any packet at all counts as finding the control; its contents are not
                    // checked.
                    if (WaitForSerialData())
                    {
                        iIsConnected = true;
                        iIsConnecting = false;
                        // The trimmed name is the one remembered, so the next Connect looks for
                        // that exact name in the port list.
                        Properties.Settings.Default.LastGoodMk3OutOfParlourCommPort = port;
                        iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour Connect: Meridian system found on {0}", port);
                        iLogString.AppendLine();
                        iLogFile.WriteLine("TELLETIA Mk3 Out of Parlour Connect: Meridian system found on {0}", port);
                        return true;
                    }
                    iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour Connect: Meridian system not found on {0}, closing port", port);
                    iLogString.AppendLine();
                    iLogFile.WriteLine("TELLETIA Mk3 Out of Parlour Connect: Meridian system not found on {0}, closing port", port);
                    iSerialPort.Close();
                }
                catch (Exception exc)
                {
                    // An exception on one port is logged and the loop moves on to the next port,
                    // so the search does not fail as a whole.
                    iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour Connect: Meridian system not found on {0}\r\n\r\nException: {1}", port, exc.ToString());
                    iLogString.AppendLine();
                    iLogFile.WriteLine("TELLETIA Mk3 Out of Parlour Connect: Meridian system not found on {0}\r\n\r\nException: {1}", port, exc.ToString());
                    if (iSerialPort != null) iSerialPort.Close();
                }
            }
            // Reached when no candidate delivered data, including when the system reported no
            // ports.
            iIsConnecting = false;
            return false;
        }

        /// <summary>
        /// Clears the connected flag and closes and drops the port, so the next Connect must search
        /// again; when no port is set, only the flag changes.
        /// </summary>
        private void Disconnect()
        {
            iLogFile.WriteLine("Disconnect()");
            iIsConnected = false;
            if (iSerialPort != null)
            {
                iSerialPort.Close();
                iSerialPort = null;
            }
        }

        /// <summary>
        /// Reads and discards whatever the port has buffered, so the next WaitForSerialData sees a
        /// packet arriving after this point rather than an old one.
        /// </summary>
        private void PurgeBuffer()
        {
            iLogFile.WriteLine("PurgeBuffer()");
            iSerialPort.ReadExisting();
        }

        #endregion

        #region Transmit/Recieve Methods

        /// <summary>
        /// Reads one packet into iRecieveBuffer and logs its bytes; true means at least one byte
        /// arrived. The argument 210 is 0xD2, the value that begins every packet sent here.
        /// </summary>
        private bool WaitForSerialData()
        {
            iLogFile.Write("WaitForSerialData() -> Recieved ");
            iRecieveBuffer = iSerialPort.GetPacket(210);
            if (iRecieveBuffer.Length > 0)
            {
                for (int i = 0; i < iRecieveBuffer.Length; i++)
                    iLogFile.Write("{0}, ", iRecieveBuffer[i]);
                iLogFile.WriteLine();
            }
            else
                iLogFile.WriteLine("(0 bytes recieved)");
            iLogFile.Flush();
            return iRecieveBuffer.Length != 0;
        }

        /// <summary>
        /// Sends iTransmitBuffer, first appending a checksum if asked and then the 0xFF end byte if
        /// asked. Both are added to the list itself, so a second call without clearing would send
        /// them twice.
        /// </summary>
        private void TransmitBuffer(bool sendCheckSum, bool sendEOD)
        {
            iLogFile.Write("TransmitBuffer(sendCheckSum: {0}, sendEOD: {1}) -> ", sendCheckSum, sendEOD);
            if (sendCheckSum)
            {
                iTransmitChecksum = 0;
                // The sum is masked to seven bits after each byte, which leaves the total modulo
                // 128. For 0xD2 then 0x06 it goes 210 & 0x7F = 82, then 82 + 6 = 88, so 88 is
                // appended. Because the result stays below 128, it can never equal the 0xFF end
                // byte.
                for (int i = 0; i < iTransmitBuffer.Count; i++)
                {
                    iTransmitChecksum += iTransmitBuffer[i];
                    iTransmitChecksum &= 0x7F;
                    iLogFile.Write("{0}, ", iTransmitBuffer[i]);
                }
                iTransmitBuffer.Add(iTransmitChecksum);
                iLogFile.Write("{0}, ", iTransmitChecksum);
            }
            if (sendEOD)
            {
                iTransmitBuffer.Add(0xFF);
                iLogFile.Write("255, ");
            }
            var data = iTransmitBuffer.ToArray();
            iSerialPort.Write(data, data.Length);
            iLogFile.WriteLine();
            iLogFile.Flush();
        }

        /// <summary>
        /// Checks a received packet laid out as data, then checksum, then end byte. The same
        /// seven-bit sum as TransmitBuffer is taken over all but the last two bytes and compared
        /// with the second-to-last byte. Callers test byte 1 before calling, so the packet has at
        /// least two bytes; with exactly two, the loop does not run and byte 0 is compared with
        /// zero.
        /// </summary>
        private bool CheckSum()
        {
            iLogFile.WriteLine("CheckSum()");
            byte checkSum = 0x00;
            for (int i = 0; i < (iRecieveBuffer.Length - 2); i++)
            {
                checkSum += iRecieveBuffer[i];
                checkSum = (byte)(checkSum & 0x7F);
            }
            return iRecieveBuffer[iRecieveBuffer.Length - 2] == checkSum;
        }

        #endregion

        #region Send/Recieve Animal/Attention

        /// <summary>
        /// Builds and sends one animal packet with a checksum and end byte. A deleted animal gets
        /// the short packet, code 0x1F plus the brand. Any other animal gets the full record, code
        /// 0x06, whose offsets RecieveAnimal reads back: brand at 2, group at 6, feeds at 9, 12, 15
        /// and 18, totals at 21 and 25, six zero bytes at 29, tag code at 35, steam-up amount at 51
        /// and steam-up days at 54.
        /// </summary>
        private void SendAnimal(FemaleAnimal animal)
        {
            iLogFile.WriteLine("SendAnimal({0})", animal.BrandNumber);
            int iData = 0;
            iTransmitBuffer.Clear();
            if (animal.DataStatus == AnimalDataStatus.Deleted)
            {
                iLogString.AppendFormat("Information: Delete/Archive Animal {0}", animal.BrandNumber);
                iLogString.AppendLine();
                iLogFile.WriteLine("Information: Delete/Archive Animal {0}", animal.BrandNumber);
                iLogFile.Flush();

                iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x1F }); // Control ID | Command Code
                // Brands are left-padded with zeros to four ASCII characters, so "12" is sent as
                // "0012". Upload skips brands longer than four before they reach this point.
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(animal.BrandNumber.PadLeft(4, '0')));
            }
            else
            {
                iLogString.AppendFormat("Information: Send Animal {0}", animal.BrandNumber);
                iLogString.AppendLine();
                iLogFile.WriteLine("Information: Send Animal {0}", animal.BrandNumber);
                iLogFile.Flush();

                iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x06 }); // Control ID | Command Code
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(animal.BrandNumber.PadLeft(4, '0')));
                // The group goes as its index in the herd's group list; a group missing from that
                // list gives -1, which the byte cast sends as 255. The two zero bytes fill offsets
                // 7 and 8, and offset 8 is where a received packet carries the visit count.
                iTransmitBuffer.AddRange(new byte[] { (byte)iAnimalCollection.Groups.IndexOf(animal.Group), 0x00, 0x00 }); // Animal Feed Info

                // Feeds are sent as whole tenths in fixed-width ASCII. For example, 12.37 becomes
                // 123.7, is truncated to 123 and goes as "123". Anything over 99.9 is capped at
                // "999", and the totals are capped at 999.9, sent as "9999".
                iData = (int)Math.Min(animal.OutOfParlourFeed.FeedA * 10f, 999f);
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(iData.ToString("D3")));
                iData = (int)Math.Min(animal.OutOfParlourFeed.FeedB * 10f, 999f);
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(iData.ToString("D3")));
                iData = (int)Math.Min(animal.OutOfParlourFeed.UneatenFeedA * 10f, 999f);
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(iData.ToString("D3")));
                iData = (int)Math.Min(animal.OutOfParlourFeed.UneatenFeedB * 10f, 999f);
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(iData.ToString("D3")));
                iData = (int)Math.Min(animal.OutOfParlourFeed.TotalFeedA * 10f, 9999f);
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(iData.ToString("D4")));
                iData = (int)Math.Min(animal.OutOfParlourFeed.TotalFeedB * 10f, 9999f);
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(iData.ToString("D4")));
                // Six zero bytes pad offsets 29 to 34, so the tag code starts at 35.
                iTransmitBuffer.AddRange(new byte[6]);

                // Send Tag Code
                var tagCode = string.Empty;
                // The tag code must fill exactly 16 characters. A longer code is cut to its first
                // 16, and a shorter one is left-padded with zeros, so a 15-digit code gains one
                // leading '0'.
                if (animal.TagCode.Length == 16)
                {
                    tagCode = animal.TagCode;
                }
                else if (animal.TagCode.Length > 16)
                {
                    iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour Upload Error: The animal {0} tag code {1} is not 16 digits long, it is {2} digits long, it has been padded for upload", animal.BrandNumber, animal.TagCode, animal.TagCode.Length);
                    iLogString.AppendLine();
                    iLogFile.WriteLine("TELLETIA Mk3 Out of Parlour Upload Error: The animal {0} tag code {1} is not 16 digits long, it is {2} digits long, it has been padded for upload", animal.BrandNumber, animal.TagCode, animal.TagCode.Length);
                    iLogFile.Flush();
                    tagCode = animal.TagCode.Substring(0, 16);
                }
                else
                {
                    iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour Upload Error: The animal {0} tag code {1} is not 16 digits long, it is {2} digits long, it has been trimmed for upload", animal.BrandNumber, animal.TagCode, animal.TagCode.Length);
                    iLogString.AppendLine();
                    iLogFile.WriteLine("TELLETIA Mk3 Out of Parlour Upload Error: The animal {0} tag code {1} is not 16 digits long, it is {2} digits long, it has been trimmed for upload", animal.BrandNumber, animal.TagCode, animal.TagCode.Length);
                    iLogFile.Flush();
                    tagCode = animal.TagCode.PadLeft(16, '0');
                }
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tagCode));

                // Send Steam Up Info
                iData = (int)Math.Min(animal.OutOfParlourFeed.ConsoleSteamUpAdd * 10f, 999f);
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(iData.ToString("D3")));
                // The steam-up amount above uses the same capped tenths encoding. The days go as
                // one raw byte rather than ASCII digits, and RecieveAnimal reads them back from
                // offset 54.
                iTransmitBuffer.Add((byte)animal.OutOfParlourFeed.ConsoleSteamUpDays);
            }
            // Upload then waits for the control's next packet to learn whether this animal was
            // accepted.
            TransmitBuffer(true, true);
        }

        /// <summary>
        /// Applies one received animal packet to the herd. It returns false only for the end-marker
        /// brand "0000" or when parsing throws, and either one ends Download's loop. An unknown
        /// brand is added as a new female animal. A brand that belongs to an animal that is not
        /// female is skipped, but the method still returns true so the download goes on. Any
        /// exception, such as a FormatException from non-digit feed text, becomes false, and an
        /// animal added before the failure stays in the herd.
        /// </summary>
        private bool RecieveAnimal()
        {
            try
            {
                int iData;
                string brand = Encoding.ASCII.GetString(iRecieveBuffer, 2, 4);
                iLogFile.WriteLine("RecieveAnimal() -> Cow: {0}", brand);
                if (brand == "0000") return false;
                // The brand comes padded to four digits with zeros; the herd's brands have none.
                brand = brand.TrimStart('0');

                FemaleAnimal animal;
                int iAnimal = iAnimalCollection.IndexOf(brand);
                if (iAnimal >= 0)
                {
                    if(iAnimalCollection[iAnimal] is FemaleAnimal){
                        animal = iAnimalCollection[iAnimal] as FemaleAnimal;
                    }
                    else{
                        return true;
                    }
                }
                else
                {
                    // The new animal starts with only its brand; the fields below fill in the
                    // rest.
                    animal = new FemaleAnimal(brand);
                    iAnimalCollection.Add(animal);
                }

                // The group byte is an index into the herd's group list; a value outside the list
                // leaves the animal's group as it was.
                iData = iRecieveBuffer[6];
                if (iData >= 0 && iData < iAnimalCollection.Groups.Count)
                    animal.Group = iAnimalCollection.Groups[iData];

                // The visit count is the raw byte at offset 8, so a byte value of 7 gives 7
                // visits; the round trip through text does not change the value.
                animal.OutOfParlourFeed.Visits = int.Parse(iRecieveBuffer[8].ToString());

                // Feed fields come back as ASCII digits in tenths, so "123" gives 12.3, and the
                // four-digit totals at offsets 21 and 25 likewise, as they are sent.
                animal.OutOfParlourFeed.FeedA = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 9, 3)) / 10f;
                animal.OutOfParlourFeed.FeedB = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 12, 3)) / 10f;
                animal.OutOfParlourFeed.TotalFeedA = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 21, 4)) / 10f;
                animal.OutOfParlourFeed.TotalFeedB = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 25, 4)) / 10f;
                // Tag codes from the control replace the herd's only when the import filter allows
                // it; otherwise the herd's tag code is kept.
                if (flagOptions.AllowTagCodeChanges)
                {
                    animal.TagCode = Encoding.ASCII.GetString(iRecieveBuffer, 35, 16);
                }
                animal.OutOfParlourFeed.ConsoleSteamUpAdd = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 51, 3)) / 10f;
                animal.OutOfParlourFeed.ConsoleSteamUpDays = (int)iRecieveBuffer[54];

                // Only firmware 207 or later is read for the total visit time: five seven-bit
                // bytes of seconds starting at offset 60. Older firmware leaves the stored value
                // untouched, and that stored value is what gets copied into today's record below.
                if (iOutOfParlourVersion >= 207)
                {
                    animal.OutOfParlourFeed.TotalVisitsLength = this.TimeSpanFromOutOfParlourTimeStamp(iRecieveBuffer, 60);
                }

                // Today's record, dated by the PC clock, gets the values just read. The uneaten
                // amounts at offsets 15 and 18 are stored only in this record, not in
                // OutOfParlourFeed.
                OutOfParlourDailyFeedRecord record = animal.OutOfParlourFeed.GetDailyFeedRecord(DateTime.Now.Date);
                record.Visits = animal.OutOfParlourFeed.Visits;
                record.TotalVisitsLength = animal.OutOfParlourFeed.TotalVisitsLength;
                record.FeedA = animal.OutOfParlourFeed.FeedA;
                record.UneatenFeedA = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 15, 3)) / 10f;
                record.FeedB = animal.OutOfParlourFeed.FeedB;
                record.UneatenFeedB = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 18, 3)) / 10f;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Turns one received attention packet into an entry in the herd's attention collection. It
        /// returns false only when the type at offsets 5 to 7 is "000", which DownloadAttentionList
        /// takes as the end of the list. Every other type returns true, including unknown types and
        /// those dropped by a warning level or the feeder setting. Parse failures throw to
        /// DownloadAttentionList's catch.
        /// </summary>
        private bool RecieveAttention()
        {
            iLogFile.WriteLine("RecieveAttention()");
            int attentionType = int.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 5, 3));
            if (attentionType != 0)
            {
                // The four characters at offsets 8 to 11 hold a brand, a stall, interface or
                // feeder number, or a feed value, depending on the type. When they parse as an
                // integer, number holds the value and the brand with leading zeros removed is
                // looked up. When they do not, number is 0 and animal stays null.
                string data = Encoding.ASCII.GetString(iRecieveBuffer, 8, 4);
                int number = 0;
                Animal animal = null;
                if (int.TryParse(data, out number))
                {
                    int index = iAnimalCollection.IndexOf(data.TrimStart('0'));
                    if (index >= 0)
                        animal = iAnimalCollection[index];
                }

                // The timestamp is yesterday's date at midnight plus the minutes in offsets 12 to
                // 15. For example, "0630" is 630 minutes, which gives 10:30 on the previous day by
                // the PC clock.
                DateTime timeStamp = DateTime.Now.Subtract(new TimeSpan(1, 0, 0, 0));
                timeStamp = timeStamp.Date;
                timeStamp = timeStamp.AddMinutes(double.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 12, 4)));
                iLogFile.Write(string.Format("Attention: {0:G} ", timeStamp));

                // The three digits at offsets 16 to 18 are a level whose meaning depends on the
                // type: tenths of feed for uneaten feed, and a plain count for high visits.
                int level = int.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 16, 3));

                 {
                    AttentionBase attention = null;
                    if (attentionType == 1) // A Feed Uneaten
                    {
                        // Uneaten feed arrives in tenths, so "045" is 4.5. It becomes an attention
                        // only when it is at least the warning level and the brand is found in the
                        // herd.
                        float feedLevel = (float)level / 10f;
                        if (feedLevel >= MicroSettings.Instance.OutOfParlourUneatenFeedWarningLevel)
                        {
                            if (animal != null)
                            {
                                AnimalUneatenFeedAttention feedAttention = new AnimalUneatenFeedAttention();
                                feedAttention.Animal = animal;
                                feedAttention.Value = feedLevel;
                                feedAttention.FeederGroup = 'A';
                                attention = feedAttention;
                                iLogFile.WriteLine(string.Format("Animal {0} has {1:F2} uneaten feed A (Above OutOfParlourUneatenFeedWarningLevel of {2})",
                                    data, feedLevel, MicroSettings.Instance.OutOfParlourUneatenFeedWarningLevel));
                            }
                            else
                            {
                                iLogFile.WriteLine(string.Format("Unknown animal {0} has {1:F2} uneaten feed A (Ignored as animal not found in herd)",
                                    data, feedLevel));
                            }
                        }
                        else
                        {
                            iLogFile.WriteLine(string.Format("Animal {0} has {1:F2} uneaten feed A (Ignored because level is below OutOfParlourUneatenFeedWarningLevel of {2})",
                                data, feedLevel, MicroSettings.Instance.OutOfParlourUneatenFeedWarningLevel));
                        }
                    }
                    else if (attentionType == 2) // No Visits
                    {
                        if (animal != null)
                        {
                            AnimalNoVisitsAttention noVisitsAttention = new AnimalNoVisitsAttention();
                            noVisitsAttention.Animal = animal;
                            attention = noVisitsAttention;
                            iLogFile.WriteLine("Animal " + data + " has made no visits");
                        }
                        else
                        {
                            iLogFile.WriteLine("Unknown animal " + data + " has made no visits (Ignored as animal not found in herd)");
                        }
                    }
                    else if (attentionType == 3) // Unlinked Tag
                    {
                        // Only firmware 207 or later carries the unlinked tag code, at offsets 19
                        // to 34; for older firmware it stays empty. Here the four-character field
                        // is a stall number, so the animal lookup plays no part.
                        string tagCode = iOutOfParlourVersion >= 207 ? Encoding.ASCII.GetString(iRecieveBuffer, 19, 16) : "";
                        StallUnlinkedTagAttention unlinkAttention = new StallUnlinkedTagAttention();
                        unlinkAttention.StallNumber = number;
                        unlinkAttention.TagCode = tagCode;
                        attention = unlinkAttention;
                        iLogFile.WriteLine(string.Format("Unlinked tag {0} in stall {1}", tagCode, number));
                    }
                    else if (attentionType == 4) // High Visits
                    {
                        // High visits compares the raw level, not tenths, with the warning level.
                        // An unknown animal above the level is logged but gets no attention.
                        if (level >= MicroSettings.Instance.OutOfParlourHighVisitWarningLevel)
                        {
                            if (animal != null)
                            {
                                AnimalHighVisitCountAttention highVisitAttention = new AnimalHighVisitCountAttention();
                                highVisitAttention.Animal = animal;
                                highVisitAttention.Visits = level;
                                attention = highVisitAttention;
                                iLogFile.WriteLine(string.Format("Animal {0} has made {1} visits (Above OutOfParlourHighVisitWarningLevel of {2})",
                                    data, level, MicroSettings.Instance.OutOfParlourHighVisitWarningLevel));
                            }
                            else
                            {
                                iLogFile.WriteLine(string.Format("Unknown animal {0} has made {1} visits (Above OutOfParlourHighVisitWarningLevel of {2})",
                                    data, level, MicroSettings.Instance.OutOfParlourHighVisitWarningLevel));
                            }
                        }
                        else
                        {
                            iLogFile.WriteLine(string.Format("Animal {0} has made {1} visits (Ignored because level is below OutOfParlourHighVisitWarningLevel of {2})",
                                data, level, MicroSettings.Instance.OutOfParlourHighVisitWarningLevel));
                        }
                    }
                    else if (attentionType == 5) // B Feed Uneaten
                    {
                        float feedLevel = (float)level / 10f;
                        // On systems set to feeder A only, feed B attentions are dropped before
                        // the level is even checked.
                        if (MicroSettings.Instance.OutOfParlourSystemType == MicroSettings.OutOfParlourSystemTypes.FeederAOnly)
                        {
                            iLogFile.WriteLine(string.Format("Animal {0} has {1:F2} uneaten feed B (Ignored because system is A feed only)", data, feedLevel));
                        }
                        else if (feedLevel >= MicroSettings.Instance.OutOfParlourUneatenFeedWarningLevel)
                        {
                            if (animal != null)
                            {
                                AnimalUneatenFeedAttention feedAttention = new AnimalUneatenFeedAttention();
                                feedAttention.Animal = animal;
                                feedAttention.Value = feedLevel;
                                feedAttention.FeederGroup = 'B';
                                attention = feedAttention;
                                iLogFile.WriteLine(string.Format("Animal {0} has {1:F2} uneaten feed B (Above OutOfParlourUneatenFeedWarningLevel of {2})",
                                    data, feedLevel, MicroSettings.Instance.OutOfParlourUneatenFeedWarningLevel));
                            }
                            else
                            {
                                iLogFile.WriteLine(string.Format("Unknown animal {0} has {1:F2} uneaten feed B (Ignored as animal not found in herd)",
                                    data, feedLevel));
                            }
                        }
                        else
                        {
                            iLogFile.WriteLine(string.Format("Animal {0} has {1:F2} uneaten feed B (Ignored because level is below OutOfParlourUneatenFeedWarningLevel of {2})",
                                data, feedLevel, MicroSettings.Instance.OutOfParlourUneatenFeedWarningLevel));
                        }
                    }
                    else if (attentionType == 10) //Fused Feeder
                    {
                        // A number above 100 marks feeder B, with the stall in the remainder, so
                        // "0105" gives stall 5 on feeder B. A number of 100 or less, including 100
                        // itself, is taken as the stall for feeder A.
                        if (number > 100)
                        {
                            number -= 100;
                            if (MicroSettings.Instance.OutOfParlourSystemType == MicroSettings.OutOfParlourSystemTypes.FeederAOnly)
                            {
                                iLogFile.WriteLine(string.Format("Fused stall: {0} Feeder B (Ignored because system is A feed only)",
                                     number));
                            }
                            else
                            {
                                StallFeederFuseAttention fuseAttention = new StallFeederFuseAttention();
                                fuseAttention.StallNumber = number;
                                fuseAttention.FeederGroup = 'B';
                                attention = fuseAttention;
                                iLogFile.WriteLine(string.Format("Fused stall: {0} Feeder B",
                                     number));
                            }
                        }
                        else
                        {
                            StallFeederFuseAttention fuseAttention = new StallFeederFuseAttention();
                            fuseAttention.StallNumber = number;
                            fuseAttention.FeederGroup = 'A';
                            attention = fuseAttention;
                            iLogFile.WriteLine(string.Format("Fused stall: {0} Feeder A",
                                 number));
                        }
                    }
                    else if (attentionType == 11) // Reset Comms
                    {
                        // Interface resets, stall no-visit and low-feed attentions are not tied to
                        // an animal, so they are raised whether or not the four characters match a
                        // brand.
                        attention = new SystemInterfaceAttention { Interface = number };
                        iLogFile.WriteLine(string.Format("Interface reset: {0}", number));
                    }
                    else if (attentionType == 12) // No Visits
                    {
                        StallNoVisitsAttention noVisitsAttention = new StallNoVisitsAttention();
                        noVisitsAttention.StallNumber = number;
                        attention = noVisitsAttention;
                        iLogFile.WriteLine(string.Format("No visits to atall: {0}", number));
                    }
                    else if (attentionType == 13) // Low Feed
                    {
                        // The low-feed value is the four characters parsed as a plain number, with
                        // no division by ten; non-numeric text throws a FormatException to the
                        // caller.
                        attention = new SystemLowFeedSupply { Value = float.Parse(data), FeederGroup = 'A' };
                        iLogFile.WriteLine(string.Format("Low feed A: {0}", ((SystemLowFeedSupply)attention).Value));
                    }
                    else if (attentionType == 14) // Low Feed
                    {
                        float sfv = float.Parse(data);
                        if (MicroSettings.Instance.OutOfParlourSystemType == MicroSettings.OutOfParlourSystemTypes.FeederAOnly)
                        {
                            iLogFile.WriteLine(string.Format("Low feed B: {0} (Ignored because system is A feed only)", sfv));
                        }
                        else
                        {
                            attention = new SystemLowFeedSupply { Value = float.Parse(data), FeederGroup = 'B' };
                            iLogFile.WriteLine(string.Format("Low feed B: {0}", sfv));
                        }
                    }
                    else
                    {
                        // Unknown types are only logged; the method still returns true, so the
                        // download goes on.
                        iLogFile.WriteLine(string.Format("Unkown attention code: 0x{0:X}", attentionType));
                    }

                    if (attention != null)
                    {
                        // Source OutOfParlour marks these attentions so that the next attention download
                        // can clear them before adding new ones.
                        attention.Source = AttentionSource.OutOfParlour;
                        attention.TimeStamp = timeStamp;
                        iAnimalCollection.AttentionCollection.Add(attention);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the control's clock to the PC time and keeps retrying until an acknowledgement
        /// arrives or Cancel is set; there is no attempt limit. Each try waits for any packet,
        /// sends the time packet with a checksum and end byte, and then needs the next packet's
        /// second byte to be 0x04.
        /// </summary>
        private void UpdateOutOfParlourTime()
        {
            iLogFile.WriteLine("UpdateOutOfParlourTime()");
            int tryCount = 0;
            string message = LocaleManager.GetUIString("Mk3OutOfParlourProvider_Label_UpdatingTime");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(message));

            PurgeBuffer();
            while (!Cancel)
            {
                iTransmitBuffer.Clear();
                iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x0B }); // Control ID | Command Code
                // Date and time go as raw bytes in the order day, month, year, hour, minute,
                // second, with the year as its offset from 2000. The packet is rebuilt on every
                // try, so each retry carries the current time.
                iTransmitBuffer.Add((byte)DateTime.Now.Day);
                iTransmitBuffer.Add((byte)DateTime.Now.Month);
                iTransmitBuffer.Add((byte)(DateTime.Now.Year - 2000));
                iTransmitBuffer.Add((byte)DateTime.Now.Hour);
                iTransmitBuffer.Add((byte)DateTime.Now.Minute);
                iTransmitBuffer.Add((byte)DateTime.Now.Second);
                if (WaitForSerialData())
                {
                    TransmitBuffer(true, true);
                    if (WaitForSerialData() && (iRecieveBuffer[1] == 0x04))
                        break;
                }
                tryCount++;
            }
        }

        /// <summary>
        /// Asks the control for its firmware version, clock and cow count, and stores them in the
        /// fields that Upload, Download and RecieveAnimal read. A reply counts only when its second
        /// byte is 0x0A and its checksum matches. After 16 tries without an accepted reply, or when
        /// Cancel is set, it gives up and leaves the fields as they were.
        /// </summary>
        private void GetOutOfParlourInfo()
        {
            iLogFile.WriteLine("GetOutOfParlourInfo()");
            int tryCount = 0;
            string message = LocaleManager.GetUIString("Mk3OutOfParlourProvider_Label_CheckingVersion");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(message));

            PurgeBuffer();
            while (!Cancel)
            {
                iTransmitBuffer.Clear();
                iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x0A }); // Control ID | Command Code
                if (WaitForSerialData())
                {
                    // The version request carries no checksum, only the end byte.
                    TransmitBuffer(false, true);
                    if (WaitForSerialData() && (iRecieveBuffer[1] == 0x0A) && CheckSum())
                    {
                        // The version is three ASCII digits, so "207" gives 207 and is logged as
                        // V2.07. Non-digit text throws here and ends the calling operation through
                        // its catch.
                        iOutOfParlourVersion = int.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 2, 3));
                        iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour: OOP Firmware Version: V{0}.{1}",
                            Encoding.ASCII.GetString(iRecieveBuffer, 2, 1),
                            Encoding.ASCII.GetString(iRecieveBuffer, 3, 2));
                        iLogString.AppendLine();

                        // The clock is five seven-bit bytes at offsets 5 to 9; the cow count is
                        // three ASCII digits at offsets 10 to 12.
                        iOutOfParlourTime = this.DateTimeFromOutOfParlourTimeStamp(iRecieveBuffer, 5);
                        iNumberOfCowsInOutOfParlour = int.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 10, 3));

                        iLogFile.WriteLine("GetOutOfParlourInfo() -> Version: {0}, Number of Cows: {1}, Time: {2}", iOutOfParlourVersion, iNumberOfCowsInOutOfParlour, iOutOfParlourTime);
                        DateTime now = DateTime.Now;
                        TimeSpan span = now.Subtract(iOutOfParlourTime);
                        // A difference of more than 300 seconds in either direction counts as a
                        // clock error. The dialog appears only when the user interface is allowed
                        // and the setting does not ignore time errors, and the clock is set only
                        // if the user answers OK.
                        if (Math.Abs(span.TotalSeconds) > 300)
                        {
                            iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour: Time error, time on OOP is {0} time on PC is {1}, control has {2} cows", iOutOfParlourTime, DateTime.Now, iNumberOfCowsInOutOfParlour);
                            iLogString.AppendLine();
                            if (!Properties.Settings.Default.IgnoreTimeErrorOnOutOfParlour && iAllowUserInterface)
                            {
                                Mk3OutOfParlourTimeErrorForm form = new Mk3OutOfParlourTimeErrorForm(iOutOfParlourTime);
                                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    UpdateOutOfParlourTime();
                                }
                            }
                        }
                        else
                        {
                            iLogString.AppendFormat("TELLETIA Mk3 Out of Parlour: Control time is {0} and control has {1} cows", iOutOfParlourTime, iNumberOfCowsInOutOfParlour);
                            iLogString.AppendLine();
                        }
                        break;
                    }
                }
                // tryCount reaches 16 after the sixteenth failed try, and that ends the loop.
                if (++tryCount > 15)
                {
                    iLogString.AppendLine("TELLETIA Mk3 Out of Parlour: Get Out of Parlour Info failed, too many attempts, control did not support the command.");
                    iLogString.AppendLine();
                    iLogFile.WriteLine("GetOutOfParlourInfo() -> No info, control didn't support the command");
                    break;
                }
            }

            iLogFile.Flush();
        }

        /// <summary>
        /// Decodes five bytes of seven bits each, lowest first, into seconds. Bytes 16, 14, 0, 0, 0
        /// give 16 + 14 × 128 = 1808 seconds, which is 30 minutes 8 seconds. The bytes are combined
        /// with OR, so each must stay below 128 for the fields not to overlap.
        /// </summary>
        private TimeSpan TimeSpanFromOutOfParlourTimeStamp(byte[] buffer, int offset)
        {
            uint timespan = (uint)(buffer[offset + 4] << 28);
            timespan |= (uint)(buffer[offset + 3] << 21);
            timespan |= (uint)(buffer[offset + 2] << 14);
            timespan |= (uint)(buffer[offset + 1] << 7);
            timespan |= (uint)(buffer[offset]);
            return TimeSpan.FromSeconds(Convert.ToDouble(timespan));
        }

        /// <summary>
        /// Uses the same seven-bit decoding as TimeSpanFromOutOfParlourTimeStamp, then counts the
        /// seconds forward from the fixed reference DateTime built below. The two decoders are
        /// separate copies, so a change to the encoding must be made in both.
        /// </summary>
        private DateTime DateTimeFromOutOfParlourTimeStamp(byte[] buffer, int offset)
        {
            uint datetime = (uint)(buffer[offset + 4] << 28);
            datetime |= (uint)(buffer[offset + 3] << 21);
            datetime |= (uint)(buffer[offset + 2] << 14);
            datetime |= (uint)(buffer[offset + 1] << 7);
            datetime |= (uint)(buffer[offset]);

            DateTime referencedate = new DateTime(2000, 1, 1, 0, 0, 0);
            return referencedate.AddSeconds(Convert.ToDouble(datetime));
        }
        #endregion

        #region Upload/Download

        /// <summary>
        /// A full upload sends every female animal whose brand is at most four characters, in
        /// sorted order.
        /// </summary>
        public override bool Upload()
        {
            return Upload(false);
        }

        /// <summary>
        /// Delete sends only animals marked deleted; the skip rule in Upload steps over all the
        /// others.
        /// </summary>
        public override bool Delete()
        {
            return Upload(true);
        }

        /// <summary>
        /// Sends the herd to the control one animal at a time, driven by the control's packets. A
        /// 0x09 packet triggers sending the current animal, 0x04 accepts it and moves on, and 0x03
        /// makes the next send of the same animal be reported as a resend. The index advances only
        /// on 0x04 or a skip, so the same animal is sent again after each 0x09 until 0x04 arrives.
        /// Deleted animals accepted by the control leave the herd when deletes are allowed or the
        /// in-parlour side has already deleted them.
        /// </summary>
        private bool Upload(bool deleteOnly)
        {
            Animal currentCow = null;
            try
            {
                iLogString.AppendFormat("TELLETIA Out of Parlour Upload Started at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                // FileMode.Create overwrites the previous upload log, so the file holds only the
                // latest run.
                iLogFile = new StreamWriter(new FileStream(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.Logs), "MkOOPUploadLog.txt"), FileMode.Create, FileAccess.ReadWrite));
                iLogFile.WriteLine("Upload started at {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogFile.WriteLine();
                iLogFile.WriteLine("Upload(deleteOnly: {0})", deleteOnly);
                iLogFile.Flush();

                // The early return below still runs the finally block, which disconnects, writes
                // the event-log entry and closes the log file.
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("Mk3OutOfParlourProvider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }

                // Get Out of Parlour Info (Version, Time and Number of animals)
                GetOutOfParlourInfo();

                // Sort the animal Collection.
                iAnimalCollection.Sort();

                // currentAniamlIndex points at the animal being sent and awaiting acceptance. A
                // removal leaves the index where it is, so it then points at the next animal.
                // reset records that the last packet was 0x03, so the next send is labelled as a
                // resend.
                int currentAniamlIndex = 0;
                bool reset = false;
                PurgeBuffer();
                while (currentAniamlIndex < iAnimalCollection.Count && !iCancelCommunications)
                {
                    currentCow = iAnimalCollection[currentAniamlIndex];
                    // Brands longer than four characters, male animals and, in delete-only mode,
                    // animals not marked deleted are stepped over. The delete-only skips write no
                    // log line.
                    if (currentCow.BrandNumber.Length > 4 ||
                        currentCow is MaleAnimal ||
                        (currentCow.DataStatus != AnimalDataStatus.Deleted && deleteOnly))
                    {
                        if (currentCow.BrandNumber.Length > 4)
                        {
                            iLogString.AppendFormat("Animal {0}: Skipped beacuse brand was too long. Brand was {1} digits, maximum is 4", currentCow.BrandNumber, currentCow.BrandNumber.Length);
                            iLogString.AppendLine();
                            iLogFile.WriteLine("Animal {0}: Skipped beacuse brand was too long. Brand was {1} digits, maximum is 4", currentCow.BrandNumber, currentCow.BrandNumber.Length);
                            iLogString.AppendLine();
                        }
                        else if (currentCow is MaleAnimal)
                        {
                            // The OOP does not support male animals so there is no need to send them.
                            iLogString.AppendFormat("Animal {0}: Skipped beacuse animal was male", currentCow.BrandNumber);
                            iLogString.AppendLine();
                            iLogFile.WriteLine("Animal {0}: Skipped beacuse animal was male", currentCow.BrandNumber);
                            iLogString.AppendLine();
                        }

                        currentAniamlIndex++;
                    }
                    else if (currentCow is FemaleAnimal)
                    {
                        FemaleAnimal animal = currentCow as FemaleAnimal;
                        // Each pass waits for one packet; when nothing arrives the loop just waits
                        // again, so it ends only on cancel or an exception.
                        if (WaitForSerialData())
                        {
                            if (iRecieveBuffer[1] == 0x04)
                            {
                                PurgeBuffer();
                                if (animal.DataStatus == AnimalDataStatus.Added)
                                {
                                    // An ack for an Added animal marks it as current on the
                                    // out-of-parlour side.
                                    animal.DataStatusOnOutOfParlour = AnimalDataStatus.Current;
                                }
                                else if (animal.DataStatus == AnimalDataStatus.Deleted)
                                {
                                    animal.DataStatusOnOutOfParlour = AnimalDataStatus.Deleted;

                                    // Without leave to delete, the animal stays until the in-parlour
                                    // control has deleted it too.
                                    if (iAllowDelete || animal.DataStatusOnInParlour == AnimalDataStatus.Deleted)
                                    {
                                        // If the animal is a dead or sold animal remove it from the collection.
                                        iAnimalCollection.RemoveAt(currentAniamlIndex);

                                        // Skip the increment of the currentCow index as the item is removed from the collection
                                        // and the next item will be at the current index.
                                        continue;
                                    }
                                }

                                // An accepted animal with any other status, or a deleted one that
                                // must be kept, moves the index on by one.
                                currentAniamlIndex++;
                            }
                            else if (iRecieveBuffer[1] == 0x03)
                            {
                                // The index is not advanced, so the same animal goes out again on
                                // the next 0x09, labelled as a resend.
                                reset = true;
                                PurgeBuffer();
                            }
                            else if (iRecieveBuffer[1] == 0x09)
                            {
                                if (animal.DataStatus == AnimalDataStatus.Deleted)
                                {
                                    // The deleting label takes precedence over the resend label
                                    // for a deleted animal.
                                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Deleting", animal.BrandNumber), currentAniamlIndex, iAnimalCollection.Count));
                                }
                                else if (reset)
                                {
                                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Resending", animal.BrandNumber), currentAniamlIndex, iAnimalCollection.Count));
                                }
                                else
                                {
                                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Sending", animal.BrandNumber), currentAniamlIndex, iAnimalCollection.Count));
                                }

                                SendAnimal(animal);
                                // reset is cleared once the animal has gone out again.
                                reset = false;

                                // On firmware older than 207, deleted animals are handled as soon
                                // as they are sent, without waiting for an ack. The later ack then
                                // applies to whichever cow sits at the same index; an added animal
                                // stays in the herd and is marked current by that ack.
                                if(iOutOfParlourVersion < 207)
                                {
                                    if (animal.DataStatus == AnimalDataStatus.Deleted)
                                    {
                                        animal.DataStatusOnOutOfParlour = AnimalDataStatus.Deleted;

                                        if (iAllowDelete || animal.DataStatusOnInParlour == AnimalDataStatus.Deleted)
                                        {
                                            // If the animal is a dead or sold animal remove it from the collection.
                                            iAnimalCollection.RemoveAt(currentAniamlIndex);
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }

                // Reached when every animal has been handled or when the upload is cancelled; a
                // cancelled upload also reports completion and returns true.
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), 1, 1));
                return true;
            }
            catch (TimeoutException exc)
            {
                // The cow being handled, if there is one, is named in both logs, so a timeout can
                // be traced to an animal.
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_UploadTimeOut");
                if (currentCow != null)
                {
                    iLogString.AppendFormat("TELLETIA Mk 3 Out of Parlour Upload Error on Cow Number {0}:\r\n\r\nTimeout Exception:\r\n{1}", currentCow.BrandNumber, exc.ToString());
                    iLogString.AppendLine();
                    iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Upload Error on Cow Number {0}:\r\n\r\nTimeout Exception:\r\n{1}", currentCow.BrandNumber, exc.ToString());
                    iLogFile.Flush();
                }
                else
                {
                    iLogString.AppendFormat("TELLETIA Mk 3 Out of Parlour Upload Error: Timeout Exception:\r\n{0}", exc.ToString());
                    iLogString.AppendLine();
                    iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Upload Error: Timeout Exception:\r\n{0}", exc.ToString());
                    iLogFile.Flush();
                }
            }
            catch (Exception exc)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_UploadFailed", exc.ToString());
                if (currentCow != null)
                {
                    iLogString.AppendFormat("TELLETIA Mk 3 Out of Parlour Upload Error on Cow Number {0}:\r\n\r\nException:\r\n{1}", currentCow.BrandNumber, exc.ToString());
                    iLogString.AppendLine();
                    iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Upload Error on Cow Number {0}:\r\n\r\nException:\r\n{1}", currentCow.BrandNumber, exc.ToString());
                    iLogString.AppendLine();
                    iLogFile.Flush();
                }
                else
                {
                    iLogString.AppendFormat("TELLETIA Mk 3 Out of Parlour Upload Error: Exception:\r\n{0}", exc.ToString());
                    iLogString.AppendLine();
                    iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Upload Error: Exception:\r\n{0}", exc.ToString());
                    iLogFile.Flush();
                }
            }
            finally
            {
                // Runs on every exit, including the early return after a failed Connect. It
                // releases the port, sends the accumulated iLogString to the event log, then
                // closes the trace file and sets its field to null.
                Disconnect();
                iLogString.AppendFormat("TELLETIA Out of Parlour Upload Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Information, EventLogWriterSources.TELLETIAOutOfParlour);

                iLogFile.WriteLine("TELLETIA Out of Parlour Upload Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogFile.Flush();
                iLogFile.Close();
                iLogFile.Dispose();
                iLogFile = null;
            }
            // Only paths that went through a catch reach this point, and ErrorInformation then
            // holds the message set in that catch.
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }

        /// <summary>
        /// Reads every animal from the control, then the attention list through
        /// DownloadAttentionList, whose result becomes this method's result. Herd saves are
        /// disabled during the transfer and re-enabled, with one Save, in the finally block, so the
        /// herd is saved whether the download succeeds, times out or fails.
        /// </summary>
        public override bool Download()
        {
            try
            {
                iLogFile = new StreamWriter(new FileStream(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.Logs), "MkOOPDownloadLog.txt"), FileMode.Create, FileAccess.ReadWrite));
                iLogFile.WriteLine("Download started at {0}", DateTime.Now.ToString());
                iLogFile.WriteLine();
                iLogFile.WriteLine("Download()");

                iLogString.AppendFormat("TELLETIA Out of Parlour Download Started at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();

                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("Mk3OutOfParlourProvider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }

                var count = 0;
                GetOutOfParlourInfo();

                // With a known cow count, progress carries counts; otherwise it is a plain
                // message.
                if (iNumberOfCowsInOutOfParlour > 0)
                {
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_Downloading"), 0, 0));
                }
                else
                {
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_Downloading")));
                }

                iAnimalCollection.DisableSaves();

                iTransmitBuffer.Clear();
                // The opening request carries '0000' as four ASCII zeros. It is sent, with only
                // the end byte, when the first packet whose second byte is 0x09 arrives.
                iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x02, 0x30, 0x30, 0x30, 0x30 }); // Control ID | Command Code | '0000' (Request First cow)
                PurgeBuffer();
                // This wait has no time limit; it ends on the first 0x09 packet or on cancel.
                while (!iCancelCommunications)
                {
                    if (WaitForSerialData())
                    {
                        if (iRecieveBuffer[1] == 0x09)
                        {
                            TransmitBuffer(false, true);
                            break;
                        }
                    }
                }

                // time marks the last valid animal packet and is the start point for the 30-second
                // limit below.
                DateTime time = DateTime.Now;
                while (!iCancelCommunications)
                {
                    iTransmitBuffer.Clear();
                    // Each round sends code 0x09 when the next 0x09 packet arrives, then reads the
                    // packet after that as the reply.
                    iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x09 }); // Control ID | Command Code (Give me more cows plz!)
                    PurgeBuffer();
                    while (!iCancelCommunications)
                    {
                        if (WaitForSerialData())
                        {
                            if (iRecieveBuffer[1] == 0x09)
                            {
                                TransmitBuffer(false, true);
                                break;
                            }
                        }
                    }
                    if (iCancelCommunications)
                        break;

                    // When nothing arrives, the round starts again with a fresh request and the
                    // 30-second limit is not checked. That limit applies only when a packet
                    // arrives that is not a valid animal.
                    if (WaitForSerialData())
                    {
                        // A reply counts only if its second byte is 0x06 and its checksum matches.
                        // RecieveAnimal returning false ends the loop, whether from the "0000" end
                        // brand or a parse failure.
                        if (iRecieveBuffer[1] == 0x06 && CheckSum())
                        {
                            time = DateTime.Now;
                            if (RecieveAnimal())
                            {
                                CommunicationsProgressChangedEventArgs e;
                                if (iNumberOfCowsInOutOfParlour > 0)
                                {
                                    count++;
                                    // The total is never below the count so far: with 100 cows
                                    // reported, the 120th cow received shows as 120 of 120.
                                    e = new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_Downloading"), count, Math.Max(count, iNumberOfCowsInOutOfParlour));
                                }
                                else
                                {
                                    e = new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_Downloading"));
                                }
                                OnProgressChanged(e);
                            }
                            else
                            {
                                // There was an error parsing the animal or the animal was 0000
                                break;
                            }
                        }
                        else
                        {
                            // More than 30 seconds without a valid animal packet ends the download
                            // with a time-out; this return still runs the finally block.
                            var diff = DateTime.Now.Subtract(time);
                            if (diff.TotalSeconds > 30)
                            {
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Error_DownloadTimeOut"), 0, 0));
                                iLogString.AppendLine("TELLETIA Mk 3 Out of Parlour Download Error: Control did not supply a valid packet for 30 seconds");
                                iLogString.AppendLine();
                                iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Download Error: Control did not supply a valid packet for 30 seconds");
                                return false;
                            }
                            iTransmitBuffer.Clear();
                            // Otherwise a 0xD2 0x03 packet is sent when the next 0x09 packet
                            // arrives, and the outer loop then goes on with a fresh 0x09 request.
                            iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x03 });
                            var ifp = String.Empty;
                            for (var i = 0; i < iRecieveBuffer.Length; i++)
                                ifp += String.Format("{0}, ", iRecieveBuffer[i]);
                            iLogString.AppendFormat("Download() --> Recieve Cow --> Checksum Error\r\nPacket => {0}", ifp);
                            iLogString.AppendLine();
                            iLogFile.WriteLine("Download() --> Recieve Cow --> Checksum Error\r\nPacket => {0}", ifp);
                            while (!iCancelCommunications)
                            {
                                if (WaitForSerialData())
                                {
                                    if (iRecieveBuffer[1] == 0x09)
                                    {
                                        TransmitBuffer(false, true);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Also reached after a cancel; DownloadAttentionList then clears the
                // out-of-parlour attentions before its loops see the cancel flag. It finds the log
                // file already open and, once Connect has set iIsConnected, the connection too, so
                // Download's finally closes both.
                return this.DownloadAttentionList();
            }
            catch (TimeoutException exc)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadTimeOut");
                iLogString.AppendFormat("TELLETIA Mk 3 Out of Parlour Download Error: Timeout Exception:\r\n{0}", exc.ToString());
                iLogString.AppendLine();
                iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Download Error: Timeout Exception:\r\n{0}", exc.ToString());
            }
            catch (Exception exc)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadFailed", exc.ToString());
                iLogString.AppendFormat("TELLETIA Mk 3 Out of Parlour Download Error: Exception:\r\n{0}", exc.ToString());
                iLogString.AppendLine();
                iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Download Error: Exception:\r\n{0}", exc.ToString());
            }
            finally
            {
                // Saves are re-enabled and the herd saved on every exit, including time-outs and
                // failures, so animals parsed before an error are kept.
                iAnimalCollection.EnableSaves();
                iAnimalCollection.Save();
                Disconnect();
                iLogString.AppendFormat("TELLETIA Out of Parlour Download Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Information, EventLogWriterSources.TELLETIAOutOfParlour);

                iLogFile.WriteLine("TELLETIA Out of Parlour Download Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogFile.Flush();
                iLogFile.Close();
                iLogFile.Dispose();
                iLogFile = null;
            }
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }

        /// <summary>
        /// Can run on its own or as part of Download. It opens and closes its own log file only
        /// when none is open, and it connects, and then disconnects, only when not already
        /// connected.
        /// </summary>
        public bool DownloadAttentionList()
        {
            // These flags record what this call opened itself, so the finally block undoes only
            // that.
            bool createdLogFile = false;
            bool madeConnection = false;
            try
            {
                if (iLogFile == null)
                {
                    createdLogFile = true;
                    iLogFile = new StreamWriter(new FileStream(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.Logs), "MkOOPDownloadLog.txt"), FileMode.Create, FileAccess.ReadWrite));
                    iLogFile.WriteLine("Download Attentiosn started at {0}", DateTime.Now.ToString());
                    iLogFile.WriteLine();
                    iLogFile.WriteLine("DownloadAttentionList()");
                }

                iLogString.AppendFormat("TELLETIA Out of Parlour Download Attentions Started at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();



                // When this runs inside Download, the existing connection is reused and left open
                // for Download to close.
                if (!iIsConnected)
                {
                    if (!Connect())
                    {
                        ErrorInformation = LocaleManager.GetUIString("Mk3OutOfParlourProvider_Error_CouldNotFindControl");
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                        return false;
                    }
                    madeConnection = true;
                }

                string message = LocaleManager.GetUIString("Mk3OutOfParlourProvider_Label_DownloadingAttentions");
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(message));

                // Clear All Attentions with a source of OutOfParlour
                iAnimalCollection.AttentionCollection.Clear(AttentionSource.OutOfParlour, DateTime.Now);


                iTransmitBuffer.Clear();
                // The opening request carries '0001' where Download's carries '0000'; it goes out
                // when the first 0x09 packet arrives.
                iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x02, 0x30, 0x30, 0x30, 0x31 }); // Control ID | Command Code | '0001'
                PurgeBuffer();
                while (!iCancelCommunications)
                {
                    if (WaitForSerialData())
                    {
                        if (iRecieveBuffer[1] == 0x09)
                        {
                            TransmitBuffer(false, true);
                            break;
                        }
                    }
                }

                // time marks the last valid attention packet and is the start point for the
                // 30-second limit below.
                DateTime time = DateTime.Now;
                while (!iCancelCommunications)
                {
                    iTransmitBuffer.Clear();
                    // Each round sends code 0x0E when the next 0x09 packet arrives and reads the
                    // packet after that. Only a reply whose second byte is 0x0E and whose checksum
                    // matches reaches RecieveAttention, and a "000" type ends the list.
                    iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x0E }); // Control ID | Command Code
                    PurgeBuffer();
                    while (!iCancelCommunications)
                    {
                        if (WaitForSerialData())
                        {
                            if (iRecieveBuffer[1] == 0x09)
                            {
                                TransmitBuffer(false, true);
                                break;
                            }
                        }
                    }
                    if (iCancelCommunications)
                        break;
					
                    if (WaitForSerialData())
                    {
                        if (iRecieveBuffer[1] == 0x0E && CheckSum())
                        {
                            time = DateTime.Now;
                            if (!RecieveAttention())
                                break;
                        }
                        else
                        {
                            // The same 30-second limit and 0xD2 0x03 reply as in the animal
                            // download, counted from the last valid attention packet.
                            var diff = DateTime.Now.Subtract(time);
                            if (diff.TotalSeconds > 30)
                            {
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Error_DownloadTimeOut"), 0, 0));
                                iLogString.AppendLine("TELLETIA Mk 3 Out of Parlour Attention Download Error: Control did not supply a valid packet for 30 seconds");
                                iLogString.AppendLine();
                                iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Attention Download Error: Control did not supply a valid packet for 30 seconds");
                                return false;
                            }
                            iTransmitBuffer.Clear();
                            iTransmitBuffer.AddRange(new byte[] { 0xD2, 0x03 });
                            var ifp = String.Empty;
                            for (var i = 0; i < iRecieveBuffer.Length; i++)
                                ifp += String.Format("{0}, ", iRecieveBuffer[i]);
                            iLogString.AppendFormat("DownloadAttentionList() --> Recieve Attention --> Checksum Error\r\nPacket => {0}", ifp);
                            iLogString.AppendLine();
                            iLogFile.WriteLine("DownloadAttentionList() --> Recieve Attention --> Checksum Error\r\nPacket => {0}", ifp);
                            while (!iCancelCommunications)
                            {
                                if (WaitForSerialData())
                                {
                                    if (iRecieveBuffer[1] == 0x09)
                                    {
                                        TransmitBuffer(false, true);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Progress is reported once per round, whether or not an attention arrived.
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("Mk3OutOfParlourProvider_Label_DownloadingAttentions")));
                }
                // A cancel also ends here, with the completion message and a true result.
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_DownloadComplete"), 1, 1));
                return true;
            }
            catch (TimeoutException exc)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadTimeOut");
                iLogString.AppendFormat("TELLETIA Mk 3 Out of Parlour Download Error: Timeout Exception:\r\n{0}", exc.ToString());
                iLogString.AppendLine();
                iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Download Error: Timeout Exception:\r\n{0}", exc.ToString());
            }
            catch (Exception exc)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadFailed", exc.ToString());
                iLogString.AppendFormat("TELLETIA Mk 3 Out of Parlour Download Error: Exception:\r\n{0}", exc.ToString());
                iLogString.AppendLine();
                iLogFile.WriteLine("TELLETIA Mk 3 Out of Parlour Download Error: Exception:\r\n{0}", exc.ToString());
            }
            finally
            {
                iLogString.AppendFormat("TELLETIA Out of Parlour Download Attentions Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                // When this is called from Download, iLogString goes to the event log here, and
                // Download's finally later writes the same accumulated text again.
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Information, EventLogWriterSources.TELLETIAOutOfParlour);

                iLogFile.WriteLine("TELLETIA Out of Parlour Download Attentions Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                // Only a connection and log file opened by this call are closed; when called from
                // Download, both stay open for Download's finally block.
                if (madeConnection)
                    Disconnect();
                if (createdLogFile)
                {
                    iLogFile.Flush();
                    iLogFile.Close();
                    iLogFile.Dispose();
                    iLogFile = null;
                }
            }
            // Only paths that went through a catch reach this point, and ErrorInformation holds
            // the message set there.
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }
        #endregion
    }
}
