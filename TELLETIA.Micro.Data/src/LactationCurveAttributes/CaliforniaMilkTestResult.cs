/*
 * California milk test grades, from Negative as zero up to Four.
 */
namespace TELLETIA.Micro.Data.LactationCurveAttributes
{
    public enum CaliforniaMilkTestResult
    {
        Negative = 0,
        Trace,
        One,
        Two,
        Three,
        Four,
    }
}
