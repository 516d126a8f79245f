/*
 * Listens for UDP datagrams on port 12112 on every local address, decodes each one into a typed
 * message and raises MessageRecieved. The constructor binds the socket and starts the first
 * asynchronous receive. Each callback ends that receive, parses the datagram, and re-arms in
 * finally, so the loop runs until Close disposes the client and the re-arm fails. Byte 0 selects
 * the message kind. For messages about an animal, the ASCII brand is looked up in the
 * AnimalCollection, and an unknown brand produces a MicroM5NewAnimalMessage instead. The event is
 * raised on the receive callback's thread, not on the thread that created the helper.
 */
using TELLETIA.Micro.Data;
using Serilog;
using System;
using System.Net;
using System.Net.Sockets;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5UDPHelper
    {
        /// <summary>
        /// The bind address; the callback copies it before EndReceive so that this field keeps
        /// Any:12112.
        /// </summary>
        internal IPEndPoint endPoint;
        internal UdpClient udpClient;
        /// <summary>
        /// Searched by brand for every message that names an animal.
        /// </summary>
        private AnimalCollection iAnimalCollection;

        public MicroM5UDPHelper(AnimalCollection animals)
        {
            iAnimalCollection = animals;
            udpClient = new UdpClient();

            endPoint = new IPEndPoint(IPAddress.Any, 12112);
            // ReuseAddress must be set before Bind so other sockets can share port 12112.
            udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udpClient.Client.Bind(endPoint);
            // Passes the helper itself as async state; the callback gets the client and endpoint
            // from it.
            udpClient.BeginReceive(new AsyncCallback(udpClient_ReceiveCallback), this);
        }

        public event MicroM5UDPMessageEventHandler MessageRecieved;

        private void udpClient_ReceiveCallback(IAsyncResult ar)
        {
            MicroM5UDPHelper objClient = (MicroM5UDPHelper)ar.AsyncState;
            UdpClient c = objClient.udpClient;
            // A local copy, so EndReceive writes the sender's address into it and not into the
            // field.
            IPEndPoint endPoint = objClient.endPoint;
            try
            {
                byte[] receiveBytes = c.EndReceive(ar, ref endPoint);
                // Datagrams of 0 or 1 byte are ignored, but receiving still resumes in finally. A
                // datagram shorter than the offsets a branch reads makes indexing or BitConverter
                // throw; the catch logs it and no event is raised.
                if(receiveBytes.Length>1)
                {
                    // A type code with no branch below leaves m null, so nothing is raised. That
                    // includes AnimalSorted, UnlinkedTagSorted and unknown bytes.
                    MicroM5UDPMessageType type = (MicroM5UDPMessageType)receiveBytes[0];
                    Log.Information("MicroM5UDPHelper: Message type: {messageType} length: {length} recieved", type, receiveBytes.Length);
                    MicroM5MessageBase m = null;

                    if (type == MicroM5UDPMessageType.InParlour_StallUpdate)
                    {
                        byte stall = receiveBytes[1];
                        byte side = receiveBytes[2];
                        // Only the low four bits of byte 3 hold the status; 0x31, for example,
                        // becomes 1, which is HasAnimal.
                        MicroM5StallStatus status = (MicroM5StallStatus)(byte)(receiveBytes[3] & 0x0f);
                        // UnlinkedTag reads a 64-bit value at byte 4 and expands it through
                        // MicroM5Provider.UncompressEID. Any other status, such as 0, 2, 8 or a
                        // combination like 3, gives a message with no animal whose TagCode is
                        // empty.
                        if (status == MicroM5StallStatus.HasAnimal)
                        {
                            // This layout uses the base brand offset 4, bytes 4 to 9.
                            string brand = MicroM5AnimalMessage.GetBrandFromMessage(receiveBytes);
                            // A negative index means the brand is unknown to the collection.
                            int id = iAnimalCollection.IndexOf(brand);
                            if (id >= 0)
                            {
                                m = new MicroM5InParlourStallUpdateMessage(iAnimalCollection[id])
                                {
                                    Side = side,
                                    Stall = stall
                                };
                            }
                            else
                            {
                                // Side and stall are not carried on; the message holds the brand
                                // only.
                                m = new MicroM5NewAnimalMessage(brand);
                            }
                        }
                        else if (status == MicroM5StallStatus.UnlinkedTag)
                            m = new MicroM5InParlourStallUpdateMessage(MicroM5Provider.UncompressEID(BitConverter.ToUInt64(receiveBytes, 4))) { Side = side, Stall = stall };
                        else
                             m = new MicroM5InParlourStallUpdateMessage() { Side = side, Stall = stall, Status = status};
                    }
                    else if (type == MicroM5UDPMessageType.InParlour_YieldUpdate)
                    {
                        // Yield messages place the brand at offset 5.
                        string brand = MicroM5InParlourYieldUpdateMessage.GetBrandFromMessage(receiveBytes);
                        int id = iAnimalCollection.IndexOf(brand);
                        if (id >= 0)
                        {
                            m = new MicroM5InParlourYieldUpdateMessage(iAnimalCollection[id], receiveBytes);
                        }
                        else
                        {
                            m = new MicroM5NewAnimalMessage(brand);
                        }
                    }
                    else if (type == MicroM5UDPMessageType.OutOfParlour_StallUpdate)
                    {
                        // Out-of-parlour status comes from the same nibble of byte 3.
                        MicroM5StallStatus status = (MicroM5StallStatus)(byte)(receiveBytes[3] & 0x0f);
                        if (status == MicroM5StallStatus.HasAnimal)
                        {
                            string brand = MicroM5AnimalMessage.GetBrandFromMessage(receiveBytes);
                            int id = iAnimalCollection.IndexOf(brand);
                            if (id >= 0)
                            {
                                // The constructor takes the stall from byte 1 of the buffer.
                                m = new MicroM5OutOfParlourStallAnimalUpdateMessage(iAnimalCollection[id], receiveBytes);
                            }
                            else
                            {
                                m = new MicroM5NewAnimalMessage(brand);
                            }
                        }
                        else
                        {
                            byte stall = receiveBytes[1];
                            byte side = receiveBytes[2];
                            // UnlinkedTag expands the 64-bit value at byte 4; otherwise the
                            // received status is copied and Animal stays null.
                            if(status == MicroM5StallStatus.UnlinkedTag)
                                m = new MicroM5OutOfParlourStallUpdateMessage(MicroM5Provider.UncompressEID(BitConverter.ToUInt64(receiveBytes, 4))) { Stall = stall };
                            else
                                m = new MicroM5OutOfParlourStallUpdateMessage() { Stall = stall, Status = status };
                        }
                    }
                    else if (type == MicroM5UDPMessageType.AnimalFlagsChanged)
                    {
                        // Flag-change messages use brand offset 5, and the flags follow at 11.
                        string brand = MicroM5AnimalFlagUpdateMessage.GetBrandFromMessage(receiveBytes);
                        int id = iAnimalCollection.IndexOf(brand);
                        if (id >= 0)
                        {
                            m = new MicroM5AnimalFlagUpdateMessage(iAnimalCollection[id], receiveBytes);
                        }
                        else
                        {
                            m = new MicroM5NewAnimalMessage(brand);
                        }
                    }
                    else if (type == MicroM5UDPMessageType.AnimalChanged)
                    {
                        // Uses brand offset 4 and sends only the matched Animal; no other payload
                        // bytes are read.
                        string brand = MicroM5AnimalMessage.GetBrandFromMessage(receiveBytes);
                        int id = iAnimalCollection.IndexOf(brand);
                        if (id >= 0)
                        {
                            m = new MicroM5AnimalMessage(iAnimalCollection[id]);
                        }
                        else
                        {
                            m = new MicroM5NewAnimalMessage(brand);
                        }
                    }
                    // m stays null for unhandled type codes, so no event fires for them.
                    if (m != null)
                    {
                        // Takes the sender's address from the local endPoint that EndReceive
                        // filled, built as a new IPAddress from its bytes.
                        m.IPAddress = new IPAddress(endPoint.Address.GetAddressBytes());
                        // Handlers run synchronously inside the try, so an exception a handler
                        // throws is logged below and does not stop the loop.
                        MessageRecieved?.Invoke(this, m);
                    }
                }
            }
            catch (Exception e)
            {
                // Parse failures, handler exceptions and the disposal error after Close all end up
                // here, and processing continues.
                Log.Error("MicroM5UDPHelper: Exception: {ex}", e);
            }
            finally
            {
                try
                {
                    // Re-arms after both success and failure. Once the client is closed this call
                    // throws, and the empty catch ends the loop.
                    c.BeginReceive(new AsyncCallback(udpClient_ReceiveCallback), objClient);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Disposes the socket; a pending callback then fails in EndReceive, is logged, and does
        /// not re-arm.
        /// </summary>
        public void Close()
        {
            udpClient.Close();
        }
    }

    /// <summary>
    /// Values carried in byte 0 of each datagram.
    /// </summary>
    public enum MicroM5UDPMessageType : byte
    {
        InParlour_StallUpdate = 32,
        InParlour_YieldUpdate = 33,
        OutOfParlour_StallUpdate = 34,
        AnimalSorted = 35,
        UnlinkedTagSorted = 36,
        AnimalFlagsChanged = 37,
        AnimalChanged = 38,
    }
}
