/*
 * Medicine dose units, with Millilitres as zero.
 */
namespace TELLETIA.Micro.Data.Medicines
{
    public enum MedicineDoseType
    {
        Millilitres = 0,
        Litres,
        Tablets,
        Grams,
        Tubes
    }
}
