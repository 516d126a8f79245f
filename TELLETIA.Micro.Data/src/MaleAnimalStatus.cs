/*
 * Male animal states, with Unknown as zero and serializable.
 */
using System;

namespace TELLETIA.Micro.Data
{
    [Serializable]
    public enum MaleAnimalStatus
    {
        Unknown = 0,
        YoungStock,
        Sterile,
        Breeding,
        Deceased
    }
}
