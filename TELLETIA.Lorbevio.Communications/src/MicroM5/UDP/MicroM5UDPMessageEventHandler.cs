/*
 * Handler signature for MicroM5 UDP messages, passing the decoded message as event data.
 */
namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public delegate void MicroM5UDPMessageEventHandler(object sender, MicroM5MessageBase e);
}
