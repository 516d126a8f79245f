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
                    try {

                        SerialPort port = new SerialPort {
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

                // A tag line is taken only when the whole buffer starts with "L" and ends with CR
                // LF; a partial line stays buffered until the rest arrives.
                if ( serialPortBuffer.StartsWith( "L" ) && serialPortBuffer.EndsWith( "\r\n" ) ) {

                    // Cuts the first two characters and the trailing CR LF. Example: "L 1234
                    // 5678\r\n" gives "1234 5678", then "12345678", then "0000000012345678".
                    // Longer codes keep only their last 16 characters.
                    String tagCode = serialPortBuffer.Substring( 2, serialPortBuffer.Length - 4 );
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

                    // The buffer is cleared only after a tag; anything else that does not start
                    // with a ping reply stays and can block later parsing.
                    serialPortBuffer = String.Empty;

                } else if ( serialPortBuffer.StartsWith( "p\r\n" ) ) {

                    // Removes just the ping reply so any following bytes stay for the next event.
                    serialPortBuffer = serialPortBuffer.Remove( 0, 3 );
                    lastPingRecieved = DateTime.Now;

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
