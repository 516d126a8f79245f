/*
 * History event kinds with explicit numbers. MedicineTreatment is implicitly zero, and values 6
 * through 11 are unused.
 */
namespace TELLETIA.Micro.Data.AnimalHistory
{
    public enum AnimalHistoryEventTypes
    {
        MedicineTreatment,
        StatusChanged = 1,
        MastitisEvent = 2,
        FootTreatment = 3,
        ThreeQuarterCow = 4,
        HighCellCount = 5,
        Service = 12,
        PregnancyDiagnosis = 13,
        OffspringInformation = 14,
        Birth = 15,
        MatingInformation = 16,
        TransferOn = 17,
        TransferOff=18,
        CustomAttention=19
    }
}
