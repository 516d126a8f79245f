/*
 * Lactation curve item attributes that can produce a copy of themselves.
 */
namespace TELLETIA.Micro.Data.LactationCurveAttributes
{
    public interface ILactationCurveDataItemAttribute
    {
        ILactationCurveDataItemAttribute Clone();
    }
}
