/*
 * Handler signature for events reporting several micro controls found, with
 * MultipleMicroControlsFoundEventArgs.
 */
namespace TELLETIA.Lorbevio.Communications
{
    public delegate void MultipleMicroControlsFoundEventHandler(object sender, MultipleMicroControlsFoundEventArgs e);
}
