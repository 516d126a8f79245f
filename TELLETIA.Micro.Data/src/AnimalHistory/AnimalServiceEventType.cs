/*
 * Kinds of service event, from artificial insemination to embryo transfer.
 */
namespace TELLETIA.Micro.Data.AnimalHistory
{
    public enum AnimalServiceEventType
    {
        ServiceAI,
        DiyAI,
        NaturalService,
        RunningWithMale,
        EmbryoTransfer,
    }
}
