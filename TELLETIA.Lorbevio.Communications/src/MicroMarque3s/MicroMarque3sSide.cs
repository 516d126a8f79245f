/*
 * Int-backed side positions 0 to 3, so an unset value defaults to Left, not None.
 */
namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    public enum MicroMarque3sSide
    {
        Left = 0,
        Right = 1,
        Center = 2,
        None = 3
    }
}
