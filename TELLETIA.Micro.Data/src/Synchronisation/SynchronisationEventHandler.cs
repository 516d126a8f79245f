/*
 * Handler signature for events that carry SynchronisationEventArgs.
 */
namespace TELLETIA.Micro.Data.Synchronisation
{
    public delegate void SynchronisationEventHandler(object sender, SynchronisationEventArgs e);
}
