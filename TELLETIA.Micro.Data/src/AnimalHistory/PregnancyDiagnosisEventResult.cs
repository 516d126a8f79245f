/*
 * Pregnancy diagnosis outcomes, with Positive as the first value, zero.
 */
namespace TELLETIA.Micro.Data.AnimalHistory
{
    public enum PregnancyDiagnosisEventResult
    {
        Positive,
        Uncertain,
        Negative,
        Barren,
        Aborted,
    }
}
