/*
 * Offspring sex, with Male as the first value, zero.
 */
namespace TELLETIA.Micro.Data.AnimalHistory
{
    public enum OffspringSexs
    {
        Male,
        Female
    }
}
