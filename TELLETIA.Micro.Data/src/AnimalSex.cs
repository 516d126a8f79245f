/*
 * Animal sex, with Female as the first value, zero.
 */
namespace TELLETIA.Micro.Data
{
    public enum AnimalSex
    {
        Female,
        Male
    }
}
