/*
 * Stall attention shown with the alert image, whose localized no-visits text takes just the stall
 * number. With no fields of its own, its deserialization constructor only forwards to the base.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class StallNoVisitsAttention : StallAttentionBase, ISerializable
    {
        public StallNoVisitsAttention() { }

        private StallNoVisitsAttention(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override AttentionImageIndex ImageIndex
        {
            get
            {
                return AttentionImageIndex.Alert;
            }
        }

        public override string TimeStampString
        {
            get
            {
                // Pattern "G" gives the current culture's short date plus long time.
                return TimeStamp.ToString("G");
            }
        }

        public override string Description
        {
            get
            {
                return LocaleManager.GetUIString("OutOfParlourAttention_NoVisitsToStall", StallNumber);
            }
        }
    }
}
