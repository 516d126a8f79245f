/*
 * Connection states stepped through by each reader's timer; readers start in Disconnected.
 */
namespace TELLETIA.Lorbevio.StickReaders {

    public enum StickReaderState : int {

        Connecting = 0,
        Connected = 1,
        Disconnecting = 2,
        Disconnected = 3

    }

}
