/*
 * Internal contract for a byte-stream device: open state, text and buffer reads, fetching a packet
 * by device byte, writes that report success, and a settable cancel flag.
 */
using System.IO.Ports;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.Communications
{
    interface ICommunicationsDevice
    {
        void Close();
        string ReadExisting();
        byte[] GetPacket(byte device);

        int Read(byte[] buffer, int offset, int count);

        bool Write(byte[] buffer, int length);

        bool IsOpen { get; }
        bool Cancel { get; set; }
    }
}
