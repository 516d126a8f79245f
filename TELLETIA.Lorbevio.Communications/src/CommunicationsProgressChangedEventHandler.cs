/*
 * Handler signature for events that report communications progress through
 * CommunicationsProgressChangedEventArgs.
 */
namespace TELLETIA.Lorbevio.Communications
{
    public delegate void CommunicationsProgressChangedEventHandler(object sender, CommunicationsProgressChangedEventArgs e);
}
