/*
 * Where an animal goes when transferred off, with farm as zero.
 */
namespace TELLETIA.Micro.Data.AnimalHistory
{
    public enum AnimalTransferOffType
    {
        ToFarm = 0,
        ToSlaughterhouse
    }
}
