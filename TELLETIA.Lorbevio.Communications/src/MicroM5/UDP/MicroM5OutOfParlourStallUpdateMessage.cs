/*
 * Out-of-parlour stall occupancy message, built with a stall number only. TagCode resolves from a
 * known animal, an unlinked tag, or nothing, depending on the constructor used.
 */
using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5OutOfParlourStallUpdateMessage : MicroM5AnimalMessage
    {
        string tagCode;

        public byte Stall { get; set; }
        public MicroM5StallStatus Status { get; set; }
        /// <summary>
        /// Exact comparisons mean combined statuses, or HasAnimal without an Animal, yield an empty
        /// string.
        /// </summary>
        public string TagCode
        {
            get
            {
                if (Status == MicroM5StallStatus.UnlinkedTag) return tagCode;
                else if (Status == MicroM5StallStatus.HasAnimal && Animal != null) return Animal.TagCode;
                else return string.Empty;

            }
        }

        public MicroM5OutOfParlourStallUpdateMessage(Animal a) : base(a)
        {
            Status = MicroM5StallStatus.HasAnimal;
        }

        /// <summary>
        /// The base constructor gets null, so Animal is unset and only the stored tag string
        /// identifies the stall's occupant.
        /// </summary>
        public MicroM5OutOfParlourStallUpdateMessage(string tag) : base(null)
        {
            Status = MicroM5StallStatus.UnlinkedTag;
            tagCode = tag;
        }

        /// <summary>
        /// Status starts as Empty until the caller assigns it.
        /// </summary>
        public MicroM5OutOfParlourStallUpdateMessage() : base(null)
        {

        }
    }
}
