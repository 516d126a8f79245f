/*
 * Exchanges animal records with a parlour control over a serial port. Upload and Delete push each
 * animal's feed, yield, flag and tag data (or a removal command), UploadWarningFlags pushes only
 * changed warning flags, and Download reads animal packets back into the collection. Each public
 * operation starts a fresh log, calls Connect to find a port that answers, then
 * GetMicroMarque3sInfo to read the firmware version, clock, milking time stamps and parlour type,
 * which later steps use to choose packet fields. The control drives every exchange: the code waits
 * for a packet with WaitForSerialData, checks its second byte, and only then builds a command in
 * iTransmitBuffer and sends it through TransmitBuffer, which can append a 7-bit checksum and a
 * 0xFF end byte. Most paths end by closing the port and writing the collected log to the event
 * log.
 */
using TELLETIA.Lorbevio.Communications.SerialPorts;
using TELLETIA.Lorbevio.DataImporters;
using TELLETIA.Localization;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.Synchronisation;
using TELLETIA.Micro.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    /// <summary>
    /// Derives from CommunicationsProviderBase, which supplies the animal collection, the Cancel
    /// flag, progress events, ErrorInformation and the connection flags used throughout this class.
    /// </summary>
    public class MicroMarque3sProvider : CommunicationsProviderBase
    {
        /// <summary>
        /// Link to the control. Connect replaces it with a new SerialPortWrapper for each candidate
        /// port, and Disconnect sets it to null only after a successful close. PurgeBuffer and
        /// WaitForSerialData dereference it, so they need a successful Connect first.
        /// </summary>
        internal ICommunicationsDevice iSerialPort;
        /// <summary>
        /// Import options for this control, loaded in the constructor. They supply the feed unit
        /// that scales every feed value sent or received, and the switches that allow tag-code and
        /// milk-recording changes on download.
        /// </summary>
        protected DosCowDataImportFilter flagOptions;
        /// <summary>
        /// Set only when GetMicroMarque3sInfo reads milking time stamps from firmware version 449
        /// or later. While it is false, RecieveAnimal generates time stamps for each animal
        /// instead.
        /// </summary>
        protected bool iHasValidTimeStamps;
        /// <summary>
        /// Cow count read from bytes 30-32 of the info reply. It is used only for download
        /// progress, and 0 makes progress show text without a total.
        /// </summary>
        protected int iNumberOfCowsInMicroMarque3s;
        /// <summary>
        /// Stays -1 until a version reply is parsed, so every version threshold (429, 449, 463,
        /// 464) fails until GetMicroMarque3sInfo succeeds.
        /// </summary>
        protected int iMicroMarque3sVersion = -1;
        /// <summary>
        /// Control clock decoded from the info reply and compared with the PC clock to decide
        /// whether to offer a time update.
        /// </summary>
        protected DateTime iMicroMarque3sTime = DateTime.MinValue;
        /// <summary>
        /// Four milking start times. Index 3 is read from offset 10 of the info reply and index 0
        /// from offset 25. Index i pairs with the i-th yield field that RecieveAnimal stores.
        /// </summary>
        protected DateTime[] iMicroMarque3sMilkingTimeStamps = new DateTime[4];
        /// <summary>
        /// Read from byte 33 of the info reply on version 463 or later, and only logged.
        /// </summary>
        protected MicroMarque3sAnimalType iMicroMarque3sAnimalType;
        /// <summary>
        /// Read from byte 34 of the info reply on version 463 or later. Rotary parlours make
        /// RecieveAnimal add an R or L side to each teat position.
        /// </summary>
        protected MicroMarque3sParlourType iMicroMarque3sParlourType;
        /// <summary>
        /// Command under construction, shared by every sender. Each sender clears it and appends a
        /// command, then TransmitBuffer appends the checksum and end byte to this same list before
        /// writing it.
        /// </summary>
        protected List<byte> iTransmitBuffer = new List<byte>();
        /// <summary>
        /// Last packet read by WaitForSerialData. Every wait overwrites it, so CheckSum and
        /// RecieveAnimal must run before the next wait.
        /// </summary>
        protected byte[] iRecieveBuffer = new byte[0];
        /// <summary>
        /// Log text for the current operation. BeginNewLog replaces it, and the operations write it
        /// to the event log when they finish.
        /// </summary>
        protected StringBuilder iLogString = new StringBuilder();
        /// <summary>
        /// Checksum of the most recent transmission that included one.
        /// </summary>
        protected byte iTransmitChecksum;

        /// <summary>
        /// Loads the import filters from the backup package's file path when the collection came
        /// from a backup package, and from the default file otherwise. Only the filter set for this
        /// control is kept, and a log is started.
        /// </summary>
        public MicroMarque3sProvider(AnimalCollection c, bool allowUserInterface, bool allowDelete)
            : base(c, allowUserInterface, allowDelete, true)
        {
            DosCowDataImportFilterCollection options = null;
            if (c != null && c.IsBackupPackage)
            {
                options = DosCowDataImportFilterCollection.FromBackupPackage(c.FilePath);
            }
            else
            {
                options = DosCowDataImportFilterCollection.FromFile();
            }
            flagOptions = options.MicroMarque3s;
            BeginNewLog();
        }

        /// <summary>
        /// Finds a port on which the control answers. An open port that still delivers a packet is
        /// reused. Otherwise every port the system reports is tried in turn, last good port first,
        /// and the first one that yields a packet is kept and remembered in settings. Returns false
        /// when no port answers, and iIsConnecting is cleared on every return.
        /// </summary>
        protected bool Connect()
        {
            iIsConnecting = true;
            if (iSerialPort != null && iSerialPort.IsOpen && WaitForSerialData())
            {
                iIsConnecting = false;
                return true;
            }

            List<string> portNames = new List<string>();
            portNames.AddRange(SerialPort.GetPortNames());

            iLogString.AppendLine("Information: Running Connect()");
            // When a saved port other than "None" is still present, it is moved to the front so it
            // is probed first. For example, ports COM1, COM3 with COM3 saved are tried as COM3,
            // COM1.
            if (Properties.Settings.Default.LastGoodMicroMarque3sCommPort != "None")
            {
                iLogString.AppendFormat("Information: The last good com port was: {0}", Properties.Settings.Default.LastGoodMicroMarque3sCommPort);
                iLogString.AppendLine();
                if (portNames.Contains(Properties.Settings.Default.LastGoodMicroMarque3sCommPort))
                {
                    portNames.Remove(Properties.Settings.Default.LastGoodMicroMarque3sCommPort);
                    portNames.Insert(0, Properties.Settings.Default.LastGoodMicroMarque3sCommPort);
                }
            }

            // An exception on one port is caught inside the loop, so the remaining ports are still
            // tried.
            for (int portNo = 0; portNo < portNames.Count; portNo++)
            {
                string portName = portNames[portNo];
                try
                {
                    iLogString.AppendFormat("Information: Opening {0}", portName);
                    iLogString.AppendLine();
                    // Strips trailing non-digit characters so the name ends in its port number;
                    // "COM12x" becomes "COM12". A name with no digits shrinks to empty and is
                    // skipped below.
                    while (!char.IsDigit(portName, portName.Length - 1))
                    {
                        portName = portName.Substring(0, portName.Length - 1);
                        if (portName.Length == 0)
                        {
                            break;
                        }
                    }

                    if (portName.Length == 0)
                    {
                        iLogString.AppendLine("Error: Name trimming failed and returned a 0 length string");
                        continue;
                    }

                    // The progress text shows the untrimmed name from the list, while the port is
                    // opened with the trimmed one.
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Searching", portNames[portNo])));
                    // Nothing is sent before waiting: a packet that arrives on its own on the new
                    // port is taken as the sign that the control is there.
                    iSerialPort = new SerialPortWrapper(portName);
                    if (WaitForSerialData())
                    {
                        iIsConnected = true;
                        iIsConnecting = false;
                        // Remembered so the next Connect probes this port first.
                        Properties.Settings.Default.LastGoodMicroMarque3sCommPort = portName;
                        iLogString.AppendFormat("Information: Meridian system found on {0}", portName);
                        iLogString.AppendLine();
                        return true;
                    }

                    iLogString.AppendFormat("Information: Meridian system not found on {0}, closing port", portName);
                    iLogString.AppendLine();
                    // Closed before moving on so that only the chosen port stays open.
                    iSerialPort.Close();
                }
                catch (Exception ex)
                {
                    // A failure opening or reading a port is logged and the port is closed if one
                    // was created. The loop then goes on to the next name and never rethrows.
                    iLogString.AppendFormat("Information: Meridian system not found on {0}\r\n\r\nException: {1}", portName, ex.ToString());
                    iLogString.AppendLine();
                    if (iSerialPort != null)
                    {
                        iSerialPort.Close();
                    }
                }
            }

            iIsConnecting = false;
            return false;
        }

        /// <summary>
        /// Marks the provider as disconnected and closes the port. iSerialPort is cleared only when
        /// Close succeeds. A failing Close is logged and swallowed, so error paths can call this
        /// without raising a second exception.
        /// </summary>
        protected void Disconnect()
        {
            iLogString.AppendLine("Information: Running Disconnect()");
            iIsConnected = false;
            if (iSerialPort != null)
            {
                try
                {
                    iLogString.AppendLine("Information: Attempting to close port");
                    iSerialPort.Close();
                    iSerialPort = null;
                    iLogString.AppendLine("Information: Success");
                }
                catch (Exception ex)
                {
                    iLogString.AppendFormat("Information: Failed {0}", ex.ToString());
                    iLogString.AppendLine();
                }
            }
            else
            {
                iLogString.AppendLine("Information: SerialPort already disconnected");
            }
        }

        /// <summary>
        /// Discards input already waiting on the port, so the next WaitForSerialData sees only
        /// packets that arrive afterwards. Callers run it before each command loop and after an
        /// acknowledged or rejected animal.
        /// </summary>
        protected void PurgeBuffer()
        {
            iLogString.AppendLine("Information: PurgeBuffer()");
            iSerialPort.ReadExisting();
        }

        /// <summary>
        /// Reads one packet into iRecieveBuffer and reports whether anything arrived. Callers that
        /// get false simply wait again. Callers treat byte 1 of the packet as its type.
        /// </summary>
        protected bool WaitForSerialData()
        {
            iLogString.AppendLine("Information: WaitForSerialData()");
            iRecieveBuffer = iSerialPort.GetPacket(208);
            return iRecieveBuffer.Length <= 0 ? false : true;
        }

        /// <summary>
        /// Sends iTransmitBuffer, optionally followed by a checksum and a 0xFF end byte, and logs
        /// every byte in decimal. The checksum is a running byte sum cut to 7 bits after each
        /// addition. For D0 0A: 208 &amp; 0x7F = 80, then 80 + 10 = 90, so 90 would be appended.
        /// Both extras go into iTransmitBuffer itself, so the list must be cleared before the next
        /// command is built.
        /// </summary>
        protected void TransmitBuffer(bool sendCheckSum, bool sendEOD)
        {
            byte checksum = 0;
            iLogString.AppendFormat("Information: TransmitBuffer(sendCheckSum: {0}, sendEOD: {1}) -> ", sendCheckSum, sendEOD);
            for (int i = 0; i < iTransmitBuffer.Count; i++)
            {
                checksum += iTransmitBuffer[i];
                checksum &= 0x7F;
                iLogString.AppendFormat("{0}, ", iTransmitBuffer[i]);
            }

            if (sendCheckSum)
            {
                iTransmitChecksum = checksum;
                iTransmitBuffer.Add(iTransmitChecksum);
                iLogString.AppendFormat("{0}, ", checksum);
            }

            if (sendEOD)
            {
                iTransmitBuffer.Add(0xFF);
                iLogString.Append("255");
            }

            var arrayBuffer = iTransmitBuffer.ToArray();
            iSerialPort.Write(arrayBuffer, arrayBuffer.Length);
            iLogString.AppendLine();
        }

        /// <summary>
        /// Checks a received packet with the same 7-bit running sum. Every byte except the last two
        /// is added, and the result must equal the second-to-last byte; the last byte is not
        /// examined. The packet must hold at least two bytes.
        /// </summary>
        protected bool CheckSum()
        {
            byte checksum = 0;
            for (int i = 0; i < iRecieveBuffer.Length - 2; i++)
            {
                checksum += iRecieveBuffer[i];
                checksum &= 0x7F;
            }

            return iRecieveBuffer[iRecieveBuffer.Length - 2] == checksum ? true : false;
        }

        /// <summary>
        /// Builds and sends one animal record. Deleted and archived animals, and females that are
        /// young stock or deceased, get command 0x07 with the 4-digit brand only. All others get
        /// 0x06 followed by fixed-width fields: group (offset 6), feed per milking (7), mastitis
        /// days (8-9), two yields (10-15), total feed (16-20), lactation total (21-26), flags (27),
        /// days in milk (28-30), heat days and a zero byte (31-32), tag (33-48), three older yields
        /// (49-57) and, from version 429, sort bytes (58-59).
        /// </summary>
        protected void SendAnimal(Animal animal)
        {
            int tempInt;
            iLogString.AppendFormat("Information: SendAnimal(c: {0})", animal.BrandNumber);
            iLogString.AppendLine();
            iTransmitBuffer.Clear();
            // For non-female animals female is null and is only used behind isFemale, so every
            // female-only field they send stays zero.
            FemaleAnimal female = animal as FemaleAnimal;
            bool isFemale = animal is FemaleAnimal;
            // The first four branches produce the same removal packet; only the log text differs.
            if (animal.DataStatus == AnimalDataStatus.Deleted)
            {
                iLogString.AppendFormat("Information: Deleted Animal {0} will be removed from the control", animal.BrandNumber);
                iLogString.AppendLine();
                iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x07 });
                // Removal packets carry just the brand, left-padded with zeros, so "42" is sent as
                // "0042".
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(animal.BrandNumber.PadLeft(4, '0')));
            }
            else if (animal.DataStatus == AnimalDataStatus.Archived)
            {
                iLogString.AppendFormat("Information: Archived Animal {0} will be removed from the control", animal.BrandNumber);
                iLogString.AppendLine();
                iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x07 });
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(animal.BrandNumber.PadLeft(4, '0')));
            }
            else if (isFemale && female.Status == CalendarStatus.YoungStock)
            {
                iLogString.AppendFormat("Information: YoungStock Animal {0} will be removed from the control", animal.BrandNumber);
                iLogString.AppendLine();
                iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x07 });
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(animal.BrandNumber.PadLeft(4, '0')));
            }
            else if (isFemale && female.Status == CalendarStatus.Deceased)
            {
                iLogString.AppendFormat("Information: Deceased Animal {0} will be removed from the control", animal.BrandNumber);
                iLogString.AppendLine();
                iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x07 });
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(animal.BrandNumber.PadLeft(4, '0')));
            }
            else
            {
                iLogString.AppendFormat("Information: Send Animal {0}", animal.BrandNumber);
                iLogString.AppendLine();
                iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x06 });
                // After the brand comes the group, sent as the animal's index in the collection's
                // group list.
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(animal.BrandNumber.PadLeft(4, '0')));

                // Animal['M7-D0']: Brand Number
                #region Animal Group Transmit

                // Animal['MB-D2']: Animal Group
                iTransmitBuffer.Add((byte)iAnimalCollection.Groups.IndexOf(animal.Group));

                // Animal['MC-D2']: In Parlour Feed
                float inParlourFeedValue = animal.InParlourFeed;
                // With carry-over enabled, a female's uneaten feed A is added to today's
                // in-parlour feed, up to the configured maximum carry-over.
                if (isFemale && MicroSettings.Instance.OutOfParlourEnableUneatenFeedCarryOver)
                {
                    inParlourFeedValue += Math.Min(female.OutOfParlourFeed.UneatenFeedA, MicroSettings.Instance.OutOfParlourEnableUneatenFeedMaximumCarryOver);
                }
                // The daily amount is split per milking, expressed in feed units and capped at 99
                // to fit one byte. For example, 8 plus a carried-over min(3, 2) = 2, over 2
                // milkings with a 0.5 unit, gives 10 / 2 / 0.5 = 10.
                var inParlourFeed = (int)Math.Round(inParlourFeedValue / animal.Group.MilkingsPerDay / flagOptions.InParlourFeedUnitValue);
                iTransmitBuffer.Add(inParlourFeed > 99 ? (byte)99 : (byte)inParlourFeed);
                #endregion
                #region Animal Mastitis Transmit
                // Stays zero unless a quarter has a dated treatment, so non-females and untreated
                // cows send "00".
                TimeSpan ts = new TimeSpan(0, 0, 0, 0);

                // Animal['M8-D2']: Mastitis Treatment Days
                if (isFemale)
                {
                    // Only the first dated quarter decides the remaining days, checked in the
                    // order front-left, front-right, back-left, back-right.
                    if (female.MastitisFrontLeft.IsTrue() && female.MastitisFrontLeft.Value == Flag.NonPersistentDate)
                    {
                        ts = female.MastitisFrontLeft.EndDate.Subtract(DateTime.Now);
                    }
                    else if (female.MastitisFrontRight.IsTrue() && female.MastitisFrontRight.Value == Flag.NonPersistentDate)
                    {
                        ts = female.MastitisFrontRight.EndDate.Subtract(DateTime.Now);
                    }
                    else if (female.MastitisBackLeft.IsTrue() && female.MastitisBackLeft.Value == Flag.NonPersistentDate)
                    {
                        ts = female.MastitisBackLeft.EndDate.Subtract(DateTime.Now);
                    }
                    else if (female.MastitisBackRight.IsTrue() && female.MastitisBackRight.Value == Flag.NonPersistentDate)
                    {
                        ts = female.MastitisBackRight.EndDate.Subtract(DateTime.Now);
                    }
                }

                // Remaining whole days are clamped to 0..99 and sent as two ASCII digits. A
                // treatment that has already ended sends "00", and 150 days sends "99".
                tempInt = ts.Days > 99 ? 99 : ts.Days < 0 ? 0 : ts.Days;
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D2")));
                #endregion
                #region Animal Data Transmit

                // Animal['M9-D3']: Milk Yield
                tempInt = 0;
                if (isFemale)
                {
                    // Yields are sent in tenths as three ASCII digits, capped at 999. For example,
                    // 25.37 becomes round(253.7) = 254 and is sent as "254".
                    tempInt = Math.Min(999, (int)Math.Round(female.MilkRecordings.DailyMilkYield * 10));
                }
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D3")));

                // Animal['MA-D3']: Yesterdays Milk Yield
                LactationCurveDataCollection lactationCurve = null;
                if (isFemale)
                {
                    // The curve is fetched only for females, and the later yield fields check
                    // isFemale again before reading it.
                    lactationCurve = female.MilkRecordings.LactationCurve;
                }

                tempInt = 0;
                if (isFemale)
                {
                    // The newest curve entry fills the second yield field, at offsets 13-15.
                    tempInt = Math.Min(999, (int)Math.Round(lactationCurve.NewestRecording.Value * 10));
                }
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D3")));

                // Animal['MB-D5']: Total in Parlour Feed
                tempInt = Math.Min(99999, (int)Math.Round(animal.TotalInParlourFeed / flagOptions.InParlourFeedUnitValue));
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D5")));

                // Animal['MC-D6']: Lactation Total Milk Yield
                tempInt = 0;
                if (isFemale)
                {
                    // Lactation total is sent in tenths, capped at 999999, as six digits; 4321.5
                    // is sent as "043215".
                    tempInt = Math.Min(999999, (int)Math.Round(female.MilkRecordings.LactationTotal * 10));
                }
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D6")));
                #endregion
                #region Animal Flags Transmit

                // Animal['MD-D8']: Animal Flags
                byte animalFlags = 0;
                // Bit layout shared with SendWarningFlags and decoded again from offset 27 by
                // RecieveAnimal: 0x01 insemination, 0x02 veterinary attention, 0x04 mastitis, 0x08
                // dry, 0x10 test milk, 0x20 bulling, 0x40 slow milker. For example, a dry cow
                // needing the vet sends 0x0A.
                animalFlags |= (byte)(animal.VeterinaryAttention.IsTrue() ? 0x02 : 0x00);
                if (isFemale)
                {
                    animalFlags |= (byte)(female.ArtificialInseminationFlag.IsTrue() ? 0x01 : 0x00);
                    animalFlags |= (byte)(female.Mastitis ? 0x04 : 0x00);
                    animalFlags |= (byte)(female.Status == CalendarStatus.Dry ? 0x08 : 0x00);
                    animalFlags |= (byte)(female.TestMilk.IsTrue() ? 0x10 : 0x00);
                    animalFlags |= (byte)(female.BullingFlag.IsTrue() ? 0x20 : 0x00);
                    animalFlags |= (byte)(female.SlowMilkerFlag ? 0x40 : 0x00);
                }
                iTransmitBuffer.Add(animalFlags);

                // Animal['ME-D9']: Days In Milk
                tempInt = 0;
                if (isFemale)
                {
                    // Days in milk outside 0..999 are sent as 0 rather than clamped, so 1200 days
                    // is sent as "000".
                    tempInt = female.DaysInMilk > 999 || female.DaysInMilk < 0 ? 0 : female.DaysInMilk;
                }
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D3")));

                // Animal['MF-D10']: Next in Heat Days
                if (MicroSettings.Instance.MicroMarque3sSendNextInHeatDays)
                {
                    // Heat days are sent only when the setting is on; otherwise, and for
                    // non-females, the byte is 0.
                    ts = TimeSpan.Zero;
                    if (isFemale)
                    {
                        ts = female.NextHeatCycle.Subtract(DateTime.Now);
                    }
                    // Days outside 0..127 become 0, so an overdue heat sends 0 rather than a
                    // negative count.
                    tempInt = ts.Days < 0 || ts.Days > 127 ? 0 : ts.Days;
                }
                else
                {
                    tempInt = 0;
                }

                // A zero byte follows the heat byte, which keeps the tag at offset 33.
                iTransmitBuffer.AddRange(new byte[] { (byte)tempInt, 0x00 });
                #endregion
                // Animal['M11-D16']: Tag Code
                #region Tag Code Transmit
                string tempString = string.Empty;
                // The tag field is exactly 16 ASCII characters. Longer codes keep their first 16,
                // and shorter ones are left-padded with zeros, so "123" becomes
                // "0000000000000123"; both cases are logged.
                if (animal.TagCode.Length == 16)
                {
                    tempString = animal.TagCode;
                }
                else if (animal.TagCode.Length > 16)
                {
                    iLogString.AppendFormat("Error: The animal {0} tag code {1} is not 16 digits long, it is {2} digits long, it has been trimmed for upload", animal.BrandNumber, animal.TagCode, animal.TagCode.Length);
                    iLogString.AppendLine();
                    tempString = animal.TagCode.Substring(0, 16);
                }
                else
                {
                    iLogString.AppendFormat("Error: The animal {0} tag code {1} is not 16 digits long, it is {2} digits long, it has been padded for upload", animal.BrandNumber, animal.TagCode, animal.TagCode.Length);
                    iLogString.AppendLine();
                    tempString = animal.TagCode.PadLeft(16, '0');
                }

                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempString));
                #endregion

                // Animal['MC-D27']: 2 Milkings ago Milk Yield
                tempInt = 0;
                if (isFemale)
                {
                    // Older yields come from curve entries Count-2, Count-3 and Count-4. When the
                    // curve holds too few entries, the field stays "000".
                    if (lactationCurve.Count > 1)
                    {
                        tempInt = Math.Min(999, (int)Math.Round(lactationCurve[lactationCurve.Count - 2].Value * 10));
                    }
                }
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D3")));

                // Animal['MD-D30']: 3 Milkings ago Milk Yield
                tempInt = 0;
                if (isFemale)
                {
                    if (lactationCurve.Count > 2)
                    {
                        tempInt = Math.Min(999, (int)Math.Round(lactationCurve[lactationCurve.Count - 3].Value * 10));
                    }
                }
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D3")));

                // Animal['ME-D33']: 4 Milkings ago Milk Yield
                tempInt = 0;
                if (isFemale)
                {
                    if (lactationCurve.Count > 3)
                    {
                        tempInt = Math.Min(999, (int)Math.Round(lactationCurve[lactationCurve.Count - 4].Value * 10));
                    }
                }
                iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(tempInt.ToString("D3")));
                #region Sort Flags Transmit
                // Controls below version 429 get a record without the two sort bytes. This
                // includes the -1 left when the version query never succeeded.
                if (iMicroMarque3sVersion >= 429)
                {
                    byte sortFlags;
                    byte sortFlagsWarn;
                    sortFlags = 0x00;
                    // In the first byte, bit 0 is quick sort and bits 1 to 4 are sort flags A to
                    // D. The second byte sets the same bits for flags whose value is HighAlert,
                    // and RecieveAnimal turns a bit set in both bytes back into HighAlert.
                    sortFlags |= (byte)(animal.QuickSort ? 0x01 : 0x00);
                    sortFlags |= (byte)(animal.SortFlagA.IsTrue() ? 0x02 : 0x00);
                    sortFlags |= (byte)(animal.SortFlagB.IsTrue() ? 0x04 : 0x00);
                    sortFlags |= (byte)(animal.SortFlagC.IsTrue() ? 0x08 : 0x00);
                    sortFlags |= (byte)(animal.SortFlagD.IsTrue() ? 0x10 : 0x00);

                    iTransmitBuffer.Add(sortFlags);

                    sortFlagsWarn = 0x00;
                    sortFlagsWarn |= (byte)(animal.SortFlagA.Value == Flag.HighAlert ? 0x02 : 0x00);
                    sortFlagsWarn |= (byte)(animal.SortFlagB.Value == Flag.HighAlert ? 0x04 : 0x00);
                    sortFlagsWarn |= (byte)(animal.SortFlagC.Value == Flag.HighAlert ? 0x08 : 0x00);
                    sortFlagsWarn |= (byte)(animal.SortFlagD.Value == Flag.HighAlert ? 0x10 : 0x00);

                    iTransmitBuffer.Add(sortFlagsWarn);
                } 
                #endregion
            }

            // Every branch is sent with a checksum and an end byte.
            TransmitBuffer(true, true);
        }

        /// <summary>
        /// Sends command 0x05 with the padded brand and the same flag byte that SendAnimal puts at
        /// offset 27, without any other animal data. UploadWarningFlags calls it once the control
        /// asks with a 0x09 packet.
        /// </summary>
        protected void SendWarningFlags(Animal animal)
        {
            iLogString.AppendFormat("Information: Send Warning Flags for Animal {0}", animal.BrandNumber);
            iLogString.AppendLine();
            iTransmitBuffer.Clear();
            iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x05 });
            iTransmitBuffer.AddRange(Encoding.ASCII.GetBytes(animal.BrandNumber.PadLeft(4, '0')));

            byte warningflags = 0;
            warningflags |= (byte)(animal.VeterinaryAttention.IsTrue() ? 0x02 : 0x00);
            if (animal is FemaleAnimal)
            {
                FemaleAnimal _female = animal as FemaleAnimal;

                warningflags |= (byte)(_female.ArtificialInseminationFlag.IsTrue() ? 0x01 : 0x00);
                warningflags |= (byte)(_female.Mastitis ? 0x04 : 0x00);
                warningflags |= (byte)(_female.Status == CalendarStatus.Dry ? 0x08 : 0x00);
                warningflags |= (byte)(_female.TestMilk.IsTrue() ? 0x10 : 0x00);
                warningflags |= (byte)(_female.BullingFlag.IsTrue() ? 0x20 : 0x00);
                warningflags |= (byte)(_female.SlowMilkerFlag ? 0x40 : 0x00);
            }

            iTransmitBuffer.Add(warningflags);

            TransmitBuffer(true, true);
        }

        /// <summary>
        /// Applies one checksum-valid animal packet from iRecieveBuffer to the collection, using
        /// the offsets SendAnimal writes. Returns false for brand "0000", which Download treats as
        /// the end of the list. Otherwise it finds the animal by brand or adds a new female. It
        /// then updates group, feed, flags, tag, mastitis, milk recordings and sort flags as far as
        /// the import options and packet length allow. Errors are logged and rethrown.
        /// </summary>
        private bool RecieveAnimal()
        {
            Animal animal = null;
            FemaleAnimal female = null;
            // Starts true because an animal that is not found is created below as a FemaleAnimal.
            bool isFemale = true;
            try
            {
                iLogString.AppendLine("Information: RecieveAnimal()");
                string brandNo = Encoding.ASCII.GetString(iRecieveBuffer, 2, 4);
                // The brand is compared before trimming, so only the all-zero field ends the
                // download.
                if (brandNo == "0000")
                {
                    return false;
                }
                iLogString.AppendFormat("Information: Recieve Animal {0}", brandNo);
                iLogString.AppendLine();
                // The brand comes padded to four digits with zeros; the herd's brands have none.
                brandNo = brandNo.TrimStart('0');
                int index = iAnimalCollection.IndexOf(brandNo);
                if (index >= 0)
                {
                    animal = iAnimalCollection[index];
                    isFemale = animal is FemaleAnimal;
                }
                else
                {
                    animal = new FemaleAnimal(brandNo);
                    iAnimalCollection.Add(animal);
                }

                // A group byte outside the collection's group list leaves the animal's group
                // unchanged.
                int group = iRecieveBuffer[6];
                if (group >= 0 && group < iAnimalCollection.Groups.Count)
                {
                    animal.Group = iAnimalCollection.Groups[group];
                }


                // With carry-over on, the received feed byte is not applied.
                if (MicroSettings.Instance.OutOfParlourEnableUneatenFeedCarryOver == false)
                {
                    // The byte is applied only when it differs from what SendAnimal would compute,
                    // so an unchanged daily amount is not replaced by its rounded form. For
                    // example, byte 9 with a 0.5 unit and 2 milkings sets 9 * 0.5 * 2 = 9.
                    if (((byte)Math.Round(animal.InParlourFeed / animal.Group.MilkingsPerDay / flagOptions.InParlourFeedUnitValue)) != iRecieveBuffer[7])
                    {
                        animal.InParlourFeed = (float)(iRecieveBuffer[7] * flagOptions.InParlourFeedUnitValue * animal.Group.MilkingsPerDay);
                    }
                }
                // Total feed returns as five digits in feed units; "00240" with a 0.5 unit gives
                // 120.
                animal.TotalInParlourFeed = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 16, 5)) * flagOptions.InParlourFeedUnitValue;

                byte animalFlags = iRecieveBuffer[27];
                animal.VeterinaryAttention.FromBoolean((animalFlags & 0x02) == 0x02);

                // The tag from offsets 33-48 replaces the stored one only when the options allow
                // tag changes.
                if (flagOptions.AllowTagCodeChanges)
                {
                    animal.TagCode = Encoding.ASCII.GetString(iRecieveBuffer, 33, 16);
                }

                if (isFemale)
                {
                    female = animal as FemaleAnimal;
                    // Mastitis days arrive as two ASCII digits at offset 8.
                    double mastitisDays = double.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 8, 2));
                    bool mastitis = (animalFlags & 0x04) == 0x04;
                    // Mastitis changes only when the control's bit disagrees with the stored
                    // state. Clearing the flag, or setting it with 0 days, assigns it directly.
                    // Setting it with days gives each marked quarter a dated treatment from now
                    // for that many days, unless the front-left end date already lies that many
                    // days after today.
                    if (mastitis != female.Mastitis)
                    {
                        if (mastitis == false || mastitisDays == 0)
                        {
                            female.Mastitis = mastitis;
                        }
                        else if (mastitis)
                        {
                            DateTime localTime = female.MastitisFrontLeft.EndDate;
                            if (localTime.Subtract(DateTime.Now.Date).Days != mastitisDays)
                            {
                                localTime = DateTime.Now;
                                DateTime endTime = localTime.AddDays(mastitisDays);
                                // A cow not yet marked first gets all four quarters set to a dated
                                // treatment, so the four checks below extend each of them.
                                if (female.Mastitis == false)
                                {
                                    female.MastitisFrontLeft.UpdateValue(Flag.NonPersistentDate);
                                    female.MastitisFrontRight.UpdateValue(Flag.NonPersistentDate);
                                    female.MastitisBackLeft.UpdateValue(Flag.NonPersistentDate);
                                    female.MastitisBackRight.UpdateValue(Flag.NonPersistentDate);
                                }

                                if (female.MastitisFrontLeft.IsTrue())
                                {
                                    female.MastitisFrontLeft.UpdateValue(Flag.NonPersistentDate, DateTime.Now, endTime);
                                }
                                if (female.MastitisFrontRight.IsTrue())
                                {
                                    female.MastitisFrontRight.UpdateValue(Flag.NonPersistentDate, DateTime.Now, endTime);
                                }
                                if (female.MastitisBackLeft.IsTrue())
                                {
                                    female.MastitisBackLeft.UpdateValue(Flag.NonPersistentDate, DateTime.Now, endTime);
                                }
                                if (female.MastitisBackRight.IsTrue())
                                {
                                    female.MastitisBackRight.UpdateValue(Flag.NonPersistentDate, DateTime.Now, endTime);
                                }
                            }
                        }
                    }

                    // Lactation total arrives in tenths; "043215" becomes 4321.5. The dry bit 0x08
                    // is not read back.
                    female.MilkRecordings.LactationTotal = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 21, 6)) / 10;
                    female.ArtificialInseminationFlag.FromBoolean((animalFlags & 0x01) == 0x01);
                    female.TestMilk.FromBoolean((animalFlags & 0x10) == 0x10);
                    female.BullingFlag.FromBoolean((animalFlags & 0x20) == 0x20);
                    female.SlowMilkerFlag = ((animalFlags & 0x40) == 0x40);

                    if (flagOptions.AllowMilkRecordingsChanges)
                    {
                        string[] teatPositions = new string[4];
                        // Teat positions exist only in packets of at least 71 bytes. The low six
                        // bits of bytes 65-68 give the position. On rotary parlours a byte above
                        // 0x40 adds "R" and any other adds "L", so 0x45 gives "5R" and 0x05 gives
                        // "5L".
                        if (iRecieveBuffer.Length >= 71)
                        {
                            if (iMicroMarque3sParlourType == MicroMarque3sParlourType.Rotary)
                            {
                                teatPositions[0] = string.Format("{0}{1}", (iRecieveBuffer[65] & 0x3F), (iRecieveBuffer[65] > 0x40 ? "R" : "L"));
                                teatPositions[1] = string.Format("{0}{1}", (iRecieveBuffer[66] & 0x3F), (iRecieveBuffer[66] > 0x40 ? "R" : "L"));
                                teatPositions[2] = string.Format("{0}{1}", (iRecieveBuffer[67] & 0x3F), (iRecieveBuffer[67] > 0x40 ? "R" : "L"));
                                teatPositions[3] = string.Format("{0}{1}", (iRecieveBuffer[68] & 0x3F), (iRecieveBuffer[68] > 0x40 ? "R" : "L"));
                            }
                            else
                            {
                                teatPositions[0] = string.Format("{0}", (iRecieveBuffer[65] & 0x3F));
                                teatPositions[1] = string.Format("{0}", (iRecieveBuffer[66] & 0x3F));
                                teatPositions[2] = string.Format("{0}", (iRecieveBuffer[67] & 0x3F));
                                teatPositions[3] = string.Format("{0}", (iRecieveBuffer[68] & 0x3F));
                            }
                        }
                        else
                        {
                            teatPositions[0] = string.Empty;
                            teatPositions[1] = string.Empty;
                            teatPositions[2] = string.Empty;
                            teatPositions[3] = string.Empty;
                        }

                        // Without control time stamps, four are generated from this animal and
                        // overwrite the shared array. This repeats for every animal received.
                        if (iHasValidTimeStamps == false)
                        {
                            iMicroMarque3sMilkingTimeStamps = DosCowDataImporter.CreateTimeStampInfo(animal);
                        }

                        var lactationCurve = female.MilkRecordings.LactationCurve;
                        // Feed per milking is stored with each new recording, using the feed value
                        // as it stands after the update above.
                        float feedPerMilking = animal.InParlourFeed / animal.Group.MilkingsPerDay;


                        bool foundMatch = false;
                        // The yields at offsets 13, 49, 52 and 55 pair with time stamps 0 to 3, in
                        // tenths; "254" becomes 25.4. A yield is added only when no curve entry
                        // already starts at its time stamp, so a repeated download does not
                        // duplicate recordings. A dry cow's zero yield is not added.
                        float tempFloat = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 13, 3)) / 10;
                        if (female.Status != CalendarStatus.Dry || tempFloat > 0)
                        {
                            for (int i = 0; i < lactationCurve.Count; i++)
                            {
                                if (lactationCurve[i].StartTimeStamp == iMicroMarque3sMilkingTimeStamps[0])
                                {
                                    foundMatch = true;
                                    break;
                                }
                            }
                            if (foundMatch == false)
                            {
                                female.MilkRecordings.Add(tempFloat, teatPositions[0], iMicroMarque3sMilkingTimeStamps[0], feedPerMilking);
                            }
                        }

                        tempFloat = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 49, 3)) / 10;
                        if (female.Status != CalendarStatus.Dry || tempFloat > 0)
                        {
                            foundMatch = false;
                            for (int i = 0; i < lactationCurve.Count; i++)
                            {
                                if (lactationCurve[i].StartTimeStamp == iMicroMarque3sMilkingTimeStamps[1])
                                {
                                    foundMatch = true;
                                    break;
                                }
                            }
                            if (foundMatch == false)
                            {
                                female.MilkRecordings.Add(tempFloat, teatPositions[1], iMicroMarque3sMilkingTimeStamps[1], feedPerMilking);
                            }
                        }
                        tempFloat = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 52, 3)) / 10;
                        if (female.Status != CalendarStatus.Dry || tempFloat > 0)
                        {
                            foundMatch = false;
                            for (int i = 0; i < lactationCurve.Count; i++)
                            {
                                if (lactationCurve[i].StartTimeStamp == iMicroMarque3sMilkingTimeStamps[2])
                                {
                                    foundMatch = true;
                                    break;
                                }
                            }
                            if (foundMatch == false)
                            {
                                female.MilkRecordings.Add(tempFloat, teatPositions[2], iMicroMarque3sMilkingTimeStamps[2], feedPerMilking);
                            }
                        }
                        tempFloat = float.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 55, 3)) / 10;
                        if (female.Status != CalendarStatus.Dry || tempFloat > 0)
                        {
                            foundMatch = false;
                            for (int i = 0; i < lactationCurve.Count; i++)
                            {
                                if (lactationCurve[i].StartTimeStamp == iMicroMarque3sMilkingTimeStamps[3])
                                {
                                    foundMatch = true;
                                    break;
                                }
                            }
                            if (foundMatch == false)
                            {
                                female.MilkRecordings.Add(tempFloat, teatPositions[3], iMicroMarque3sMilkingTimeStamps[3], feedPerMilking);
                            }
                        }
                    }
                }
                // Sort bytes 58-59 and the last-seen time stamp from offset 60 are read only from
                // packets of at least 61 bytes. A bit set in both bytes restores HighAlert, a bit
                // set only in the first byte sets the flag true, and a clear bit sets it false.
                if (iRecieveBuffer.Length >= 61)
                {
                    byte sortFlags = iRecieveBuffer[58];
                    byte sortFlagsWarn = iRecieveBuffer[59];
                    animal.QuickSort = (sortFlags & 0x01) == 0x01;
                    if ((sortFlags & 0x02) == 0x02 && (sortFlagsWarn & 0x02) == 0x02)
                    {
                        animal.SortFlagA.UpdateValue(Flag.HighAlert);
                    }
                    else
                    {
                        animal.SortFlagA.FromBoolean((sortFlags & 0x02) == 0x02);
                    }

                    if ((sortFlags & 0x04) == 0x04 && (sortFlagsWarn & 0x04) == 0x04)
                    {
                        animal.SortFlagB.UpdateValue(Flag.HighAlert);
                    }
                    else
                    {
                        animal.SortFlagB.FromBoolean((sortFlags & 0x04) == 0x04);
                    }

                    if ((sortFlags & 0x08) == 0x08 && (sortFlagsWarn & 0x08) == 0x08)
                    {
                        animal.SortFlagC.UpdateValue(Flag.HighAlert);
                    }
                    else
                    {
                        animal.SortFlagC.FromBoolean((sortFlags & 0x08) == 0x08);
                    }

                    if ((sortFlags & 0x10) == 0x10 && (sortFlagsWarn & 0x10) == 0x10)
                    {
                        animal.SortFlagD.UpdateValue(Flag.HighAlert);
                    }
                    else
                    {
                        animal.SortFlagD.FromBoolean((sortFlags & 0x10) == 0x10);
                    }

                    animal.DateLastSeenBySortGate = DateTimeFromMicroMarque3sTimeStamp(iRecieveBuffer, 60);
                }
                // Raises the animal's change notification once, after all fields are applied.
                animal.OnChanged("RecieveAnimal");
                return true;
            }
            catch (Exception ex)
            {
                // A parse failure or a short packet lands here. The animal, if already found,
                // still raises its change notification, and the exception propagates to Download's
                // handlers, which end the run.
                iLogString.AppendFormat("Error: Recieving Animal: {0}", ex.ToString());
                iLogString.AppendLine();
                if (animal != null)
                {
                    animal.OnChanged("RecieveAnimal");
                }
                throw;
            }
        }

        /// <summary>
        /// Sets the control clock to the PC's local time. Command 0x0B carries day, month, year
        /// minus 2000, hour, minute and second as single bytes, so 5 March 2024 14:07:09 is sent as
        /// 05 03 18 0E 07 09. The command goes out after any packet arrives, and the loop repeats
        /// until a reply has byte 1 equal to 0x04 or Cancel is set.
        /// </summary>
        protected void UpdateMicroMarque3sTime()
        {
            int retryCount = 0;
            iLogString.AppendLine("Information: Update Micro Marque 3s Time");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroMarque3sProvider_Label_UpdatingTime")));
            PurgeBuffer();
            while (!Cancel)
            {
                // Rebuilt on every pass because TransmitBuffer appended the checksum and end byte
                // to the previous copy.
                iTransmitBuffer.Clear();
                iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x0B });
                iTransmitBuffer.Add((byte)DateTime.Now.Day);
                iTransmitBuffer.Add((byte)DateTime.Now.Month);
                iTransmitBuffer.Add((byte)(DateTime.Now.Year - 2000));
                iTransmitBuffer.Add((byte)DateTime.Now.Hour);
                iTransmitBuffer.Add((byte)DateTime.Now.Minute);
                iTransmitBuffer.Add((byte)DateTime.Now.Second);
                if (WaitForSerialData())
                {
                    TransmitBuffer(true, true);
                    if (WaitForSerialData() && iRecieveBuffer[1] == 0x04)
                    {
                        break;
                    }
                }

                retryCount++;
            }
        }

        /// <summary>
        /// Queries the control with command 0x0A, sent without a checksum. A checksum-valid 0x0A
        /// reply supplies the firmware version, clock, milking time stamps, cow count and, on newer
        /// firmware, animal and parlour types. Attempts without a valid reply are retried; after 16
        /// of them the time stamps are marked invalid and the method gives up. A clock more than
        /// 300 seconds off can lead to UpdateMicroMarque3sTime.
        /// </summary>
        protected virtual void GetMicroMarque3sInfo()
        {
            int retryCount = 0;
            iLogString.AppendLine("Information: Get Micro Marque 3s Information");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroMarque3sProvider_Label_CheckingVersion")));
            PurgeBuffer();
            while (!Cancel)
            {
                iTransmitBuffer.Clear();
                iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x0A });
                if (WaitForSerialData())
                {
                    TransmitBuffer(false, true);
                    if (WaitForSerialData() && (iRecieveBuffer[1] == 0x0A && CheckSum()))
                    {
                        // The version is three ASCII digits at offsets 2-4 and is logged with a
                        // dot after the first digit, so "463" is logged as V4.63.
                        iMicroMarque3sVersion = int.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 2, 3));
                        iLogString.AppendFormat("Information: Micro Firmware Version: V{0}.{1}", Encoding.ASCII.GetString(iRecieveBuffer, 2, 1), Encoding.ASCII.GetString(iRecieveBuffer, 3, 2));
                        iLogString.AppendLine();
                        // From version 449 the reply carries four 5-byte time stamps: offset 10
                        // fills index 3 and offset 25 fills index 0.
                        if (iMicroMarque3sVersion >= 449)
                        {
                            iHasValidTimeStamps = true;
                            iMicroMarque3sMilkingTimeStamps[3] = DateTimeFromMicroMarque3sTimeStamp(iRecieveBuffer, 10);
                            iMicroMarque3sMilkingTimeStamps[2] = DateTimeFromMicroMarque3sTimeStamp(iRecieveBuffer, 15);
                            iMicroMarque3sMilkingTimeStamps[1] = DateTimeFromMicroMarque3sTimeStamp(iRecieveBuffer, 20);
                            iMicroMarque3sMilkingTimeStamps[0] = DateTimeFromMicroMarque3sTimeStamp(iRecieveBuffer, 25);

                            iLogString.AppendFormat("Information: Time Stamps:\r\nT3: {0}\r\nT2: {1}\r\nT1: {2}\r\nT0 {3}", iMicroMarque3sMilkingTimeStamps[3], iMicroMarque3sMilkingTimeStamps[2], iMicroMarque3sMilkingTimeStamps[1], iMicroMarque3sMilkingTimeStamps[0]);
                            iLogString.AppendLine();
                        }
                        // The control clock is the 5-byte time stamp at offset 5.
                        iMicroMarque3sTime = DateTimeFromMicroMarque3sTimeStamp(iRecieveBuffer, 5);

                        // The cow count is three ASCII digits at offset 30.
                        iNumberOfCowsInMicroMarque3s = int.Parse(Encoding.ASCII.GetString(iRecieveBuffer, 30, 3));
                        try
                        {
                            // Byte 33 is the animal type and byte 34 the parlour type.
                            if (iRecieveBuffer.Length > 35 && iMicroMarque3sVersion >= 463)
                            {
                                // Types are read only from replies longer than 35 bytes on version
                                // 463 or later; otherwise they keep their previous values.
                                iMicroMarque3sAnimalType = (MicroMarque3sAnimalType)iRecieveBuffer[33];
                                iLogString.AppendFormat("Information: Animal Type is supported and listed as {0}", iMicroMarque3sAnimalType.ToString());
                                iLogString.AppendLine();
                                iMicroMarque3sParlourType = (MicroMarque3sParlourType)iRecieveBuffer[34];
                                iLogString.AppendFormat("Information: Parlour Type is supported and listed as {0}", iMicroMarque3sParlourType.ToString());
                                iLogString.AppendLine();
                            }
                        }
                        catch
                        {
                            iLogString.AppendLine("Error: Animal Type and / or Parlour Type unsupported");
                        }
                        DateTime localTime = DateTime.Now;
                        TimeSpan difference = localTime.Subtract(iMicroMarque3sTime);
                        // A difference within 300 seconds either way is accepted and ends the
                        // query.
                        if (Math.Abs(difference.TotalSeconds) <= 300)
                        {
                            iLogString.AppendFormat("Information: Control time is {0} and control has {1} cows", iMicroMarque3sTime, iNumberOfCowsInMicroMarque3s);
                            iLogString.AppendLine();
                            return;
                        }

                        iLogString.AppendFormat("Warning: time on Mk3s is {0} time on PC is {1}, control has {2} cows", iMicroMarque3sTime, DateTime.Now, iNumberOfCowsInMicroMarque3s);
                        iLogString.AppendLine();
                        // Unless the mismatch is set to be ignored, an interactive run asks the
                        // user and, on OK, corrects the clock. Any other answer, or running
                        // without a user interface, leaves the clock as it is and exits the loop.
                        if (Properties.Settings.Default.IgnoreTimeErrorOnMicroMarque3s == false)
                        {
                            if (iAllowUserInterface && new MicroMarque3sTimeErrorForm(iMicroMarque3sTime).ShowDialog() == DialogResult.OK)
                            {
                                UpdateMicroMarque3sTime();
                                return;
                            }
                        }
                        break;
                    }
                }

                retryCount++;
                // Only attempts without a valid reply reach this count; the seventeenth pass is
                // never started.
                if (retryCount > 15)
                {
                    iHasValidTimeStamps = false;
                    iLogString.AppendLine("Warning: Get Mk3s Info failed, too many attempts, control did not support the command.\r\n\r\nThe Time Stamps will be generated");
                    break;
                }
            }
        }

        /// <summary>
        /// Decodes a 5-byte time stamp. Each byte holds 7 bits, least significant first, together
        /// forming seconds since midnight on 1 January 2000. For example, bytes 10 01 00 00 00 give
        /// 16 + 1 * 128 = 144 seconds, which is 00:02:24 on that day. The buffer must reach offset
        /// + 4.
        /// </summary>
        protected DateTime DateTimeFromMicroMarque3sTimeStamp(byte[] buffer, int offset)
        {
            uint time = (uint)buffer[offset + 4] << 28;
            time |= (uint)buffer[offset + 3] << 21;
            time |= (uint)buffer[offset + 2] << 14;
            time |= (uint)buffer[offset + 1] << 7;
            time |= buffer[offset + 0];
            return new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(Convert.ToDouble(time));
        }

        /// <summary>
        /// Walks the sorted collection and sends each eligible animal, or only deleted ones when
        /// deleteOnly is set. For each animal it reads control packets: 0x09 triggers SendAnimal,
        /// 0x04 counts the animal as sent and moves on, and 0x03 marks a resend. On version 463 or
        /// later, 0x03 followed by 0x7F stops the upload as memory full. Other packet types are
        /// ignored. Returns true when the loop finishes or is cancelled.
        /// </summary>
        private bool Upload(bool deleteOnly)
        {
            Animal animal = null;
            try
            {
                BeginNewLog();

                iLogString.AppendFormat("Information: Upload Started at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                if (deleteOnly)
                {
                    iLogString.AppendLine("Information: Deleting animals only");
                }
                if (Connect() == false)
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroMarque3sProvider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Error);
                    return false;
                }

                // Must run before the loop so that the version checks in SendAnimal and in the
                // memory-full test below see the control's real version.
                GetMicroMarque3sInfo();
                // Sorting fixes the sending order. The processed index advances only when an
                // animal is skipped or acknowledged, so one animal can span several packets.
                iAnimalCollection.Sort();
                int processed = 0, sent = 0, checksumErrors = 0;

                bool resend = false;
                PurgeBuffer();
                while (processed < iAnimalCollection.Count && !Cancel)
                {
                    animal = iAnimalCollection[processed];
                    // Brands longer than four characters cannot fit the 4-digit field, and males
                    // are never sent. In deleteOnly mode every animal not marked deleted is
                    // skipped as well, archived ones included.
                    if (animal.BrandNumber.Length > 4 || animal is MaleAnimal || (animal.DataStatus != AnimalDataStatus.Deleted && deleteOnly))
                    {
                        if (animal.BrandNumber.Length > 4)
                        {
                            iLogString.AppendFormat("Animal {0}: Skipped beacuse brand was too long. Brand was {1} digits, maximum is 4", animal.BrandNumber, animal.BrandNumber.Length);
                            iLogString.AppendLine();
                        }
                        else if (animal is MaleAnimal)
                        {
                            iLogString.AppendFormat("Animal {0}: Skipped beacuse animal was male", animal.BrandNumber);
                            iLogString.AppendLine();
                        }
                        processed++;
                        continue;
                    }
                    else if (WaitForSerialData())
                    {
                        if (iRecieveBuffer[1] == 0x04)
                        {
                            sent++;
                            // After acknowledgement, an archived animal is recorded as deleted on
                            // the in-parlour side. A deleted one is removed from the collection
                            // when deletion is allowed or when its out-of-parlour status is
                            // already deleted.
                            if (animal.DataStatus == AnimalDataStatus.Archived)
                            {
                                animal.DataStatusOnInParlour = AnimalDataStatus.Deleted;
                            }
                            else if (animal.DataStatus == AnimalDataStatus.Deleted)
                            {
                                animal.DataStatusOnInParlour = AnimalDataStatus.Deleted;
                                if (iAllowDelete || animal.DataStatusOnOutOfParlour == AnimalDataStatus.Deleted)
                                {
                                    // processed is not incremented here because RemoveAt shifts
                                    // the next animal into the same index.
                                    iAnimalCollection.RemoveAt(processed);
                                    continue;
                                }
                            }
                            
                            PurgeBuffer();
                            processed++;
                        }
                        else if (iRecieveBuffer[1] == 0x03)
                        {
                            // Memory full ends the upload with false after an event-log error,
                            // without closing the port or setting ErrorInformation.
                            if (iMicroMarque3sVersion >= 463 && iRecieveBuffer.Length > 3 && iRecieveBuffer[2] == 0x7F)
                            {
                                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s: Error: Micro Marque 3s Memory is full"), EventLogEntryType.Error);
                                return false;
                            }
                            // The same animal goes out again on the next 0x09 packet, with a
                            // resend message.
                            resend = true;
                            checksumErrors++;
                            PurgeBuffer();
                        }
                        else if (iRecieveBuffer[1] == 0x09)
                        {
                            if (animal.DataStatus == AnimalDataStatus.Deleted)
                            {
                                // The progress message depends on whether the animal is deleted or
                                // being resent.
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Deleting", animal.BrandNumber), processed, iAnimalCollection.Count));
                            }
                            else if (resend)
                            {
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Resending", animal.BrandNumber), processed, iAnimalCollection.Count));
                            }
                            else
                            {
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Sending", animal.BrandNumber), processed, iAnimalCollection.Count));
                            }
                            SendAnimal(animal);
                            resend = false;
                        }
                    }
                }
                // The count logged is the number of acknowledged animals.
                iLogString.AppendFormat("Upload complete, Animals Porcessed: {0},  Checksum Errors: {1}", sent, checksumErrors);
                iLogString.AppendLine();
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), 1, 1));
                Disconnect();
                iLogString.AppendFormat("Information: Upload Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Information);
                return true;
            }
            catch (TimeoutException tex)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_UploadTimeOut");
                if (animal != null)
                {
                    iLogString.AppendFormat("Error: Animal Number {0}:\r\n\r\nTimeout Exception:\r\n{1}", animal.BrandNumber, tex.ToString());
                    iLogString.AppendLine();
                }
                else
                {
                    iLogString.AppendFormat("Error: Timeout Exception:\r\n{0}", tex.ToString());
                    iLogString.AppendLine();
                }

                Disconnect();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_UploadFailed", ex.ToString());
                if (animal != null)
                {
                    iLogString.AppendFormat("Error: Cow Number {0}:\r\n\r\nException:\r\n{1}", animal.BrandNumber, ex.ToString());
                    iLogString.AppendLine();
                }
                else
                {
                    iLogString.AppendFormat("Error: Exception:\r\n{0}", ex.ToString());
                    iLogString.AppendLine();
                }

                Disconnect();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Error);
            }

            // Reached only after an exception was caught; reports the stored error with zero
            // progress.
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }

        /// <summary>
        /// Full upload: every eligible animal is sent or removed.
        /// </summary>
        public override bool Upload()
        {
            return Upload(false);
        }

        /// <summary>
        /// Removal-only run through the same loop, sending only animals marked deleted.
        /// </summary>
        public override bool Delete()
        {
            return Upload(true);
        }

        /// <summary>
        /// Replaces the log with a new header, so each operation's event-log entry holds only its
        /// own run.
        /// </summary>
        private void BeginNewLog()
        {
            iLogString = new StringBuilder();
            iLogString.AppendFormat("TELLETIA Micro Marque 3s Meridian Log Entry {0}", DateTime.Now);
            iLogString.AppendLine();
            iLogString.AppendLine();
        }

        /// <summary>
        /// Sends command 0x05 for each animal whose WarningFlagsChanged is set, and clears the flag
        /// when the control answers 0x04. Needs version 464 or later; older controls get an error
        /// message and the method returns false. The finally block closes the port and writes the
        /// log as information on every exit, including the early return when no port answers.
        /// </summary>
        public bool UploadWarningFlags()
        {
            Animal animal = null;
            try
            {
                BeginNewLog();
                iLogString.AppendFormat("Information: Upload Warning Flags Started at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                if (Connect() == false)
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroMarque3sProvider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }

                GetMicroMarque3sInfo();
                // Controls below 464, or a failed version query that leaves -1, skip the loop.
                if (iMicroMarque3sVersion < 464)
                {
                    ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_WarningFlagCommandMissing");
                    iLogString.AppendLine("Error: Control does not support warning flag upload");
                }
                else
                {
                    iAnimalCollection.Sort();
                    int processed = 0;
                    bool resend = false;
                    PurgeBuffer();
                    while (processed < iAnimalCollection.Count && !Cancel)
                    {
                        animal = iAnimalCollection[processed];
                        // Unchanged animals are passed over without any exchange with the control.
                        if (animal.WarningFlagsChanged)
                        {
                            if (WaitForSerialData())
                            {
                                if (iRecieveBuffer[1] == 0x04)
                                {
                                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Sending", animal.BrandNumber), processed, iAnimalCollection.Count));
                                    // The flag is cleared only on acknowledgement, so animals left
                                    // unsent by a cancelled or failed run stay marked.
                                    animal.WarningFlagsChanged = false;
                                    processed++;
                                }
                                else if (iRecieveBuffer[1] == 0x03)
                                {
                                    // A 0x03 reply only marks a resend; no error count is kept and
                                    // the buffer is not purged.
                                    resend = true;
                                }
                                else if (iRecieveBuffer[1] == 0x09)
                                {
                                    if (resend)
                                    {
                                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Resending", animal.BrandNumber), processed, iAnimalCollection.Count));
                                    }
                                    else
                                    {
                                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Sending", animal.BrandNumber), processed, iAnimalCollection.Count));
                                    }
                                    SendWarningFlags(animal);
                                    resend = false;
                                }
                            }
                        }
                        else
                        {
                            processed++;
                        }
                    }

                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), 1, 1));
                    return true;
                }
            }
            catch (TimeoutException tex)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_UploadTimeOut");
                if (animal != null)
                {
                    iLogString.AppendFormat("Error: Animal Number {0}:\r\n\r\nTimeout Exception:\r\n{1}", animal.BrandNumber, tex.ToString());
                    iLogString.AppendLine();
                }
                else
                {
                    iLogString.AppendFormat("Error: Timeout Exception:\r\n{0}", tex.ToString());
                    iLogString.AppendLine();
                }
            }
            catch (Exception ex)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_UploadFailed", ex.ToString());
                if (animal != null)
                {
                    iLogString.AppendFormat("Error: Animal Number {0}:\r\n\r\nException:\r\n{1}", animal.BrandNumber, ex.ToString());
                    iLogString.AppendLine();
                }
                else
                {
                    iLogString.AppendFormat("Error: Exception:\r\n{0}", ex.ToString());
                    iLogString.AppendLine();
                }
            }
            finally
            {
                Disconnect();
                iLogString.AppendFormat("Information: Upload Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Information);
            }

            // Reached after the version check fails or an exception is caught.
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }

        /// <summary>
        /// Reads the control's animals into the collection with saves disabled. After Connect and
        /// GetMicroMarque3sInfo, it sends request 0x02 once a 0x09 packet arrives. It then repeats:
        /// answer the next 0x09 with 0x09 0x01, read a packet, and hand a checksum-valid 0x06
        /// packet to RecieveAnimal. A packet that fails is followed by a 0x03 command, and 30
        /// seconds without a good packet fails the download. The brand "0000" or Cancel ends the
        /// loop normally.
        /// </summary>
        public override bool Download()
        {
            try
            {
                BeginNewLog();
                iLogString.AppendFormat("Information: Download Started at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                if (Connect() == false)
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroMarque3sProvider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }

                // The start is written to the event log at once, separately from the full log
                // written at the end.
                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s: Download started at {0}", DateTime.Now), EventLogEntryType.Information);
                int animalCount = 0;
                GetMicroMarque3sInfo();
                // With a known cow count, progress shows a total; otherwise it shows text only.
                if (iNumberOfCowsInMicroMarque3s > 0)
                {
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_Downloading"), 0, 0));
                }
                else
                {
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_Downloading")));
                }

                // Saves are re-enabled on the completion, timeout and exception paths below.
                iAnimalCollection.DisableSaves();
                iTransmitBuffer.Clear();
                // The request carries the ASCII digits "0001" after the command bytes.
                iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x02, (byte)'0', (byte)'0', (byte)'0', (byte)'1' });
                PurgeBuffer();

                while (!Cancel)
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

                // Timer for the 30-second limit, reset on each good animal packet.
                DateTime lastSeenAPacket = DateTime.Now;
                while (!Cancel)
                {
                    iTransmitBuffer.Clear();
                    // Rebuilt on every pass because TransmitBuffer appended the end byte to the
                    // previous copy.
                    iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x09, 0x01 });

                    PurgeBuffer();
                    // The request goes out only after the control sends a 0x09 packet. Cancel
                    // breaks both this loop and the outer one.
                    while (true)
                    {
                        if (Cancel)
                        {
                            break;
                        }

                        if (WaitForSerialData())
                        {
                            if (iRecieveBuffer[1] == 0x09)
                            {
                                TransmitBuffer(false, true);
                                break;
                            }
                        }
                    }
                    if (Cancel)
                    {
                        break;
                    }

                    // No packet at all skips both branches, and the next pass asks again.
                    if (WaitForSerialData())
                    {
                        if (iRecieveBuffer[1] == 0x06 && CheckSum())
                        {
                            lastSeenAPacket = DateTime.Now;
                            if (RecieveAnimal() == false)
                            {
                                break;
                            }
                            if (iNumberOfCowsInMicroMarque3s > 0)
                            {
                                animalCount++;
                                // The total is never below the count already received, so 130
                                // animals against a reported 128 shows 130 of 130.
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_Downloading"), animalCount, Math.Max(animalCount, iNumberOfCowsInMicroMarque3s)));
                            }
                            else
                            {
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_Downloading")));
                            }
                        }
                        else
                        {
                            // Any packet that is not a checksum-valid 0x06 counts as a failed
                            // read. Once 30 seconds pass without a good one, the download stops
                            // with an error.
                            TimeSpan ts = DateTime.Now.Subtract(lastSeenAPacket);
                            if (ts.TotalSeconds > 30)
                            {
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Error_DownloadTimeOut"), 0, 0));
                                iLogString.AppendLine("Error: Control did not supply a valid packet for 30 seconds");
                                iAnimalCollection.EnableSaves();

                                Disconnect();
                                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Error);
                                return false;
                            }
                            iTransmitBuffer.Clear();
                            // The 0x03 command is sent once, in place of the normal request, after
                            // the next 0x09 packet. The bad packet's bytes are logged in decimal.
                            iTransmitBuffer.AddRange(new byte[] { 0xD0, 0x03 });
                            string buffer = string.Empty;
                            for (int i = 0; i < iRecieveBuffer.Length; i++)
                            {
                                buffer += string.Format("{0}, ", iRecieveBuffer[i]);
                            }
                            iLogString.AppendFormat("Error: Checksum Error: Packet -> {0}", buffer);
                            iLogString.AppendLine();

                            while (!Cancel)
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
                // Normal end, reached after the "0000" brand or Cancel.
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_DownloadComplete"), 1, 1));
                iAnimalCollection.EnableSaves();

                Disconnect();
                iLogString.AppendFormat("Information: Download Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff"));
                iLogString.AppendLine();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Information);
                return true;
            }
            catch (TimeoutException tex)
            {
                // A timeout from the port ends the download with saves re-enabled and the port
                // closed.
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadTimeOut");
                iLogString.AppendFormat("Error: Timeout Exception:\r\n{0}", tex.ToString());
                iLogString.AppendLine();
                iAnimalCollection.EnableSaves();

                Disconnect();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadFailed", ex.ToString());
                iLogString.AppendFormat("Error: Exception:\r\n{0}", ex.ToString());
                iLogString.AppendLine();
                iAnimalCollection.EnableSaves();

                Disconnect();
                EventLogWriter.WriteEntry(iLogString.ToString(), EventLogEntryType.Error);
            }

            // Reached only after an exception was caught.
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }
    }
}
