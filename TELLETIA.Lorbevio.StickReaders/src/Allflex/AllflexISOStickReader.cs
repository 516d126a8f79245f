using System;
using System.IO.Ports;
using System.Threading;
using System.ComponentModel;


namespace TELLETIA.Lorbevio.StickReaders.Allflex {

    public class AllflexISOStickReader : IStickReader {

        /// <summary>
        /// Static, so every instance of this class shares one lock and one reader's timer tick can
        /// block another's.
        /// </summary>
        private static object lockObject = new object();

        private Timer pingTimer;
        private SerialPort serialPort;
        private ISynchronizeInvoke synchronizingObject;

        private StickReaderState stickReaderState = StickReaderState.Disconnected;
        private string serialPortBuffer = String.Empty;
        /// <summary>
        /// MaxValue until the first connect so no ping is due before a reader has been found.
        /// </summary>
        private DateTime lastPingSent = DateTime.MaxValue;
        private DateTime lastPingRecieved = DateTime.MinValue;

        public event StickReaderTagRecievedEventHandler TagRecieved;

        public event EventHandler StickReaderConnected;
        public event EventHandler StickReaderDisconnected;

        public AllflexISOStickReader() {

        }

        /// <summary>
        /// Probes each serial port with "V" and takes the first that answers with the reader banner
        /// within about one second. Runs under lockObject from the timer; on no match the state
        /// stays Connecting and the next tick probes again.
        /// </summary>
        private void InternalConnect() {
            try {

                foreach ( String portName in SerialPort.GetPortNames() ) {
                    SerialPort port = null;
                    try {

                        port = new SerialPort {
                            PortName = portName,
                            BaudRate = 9600,
                            Parity = Parity.None,
                            DataBits = 8,
                            StopBits = StopBits.One,
                            ReadTimeout = 500,
                            WriteTimeout = 500
                        };

                        port.Open();
                        port.Write( "V" );

                        DateTime start = DateTime.Now;
                        String buffer = String.Empty;
                        do {

                            if ( port.BytesToRead > 0 ) {

                                buffer += port.ReadExisting();

                                // The banner may arrive over several reads, so the whole
                                // accumulated buffer is searched each time.
                                if ( buffer.IndexOf( "Allflex Stick Reader" ) >= 0 ) {

                                    stickReaderState = StickReaderState.Connected;
                                    lastPingSent = DateTime.Now;
                                    lastPingRecieved = DateTime.Now;
                                    serialPort = port;

                                    // Drops any bytes left after the banner so they are not parsed
                                    // as a tag or ping reply.
                                    // (Mono's ReadExisting throws when nothing is pending.)
                                    if ( serialPort.BytesToRead > 0 )
                                        serialPort.ReadExisting();
                                    serialPort.DataReceived += serialPort_DataReceived;

                                    try {
                                        if ( StickReaderConnected != null ) {
                                            // Invoke asynchronously in this case or some restart in Can do a synchronous 
                                            // call on the same thread. If it's the same thread as the StickReader event 
                                            // thread then all code executed in response to the event runs before it 
                                            // completes and you just locked up your reader for no reason.
                                            if ( synchronizingObject != null && synchronizingObject.InvokeRequired ) {
                                                synchronizingObject.BeginInvoke( StickReaderConnected, new Object[] { this, EventArgs.Empty } );
                                            } else {
                                                StickReaderConnected( this, EventArgs.Empty );
                                            }
                                        }
                                    } catch ( Exception ) {
                                    }
                                    // Leaves the port open; every port that did not answer is
                                    // closed below.
                                    return;

                                }

                            }

                            Thread.Sleep( 100 );

                        } while ( DateTime.Now.Subtract( start ).TotalSeconds < 1.0d );

                        port.Close();

                    } catch (Exception) {
                        // A probe that fails after Open closes its port, so it does not stay open
                        // and block later opens.
                        if ( port != null )
                            port.Close();
                    }
                }

            } catch (Exception) {
            }
        }

        /// <summary>
        /// A failed write is ignored; the missing reply then trips the 15 second timeout in
        /// CheckStickReader.
        /// </summary>
        private void InternalPing() {
            try {
                serialPort.Write( "p" );
                lastPingSent = DateTime.Now;
            } catch (Exception) {
            }
        }

        /// <summary>
        /// The state is set to next even if closing fails, so the timer never keeps using a half
        /// closed port.
        /// </summary>
        private void InternalDisconnect( StickReaderState next ) {

            try {

                serialPort.DataReceived -= serialPort_DataReceived;
                serialPort.Close();

            } catch (Exception) {
            } finally {
                serialPort = null;
                serialPortBuffer = String.Empty;
                stickReaderState = next;
            }

            try {
                if ( StickReaderDisconnected != null ) {
                    // Invoke asynchronously in this case or some restart in Can do a synchronous 
                    // call on the same thread. If it's the same thread as the StickReader event 
                    // thread then all code executed in response to the event runs before it 
                    // completes and you just locked up your reader for no reason.
                    if ( synchronizingObject != null && synchronizingObject.InvokeRequired ) {
                        synchronizingObject.BeginInvoke( StickReaderDisconnected, new Object[] { this, EventArgs.Empty } );
                    } else {
                        StickReaderDisconnected( this, EventArgs.Empty );
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Timer callback every 500 ms. TryEnter skips a tick rather than queue behind a probe or a
        /// busy DataReceived handler, so ticks never stack up.
        /// </summary>
        private void CheckStickReader( object state ) {
            if ( Monitor.TryEnter( lockObject ) ) {
                try {

                    switch ( stickReaderState ) {

                        case StickReaderState.Connecting:
                            InternalConnect();
                            break;

                        case StickReaderState.Connected:

                            // Pings go out after 10 seconds of quiet and the link is dropped after
                            // 15 without a reply, leaving about 5 seconds for the answer. Dropping
                            // to Connecting starts a fresh probe on the next tick.
                            if ( DateTime.Now.Subtract( lastPingRecieved ).TotalSeconds > 15.0d ) {
                                InternalDisconnect( StickReaderState.Connecting );
                            } else if ( DateTime.Now.Subtract( lastPingSent ).TotalSeconds > 10.0d ) {
                                InternalPing();
                            }
                            break;

                        case StickReaderState.Disconnecting:
                            InternalDisconnect( StickReaderState.Disconnected );
                            break;

                    }

                } finally {
                    Monitor.Exit( lockObject );
                }
            }
        }

        /// <summary>
        /// Runs on a serial port thread and holds the lock for the whole parse so it cannot race a
        /// disconnect or probe.
        /// </summary>
        private void serialPort_DataReceived( object sender, SerialDataReceivedEventArgs e ) {
            try {
                Monitor.Enter( lockObject );

                SerialPort port = (SerialPort) sender;
                serialPortBuffer += port.ReadExisting();

                // Each complete line is taken on its own: a tag line starts with "L" and has at
                // least one character after "L", the separator and CR LF; a ping reply is "p";
                // anything else is dropped. A partial line stays buffered until the rest arrives.
                int lineEnd;
                while ( ( lineEnd = serialPortBuffer.IndexOf( "\r\n" ) ) >= 0 ) {

                    String line = serialPortBuffer.Substring( 0, lineEnd + 2 );
                    serialPortBuffer = serialPortBuffer.Substring( lineEnd + 2 );

                    if ( line.StartsWith( "L" ) && line.Length >= 4 ) {

                        // Cuts the first two characters and the trailing CR LF. Example: "L 1234
                        // 5678\r\n" gives "1234 5678", then "12345678", then "0000000012345678".
                        // Longer codes keep only their last 16 characters.
                        String tagCode = line.Substring( 2, line.Length - 4 );
                        tagCode = tagCode.Replace( " ", "" );
                        tagCode = tagCode.PadLeft( 16, '0' );
                        tagCode = tagCode.Substring( tagCode.Length - 16, 16 );

                        try {

                            if ( TagRecieved != null ) {

                                StickReaderTagRecievedEventArgs args = new StickReaderTagRecievedEventArgs( tagCode );

                                // Invoke asynchronously in this case or some restart in Can do a synchronous 
                                // call on the same thread. If it's the same thread as the StickReader event 
                                // thread then all code executed in response to the event runs before it 
                                // completes and you just locked up your reader for no reason.
                                if ( synchronizingObject != null && synchronizingObject.InvokeRequired ) {
                                    synchronizingObject.BeginInvoke( TagRecieved, new Object[] { this, args } );
                                } else {
                                    TagRecieved( this, args );
                                }

                            }

                        } catch (Exception) {
                        }

                    } else if ( line == "p\r\n" ) {

                        lastPingRecieved = DateTime.Now;

                    }

                }

            } catch (Exception) {
            } finally {
                Monitor.Exit( lockObject );
            }
        }

        public ISynchronizeInvoke SynchronizingObject {
            get { return synchronizingObject; }
            set { synchronizingObject = value; }
        }

        /// <summary>
        /// Returns false only when the lock is not free within one second. The timer is created
        /// once and keeps running after Disonnect, which only asks the next tick to close the port.
        /// </summary>
        public Boolean Connect() {
            if ( Monitor.TryEnter( lockObject, 1000 ) ) {
                try {

                    if ( stickReaderState == StickReaderState.Disconnecting || 
                        stickReaderState == StickReaderState.Disconnected ) {

                        stickReaderState = StickReaderState.Connecting;

                        if ( pingTimer == null )
                            pingTimer = new System.Threading.Timer( CheckStickReader, null, 500, 500 );

                    }

                } finally {
                    Monitor.Exit( lockObject );
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only requests the disconnect; the port is closed on the next timer tick, which raises
        /// StickReaderDisconnected.
        /// </summary>
        public Boolean Disonnect() {
            if ( Monitor.TryEnter( lockObject, 1000 ) ) {
                try {

                    stickReaderState = StickReaderState.Disconnecting;

                } finally {
                    Monitor.Exit( lockObject );
                }
                return true;
            }
            return false;
        }

    }

}
