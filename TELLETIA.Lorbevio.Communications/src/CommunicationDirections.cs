/*
 * Names the transfer operations: get and send variants, touch screen, and warning flags.
 */
namespace TELLETIA.Lorbevio.Communications
{
    public enum CommunicationDirections
    {
        Get,
        GetDosCSV,
        GetOutOfParlourAttentionList,
        Send,
        SendDosCSV,
        TouchScreen,
        SendWarningFlags
    }
}
