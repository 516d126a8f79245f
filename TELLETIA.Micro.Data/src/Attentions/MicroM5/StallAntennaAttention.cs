/*
 * Stall-level warning attention with no data of its own; its localized antenna-error text includes
 * only the stall number from the base. Deserialization delegates wholly to the base constructor.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class StallAntennaAttention : StallAttentionBase, ISerializable
    {
        public StallAntennaAttention() { }

        private StallAntennaAttention(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override AttentionImageIndex ImageIndex
        {
            get
            {
                return AttentionImageIndex.Warning;
            }
        }

        public override string TimeStampString
        {
            get
            {
                return TimeStamp.ToString("G");
            }
        }

        public override string Description
        {
            get
            {
                // StallNumber is passed as is here, whereas StallUnlinkedTagAttention converts it
                // to a string before localizing.
                return LocaleManager.GetUIString("OutOfParlourAttention_AntennaError", StallNumber);
            }
        }
    }
}
