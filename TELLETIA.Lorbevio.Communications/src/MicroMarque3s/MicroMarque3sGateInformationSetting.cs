/*
 * Byte-sized bit flags that can be combined to show the tag code, the cow number, or both.
 */
namespace TELLETIA.Lorbevio.Communications.MicroMarque3s
{
    [System.Flags]
    public enum MicroMarque3sGateInformationSetting : byte
    {
        None = 0b00_0000,
        ShowTagCode = 0b00_0001,
        ShowCowNumber = 0b00_0010
    }
}
