/*
 * Three integer result codes, numbered 0 to 2, for reader operations.
 */
namespace TELLETIA.Lorbevio.StickReaders {

    public enum StickReaderResult : int {

        Success = 0,
        Failure = 1,
        MonitorLocked = 2

    }

}
