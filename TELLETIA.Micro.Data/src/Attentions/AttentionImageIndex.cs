/*
 * Image indices for attention states, with Alert as zero.
 */
namespace TELLETIA.Micro.Data.Attentions
{
    public enum AttentionImageIndex
    {
        Alert = 0,
        Critical,
        Offline,
        Warning,
        Ok
	}
}
