/*
 * Byte-backed codes 0 to 3 name the parlour layout, with Herringbone as the zero default.
 */
namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    [System.Flags]
    public enum MicroMarque3sParlourType : byte
    {
        Herringbone = 0,
        Abreast = 1,
        Rotary = 2,
        SingleSidedHerringbone = 3
    }
}
