/*
 * Holds a start and end byte pair for a rotary parlour table stall gap, both zero by default.
 */
namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    // ROTARY_PARLOUR_TABLE_STALL_GAP
    public class ROTARY_PARLOUR_TABLE_STALL_GAP
    {
        public byte start { get; set; }
        public byte end { get; set; }
        public ROTARY_PARLOUR_TABLE_STALL_GAP()
        {
            start = 0; end = 0;
        }
    }
}
