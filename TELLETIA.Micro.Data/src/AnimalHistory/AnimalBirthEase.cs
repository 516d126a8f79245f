/*
 * Birth ease grades, from no problem through caesarean section and breach, with Unknown as zero.
 */
namespace TELLETIA.Micro.Data.AnimalHistory
{
    public enum AnimalBirthEase
    {
        Unknown = 0,
        NoProblem,
        SlightProblem,
        AssistanceNeeded,
        ConsiderableForce,
        ExtremeDificulty,
        CaesareanSection,
        Breach,
    }
}
