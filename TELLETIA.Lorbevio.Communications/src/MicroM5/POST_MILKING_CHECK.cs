/*
 * Holds the post-milking check settings. By default the check is disabled, with daysToAverage 7
 * and percentage 20.
 */
namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    public class POST_MILKING_CHECK
    {
        public bool enabled { get; set; }
        public byte daysToAverage { get; set; }
        public byte percentage { get; set; }
        public POST_MILKING_CHECK()
        {
            enabled = false;
            daysToAverage = 7;
            percentage = 20;
        }
    }
}
