/*
 * Whether the feed usage monitor uses one bin or separate bins.
 */
namespace TELLETIA.Micro.Data
{
    public enum FeedUsageMonitorBinLayout
    {
        SingleBin,
        SeperateBins
    }
}
