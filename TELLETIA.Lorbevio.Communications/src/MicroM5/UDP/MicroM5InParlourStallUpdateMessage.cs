/*
 * Stall occupancy message for the in-parlour side, identified by side and stall numbers. Each
 * constructor fixes how TagCode resolves: a known animal, an unlinked tag string, or nothing.
 */
using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5InParlourStallUpdateMessage : MicroM5AnimalMessage
    {
        string tagCode;

        public byte Side { get; set; }
        public byte Stall { get; set; }
        public MicroM5StallStatus Status { get; set; }
        /// <summary>
        /// Uses exact equality on Status, so a combined value such as HasAnimal|NoTag returns an
        /// empty string, and HasAnimal with a null Animal does too.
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


        public MicroM5InParlourStallUpdateMessage(Animal a) : base(a)
        {
            Status = MicroM5StallStatus.HasAnimal;
        }

        public MicroM5InParlourStallUpdateMessage(string tag) : base(null)
        {
            Status = MicroM5StallStatus.UnlinkedTag;
            tagCode = tag;
        }

        /// <summary>
        /// Leaves Status at its default Empty until the caller sets it, as the UDP helper does with
        /// the received status.
        /// </summary>
        public MicroM5InParlourStallUpdateMessage() : base(null)
        {

        }
    }
}
