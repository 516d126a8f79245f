/*
 * One feed's daily and uneaten amounts; the update message holds two of these.
 */
namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public struct MicroM5OutOfParlourStallAnimalFeed
    {
        public float Daily;
        public float Uneaten;
    }
}
