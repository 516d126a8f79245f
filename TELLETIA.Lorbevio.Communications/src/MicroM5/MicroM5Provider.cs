using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.Net.NetworkInformation;
using TELLETIA.Micro.Data;
using TELLETIA.Lorbevio.Communications.Properties;

using TELLETIA.Micro.Settings;
using System.IO;
using TELLETIA.Localization;

using TELLETIA.Micro.Data.Attentions;
using TELLETIA.Micro.Data.Attentions.MicroM5;
using System.Threading;

using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Data.LactationCurveAttributes;
using TELLETIA.Micro.Data.Synchronisation;
using Serilog;

namespace TELLETIA.Lorbevio.Communications.MicroM5
{
   /// <summary>
    /// TELLETIA Micro M5 communications provider
    /// </summary>
    public class MicroM5Provider : CommunicationsProviderBase
    {
        #region Private Fields

        #region Types
        /// <summary>
        /// Pairs one discovery UDP socket with the time of its last discover send and whether a
        /// reply has come in on it. FindControls uses lastSend to resend once a second on
        /// interfaces that stay silent, and uses found to stop resending once an interface has
        /// answered.
        /// </summary>
        internal class UdpClientWrapper
        {
            public UdpClient client;
            public DateTime lastSend;
            public bool found;

            internal UdpClientWrapper(UdpClient c)
            {
                client = c;
                // The one-second resend clock starts at construction, which FindControls does
                // right after the first send, so the first resend on a silent interface comes
                // about a second later.
                lastSend = DateTime.Now;
                found = false;
            }
        }

        /// <summary>
        /// Command codes written as the second byte of every request frame built by Send. A
        /// positive reply puts 0x2 in its first byte and echoes the same code in its second byte,
        /// which the receive loops compare against. Codes 0x30 to 0x41 come in get and set pairs,
        /// with each set code one above its get code.
        /// </summary>
        enum MicroM5Commands : byte
        {
            GetMicroInfo = 1,
            SetDateTime = 2,
            GetEventLog = 3,
            GetAnimalDatabase = 16,
            GetAnimalByBrand = 17,
            GetAnimalByID = 18,
            SetAnimal = 19,
            GetMilkingData = 20,

            GetAnimalList = 21,

            SetAnimalSortingFlags = 22,
            SetAnimalByID = 23,
            SetAnimalCustomAttentions = 24,

            StallUpdateBroadcast = 32,
            YieldUpdateBoardcast = 33,


            GetMicroSettings = 0x30,
            SetMicroSettings = 0x31,
            GetParlourSettings = 0x32,
            SetParlourSettings = 0x33,
            GetParlourFeedingSettings = 0x34,
            SetParlourFeedingSettings = 0x35,
            GetSortingSettings = 0x36,
            SetSortingSettings = 0x37,
            GetOutOfParlourSettings = 0x38,
            SetOutOfParlourSettings = 0x39,
            GetRotaryParlourSettings = 0x3A,
            SetRotaryParlourSettings = 0x3B,
            GetRotaryParlourStallInfo = 0x3C,
            SetRotaryParlourStallInfo = 0x3D,
            GetParlourFeederCalibration = 0x3E,
            SetParlourFeederCalibration = 0x3F,
            GetOutOfParlourFeederCalibration = 0x40,
            SetOutOfParlourFeederCalibration = 0x41,

            GetOutOfParlourAttentionsList = 0x42,

            GetSortingPlans = 67,
            SetSortingPlan = 68

        }

        /// <summary>
        /// Outcome of RecieveAnimal(). Failure_NoAnimal covers both a negative reply header and a
        /// zero record size, and Download treats it as final for that index entry, while the two
        /// error values make Download send the request again.
        /// </summary>
        enum MicroM5RecieveAnimalResult
        {
            Success = 0,
            Failure_NoAnimal,
            Error_PacketHeaderIncorrect,
            Error_NoReply
        }


        /// <summary>
        /// One entry of the animal list returned by GetAnimalList. The brand and EID are kept for
        /// reconciliation when a record cannot be fetched, and offset is the value Download sends
        /// with GetAnimalByID to fetch the full record.
        /// </summary>
        struct MicroM5IndexEntry
        {
            public string brand;
            public UInt64 electronicID;
            public UInt32 offset;
        }

        /// <summary>
        /// Daily feed and uneaten feed for one feed of one out-of-parlour day; RecieveAnimal maps
        /// element 0 to feed A and element 1 to feed B.
        /// </summary>
        struct MicroM5OOPDayFeedInfo
        {
            public float daily;
            public float uneaten;
        }

        /// <summary>
        /// One of the seven daily out-of-parlour summaries in an animal record. RecieveAnimal only
        /// applies days whose date is later than 1970-01-01, so a zero date marks an unused slot.
        /// </summary>
        struct MicroM5OOPDayInfo
        {
            public bool valid;
            public DateTime date;
            public byte visits;
            public TimeSpan length;
            public MicroM5OOPDayFeedInfo[] feed;
        }

        /// <summary>
        /// Daily allowance, running total and period for one out-of-parlour feed. The 1.0 layout
        /// fills only daily, and RecieveAnimal reads only daily and total.
        /// </summary>
        struct MicroM5OOPFeed
        {
            public float daily;
            public float total;
            public float period;
        }

        /// <summary>
        /// Control snapshot filled by GetMicroInfo. microVersion drives the version switches in the
        /// download, upload and settings code, time feeds the clock checks, and animals and
        /// databaseSize are only logged.
        /// </summary>
        struct MicroM5Status
        {
            public IPAddress ipAddress;
            public string serial;
            public Version coreVersion;
            public Version microVersion;
            public DateTime time;
            public ushort animals;
            public uint databaseSize;
        }

        /// <summary>
        /// One milking slot of an animal record. stall is built from the stall number byte followed
        /// by a side letter, so the bytes 4 and 1 give "4R".
        /// </summary>
        struct MicroM5AnimalMilkRecord
        {
            public DateTime timeStamp;
            public float yield;
            public string stall;
            public float conductivity;
            public TimeSpan length;
            public float feed;
        }

        /// <summary>
        /// Version-neutral form of an animal record, produced by the RecieveV1xx parsers and
        /// consumed by RecieveAnimal(MicroM5Animal). Fields that a layout lacks keep their
        /// defaults, such as per-milking feed and oopDayInfo in 1.0 records, and version tells the
        /// consumer which fields it may trust.
        /// </summary>
        struct MicroM5Animal
        {
            public Version version;
            public string brand;
            public uint offsetInFile;
            public ulong electronicID;
            public byte[] uniqueID;
            public AnimalSex gender;
            public ushort group;
            public MicroM5AnimalFlags flags;
            public float inParlourFeed;
            public float totalInParlourFeed;
            public float milkYieldTemp;
            public MicroM5AnimalMilkRecord[] milkYields;
            public float totalMilkYield;
            public byte lactationNumber;
            public byte recordFlags;
            public DateTime lastSorted;
            public MicroM5OOPFeed[] outOfParlourFeeds;
            public MicroM5OOPDayInfo[] oopDayInfo;
            public DateTime oopLastVisit;
            public bool statusValid;
            public CalendarStatus status;
            public DateTime statusDate;
        }

        /// <summary>
        /// Bit layout of the 64-bit flags word in animal records, read by UpdateAnimalFlags and
        /// written by SendV101Animal and SendV102Animal. Mastitis_Any and DamagedTeat_Any are masks
        /// covering all four quarter bits rather than single flags, so FlagSet with either needs
        /// all four bits set.
        /// </summary>
        [Flags]
        enum MicroM5AnimalFlags : ulong
        {
            Milked = 0x1,
            Fed = 0x2,
            HoldMilk = 0x4,
            HeatAlert = 0x8,
            Mastitis_FrontLeft = 0x10,
            Mastitis_FrontRight = 0x20,
            Mastitis_BackLeft = 0x40,
            Mastitis_BackRight = 0x80,
            Mastitis_Any = 0xF0,
            Test = 0x100,
            SlowMilker = 0x200,
            QuickSort = 0x400,
            LowYield = 0x800,
            PreviousLowYield = 0x1000,
            ManualMilker = 0x2000,
            HighConductivity = 0x4000,
            PreviousHighConductivity = 0x8000,
            DamagedTeat_FrontLeft = 0x10000,
            DamagedTeat_FrontRight = 0x20000,
            DamagedTeat_BackLeft = 0x40000,
            DamagedTeat_BackRight = 0x80000,
            DamagedTeat_Any = 0xF0000,
            Colostrum = 0x100000,
            AnitbioticMilk = 0x200000,
            Sort_FlagA = 0x400000,
            Sort_FlagB = 0x800000,
            Sort_FlagC = 0x1000000,
            Sort_FlagD = 0x2000000,
            Sort_FlagE = 0x4000000,
            Sort_FlagF = 0x8000000,
            DumpMilk = 0x10000000,
            VetFlag = 0x20000000,
            HealthAlert = 0x40000000
        }
        #endregion

        /// <summary>
        /// Fixed field widths of the wire format: a brand is 6 ASCII bytes, and longer brands keep
        /// their last 6 characters when sent. A unique ID is 14 bytes, and every animal record
        /// carries 21 milking slots.
        /// </summary>
        private const int MicroM5BrandLength = 6;
        private const int MicroM5UniqueIDLength = 14;
        private const int MicroM5MilkRecordsLength = 21;
        /// <summary>
        /// TCP port of the control connection; discovery uses UDP port 30307 instead.
        /// </summary>
        private const int DefaultPort = 12112;
        /// <summary>
        /// The one connection shared by every request. Replies carry no request id, so one
        /// request-reply exchange must finish before the next starts, and Send discards unread
        /// bytes before each request so a late reply is not taken for the next one.
        /// </summary>
        private Socket tcpSocket;
        /// <summary>
        /// Set by Connect(MicroHostInformation) before the socket opens. GetMicroInfo copies its
        /// address and host name into the status and writes the parsed micro version back onto it.
        /// </summary>
        private MicroHostInformation microHost;

        /// <summary>
        /// Replaced as a whole only when GetMicroInfo parses a complete reply, so its fields always
        /// come from one reply.
        /// </summary>
        private MicroM5Provider.MicroM5Status microStatus;

        public MicroHostInformation Host
        {
            get { return microHost; }
        }

       

        /// <summary>
        /// Which parts of the installation this provider serves. Download checks the OutOfParlour
        /// bit to decide whether to fetch out-of-parlour attentions after the database.
        /// </summary>
        private MicroM5ProviderControls providerControls = MicroM5ProviderControls.InParlour;

        public MicroM5Provider(AnimalCollection animals, MicroM5ProviderControls controls, bool allowUserInterface, bool allowDelete, bool allowTimeUpdate)
            : base(animals, allowUserInterface, allowDelete, allowTimeUpdate)
        {
            providerControls = controls;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Time of the most recent frame written by Send.
        /// </summary>
        public DateTime LastData
        {
            get;
            protected set;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds and writes one request frame: byte 0 is 0x01, byte 1 the command, bytes 2 to 5
        /// the payload length as a UInt32 in BitConverter order (low byte first on little-endian
        /// hosts), then the payload. GetSortingSettings with no payload becomes the six bytes 01 36
        /// 00 00 00 00, and GetRotaryParlourStallInfo for stall 5 becomes 01 3C 01 00 00 00 05.
        /// </summary>
        private void Send(MicroM5Commands command, byte[] payload = null)
        {
            // Drains unread input first, so a reply left over from an earlier timed-out request is
            // not read as the answer to this one. Reads are capped at 10240 bytes per pass, and
            // the loop repeats until nothing is waiting.
            while (tcpSocket.Available > 0)
            {
                int recieveCount = tcpSocket.Available;
                if (recieveCount > 0)
                {
                    if (recieveCount > 10240)
                        recieveCount = 10240;

                    byte[] recieve = new byte[recieveCount];
                    tcpSocket.Receive(recieve, recieveCount, SocketFlags.None);
                }
            }

            // Six header bytes plus the payload; a null payload gives a header-only frame with a
            // length of zero.
            byte[] message = new byte[6 + (payload == null ? 0 : payload.Length)];
            message[0] = 0x01;
            message[1] = (byte)command;
            Array.Copy(BitConverter.GetBytes((UInt32)(payload == null ? 0 : payload.Length)), 0, message, 2, 4);
            if (payload != null)
                Array.Copy(payload, 0, message, 6, payload.Length);

            tcpSocket.Send(message);
            LastData = DateTime.Now;
        }

        /// <summary>
        /// Raised by Connect() when discovery finds more than one control. A handler chooses one
        /// through MicroToUse or sets Cancel to abandon connecting.
        /// </summary>
        public event MultipleMicroControlsFoundEventHandler OnMultipleMicrosFound;
        protected void MultipleMicroFound(MultipleMicroControlsFoundEventArgs e)
        {
            if (OnMultipleMicrosFound != null)
                OnMultipleMicrosFound(this, e);
        }

        #endregion

        #region Public Interface

        #region Connection
        /// <summary>
        /// Broadcast a discover request on every interface and yield each micro that replies
        /// </summary>
        public static IEnumerable<MicroHostInformation> FindControls()
        {
            // Because the method is an iterator, nothing below runs until the caller starts
            // enumerating. microM5Controls remembers the hosts already yielded, so a control that
            // answers on two interfaces or answers a resend is reported once, as judged by
            // MicroHostInformation equality.
            List<MicroHostInformation> microM5Controls = new List<MicroHostInformation>();
            List<UdpClientWrapper> udpClients = new List<UdpClientWrapper>();

            // Discover requests go to the limited broadcast address on UDP port 30307.
            IPEndPoint target = new IPEndPoint(IPAddress.Broadcast, 30307);
            
            // Create a UDP socket for each interface
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                // An error while reading one interface's properties skips that interface and
                // leaves the rest of the scan running.
                try
                {
                    IPv4InterfaceProperties i = nic.GetIPProperties().GetIPv4Properties();
                    // Only interfaces that are up, support multicast, have IPv4 properties and are
                    // not the loopback interface get a socket.
                    if (nic.OperationalStatus == OperationalStatus.Up && nic.SupportsMulticast &&
                        i != null && NetworkInterface.LoopbackInterfaceIndex != i.Index)
                    {
                        foreach (UnicastIPAddressInformation addr in nic.GetIPProperties().UnicastAddresses)
                        {
                            if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // A failure to bind or send on one address is dropped so the other
                                // addresses can still be tried.
                                try
                                {
                                    // Binding to the interface's own address with port 0 makes the
                                    // broadcast leave through that interface and lets replies
                                    // arrive on this socket. The Broadcast option is needed to
                                    // send to the broadcast address, and DontRoute sends straight
                                    // out of the interface without the routing table.
                                    UdpClient udp = new UdpClient(new IPEndPoint(addr.Address, 0));
                                    udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                                    udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);

                                    // The discover request is the single ASCII byte "D".
                                    udp.Send(Encoding.ASCII.GetBytes("D"), 1, target);

                                    // Build a list of interfaces we've sent out the discover broadcast on
                                    udpClients.Add(new UdpClientWrapper(udp));
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            // Listen for replies for two and a half seconds, re-broadcasting on silent interfaces
            DateTime start = DateTime.Now;
            // The listening window is 2.5 seconds from the end of the first broadcasts whether or
            // not anyone answers. DoEvents keeps Windows Forms messages pumping while this loop
            // blocks the caller, and the 10 ms sleep keeps the polling from spinning.
            while (DateTime.Now.Subtract(start).TotalSeconds < 2.5)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);

                for (int i = 0; i < udpClients.Count; i++)
                {
                    UdpClientWrapper udp = udpClients[i];
                    // Only one datagram is read per socket per pass; further replies wait for the
                    // next pass about 10 ms later.
                    if (udp.client.Available > 0)
                    {
                        // The replier's endpoint is kept apart, so resends still go to the broadcast address
                        IPEndPoint replier = new IPEndPoint(IPAddress.Any, 0);
                        byte[] recieved = udp.client.Receive(ref replier);
                        string message = Encoding.ASCII.GetString(recieved, 0, recieved.Length);

                        // Bail out if this isn't a micro broadcast
                        if (message.IndexOf("TELLETIA-MICRO") < 0)
                            continue;

                        // The response has the serial number on the end
                        string serialNo = "";
                        // A reply without a colon leaves the serial empty instead of failing, and
                        // only the text between the first and second colon is kept, so "A:B:C"
                        // gives "B".
                        try { serialNo = message.Split(':')[1]; }catch{}
                        // The host is keyed on the sender's address reported by Receive, not on
                        // anything inside the message.
                        MicroHostInformation newM5Control = new MicroHostInformation(replier.Address, serialNo);

                        if (!microM5Controls.Contains(newM5Control))
                        {

                            // Add this unique response to discovered controls and return
                            microM5Controls.Add(newM5Control);
                            // Yielding hands each new control to the caller as soon as it answers,
                            // before the 2.5 second window ends; the caller's loop body runs
                            // between polls.
                            yield return newM5Control;
                        }
                        // Set for repeat replies too, which stops further resends on that
                        // interface.
                        udp.found = true;
                    }
                    else if( !udp.found )
                    {
                        // No data in this udp socket, resend every second
                        if (DateTime.Now.Subtract(udp.lastSend).TotalMilliseconds > 1000 )
                        {
                            try
                            {
                                // A SocketException on a resend drops that socket from the list,
                                // and stepping i back keeps the wrapper that moves into its slot
                                // from being skipped.
                                udp.client.Send(System.Text.Encoding.ASCII.GetBytes("D"), 1, target);
                                udp.lastSend = DateTime.Now;
                            }
                            catch (SocketException)
                            {
                                udpClients.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discovers controls and connects. One reply connects straight away, several raise
        /// OnMultipleMicrosFound so a handler can choose, and none (or any exception) reports
        /// CouldNotFindControl and returns false. A successful connect is followed by CheckTime,
        /// which may set the control's clock to the PC time.
        /// </summary>
        public bool Connect()
        {
            // Try all the hosts
            try
            {

                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_Searching")));
                // iIsConnecting is cleared again on every return path below, including the failure
                // path after the catch.
                iIsConnecting = true;
                // Listed once: each enumeration of FindControls is a new broadcast
                IEnumerable<MicroHostInformation> controls = FindControls().ToList();

                // Count and First run over the list built by ToList, not over the iterator, so
                // discovery has already finished by this point and is not repeated.
                if (controls.Count() == 1)
                {

                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_Connecting")));
                    MicroHostInformation microM5 = controls.First();

                    bool connect = Connect(microM5);
                    iIsConnecting = false;
                    if (connect)
                        connect = CheckTime();
                    
                    return connect;
                }
                else if (controls.Count() > 1)
                {
                    // Hands every discovered host to the handler, which picks one through
                    // MicroToUse or sets Cancel.
                    MultipleMicroControlsFoundEventArgs eventArgs = new MultipleMicroControlsFoundEventArgs(controls.ToArray());
                    MultipleMicroFound(eventArgs);

                    if (eventArgs.Cancel)
                    {
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_ConnectionCancelled")));
                        iIsConnecting = false;
                        return false;
                    }

                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_Connecting")));
                    bool connect = Connect(eventArgs.MicroToUse);

                    iIsConnecting = false;
                    if (connect)
                        connect = CheckTime();

                    return connect;
                }
            }
            catch
            {
            }

            // Reached when no control replied or when discovery or connecting threw; a 0 of 0
            // progress report marks a failure, as in the other error reports.
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl"), 0, 0 ));
            iIsConnecting = false;
            return false;
        }

        /// <summary>
        /// Interactive clock check. When the control is more than 300 seconds off, the
        /// IgnoreTimeErrorOnMicroM5 setting is off, and both the user interface and time updates
        /// are allowed, it disconnects, shows the time error form, reconnects, and sets the control
        /// clock only if the form returned OK. Otherwise it only logs, and the result is false only
        /// when the reconnect fails.
        /// </summary>
        private bool CheckTimeReconnect(MicroHostInformation micro)
        {
            bool connect = true;
            // The absolute difference is used, so a control 301 seconds ahead or 301 seconds
            // behind both trigger the warning, while exactly 300 seconds does not.
            if (Math.Abs(DateTime.Now.Subtract(microStatus.time).TotalSeconds) > 300)
            {
                Log.Warning("MicroM5Provider: Time error, time on M5 is {RemoteTime} time on PC is {LocalTime}, control has {Animals} animals",
                    microStatus.time,
                    DateTime.Now,
                    microStatus.animals);

                if (!Settings.Default.IgnoreTimeErrorOnMicroM5 && iAllowUserInterface == true && iAllowTimeUpdate == true)
                {
                    // The connection is closed while the modal form is open and is reopened
                    // afterwards on both the OK path and the other path.
                    Disconnect();

                    MicroM5TimeErrorForm errorForm = new MicroM5TimeErrorForm(microStatus.time);
                    if (errorForm.ShowDialog() == DialogResult.OK)
                    {
                        connect = Connect(micro);
                        if (connect)
                            UpdateMicroM5Time();
                    }
                    else
                    {
                        connect = Connect(micro);
                    }
                }
            }
            else
                Log.Information("MicroM5Provider: Time on M5 is {RemoteTime}, control has {Animals} animals",
                    microStatus.time,
                    microStatus.animals);
            return connect;
        }



        /// <summary>
        /// Non-interactive clock check used by Connect(). A difference of more than 300 seconds is
        /// corrected at once with UpdateMicroM5Time and logged; the result is always true, so a
        /// clock error never fails a connect.
        /// </summary>
        private bool CheckTime()
        {
            bool connect = true;
            if (Math.Abs(DateTime.Now.Subtract(microStatus.time).TotalSeconds)> 300)
            {
                Log.Warning("MicroM5Provider: Time error, time on M5 is {RemoteTime} time on PC is {LocalTime}, control has {Animals} animals",
                    microStatus.time,
                    DateTime.Now,
                    microStatus.animals);
                UpdateMicroM5Time();
                Log.Information("MicroM5Provider: Time automatically updated to {LocalTime}", DateTime.Now);
            }
            else
                Log.Information("MicroM5Provider: Time on M5 is {RemoteTime}, control has {Animals} animals",
                    microStatus.time,
                    microStatus.animals);
            return connect;
        }

        /// <summary>
        /// Close the tcp socket connection to the current host.
        /// </summary>
        /// <remarks>Only used to close existing connections.</remarks>
        public bool Disconnect()
        {
            // Shuts down both directions before closing, so the control sees an orderly end.
            // Setting iIsConnected to false makes the next Connect(micro) open a new socket
            // instead of reusing this one.
            Log.Information("MicroM5Provider: Disconnect");
            tcpSocket.Shutdown(SocketShutdown.Both);
            tcpSocket.Close();

            iIsConnected = false;
            return true;
        }

        /// <summary>
        /// Get a micro M5 TELLETIA Micro Connect Info structure
        /// </summary>
        public bool GetMicroInfo()
        {
            // Send drains stale input first, so anything read below is taken as the reply to this
            // request.
            MicroM5Status microM5Status = new MicroM5Status();

            Send(MicroM5Commands.GetMicroInfo, null);

            // Recieve control info
            byte[] buffer = new byte[1024];
            DateTime start = DateTime.Now;
            // Polls for up to 10 seconds in 100 ms steps. A reply is only considered once at least
            // 26 bytes are waiting, which is the end of the fixed info layout read below.
            while (DateTime.Now.Subtract(start).TotalSeconds <= 10.0)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();

                int recieveCount = tcpSocket.Available;
                if (recieveCount >= 26)
                {
                    if (recieveCount > buffer.Length)
                        recieveCount = buffer.Length;

                    if (tcpSocket.Receive(buffer, recieveCount, SocketFlags.None) >= 26)
                    {
                        // A first byte of 0x2 marks a positive reply; any other first byte lets
                        // polling continue.
                        if (buffer[0] == 0x2)
                        {
                            microM5Status.ipAddress = Host.Address;
                            microM5Status.serial = Host.HostName;

                            // Each version arrives as ASCII digits: one byte for the major number
                            // and two for the minor number. The bytes '3', '1', '9' give "3.19",
                            // which parses to major 3, minor 19, and '3', '0', '5' give "3.05",
                            // which equals Version(3, 5).
                            string coreVersion = Encoding.ASCII.GetString(buffer, 6, 1) + '.' + Encoding.ASCII.GetString(buffer, 7, 2);
                            try
                            {
                                microM5Status.coreVersion = Version.Parse(coreVersion);
                            }
                            catch { Log.Error("MicroM5Provider: GetMicroInfo(), Control Core Version failed: Version: {coreVersion}", coreVersion); return true; }

                            string microVersion = Encoding.ASCII.GetString(buffer, 9, 1) + '.' + Encoding.ASCII.GetString(buffer, 10, 2);
                            try
                            {
                                microM5Status.microVersion = Version.Parse(microVersion);
                            }
                            catch { Log.Error("MicroM5Provider: GetMicroInfo(), Control Micro Version failed: Version: {microVersion}", microVersion); return true; }
                            // The micro version is stored on the shared host object as well as in
                            // the status.
                            Host.HostVersion = microM5Status.microVersion;

                            // The control clock is a UInt64 count of seconds since 1970-01-01 at
                            // offset 12. Offset 20 holds the animal count and offset 22 the
                            // database size, which ends at byte 26.
                            microM5Status.time = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, 12));
                            microM5Status.animals = BitConverter.ToUInt16(buffer, 20);
                            microM5Status.databaseSize = BitConverter.ToUInt32(buffer, 22);

                            // The status is swapped in only after every field has parsed, so
                            // readers never see a status that is partly from this reply.
                            microStatus = microM5Status;
                            
                            iIsConnected = true;

                            // Stores the address in the application settings object.
                            Settings.Default.LastGoodMicroM5IPAddress = Host.Address.ToString();

                            return true;
                        }
                    }
                }
            }
            // No positive reply arrived within 10 seconds; Connect(micro) then tries again.
            return false;
        }

        /// <summary>
        /// Connect to a specific micro
        /// </summary>
        /// <param name="micro">micro to connect to</param>
        public bool Connect(MicroHostInformation micro)
        {
            // Host is replaced before any socket work, so Host and GetMicroInfo refer to this
            // control from here on, even if connecting fails.
            try
            {
                Log.Information("MicroM5Provider: Connecting to {Address}", micro.Address);
                // Interlocked.Exchange writes the reference atomically, so another thread reading
                // microHost sees either the old host or the new one.
                System.Threading.Interlocked.Exchange(ref microHost, micro);

                // Up to 10 attempts. A new socket is opened only when none exists or the provider
                // is not marked connected, so a socket that connected but got no info reply is
                // replaced on the next attempt, while an already connected provider reuses its
                // socket.
                for( int retries = 0; retries < 10; retries++ )
                {
                    if (tcpSocket == null || iIsConnected == false)
                    {
                        tcpSocket = new Socket(micro.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                        tcpSocket.Connect(new IPEndPoint(micro.Address, DefaultPort));
                        // Three second send and receive timeouts bound blocking Send and Receive
                        // calls; an exception from any of them ends all attempts through the catch
                        // below.
                        tcpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 3000);
                        tcpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 3000);
                    }

                    if (GetMicroInfo())
                    {
                        Log.Information("MicroM5Provider: Connect Successful, Control Info: IP Address: {Address} Serial: {Serial} Core Version: {coreVersion} Micro Version: {microVersion} Database Size: {databaseSize}",
                            microStatus.ipAddress, microStatus.serial, microStatus.coreVersion, microStatus.microVersion, microStatus.databaseSize);

                        return true;
                    }
                }

            }
            catch ( Exception ex)
            {
                ErrorInformation = $"TELLETIA Micro M5: Connection failed to {micro.Address}\r\n\r\nException: {ex}";
                Log.Error("MicroM5Provider: Failed to connect to {Address} Excpetion: {Exception}", micro.Address, ex);
            }

            // Reached after ten attempts without a valid info reply, or after an exception;
            // clearing iIsConnected lets a later call open a fresh socket.
            ErrorInformation = $"TELLETIA Micro M5: Connection to {micro.Address} failed, no responce";
            Log.Error("MicroM5Provider: Failed to connect to {Address} no response", micro.Address);
            iIsConnected = false;
            return false;
        }

        /// <summary>
        /// Update the time on the currently connected m5
        /// </summary>
        void UpdateMicroM5Time()
        {
            // The payload is eight bytes: second, minute, hour, day of month, day of week
            // (DayOfWeek counts Sunday as 0), month, then the year as a UInt16. At 14:05:09 on a
            // Wednesday the first five bytes are 9, 5, 14, the day of the month, and 3.
            DateTime current = DateTime.Now;
            byte[] payload = new byte[8];
            payload[0] = (byte)current.Second;
            payload[1] = (byte)current.Minute;
            payload[2] = (byte)current.Hour;
            payload[3] = (byte)current.Day;
            payload[4] = (byte)current.DayOfWeek;
            payload[5] = (byte)current.Month;

            // The year goes out in BitConverter order, so on a little-endian host a year of 0x0102
            // is sent as 0x02 then 0x01.
            byte[] year = BitConverter.GetBytes((UInt16)current.Year);
            payload[6] = year[0];
            payload[7] = year[1];


            // No reply is read here; any acknowledgement the control sends is drained by the next
            // Send.
            Send(MicroM5Commands.SetDateTime, payload);
        }

        #endregion
        #region Upload
        /// <summary>
        /// Upload an animal collection by entering thes details into the currently attached micro
        /// </summary>
        /// <param name="deleteOnly">Upload status for deletion only</param>
        private bool UploadAnimalCollection(bool deleteOnly)
        {
            // Remembers whether the caller was already connected, so the finally block only closes
            // a connection opened here.
            bool isConnected = IsConnected;
            if (!IsConnected)
            {
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }
            }

            try
            {
                int attempts = 0;
                // The loop index is stepped back for removals, re-uploads and retries, so the same
                // position is handled again. iCancelCommunications stops the loop between animals.
                for (int i = 0; i < iAnimalCollection.Count && !iCancelCommunications; i++)
                {
                    Animal current = iAnimalCollection[i];

                    // In delete-only mode every animal not marked Deleted is skipped; in full mode
                    // all animals are sent, deleted ones included, and SendV101Animal and
                    // SendV102Animal set the overwrite byte for those.
                    if (!deleteOnly || current.DataStatus == AnimalDataStatus.Deleted)
                    {
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Sending", current.BrandNumber), i, iAnimalCollection.Count));

                        try
                        {
                            // Sends the record in the layout that matches the control's version.
                            SendAnimal(current );

                            // Recieve animal record, check that its the same as what we sent then remove from the list
                            byte[] buffer = new byte[1024];
                            DateTime start = DateTime.Now;
                            while (true)
                            {
                                // Polls every 100 ms. Only the first byte of what one Receive
                                // returned is examined, and a chunk starting with anything other
                                // than 0x2 is discarded while waiting continues.
                                int recieveCount = tcpSocket.Available;
                                if (recieveCount > 0)
                                {
                                    if (recieveCount > buffer.Length)
                                        recieveCount = buffer.Length;
                                    tcpSocket.Receive(buffer, recieveCount, SocketFlags.None);

                                    // Bail out on off chance we recieved an event from a different command
                                    if (buffer[0] == 0x2)
                                    {
                                        // A deleted animal is marked deleted on the in-parlour
                                        // side. It leaves the collection only when deletion is
                                        // allowed or the out-of-parlour side is also marked
                                        // deleted; otherwise it stays in the collection.
                                        if (current.DataStatus == AnimalDataStatus.Deleted)
                                        {
                                            // Mark as deleted, if we're not allowed to remove the animal, get rid of it now to prevent an infinte loop
                                            current.DataStatusOnInParlour = AnimalDataStatus.Deleted;

                                            if(iAllowDelete || current.DataStatusOnOutOfParlour == AnimalDataStatus.Deleted )
                                            {
                                                // RemoveAt together with i-- keeps the index on the
                                                // animal that has shifted into this slot.
                                                iAnimalCollection.RemoveAt(i);
                                                i--;
                                            }
                                        }
                                        else if (current.MicroM5ReUploadFlag)
                                        {
                                            // Send this ones again cos we seemed to timeout while recieving the animal recieved reply
                                            current.MicroM5ReUploadFlag = false;
                                            // The first send carried the overwrite byte because
                                            // the flag was set; the repeat goes out with the flag
                                            // cleared, so the record is sent once as an overwrite
                                            // and once as a normal update.
                                            i--;
                                        }

                                        // A good reply resets the failure count, so the limit
                                        // below counts consecutive failures on one animal only.
                                        attempts = 0;
                                        break;
                                    }
                                }

                                // Ten seconds without a reply starting with 0x2 throws, and the
                                // catch below counts that as one failed attempt.
                                TimeSpan timeTaken = DateTime.Now.Subtract(start);

                                // Timeout
                                if (timeTaken.TotalSeconds >= 10.0)
                                {
                                    throw new TimeoutException();
                                }
                                Thread.Sleep(100);
                            }
                        }
                        catch
                        {
                            // If it fails 50 times we just bail
                            if (attempts == 50)
                            {
                                // The first 50 failures each retry the same animal; the 51st
                                // reports the error, closes the connection and ends the whole
                                // upload with false.
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Error_Sending", current.BrandNumber), 1, 1));
                                Disconnect();
                                return false;
                            }
                            else
                            {
                                attempts++;
                                // Stepping the index back makes the next pass retry the same
                                // animal.
                                i--;
                            }
                        }
                    }
                }

                // Also reported when the loop stopped early through cancellation.
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_UploadComplete"), 1, 1));
            }
            finally
            {
                // Closes only a connection this call opened. After the bail-out Disconnect above,
                // IsConnected is already false, so the socket is not closed twice.
                if (!isConnected && IsConnected)
                    Disconnect();
            }

            return true;
        }

        /// <summary>
        /// Sends one animal on an existing connection and waits up to 10 seconds for a reply
        /// starting with 0x2. Returns false when not connected, on timeout, or on any exception,
        /// which also disconnects; it never connects by itself.
        /// </summary>
        public bool UploadAnimal(Animal animal, bool canDelete)
        {
            byte[] buffer = new byte[1024];
            DateTime start = DateTime.Now;

            if (iIsConnected)
            {
                try
                {
                    // Drains leftover input so that an earlier reply is not read as the
                    // acknowledgement for this animal.
                    while (tcpSocket.Available > 0)
                    {
                        int recieveCount = tcpSocket.Available;
                        if (recieveCount > 0)
                        {
                            if (recieveCount > buffer.Length)
                                recieveCount = buffer.Length;
                            tcpSocket.Receive(buffer, recieveCount, SocketFlags.None);
                        }
                    }

                    start = DateTime.Now;
                    // start was reset just above, so time spent draining does not count against
                    // the 10 second wait.
                    SendAnimal(animal );

                    while (DateTime.Now.Subtract(start).TotalSeconds < 10.0)
                    {
                        int recieveCount = tcpSocket.Available;
                        if (recieveCount > 0)
                        {
                            if (recieveCount > buffer.Length)
                                recieveCount = buffer.Length;
                            tcpSocket.Receive(buffer, recieveCount, SocketFlags.None);

                            // Bail out on off chance we recieved an event from a different command
                            if (buffer[0] == 0x2)
                            {
                                // Same deletion rule as UploadAnimalCollection, but it uses the
                                // canDelete argument in place of iAllowDelete and removes the
                                // animal by reference instead of by index.
                                if (animal.DataStatus == AnimalDataStatus.Deleted)
                                {
                                    // Mark as deleted, if we're not allowed to remove the animal, get rid of it now to prevent an infinte loop
                                    animal.DataStatusOnInParlour = AnimalDataStatus.Deleted;

                                    if (canDelete || animal.DataStatusOnOutOfParlour == AnimalDataStatus.Deleted)
                                    {
                                        iAnimalCollection.Remove(animal);
                                    }
                                }
                                return true;
                            }
                        }

                        Thread.Sleep(100);
                    }
                }
                catch
                {
                    Disconnect();
                }
            }
            return false;
        }


        /// <summary>
        /// Uploads a set of animals with up to six attempts each, every attempt waiting up to 10
        /// seconds for a reply starting with 0x2. It connects if needed and disconnects on every
        /// exit after that point, even when the caller was already connected; cancelling also
        /// disconnects but reports completion and returns true.
        /// </summary>
        public bool UploadEnumerable(IEnumerable<Animal> animals)
        {
            if (!iIsConnected)
            {
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }
            }

            int counter = 1;
            // Count walks the sequence once for the progress total and foreach walks it again, so
            // the sequence must yield the same animals both times.
            int total = animals.Count();
            foreach (var animal in animals)
            {
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Label_Sending", animal.BrandNumber), counter++, total));

                bool sent = false;
                int attempts;

                // On success attempts is set to 0 before the loop's increment runs, so it leaves
                // the loop as 1 and the check below passes. After six failed attempts it leaves as
                // 6 and the upload ends.
                for (attempts = 0; attempts < 6 && !sent; attempts++)
                {
                    // An exception during an attempt is swallowed and counts as one failed
                    // attempt.
                    try
                    {
                        // Send animal record
                        SendAnimal(animal );

                        // Recieve animal record, check that its the same as what we sent then remove from the list
                        byte[] buffer = new byte[1024];
                        DateTime start = DateTime.Now;
                        while (DateTime.Now.Subtract(start).TotalSeconds < 10.0)
                        {
                            int recieveCount = tcpSocket.Available;
                            if (recieveCount > 0)
                            {
                                if (recieveCount > buffer.Length)
                                    recieveCount = buffer.Length;
                                tcpSocket.Receive(buffer, recieveCount, SocketFlags.None);
                                if (buffer[0] == 0x2)
                                {
                                    sent = true;
                                    attempts = 0;
                                    break;
                                }
                            }
                            // Cancellation is only checked while waiting for a reply, and it ends
                            // the whole upload as a success.
                            if (iCancelCommunications)
                            {
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), 1, 1));
                                Disconnect();
                                return true;
                            }
                            Thread.Sleep(100);
                        }
                    }
                    catch
                    {
                    }
                }

                // Six attempts without a reply abandon the remaining animals and return false.
                if (attempts >=6 )
                {
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Error_Sending", animal.BrandNumber), 0, 0));
                    Disconnect();
                    return false;
                }


            }
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), 1, 1));
            Disconnect();
            return true;
        }

        /// <summary>
        /// Collects the animals whose WarningFlagsChanged is set and uploads them through
        /// UploadEnumerable, which closes the connection afterwards. A cancel stops the collection
        /// early and uploads only the animals found so far.
        /// </summary>
        public bool UploadWarningFlags()
        {
            List<Animal> updateAnimals = new List<Animal>();

            for (int i = 0; i < iAnimalCollection.Count && !iCancelCommunications; i++)
            {
                Animal animal = iAnimalCollection[i];
                if (animal.WarningFlagsChanged)
                {
                    updateAnimals.Add(animal);
                }
            }

            return UploadEnumerable(updateAnimals);
        }

        /// <summary>
        /// Upload software animal collection
        /// </summary>
        public override bool Upload()
        {
            // false selects full mode, in which deleted animals are sent too, carrying the
            // overwrite byte.
            return UploadAnimalCollection(false);
        }

        /// <summary>
        /// Delete animals from animal collection
        /// </summary>
        public override bool Delete()
        {
            // true limits sending to animals whose DataStatus is Deleted.
            return UploadAnimalCollection(true);
        }

        #endregion
        #region Download
        /// <summary>
        /// Recieve an indexed database from the currently connected host
        /// </summary>
        /// <param name="indexEntries"></param>
        private bool RecieveIndex(List<MicroM5IndexEntry> indexEntries)
        {
            // Receives the animal index for controls older than 2.60 with a three second idle
            // timeout. readIndex is where the next Receive writes; after a partial entry is
            // carried into a fresh buffer, it is the number of bytes carried over.
            int readIndex = 0;
            uint totalReadCount = 0;
            uint recordSize = 0;
            byte[] buffer = new byte[1024 * 10];
            DateTime start = DateTime.Now;

            // start is reset whenever bytes arrive, so three seconds of silence, not three seconds
            // in total, end the wait.
            while (DateTime.Now.Subtract(start).TotalSeconds < 3.0 && !Cancel)
            {
                if (tcpSocket.Available > 0)
                {
                    start = DateTime.Now;

                    int recieveCount = tcpSocket.Available;
                    if (recieveCount > buffer.Length - readIndex)
                        recieveCount = buffer.Length - readIndex;
                    int wrriten = tcpSocket.Receive(buffer, readIndex, recieveCount, SocketFlags.None);

                    int uByteIndex = 0;

                    // The first chunk carries the header: byte 0 is 0x2, byte 1 the echoed
                    // GetAnimalList code, and bytes 2 to 5 the payload length.
                    if (recordSize == 0)
                    {
                        if (buffer[0] != 0x2 || buffer[1] != (byte)MicroM5Commands.GetAnimalList)
                        {
                            Log.Error("MicroM5Provider: Recieving index command echo failed");
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError"), 0, 0));
                            return false;
                        }

                        recordSize = BitConverter.ToUInt32(buffer, 2);

                        if (recordSize == 0)
                        {
                            Log.Error("MicroM5Provider: Recieving index failed, index size was 0");
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError"), 0, 0));
                            return false;
                        }

                        // Adding the 6 header bytes gives the total byte count expected. Entries
                        // begin at offset 22, after the header and 16 further bytes that are
                        // skipped.
                        recordSize += 6;
                        uByteIndex = 22;
                    }

                    while (!Cancel)
                    {
                        // Fewer than 20 unread bytes cannot hold a whole entry (2-byte id, 6-byte
                        // brand, 8-byte EID, 4-byte offset), so the remainder moves to the start
                        // of a new buffer and the next Receive appends after it. With readIndex 0,
                        // 1000 bytes received and the parse at 990, ten bytes are copied to
                        // positions 0 to 9 and readIndex becomes 10.
                        if (readIndex + wrriten - uByteIndex < 20)
                        {
                            // Copy the unread data to the beginning of a new array and start re-reading it all over again
                            byte[] newBuffer = new byte[1024 * 10];
                            int newReadIndex = readIndex + wrriten - uByteIndex;
                            Array.Copy(buffer, uByteIndex, newBuffer, 0, newReadIndex);

                            // start using this buffer
                            buffer = newBuffer;
                            readIndex = newReadIndex;
                            break;
                        }

                        // Get command ID
                        uint commandID = BitConverter.ToUInt16(buffer, uByteIndex);
                        uByteIndex += 2;
                        if (commandID == 0x2FF)
                        {
                            MicroM5IndexEntry entry = new MicroM5IndexEntry();
                            entry.brand = Encoding.ASCII.GetString(buffer, uByteIndex, MicroM5BrandLength).Trim('\0');
                            uByteIndex += MicroM5BrandLength;

                            entry.electronicID = BitConverter.ToUInt64(buffer, uByteIndex);
                            uByteIndex += 8;

                            entry.offset = BitConverter.ToUInt32(buffer, uByteIndex);
                            uByteIndex += 4;

                            indexEntries.Add(entry);
                        }
                    }

                    // Completion and progress count bytes received, not entries, against the
                    // header's size plus 6.
                    totalReadCount += (uint)wrriten;
                    if (totalReadCount >= recordSize)
                        return true;

                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingList"), (int)totalReadCount, (int)recordSize));
                }

                Thread.Sleep(100);
            }

            Log.Error("MicroM5Provider: Recieving index failed");
            return false;
        }

        /// <summary>
        /// Parses one 1.0 record starting at readIndex and moves readIndex past it. This layout has
        /// no trailer, so the result is always true once the record has been handed to
        /// RecieveAnimal.
        /// </summary>
        private bool RecieveV100MicroM5Animal(byte[] buffer, ref int readIndex)
        {
            MicroM5Animal animal = new MicroM5Animal();
            // The version stamped here drives the feature checks downstream: 1.2 for calendar
            // status, 1.3 for out-of-parlour data and per-milking feed, and 1.5 for heat and
            // health alerts.
            animal.version = new Version(1, 0);
            // Brands are NUL-padded to 6 bytes, and Trim('\0') strips the padding at both ends, so
            // "123" followed by three NUL bytes gives "123".
            animal.brand = Encoding.ASCII.GetString(buffer, readIndex, MicroM5BrandLength).Trim('\0');
            readIndex += MicroM5BrandLength;

            animal.offsetInFile = BitConverter.ToUInt32(buffer, readIndex);
            readIndex += 4;
            animal.electronicID = BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.uniqueID = new byte[MicroM5UniqueIDLength];
            Array.Copy(buffer, readIndex, animal.uniqueID, 0, MicroM5UniqueIDLength);
            readIndex += MicroM5UniqueIDLength;

            // Any nonzero sex word is read as male.
            animal.gender = (BitConverter.ToUInt16(buffer, readIndex) == 0) ? AnimalSex.Female : AnimalSex.Male;
            readIndex += 2;

            animal.group = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            // The full 64-bit flags word; UpdateAnimalFlags later tests it bit by bit.
            animal.flags = (MicroM5AnimalFlags)BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.inParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.totalInParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.milkYieldTemp = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            // Each of the 21 slots is 20 bytes in this layout, with no per-milking feed field, so
            // feed stays 0 and RecieveAnimal falls back to the group's share of the daily feed.
            animal.milkYields = new MicroM5AnimalMilkRecord[MicroM5MilkRecordsLength];
            for (int i = 0; i < MicroM5MilkRecordsLength; ++i)
            {
                MicroM5AnimalMilkRecord record = new MicroM5AnimalMilkRecord();
                // Timestamps are UInt64 seconds since 1970-01-01. This layout has no range guard,
                // so a value outside the DateTime range makes AddSeconds throw out of the parser.
                record.timeStamp = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
                readIndex += 8;
                record.yield = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                // Stall number byte, then side byte: 0, 1 and 2 append L, R and C, and any other
                // side value leaves just the number, so 7 followed by 9 gives "7".
                record.stall = buffer[readIndex].ToString();
                readIndex += 1;

                if (buffer[readIndex] == 0)
                    record.stall += "L";
                else if (buffer[readIndex] == 1)
                    record.stall += "R";
                else if (buffer[readIndex] == 2)
                    record.stall += "C";
                readIndex += 1;

                record.conductivity = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.length = TimeSpan.FromSeconds(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 2;



                animal.milkYields[i] = record;
            }


            // Four bytes after the milking slots and four more before the lifetime total are
            // skipped.
            readIndex += 4;

            readIndex += 4;
            animal.totalMilkYield = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            // This layout carries only the daily figure of two out-of-parlour feeds; slots 2 and 3
            // are filled with empty values so the array still has four entries.
            animal.outOfParlourFeeds = new MicroM5OOPFeed[4];
            animal.outOfParlourFeeds[0] = new MicroM5OOPFeed();
            animal.outOfParlourFeeds[0].daily = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;
            animal.outOfParlourFeeds[1] = new MicroM5OOPFeed();
            animal.outOfParlourFeeds[1].daily = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;
            animal.outOfParlourFeeds[2] = new MicroM5OOPFeed();
            animal.outOfParlourFeeds[3] = new MicroM5OOPFeed();

            // The lactation number and the record flags are each the first byte of a 2-byte field.
            // Bit 0 of the record flags marks a deleted record, which RecieveAnimal skips.
            animal.lactationNumber = buffer[readIndex];
            readIndex += 2;
            animal.recordFlags = buffer[readIndex];
            readIndex += 2;

            // UncompressEID turns the packed EID into its 16 decimal digits for the log.
            Log.Information(String.Format("MicroM5Provider: V100 Animal: {0} ShortUniqueID: {1} EID: {2} Record Flags: {3}",animal.brand ,ShortUniqueID.FromArray(animal.uniqueID ),UncompressEID(animal.electronicID),animal.recordFlags ));


            // Last sort gate visit, as seconds since 1970, with no range guard.
            animal.lastSorted = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
            readIndex += 8;

            // Reserved 22
            readIndex += 22;
            // Padding 2
            readIndex += 2;

            // Passed on straight away; with no trailer, nothing confirms that the record boundary
            // was right.
            RecieveAnimal(animal);

            return true;
        }

        /// <summary>
        /// Parses a 1.1 record of 706 bytes after the marker and type words. Milking slots grow to
        /// 24 bytes with a per-milking feed float, and the record ends in a trailer word that must
        /// equal 798 for the animal to be used. readIndex moves past the whole record whether the
        /// trailer matches or not.
        /// </summary>
        private bool RecieveV101MicroM5Animal(byte[] buffer, ref int readIndex)
        {
            MicroM5Animal animal = new MicroM5Animal();
            animal.version = new Version(1, 1);
            animal.brand = Encoding.ASCII.GetString(buffer, readIndex, MicroM5BrandLength).Trim('\0');
            readIndex += MicroM5BrandLength;

            animal.offsetInFile = BitConverter.ToUInt32(buffer, readIndex);
            readIndex += 4;
            animal.electronicID = BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.uniqueID = new byte[MicroM5UniqueIDLength];
            Array.Copy(buffer, readIndex, animal.uniqueID, 0, MicroM5UniqueIDLength);
            readIndex += MicroM5UniqueIDLength;

            animal.gender = (BitConverter.ToUInt16(buffer, readIndex) == 0) ? AnimalSex.Female : AnimalSex.Male;
            readIndex += 2;

            animal.group = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            animal.flags = (MicroM5AnimalFlags)BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.inParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.totalInParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;


            // Twenty-one slots of 24 bytes each, the last four holding the feed given at that
            // milking.
            animal.milkYields = new MicroM5AnimalMilkRecord[MicroM5MilkRecordsLength];
            for (int i = 0; i < MicroM5MilkRecordsLength; ++i)
            {
                MicroM5AnimalMilkRecord record = new MicroM5AnimalMilkRecord();
                record.timeStamp = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
                readIndex += 8;
                record.yield = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.stall = buffer[readIndex].ToString();
                readIndex += 1;

                if (buffer[readIndex] == 0)
                    record.stall += "L";
                else if (buffer[readIndex] == 1)
                    record.stall += "R";
                else if (buffer[readIndex] == 2)
                    record.stall += "C";
                readIndex += 1;

                record.conductivity = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.length = TimeSpan.FromSeconds(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 2;

                record.feed = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                animal.milkYields[i] = record;
            }

            animal.totalMilkYield = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.lactationNumber = buffer[readIndex];
            readIndex += 2;
            animal.recordFlags = buffer[readIndex];
            readIndex += 2;

            Log.Information(String.Format("MicroM5Provider: V101 Animal: {0} ShortUniqueID: {1} EID: {2} Record Flags: {3}", animal.brand, ShortUniqueID.FromArray(animal.uniqueID), UncompressEID(animal.electronicID), animal.recordFlags));

            animal.lastSorted = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
            readIndex += 8;

            // Two out-of-parlour feeds of 16 bytes each: daily at +0, total at +8 and period at
            // +12; the four bytes at +4 are not read.
            animal.outOfParlourFeeds = new MicroM5OOPFeed[2];
            for (int i = 0; i < animal.outOfParlourFeeds.Length; i++)
            {
                animal.outOfParlourFeeds[i] = new MicroM5OOPFeed();

                animal.outOfParlourFeeds[i].daily = BitConverter.ToSingle(buffer, readIndex);
                animal.outOfParlourFeeds[i].total = BitConverter.ToSingle(buffer, readIndex + 8);
                animal.outOfParlourFeeds[i].period = BitConverter.ToSingle(buffer, readIndex + 12);
                readIndex += 16;
            }

            // Seven day summaries of 6 bytes each: a visits word cast to a byte and a length in
            // seconds. They carry no date, and RecieveAnimal only reads day summaries from 1.3
            // records onward.
            animal.oopDayInfo = new MicroM5OOPDayInfo[7];
            for (int i = 0; i < animal.oopDayInfo.Length; i++)
            {
                MicroM5OOPDayInfo temp = new MicroM5OOPDayInfo();
                temp.visits = (byte)BitConverter.ToUInt16(buffer, readIndex);
                readIndex += 2;
                temp.length = TimeSpan.FromSeconds((double)BitConverter.ToUInt32(buffer, readIndex));
                readIndex += 4;

                animal.oopDayInfo[i] = temp;
            }

            animal.oopLastVisit = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
            readIndex += 8;

            // reserved bytes
            readIndex += 50;

            // A well-formed record ends in the word 798 (0x31E); on a mismatch the animal is
            // dropped and an error is logged.
            ushort check = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;
            if (check == 798)
            {
                RecieveAnimal(animal);
                return true;
            }

            Log.Error("MicroM5Provider: Recieving animal failed");
            return false;
        }

        /// <summary>
        /// Parses a 1.2 record, also 706 bytes long. It keeps the 1.1 layout but turns 10 of the 50
        /// reserved bytes into a calendar status word followed by its UInt64 time in seconds since
        /// 1970.
        /// </summary>
        private bool RecieveV102MicroM5Animal(byte[] buffer, ref int readIndex)
        {
            MicroM5Animal animal = new MicroM5Animal();
            animal.version = new Version(1, 2);
            animal.brand = Encoding.ASCII.GetString(buffer, readIndex, MicroM5BrandLength).Trim('\0');
            readIndex += MicroM5BrandLength;

            animal.offsetInFile = BitConverter.ToUInt32(buffer, readIndex);
            readIndex += 4;
            animal.electronicID = BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.uniqueID = new byte[MicroM5UniqueIDLength];
            Array.Copy(buffer, readIndex, animal.uniqueID, 0, MicroM5UniqueIDLength);
            readIndex += MicroM5UniqueIDLength;

            animal.gender = (BitConverter.ToUInt16(buffer, readIndex) == 0) ? AnimalSex.Female : AnimalSex.Male;
            readIndex += 2;

            animal.group = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            animal.flags = (MicroM5AnimalFlags)BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.inParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.totalInParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.milkYields = new MicroM5AnimalMilkRecord[MicroM5MilkRecordsLength];
            for (int i = 0; i < MicroM5MilkRecordsLength; ++i)
            {
                MicroM5AnimalMilkRecord record = new MicroM5AnimalMilkRecord();
                record.timeStamp = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
                readIndex += 8;
                record.yield = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.stall = buffer[readIndex].ToString();
                readIndex += 1;

                if (buffer[readIndex] == 0)
                    record.stall += "L";
                else if (buffer[readIndex] == 1)
                    record.stall += "R";
                else if (buffer[readIndex] == 2)
                    record.stall += "C";
                readIndex += 1;

                record.conductivity = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.length = TimeSpan.FromSeconds(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 2;

                record.feed = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                animal.milkYields[i] = record;
            }

            animal.totalMilkYield = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.lactationNumber = buffer[readIndex];
            readIndex += 2;

            animal.recordFlags = buffer[readIndex];
            readIndex += 2;

            Log.Information(String.Format("MicroM5Provider: V102 Animal: {0} ShortUniqueID: {1} EID: {2} Record Flags: {3}", animal.brand, ShortUniqueID.FromArray(animal.uniqueID), UncompressEID(animal.electronicID), animal.recordFlags));

            animal.lastSorted = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
            readIndex += 8;

            animal.outOfParlourFeeds = new MicroM5OOPFeed[2];
            for (int i = 0; i < animal.outOfParlourFeeds.Length; i++)
            {
                animal.outOfParlourFeeds[i] = new MicroM5OOPFeed();

                animal.outOfParlourFeeds[i].daily = BitConverter.ToSingle(buffer, readIndex);
                animal.outOfParlourFeeds[i].total = BitConverter.ToSingle(buffer, readIndex + 8);
                animal.outOfParlourFeeds[i].period = BitConverter.ToSingle(buffer, readIndex + 12);
                readIndex += 16;
            }

            animal.oopDayInfo = new MicroM5OOPDayInfo[7];
            for (int i = 0; i < animal.oopDayInfo.Length; i++)
            {
                MicroM5OOPDayInfo temp = new MicroM5OOPDayInfo();
                temp.visits = (byte)BitConverter.ToUInt16(buffer, readIndex);
                readIndex += 2;
                temp.length = TimeSpan.FromSeconds((double)BitConverter.ToUInt32(buffer, readIndex));
                readIndex += 4;

                animal.oopDayInfo[i] = temp;
            }

            // oopLastVisit still holds the default DateTime here, and it stays at that default
            // when the stored value exceeds Int32.MaxValue seconds or when AddSeconds throws.
            DateTime lastVisit = animal.oopLastVisit;
            ulong parsedTime = BitConverter.ToUInt64(buffer, readIndex);
            if (parsedTime <= Int32.MaxValue)
            {
                try
                {
                    lastVisit = new DateTime(1970, 1, 1).AddSeconds((double)parsedTime);
                }
                catch { }
            }
            animal.oopLastVisit = lastVisit;

            readIndex += 8;

            // Calendar status word, tested against the CalendarStatus enum below before use.
            int calendarStatus = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            parsedTime = BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            // statusValid needs an in-range status time that is not earlier than statusDate.
            // statusDate is still the default DateTime at this point, so any in-range time
            // qualifies, 0 included.
            animal.statusValid = false;
            if (parsedTime <= Int32.MaxValue)
            {
                try
                {
                    // The local that held the last visit is reused for the status time;
                    // oopLastVisit was already stored above.
                    lastVisit = new DateTime(1970, 1, 1).AddSeconds((double)parsedTime);
                    animal.statusValid = lastVisit >= animal.statusDate;
                }
                catch { }
            }
            // Status words that are not defined CalendarStatus values are ignored.
            if( Enum.IsDefined(typeof(CalendarStatus), calendarStatus) )
            {
                if (animal.statusValid)
                {
                    animal.status = (CalendarStatus)calendarStatus;
                    animal.statusDate = lastVisit;
                }
            }
          
            // reserved bytes
            readIndex += 40;

            ushort check = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;
            if (check == 798)
            {
                RecieveAnimal(animal);
                return true;
            }

            Log.Error("MicroM5Provider: Recieving animal failed");
            return false;
        }

        /// <summary>
        /// Parses a 1.3 record of 846 bytes. Out-of-parlour feeds shrink to 12 packed bytes each,
        /// and each of the seven days gains a date and two feed pairs, making 30 bytes per day.
        /// </summary>
        private bool RecieveV103MicroM5Animal(byte[] buffer, ref int readIndex)
        {
            MicroM5Animal animal = new MicroM5Animal();
            animal.version = new Version(1, 3);
            animal.brand = Encoding.ASCII.GetString(buffer, readIndex, MicroM5BrandLength).Trim('\0');
            readIndex += MicroM5BrandLength;

            animal.offsetInFile = BitConverter.ToUInt32(buffer, readIndex);
            readIndex += 4;
            animal.electronicID = BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.uniqueID = new byte[MicroM5UniqueIDLength];
            Array.Copy(buffer, readIndex, animal.uniqueID, 0, MicroM5UniqueIDLength);
            readIndex += MicroM5UniqueIDLength;

            animal.gender = (BitConverter.ToUInt16(buffer, readIndex) == 0) ? AnimalSex.Female : AnimalSex.Male;
            readIndex += 2;

            animal.group = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            animal.flags = (MicroM5AnimalFlags)BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.inParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.totalInParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.milkYields = new MicroM5AnimalMilkRecord[MicroM5MilkRecordsLength];
            for (int i = 0; i < MicroM5MilkRecordsLength; ++i)
            {
                MicroM5AnimalMilkRecord record = new MicroM5AnimalMilkRecord();
                record.timeStamp = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
                readIndex += 8;
                record.yield = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.stall = buffer[readIndex].ToString();
                readIndex += 1;

                if (buffer[readIndex] == 0)
                    record.stall += "L";
                else if (buffer[readIndex] == 1)
                    record.stall += "R";
                else if (buffer[readIndex] == 2)
                    record.stall += "C";
                readIndex += 1;

                record.conductivity = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.length = TimeSpan.FromSeconds(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 2;

                record.feed = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                animal.milkYields[i] = record;
            }

            animal.totalMilkYield = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.lactationNumber = buffer[readIndex];
            readIndex += 2;

            animal.recordFlags = buffer[readIndex];
            readIndex += 2;

            Log.Information(String.Format("MicroM5Provider: V103 Animal: {0} ShortUniqueID: {1} EID: {2} Record Flags: {3}", animal.brand, ShortUniqueID.FromArray(animal.uniqueID), UncompressEID(animal.electronicID), animal.recordFlags));

            animal.lastSorted = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
            readIndex += 8;

            animal.outOfParlourFeeds = new MicroM5OOPFeed[2];
            for (int i = 0; i < animal.outOfParlourFeeds.Length; i++)
            {
                animal.outOfParlourFeeds[i] = new MicroM5OOPFeed();

                animal.outOfParlourFeeds[i].daily = BitConverter.ToSingle(buffer, readIndex);
                // The floats are contiguous in this layout: daily, total and period at +0, +4 and
                // +8.
                animal.outOfParlourFeeds[i].total = BitConverter.ToSingle(buffer, readIndex + 4);
                animal.outOfParlourFeeds[i].period = BitConverter.ToSingle(buffer, readIndex + 8);
                readIndex += 12;
            }

            animal.oopDayInfo = new MicroM5OOPDayInfo[7];
            for (int i = 0; i < animal.oopDayInfo.Length; i++)
            {
                MicroM5OOPDayInfo temp = new MicroM5OOPDayInfo();
                // Day dates have no range guard in this layout, so an out-of-range value makes
                // AddSeconds throw out of the parser.
                temp.date = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
                readIndex += 8;
                // ToUInt16 reads two bytes but the byte cast keeps only the low, first one; the
                // index then steps over both bytes.
                temp.visits = (byte)(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 1;
                readIndex += 1;

                temp.length = TimeSpan.FromSeconds((double)BitConverter.ToUInt32(buffer, readIndex));
                readIndex += 4;

                // Two pairs of daily and uneaten feed per day, which RecieveAnimal maps to feed A
                // and feed B.
                temp.feed = new MicroM5OOPDayFeedInfo[2];
                for (int j = 0; j < temp.feed.Length; j++)
                {
                    // A copy of the array element is filled and then written back, because
                    // changing a struct local does not change the array element.
                    MicroM5OOPDayFeedInfo dayFeed = temp.feed[j];
                    dayFeed.daily = BitConverter.ToSingle(buffer, readIndex);
                    readIndex += 4;
                    dayFeed.uneaten = BitConverter.ToSingle(buffer, readIndex);
                    readIndex += 4;

                    temp.feed[j] = dayFeed;
                }

                animal.oopDayInfo[i] = temp;
            }

            DateTime lastVisit = animal.oopLastVisit;
            ulong parsedTime = BitConverter.ToUInt64(buffer, readIndex);
            if (parsedTime <= Int32.MaxValue)
            {
                try
                {
                    lastVisit = new DateTime(1970, 1, 1).AddSeconds((double)parsedTime);
                }
                catch { }
            }
            animal.oopLastVisit = lastVisit;

            readIndex += 8;

            int calendarStatus = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            parsedTime = BitConverter.ToUInt64(buffer, readIndex);

            readIndex += 8;

            animal.statusValid = false;
            if (parsedTime <= Int32.MaxValue)
            {
                try
                {
                    lastVisit = new DateTime(1970, 1, 1).AddSeconds((double)parsedTime);
                    animal.statusValid = lastVisit >= animal.statusDate;
                }
                catch { }
            }
            if (Enum.IsDefined(typeof(CalendarStatus), calendarStatus))
            {
                if (animal.statusValid)
                {
                    animal.status = (CalendarStatus)calendarStatus;
                    animal.statusDate = lastVisit;
                }
            }

            // reserved bytes
            readIndex += 20;

            // Same 798 trailer rule as the earlier layouts.
            ushort check = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;
            if (check == 798)
            {
                RecieveAnimal(animal);
                return true;
            }

            Log.Error("MicroM5Provider: Recieving animal failed");
            return false;
        }


        /// <summary>
        /// Same 846-byte layout and parsing as the 1.3 reader; only the version stamp differs.
        /// RecieveAnimal and UpdateAnimalFlags check for 1.2, 1.3 and 1.5, so a 1.4 record is
        /// handled exactly like a 1.3 one. DownloadAnimal uses this reader for control versions
        /// 3.12 to 3.18.
        /// </summary>
        private bool RecieveV104MicroM5Animal(byte[] buffer, ref int readIndex)
        {
            MicroM5Animal animal = new MicroM5Animal();
            animal.version = new Version(1, 4);
            animal.brand = Encoding.ASCII.GetString(buffer, readIndex, MicroM5BrandLength).Trim('\0');
            readIndex += MicroM5BrandLength;

            animal.offsetInFile = BitConverter.ToUInt32(buffer, readIndex);
            readIndex += 4;
            animal.electronicID = BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.uniqueID = new byte[MicroM5UniqueIDLength];
            Array.Copy(buffer, readIndex, animal.uniqueID, 0, MicroM5UniqueIDLength);
            readIndex += MicroM5UniqueIDLength;

            animal.gender = (BitConverter.ToUInt16(buffer, readIndex) == 0) ? AnimalSex.Female : AnimalSex.Male;
            readIndex += 2;

            animal.group = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            animal.flags = (MicroM5AnimalFlags)BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.inParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.totalInParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.milkYields = new MicroM5AnimalMilkRecord[MicroM5MilkRecordsLength];
            for (int i = 0; i < MicroM5MilkRecordsLength; ++i)
            {
                MicroM5AnimalMilkRecord record = new MicroM5AnimalMilkRecord();
                record.timeStamp = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
                readIndex += 8;
                record.yield = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.stall = buffer[readIndex].ToString();
                readIndex += 1;

                if (buffer[readIndex] == 0)
                    record.stall += "L";
                else if (buffer[readIndex] == 1)
                    record.stall += "R";
                else if (buffer[readIndex] == 2)
                    record.stall += "C";
                readIndex += 1;

                record.conductivity = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.length = TimeSpan.FromSeconds(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 2;

                record.feed = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                animal.milkYields[i] = record;
            }

            // The lifetime total follows the last milking slot directly.
            animal.totalMilkYield = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.lactationNumber = buffer[readIndex];
            readIndex += 2;

            animal.recordFlags = buffer[readIndex];
            readIndex += 2;

            Log.Information(String.Format("MicroM5Provider: V104 Animal: {0} ShortUniqueID: {1} EID: {2} Record Flags: {3}", animal.brand, ShortUniqueID.FromArray(animal.uniqueID), UncompressEID(animal.electronicID), animal.recordFlags));

            animal.lastSorted = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
            readIndex += 8;

            animal.outOfParlourFeeds = new MicroM5OOPFeed[2];
            for (int i = 0; i < animal.outOfParlourFeeds.Length; i++)
            {
                animal.outOfParlourFeeds[i] = new MicroM5OOPFeed();

                animal.outOfParlourFeeds[i].daily = BitConverter.ToSingle(buffer, readIndex);
                animal.outOfParlourFeeds[i].total = BitConverter.ToSingle(buffer, readIndex + 4);
                animal.outOfParlourFeeds[i].period = BitConverter.ToSingle(buffer, readIndex + 8);
                readIndex += 12;
            }

            animal.oopDayInfo = new MicroM5OOPDayInfo[7];
            for (int i = 0; i < animal.oopDayInfo.Length; i++)
            {
                MicroM5OOPDayInfo temp = new MicroM5OOPDayInfo();
                temp.date = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt64(buffer, readIndex));
                readIndex += 8;
                temp.visits = (byte)(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 1;
                readIndex += 1;

                temp.length = TimeSpan.FromSeconds((double)BitConverter.ToUInt32(buffer, readIndex));
                readIndex += 4;

                temp.feed = new MicroM5OOPDayFeedInfo[2];
                for (int j = 0; j < temp.feed.Length; j++)
                {
                    MicroM5OOPDayFeedInfo dayFeed = temp.feed[j];
                    dayFeed.daily = BitConverter.ToSingle(buffer, readIndex);
                    readIndex += 4;
                    dayFeed.uneaten = BitConverter.ToSingle(buffer, readIndex);
                    readIndex += 4;

                    temp.feed[j] = dayFeed;
                }

                animal.oopDayInfo[i] = temp;
            }

            DateTime lastVisit = animal.oopLastVisit;
            ulong parsedTime = BitConverter.ToUInt64(buffer, readIndex);
            if (parsedTime <= Int32.MaxValue)
            {
                try
                {
                    lastVisit = new DateTime(1970, 1, 1).AddSeconds((double)parsedTime);
                }
                catch { }
            }
            // In-range last visit, or the default DateTime when the stored value is too large.
            animal.oopLastVisit = lastVisit;

            readIndex += 8;

            int calendarStatus = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            parsedTime = BitConverter.ToUInt64(buffer, readIndex);

            readIndex += 8;

            animal.statusValid = false;
            if (parsedTime <= Int32.MaxValue)
            {
                try
                {
                    lastVisit = new DateTime(1970, 1, 1).AddSeconds((double)parsedTime);
                    animal.statusValid = lastVisit >= animal.statusDate;
                }
                catch { }
            }
            if (Enum.IsDefined(typeof(CalendarStatus), calendarStatus))
            {
                if (animal.statusValid)
                {
                    animal.status = (CalendarStatus)calendarStatus;
                    animal.statusDate = lastVisit;
                }
            }

            // reserved bytes
            readIndex += 20;

            // Trailer check; a mismatch drops the animal even though readIndex has already moved
            // past it.
            ushort check = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;
            if (check == 798)
            {
                RecieveAnimal(animal);
                return true;
            }

            Log.Error("MicroM5Provider: Recieving animal failed");
            return false;
        }


        /// <summary>
        /// Parses a 1.5 record of 854 bytes: the 1.3 and 1.4 layout plus 4 padding bytes after each
        /// out-of-parlour feed. Every timestamp is guarded, so values over Int32.MaxValue seconds
        /// or out of DateTime range fall back to a default instead of throwing, and the invalid
        /// ones are logged as warnings.
        /// </summary>
        private bool RecieveV105MicroM5Animal(byte[] buffer, ref int readIndex)
        {
            MicroM5Animal animal = new MicroM5Animal();
            animal.version = new Version(1, 5);
            animal.brand = Encoding.ASCII.GetString(buffer, readIndex, MicroM5BrandLength).Trim('\0');
            readIndex += MicroM5BrandLength;

            // The index logged is the position just after the brand.
            Log.Information(String.Format("MicroM5Provider: Recieve Animal: {0} - Version: {1} at Index: {2}", animal.brand, animal.version, readIndex ));


            animal.offsetInFile = BitConverter.ToUInt32(buffer, readIndex);
            readIndex += 4;
            animal.electronicID = BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.uniqueID = new byte[MicroM5UniqueIDLength];
            Array.Copy(buffer, readIndex, animal.uniqueID, 0, MicroM5UniqueIDLength);
            readIndex += MicroM5UniqueIDLength;

            animal.gender = (BitConverter.ToUInt16(buffer, readIndex) == 0) ? AnimalSex.Female : AnimalSex.Male;
            readIndex += 2;

            animal.group = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            animal.flags = (MicroM5AnimalFlags)BitConverter.ToUInt64(buffer, readIndex);
            readIndex += 8;

            animal.inParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.totalInParlourFeed = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.milkYields = new MicroM5AnimalMilkRecord[MicroM5MilkRecordsLength];
            for (int i = 0; i < MicroM5MilkRecordsLength; ++i)
            {
                MicroM5AnimalMilkRecord record = new MicroM5AnimalMilkRecord();
                // Milking times that fail the guard become 1970-01-01 itself, which
                // RecieveAnimal's later-than-1970 test treats as an empty slot; a stored 0 ends
                // the same way.
                DateTime initialValue = new DateTime(1970, 1, 1);
                ulong parsedTime = BitConverter.ToUInt64(buffer, readIndex);
                if (parsedTime <= Int32.MaxValue)
                {
                    try
                    {
                        initialValue = initialValue.AddSeconds((double)parsedTime);
                    }
                    catch { }
                }
                record.timeStamp = initialValue;
                readIndex += 8;
                record.yield = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.stall = buffer[readIndex].ToString();
                readIndex += 1;

                if (buffer[readIndex] == 0)
                    record.stall += "L";
                else if (buffer[readIndex] == 1)
                    record.stall += "R";
                else if (buffer[readIndex] == 2)
                    record.stall += "C";
                readIndex += 1;

                record.conductivity = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                record.length = TimeSpan.FromSeconds(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 2;

                record.feed = BitConverter.ToSingle(buffer, readIndex);
                readIndex += 4;

                

                animal.milkYields[i] = record;
            }

            animal.totalMilkYield = BitConverter.ToSingle(buffer, readIndex);
            readIndex += 4;

            animal.lactationNumber = buffer[readIndex];
            readIndex += 2;

            animal.recordFlags = buffer[readIndex];
            readIndex += 2;

            Log.Information(String.Format("MicroM5Provider: V105 Animal: {0} ShortUniqueID: {1} EID: {2} Record Flags: {3}", animal.brand, ShortUniqueID.FromArray(animal.uniqueID), UncompressEID(animal.electronicID), animal.recordFlags));
            // lastSorted starts as the default DateTime, which is kept when the stored value is
            // invalid.
            DateTime parsedLastSortedTime = animal.lastSorted;
            ulong lastSortedlong = BitConverter.ToUInt64(buffer, readIndex);

            if (lastSortedlong <= Int32.MaxValue)
            {
                try
                {
                    parsedLastSortedTime = new DateTime(1970, 1, 1).AddSeconds((double)lastSortedlong);
                    Log.Information(String.Format("MicroM5Provider: Animal: {0} Last Seen by Shedding Gate {1}",animal.brand,parsedLastSortedTime));
                }
                catch
                {
                    Log.Warning("MicroM5Provider: Animal: "+animal.brand + " Last Seen by Shedding Gate has invalid time stamp");
                }
                
            }
            else
            {
                Log.Warning("MicroM5Provider: Animal: " + animal.brand + " Last Seen by Shedding Gate has invalid time stamp (too large)");
            }
            
            animal.lastSorted = parsedLastSortedTime;
            
            readIndex += 8;

            animal.outOfParlourFeeds = new MicroM5OOPFeed[2];
            for (int i = 0; i < animal.outOfParlourFeeds.Length; i++)
            {
                // Built in a local and stored whole: daily, total and period at +0, +4 and +8.
                MicroM5OOPFeed temp = new MicroM5OOPFeed();
                temp.daily = BitConverter.ToSingle(buffer, readIndex);
                temp.total = BitConverter.ToSingle(buffer, readIndex+4);
                temp.period = BitConverter.ToSingle(buffer, readIndex+8);
                readIndex += 12;

                readIndex += 4;// This uint is padding

                Log.Information(String.Format("MicroM5Provider: Animal: {0} OOP Feed {1}: Daily: {2:0.00} Total: {3:0.00} Period: {4:0.00}",animal.brand,i,temp.daily,temp.total,temp.period));
                
                animal.outOfParlourFeeds[i] = temp;
            }

            animal.oopDayInfo = new MicroM5OOPDayInfo[7];
            for (int i = 0; i < animal.oopDayInfo.Length; i++)
            {
                MicroM5OOPDayInfo temp = new MicroM5OOPDayInfo();
                // Day dates that fail the guard become 1970-01-01, so RecieveAnimal skips those
                // days.
                DateTime initialValue = new DateTime(1970, 1, 1);
                ulong parsedTime = BitConverter.ToUInt64(buffer, readIndex);
                if (parsedTime <= Int32.MaxValue)
                {
                    try
                    {
                        initialValue = initialValue.AddSeconds((double)parsedTime);
                    }
                    catch { }
                }
                temp.date = initialValue;
                readIndex += 8;
                temp.visits = (byte)(BitConverter.ToUInt16(buffer, readIndex));
                readIndex += 1;
                readIndex += 1;

                temp.length = TimeSpan.FromSeconds((double)BitConverter.ToUInt32(buffer, readIndex));
                readIndex += 4;

                temp.feed = new MicroM5OOPDayFeedInfo[2];
                for (int j = 0; j < temp.feed.Length; j++)
                {
                    // A fresh struct per feed pair, stored into the day's array once both floats
                    // have been read.
                    MicroM5OOPDayFeedInfo dayFeed = new MicroM5OOPDayFeedInfo();
                    dayFeed.daily = BitConverter.ToSingle(buffer, readIndex);
                    readIndex += 4;
                    dayFeed.uneaten = BitConverter.ToSingle(buffer, readIndex);
                    readIndex += 4;

                    temp.feed[j] = dayFeed;
                }

                animal.oopDayInfo[i] = temp;
            }

            DateTime lastVisit = animal.oopLastVisit;
            // Same guard as above: values over Int32.MaxValue seconds keep the default last visit
            // and log a warning.
            ulong lastVisitlong = BitConverter.ToUInt64(buffer, readIndex);
            if (lastVisitlong <= Int32.MaxValue)
            {
                try
                {
                    lastVisit = new DateTime(1970, 1, 1).AddSeconds((double)lastVisitlong);
                    Log.Information(String.Format("MicroM5Provider: Animal: {0} OOP Last Visit {1}", animal.brand, lastVisit));
                }
                catch
                {
                    Log.Warning("MicroM5Provider: Animal: " + animal.brand + " OOP Last Visit has invalid time stamp");
                }
            }
            else
            {
                Log.Warning("MicroM5Provider: Animal: " + animal.brand + " OOP Last Visit has invalid time stamp (too large)");
            }

            animal.oopLastVisit = lastVisit;

            readIndex += 8;

            int calendarStatus = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;

            ulong statusTime = BitConverter.ToUInt64(buffer, readIndex);

            readIndex += 8;

            // Only an in-range status time can make the status valid; an out-of-range one is
            // logged and leaves the software's status alone.
            animal.statusValid = false;
            if (statusTime <= Int32.MaxValue)
            {
                try
                {
                    lastVisit = new DateTime(1970, 1, 1).AddSeconds((double)statusTime);
                    animal.statusValid = lastVisit >= animal.statusDate;
                }
                catch
                {
                    Log.Warning("MicroM5Provider: Animal: " + animal.brand + " Status Date has invalid time stamp");
                }
            }
            else
            {
                Log.Warning("MicroM5Provider: Animal: " + animal.brand + " Status Date has invalid time stamp (too large)");
            }
            if (Enum.IsDefined(typeof(CalendarStatus), calendarStatus))
            {
                if (animal.statusValid)
                {
                    animal.status = (CalendarStatus)calendarStatus;
                    animal.statusDate = lastVisit;
                }
            }

            // reserved bytes
            readIndex += 20;

            // A well-formed record ends in 798; single-animal downloads write that value
            // themselves just past the received bytes.
            ushort check = BitConverter.ToUInt16(buffer, readIndex);
            readIndex += 2;
            if (check == 798)
            {
                RecieveAnimal(animal);
                return true;
            }

            Log.Error("MicroM5Provider: Recieving animal failed");
            return false;
        }

        /// <summary>
        /// Recieve a database from the currently connected host
        /// </summary>
        private bool RecieveDatabase()
        {
            // Receives the whole animal database for controls at 2.60 or later. readIndex counts
            // every byte received, because the buffer only grows and never restarts, and
            // uByteIndex is the parse position inside the same buffer.
            int readIndex = 0;
            int uByteIndex = 0;
            uint recordSize = 0;
            // Starts at 1 MiB and doubles whenever a chunk would not fit, keeping every byte, so a
            // partly received record can be parsed on a later pass.
            byte[] buffer = new byte[1024 * 1024];

            DateTime start = DateTime.Now;

            // The raw stream, header included, is also written to MicroM5Database.Dat in the
            // checked-in data folder, replacing any earlier file.
            using (FileStream fileStream = new FileStream(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.CheckedInData), "MicroM5Database.Dat"), FileMode.Create, FileAccess.Write))
            {
                // Thirty second idle timeout: start is reset whenever data arrives, with 10 ms
                // sleeps between polls.
                while (DateTime.Now.Subtract(start).TotalSeconds < 30.0 && !Cancel)
                {
                    Thread.Sleep(10);

                    // Stops early when the socket reports that it is no longer connected.
                    if (!tcpSocket.Connected)
                    {
                        Log.Error("MicroM5Provider: Recieving animal database failed, socket disconnected before database was fully recieved. Bytes recieved: {recieved}, expected: {expected}", readIndex, recordSize);
                        ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingAnimalDatabase");
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                        return false;
                    }

                    if (tcpSocket.Available > 0)
                    {
                        start = DateTime.Now;

                        // With a 1,048,576-byte buffer, readIndex at 1,040,000 and 20,000 bytes
                        // waiting, only 8,576 bytes are free, so one doubling to 2,097,152 makes
                        // room.
                        int recieveCount = tcpSocket.Available;
                        // Expand buffer if we need to
                        while (recieveCount > buffer.Length - readIndex)
                        {

                            byte[] newBuffer = new byte[buffer.Length * 2];
                            Array.Copy(buffer, 0, newBuffer, 0, readIndex);
                            buffer = newBuffer;
                        }

                        int wrriten = tcpSocket.Receive(buffer, readIndex, recieveCount, SocketFlags.None);
                        fileStream.Write(buffer, readIndex, wrriten);
                        fileStream.Flush();
                        readIndex += wrriten;


                        // Same header check as the index download; records start at offset 22.
                        if (recordSize == 0)
                        {
                            if (buffer[0] != 0x2 || buffer[1] != (byte)MicroM5Commands.GetAnimalDatabase)
                            {
                                Log.Error("MicroM5Provider: Recieving database failed, command echo failed");
                                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingAnimalDatabase");
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                                return false;
                            }

                            recordSize = BitConverter.ToUInt32(buffer, 2);

                            if (recordSize == 0)
                            {
                                Log.Error("MicroM5Provider: Recieving database failed, size was 0");
                                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingAnimalDatabase");
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                                return false;
                            }

                            recordSize += 6;
                            uByteIndex = 22;
                            Log.Information("MicroM5Provider: Command reports database is {size} bytes", recordSize);
                        }

                        // Parses as many complete records as have arrived. Four unread bytes are
                        // enough to read the marker and type; each record body is checked per type
                        // below, and when it is incomplete the parse backs up over those 4 bytes
                        // and waits for more data.
                        while (!Cancel)
                        {
                            // Check to see if there are enough unread bytes to continue processing
                            if (readIndex - uByteIndex < 4)
                                break;

                            // Get record extra
                            ushort recordExtra = BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;

                            // Each record starts with the word 0xFF02 (bytes 0x02, 0xFF) followed
                            // by a type word naming the layout, such as 0x105 for 1.5. When the
                            // marker does not match, the net step is one byte, so the parser
                            // slides along until it finds a marker; an unknown type after a marker
                            // moves on by three bytes.
                            if (recordExtra == 0xFF02)
                            {
                                ushort type = BitConverter.ToUInt16(buffer, uByteIndex);
                                uByteIndex += 2;

                                // Each threshold is the full length of that parser's record after
                                // the type word: 706 bytes for 1.1 and 1.2, 846 for 1.3 and 1.4,
                                // and 854 for 1.5.
                                if (type == 0x100)
                                {
                                    if (readIndex - uByteIndex < 530)
                                    {
                                        uByteIndex -= 4;
                                        break;
                                    }
                                    RecieveV100MicroM5Animal(buffer, ref uByteIndex);
                                }
                                else if (type == 0x101)
                                {
                                    if (readIndex - uByteIndex < 706)
                                    {
                                        uByteIndex -= 4;
                                        break;
                                    }
                                    // Parser results are not checked, so a record with a bad
                                    // trailer only drops that animal and parsing continues after
                                    // it.
                                    RecieveV101MicroM5Animal(buffer, ref uByteIndex);
                                }
                                else if (type == 0x102)
                                {
                                    if (readIndex - uByteIndex < 706)
                                    {
                                        uByteIndex -= 4;
                                        break;
                                    }
                                    RecieveV102MicroM5Animal(buffer, ref uByteIndex);
                                }
                                else if (type == 0x103)
                                {
                                    if (readIndex - uByteIndex < 846)
                                    {
                                        uByteIndex -= 4;
                                        break;
                                    }
                                    RecieveV103MicroM5Animal(buffer, ref uByteIndex);
                                }
                                else if (type == 0x104)
                                {
                                    if (readIndex - uByteIndex < 846)
                                    {
                                        uByteIndex -= 4;
                                        break;
                                    }
                                    RecieveV104MicroM5Animal(buffer, ref uByteIndex);
                                }
                                else if (type == 0x105)
                                {
                                    if (readIndex - uByteIndex < 854)
                                    {
                                        uByteIndex -= 4;
                                        break;
                                    }
                                    RecieveV105MicroM5Animal(buffer, ref uByteIndex);
                                }
                                else
                                    uByteIndex--;

                            }
                            else
                                uByteIndex--;
                        }

                        // The reply is complete once readIndex reaches the header's size plus 6;
                        // every complete record has already been parsed by the loop above.
                        if (readIndex >= recordSize)
                        {
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadComplete"), 1, 1));
                            return true;
                        }

                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingList"), readIndex, (int)recordSize));
                    }
                }
            }

            Log.Error("MicroM5Provider: Recieving database failed, bytes read: {recieved}", readIndex);
            ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingAnimalDatabase");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }

        /// <summary>
        /// Recieve an animal record from the currently connected host
        /// </summary>
        /// <returns>result of the recieve</returns>
        private MicroM5RecieveAnimalResult RecieveAnimal()
        {
            // Reads one GetAnimalByID reply into a 1 KB buffer with a three second idle timeout
            // and parses it with the 1.0 layout; only the index-based download for controls older
            // than 2.60 calls it.
            uint recordSize = 0;
            int uBytesRead = 0;
            byte[] buffer = new byte[1024];

            DateTime start = DateTime.Now;
            while (DateTime.Now.Subtract(start).TotalSeconds < 3.0 && !Cancel)
            {
                if (tcpSocket.Available > 0)
                {
                    start = DateTime.Now;

                    int recieveCount = tcpSocket.Available;
                    if (recieveCount > buffer.Length - uBytesRead)
                        recieveCount = buffer.Length - uBytesRead;
                    int wrriten = tcpSocket.Receive(buffer, uBytesRead, recieveCount, SocketFlags.None);
                    uBytesRead += wrriten;

                    // Nothing is checked until the 6-byte header has arrived.
                    if (uBytesRead >= 6)
                    {
                        if (recordSize == 0)
                        {
                            // A header of 0x0 with the echoed GetAnimalByID code is the control's
                            // negative answer; any other unexpected header is an error, and
                            // Download sends the request again.
                            if (buffer[0] != 0x2 || buffer[1] != (byte)MicroM5Commands.GetAnimalByID)
                            {
                                // Shortcut here, the control will respond with a negative response here if the 
                                // animal that was requestd wasn't found
                                if (buffer[0] == 0x0 && buffer[1] == (byte)MicroM5Commands.GetAnimalByID)
                                    return MicroM5RecieveAnimalResult.Failure_NoAnimal;


                                Log.Error("MicroM5Provider: Failed to download animal: Packet Header was incorrect, header was {major}:{minor}", buffer[0], buffer[1]);
                                return MicroM5RecieveAnimalResult.Error_PacketHeaderIncorrect;
                            }

                            recordSize = BitConverter.ToUInt32(buffer, 2);
                            // A zero size also means the control has no animal at that offset.
                            if (recordSize == 0)
                            {
                                return MicroM5RecieveAnimalResult.Failure_NoAnimal;
                            }
                            recordSize += 6;
                        }

                        // Once header plus size bytes are in, parsing starts right after the
                        // header, at offset 6.
                        if (uBytesRead >= recordSize)
                        {
                            int readIndex = 6;

                            RecieveV100MicroM5Animal(buffer, ref readIndex);
                            return MicroM5RecieveAnimalResult.Success;
                        }
                    }
                }

                Thread.Sleep(100);
            }


            return MicroM5RecieveAnimalResult.Error_NoReply;
        }
        /// <summary>
        /// Download an animal from Micro M5
        /// </summary>
        /// <param name="a">animal to recieve</param>
        public bool DownloadAnimal(Animal a)
        {
            // Looks the animal up by its brand, so the brand must still be the one stored on the
            // control.
            return DownloadAnimal(a.BrandNumber);
        }

        /// <summary>
        /// Download an animal from Micro M5
        /// </summary>
        /// <param name="requestedBrand">brand to recieve</param>
        public bool DownloadAnimal(string requestedBrand)
        {
            // Works only on an existing connection and never connects; an exception closes it. The
            // result is true once a complete reply has arrived, whatever came of parsing it, and
            // also when the control says the brand does not exist; it is false on a bad header, a
            // zero size, a timeout, no connection or an exception.
            if (iIsConnected)
            {
                try
                {
                    // Remove anything extra in the rx pipe
                    while (tcpSocket.Available > 0)
                    {
                        int recieveCount = tcpSocket.Available;
                        if (recieveCount > 0)
                        {
                            if (recieveCount > 10240)
                                recieveCount = 10240;

                            byte[] dump = new byte[recieveCount];
                            tcpSocket.Receive(dump, recieveCount, SocketFlags.None);
                        }
                    }

                    byte[] brand = new byte[MicroM5BrandLength];
                    brand.Initialize();

                    // Brands longer than 6 bytes keep their last 6 and shorter ones are
                    // NUL-padded, so "1234567" is sent as "234567" and "42" as '4', '2' and four
                    // zero bytes.
                    byte[] brandBytes = Encoding.ASCII.GetBytes(requestedBrand);
                    if (brandBytes.Length > MicroM5BrandLength)
                        Array.Copy(brandBytes, brandBytes.Length - MicroM5BrandLength, brand, 0, MicroM5BrandLength);
                    else
                        Array.Copy(brandBytes, brand, brandBytes.Length);


                    // Send drains the socket again, so nothing left over can pass for this reply.
                    Send(MicroM5Commands.GetAnimalByBrand, brand);

                    // Recieve animal
                    int recordSize = 0;
                    int readIndex = 0;
                    byte[] buffer = new byte[1024 * 10];
                    DateTime start = DateTime.Now;
                    // Ten second idle timeout, reset whenever bytes arrive; cancellation also ends
                    // the wait.
                    while (DateTime.Now.Subtract(start).TotalSeconds < 10.0 && !Cancel)
                    {
                        if (tcpSocket.Available > 0)
                        {
                            start = DateTime.Now;

                            int recieveCount = tcpSocket.Available;
                            if (recieveCount > buffer.Length - readIndex)
                                recieveCount = buffer.Length - readIndex;
                            int wrriten = tcpSocket.Receive(buffer, readIndex, recieveCount, SocketFlags.None);
                            readIndex += wrriten;

                            if (readIndex >= 6)
                            {
                                if (recordSize == 0)
                                {
                                    // Either echoed code is accepted as the header of a positive
                                    // reply.
                                    if (buffer[0] != 0x2 || (buffer[1] != (byte)MicroM5Commands.GetAnimalByID && buffer[1] != (byte)MicroM5Commands.GetAnimalByBrand))
                                    {
                                        // Shortcut here, the control will respond with a negative response here if the 
                                        // animal that was requestd wasn't found
                                        if (buffer[0] == 0x0)
                                        {
                                            // A 0x0 header with either code means the brand is not
                                            // on the control; this counts as handled and returns
                                            // true.
                                            if (buffer[1] == (byte)MicroM5Commands.GetAnimalByID || buffer[1] == (byte)MicroM5Commands.GetAnimalByBrand)
                                            {
                                                Log.Error("MicroM5Provider: Failed to download animal: Animal {requestedBrand} did not exist on the control", requestedBrand);
                                                return true;
                                            }
                                        }

                                        Log.Error("MicroM5Provider: Failed to download animal: Animal {requestedBrand} Packet Header was incorrect, header was {major}:{minor}", requestedBrand, buffer[0], buffer[1]);
                                        return false;
                                    }

                                    recordSize = (int)BitConverter.ToUInt32(buffer, 2);
                                    if (recordSize == 0)
                                    {
                                        Log.Error("MicroM5Provider: Failed to download animal: Animal {requestedBrand} record size was 0", requestedBrand);
                                        return false;
                                    }

                                    recordSize += 6;
                                }

                                if (readIndex >= recordSize)
                                {
                                    int bufferIndex = 6;
                                   
                                    // This reply has no marker and type word, so the layout is
                                    // chosen by the control's software version: 3.19 and later use
                                    // the 1.5 parser, 3.12 to 3.18 the 1.4 parser, and older
                                    // controls are only logged.
                                    if (microStatus.microVersion >= new Version(3, 19))
                                    {
                                        // The brand in the reply must equal the requested brand
                                        // once NULs are trimmed; a mismatch is logged and nothing
                                        // is stored.
                                        string brandCheck = Encoding.ASCII.GetString(buffer, bufferIndex, MicroM5BrandLength).Trim('\0');
                                        if (brandCheck == requestedBrand)
                                        {
                                            // The word 0x31E (798) is written just past the
                                            // received bytes, which is where the parser reads its
                                            // trailer, so the trailer check passes for a reply
                                            // that ends right before it.
                                            Array.Copy(BitConverter.GetBytes((UInt16)0x31E), 0, buffer, readIndex, 2);
                                            RecieveV105MicroM5Animal(buffer, ref bufferIndex);
                                        }
                                        else
                                        {
                                            Log.Error("MicroM5Provider: Failed to download animal: Incorrect brand recieved {brand} wanted {requestedBrand}", brandCheck, requestedBrand);

                                        }
                                    }
                                    else if (microStatus.microVersion >= new Version(3, 14))
                                    {

                                        string brandCheck = Encoding.ASCII.GetString(buffer, bufferIndex, MicroM5BrandLength).Trim('\0');
                                        if (brandCheck == requestedBrand)
                                        {
                                            Array.Copy(BitConverter.GetBytes((UInt16)0x31E), 0, buffer, readIndex, 2);
                                            RecieveV104MicroM5Animal(buffer, ref bufferIndex);
                                        }
                                        else
                                        {
                                            Log.Error("MicroM5Provider: Failed to download animal: Incorrect brand recieved {brand} wanted {requestedBrand}", brandCheck, requestedBrand);

                                        }
                                    }
                                    else if (microStatus.microVersion >= new Version(3, 12))
                                    {

                                        string brandCheck = Encoding.ASCII.GetString(buffer, bufferIndex, MicroM5BrandLength).Trim('\0');
                                        if (brandCheck == requestedBrand)
                                        {
                                            Array.Copy(BitConverter.GetBytes((UInt16)0x31E), 0, buffer, readIndex, 2);
                                            RecieveV104MicroM5Animal(buffer, ref bufferIndex);
                                        }
                                        else
                                        {
                                            Log.Error("MicroM5Provider: Failed to download animal: Incorrect brand recieved {brand} wanted {requestedBrand}", brandCheck, requestedBrand);

                                        }
                                    }

                                    else
                                    {
                                        // Logs the length of the record body in hex for controls
                                        // older than 3.12.
                                        Log.Error("MicroM5Provider: Failed to download animal: Unknown animal size {size}", (readIndex - bufferIndex).ToString("X"));
                                    }

                                    // The complete reply has been handled, whether or not an
                                    // animal was stored.
                                    return true;
                                }
                            }
                        }

                        Thread.Sleep(100);
                    }
                    Log.Error("MicroM5Provider: Failed to download animal: Animal {requestedBrand} Control did not respond in the required time", requestedBrand);
                }
                catch( Exception ex)
                {
                    Log.Error("MicroM5Provider: Failed to download animal: Animal {requestedBrand} Exception: {Exception}", requestedBrand, ex);
                    Disconnect();
                }
            }
            else
            {
                Log.Error("MicroM5Provider: Failed to download animal: Animal {requestedBrand} Provider is not connected", requestedBrand);
            }
            return false;
        }

 
        /// <summary>
        /// Download animals off the connected control
        /// </summary>
        public override bool Download()
        {
            // Remembers whether the caller was connected, so the finally block only closes a
            // connection opened here.
            bool isConnected = IsConnected;
            if (!IsConnected)
            {
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }
            }

            // Saves are held off for the whole download and the herd is saved once, on every return
            iAnimalCollection.DisableSaves();
            try
            {
                // Controls at 2.60 or later send the whole database in one reply; older ones need
                // the index followed by one request per animal.
                if (microStatus.microVersion >= new Version(2, 60))
                {
                    Log.Information("MicroM5Provider: Control version is {0}, downloading database", microStatus.microVersion);

                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingList")));
                    try
                    {
                        int i;
                        // Up to 10 requests. RecieveDatabase returning false on a bad header, a
                        // lost connection or a timeout sends another one, and i reaching 10 means
                        // every attempt failed.
                        for (i = 0; i < 10; i++)
                        {
                            Send(MicroM5Commands.GetAnimalDatabase);
                            if (RecieveDatabase())
                                break;
                        }

                        if (i >= 10)
                        {
                            Log.Error("MicroM5Provider: Failed to download animal database");
                            ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError");
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                            return false;
                        }
                        else
                        {
                            Log.Information("MicroM5Provider: Animal database downloaded");
                        }
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadComplete"), 1, 1));
                    }
                    catch (Exception e)
                    {
                        Log.Error("MicroM5Provider: Failed to download animal list: Exception: {Exception}", e);
                        ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError");
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                        return false;
                    }
                    // Out-of-parlour attentions are fetched only from control version 3.4 and only
                    // when this provider serves the out-of-parlour side, and their failure fails
                    // the whole download.
                    if (microStatus.microVersion >= new Version(3, 4))
                    {
                        if ((providerControls & MicroM5ProviderControls.OutOfParlour) == MicroM5ProviderControls.OutOfParlour)
                        {
                            Log.Information("MicroM5Provider: Download OOP Attentions database");
                            if (!DownloadOOPAttentionsList())
                                return false;
                        }
                    }

                    
                }
                else
                {
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingSettings")));
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingList")));
                    Log.Information("MicroM5Provider: Download Animal list");

                    try
                    {
                        List<MicroM5IndexEntry> entries = new List<MicroM5IndexEntry>();
                        // Recieve entries
                        int i;
                        // Each retry starts with a fresh entry list, so a partial earlier attempt
                        // leaves nothing behind.
                        for (i = 0; i < 10; i++)
                        {
                            entries = new List<MicroM5IndexEntry>();

                            Send(MicroM5Commands.GetAnimalList, null);
                            if (RecieveIndex(entries))
                                break;
                        }
                        if (i >= 10)
                        {
                            Log.Error("MicroM5Provider: Failed to download animal index");
                            ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError");
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                            return false;
                        }
                        else
                        {
                            Log.Information("MicroM5Provider: Animal index downloaded, there are {entries} animals to download", entries.Count);
                        }

                        for (int j = 0; j < entries.Count; j++)
                        {
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingAnimals"), j, entries.Count));
                            MicroM5IndexEntry entry = entries[j];
                            // Up to 10 requests per animal. Header errors and silence retry, while
                            // a missing animal stops retrying and only reconciles the EID from the
                            // index entry.
                            for (i = 0; i < 10; i++)
                            {
                                // The 4-byte index offset identifies the animal to the control.
                                Send(MicroM5Commands.GetAnimalByID, BitConverter.GetBytes(entry.offset));
                                MicroM5RecieveAnimalResult result = RecieveAnimal();
                                if (result == MicroM5RecieveAnimalResult.Success)
                                {
                                    // animal record is now in the collection
                                    break;
                                }
                                else if (result == MicroM5RecieveAnimalResult.Failure_NoAnimal)
                                {
                                    // Only the brand and EID from the index are applied, and only
                                    // to an animal the software already has.
                                    RecieveAnimalEIDOnly(entry);
                                    Log.Error("MicroM5Provider: Failed to download animal: {brand}, EID {eid} with offset {offset}", entry.brand, entry.electronicID, entry.offset);
                                    break;
                                }
                            }

                            // Ten failed requests for one animal abandon the whole download.
                            if (i >= 10)
                            {
                                Log.Error("MicroM5Provider: Failed to download animal: {brand} with offset {offset}", entry.brand, entry.offset);
                                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError");
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                                return false;
                            }

                        }
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadComplete"), 1, 1));
                    }
                    catch (Exception e)
                    {
                        Log.Error("MicroM5Provider: Failed to download animal list: Exception: {Excpetion}", e);
                        ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError");
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                        return false;
                    }
                }
            }
            finally
            {
                // Runs on every return, the failure returns above included, and closes the
                // connection only if this call opened it.
                iAnimalCollection.EnableSaves();
                if (!isConnected && IsConnected)
                    Disconnect();
            }
            return true;
        }


        #endregion
        #region Data Conversions

        /// <summary>
        /// Compress a decimal electronic id into a packed nibble value
        /// </summary>
        /// <param name="eid">electronic id</param>
        /// <returns>packed electronic id</returns>
        public static ulong CompressEID(string eid)
        {
            // IDs need to be 16 chars, so if we don't add some padding and then pull it off the end with substring
            if (eid.Length < 16)
                eid = eid.PadLeft(16, '0');
            else if (eid.Length > 16)
                eid = eid.Substring(0, 16);

            // Each character's offset from '0' fills one nibble, with the first digit in the
            // highest nibble, so "0000000000000123" packs to 0x123. Sixteen digits fill all 64
            // bits.
            ulong bits = 0;

            for (int i = 0; i < eid.Length; ++i)
            {
                // Shift then OR: after the digits '1', '2', '3' the value is 0x123.
                bits <<= 4;
                bits |= (byte)(eid[i] - '0');
            }

            return bits;
        }

        /// <summary>
        /// Unpacks 16 nibbles, lowest first, inserting each at the front as its decimal value, so
        /// 0x123 becomes "0000000000000123". Digit strings produced by CompressEID come back
        /// unchanged.
        /// </summary>
        public static string UncompressEID(UInt64 tag)
        {
            string recordString = string.Empty;
            for (int i = 0; i < 16; i++)
            {
                recordString = recordString.Insert(0, (tag & 0x0F).ToString());
                tag >>= 4;
            }

            return recordString;
        }

        /// <summary>
        /// True only when every bit of flag is set, so a multi-bit mask needs all of its bits.
        /// </summary>
        private bool FlagSet(MicroM5Animal recieved, MicroM5AnimalFlags flag)
        {
            return (recieved.flags & flag) == flag;
        }

        /// <summary>
        /// Copies one bit into a WarningFlag and reports whether the flag changed; a flag that
        /// already matches is left untouched.
        /// </summary>
        private static bool UpdateFlag(MicroM5AnimalFlags flags, MicroM5AnimalFlags flag, WarningFlag warning)
        {
            bool flagValue = (flags & flag) == flag;
            if (flagValue != warning.IsTrue())
            {
                warning.FromBoolean(flagValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies a received flags word to a female. WarningFlag-backed flags change only when
        /// they differ, while the plain boolean properties are always overwritten. Mastitis and
        /// damaged-teat changes each add one history event recording which quarters changed, not
        /// their new state.
        /// </summary>
        private static void UpdateAnimalFlags(Version animalVersion, MicroM5AnimalFlags flags, FemaleAnimal female)
        {
            UpdateFlag(flags, MicroM5AnimalFlags.HoldMilk, female.HoldMilk);

            bool fl = UpdateFlag(flags, MicroM5AnimalFlags.Mastitis_FrontLeft, female.MastitisFrontLeft);
            bool fr = UpdateFlag(flags, MicroM5AnimalFlags.Mastitis_FrontRight, female.MastitisFrontRight);
            bool bl = UpdateFlag(flags, MicroM5AnimalFlags.Mastitis_BackLeft, female.MastitisBackLeft);
            bool br = UpdateFlag(flags, MicroM5AnimalFlags.Mastitis_BackRight, female.MastitisBackRight);
            // If only the back-left mastitis bit changes, bl alone is true and one event is added
            // with false, false, true, false.
            if (fl || fr || bl || br)
            {
                female.AnimalHistoryEventCollection.Add(new MastitisHistoryEvent(fl, fr, bl, br));
            }

            UpdateFlag(flags, MicroM5AnimalFlags.Test, female.TestMilk);
            female.SlowMilkerFlag = ((flags & MicroM5AnimalFlags.SlowMilker) == MicroM5AnimalFlags.SlowMilker);
            female.ManualMilkerFlag = ((flags & MicroM5AnimalFlags.ManualMilker) == MicroM5AnimalFlags.ManualMilker);

            // Update after mastitis/slow milker/qs/mm as this is the way OLD TELLETIA software showed it
            UpdateFlag(flags, MicroM5AnimalFlags.Test, female.TestMilk);

            fl = UpdateFlag(flags, MicroM5AnimalFlags.DamagedTeat_FrontLeft, female.ThreeQuarterCowFrontLeft);
            fr = UpdateFlag(flags, MicroM5AnimalFlags.DamagedTeat_FrontRight, female.ThreeQuarterCowFrontRight);
            bl = UpdateFlag(flags, MicroM5AnimalFlags.DamagedTeat_BackLeft, female.ThreeQuarterCowBackLeft);
            br = UpdateFlag(flags, MicroM5AnimalFlags.DamagedTeat_BackRight, female.ThreeQuarterCowBackRight);
            if (fl || fr || bl || br)
            {
                female.AnimalHistoryEventCollection.Add(new ThreeQuarterHistoryEvent(fl, fr, bl, br));
            }

            female.QuickSort = ((flags & MicroM5AnimalFlags.QuickSort) == MicroM5AnimalFlags.QuickSort);
            UpdateFlag(flags, MicroM5AnimalFlags.Sort_FlagA, female.SortFlagA);
            UpdateFlag(flags, MicroM5AnimalFlags.Sort_FlagB, female.SortFlagB);
            UpdateFlag(flags, MicroM5AnimalFlags.Sort_FlagC, female.SortFlagC);
            UpdateFlag(flags, MicroM5AnimalFlags.Sort_FlagD, female.SortFlagD);
            UpdateFlag(flags, MicroM5AnimalFlags.Sort_FlagE, female.SortFlagE);
            UpdateFlag(flags, MicroM5AnimalFlags.Sort_FlagF, female.SortFlagF);

            female.DumpMilkFlag = ((flags & MicroM5AnimalFlags.DumpMilk) == MicroM5AnimalFlags.DumpMilk);
            UpdateFlag(flags, MicroM5AnimalFlags.VetFlag, female.VeterinaryAttention);
            UpdateFlag(flags, MicroM5AnimalFlags.Colostrum, female.ColostrumFlag);


            // Heat and health alerts are taken from the flags only for 1.5 records; for older
            // records those two properties keep their current values.
            if (animalVersion >= new Version(1, 5))
            {
                female.HeatAlert = (flags & MicroM5AnimalFlags.HeatAlert) == MicroM5AnimalFlags.HeatAlert;
                female.HealthAlert = (flags & MicroM5AnimalFlags.HealthAlert) == MicroM5AnimalFlags.HealthAlert;
            }
        }

        /// <summary>
        /// Casts the raw 64-bit word to the flag layout; the version passed decides whether heat
        /// and health alerts are applied.
        /// </summary>
        public static void UpdateAnimalFlags(Version animalVersion, ulong flags, FemaleAnimal female)
        {
            MicroM5AnimalFlags M5flags = (MicroM5AnimalFlags)flags;

            UpdateAnimalFlags(animalVersion, M5flags, female);
        }

        /// <summary>
        /// Assumes the 1.5 layout, so heat and health alerts are always applied.
        /// </summary>
        public static void UpdateAnimalFlags(UInt64 flags, FemaleAnimal female)
        {
            MicroM5AnimalFlags M5flags = (MicroM5AnimalFlags)flags;

            UpdateAnimalFlags(new Version(1, 5), M5flags, female);
        }

        /// <summary>
        /// Returns at once for an empty brand or one starting with a NUL character. Brands not in
        /// the collection are ignored.
        /// </summary>
        private void RecieveAnimalEIDOnly(MicroM5IndexEntry entry)
        {
            // In this event there was no data download, but we still have received a brand and potentially an EID
            // If the animal exists in the software already, check the EID against the one on the control, if they don't match
            // update and force re-upload
            if (entry.brand.Length == 0 || entry.brand[0] == 0)
                return;

            Animal animal;
            int animalIndex = iAnimalCollection.IndexOf(entry.brand);
            if (animalIndex >= 0)
            {
                animal = iAnimalCollection[animalIndex];

                string eidString = MicroM5Provider.UncompressEID(entry.electronicID);
                // A zero EID is not treated as a tag, so it never replaces the software's tag.
                if (entry.electronicID != 0)
                {
                    if (eidString != animal.TagCode)
                    {
                        // Setting the flag makes the next collection upload send this animal with
                        // the overwrite byte and then send it again with the flag cleared.
                        animal.MicroM5ReUploadFlag = true;
                        animal.TagCode = eidString;
                    }

                }
            }
        }

        /// <summary>
        /// Accepts only non-empty brands made of ASCII digits and letters after upper-casing, so
        /// "ab12" passes while "A-1" and "" fail. Non-ASCII characters become '?' under the ASCII
        /// encoding and therefore fail as well.
        /// </summary>
        private bool IsValidBrand(string brand)
        {
            if (brand.Length == 0)
                return false;
            byte[] b = Encoding.ASCII.GetBytes(brand.ToUpper());
            foreach( byte bb in b )
            {
                if( bb < 0x30 || bb > 0x39 )
                {
                    if (bb < 0x41 || bb > 0x5A)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Process a recieved animal record into either the current database or update information in the software
        /// </summary>
        /// <param name="recieved">animal record</param>
        private void RecieveAnimal(MicroM5Animal recieved)
        {
            // Records with an unusable brand are dropped before anything in the collection is
            // touched.
            if (IsValidBrand(recieved.brand) == false)
            {
                Log.Error("MicroM5Provider: RecieveAnimal: Invalid Brand {brand} skipping", recieved.brand);
                return;
            }

            // Bit 0 of the record flags marks a record deleted on the control.
            if ((recieved.recordFlags & 0x01) == 1)
            {
                Log.Information("MicroM5Provider: RecieveAnimal: Animal {brand} marked as deleted, skipping", recieved.brand);
                return;
            }

            Animal animal;
            ShortUniqueID uniqueID = ShortUniqueID.FromArray(recieved.uniqueID);
            // Animals archived in the software are not brought back by a download.
            if (iAnimalCollection.AnimalIsArchivedAnimal(recieved.brand, uniqueID) == true)
            {
                Log.Information("MicroM5Provider: RecieveAnimal: Animal {brand} - {id} has been archived previously, skipping", recieved.brand, uniqueID);
                return;
            }
            // Animals are matched by brand. An unknown brand creates a new female or male animal
            // from the record's sex and adds it to the collection, so a brand's sex is fixed when
            // it is first downloaded.
            int animalIndex = iAnimalCollection.IndexOf(recieved.brand);
            if (animalIndex >= 0)
            {
                animal = iAnimalCollection[animalIndex];
                // Paired with EnableChanges at the end of the method; every early return above
                // happens before this point.
                animal.DisableChanges();
            }
            else
            {
                if (recieved.gender == AnimalSex.Female)
                {
                    animal = new FemaleAnimal(recieved.brand);
                }
                else
                {
                    animal = new MaleAnimal(recieved.brand);
                }
                animal.DisableChanges();
                iAnimalCollection.Add(animal);
            }

            animal.ParlourControlOffset = recieved.offsetInFile;
            animal.TagCode = MicroM5Provider.UncompressEID(recieved.electronicID);
            animal.ShortUniqueID = uniqueID;
            // An unknown group number leaves the animal in its current group.
            int groupIndex = GroupCollection.Instance.IndexOf(recieved.group);
            if (groupIndex > -1)
            {
                animal.Group = GroupCollection.Instance[groupIndex];
            }

            // Skip Fed

            animal.InParlourFeed = recieved.inParlourFeed;
            animal.TotalInParlourFeed = recieved.totalInParlourFeed;

            FemaleAnimal female = animal as FemaleAnimal;
            if (female != null)
            {
                MicroM5Provider.UpdateAnimalFlags(recieved.version, recieved.flags, female);
                // For records older than 1.2 the heat alert bit sets the InHeat status at the PC's
                // current time, unless the female is already in heat.
                if (recieved.version < new Version(1, 2))
                {
                    if (FlagSet(recieved, MicroM5AnimalFlags.HeatAlert))
                    {
                        if (female.Status != CalendarStatus.InHeat)
                        {
                            female.SetStatus(CalendarStatus.InHeat, DateTime.Now, true, false);
                        }
                    }
                }


                LactationCurveCollection milkRecords = female.MilkRecordings.LactationCurveCollection;
                // Fallback feed per milking: the daily in-parlour feed split over the group's
                // milkings, so 8.0 with 2 milkings a day gives 4.0.
                float feedPerMilking = female.InParlourFeed / ((float)female.Group.MilkingsPerDay);
                for (int i = 0; i < recieved.milkYields.Length; i++)
                {
                    MicroM5AnimalMilkRecord record = recieved.milkYields[i];
                    // Slots more than a day ahead of the PC clock are logged and ignored.
                    if (record.timeStamp.CompareTo(DateTime.Now.AddDays(1.0)) > 0 )
                    {
                        Log.Information("MicroM5Provider: RecieveAnimal: Animal {brand} milking information TimeStamp: {timeStamp} !! SKIPPED AS IN THE FUTURE !! Yield: {yield} Conductivity: {conductivity} Feed: {feed} Length: {length} Stall: {stall}",
                            animal.BrandNumber,
                            record.timeStamp,
                            record.yield,
                            record.conductivity,
                            record.feed,
                            record.length,
                            record.stall);
                        continue;
                    }   


                    float feedUsed = feedPerMilking;

                    // From 1.3 the slot's own feed is always used, even when it is 0; older
                    // records use it only when it is nonzero.
                    if (recieved.version >= new Version(1, 3) || record.feed != 0)
                        feedUsed = record.feed;

                    Log.Information("MicroM5Provider: RecieveAnimal: Animal {brand} milking information TimeStamp: {timeStamp} Yield: {yield} Conductivity: {conductivity} Feed: {feed} Length: {length} Stall: {stall}",
                        animal.BrandNumber,
                        record.timeStamp,
                        record.yield,
                        record.conductivity,
                        record.feed,
                        record.length,
                        record.stall);

                    // Slots timed at or before 1970-01-01 are empty, and slots with no length,
                    // yield, conductivity or feed are skipped as well.
                    if (record.timeStamp.CompareTo(new DateTime(1970, 1, 1)) > 0)
                    {


                        if (record.length > TimeSpan.Zero || record.yield > 0 || record.conductivity > 0 || feedUsed > 0)
                        {
                            LactationCurveDataItem current;

                            // An exact timestamp match is updated in place; otherwise a nearby
                            // milking is looked for.
                            if (milkRecords.TryGetRecord(record.timeStamp, out current) == false)
                            {
                                // 90 seconds either way
                                double interval = 1.5;
                                // The search window starts 1.5 hours before the milking and spans
                                // 1.5 hours plus half the milking interval. With 2 milkings a day
                                // it spans 1.5 + 6 = 7.5 hours, from 1.5 hours before to 6 hours
                                // after.
                                double size = interval + (12.0 / ((double)female.Group.MilkingsPerDay));

                                int index = female.MilkRecordings.LactationCurve.IndexOf(record.timeStamp.AddHours(-interval), TimeSpan.FromHours(size));
                                bool push = true;
                                if (index != -1)
                                {
                                    current = female.MilkRecordings.LactationCurveCollection.CurrentCurve[index];
                                    // A nearby record that already holds yield, conductivity or a
                                    // length is kept, and a new record is added; an empty one is
                                    // reused for this milking.
                                    push = ((current.Value > 0) || (current.Conductivity > 0) || (current.MilkingLength > TimeSpan.Zero));
                                }

                                if (push)
                                    index = female.MilkRecordings.Add(record.yield, record.stall, record.timeStamp, feedUsed);

                                // Either way current becomes the record at index, and its start
                                // time is set to this milking's time.
                                current = female.MilkRecordings.LactationCurveCollection.CurrentCurve[index];
                                current.StartTimeStamp = record.timeStamp;
                            }

                            // Yield, feed, conductivity and end time are overwritten on every
                            // download, so repeated downloads of the same milking end up with the
                            // control's latest figures.
                            current.Value = record.yield;
                            FeedHistoryAttribute feedAttr;
                            // An existing feed attribute is updated, even to zero; a new one is
                            // only added when the feed is positive.
                            if (current.TryGetAttribute<FeedHistoryAttribute>(out feedAttr))
                            {
                                feedAttr.FeedValue = feedUsed;
                            }
                            else if (feedUsed > 0)
                            {

                                current.AddAttribute(new FeedHistoryAttribute(feedUsed));
                            }
                            current.Conductivity = record.conductivity;
                            // End of milking is the start time plus the milking length.
                            current.LastDropTimeStamp = record.timeStamp.Add(record.length);
                        }
                    }
                }

                // Sorted once all slots are merged, since new records may have been added out of
                // time order.
                female.MilkRecordings.LactationCurveCollection.CurrentCurve.Sort();

                female.MilkRecordings.LactationTotal = recieved.totalMilkYield;

                female.LactationNumber = recieved.lactationNumber;

                // From 1.2 a valid status becomes the current status when it is not older than the
                // software's current status date; an older one is only stored as history.
                if( recieved.version >= new Version(1,2) )
                {
                    if( recieved.statusValid )
                    {
                        if (female.InCalendarStatusDate <= recieved.statusDate)
                        {
                            female.SetStatus(recieved.status, recieved.statusDate, true, false);
                        }
                        else
                        {
                            female.SetHistoricalStatus(recieved.status, recieved.statusDate);
                        }
                    }
                }

                // Out-of-parlour feeds and day records are applied only from 1.3; days dated at or
                // before 1970-01-01 are skipped, and each remaining day overwrites the daily
                // record returned for its date.
                if ( recieved.version >= new Version( 1, 3))
                {
                    OutOfParlour oop = female.OutOfParlourFeed;
                    oop.FeedA = recieved.outOfParlourFeeds[0].daily;
                    oop.TotalFeedA = recieved.outOfParlourFeeds[0].total;
                    oop.FeedB = recieved.outOfParlourFeeds[1].daily;
                    oop.TotalFeedB = recieved.outOfParlourFeeds[1].total;


                    for (int i = 0; i < recieved.oopDayInfo.Length; i++)
                    {

                        MicroM5OOPDayInfo day = recieved.oopDayInfo[i];
                        if (day.date.CompareTo(new DateTime(1970, 1, 1)) > 0)
                        {
                            OutOfParlourDailyFeedRecord feedRecord = oop.GetDailyFeedRecord(day.date);
                            feedRecord.Visits = day.visits;
                            feedRecord.TotalVisitsLength = day.length;
                            feedRecord.FeedA = day.feed[0].daily;
                            feedRecord.UneatenFeedA = day.feed[0].uneaten;
                            feedRecord.FeedB = day.feed[1].daily;
                            feedRecord.UneatenFeedB = day.feed[1].uneaten;
                        }
                    }
                }
            }

            // Both dates are applied to males and females alike.
            animal.DateLastSeenByOutOfParlour = recieved.oopLastVisit;

            animal.DateLastSeenBySortGate = recieved.lastSorted;

            // Ends the change hold started when the animal was found or created.
            animal.EnableChanges();
        }

        /// <summary>
        /// Sets the bit when the warning is true and never clears bits, so callers start from a
        /// zero word.
        /// </summary>
        private void UpdateFlagField(ref ulong flag, MicroM5AnimalFlags bit, WarningFlag warning)
        {
            if (warning.IsTrue())
                flag |= (ulong)bit;
        }

        /// <summary>
        /// Packs the 60-byte layout used for controls older than 2.65: brand at 0-5, packed EID
        /// 6-13, unique ID 14-27, male byte 28, group 30, flags 32-39, in-parlour feed 40-43, total
        /// 44-47, out-of-parlour feeds A and B 48-55, lactation number 56 and the overwrite byte at
        /// 58.
        /// </summary>
        private void SendV101Animal(Animal animal)
        {
            byte[] record = new byte[60];
            record.Initialize();

            // Add brand
            byte[] brandBytes = Encoding.ASCII.GetBytes(animal.BrandNumber);
            // Brands of 6 bytes or fewer are copied from offset 0 and NUL-padded; longer ones keep
            // their last 6 bytes.
            if (brandBytes.Length <= MicroM5BrandLength)
                Array.Copy(brandBytes, record, brandBytes.Length);
            else
                Array.Copy(brandBytes, brandBytes.Length - MicroM5BrandLength, record, 0, MicroM5BrandLength);


            // Add EID, Unique ID
            Array.Copy(BitConverter.GetBytes(MicroM5Provider.CompressEID(animal.TagCode)), 0, record, 6, 8);
            Array.Copy(animal.ShortUniqueID.ToArray(), 0, record, 14, MicroM5UniqueIDLength);

            // Male Flag
            record[28] = (byte)((animal is MaleAnimal) ? 1 : 0);

            // Add Group ID
            record[30] = (byte)animal.Group.Number;

            // Males send a zero flags word in this layout, because every flag below is only set
            // for females.
            ulong flags = 0;
            if (animal is FemaleAnimal)
            {
                FemaleAnimal female = animal as FemaleAnimal;
                UpdateFlagField(ref flags, MicroM5AnimalFlags.HoldMilk, female.HoldMilk);
                // The heat bit here comes from the calendar status being InHeat, not from an alert
                // property.
                if (female.Status == CalendarStatus.InHeat)
                {
                    flags |= (ulong)MicroM5AnimalFlags.HeatAlert;
                }
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Mastitis_FrontLeft, female.MastitisFrontLeft);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Mastitis_FrontRight, female.MastitisFrontRight);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Mastitis_BackLeft, female.MastitisBackLeft);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Mastitis_BackRight, female.MastitisBackRight);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Test, female.TestMilk);
                if (female.SlowMilkerFlag)
                    flags |= (ulong)MicroM5AnimalFlags.SlowMilker;
                if (female.ManualMilkerFlag)
                    flags |= (ulong)MicroM5AnimalFlags.ManualMilker;
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Test, female.TestMilk);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.DamagedTeat_FrontLeft, female.ThreeQuarterCowFrontLeft);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.DamagedTeat_FrontRight, female.ThreeQuarterCowFrontRight);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.DamagedTeat_BackLeft, female.ThreeQuarterCowBackLeft);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.DamagedTeat_BackRight, female.ThreeQuarterCowBackRight);
                if (female.QuickSort)
                    flags |= (ulong)MicroM5AnimalFlags.QuickSort;
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagA, female.SortFlagA);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagB, female.SortFlagB);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagC, female.SortFlagC);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagD, female.SortFlagD);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagE, female.SortFlagE);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagF, female.SortFlagF);

                if (female.DumpMilkFlag)
                    flags |= (ulong)MicroM5AnimalFlags.DumpMilk;

                // Female-only fields stay zero for males.
                Array.Copy(BitConverter.GetBytes(female.OutOfParlourFeed.FeedA), 0, record, 48, 4);
                Array.Copy(BitConverter.GetBytes(female.OutOfParlourFeed.FeedB), 0, record, 52, 4);

                // skip speed milking

                record[56] = (byte)female.LactationNumber;
            }
            // Flags in BitConverter order, low byte first on little-endian hosts.
            Array.Copy(BitConverter.GetBytes(flags), 0, record, 32, 8);

            Array.Copy(BitConverter.GetBytes(animal.InParlourFeed), 0, record, 40, 4);
            Array.Copy(BitConverter.GetBytes(animal.TotalInParlourFeed), 0, record, 44, 4);

            // The overwrite byte is set for animals flagged for re-upload and for deleted animals.
            if (animal.MicroM5ReUploadFlag || animal.DataStatus == AnimalDataStatus.Deleted)
            {
                record[58] = (byte)1;
                // Overwrite flag, this allows data to be re-entered
                if (animal.DataStatus == AnimalDataStatus.Deleted)
                    Log.Information("MicroM5Provider: Delete Animal: " + animal.BrandNumber);
            }


            Send(MicroM5Commands.SetAnimal, record);
        }

        /// <summary>
        /// Packs the 70-byte layout for controls at 2.65 and later: brand 0-5, EID 6-13, unique ID
        /// 14-27, male byte 28, status byte 30, status date 32-39 in seconds since 1970, group 40,
        /// flags 42-49, in-parlour feed 50-53, total 54-57, out-of-parlour feeds A and B 58-65,
        /// lactation number 66, milkings per day 67 and the overwrite byte 68.
        /// </summary>
        private void SendV102Animal(Animal animal)
        {
            byte[] record = new byte[70];
            record.Initialize();

            // Add brand
            byte[] brandBytes = Encoding.ASCII.GetBytes(animal.BrandNumber);
            if (brandBytes.Length <= MicroM5BrandLength)
                Array.Copy(brandBytes, record, brandBytes.Length);
            else
                Array.Copy(brandBytes, brandBytes.Length - MicroM5BrandLength, record, 0, MicroM5BrandLength);


            // Add EID, Unique ID
            Array.Copy(BitConverter.GetBytes(MicroM5Provider.CompressEID(animal.TagCode)), 0, record, 6, 8);
            Array.Copy(animal.ShortUniqueID.ToArray(), 0, record, 14, MicroM5UniqueIDLength);

            // Male Flag
            record[28] = (byte)((animal is MaleAnimal) ? 1 : 0);

            ulong flags = 0;

            FemaleAnimal female = animal as FemaleAnimal;
            if (female != null)
            {
                record[30] = (byte)female.Status;
                // The status date goes out as whole seconds since 1970, with the fraction dropped.
                Array.Copy(BitConverter.GetBytes((ulong)female.InCalendarStatusDate.Subtract(new DateTime(1970, 1, 1)).TotalSeconds), 0, record, 32, 8);


                UpdateFlagField(ref flags, MicroM5AnimalFlags.HoldMilk, female.HoldMilk);
                // Before control version 3.23 the heat bit mirrors the InHeat status; from 3.23 it
                // carries the HeatAlert property instead, and HealthAlert is sent as well.
                if (microStatus.microVersion < new Version(3,23))
                {
                    if (female.Status == CalendarStatus.InHeat)
                    {
                        flags |= (ulong)MicroM5AnimalFlags.HeatAlert;
                    }
                }
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Mastitis_FrontLeft, female.MastitisFrontLeft);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Mastitis_FrontRight, female.MastitisFrontRight);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Mastitis_BackLeft, female.MastitisBackLeft);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Mastitis_BackRight, female.MastitisBackRight);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Test, female.TestMilk);
                if (female.SlowMilkerFlag)
                    flags |= (ulong)MicroM5AnimalFlags.SlowMilker;
                if (female.ManualMilkerFlag)
                    flags |= (ulong)MicroM5AnimalFlags.ManualMilker;
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Test, female.TestMilk);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.DamagedTeat_FrontLeft, female.ThreeQuarterCowFrontLeft);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.DamagedTeat_FrontRight, female.ThreeQuarterCowFrontRight);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.DamagedTeat_BackLeft, female.ThreeQuarterCowBackLeft);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.DamagedTeat_BackRight, female.ThreeQuarterCowBackRight);
                if (female.DumpMilkFlag)
                    flags |= (ulong)MicroM5AnimalFlags.DumpMilk;
                UpdateFlagField(ref flags, MicroM5AnimalFlags.VetFlag, female.VeterinaryAttention);
                UpdateFlagField(ref flags, MicroM5AnimalFlags.Colostrum, female.ColostrumFlag);

                if (microStatus.microVersion >= new Version(3, 23))
                {
                    if (female.HeatAlert)
                        flags |= (ulong)MicroM5AnimalFlags.HeatAlert;
                    if (female.HealthAlert)
                        flags |= (ulong)MicroM5AnimalFlags.HealthAlert;
                }

                Array.Copy(BitConverter.GetBytes(female.OutOfParlourFeed.FeedA), 0, record, 58, 4);
                Array.Copy(BitConverter.GetBytes(female.OutOfParlourFeed.FeedB), 0, record, 62, 4);

                // skip speed milking

                record[66] = (byte)female.LactationNumber;
            }
            else
            {
                MaleAnimal male = animal as MaleAnimal;
                // Males send their status byte only to controls at 3.48 or later; otherwise byte
                // 30 stays zero.
                if( male != null && microStatus.microVersion >= new Version(3,48) )
                {
                    record[30] = (byte)male.Status;
                }
            }

            // Quick sort and sort flags are read from the base Animal, so males send them too,
            // unlike the 60-byte layout where only females set them.
            if (animal.QuickSort)
                flags |= (ulong)MicroM5AnimalFlags.QuickSort;
            UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagA, animal.SortFlagA);
            UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagB, animal.SortFlagB);
            UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagC, animal.SortFlagC);
            UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagD, animal.SortFlagD);
            UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagE, animal.SortFlagE);
            UpdateFlagField(ref flags, MicroM5AnimalFlags.Sort_FlagF, animal.SortFlagF);

            // Add Group ID
            record[40] = (byte)animal.Group.Number;

             Array.Copy(BitConverter.GetBytes(flags), 0, record, 42, 8);

            Array.Copy(BitConverter.GetBytes(animal.InParlourFeed), 0, record, 50, 4);
            Array.Copy(BitConverter.GetBytes(animal.TotalInParlourFeed), 0, record, 54, 4);

            // Milkings per day of the animal's group, which the control receives alongside the
            // feed values.
            record[67] = animal.Group.MilkingsPerDay;


            // Deleted and re-upload animals carry the overwrite byte, and the log line tells the
            // two cases apart.
            if (animal.MicroM5ReUploadFlag || animal.DataStatus == AnimalDataStatus.Deleted)
            {
                record[68] = (byte)1;
                // Overwrite flag, this allows data to be re-entered
                if (animal.DataStatus == AnimalDataStatus.Deleted)
                    Log.Information("MicroM5Provider: Animal: " + animal.BrandNumber + " Deleted");
                else
                    Log.Information("MicroM5Provider: Animal: "+animal.BrandNumber + " Resent");
            }
            else
            {
                Log.Information("MicroM5Provider: Animal: " + animal.BrandNumber + " Uploaded");
            }


            Send(MicroM5Commands.SetAnimal, record);
        }

        /// <summary>
        /// Chooses the layout by control version: 2.65 and later get the 70-byte record, followed
        /// from 3.64 by a custom attentions frame when there is at least one attention to send;
        /// older controls get the 60-byte record.
        /// </summary>
        private void SendAnimal(Animal animal)
        {
            if (microStatus.microVersion >= new Version(2, 65))
            {

                SendV102Animal(animal);
                if( microStatus.microVersion >= new Version(3, 64) )
                {
                    SendAnimalCustomAttentions(animal);
                }
                
            }
            else
            {
                SendV101Animal(animal);
            }
        }
        struct MicroM5CustomAttention
        {
            public UInt32 animalOffsetInFile;
            MicroM5CustomAttentionTypes type;
            UInt64 flags;
            string text;
            DateTime start;
            DateTime end;
            byte milkings;
        }

        /// <summary>
        /// Bits of the 16-bit type word at the start of each custom attention entry.
        /// </summary>
        [Flags]
        enum MicroM5CustomAttentionTypes : ushort
        {
            Empty = 0x00, 
            InUse = 0x01,
            Enabled = 0x02,
            DateTime = 0x04,
            HasCustomText = 0x08,
            DisplayOnMicro = 0x10,
            DisplayOnMPCs = 0x20,
            LockupOnMPCs = 0x40,
            SortingFlag = 0x100,
            NextXMilkings = 0x200
        }

        struct MicroM5CustomAttentionsBlock
        {
            public string brand;
            public byte[] uniqueID;
            MicroM5CustomAttention[] attentions;
        }

        /// <summary>
        /// Builds the 938-byte custom attentions frame: brand at 0-5, unique ID at 6-19, then up to
        /// 20 entries of 45 bytes from offset 20. Twenty entries end at 20 + 20 × 45 = 920, leaving
        /// 18 trailing zero bytes.
        /// </summary>
        private void SendAnimalCustomAttentions(Animal animal)
        {
            byte[] record = new byte[938];
            record.Initialize();

            // Add brand
            byte[] brandBytes = Encoding.ASCII.GetBytes(animal.BrandNumber);
            if (brandBytes.Length <= MicroM5BrandLength)
                Array.Copy(brandBytes, record, brandBytes.Length);
            else
                Array.Copy(brandBytes, brandBytes.Length - MicroM5BrandLength, record, 0, MicroM5BrandLength);

            Array.Copy(animal.ShortUniqueID.ToArray(), 0, record, 6, MicroM5UniqueIDLength);

            int attentions = 0;
            int index = 20;
            // Walks the animal's history from the last element backwards, so entries are written
            // from the end of the history first.
            for( int i = animal.AnimalHistoryEventCollection.Count - 1; i >= 0; i-- )
            {
                CustomAttentionHistoryEvent c = animal.AnimalHistoryEventCollection[i] as CustomAttentionHistoryEvent;
                if (c != null)
                {
                    // Every entry is marked in use, enabled, with custom text, shown on the
                    // control and locking up on MPCs; the mode adds one more bit below.
                    MicroM5CustomAttentionTypes type = MicroM5CustomAttentionTypes.InUse | MicroM5CustomAttentionTypes.Enabled | MicroM5CustomAttentionTypes.HasCustomText | MicroM5CustomAttentionTypes.DisplayOnMicro | MicroM5CustomAttentionTypes.LockupOnMPCs;

                    // For NextXMilkings the count sent is what remains: each milking in the
                    // lactation curve starting at or after the attention's start uses one up, so 3
                    // milkings requested with 2 recorded since gives 1.
                    byte milkingCount = c.MilkingsCount;
                    switch( c.Mode)
                    {
                        case CustomAttentionHistoryEventMode.DontSendToParlour:
                            continue;
                        case CustomAttentionHistoryEventMode.NextXMilkings:
                            type |= MicroM5CustomAttentionTypes.NextXMilkings;
                            FemaleAnimal female = animal as FemaleAnimal;
                            if( female != null )
                            {
                                for( int j = female.MilkRecordings.LactationCurve.Count - 1; j >= 0 && milkingCount > 0; j-- )
                                {
                                    if (female.MilkRecordings.LactationCurve[j].StartTimeStamp >= c.StartTimeStamp)
                                    {
                                        milkingCount--;
                                    }
                                }
                            }   
                            break;
                        case CustomAttentionHistoryEventMode.DateControlled:
                            type |= MicroM5CustomAttentionTypes.DateTime;
                            break;
                    }

                    byte[] temp = BitConverter.GetBytes((ushort)type);
                    Array.Copy(temp, 0, record, index, temp.Length);
                    index += temp.Length;

                    // Eight zero bytes fill the per-entry flags field.
                    temp = BitConverter.GetBytes((UInt64)0);
                    Array.Copy(temp, 0, record, index, temp.Length);
                    index += temp.Length;

                    // The attention code takes at most 8 ASCII bytes: longer codes are cut and
                    // shorter ones are left NUL-padded.
                    byte[] attention = Encoding.ASCII.GetBytes(c.AttentionCode);
                    Array.Copy(attention, 0, record, index, Math.Min(8, attention.Length));
                    index += 8;

                    // Start and end times as UInt64 seconds since 1970.
                    temp = BitConverter.GetBytes((UInt64)c.StartTimeStamp.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                    Array.Copy(temp, 0, record, index, temp.Length);
                    index += temp.Length;

                    temp = BitConverter.GetBytes((UInt64)c.EndTimeStamp.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                    Array.Copy(temp, 0, record, index, temp.Length);
                    index += temp.Length;

                    record[index] = milkingCount;
                    index ++;

                    // Reserved
                    index += 10;

                    // Stops after 20 entries, which is all the frame has room for.
                    if (++attentions >= 20)
                        break;

                }
            }

            // The frame is sent only with at least one entry; its reply is left for the caller's
            // wait loop.
            if( attentions > 0 )
            {
                Log.Information("MicroM5Provider: Animal: " + animal.BrandNumber + " Uploaded");
                Send(MicroM5Commands.SetAnimalCustomAttentions, record);
            }
        }

        /// <summary>
        /// Recieve the event log from the currently connected host
        /// </summary>
        /// <param name="logEntries"></param>
        private bool RecieveEventLog(List<MicroM5LogEntry> logEntries)
        {
            // Receives the event log with the same growing buffer as the database download, saving
            // the raw bytes to MicroM5Log.BLG in the checked-in data folder and parsing entries
            // into logEntries as they arrive.
            int readIndex = 0;
            int uByteIndex = 0;

            uint totalReadCount = 0;
            uint recordSize = 0;
            byte[] buffer = new byte[1024 * 10];
            DateTime start = DateTime.Now;
            DateTime lastTimeStamp = DateTime.MinValue;
            int duplicateCount = 0;
            uint eventNumber = 0;
            using (FileStream fileStream = new FileStream(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.CheckedInData), "MicroM5Log.BLG"), FileMode.Create, FileAccess.Write))
            {

                // Keeps reading past the 20 second idle timeout while data is still waiting on the
                // socket; cancellation ends it either way.
                while ((DateTime.Now.Subtract(start).TotalSeconds < 20.0 || tcpSocket.Available > 0) && !Cancel)
                {
                    if (tcpSocket.Available > 0)
                    {
                        start = DateTime.Now;

                        int recieveCount = tcpSocket.Available;
                        // Expand buffer if we need to
                        while (recieveCount > buffer.Length - readIndex)
                        {

                            byte[] newBuffer = new byte[buffer.Length * 2];
                            Array.Copy(buffer, 0, newBuffer, 0, readIndex);
                            buffer = newBuffer;
                        }
                        int wrriten = tcpSocket.Receive(buffer, readIndex, recieveCount, SocketFlags.None);
                        fileStream.Write(buffer, readIndex, wrriten);
                        readIndex += wrriten;


                        if (recordSize == 0)
                        {
                            if (buffer[0] != 0x2 || buffer[1] != (byte)MicroM5Commands.GetEventLog)
                            {
                                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingLogError");
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                                return false;
                            }

                            recordSize = BitConverter.ToUInt32(buffer, 2);

                            if (recordSize == 0)
                            {
                                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingLogError");
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                                return false;
                            }

                            recordSize += 6;
                            // Log entries start right after the 6-byte header.
                            uByteIndex = 6;
                            Log.Information("MicroM5Provider: Command reports log is {size} bytes", recordSize);
                        }


                        // An entry needs at least 20 bytes: the id, version, 8-byte time, source,
                        // event id and length words, plus the 2-byte terminator.
                        int minimumEntrySize = 20;
                        while (!Cancel)
                        {
                            if (readIndex - uByteIndex < minimumEntrySize)
                                break;
                            int entryStart = uByteIndex;
                            // Get command ID
                            uint commandID = BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;
                            // Id 0x2FF skips 26 more bytes without creating an entry; any other id
                            // apart from 0 only moves on past its two bytes.
                            if (commandID == 0x2FF)
                            {
                                // done
                                uByteIndex += 26;
                            }
                            else if (commandID == 0)
                            {
                                MicroM5LogEntry entry = new MicroM5LogEntry();
                                entry.Version = BitConverter.ToUInt16(buffer, uByteIndex);
                                uByteIndex += 2;

                                try
                                {
                                    var time = BitConverter.ToUInt64(buffer, uByteIndex);
                                    entry.TimeStamp = new DateTime(1970, 1, 1).AddSeconds(time);
                                    // Entries sharing a second get 1, 2, 3 and so on milliseconds
                                    // added, so three entries in the same second become .000, .001
                                    // and .002 and keep their order.
                                    if (entry.TimeStamp == lastTimeStamp)
                                    {
                                        duplicateCount += 1;
                                        entry.TimeStamp = entry.TimeStamp.AddMilliseconds(duplicateCount );
                                    }
                                    else
                                    {
                                        lastTimeStamp = entry.TimeStamp;
                                        duplicateCount = 0;
                                    }
                                }
                                catch (ArgumentOutOfRangeException)
                                {
                                }
                                uByteIndex += 8;

                                entry.Source = BitConverter.ToUInt16(buffer, uByteIndex);
                                uByteIndex += 2;

                                entry.EventID = BitConverter.ToUInt16(buffer, uByteIndex);
                                uByteIndex += 2;

                                entry.EntryLength = BitConverter.ToUInt16(buffer, uByteIndex);
                                uByteIndex += 2;

                                // Entry text runs until the UInt16 value 0x0A0D, which matches the
                                // bytes 0x0D then 0x0A on a little-endian host.
                                var end = UInt16.Parse("0A0D", System.Globalization.NumberStyles.HexNumber);
                                bool fail = true;
                                int entryIndex = uByteIndex;
                                // Scans byte by byte. Reaching the received end without a
                                // terminator rewinds to the entry start, so the whole entry is
                                // parsed again once more data arrives.
                                while ((uByteIndex + 2) < buffer.Length)
                                {
                                    var newEndTime = BitConverter.ToUInt16(buffer, uByteIndex);
                                    if (newEndTime == end)
                                    {
                                        fail = false;
                                        break;
                                    }
                                    uByteIndex += 1;

                                    if (uByteIndex >= readIndex)
                                        break;
                                }


                                if (fail)
                                {
                                    uByteIndex = entryStart;

                                    break;
                                }
                                else
                                {
                                    // The text excludes the terminator, which is skipped next.
                                    entry.Entry = Encoding.ASCII.GetString(buffer, entryIndex, uByteIndex - entryIndex);
                                    uByteIndex += 2;

                                    // Entries are numbered from 1 in the order they are parsed
                                    // during this download.
                                    entry.EventNumber = ++eventNumber;

                                    logEntries.Add(entry);
                                }

                            }
                        }


                        // Completion and progress count bytes received against the header's size
                        // plus 6.
                        totalReadCount += (uint)wrriten;
                        if (totalReadCount >= recordSize)
                        {
                            return true;
                        }
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingLog"), (int)totalReadCount, (int)recordSize));
                    }

                    Thread.Sleep(100);
                }
                fileStream.Flush();
                fileStream.Close();
            }

            ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingLogError");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }

        /// <summary>
        /// Replaced by a new list on each DownloadEventLog call and filled as the log is parsed, so
        /// a failed download leaves whatever entries were parsed before the failure.
        /// </summary>
        public List<MicroM5LogEntry> EventLogEntries
        {
            get;
            private set;
        }

        /// <summary>
        /// Requests the event log and parses it into EventLogEntries; the connection is closed at
        /// the end only if this call opened it.
        /// </summary>
        public bool DownloadEventLog()
        {
            bool isConnected = IsConnected;
            if (!isConnected)
            {
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }
            }


            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingSettings")));
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingList")));

            try
            {
                EventLogEntries = new List<MicroM5LogEntry>();

                // The request carries a single zero byte as its payload.
                Send(MicroM5Commands.GetEventLog, new byte[1]);

                if (RecieveEventLog(EventLogEntries))
                {
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadComplete"), 1, 1));
                    return true;
                }
                else
                {
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_Failed"), 0, 0));
                    return false;
                }
            }
            catch( Exception ex)
            {
                Log.Error("MicroM5Provider: Failed to download the event log from the TELLETIA Micro M5 Control. Exception: {Exception}" , ex);
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_Failed"), 0, 0));
                return false;
            }
            finally
            {
                if (!isConnected)
                    Disconnect();
            }
        }


        #endregion

        #region MicroM5 Controls
        /// <summary>
        /// Settings for the MicroM5 Control
        /// </summary>
        public MicroM5ControlSettings MicroM5ControlSettings
        {
            get;
            set;
        }

        /// <summary>
        /// ParlourType and Stalls decide which rotary stall and feeder calibration requests are
        /// made after the main settings blocks.
        /// </summary>
        public MicroM5ParlourSettings MicroM5ControlParlourSettings
        {
            get;
            set;
        }

        public MicroM5ParlourFeedingSettings MicroM5ControlFeedingSettings
        {
            get;
            set;
        }
        public MicroM5SortingSettings MicroM5ControlSortingSettings
        {
            get;
            set;
        }

        public MicroM5OutOfParlourSettings MicroM5ControlOutOfParlourSettings
        {
            get;
            set;
        }

        /// <summary>
        /// One entry per rotary stall in stall order, uploaded back in the same order.
        /// </summary>
        public List<MicroM5RotaryStallInfo> MicroM5ControlRotaryStallInfo
        {
            get;
            set;
        }

        /// <summary>
        /// One entry per stall and face pair listed by DownloadParlourFeederCalibration.
        /// </summary>
        public List<MicroM5ParlourFeedingCalibration> MicroM5ControlParlourFeedingCalibration
        {
            get;
            set;
        }

        /// <summary>
        /// Requests rotary stall info for stalls 1 to Stalls[1] of the downloaded parlour settings,
        /// adding one entry per stall, so the parlour settings must be downloaded first. Each reply
        /// is awaited for up to 10 seconds, and a timeout on any stall fails the whole call.
        /// </summary>
        private bool DownloadRotaryStallData()
        {
            MicroM5ControlRotaryStallInfo = new List<MicroM5RotaryStallInfo>();

            if (iIsConnected == true)
            {
                DateTime start;
                bool foundSettings = false;
                int stall = 1;
                // With a count of zero no requests are made, and the check at the end still
                // reports success.
                int max = MicroM5ControlParlourSettings.Stalls[1];
                for (; stall <= max; stall++)
                {
                    foundSettings = false;
                    for (int retry = 0; retry < 10 && foundSettings == false; retry++)
                    {
                        start = DateTime.Now;
                        Send(MicroM5Commands.GetRotaryParlourStallInfo, new byte[] { (byte)stall });
                        int readPosition = 0;
                        byte[] buffer = new byte[1024];
                        while (foundSettings == false)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            int rdCount = tcpSocket.Available;
                            if (rdCount > 0)
                            {
                                if (rdCount > buffer.Length)
                                    rdCount = buffer.Length;

                                readPosition = tcpSocket.Receive(buffer, rdCount, SocketFlags.None);

                                // The payload starts at offset 6 and is bounded by the bytes
                                // returned by this single Receive.
                                if (buffer[0] == 0x2 && buffer[1] == (byte)MicroM5Commands.GetRotaryParlourStallInfo)
                                {
                                    Int32 recordSize = BitConverter.ToInt32(buffer, 2);

                                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingSettings"), stall, max));
                                    MicroM5ControlRotaryStallInfo.Add(new MicroM5RotaryStallInfo(buffer, 6, readPosition));
                                    foundSettings = true;
                                }
                            }

                            TimeSpan duration = DateTime.Now.Subtract(start);
                            if (duration.TotalSeconds >= 10.0)
                            {
                                return false;
                            }

                            Thread.Sleep(100);
                        }
                    }

                    if (foundSettings == false)
                    {
                        return false;
                    }
                }

                // With no stalls to ask for there is nothing to get
                return stall > max && (foundSettings || max == 0);
            }
            return false;
        }

        /// <summary>
        /// Builds the list of stall and face pairs from the parlour type and stall counts, then
        /// requests calibration for each pair in turn. A swing-over herringbone with Stalls[0] = 2
        /// and Stalls[1] = 3 asks for (1,0), (2,0), (1,1), (2,1), (3,1); rotary and no-parlour
        /// types return true at once.
        /// </summary>
        private bool DownloadParlourFeederCalibration()
        {
            MicroM5ControlParlourFeedingCalibration = new List<MicroM5ParlourFeedingCalibration>();

            if (iIsConnected == true)
            {

                DateTime start;
                bool foundSettings = false;


                // Generate list of stall numbers to download calibration present


                List<Tuple<byte, byte>> stallsToGet = new List<Tuple<byte, byte>>();

                // A parlour type not named below leaves the list empty, so the loop runs zero
                // times and foundSettings stays false.
                switch (MicroM5ControlParlourSettings.ParlourType)
                {
                    case PARLOUR_TYPE.PARLOUR_TYPE_TRIGON:
                        {
                            for (byte face = 0; face < 3; ++face)
                            {
                                for (int stall = 1; stall <= MicroM5ControlParlourSettings.Stalls[face]; ++stall)
                                    stallsToGet.Add(new Tuple<byte, byte>((byte)stall, face));
                            }
                        }
                        break;
                    case PARLOUR_TYPE.PARLOUR_TYPE_HERRINGBONE_SWING_OVER:
                    case PARLOUR_TYPE.PARLOUR_TYPE_HERRINGBONE_DOUBLED_UP:
                        {
                            for (byte face = 0; face < 2; ++face)
                            {
                                for (int stall = 1; stall <= MicroM5ControlParlourSettings.Stalls[face]; ++stall)
                                    stallsToGet.Add(new Tuple<byte, byte>((byte)stall, face));
                            }
                        }
                        break;
                    case PARLOUR_TYPE.PARLOUR_TYPE_SINGLE_SIDED_HERRINGBONE:
                    case PARLOUR_TYPE.PARLOUR_TYPE_ABREAST:
                        {
                            for (int stall = 1; stall <= MicroM5ControlParlourSettings.Stalls[0]; ++stall)
                                stallsToGet.Add(new Tuple<byte, byte>((byte)stall, 0));
                        }
                        break;
                    case PARLOUR_TYPE.PARLOUR_TYPE_NONE:
                    case PARLOUR_TYPE.PARLOUR_TYPE_ROTARY:
                        return true; // Nothing to get
                }

                for (int i = 0; i < stallsToGet.Count; ++i)
                {
                    var data = stallsToGet[i];

                    foundSettings = false;
                    for (int retry = 0; retry < 10 && foundSettings == false; retry++)
                    {
                        start = DateTime.Now;
                        // Payload: the stall number, then the face index.
                        Send(MicroM5Commands.GetParlourFeederCalibration, new byte[] { data.Item1, data.Item2 });
                        int readPosition = 0;
                        byte[] buffer = new byte[1024];
                        while (foundSettings == false)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            int rdCount = tcpSocket.Available;
                            if (rdCount > 0)
                            {
                                if (rdCount > buffer.Length)
                                    rdCount = buffer.Length;

                                readPosition = tcpSocket.Receive(buffer, rdCount, SocketFlags.None);

                                if (buffer[0] == 0x2 && buffer[1] == (byte)MicroM5Commands.GetParlourFeederCalibration)
                                {
                                    Int32 recordSize = BitConverter.ToInt32(buffer, 2);
                                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingSettings"), i, stallsToGet.Count ));
                                    MicroM5ControlParlourFeedingCalibration.Add(new MicroM5ParlourFeedingCalibration(buffer, 6, readPosition));
                                    foundSettings = true;
                                }
                            }

                            TimeSpan duration = DateTime.Now.Subtract(start);
                            if (duration.TotalSeconds >= 10.0)
                            {
                                return false;
                            }

                            Thread.Sleep(100);
                        }
                    }

                    if (foundSettings == false)
                    {
                        return false;
                    }
                }
                
                // True only when the last pair got its reply; any earlier failure has already
                // returned false.
                return foundSettings;
            }
            return false;
        }

        /// <summary>
        /// Fetches the five settings blocks in order, then rotary stall info, then feeder
        /// calibration when a non-rotary parlour has feeding enabled. Any block failing after its
        /// attempts ends the call with false. Needs control version 3.4, and the connection is
        /// closed at the end only if this call opened it.
        /// </summary>
        public bool DownloadMicroM5ControlSettings()
        {
            bool isConnected = IsConnected;
            // The settings object is reset before connecting, so even a failed call leaves fresh
            // defaults.
            MicroM5ControlSettings = new MicroM5ControlSettings();
            if (!IsConnected)
            {
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl");
                    OnProgressChanged( new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }
            }

            Version requiredVersion = new Version(3, 4);
            if (microStatus.microVersion < requiredVersion)
            {
                Log.Error("MicroM5Provider: Failed to download settings from the TELLETIA Micro M5 Control as the controls version does not support settings download. Control version: {0} Required Version: {1}", microStatus.microVersion, requiredVersion);
                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_ControlVersionError", microStatus.microVersion, requiredVersion);
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_Failed"), 0, 0));
                return false;
            }

            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingSettings")));

            try
            {
                // The order matters: the parlour and feeding settings fetched here are read by the
                // rotary and calibration steps after the loop.
                var commands = new List<MicroM5Commands>(new MicroM5Commands[] {
                    MicroM5Commands.GetMicroSettings,
                    MicroM5Commands.GetParlourSettings,
                    MicroM5Commands.GetParlourFeedingSettings,
                    MicroM5Commands.GetSortingSettings,
                    MicroM5Commands.GetOutOfParlourSettings
                });

                DateTime start;
                int stepCount = 0;
                bool foundSettings = false;
                foreach (var command in commands)
                {
                    foundSettings = false;
                    for (int retry = 0; retry < 10 && foundSettings == false; retry++)
                    {
                        // Each attempt has its own ten seconds
                        start = DateTime.Now;
                        Send(command);
                        int readPosition = 0;
                        byte[] buffer = new byte[1024 * 10];
                        while (foundSettings == false)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            int rdCount = tcpSocket.Available;
                            if (rdCount > 0)
                            {
                                if (rdCount > buffer.Length - readPosition)
                                    rdCount = buffer.Length - readPosition;

                                // Bytes accumulate in the buffer until the whole block is in, so a
                                // 300-byte block needs readPosition of at least 306.
                                readPosition += tcpSocket.Receive(buffer, readPosition, rdCount, SocketFlags.None);

                                // More than the 6 header bytes must have arrived before the header
                                // is read.
                                if( readPosition > 6 )
                                {
                                    if (buffer[0] == 0x2 && buffer[1] == (byte)command)
                                    {
                                        int recordSize = BitConverter.ToInt32(buffer, 2);
                                        // The size is read as a signed value, and a negative size
                                        // never completes.
                                        if (recordSize >= 0 && readPosition - 6 >= recordSize)
                                        {
                                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingSettings"), ++stepCount, commands.Count));
                                            foundSettings = true;
                                            // Each block type is parsed by its own settings class
                                            // from offset 6.
                                            switch (command)
                                            {
                                                case MicroM5Commands.GetMicroSettings:
                                                    this.MicroM5ControlSettings = new MicroM5ControlSettings(buffer, 6, recordSize);
                                                    break;
                                                case MicroM5Commands.GetParlourSettings:
                                                    MicroM5ControlParlourSettings = new MicroM5ParlourSettings(buffer, 6, recordSize);
                                                    break;
                                                case MicroM5Commands.GetParlourFeedingSettings:
                                                    MicroM5ControlFeedingSettings = new MicroM5ParlourFeedingSettings(buffer, 6, recordSize);
                                                    break;
                                                case MicroM5Commands.GetSortingSettings:
                                                    MicroM5ControlSortingSettings = new MicroM5SortingSettings(buffer, 6, recordSize);
                                                    break;
                                                case MicroM5Commands.GetOutOfParlourSettings:
                                                    MicroM5ControlOutOfParlourSettings = new MicroM5OutOfParlourSettings(buffer, 6, recordSize);
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }

                            TimeSpan duration = DateTime.Now.Subtract(start);
                            if (duration.TotalSeconds >= 10.0)
                            {
                                // Ten seconds without a complete reply ends this attempt, and the
                                // retry loop sends the request again with a fresh buffer.
                                break;
                            }

                            Thread.Sleep(100);
                        }
                    }

                    // The first block that never arrives stops the remaining blocks.
                    if (foundSettings == false)
                        break;
                }

                if (!foundSettings)
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_Failed");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }


                if (!DownloadRotaryStallData())
                    return false;


                // A parlour type of 0 and a rotary parlour both skip feeder calibration, as does a
                // parlour with feeding disabled.
                if ((ushort)MicroM5ControlParlourSettings.ParlourType != 0 && MicroM5ControlParlourSettings.ParlourType != PARLOUR_TYPE.PARLOUR_TYPE_ROTARY
                    && MicroM5ControlFeedingSettings.EnableFeeding == true)
                {
                    return DownloadParlourFeederCalibration();
                }
                
                return true;
            }
            catch( Exception ex )
            {
                Log.Error("MicroM5Provider: Failed to download settings from the TELLETIA Micro M5 Control. Exception: {Exception}", ex );
                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_Failed");
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                return false;
            }
            finally
            {
                if (!isConnected)
                    Disconnect();
            }
        }

        /// <summary>
        /// Sends the five settings blocks, then every rotary stall entry, then feeder calibration
        /// entries when a non-rotary parlour has feeding enabled. Each block waits for an echo of
        /// its command, with up to 10 attempts of 10 seconds, and the first block never
        /// acknowledged stops the upload. The blocks are whatever the settings properties hold,
        /// normally from DownloadMicroM5ControlSettings.
        /// </summary>
        public bool UploadMicroM5ControlSettings()
        {
            bool isConnected = IsConnected;
            if (!IsConnected)
            {
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0 ));
                    return false;
                }
            }

            // Settings upload needs control version 2.60, a lower version than download requires.
            Version requiredVersion = new Version(2, 60);
            if (microStatus.microVersion < requiredVersion)
            {
                Log.Error("MicroM5Provider: Failed to upload settings to the TELLETIA Micro M5 Control as the controls version does not support settings download. Control version: {0} Required Version: {1}", microStatus.microVersion, requiredVersion);
                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_ControlVersionError", microStatus.microVersion, requiredVersion);
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_Failed"), 0, 0));
                return false;
            }

            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_UploadingSettings")));

            try
            {
                List<Tuple<MicroM5Commands,MicroM5SettingsBase>>  commands = new List<Tuple<MicroM5Commands, MicroM5SettingsBase>>(new[] {
                    new Tuple<MicroM5Commands, MicroM5SettingsBase>(MicroM5Commands.SetMicroSettings, MicroM5ControlSettings),
                    new Tuple<MicroM5Commands, MicroM5SettingsBase>(MicroM5Commands.SetParlourSettings, MicroM5ControlParlourSettings),
                    new Tuple<MicroM5Commands, MicroM5SettingsBase>(MicroM5Commands.SetParlourFeedingSettings, MicroM5ControlFeedingSettings),
                    new Tuple<MicroM5Commands, MicroM5SettingsBase>(MicroM5Commands.SetSortingSettings, MicroM5ControlSortingSettings),
                    new Tuple<MicroM5Commands, MicroM5SettingsBase>(MicroM5Commands.SetOutOfParlourSettings, MicroM5ControlOutOfParlourSettings)
                });

                // Rotary Stall data
                foreach( MicroM5RotaryStallInfo stall in MicroM5ControlRotaryStallInfo )
                {
                    // One frame per rotary stall entry, in list order.
                    commands.Add(new Tuple<MicroM5Commands, MicroM5SettingsBase>(MicroM5Commands.SetRotaryParlourStallInfo, stall));
                }

                if ((ushort)MicroM5ControlParlourSettings.ParlourType != 0 && MicroM5ControlParlourSettings.ParlourType != PARLOUR_TYPE.PARLOUR_TYPE_ROTARY
                        && MicroM5ControlFeedingSettings.EnableFeeding == true)
                {
                    foreach (MicroM5ParlourFeedingCalibration exit in MicroM5ControlParlourFeedingCalibration)
                    {
                        commands.Add(new Tuple<MicroM5Commands, MicroM5SettingsBase>(MicroM5Commands.SetParlourFeederCalibration, exit));
                    }
                }

                DateTime start;
                int stepCount = 0;
                bool success = false;
                foreach (var command in commands)
                {
                    success = false;
                    for (int retry = 0; retry < 10 && success == false; retry++)
                    {
                        // Each attempt has its own ten seconds
                        start = DateTime.Now;
                        // Each block serialises itself through ToArray; the reply is only checked
                        // for 0x2 and the echoed command.
                        Send(command.Item1, command.Item2.ToArray() );
                        byte[] buffer = new byte[1024 * 10];
                        while (success == false)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            int recieveCount = tcpSocket.Available;
                            if (recieveCount > 0)
                            {
                                if (recieveCount > buffer.Length)
                                    recieveCount = buffer.Length;

                                tcpSocket.Receive(buffer, recieveCount, SocketFlags.None);

                                if (buffer[0] == 0x2 && buffer[1] == (byte)command.Item1)
                                {
                                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_UploadingSettings"), ++stepCount, commands.Count));
                                    success = true;
                                }
                            }

                            TimeSpan duration = DateTime.Now.Subtract(start);
                            if (duration.TotalSeconds >= 10.0)
                            {
                                break;
                            }

                            Thread.Sleep(100);
                        }
                    }

                    // The first block that is never acknowledged stops the remaining ones, and
                    // success then stays false.
                    if (success == false)
                        break;
                }

                if (!success)
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_Failed");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }

                return true;
            }
            catch( Exception ex )
            {
                Log.Error("MicroM5Provider: Failed to download settings from the TELLETIA Micro M5 Control. Exception: {Exception}",ex );
                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_Failed");
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                return false;
            }
            finally
            {
                if (!isConnected)
                    Disconnect();
            }
        }
        #endregion
        #region OOP Attentions

        /// <summary>
        /// Finds an animal by its 14-byte unique ID and yields null and false when no animal has
        /// it, which makes animal-linked attentions be dropped.
        /// </summary>
        private bool TryGetAnimalFromUniqueID(byte[] unique, out Animal animal)
        {
            ShortUniqueID id = ShortUniqueID.FromArray(unique);
            int index = iAnimalCollection.IndexOf(id);
            if (index != -1)
            {
                animal = iAnimalCollection[index];
                return true;
            }
            animal = null;
            return false;
        }

        /// <summary>
        /// Turns a parsed out-of-parlour attention into an attention object of the matching kind.
        /// Empty and unknown types give null, as do animal-linked types whose animal is not found;
        /// non-null results get the out-of-parlour source and the record's timestamp.
        /// </summary>
        private AttentionBase RecieveOOPAttention(MicroM5OOPAttention attention)
        {
            AttentionBase toReturn = null;

            Animal animal;
            switch (attention.attentionType)
            {
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__EMPTY:
                    return null;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__INTERFACE_ERROR:
                    toReturn = new SystemInterfaceAttention() { BoardNumber = (int)attention.board };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__FEEDER_ERROR:
                    // The stall number comes from the board and the low two bits of stall, so
                    // board 3 with stall bits 2 gives (3 - 1) × 4 + 2 + 1 = 11. Bit 0x80 of stall
                    // selects feeder group B, otherwise A.
                    toReturn = new StallFeederAttention() { FeederError = (FeederErrorType)attention.extra, BoardNumber = (int)attention.board, StallNumber = ((attention.board - 1) * 4) + (attention.stall & 0x03) + 1, FeederGroup = ((attention.stall & 0x80) == 0x80 ? 'B' : 'A') };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__ANTENNA_ERROR:
                    toReturn = new StallAntennaAttention() { StallNumber = attention.stall };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__READER_MISSING:
                    toReturn = new SystemReaderMissingAttention() { BoardNumber = (int)attention.board };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__READER_MUX_INPUT_ERROR:
                    toReturn = new SystemReaderMuxAttention() { BoardNumber = (int)attention.board };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__INTERFACE_MISSING:
                    toReturn = new SystemInterfaceMissingAttention() { BoardNumber = (int)attention.board };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__INTERFACE_FOR_STALL_MISSING:
                    toReturn = new StallInterfaceMissingAttention() { StallNumber = attention.stall };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__UNLINKED_ANIMAL:
                    toReturn = new StallUnlinkedTagAttention() { StallNumber = attention.stall, TagCode = MicroM5Provider.UncompressEID(attention.tag) };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__NO_VISITS_BY_ANIMAL:
                    if (TryGetAnimalFromUniqueID(attention.animalUniqueID, out animal))
                    {
                        toReturn = new AnimalNoVisitsAttention() { Animal = animal };
                    }
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__HIGH_VISIT_COUNT_BY_ANIMAL:
                    if (TryGetAnimalFromUniqueID(attention.animalUniqueID, out animal))
                    {
                        toReturn = new AnimalHighVisitCountAttention() { Animal = animal };
                    }
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__HIGH_VISIT_LENGTH_BY_ANIMAL:
                    if (TryGetAnimalFromUniqueID(attention.animalUniqueID, out animal))
                    {
                        toReturn = new AnimalHighVisitLengthAttention() { Animal = animal };
                    }
                    break;

                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__NO_VISITS_TO_STALL:
                    toReturn = new StallNoVisitsAttention() { StallNumber = attention.stall };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__UNEATEN_FEED:
                    if (TryGetAnimalFromUniqueID(attention.animalUniqueID, out animal))
                    {
                        // The feeder group is the extra word cast to a char.
                        toReturn = new AnimalUneatenFeedAttention() { Animal = animal, Value = attention.feed, FeederGroup = (char)attention.extra };
                    }
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__FEED_BIN_LOW:
                    toReturn = new SystemLowFeedSupply() { Value = attention.feed, FeederGroup = (char)attention.extra };
                    break;
                case OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__PERIOD_MAXIMUM_FEED_REACHED:
                    if (TryGetAnimalFromUniqueID(attention.animalUniqueID, out animal))
                    {
                        toReturn = new AnimalMaximumPeriodFeedAttention() { Animal = animal, Value = attention.feed, FeederGroup = (char)attention.extra };
                    }
                    break;

                default:
                    return null;
            }

            if( toReturn != null)
            {
                toReturn.Source = AttentionSource.OutOfParlour;
                toReturn.TimeStamp = attention.timeStamp;
            }
            return toReturn;
        }

        /// <summary>
        /// Receives the attentions list into a growing buffer with a 20 second idle timeout and
        /// parses each record into attentions. Records start at offset 22: 0x2FF marks a 42-byte
        /// record (46 bytes from version 0x101), 0x1FF an end block of 16 bytes, and anything else
        /// moves the parser on by one byte.
        /// </summary>
        private bool RecieveOOPAttentionsList(List<AttentionBase> attentions)
        {
            int readIndex = 0;
            int uByteIndex = 0;
            uint recordSize = 0;
            byte[] buffer = new byte[1024 * 1024];
            DateTime start = DateTime.Now;
            DateTime lastTimeStamp = DateTime.MinValue;
            int duplicateCount = 0;
            while (DateTime.Now.Subtract(start).TotalSeconds < 20.0 && !Cancel)
            {
                Thread.Sleep(10);

                if (tcpSocket.Available > 0)
                {
                    start = DateTime.Now;

                    int recieveCount = tcpSocket.Available;
                    // Expand buffer if we need to
                    while (recieveCount > buffer.Length - readIndex)
                    {

                        byte[] newBuffer = new byte[buffer.Length * 2];
                        Array.Copy(buffer, 0, newBuffer, 0, readIndex);
                        buffer = newBuffer;
                    }

                    int wrriten = tcpSocket.Receive(buffer, readIndex, recieveCount, SocketFlags.None);
                    readIndex += wrriten;

                    if (recordSize == 0)
                    {
                        if (buffer[0] != 0x2 || buffer[1] != (byte)MicroM5Commands.GetOutOfParlourAttentionsList)
                        {
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError"), 0, 0));
                            return false;
                        }

                        recordSize = BitConverter.ToUInt32(buffer, 2);

                        if (recordSize == 0)
                        {
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError"), 0, 0));
                            return false;
                        }

                        recordSize += 6;
                        uByteIndex = 22;
                    }

                    int minimumEntrySize = 42;
                    while (!Cancel)
                    {
                        // Check to see if there are enough unread bytes to continue processing
                        if (readIndex - uByteIndex < minimumEntrySize)
                            break;

                        int entryStart = uByteIndex;

                        // Get command ID
                        ushort commandID = BitConverter.ToUInt16(buffer, uByteIndex);
                        uByteIndex += 2;

                        if (commandID == 0x1FF)
                        {
                            // Done, wait for the timeout
                            uByteIndex += 14;
                        }
                        else if (commandID == 0x2FF)
                        {
                            MicroM5OOPAttention r = new MicroM5OOPAttention();
                            r.version = BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;

                            // Version 0x101 records carry 4 more bytes before the end marker; if
                            // they have not all arrived yet the parse rewinds to the record start
                            // and waits.
                            if (r.version >= 0x101 && readIndex - entryStart < minimumEntrySize + 4)
                            {
                                uByteIndex = entryStart;
                                break;
                            }

                            r.offset = BitConverter.ToUInt32(buffer, uByteIndex);
                            uByteIndex += 4;

                            try
                            {
                                var time = BitConverter.ToUInt64(buffer, uByteIndex);
                                r.timeStamp = new DateTime(1970, 1, 1).AddSeconds(time);
                                // Same millisecond spreading as the event log, so attentions
                                // sharing a second keep distinct, ordered timestamps.
                                if (r.timeStamp == lastTimeStamp)
                                {
                                    duplicateCount += 1;
                                    r.timeStamp = r.timeStamp.AddMilliseconds(duplicateCount);
                                }
                                else
                                {
                                    lastTimeStamp = r.timeStamp;
                                    duplicateCount = 0;
                                }
                            }
                            catch(ArgumentOutOfRangeException )
                            {
                            }
                            uByteIndex += 8;

                            r.attentionType = (OOP_ATTENTION_TYPE)BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;

                            r.stall = buffer[uByteIndex];
                            uByteIndex++;

                            r.board = buffer[uByteIndex];
                            uByteIndex++;
                            r.extra = BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;

                            // Unlinked-animal records hold an 8-byte tag at the start of the
                            // 14-byte ID field, while the others hold a unique ID; either way 14
                            // bytes are skipped.
                            if (r.attentionType == OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__UNLINKED_ANIMAL)
                            {
                                r.tag = BitConverter.ToUInt64(buffer, uByteIndex);
                            }
                            else
                            {
                                r.animalUniqueID = new byte[MicroM5UniqueIDLength];
                                Array.Copy(buffer, uByteIndex, r.animalUniqueID, 0, MicroM5UniqueIDLength);
                            }
                            uByteIndex += MicroM5UniqueIDLength;

                            r.feed = BitConverter.ToSingle(buffer, uByteIndex);
                            uByteIndex += 4;

                            if (r.version >= 0x101)
                            {
                                uByteIndex += 4;
                            }

                            // Get end of report marker
                            ushort eofCheck = BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;
                            // A record whose end marker is not 0x0D0A is dropped, and parsing
                            // continues after it.
                            if (eofCheck == 0x0D0A)
                            {
                                AttentionBase temp = RecieveOOPAttention(r);

                                if (temp != null)
                                    attentions.Add(temp);
                            }
                        }
                        else
                        {
                            uByteIndex--;
                        }
                    }

                    // Complete once the received bytes reach the header's size plus 6.
                    if (readIndex >= recordSize)
                    {
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingOOPAttentionsList"), 1, 1));
                        return true;
                    }
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingOOPAttentionsList"), readIndex, (int)recordSize));
                }
            }

            return false;
        }

        public bool DownloadOOPAttentionsList()
        {
            // Remembers whether the caller was connected, so the finally block only closes a
            // connection opened here.
            bool isConnected = iIsConnected;
            if (!iIsConnected)
            {
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }
            }
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingOOPAttentionsList")));

            try
            {
                // Clear out yesterday and earlier worth of attentions
                iAnimalCollection.AttentionCollection.Clear(AttentionSource.OutOfParlour, DateTime.Now.AddDays(-1).Date);
                int i;

                // Request most recent day first for speed, then previous days that havent previously been seen
                for (i = 0; i < 10; i++)
                {
                    List<AttentionBase> attentions = new List<AttentionBase>();

                    // The first request carries the payload byte 1; the later request differs only
                    // in carrying a zero byte.
                    Send(MicroM5Commands.GetOutOfParlourAttentionsList, new byte[]{1});
                    if (RecieveOOPAttentionsList(attentions))
                    {
                        iAnimalCollection.AttentionCollection.AddRange(attentions);
                        break;
                    }
                }

                // The second request runs only if the first one succeeded; ten failures of either
                // report failure.
                if (i < 10)
                {
                    iAnimalCollection.AttentionCollection.Clear(AttentionSource.OutOfParlour, DateTime.Now.Date);
                    for (i = 0; i < 10; i++)
                    {
                        List<AttentionBase> attentions = new List<AttentionBase>();

                        Send(MicroM5Commands.GetOutOfParlourAttentionsList, new byte[1]);
                        if (RecieveOOPAttentionsList(attentions))
                        {
                            iAnimalCollection.AttentionCollection.AddRange(attentions);

                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadComplete"), 1, 1));
                            return true;
                        }
                    }
                }

                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_Failed");
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                return false;
            }
            catch (Exception e)
            {
                Log.Error("MicroM5Provider: Failed to download attentions from the TELLETIA Micro M5 Control. Exception: {Exception}", e);
                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_Failed");
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                return false;
            }
            finally
            {
                // Closes only a connection opened by this call, and only if it is still open.
                if (!isConnected)
                    if (IsConnected)
                        Disconnect();
            }

        }
        #endregion

        #region Sorting


        /// <summary>
        /// Receives a sorting plans reply with the same growing buffer and framing as the
        /// attentions list, checking for the code 0x43, which is GetSortingPlans. Records are
        /// parsed with the attention layout and passed to RecieveOOPAttention.
        /// </summary>
        private bool RecieveSortingPlans()
        {
            int readIndex = 0; 
            int uByteIndex = 0;
            uint recordSize = 0;
            byte[] buffer = new byte[1024 * 1024];
            DateTime start = DateTime.Now;
            DateTime lastTimeStamp = DateTime.MinValue;
            int duplicateCount = 0;
            while (DateTime.Now.Subtract(start).TotalSeconds < 20.0 && !Cancel)
            {
                Thread.Sleep(10);

                if (tcpSocket.Available > 0)
                {
                    start = DateTime.Now;

                    int recieveCount = tcpSocket.Available;
                    // Expand buffer if we need to
                    while(recieveCount > buffer.Length - readIndex)
                    {

                        byte[] newBuffer = new byte[buffer.Length *2 ];
                        Array.Copy(buffer, 0, newBuffer, 0, readIndex);
                        buffer = newBuffer;
                    }

                    int wrriten = tcpSocket.Receive(buffer, readIndex, recieveCount, SocketFlags.None);
                    readIndex += wrriten;


                    if (recordSize == 0)
                    {
                        // 0x43 is the value of GetSortingPlans in the command list.
                        if (buffer[0] != 0x2 || buffer[1] != 0x43)
                        {
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError"), 0, 0));
                            return false;
                        }

                        recordSize = BitConverter.ToUInt32(buffer, 2);

                        if( recordSize == 0)
                        {
                            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_DownloadingListError"), 0, 0));
                            return false;
                        }

                        recordSize += 6;
                        uByteIndex = 22;
                    }

                    // Four bytes are enough to read the id word; a 0x2FF record then needs 40 more
                    // bytes, or the parse backs up over the 2-byte id and waits for more data.
                    int minimumEntrySize = sizeof(ushort) * 2;
                    while (!Cancel)
                    {
                        // Check to see if there are enough unread bytes to continue processing
                        if (readIndex - uByteIndex < minimumEntrySize)
                            break;

                        // Get command ID
                        ushort commandID = BitConverter.ToUInt16(buffer, uByteIndex);
                        uByteIndex += 2;
                        if (commandID == 0x2FF)
                        {
                            if (readIndex - uByteIndex < 40)
                            {
                                uByteIndex -= 2;
                                break;
                            }

                            MicroM5OOPAttention r = new MicroM5OOPAttention();
                            r.version = BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;

                            r.offset = BitConverter.ToUInt32(buffer, uByteIndex);
                            uByteIndex += 4;

                            try
                            {
                                var time = BitConverter.ToUInt64(buffer, uByteIndex);
                                r.timeStamp = new DateTime(1970, 1, 1).AddSeconds(time);
                                if (r.timeStamp == lastTimeStamp)
                                {
                                    duplicateCount += 1;
                                    r.timeStamp = r.timeStamp.AddMilliseconds(duplicateCount);
                                }
                                else
                                {
                                    lastTimeStamp = r.timeStamp;
                                    duplicateCount = 0;
                                }
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                            }
                            uByteIndex += 8;

                            r.attentionType = (OOP_ATTENTION_TYPE)BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;

                            r.stall = buffer[uByteIndex];
                            uByteIndex++;

                            r.board = buffer[uByteIndex];
                            uByteIndex++;

                            r.extra = BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;

                            if (r.attentionType == OOP_ATTENTION_TYPE.OOP_ATTENTION_TYPE__UNLINKED_ANIMAL)
                            {
                                r.tag = BitConverter.ToUInt64(buffer, uByteIndex);
                            }
                            else
                            {
                                r.animalUniqueID = new byte[MicroM5UniqueIDLength];
                                Array.Copy(buffer, uByteIndex, r.animalUniqueID, 0, MicroM5UniqueIDLength);
                            }
                            uByteIndex += MicroM5UniqueIDLength;

                            r.feed = BitConverter.ToSingle(buffer, uByteIndex);
                            uByteIndex += 4;

                            // Get end of report marker
                            ushort eofCheck = BitConverter.ToUInt16(buffer, uByteIndex);
                            uByteIndex += 2;
                            if (eofCheck == 0x0D0A)
                            {
                                RecieveOOPAttention(r);
                            }
                        }
                        else
                            uByteIndex--;
                    }

                    if (readIndex >= recordSize)
                    {
                        return true;
                    }
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingList"), readIndex, (int)recordSize));
                }
            }

            return false;
        }
        /// <summary>
        /// Fetches only the sorting settings block, which needs control version 3.5, resending up
        /// to 10 times with 10 seconds each; the connection is closed at the end only if this call
        /// opened it.
        /// </summary>
        public bool DownloadSortingSettings()
        {
            // Reset before connecting, so a failed call leaves fresh defaults.
            MicroM5ControlSortingSettings = new MicroM5SortingSettings();

            bool isConnected = iIsConnected;
            if (!iIsConnected)
            {
                if (!Connect())
                {
                    ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }
            }

            Version requiredVersion = new Version(3, 5);
            if (microStatus.microVersion < requiredVersion)
            {
                Log.Error("MicroM5Provider: Failed to download sorting settings to the TELLETIA Micro M5 Control as the controls version does not support settings download. Control version: {0} Required Version: {1}", microStatus.microVersion, requiredVersion);
                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_ControlVersionError", microStatus.microVersion, requiredVersion);
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Error_Failed"), 0, 0));
                return false;
            }

            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingSettings")));

            try
            {
                for (int retry = 0; retry < 10; retry++)
                {
                    Send(MicroM5Commands.GetSortingSettings, null);
                    byte[] buffer = new byte[1024 * 10];
                    DateTime start = DateTime.Now;
                    while ((DateTime.Now.Subtract(start).TotalSeconds < 10.0))
                    {
                        System.Windows.Forms.Application.DoEvents();
                        int recieveCount = tcpSocket.Available;
                        if (recieveCount > 0)
                        {
                            if (recieveCount > buffer.Length)
                                recieveCount = buffer.Length;

                            tcpSocket.Receive(buffer, recieveCount, SocketFlags.None);

                            // A reply is accepted only when its header echoes GetSortingSettings
                            // and the claimed size fits the 10 KB buffer after the header; the
                            // settings are then parsed from what this one Receive returned.
                            int recordSize = BitConverter.ToInt32(buffer, 2);
                            if (buffer[0] == 0x2 && buffer[1] == (byte)MicroM5Commands.GetSortingSettings
                                && recordSize >= 0 && recordSize <= buffer.Length - 6)
                            {
                                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroM5Provider_Label_DownloadingSettings"), 1, 1));
                                MicroM5ControlSortingSettings = new MicroM5SortingSettings(buffer, 6, recordSize);
                                return true;
                            }
                        }

                        Thread.Sleep(100);
                    }
                }

                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_Failed");
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                return false;
            }
            catch (Exception e)
            {
                Log.Error("MicroM5Provider: Failed to download sorting settings from the TELLETIA Micro M5 Control. Exception: {Exception}", e);
                ErrorInformation = LocaleManager.GetUIString("MicroM5Provider_Error_Failed");
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                return false;
            }
            finally
            {
                if (!isConnected)
                    Disconnect();
            }
        }

        #endregion

        #endregion
    }
}
