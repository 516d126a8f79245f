/*
 * Drives a settings exchange with a parlour control over a serial link by sending key commands in
 * answer to the terminal's polls and reading back the display packets it sends. DownloadSettings
 * and UploadSettings open a per-run log and connect. They wait until program mode is on and read
 * the software version through GetMicroMarque3sInfo, then walk the subroutine list with
 * RunSubroutine or RunIDSSubroutine. Those methods press keys through ProcessTerminalData, which
 * parses packets from GetPacket into a MicroMarque3sTerminalData and decides when to transmit and
 * when to return. EndCommunications resets the display and answers polls until the session can
 * close, and the finally blocks always disconnect and close the log. Across calls the class shares
 * the log writer, the subroutine list, the packet-source flag and the return-to-feed-mode flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using TELLETIA.Micro.Settings;
using System.Windows.Forms;
using Serilog;
using TELLETIA.Localization;

namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    /// <summary>
    /// Adds terminal-level packet handling on top of MicroMarque3sProvider; the serial port, the
    /// transmit and receive buffers and the version field used here come from the base class.
    /// DownloadSettings and UploadSettings create iLogFile before anything else, and the helpers
    /// write to it without a null check, so they rely on running inside one of those calls.
    /// </summary>
    public class MicroMarque3sSettingsDownloader : MicroMarque3sProvider, IDisposable
    {
        /// <summary>
        /// Log writer for one run. DownloadSettings or UploadSettings create it fresh, overwriting
        /// the previous log file, and close it and set it to null in their finally blocks; Dispose
        /// closes it only if a run left it open.
        /// </summary>
        private StreamWriter iLogFile;
        /// <summary>
        /// Set by ProcessTerminalData when the program LED is seen turning off and
        /// ToggleProgramMode is sent mid-run. EndCommunications reads it to decide whether to send
        /// ToggleProgramMode once more when the program LED position shows on at the end. Nothing
        /// in this class clears it, so it carries over to later runs on the same instance.
        /// </summary>
        private bool iReturnToFeedMode;

        /// <summary>
        /// Settings to upload, or the list that a download fills. The constructor replaces this
        /// initial empty list with the caller's object, and DownloadSettings clears and refills
        /// that same object, so the caller sees the downloaded values in its own list.
        /// GetNumberOfStalls, GetParlourType and RunIDSSubroutine look up other entries here by
        /// subroutine number.
        /// </summary>
        private List<MicroMarque3sSetting> iMicroSubroutines = new List<MicroMarque3sSetting>();

        /// <summary>
        /// Chooses the packet source in GetPacket. It stays true except while
        /// base.GetMicroMarque3sInfo runs, when GetPacket hands off to the serial port's own packet
        /// reader.
        /// </summary>
        private bool getPacketFromTerminal = true;

        /// <summary>
        /// Keeps the caller's list by reference rather than copying it; see iMicroSubroutines for
        /// how a download writes back into it. The two flags go to the base constructor unchanged.
        /// </summary>
        public MicroMarque3sSettingsDownloader(List<MicroMarque3sSetting> settings, bool allowUserInterface, bool allowDelete) : base(null, allowUserInterface, allowDelete)
        {
            iMicroSubroutines = settings;
        }

        /// <summary>
        /// Returns one framed packet from the terminal: it starts with the start byte and ends
        /// either with 255 or as a three-byte packet whose third byte is 9, which callers treat as
        /// a poll. Bytes are read one at a time so stray bytes between packets can be dropped and
        /// logged. It throws TimeoutException after 20 seconds and a plain Exception when Cancel is
        /// set. It returns an empty array only when the port is not open, which callers read as end
        /// of data.
        /// </summary>
        protected byte[] GetPacket()
        {
            if (getPacketFromTerminal)
            {
                iLogFile.WriteLine("GetTerminalPacket()");

                if (iSerialPort.IsOpen)
                {
                    List<byte> packet = new List<byte>();
                    bool packetValid = false;
                    bool wroteInvalid = false;
                    byte[] toReturnData = new byte[1];
                    DateTime startTime = DateTime.Now;

                    // Application.DoEvents keeps the Windows Forms message loop running between
                    // single-byte reads, so UI events are handled while this loop waits; Cancel is
                    // tested before every read.
                    while (!Cancel)
                    {
                        Application.DoEvents();

                        // Only a read that reports exactly one byte is processed; otherwise the
                        // loop goes round again without reaching the timeout check.
                        if (iSerialPort.Read(toReturnData, 0, 1) == 1)
                        {
                            //Start Byte
                            if (!packetValid)
                            {
                                // Outside a packet, 138 opens a new one. Any earlier partial
                                // packet is discarded by Clear, and if a run of foreign bytes was
                                // being logged, its log line is closed first so the next entry
                                // starts on a fresh line.
                                if (toReturnData[0] == 138)
                                {
                                    packetValid = true;

                                    if (wroteInvalid)
                                    {
                                        iLogFile.WriteLine();
                                    }
                                    wroteInvalid = false;

                                    packet.Clear();
                                    packet.Add(138);
                                }
                                else if (toReturnData[0] > 127 && toReturnData[0] < 255)
                                {
                                    // Any other byte from 128 to 254 outside a packet is logged as
                                    // coming from another device and begins a logged run. The
                                    // bytes below 128 that follow are appended to that same log
                                    // line. 255 is excluded from this range, so a stray 255
                                    // outside a packet falls through to the else branch.
                                    packetValid = false;
                                    packet.Clear();
                                    if (wroteInvalid)
                                    {
                                        iLogFile.WriteLine();
                                    }
                                    iLogFile.Write("GetTerminalPacket() -> {0} -> Other Device -> {1}, ", DateTime.Now.ToString("HH:mm:ss.fffffff"), toReturnData[0]);
                                    wroteInvalid = true;
                                }
                                else
                                {
                                    // Bytes below 128 outside a packet are dropped. They are
                                    // written to the log only when they follow a foreign start
                                    // byte, so the log shows the whole foreign message on one
                                    // line.
                                    if (wroteInvalid)
                                    {
                                        iLogFile.Write("{0}, ", toReturnData[0].ToString());
                                    }

                                }
                            }
                            else
                            { //Add data
                                // Inside a packet every byte is kept, including the final 255, so
                                // callers receive the whole frame from the start byte onward.
                                packet.Add(toReturnData[0]);

                                // A packet ends on 255, or as soon as it is three bytes long with
                                // 9 as the third byte. For example 138, 127, 9 returns at once as
                                // a poll, while 138, 127, 12, 48, 255 runs until the 255. A 9
                                // later in a longer packet does not end it.
                                if ((toReturnData[0] == 255) || (packet.Count == 3 && packet[2] == 9))


                                {
                                    //Add End Byte
                                    iLogFile.Write("GetTerminalPacket() -> {0} -> Terminal Data -> ", DateTime.Now.ToString("HH:mm:ss.fffffff"));
                                    foreach (byte b in packet)
                                    {
                                        iLogFile.Write("{0}, ", b.ToString());
                                    }
                                    iLogFile.WriteLine();

                                    //Return
                                    return packet.ToArray();
                                }
                            }

                            //Timeout
                            if (DateTime.Now.Subtract(startTime).TotalSeconds > 20)
                            {
                                // The 20 seconds are measured from entry to GetPacket, not from
                                // the last byte. The check sits inside the successful-read branch,
                                // so it is evaluated only after a byte arrives; while no bytes
                                // arrive, only Cancel ends the loop.
                                iLogFile.WriteLine("GetTerminalPacket() -> Read timeout");
                                throw new TimeoutException();
                            }
                        }
                    }

                    // Reached only when the while loop exits, which needs Cancel to be set, so
                    // this always throws. DownloadSettings catches it in its general catch, clears
                    // Cancel and runs EndCommunications.
                    if (Cancel)
                    {
                        throw new Exception("Download canceled by user.");
                    }
                }

                // An empty array means the port was not open. WaitForTerminalData and
                // WaitForTerminalPoll turn it into false, which ends their callers' loops.
                return new byte[0];
            }
            else
            {
                // Used only while base.GetMicroMarque3sInfo runs (see getPacketFromTerminal); the
                // argument 208 is passed through unchanged.
                return iSerialPort.GetPacket(208);
            }
        }

        /// <summary>
        /// True for the characters the display parser may write: ASCII digits 0-9, letters A-Z and
        /// a-z, hyphen, full stop and space. In ProcessTerminalData the hyphen and full stop bytes
        /// are caught earlier by their own cases, so only digits, letters and space reach the
        /// display through this test.
        /// </summary>
        private bool IsTerminalASCII(byte b)
        {
            //Numbers, Upeprcase, Lowercase, Symbols
            if ((b >= 48 && b <= 57) || (b >= 65 && b <= 90) || (b >= 97 && b <= 122) || (b == 45) || (b == 46) || (b == 32))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Reads the next packet into the shared iRecieveBuffer, where ProcessTerminalData and
        /// EndCommunications parse it. False means an empty packet, that is, a port that is not
        /// open; timeouts and cancel arrive as exceptions from GetPacket instead.
        /// </summary>
        private bool WaitForTerminalData()
        {
            iLogFile.WriteLine("WaitForTerminalData()");
            iRecieveBuffer = GetPacket();

            if (iRecieveBuffer.Length == 0)
            {
                return false;
            }

            return true;
        }
       

        /// <summary>
        /// Discards packets until a poll arrives, so the caller can transmit right after the
        /// terminal has polled. Returns false if an empty packet ends the wait first.
        /// </summary>
        private bool WaitForTerminalPoll()
        {
            bool Poll = false;
            iLogFile.WriteLine("WaitForTerminalPoll()");
            while (!Poll)
            {
                iRecieveBuffer = GetPacket();

                if (iRecieveBuffer.Length == 0)
                {
                    break;
                }

                // Same poll shape GetPacket uses to end a packet early: three bytes with 9 last.
                if ((iRecieveBuffer.Length == 3) && (iRecieveBuffer[2] == 9))
                {
                    Poll = true;
                }
            }

            if (iRecieveBuffer.Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends one constant 14-byte command after the next poll. ProcessTerminalData calls it
        /// after the program LED turns off, and EndCommunications calls it when the program LED
        /// shows on after such a toggle. If no poll arrives because the port is not open, nothing
        /// is sent.
        /// </summary>
        protected void ToggleProgramMode()
        {
            iLogFile.WriteLine("ToggleProgramMode()");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroMarque3sSettingsDownloader_SetProgramMode")));
            iTransmitBuffer.Clear();
            iTransmitBuffer.AddRange(new byte[] { 0x8A, 0x7F, 0x0F, 0x78, 0x00, (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'0', 0x36, 0x33, 0x38 });
            // PurgeBuffer runs before the wait, so the poll that triggers the send is one read
            // after the purge.
            PurgeBuffer();
            
            if (WaitForTerminalPoll())
            {
                TransmitBuffer(false, true);
            }
        }

        /// <summary>
        /// Default form used by most callers. A display write is expected after the command, and
        /// each poll that comes before one may resend it.
        /// </summary>
        protected void ProcessTerminalData(MicroMarque3sTerminalData data, byte[] writeCommand)
        {
            ProcessTerminalData(data, writeCommand, true, false);
        }

        /// <summary>
        /// Sends writeCommand in answer to a terminal poll and reads the terminal's replies into
        /// data until a later poll shows the exchange is done. Each packet is scanned byte by byte
        /// from index 2. Single-byte commands are only logged, commands with operands consume them
        /// by advancing i, and display, flag and LED bytes update data. It returns on a poll once
        /// the command has gone out and, when expectDisplayWrite is true, some display, flag or
        /// value data has arrived. If no packet can be read it returns without that, and timeout or
        /// cancel exceptions from GetPacket pass through.
        /// </summary>
        protected void ProcessTerminalData(MicroMarque3sTerminalData data, byte[] writeCommand, bool expectDisplayWrite, bool ignoreMultiplePolls)
        {
            int pollsSinceDataSent = 0;
            bool sent = false;
            bool receivedData = false;
            iLogFile.WriteLine("ProcessTerminalData()");
            while (WaitForTerminalData())
            {
                // The display cursor is reset at the start of every packet. A packet that writes
                // characters without first setting a position therefore writes from the first
                // cell.
                int writePos = 16;
                iLogFile.Write("ProcessTerminalData() -> Commands read -> ");
                // Index 0 is the start byte and index 1 is not parsed here, so command parsing
                // starts at index 2.
                for (int i = 2; i < iRecieveBuffer.Length; i++)
                {
                    byte command = iRecieveBuffer[i];
                    switch (command)
                    {
                        case 0x01:
                            iLogFile.Write("Reset terminal, ");
                            continue;                            
                        case 0x02:
                            iLogFile.Write("Buzzer On, ");
                            continue;                            
                        case 0x03:
                            iLogFile.Write("Buzzer Off, ");
                            continue;                            
                        case 0x04:
                            iLogFile.Write("Pulse Buzzer, ");
                            continue;                            
                        case 0x05:
                            // The two bytes after 0x05 are the opcodes. RunSubroutine echoes them
                            // back in its key commands and compares OpCode2 with the setting's
                            // SubroutineOpCode to know the terminal has reached the right
                            // subroutine.
                            data.OpCode1 = iRecieveBuffer[i+1];
                            data.OpCode2 = iRecieveBuffer[i+2];
                            iLogFile.Write("Set OpCode [{0},{1}], ", data.OpCode1, data.OpCode2);
                            i += 2;
                            continue;
                        case 0x06:
                            // The four ASCII bytes after 0x06 are only logged and then skipped.
                            iLogFile.Write("Set Cow Number -> {0}, ", Encoding.ASCII.GetString(iRecieveBuffer, i+1, 4));
                            i += 4;
                            continue;
                        case 0x07:
                            iLogFile.Write("Disable numbers, ");
                            continue;                         
                        case 0x08:
                            iLogFile.Write("Enable numbers, ");
                            continue;
                        case 0x09:
                            // Polls are counted since the last send, so that in
                            // ignoreMultiplePolls mode the method can let a number of polls pass
                            // before resending.
                            pollsSinceDataSent += 1;
                            // Done: the command went out, and either the terminal has sent
                            // display, flag or value data, or no such reply was asked for.
                            // receivedData is not cleared when sending, so data that arrived
                            // earlier in the same call also satisfies this at the second poll.
                            if (sent && (receivedData || !expectDisplayWrite))
                            {
                                iLogFile.WriteLine();
                                iLogFile.Write("ProcessTerminalData() -> Poll -> Returning");
                                return;
                            }

                            // With ignoreMultiplePolls, polls after a send are passed over until
                            // 50 have been counted, which gives the terminal that long to answer
                            // before the key is repeated. For example, after a send at poll 1 the
                            // count restarts at 0; polls 2 to 50 count 1 to 49 and are skipped,
                            // and poll 51 counts 50 and resends.
                            if (sent && ignoreMultiplePolls && pollsSinceDataSent < 50)
                            {
                                iLogFile.WriteLine();
                                iLogFile.Write("ProcessTerminalData() -> Poll -> Skipping due to only {0} polls recieved", pollsSinceDataSent);
                                iLogFile.WriteLine();
                                continue;
                            }
                            
                            // Reaching this point means the return test above failed, so either
                            // nothing has been sent yet or a display write is still awaited; the
                            // command is therefore transmitted again on each such poll. A null
                            // writeCommand sends nothing but still marks the exchange as sent,
                            // which lets callers simply wait for the next display update.
                            if (!sent || (!receivedData && expectDisplayWrite))
                            {
                                if (writeCommand != null)
                                {
                                    iTransmitBuffer.Clear();
                                    iTransmitBuffer.AddRange(writeCommand);
                                    TransmitBuffer(false, true);

                                    iLogFile.WriteLine();
                                    iLogFile.Write("ProcessTerminalData() -> Poll -> Packet sent -> ");
                                    foreach (byte b in iTransmitBuffer)
                                    {
                                        iLogFile.Write("{0}, ", b.ToString());
                                    }
                                    iLogFile.WriteLine();
                                }
                                else
                                {
                                    iLogFile.Write("ProcessTerminalData() -> Poll -> No Packet sent");
                                }

                                sent = true;
                            }
                            // Reset after handling the poll so that the 50-poll wait counts from
                            // the latest send.
                            pollsSinceDataSent = 0;
                            continue;
                        case 0x0A:
                            iLogFile.Write("Request IDS reply, ");
                            continue;
                        case 0x0B:
                            iLogFile.Write("Request value -> {0} digits, ", iRecieveBuffer[i + 1]);
                            // Marks that the terminal asked for numeric entry; RunSubroutine
                            // answers it with a five-digit value command. The digit-count operand
                            // is logged and skipped, and the request also counts as received data.
                            data.RequestValue = true;
                            receivedData = true;
                            i++;
                            continue;
                        case 0x0C:
                            // Clear display blanks all 16 cells, clears the flag LEDs and moves
                            // the cursor back to the first cell. Text from an earlier screen
                            // therefore does not survive into the new one.
                            writePos = 16;
                            iLogFile.WriteLine("Clear display, ");
                            iLogFile.Write("Set Display Write Pos -> {0}, Display Data -> ", writePos);
                            data.Flags = MicroMarque3sFlagsSetting.None;
                            data.DisplayDigits = new StringBuilder("                ");
                            receivedData = true;
                            continue;                          
                        case 0x0E:
                            iLogFile.Write("Set warning flag led's -> {0}, ", iRecieveBuffer[i+1]);
                            // The operand byte is stored directly as the flag set. RunSubroutine
                            // compares it bit by bit with the wanted flags, and reading stores it
                            // as is.
                            data.Flags = (MicroMarque3sFlagsSetting)iRecieveBuffer[i + 1];
                            i += 1;
                            receivedData = true;
                            continue;                           
                        case 0x2D:
                            // 0x2D and 0x2E are not written as characters. Their meaning depends
                            // on the cursor position, which names an LED as logged below: 0x12
                            // program, 0x13 fed, 0x19 left side and 0x1A right side. The cursor
                            // does not move.
                            if (writePos == 0x12)
                            {
                                iLogFile.Write("Program Led Off, ");
                                data.ProgramMode = false;
                                // When the program LED goes off, ToggleProgramMode is sent, the
                                // rest of this packet is dropped and sent is cleared, so the
                                // current key command goes out again at the next poll.
                                // receivedData is cleared here but set back to true just after
                                // this block, so the poll after that resend returns.
                                // iReturnToFeedMode records the toggle for EndCommunications.
                                ToggleProgramMode();
                                iReturnToFeedMode = true;
                                i = iRecieveBuffer.Length;
                                sent = false;
                                receivedData = false;
                            }
                            else if (writePos == 0x13)
                            {
                                iLogFile.Write("Fed LED Off, ");
                            }
                            else if (writePos == 0x19)
                            {
                                iLogFile.Write("Left Side LED Off, ");
                            }
                            else if (writePos == 0x1A)
                            {
                                iLogFile.Write("Right Side LED Off, ");
                            }
                            receivedData = true;
                            continue;
                        // The on cases set ProgramMode and Side. The fed and side off cases are
                        // only logged, so Side keeps the last side seen lit.
                        case 0x2E:
                            if (writePos == 0x12)
                            {
                                iLogFile.Write("Program Led On, ");
                                data.ProgramMode = true;
                            }
                            else if (writePos == 0x13)
                            {
                                iLogFile.Write("Fed LED On, ");
                            }
                            else if (writePos == 0x19)
                            {
                                iLogFile.Write("Left Side LED On, ");
                                data.Side = MicroMarque3sSide.Left;
                            }
                            else if (writePos == 0x1A)
                            {
                                iLogFile.Write("Right Side LED On, ");
                                data.Side = MicroMarque3sSide.Right;
                            }
                            receivedData = true;
                            continue;  
                        case 0x8A:
                            // A start byte met inside the packet is skipped together with the byte
                            // after it, the same two bytes the loop passes over at the start of a
                            // packet.
                            i += 1;
                            continue;                          
                        case 0xFF:
                            iLogFile.WriteLine("EOD");
                            continue;                            
                        default:
                            {
                                // Bytes 0x10 to 0x1F set the cursor. The cell index is the
                                // position minus 0x10, so 0x10 is the first of the 16 cells and
                                // 0x1F the last.
                                if (iRecieveBuffer[i] >= 0x10 && iRecieveBuffer[i] < 0x20)
                                {
                                    writePos = iRecieveBuffer[i];
                                    iLogFile.WriteLine();
                                    iLogFile.WriteLine("Set Display Write Pos -> {0}, Display Data -> ", writePos);
                                }
                                else if (IsTerminalASCII(iRecieveBuffer[i]))
                                {
                                    iLogFile.Write("{0}, ", (char)iRecieveBuffer[i]);
                                    // Characters are written at the cursor and the cursor moves
                                    // right. For example 0x14 followed by '4' and '2' writes '4'
                                    // into cell 4 and '2' into cell 5, and leaves the cursor at
                                    // 0x16.
                                    data.DisplayDigits[writePos - 0x10] = (char)iRecieveBuffer[i];
                                    writePos += 1;
                                    receivedData = true;
                                }
                                else
                                {
                                    iLogFile.Write("Unknown Command, ");
                                }
                            }
                            continue;
                    }
                }
            }
        }
               
        /// <summary>
        /// Blocks until a display update shows the program LED on, sending the same constant
        /// command each round. Only the 0x2E-at-position-0x12 case in ProcessTerminalData sets
        /// ProgramMode to true. There is no retry count here; GetPacket's timeout or cancel can end
        /// it early by exception.
        /// </summary>
        protected void CheckProgramMode()
        {
            iLogFile.WriteLine("CheckProgramMode()");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroMarque3sSettingsDownloader_ResetControl")));
            MicroMarque3sTerminalData data = new MicroMarque3sTerminalData();
            while (!data.ProgramMode)
            {
                ProcessTerminalData(data, new byte[] { 0x8A, 0x7F, 0x7F, 0x78, 0x00, (byte)'0', (byte)'0', (byte)'0', (byte)'0' });
                iLogFile.WriteLine("CheckProgramMode() -> Program Mode = {0}, Display = \"{1}\", Flags = \"{2}\", Side = \"{3}\"", data.ProgramMode, data.DisplayDigits.ToString(), data.Flags, data.Side);
            }
        }

        /// <summary>
        /// Repeats the reset key until the display shows the home text. This leaves the
        /// terminal on a known screen before EndCommunications.
        /// </summary>
        protected void ResetControl()
        {
            iLogFile.WriteLine("ResetControl()");
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroMarque3sSettingsDownloader_ResetControl")));
            MicroMarque3sTerminalData data = new MicroMarque3sTerminalData();
            // Each round sends the command CheckProgramMode uses and waits for the resulting
            // display. The comparison is case-sensitive and needs the leading space in cell 0.
            while (!data.DisplayDigits.ToString().StartsWith(" TELLETIA"))
            {
                ProcessTerminalData(data, new byte[] { 0x8A, 0x7F, 0x7F, 0x78, 0x00, (byte)'0', (byte)'0', (byte)'0', (byte)'0' });
                iLogFile.WriteLine("ResetControl() -> Program Mode = {0}, Display = \"{1}\", Flags = \"{2}\", Side = \"{3}\"", data.ProgramMode, data.DisplayDigits.ToString(), data.Flags, data.Side);
            }
        }
       
        /// <summary>
        /// Reads identification results for one IDS setting. It first decides how many results to
        /// collect and how to label them, then enters the subroutine until the cow number window
        /// shows the setting's display code. For each result it waits for a display update and
        /// parses presence, version or error from the display windows. For list settings it then
        /// steps the terminal to the next number before the next read; single-result settings stop
        /// after the first read.
        /// </summary>
        protected void RunIDSSubroutine(MicroMarque3sSetting setting)
        {            
            bool subSecondStall = false;
            int repeat = 1;
            bool manualCups = false;
            string displayFormat = "{0}{1}";
            // 602 collects four results labelled by number. 605 collects one per stall, or two per
            // stall with manual cups, and 606 collects one per relay board.
            if (setting.Subroutine == 602)
            {
                repeat = 4;
                displayFormat = "Display: {0}";
            }
            else if (setting.Subroutine == 605)
            {
                repeat = GetNumberOfStalls();
                // Cup mode comes from setting 312 in the current list, where a false value means
                // manual cups here. It is taken from whatever value the list holds, so during a
                // download setting 312 must already have been read earlier in the same pass.
                foreach (MicroMarque3sSetting s in iMicroSubroutines)
                {
                    if (s.Subroutine == 312)
                    {
                        manualCups = !(bool)s.Value;
                        break;
                    }
                }

                if (manualCups)
                {
                    // With manual cups each number is read on both sides, so 10 stalls give 20
                    // results, each labelled with number and side.
                    repeat *= 2;
                    subSecondStall = true;
                    displayFormat = "Meter: {0} {1}";
                }
                else
                {
                    displayFormat = "Meter: {0}";
                }
            }
            else if (setting.Subroutine == 606) //Relay Board
            {
                // One board per 12 stalls, rounded up: 20 stalls give ceil(20 / 12) = 2 reads, 24
                // give 2 and 25 give 3. With no stall count setting, GetNumberOfStalls returns 0
                // and no result is read.
                repeat = (int)Math.Ceiling((double)GetNumberOfStalls() / 12);
                displayFormat = "Relay Board: {0}";
            }

            PurgeBuffer();

            iLogFile.WriteLine();
            iLogFile.WriteLine("RunIDSSubroutine({0}) -> '{1}'", setting.Subroutine.ToString(), setting.Description);

            MicroMarque3sTerminalData data = new MicroMarque3sTerminalData();
            byte[] subroutine = setting.SubroutineBytes();
            // Same 14-byte layout as ToggleProgramMode's command, with the last three bytes taken
            // from SubroutineBytes, which must therefore return at least three bytes.
            byte[] enterProgramCommand = new byte[] { 0x8A, 0x7D, 0x0F, 0x78, 0x00, (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'0', subroutine[0], subroutine[1], subroutine[2] };
            
            // Each round sends a constant command and then the subroutine entry command. It
            // repeats until the cow number window equals the setting's DisplayCode, which is the
            // sign that the terminal shows this subroutine.
            while (data.CowNumberWindow != setting.DisplayCode)
            {
                ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x78, 0x78, 0x00, (byte)'0', (byte)'0', (byte)'0', (byte)'0' });
                iLogFile.WriteLine("ResetControl() -> Program Mode = {0}, Display = \"{1}\", Flags = \"{2}\", Side = \"{3}\"", data.ProgramMode, data.DisplayDigits.ToString(), data.Flags, data.Side);

                ProcessTerminalData(data, enterProgramCommand);
                iLogFile.WriteLine("RunIDSSubroutine({0}) Get IDS Result 0 -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                        setting.Subroutine.ToString(),
                        data.ProgramMode,
                        data.DisplayDigits.ToString(),
                        data.Flags,
                        data.Side,
                        data.OpCode2);

                
            }

            for (int x = 0; x < repeat; x++)
            {
                // With a null command ProcessTerminalData sends nothing and returns on a later
                // poll once display data has arrived. Each pass therefore reads the screen that
                // the previous step left behind.
                ProcessTerminalData(data, null);
                iLogFile.WriteLine("RunIDSSubroutine({0}) Get IDS Result {6} -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                        setting.Subroutine.ToString(),
                        data.ProgramMode,
                        data.DisplayDigits.ToString(),
                        data.Flags,
                        data.Side,
                        data.OpCode2,
                        x + 1);

                MicroMarque3sIDSSubroutine ids = new MicroMarque3sIDSSubroutine(false, false, 0, 0, 0);

                // YES in the milk yield window marks the unit present, and the cumulative totals
                // window carries its version: the first character is the major number and the next
                // two are the minor. For example "312" gives 3 and 12, and a part that does not
                // parse leaves 0.
                if (data.MilkYieldWindow == "YES")
                {
                    ids.Present = true;
                    int majorVersion = 0;
                    int minorVersion = 0;
                    int.TryParse(data.CulmativeTotalsWindow.Substring(0, 1), out majorVersion);
                    int.TryParse(data.CulmativeTotalsWindow.Substring(1, 2), out minorVersion);
                    ids.MajorVersion = majorVersion;
                    ids.MinorVersion = minorVersion;
                }
                else if (data.MilkYieldWindow == "err")
                {
                    // err marks the unit present with an error. The first three characters of the
                    // cumulative totals window, with leading spaces removed, are the code, so "
                    // 17" gives 17. Any other text leaves ids as constructed above.
                    ids.Present = true;
                    ids.Error = true;
                    int errorCode = 0;
                    int.TryParse(data.CulmativeTotalsWindow.Substring(0, 3).TrimStart(new char[] { ' ' }), out errorCode);
                    ids.ErrorCode = errorCode;
                }

                // A single-result setting takes the first reading and stops, whatever repeat was
                // set to.
                if (setting.ExpectedType == typeof(MicroMarque3sIDSSubroutine))
                {
                    setting.Value = ids;
                    iLogFile.WriteLine("RunIDSSubroutine({0}) -> {1}", setting.Subroutine.ToString(), ids.ToString());
                    break;
                }
                else if (setting.ExpectedType == typeof(List<MicroMarque3sIDSSubroutine>))
                {
                    if (setting.Value == null)
                    {
                        setting.Value = new List<MicroMarque3sIDSSubroutine>();
                    }
                    List<MicroMarque3sIDSSubroutine> list = setting.Value as List<MicroMarque3sIDSSubroutine>;
                    int ration = 0;
                    MicroMarque3sSide side = data.Side;
                    // The ration window gives the stall, meter or board number used both in the
                    // description and for stepping. If it does not parse, the result is not added
                    // to the list, but ration becomes 0 and stepping below still runs from there.
                    if (int.TryParse(data.RationWindow.TrimStart(new char[] { ' ' }), out ration))
                    {
                        ids.Description = string.Format(displayFormat, ration, side);
                        list.Add(ids);
                    }
                    iLogFile.WriteLine("RunIDSSubroutine({0}) -> {1} -> {2}", setting.Subroutine.ToString(), ids.Description, ids.ToString());

                    // Between results the terminal is moved on. With manual cups the steps
                    // alternate: switch to the other side of the same number, then go forward one
                    // number on that side, so 1 Left, 1 Right, 2 Right, 2 Left. Without manual
                    // cups each step goes forward one number.
                    if (x + 1 < repeat)
                    {
                        byte command = 0x00;
                        int stall = ration;
                        MicroMarque3sSide heldSide = side;

                        if(manualCups && subSecondStall)
                        {
                            command = 0x13;
                            heldSide = heldSide == MicroMarque3sSide.Left ? MicroMarque3sSide.Right : MicroMarque3sSide.Left;
                            subSecondStall = false;

                        }
                        else
                        {
                            command = 0x11;
                            stall += 1;
                            subSecondStall = true;
                        }

                        // Keeps pressing until the ration window and side match the target. If the
                        // number overshoots, the command becomes 0x51; if it falls short, it
                        // becomes 0x11, so a skipped or doubled step is corrected. If only the
                        // side differs, the last command is repeated.
                        while (stall != ration || side != heldSide)
                        {
                            ProcessTerminalData(data, new byte[] { 0x8A, 0x7d, command, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                            iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}", setting.Subroutine.ToString(), data.ProgramMode, data.DisplayDigits.ToString(), data.Flags, data.Side, data.OpCode2);

                            side = data.Side;
                            int.TryParse(data.RationWindow.TrimStart(new char[] { ' ' }), out ration);
                            if (ration > stall)
                            {
                                command = 0x51;
                            }
                            else if (ration < stall)
                            {
                                command = 0x11;
                            }

                        }
                    }
                }
            }
        }
     
        /// <summary>
        /// Enters one subroutine on the terminal, then either reads its value into setting.Value
        /// (change false) or steps the terminal until it shows setting.Value (change true). The
        /// display text held in MicroMarque3sTerminalData is mapped to the setting's ExpectedType.
        /// Most types are changed by pressing key 0x15 and re-reading, flag types by pressing one
        /// key per differing bit, and numbers by entering digits when the terminal asks for a
        /// value. Other types are entered but neither read nor changed.
        /// </summary>
        protected void RunSubroutine(MicroMarque3sSetting setting, bool change)
        {
            PurgeBuffer();
            iLogFile.WriteLine();
            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}'", setting.Subroutine.ToString(), setting.Description);

            byte[] subroutine = setting.SubroutineBytes();
            byte[] enterProgramCommand = new byte[] { 0x8A, 0x7D, 0x0F, 0x78, 0x00, (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'0', subroutine[0], subroutine[1], subroutine[2] };
            MicroMarque3sTerminalData data = new MicroMarque3sTerminalData();
            // The subroutine entry command is repeated until the terminal reports the setting's
            // opcode in OpCode2, which ProcessTerminalData fills from the 0x05 command.
            while (data.OpCode2 != setting.SubroutineOpCode)
            {
                ProcessTerminalData(data, enterProgramCommand);
                
                iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                    setting.Subroutine.ToString(), 
                    data.ProgramMode,
                    data.DisplayDigits.ToString(),
                    data.Flags,
                    data.Side,
                    data.OpCode2);
            }

            // Boolean settings read YES in the milk yield window as true and any other text as
            // false.
            if (setting.ExpectedType == typeof(bool))
            {
                bool value = (data.MilkYieldWindow == "YES") ? true : false;

                if (change)
                {
                    if (setting.Value is bool)
                    {
                        bool subSetting = (bool)setting.Value;
                        if (subSetting != value)
                        {
                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is incorrect, changing", setting.Subroutine.ToString(), setting.Description);
                            // Each press of 0x15 is followed by a fresh reading of the milk yield
                            // window, and the loop stops when the shown value matches the wanted
                            // one.
                            while (subSetting != value)
                            {
                                ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x15, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                                iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                        setting.Subroutine.ToString(),
                                        data.ProgramMode,
                                        data.DisplayDigits.ToString(),
                                        data.Flags,
                                        data.Side,
                                        data.OpCode2);

                                value = (data.MilkYieldWindow == "YES") ? true : false;
                            }
                        }
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is correct", setting.Subroutine.ToString(), setting.Description);
                    }
                    else
                    {
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Internal Error, setting is not boolean", setting.Subroutine.ToString(), setting.Description);
                    }
                }
                else
                {
                    setting.Value = value;
                    iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting = {2}", setting.Subroutine.ToString(), setting.Description, value);
                }
            }
            else if (setting.ExpectedType == typeof(int))
            {
                int iValue = 0;
                // Integer settings are parsed from the milk yield window with leading spaces
                // removed. If the text does not parse, the setting is neither read nor changed and
                // nothing is logged.
                if (int.TryParse(data.MilkYieldWindow.TrimStart(new char[] { ' ' }), out iValue))
                {
                    if (change)
                    {
                        if (setting.Value is int)
                        {
                            int iSubSetting = (int)setting.Value;
                            if (iSubSetting != iValue)
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is incorrect, changing", setting.Subroutine.ToString(), setting.Description);
                                while (iSubSetting != iValue)
                                {
                                    ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x15, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                                    iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                        setting.Subroutine.ToString(),
                                        data.ProgramMode,
                                        data.DisplayDigits.ToString(),
                                        data.Flags,
                                        data.Side,
                                        data.OpCode2);

                                    // When the terminal asks for a value, the wanted number is
                                    // entered as five ASCII digits with expectDisplayWrite false,
                                    // so ProcessTerminalData returns on the poll after the send
                                    // without waiting for a display change. iValue is refreshed
                                    // only on this path.
                                    if (data.RequestValue)
                                    {
                                        // ToString("00000") pads to five digits, so 42 is sent as
                                        // '0','0','0','4','2'. A value of six or more digits gives
                                        // a longer string, of which only the first five bytes are
                                        // sent.
                                        byte[] displayFormat = Encoding.ASCII.GetBytes(((int)setting.Value).ToString("00000"));
                                        ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x0F, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30, displayFormat[0], displayFormat[1], displayFormat[2], displayFormat[3], displayFormat[4] }, false, false);
                                        iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                            setting.Subroutine.ToString(),
                                            data.ProgramMode,
                                            data.DisplayDigits.ToString(),
                                            data.Flags,
                                            data.Side,
                                            data.OpCode2);

                                        // The subroutine entry command is then repeated until
                                        // OpCode2 matches again, and the milk yield window shown
                                        // there is parsed for the loop test.
                                        do
                                        {
                                            ProcessTerminalData(data, enterProgramCommand);

                                            iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                                setting.Subroutine.ToString(),
                                                data.ProgramMode,
                                                data.DisplayDigits.ToString(),
                                                data.Flags,
                                                data.Side,
                                                data.OpCode2);
                                        } while (data.OpCode2 != setting.SubroutineOpCode);
                                        int.TryParse(data.MilkYieldWindow.TrimStart(new char[] { ' ' }), out iValue);
                                    }
                                }
                            }
                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is correct", setting.Subroutine.ToString(), setting.Description);
                        }
                        else
                        {
                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Internal Error, setting is not integer", setting.Subroutine.ToString(), setting.Description);
                        }
                    }
                    else
                    {
                        setting.Value = iValue;
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting = {2}", setting.Subroutine.ToString(), setting.Description, iValue);
                    }
                }
            }
            else if (setting.ExpectedType == typeof(MicroMarque3sGateInformationSetting))
            { //GateMk3Info
                // Gate information is shown as NON, COW or TAG. Any other text keeps the
                // previously mapped value, which is None on the first read.
                string milkYield = data.MilkYieldWindow;
                MicroMarque3sGateInformationSetting value = MicroMarque3sGateInformationSetting.None;
                if (milkYield == "NON")
                { value = MicroMarque3sGateInformationSetting.None; }
                else if (milkYield == "COW")
                { value = MicroMarque3sGateInformationSetting.ShowCowNumber; }
                else if (milkYield == "TAG")
                { value = MicroMarque3sGateInformationSetting.ShowTagCode; }

                if (change)
                {
                    if (setting.Value is MicroMarque3sGateInformationSetting)
                    {
                        MicroMarque3sGateInformationSetting subSetting = (MicroMarque3sGateInformationSetting)setting.Value;
                        if (subSetting != value)
                        {
                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is incorrect, changing", setting.Subroutine.ToString(), setting.Description);
                            while (subSetting != value)
                            {
                                ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x15, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                                iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                    setting.Subroutine.ToString(),
                                    data.ProgramMode,
                                    data.DisplayDigits.ToString(),
                                    data.Flags,
                                    data.Side,
                                    data.OpCode2);

                                milkYield = data.MilkYieldWindow;
                                if (milkYield == "NON")
                                { value = MicroMarque3sGateInformationSetting.None; }
                                else if (milkYield == "COW")
                                { value = MicroMarque3sGateInformationSetting.ShowCowNumber; }
                                else if (milkYield == "TAG")
                                { value = MicroMarque3sGateInformationSetting.ShowTagCode; }
                            }
                        }
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is correct", setting.Subroutine.ToString(), setting.Description);
                    }
                    else
                    {
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Internal Error, setting is not MicroMarque3sGateInformationSetting", setting.Subroutine.ToString(), setting.Description);
                    }
                }
                else
                {
                    setting.Value = value;
                    iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting = {2}", setting.Subroutine.ToString(), setting.Description, setting.Value);
                }
            }
            else if (setting.ExpectedType == typeof(MicroMarque3sFlagsSetting))
            { //ControlFlags
                // Control flags are taken from data.Flags, as set by the 0x0E command, not from
                // the display text.
                if (change)
                {
                    if (setting.Value is MicroMarque3sFlagsSetting)
                    {
                        MicroMarque3sFlagsSetting value = data.Flags;
                        MicroMarque3sFlagsSetting subSetting = (MicroMarque3sFlagsSetting)setting.Value;
                        while (subSetting != value)
                        {
                            byte command = 0;

                            // The key is chosen by the lowest differing bit first: 0x01 AI, 0x02
                            // VET, 0x04 MAS, 0x08 DRY, 0x10 TEST, 0x20 BULL, and any other
                            // difference SLOW. For example, with 0x05 wanted and 0x01 shown, bits
                            // 0x01 and 0x02 agree, so the MAS key 0x43 is sent. One key goes out
                            // per round, then the flags are read again.
                            if (((byte)subSetting & 0x01) != ((byte)value & 0x01))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending AI key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x41;
                            }
                            else if (((byte)subSetting & 0x02) != ((byte)value & 0x02))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending VET key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x42;
                            }
                            else if (((byte)subSetting & 0x04) != ((byte)value & 0x04))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending MAS key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x43;
                            }
                            else if (((byte)subSetting & 0x08) != ((byte)value & 0x08))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending DRY key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x44;
                            }
                            else if (((byte)subSetting & 0x10) != ((byte)value & 0x10))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending TEST key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x45;
                            }
                            else if (((byte)subSetting & 0x20) != ((byte)value & 0x20))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending BULL key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x46;
                            }
                            else
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending SLOW key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x47;
                            }

                            ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, command, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                            iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                setting.Subroutine.ToString(),
                                data.ProgramMode,
                                data.DisplayDigits.ToString(),
                                data.Flags,
                                data.Side,
                                data.OpCode2);
                            value = data.Flags;
                        }
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting correct", setting.Subroutine.ToString(), setting.Description);
                    }
                    else
                    {
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Internal Error, setting is not MicroMarque3sFlagsSetting", setting.Subroutine.ToString(), setting.Description);
                    }
                }
                else
                {
                    // Reading stores the flags exactly as the terminal last set them.
                    setting.Value = data.Flags;
                    iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting = {2}", setting.Subroutine.ToString(), setting.Description, setting.Value);
                }
            }
            else if (setting.ExpectedType == typeof(MicroMarque3sGateFlagsSetting))
            { //GateControlFlags
                // Gate flags combine the flag LEDs in the low bits with the identify method from
                // the milk yield window. CAS adds ClearAfterSorting, CDH adds
                // ClearDuringHouseKeeping, and any other text adds neither.
                MicroMarque3sGateFlagsSetting value = (MicroMarque3sGateFlagsSetting)data.Flags;
                
                string identifyMethod = data.MilkYieldWindow;
                if (identifyMethod == "CAS")
                {
                    value |= MicroMarque3sGateFlagsSetting.ClearAfterSorting;
                }
                else if (identifyMethod == "CDH")
                {
                    value |= MicroMarque3sGateFlagsSetting.ClearDuringHouseKeeping;
                }

                if (change)
                {
                    if (setting.Value is MicroMarque3sGateFlagsSetting)
                    {
                        
                        MicroMarque3sGateFlagsSetting subSetting = (MicroMarque3sGateFlagsSetting)setting.Value;
                        while (subSetting != value)
                        {
                            byte command = 0;

                            // The low bits are corrected one key at a time as for control flags,
                            // now with 0x40 mapped to SLOW. A difference only within mask 0x0300
                            // sends the change key 0x15, after which the identify method text is
                            // read again.
                            if (((int)subSetting & 0x0001) != ((int)value & 0x01))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending AI key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x41;
                            }
                            else if (((int)subSetting & 0x0002) != ((int)value & 0x02))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending VET key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x42;
                            }
                            else if (((int)subSetting & 0x0004) != ((int)value & 0x04))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending MAS key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x43;
                            }
                            else if (((int)subSetting & 0x0008) != ((int)value & 0x08))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending DRY key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x44;
                            }
                            else if (((int)subSetting & 0x0010) != ((int)value & 0x10))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending TEST key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x45;
                            }
                            else if (((int)subSetting & 0x0020) != ((int)value & 0x20))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending BULL key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x46;
                            }
                            else if (((int)subSetting & 0x0040) != ((int)value & 0x40))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending SLOW key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x47;
                            }
                            else if (((int)subSetting & 0x0300) != ((int)value & 0x0300))
                            {
                                iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting incorrect -> Sending CHANGE key", setting.Subroutine.ToString(), setting.Description);
                                command = 0x15;
                            }

                            ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, command, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                            iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                setting.Subroutine.ToString(),
                                data.ProgramMode,
                                data.DisplayDigits.ToString(),
                                data.Flags,
                                data.Side,
                                data.OpCode2);
                            value = (MicroMarque3sGateFlagsSetting)data.Flags;

                            identifyMethod = data.MilkYieldWindow;
                            if (identifyMethod == "CAS")
                            {
                                value |= MicroMarque3sGateFlagsSetting.ClearAfterSorting;
                            }
                            else if (identifyMethod == "CDH")
                            {
                                value |= MicroMarque3sGateFlagsSetting.ClearDuringHouseKeeping;
                            }
                        }
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting correct", setting.Subroutine.ToString(), setting.Description);
                    }
                    else
                    {
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Internal Error, setting is not MicroMarque3sGateFlagsSetting", setting.Subroutine.ToString(), setting.Description);
                    }
                }
                else
                {
                    setting.Value = value;
                    iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting = {2}", setting.Subroutine.ToString(), setting.Description, setting.Value);
                }            
            }
            else if (setting.ExpectedType == typeof(MicroMarque3sParlourType))
            { //ParlourType
                // Parlour type text is "HB " with a trailing space, ABR, ROT or SSH. Unmatched
                // text keeps the previous value, which is Herringbone at first.
                string parlourType = data.MilkYieldWindow;
                MicroMarque3sParlourType value = MicroMarque3sParlourType.Herringbone;
                if (parlourType == "HB ")
                { value = MicroMarque3sParlourType.Herringbone; }
                else if (parlourType == "ABR")
                { value = MicroMarque3sParlourType.Abreast; }
                else if (parlourType == "ROT")
                { value = MicroMarque3sParlourType.Rotary; }
                else if (parlourType == "SSH")
                { value = MicroMarque3sParlourType.SingleSidedHerringbone; }
                
                if (change)
                {
                    if (setting.Value is MicroMarque3sParlourType)
                    {
                        MicroMarque3sParlourType subSetting = (MicroMarque3sParlourType)setting.Value;
                        if (subSetting != value)
                        {
                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is incorrect, changing", setting.Subroutine.ToString(), setting.Description);
                            while (subSetting != value)
                            {
                                ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x15, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                                iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                   setting.Subroutine.ToString(),
                                   data.ProgramMode,
                                   data.DisplayDigits.ToString(),
                                   data.Flags,
                                   data.Side,
                                   data.OpCode2);

                                parlourType = data.MilkYieldWindow;
                                if (parlourType == "HB ")
                                { value = MicroMarque3sParlourType.Herringbone; }
                                else if (parlourType == "ABR")
                                { value = MicroMarque3sParlourType.Abreast; }
                                else if (parlourType == "ROT")
                                { value = MicroMarque3sParlourType.Rotary; }
                                else if (parlourType == "SSH")
                                { value = MicroMarque3sParlourType.SingleSidedHerringbone; }
                            }
                        }
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is correct", setting.Subroutine.ToString(), setting.Description);
                    }
                    else
                    {
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Internal Error, setting is not MicroMarque3sParlourType", setting.Subroutine.ToString(), setting.Description);
                    }
                }
                else
                {
                    setting.Value = value;
                    iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting = {2}", setting.Subroutine.ToString(), setting.Description, setting.Value);
                }
            }
            else if (setting.ExpectedType == typeof(MicroMarque3sAnimalType))
            { //AnimalType
                // Animal type text is COW, SHE or GOA. Unmatched text keeps the previous value,
                // which is Cows at first.
                string animalType = data.MilkYieldWindow;
                MicroMarque3sAnimalType value = MicroMarque3sAnimalType.Cows;
                if (animalType == "COW")
                { value = MicroMarque3sAnimalType.Cows; }
                else if (animalType == "SHE")
                { value = MicroMarque3sAnimalType.Sheep; }
                else if (animalType == "GOA")
                { value = MicroMarque3sAnimalType.Goats; }

                if (change)
                {
                    if (setting.Value is MicroMarque3sAnimalType)
                    {
                        MicroMarque3sAnimalType subSetting = (MicroMarque3sAnimalType)setting.Value;
                        if (subSetting != value)
                        {
                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is incorrect, changing", setting.Subroutine.ToString(), setting.Description);
                            while (subSetting != value)
                            {
                                ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x15, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                                iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                   setting.Subroutine.ToString(),
                                   data.ProgramMode,
                                   data.DisplayDigits.ToString(),
                                   data.Flags,
                                   data.Side,
                                   data.OpCode2);

                                animalType = data.MilkYieldWindow;
                                if (animalType == "COW")
                                { value = MicroMarque3sAnimalType.Cows; }
                                else if (animalType == "SHE")
                                { value = MicroMarque3sAnimalType.Sheep; }
                                else if (animalType == "GOA")
                                { value = MicroMarque3sAnimalType.Goats; }
                            }
                        }
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting is correct", setting.Subroutine.ToString(), setting.Description);
                    }
                    else
                    {
                        iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Internal Error, setting is not MicroMarque3sAnimalType", setting.Subroutine.ToString(), setting.Description);
                    }
                }
                else
                {
                    setting.Value = value;
                    iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Setting = {2}", setting.Subroutine.ToString(), setting.Description, setting.Value);
                }
            }
            else if (setting.ExpectedType == typeof(List<MicroMarque3sFeederCalibration>))
            { //CupCalibration
                // Cup calibration is a list with one entry per stall and side. The terminal's
                // current stall comes from the stall number window, its value from the cow number
                // window and its side from the side LEDs. Stall count and parlour type come from
                // settings 982 and 701 in the current list.
                byte command = 0x00;
                int stall = 0;
                MicroMarque3sSide side = data.Side;
                int cupCalibration = 0;
                int stalls = GetNumberOfStalls();
                MicroMarque3sParlourType parlourType = GetParlourType();

                // Parse failures leave 0, so a blank stall window makes the first round record
                // stall 0.
                int.TryParse(data.StallNumberWindow.TrimStart(new char[] { ' ' }), out stall);
                int.TryParse(data.CowNumberWindow.TrimStart(new char[] { ' ' }), out cupCalibration);

                List<MicroMarque3sFeederCalibration> list = null;

                //Create list if setting is not ready to change
                //Or List has not yet been created
                //change == false           means that we are reading the setting
                //setting.Value == null     means the list has not been created
                if (!change || setting.Value == null)
                {
                    // When reading, or when an upload supplies no list, a fresh list of default
                    // entries with value 200 is built and assigned to setting.Value before the
                    // walk. The walk below then replaces defaults as it visits each cup.
                    iLogFile.WriteLine("RunSubroutine() -> Creating List<MicroMarque3sFeederCalibration> with {0} stalls", stalls);
                    list = new List<MicroMarque3sFeederCalibration>();
                    setting.Value = list;

                    // Single-sided parlours get left entries only; others get both sides, so 4
                    // stalls give 1L, 1R, 2L, 2R, 3L, 3R, 4L, 4R.
                    if (parlourType == MicroMarque3sParlourType.SingleSidedHerringbone)
                    {
                        for (int x = 1; x <= stalls; x++)
                        {
                            list.Add(new MicroMarque3sFeederCalibration(x, MicroMarque3sSide.Left, 200));
                        }
                    }
                    else
                    {
                        for (int x = 1; x <= stalls; x++)
                        {
                            list.Add(new MicroMarque3sFeederCalibration(x, MicroMarque3sSide.Left, 200));
                            list.Add(new MicroMarque3sFeederCalibration(x, MicroMarque3sSide.Right, 200));
                        }
                    }

                }
                else
                {
                    // For an upload the supplied list is trimmed to the current parlour. Entries
                    // beyond the stall count are removed, and so are right-side entries on a
                    // single-sided parlour. Kept entries are marked unchecked so that the walk
                    // below visits each one.
                    iLogFile.WriteLine("RunSubroutine() -> Cleaning List<MicroMarque3sFeederCalibration>");
                    list = setting.Value as List<MicroMarque3sFeederCalibration>;
                    
                    //Prepare List for Writing
                    if (parlourType == MicroMarque3sParlourType.SingleSidedHerringbone)
                    {
                        //Remove stalls which do not belong
                        //*Shouldn't be any right side stalls
                        //*Too many stalls 
                        for (int x = 0; x < list.Count; x++)
                        {
                            // RemoveAt shifts later entries down, so x is decremented to look at
                            // the same index again.
                            MicroMarque3sFeederCalibration calibration = list[x];
                            if (calibration.Side == MicroMarque3sSide.Right)
                            {
                                iLogFile.WriteLine("RunSubroutine() -> Stall {0} is from right hand side, parlour type is single sided, removing stall", calibration.Stall);
                                list.RemoveAt(x);
                                x--;
                            }
                            else if (calibration.Stall > stalls)
                            {
                                iLogFile.WriteLine("RunSubroutine() -> Stall {0} is greater than number of stalls ({1}), removing stall", calibration.Stall, stalls);
                                list.RemoveAt(x);
                                x--;
                            }
                            else
                            {
                                calibration.Checked = false;
                            }
                        }

                        //Add missing stalls
                        //*Number of stalls in local list does corresponds to the number of stalls
                        if (list.Count < stalls)
                        {
                            iLogFile.WriteLine("RunSubroutine() -> Number of items in the List<MicroMarque3sFeederCalibration> ({0}) is less than the number of stalls ({1}) adding missing stalls", list.Count, stalls);
                            // Missing entries get the default 200. Contains here and IndexOf below
                            // rely on MicroMarque3sFeederCalibration's own equality to decide
                            // whether a stall and side already have an entry.
                            for (int x = 1; x <= stalls; x++)
                            {
                                MicroMarque3sFeederCalibration missingStall = new MicroMarque3sFeederCalibration(x, MicroMarque3sSide.Left, 200);
                                if (!list.Contains(missingStall))
                                {
                                    iLogFile.WriteLine("RunSubroutine() -> Adding value for stall {0} Left", x);
                                    list.Add(missingStall);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int x = 0; x < list.Count; x++)
                        {
                            MicroMarque3sFeederCalibration calibration = list[x];
                            if (calibration.Stall > stalls)
                            {
                                iLogFile.WriteLine("RunSubroutine() -> Stall {0} is greater than number of stalls ({1}), removing stall", calibration.Stall, stalls);
                                list.RemoveAt(x);
                                x--;
                            }
                            else
                            {
                                calibration.Checked = false;
                            }
                        }

                        //Add missing stalls
                        //*Number of stalls in local list does corresponds to the number of stalls
                        if (list.Count < stalls * 2)
                        {
                            iLogFile.WriteLine("RunSubroutine() -> Number of items in the List<MicroMarque3sFeederCalibration> ({0}) is less than the number of stalls ({1}) adding missing stalls", list.Count, stalls);
                            // Both sides are checked per stall, so a list holding 6 of the 8
                            // entries for 4 stalls gains only the 2 missing ones.
                            for (int x = 1; x <= stalls; x++)
                            {
                                //Check both sides for each stall
                                MicroMarque3sFeederCalibration stallLeft = new MicroMarque3sFeederCalibration(x, MicroMarque3sSide.Left, 200);
                                if (!list.Contains(stallLeft))
                                {
                                    iLogFile.WriteLine("RunSubroutine() -> Adding value for stall {0} Left", x);
                                    list.Add(stallLeft);
                                }

                                MicroMarque3sFeederCalibration stallRight = new MicroMarque3sFeederCalibration(x, MicroMarque3sSide.Right, 200);
                                if (!list.Contains(stallRight))
                                {
                                    iLogFile.WriteLine("RunSubroutine() -> Adding value for stall {0} Right", x);
                                    list.Add(stallRight);
                                }
                            }
                        }
                    }                    
                }


                // Sorting sets the visiting order, in whatever order the type's comparison gives,
                // because each round below moves to the first unchecked entry in list order.
                list.Sort();

                // Each round records the cup the terminal currently shows and then steps to the
                // first entry still unchecked. The loop ends when no entry is left unchecked.
                while (true)
                {
                    // identifiedCup holds what the terminal currently shows: stall, side and
                    // calibration value.
                    MicroMarque3sFeederCalibration identifiedCup = new MicroMarque3sFeederCalibration(stall, side, cupCalibration);
                    int index = list.IndexOf(identifiedCup);

                    //No change means we are not writing, just getting value
                    if (!change)
                    {
                        // Reading marks the shown cup checked and puts it in place of the default
                        // entry, or appends it if the list had no entry for that stall and side.
                        identifiedCup.Checked = true;
                        if (index == -1)
                        {
                            list.Add(identifiedCup);

                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Stall {2}{3} = {4} -> Calibration missing -> Adding",
                                setting.Subroutine.ToString(),
                                setting.Description,
                                stall,
                                side == MicroMarque3sSide.Left ? "L" : "R",
                                cupCalibration);
                        }
                        else
                        {
                            list[index] = identifiedCup;

                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Stall {2}{3} = {4}",
                                setting.Subroutine.ToString(),
                                setting.Description,
                                stall,
                                side == MicroMarque3sSide.Left ? "L" : "R",
                                cupCalibration);
                        }
                    }
                    else
                    {
                        // On upload, a cup with no list entry is kept as shown and marked checked.
                        // An entry with a different value is changed on the terminal, and a
                        // matching entry is just marked checked.
                        if (index == -1)
                        {
                            identifiedCup.Checked = true;
                            list.Add(identifiedCup);
                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Stall {2}{3} = {4} -> Calibration missing -> Adding",
                                setting.Subroutine.ToString(),
                                setting.Description,
                                stall,
                                side == MicroMarque3sSide.Left ? "L" : "R",
                                cupCalibration);

                        }
                        else if (list[index].Value != identifiedCup.Value)
                        {
                            //CHANGE
                            MicroMarque3sFeederCalibration subSetting = list[index];

                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Stall {2}{3} = {4} -> Calibration incorrect -> Changing",
                                setting.Subroutine.ToString(),
                                setting.Description,
                                stall,
                                side == MicroMarque3sSide.Left ? "L" : "R",
                                cupCalibration);

                            // The change key 0x15 is pressed until the terminal asks for a value.
                            // The wanted value is then entered as five digits and the cow number
                            // window is parsed again into identifiedCup.Value, which ends the loop
                            // when it matches. Unlike the integer case, this digit entry waits for
                            // a display write.
                            while (subSetting.Value != identifiedCup.Value)
                            {
                                ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x15, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 });
                                iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                    setting.Subroutine.ToString(),
                                    data.ProgramMode,
                                    data.DisplayDigits.ToString(),
                                    data.Flags,
                                    data.Side,
                                    data.OpCode2);

                                if (data.RequestValue)
                                {
                                    byte[] displayFormat = Encoding.ASCII.GetBytes(subSetting.Value.ToString("00000"));
                                    ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, 0x0F, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30, displayFormat[0], displayFormat[1], displayFormat[2], displayFormat[3], displayFormat[4] });
                                    iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                        setting.Subroutine.ToString(),
                                        data.ProgramMode,
                                        data.DisplayDigits.ToString(),
                                        data.Flags,
                                        data.Side,
                                        data.OpCode2);

                                    int.TryParse(data.CowNumberWindow.TrimStart(new char[] { ' ' }), out cupCalibration);
                                    identifiedCup.Value = cupCalibration;
                                }
                            }
                            // subSetting is the list entry itself, so marking it checked removes
                            // it from the search for the next unchecked cup.
                            subSetting.Checked = true;
                        }
                        else
                        {
                            list[index].Checked = true;

                            iLogFile.WriteLine("RunSubroutine({0}) -> '{1}' -> Stall {2}{3} = {4} -> Calibration correct",
                                setting.Subroutine.ToString(),
                                setting.Description,
                                stall,
                                side == MicroMarque3sSide.Left ? "L" : "R",
                                cupCalibration);
                        }
                    }

                    // The next target is the first entry in list order that is still unchecked.
                    // List order is the sorted order from above, plus any entries appended during
                    // the walk.
                    MicroMarque3sFeederCalibration nextUnchecked = null;
                    for (int x = 0; x < list.Count; x++)
                    {
                        if (!list[x].Checked)
                        {
                            nextUnchecked = list[x];
                            break;
                        }
                    }

                    if (nextUnchecked == null)
                    {
                        list.Sort();
                        break;
                    }
                    else
                    {
                        iLogFile.WriteLine("RunSubroutine({0}) -> Next unchecked stall is {1}{2}", setting.Subroutine.ToString(), nextUnchecked.Stall, nextUnchecked.Side == MicroMarque3sSide.Left ? "L" : "R");
                                
                        // Steps are taken one key at a time: the side first with 0x13, then the
                        // stall number back with 0x51 or forward with 0x11. Stall, side and value
                        // are read again after each key. For example, from 3R to target 2L the
                        // first key switches side and one step back then reaches 2L.
                        while (stall != nextUnchecked.Stall || side != nextUnchecked.Side)
                        {
                            if (side != nextUnchecked.Side)
                            {
                                command = 0x13; //I_SIDESW
                                iLogFile.WriteLine("RunSubroutine({0}) -> Change side", setting.Subroutine.ToString());
                            }
                            else
                            {
                                if (stall > nextUnchecked.Stall)
                                {
                                    command = 0x51; //I_MENUP
                                    iLogFile.WriteLine("RunSubroutine({0}) -> Step back", setting.Subroutine.ToString());
                                }
                                else if (stall < nextUnchecked.Stall)
                                {
                                    command = 0x11; //I_FORWARD
                                    iLogFile.WriteLine("RunSubroutine({0}) -> Step forward", setting.Subroutine.ToString());
                                }
                            }
                            
                            
                            // ignoreMultiplePolls is true here, so a step key is repeated only
                            // after 50 polls pass without display data following the send.
                            ProcessTerminalData(data, new byte[] { 0x8A, 0x7D, command, data.OpCode1, data.OpCode2, 0x30, 0x30, 0x30, 0x30 }, true, true);
                            iLogFile.WriteLine("RunSubroutine({0}) -> Program Mode = {1}, Display = \"{2}\", Flags = \"{3}\", Side = \"{4}\", OpCode2 = {5}",
                                setting.Subroutine.ToString(),
                                data.ProgramMode,
                                data.DisplayDigits.ToString(),
                                data.Flags,
                                data.Side,
                                data.OpCode2);
                            // Position is read again after every key so the while test sees where
                            // the terminal is. cupCalibration is refreshed too, so the next round
                            // records the value at the new cup.
                            side = data.Side;
                            int.TryParse(data.StallNumberWindow.TrimStart(new char[] { ' ' }), out stall);
                            //CupUGis may be present even if in single sided
                            int.TryParse(data.CowNumberWindow.TrimStart(new char[] { ' ' }), out cupCalibration);
                        }
                    }                  
                }
            }
        }

        /// <summary>
        /// Finds setting 2 in the list and lets the base class read the version with its own packet
        /// reader. If the base reports -1, it reads setting 2 as a normal subroutine instead.
        /// Either way setting 2 ends up holding the version and marked executed, and the loops in
        /// DownloadSettings and UploadSettings skip subroutine 2.
        /// </summary>
        protected override void GetMicroMarque3sInfo()
        {
            iLogFile.WriteLine("GetMicroMarque3sInfo()");
            MicroMarque3sSetting iSubroutineTwo = null;
            for (int x = 0; x < iMicroSubroutines.Count; x++)
            {
                if (iMicroSubroutines[x].Subroutine == 2)
                {
                    iSubroutineTwo = iMicroSubroutines[x];
                    break;
                }
            }

            // A list without setting 2 ends the run here, and the general catch in
            // DownloadSettings or UploadSettings reports the exception.
            if (iSubroutineTwo == null)
            {
                iLogFile.WriteLine("GetMicroMarque3sInfo() -> Failed, There is no subroutine number 2 identifier in the subroutine list");
                throw new NullReferenceException("Error: There is no subroutine number 2 identifier in the subroutine list");
            }

            // Switched to the serial port's packet reader only for the base call and switched back
            // straight after.
            getPacketFromTerminal = false;
            base.GetMicroMarque3sInfo();
            getPacketFromTerminal = true;

            if (iMicroMarque3sVersion == -1)
            {
                iLogFile.WriteLine("GetMicroMarque3sInfo() -> Control version is pre V4.29, querying version using subroutine 2");
                RunSubroutine(iSubroutineTwo, false);
                // Precondition: setting 2 must have ExpectedType int and its display must parse,
                // since only then does RunSubroutine store an int for this cast.
                iMicroMarque3sVersion = (int)iSubroutineTwo.Value;
            }
            else
            {
                iSubroutineTwo.Value = iMicroMarque3sVersion;
            }

            iSubroutineTwo.Executed = true;
            iLogFile.WriteLine("GetMicroMarque3sInfo() -> Control Software Version {0}", iMicroMarque3sVersion);
        }

        /// <summary>
        /// Returns the value of the first setting 982 as the stall count, or 0 when the list has
        /// none. During a download this is whatever the loop has read so far.
        /// </summary>
        private int GetNumberOfStalls()
        {
            foreach (MicroMarque3sSetting s in iMicroSubroutines)
            {
                if( s.Subroutine == 982)
                {
                    return (int)s.Value; 
                }
            }

            return 0;
        }
        
        /// <summary>
        /// Returns setting 701, or Herringbone when absent or not read (701 needs firmware 463).
        /// </summary>
        private MicroMarque3sParlourType GetParlourType()
        {
            foreach (MicroMarque3sSetting s in iMicroSubroutines)
            {
                if (s.Subroutine == 701 && s.Value != null)
                {
                    return (MicroMarque3sParlourType)s.Value;
                }
            }

            return MicroMarque3sParlourType.Herringbone;
        }

        /// <summary>
        /// Ends a session. It resets the display to the home screen, then answers polls until a
        /// packet has shown position 0x12, after which the next poll returns. Before that, each
        /// poll gets the same constant command again, up to 20 times, before it gives up with an
        /// exception. Only packets whose second byte is 0x7F or 0x00 are inspected.
        /// </summary>
        private void EndCommunications()
        {
            iLogFile.WriteLine("EndCommunications()");
            PurgeBuffer();
            ResetControl();

            int attemptedRetrys = 0;
            bool returningToFeedMode = false;

            while (WaitForTerminalData())
            {
                if ((iRecieveBuffer[1] == 0x7F) || (iRecieveBuffer[1] == 0x00))
                {                   
                    for (int x = 2; x < iRecieveBuffer.Length; x++)
                    {
                        switch (iRecieveBuffer[x])
                        {
                            case 0x05:
                                // 0x05 carries two opcode bytes, which are skipped so they are not
                                // read as commands.
                                x = x + 2;//Take, OpCode1, OpCode2
                                continue;
                            case 0x09:
                                if (returningToFeedMode)
                                {
                                    iLogFile.WriteLine("EndCommunications() - > Return on poll");
                                    iLogFile.WriteLine();
                                    return;
                                }
                                else if (++attemptedRetrys > 20)
                                {
                                    // The counter grows once per poll until 0x12 has been seen:
                                    // polls 1 to 20 each resend the command, and poll 21 throws.
                                    throw new Exception("Error, could not reset the control");
                                }
                                iTransmitBuffer.Clear();
                                iTransmitBuffer.AddRange(new byte[] { 0x8A, 0x7F, 0x7F, 0x78, 0x00, (byte)'0', (byte)'0', (byte)'0', (byte)'0' });
                                TransmitBuffer(false, true);
                                iLogFile.Write("EndCommunications() -> Packet sent -> ");
                                foreach (byte b in iTransmitBuffer)
                                {
                                    iLogFile.Write("{0}, ", b.ToString());
                                }
                                iLogFile.WriteLine();
                                continue;
                            case 0x12:
                                // Position 0x12 followed by 0x2E is the program LED on, as in
                                // ProcessTerminalData. If ProcessTerminalData toggled program mode
                                // during the run, ToggleProgramMode is sent once more here. Any
                                // 0x12 at all sets returningToFeedMode, so the next poll ends the
                                // session.
                                if (iReturnToFeedMode && iRecieveBuffer[x + 1] == 0x2E) 
                                {
                                    ToggleProgramMode();
                                }
                                returningToFeedMode = true;
                                continue;
                            
                            case 0x19:
                            case 0x1A:
                                // 0x19 and 0x1A each skip the byte that follows them.
                                x++;
                                continue;
                            default:
                                continue;                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a setting that does not fit the control's version to a predefined setting that
        /// does, carrying the value across. 980 and 989 both become setting 701: true means Abreast
        /// or Rotary respectively, and false means Herringbone. Other subroutines map to the same
        /// number in a version range that fits, and only a change between control flags and gate
        /// flags is converted; any other match is rejected. Returns false when there is no value or
        /// no target.
        /// </summary>
        private bool ConvertSubroutineVersion(MicroMarque3sSetting inSub, out MicroMarque3sSetting outSub)
        {
            outSub = null;
            if (inSub.Value != null)
            {
                List<MicroMarque3sSetting> AllSettings = MicroMarque3sSetting.BuildSubroutineList();
                // The search runs over the whole predefined list without stopping, so if several
                // 701 entries fit the version, the last one is used.
                if (inSub.Subroutine == 980)
                {
                    for (int x = 0; x < AllSettings.Count; x++)
                    {
                        MicroMarque3sSetting preDefinedSub = AllSettings[x];
                        if (preDefinedSub.Subroutine == 701)// ParlourType
                        {
                            if (iMicroMarque3sVersion >= preDefinedSub.MinimumSoftwareVersion &&
                                iMicroMarque3sVersion <= preDefinedSub.MaximumSoftwareVersion)
                            {
                                outSub = preDefinedSub;
                            }
                        }
                    }

                    if (outSub != null && inSub.Value is bool)
                    {
                        bool state = (bool)inSub.Value;
                        outSub.Value = (state) ? MicroMarque3sParlourType.Abreast : MicroMarque3sParlourType.Herringbone;
                    }
                }
                else if (inSub.Subroutine == 989)
                {
                    for (int x = 0; x < AllSettings.Count; x++)
                    {
                        MicroMarque3sSetting preDefinedSub = AllSettings[x];
                        if (preDefinedSub.Subroutine == 701)// ParlourType
                        {
                            if (iMicroMarque3sVersion >= preDefinedSub.MinimumSoftwareVersion &&
                                iMicroMarque3sVersion <= preDefinedSub.MaximumSoftwareVersion)
                            {
                                outSub = preDefinedSub;
                            }
                        }
                    }

                    if (outSub != null && inSub.Value is bool)
                    {
                        bool state = (bool)inSub.Value;
                        outSub.Value = (state) ? MicroMarque3sParlourType.Rotary : MicroMarque3sParlourType.Herringbone;
                    }
                }
                else
                {
                    for (int x = 0; x < AllSettings.Count; x++)
                    {
                        MicroMarque3sSetting preDefinedSub = AllSettings[x];
                        if (preDefinedSub.Subroutine == inSub.Subroutine)
                        {
                            if (iMicroMarque3sVersion >= preDefinedSub.MinimumSoftwareVersion &&
                                iMicroMarque3sVersion <= preDefinedSub.MaximumSoftwareVersion)
                            {
                                outSub = preDefinedSub;
                            }
                        }
                    }

                    if (outSub != null)
                    {
                        // Control flags gain ClearDuringHouseKeeping when moved to gate flags; the
                        // other bits keep their positions through the casts.
                        if (inSub.ExpectedType == typeof(MicroMarque3sFlagsSetting) &&
                            outSub.ExpectedType == typeof(MicroMarque3sGateFlagsSetting))
                        {
                            MicroMarque3sGateFlagsSetting flags = (MicroMarque3sGateFlagsSetting)((MicroMarque3sFlagsSetting)inSub.Value);
                            flags |= MicroMarque3sGateFlagsSetting.ClearDuringHouseKeeping;
                            outSub.Value = flags;
                        }
                        else if (inSub.ExpectedType == typeof(MicroMarque3sGateFlagsSetting) &&
                            outSub.ExpectedType == typeof(MicroMarque3sFlagsSetting))
                        {
                            // Going the other way keeps only the low seven bits: the cast to byte
                            // drops anything above 0xFF and the mask drops 0x80, so gate flags
                            // 0x0341 become control flags 0x41.
                            outSub.Value = (MicroMarque3sFlagsSetting)(((byte)((MicroMarque3sGateFlagsSetting)inSub.Value)) & 0x7F);
                        }
                        else
                        {
                            // The same type on both sides, or any other pairing, is not converted,
                            // so the upload loop skips the setting.
                            outSub = null;
                        }
                    }
                }
            }
            return outSub != null; //If not null then we have found a value.
        }

        /// <summary>
        /// Main download method. Downloads the settings from the control.
        /// </summary>
        /// <returns>True if the settings could be downloaded.</returns>
        public override bool Download()
        {
            return DownloadSettings();
        }

        /// <summary>
        /// File in the logs folder that DownloadSettings serializes the downloaded settings into;
        /// it is separate from the per-run log files.
        /// </summary>
        public static string DefaultLogFilePath
        {
            get
            {
                return Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.Logs), "Mk3sSettings.txt");
            }
        }

        /// <summary>
        /// Reads every setting that fits the control's version into iMicroSubroutines and
        /// serializes the list. The order is: open the log, connect, wait for program mode, rebuild
        /// the list, read the version, run each fitting setting, serialize, then end the session.
        /// Any failure is written to the event log, reported through ErrorInformation and a
        /// progress event, and returns false; the finally block always disconnects and closes the
        /// log.
        /// </summary>
        public bool DownloadSettings()
        {
            try
            {
                // FileMode.Create truncates the previous download log, so the file holds only the
                // current run.
                iLogFile = new StreamWriter(new FileStream(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.Logs), "Mk3sSettingsDownloadLog.txt"), FileMode.Create, FileAccess.ReadWrite));
                iLogFile.WriteLine("Download started at {0}", DateTime.Now.ToString());
                iLogFile.WriteLine();

                iLogFile.WriteLine("DownloadSettings()");

                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s Settings Download Started at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff")), EventLogEntryType.Information, EventLogWriterSources.General);

                // A failed connect returns false at once. The finally block below still
                // disconnects and closes the log, and the error progress event at the end is not
                // raised again, since this return skips it.
                if (!Connect())
                {
                    iLogFile.WriteLine("Connect() -> Failed to find TELLETIA Micro Marque 3s Parlour Control");
                    ErrorInformation = LocaleManager.GetUIString("MicroMarque3sProvider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }

                CheckProgramMode();

                // The list given to the constructor is cleared and refilled with the full
                // predefined list, so a download reads every known subroutine rather than the
                // caller's selection.
                iMicroSubroutines.Clear();
                iMicroSubroutines.AddRange(MicroMarque3sSetting.BuildSubroutineList());
                GetMicroMarque3sInfo(); //Get version

                // Settings run in list order, and later ones use earlier results:
                // GetNumberOfStalls uses 982, GetParlourType uses 701 and RunIDSSubroutine uses
                // 312. Those entries must come earlier in BuildSubroutineList for the lookups to
                // see read values.
                for (int x = 0; x < iMicroSubroutines.Count; x++)
                {
                    MicroMarque3sSetting setting = iMicroSubroutines[x];
                    if (iMicroMarque3sVersion >= setting.MinimumSoftwareVersion &&
                        iMicroMarque3sVersion <= setting.MaximumSoftwareVersion &&
                        setting.Subroutine != 2)
                    {
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroMarque3sSettingsDownloader_RunSubroutine", setting.Subroutine, setting.Description), x, iMicroSubroutines.Count));
                        // IDS settings have their own reader, and all others are read with change
                        // false. Executed is set only for settings that fit the version.
                        if (setting.ExpectedType == typeof(MicroMarque3sIDSSubroutine) ||
                            setting.ExpectedType == typeof(List<MicroMarque3sIDSSubroutine>))
                        {
                            RunIDSSubroutine(setting);
                        }
                        else
                        {
                            RunSubroutine(setting, false);
                        }
                        setting.Executed = true;
                    }
                }

                // The settings file is written before EndCommunications, so a failure while ending
                // the session still leaves the settings saved, though the method then returns
                // false.
                MicroMarque3sSettingsSerializer.Serialize(DefaultLogFilePath, iMicroSubroutines);

                EndCommunications();
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_DownloadComplete"), 1, 1));

                return true;

            }
            catch (TimeoutException te)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadTimeOut");
                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s Download Error: Timeout Exception:\r\n{0}", te.ToString()), EventLogEntryType.Error, EventLogWriterSources.General);
            }
            catch (Exception ex)
            {
                // GetPacket signals cancel with a plain Exception, so it lands here. Cancel is
                // cleared first because GetPacket stops reading while it is set, and
                // EndCommunications has to read packets to reset the terminal.
                if (Cancel)
                {
                    Cancel = false;
                    EndCommunications();
                }
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadFailed", new object[] { ex.ToString() });
                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s Download Error: Exception:\r\n{0}", ex.ToString()), EventLogEntryType.Error, EventLogWriterSources.General);
            }
            finally
            {
                // Runs on every path, including the early return after a failed connect.
                // EnableSaves is called on iAnimalCollection if one is set, then the port is
                // disconnected and the log is flushed, closed and released.
                if (iAnimalCollection != null)
                {
                    iAnimalCollection.EnableSaves();
                }
                Disconnect();
                iLogFile.WriteLine("DownloadSettings() -> Finished");
                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s Download Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff")), EventLogEntryType.Information, EventLogWriterSources.General);
                iLogFile.Flush();
                iLogFile.Close();
                iLogFile.Dispose();
                iLogFile = null;
            }

            // Reached only after one of the catch blocks, so ErrorInformation holds the message
            // set there.
            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }

        public override bool Upload()
        {
            return UploadSettings();
        }

        /// <summary>
        /// Nothing is deleted; the call just reports success.
        /// </summary>
        public override bool Delete()
        {
            return true;
        }

        /// <summary>
        /// Writes the settings passed to the constructor to the control. After connecting, checking
        /// program mode and reading the version, it writes each non-IDS setting other than 2. A
        /// setting that fits the version goes through RunSubroutine with change true, and one that
        /// does not goes through ConvertSubroutineVersion when an equivalent exists. Errors are
        /// handled as in DownloadSettings, except that a cancel does not run EndCommunications.
        /// </summary>
        public bool UploadSettings()
        {
            try
            {
                iLogFile = new StreamWriter(new FileStream(Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.Logs), "Mk3sSettingsUploadLog.txt"), FileMode.Create, FileAccess.ReadWrite));
                iLogFile.WriteLine("Upload started at {0}", DateTime.Now.ToString());
                iLogFile.WriteLine();

                iLogFile.WriteLine("UploadSettings()");

                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s Settings Download Started at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff")), EventLogEntryType.Information, EventLogWriterSources.General);

                if (!Connect())
                {
                    iLogFile.WriteLine("Connect() -> Failed to find TELLETIA Micro Marque 3s Parlour Control");
                    ErrorInformation = LocaleManager.GetUIString("MicroMarque3sProvider_Error_CouldNotFindControl");
                    OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
                    return false;
                }

                CheckProgramMode();
                GetMicroMarque3sInfo(); //Get version


                // Returning here skips EndCommunications; the finally block still disconnects and
                // closes the log.
                if (iMicroSubroutines == null || iMicroSubroutines.Count == 0)
                {
                    iLogFile.WriteLine("UploadSettings() -> Error: No subroutines in list to upload.");
                    EventLogWriter.WriteEntry("TELLETIA Micro Marque 3s Upload Error: No subroutines in list to upload.", EventLogEntryType.Error, EventLogWriterSources.General);

                    return false;
                }
                    
              for (int x = 0; x < iMicroSubroutines.Count; x++)
                {
                    MicroMarque3sSetting setting = iMicroSubroutines[x];
                    // IDS settings and setting 2 are not written on upload.
                    if (setting.ExpectedType != typeof(MicroMarque3sIDSSubroutine) &&
                        setting.ExpectedType != typeof(List<MicroMarque3sIDSSubroutine>) &&
                        setting.Subroutine != 2)
                    {
                        MicroMarque3sSetting convertedSub = null;
                        OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("MicroMarque3sSettingsDownloader_RunSubroutine", setting.Subroutine, setting.Description), x, iMicroSubroutines.Count));
                        // A setting inside the version range is written as is. Otherwise the
                        // converted predefined setting is written in its place, and the caller's
                        // entry keeps its own value.
                        if (iMicroMarque3sVersion >= setting.MinimumSoftwareVersion &&
                            iMicroMarque3sVersion <= setting.MaximumSoftwareVersion)
                        {
                            RunSubroutine(setting, true);
                        }
                        else if (ConvertSubroutineVersion(setting, out convertedSub))
                        {
                            RunSubroutine(convertedSub, true);
                        }
                        // Executed is set for every non-IDS setting other than 2, whether it was
                        // written, converted or passed over because nothing fitted.
                        setting.Executed = true;
                    }
                }

                EndCommunications();
                OnProgressChanged(new CommunicationsProgressChangedEventArgs(LocaleManager.GetUIString("ConnectionControl_Messages_UploadComplete"), 1, 1));

                return true;

            }
            catch (TimeoutException te)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadTimeOut");
                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s Upload Error: Timeout Exception:\r\n{0}", te.ToString()), EventLogEntryType.Error, EventLogWriterSources.General);
            }
            catch (Exception ex)
            {
                ErrorInformation = LocaleManager.GetUIString("ConnectionControl_Error_DownloadFailed", new object[] { ex.ToString() });
                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s Upload Error: Exception:\r\n{0}", ex.ToString()), EventLogEntryType.Error, EventLogWriterSources.General);
            }
            finally
            {
                if (iAnimalCollection != null)
                {
                    iAnimalCollection.EnableSaves();
                }
                Disconnect();
                iLogFile.WriteLine("UploadSettings() -> Finished");
                EventLogWriter.WriteEntry(string.Format("TELLETIA Micro Marque 3s Upload Finished at: {0}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fffff")), EventLogEntryType.Information, EventLogWriterSources.General);
                iLogFile.Flush();
                iLogFile.Close();
                iLogFile.Dispose();
                iLogFile = null;
            }

            OnProgressChanged(new CommunicationsProgressChangedEventArgs(ErrorInformation, 0, 0));
            return false;
        }
        
        /// <summary>
        /// Closes a log writer left open. After a normal run, DownloadSettings or UploadSettings
        /// have already set it to null, so then there is nothing to close.
        /// </summary>
        public void Dispose()
        {
            if (iLogFile != null)
            {
                iLogFile.Close();
                iLogFile.Dispose();
                iLogFile = null;
            }
        }
    }
}
