/*
 * Curve shapes for ration calculation points, with Linear as zero.
 */
namespace TELLETIA.Micro.Data.Rations
{
    public enum RationCalculationCurvePointType
    {
        Linear = 0,
        Logarithmic,
        Exponential
    }
}
