/*
 * Where an attention came from: in the parlour, out of it, or generated from data.
 */
namespace TELLETIA.Micro.Data.Attentions
{
    public enum AttentionSource
    {
        InParlour = 0,
        OutOfParlour,
        DataGenerated
    }
}
