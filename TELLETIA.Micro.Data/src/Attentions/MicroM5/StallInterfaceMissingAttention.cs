/*
 * Stall attention shown as critical when an interface board is missing, described by board number
 * alone although the base also carries a stall number. BoardNumber is added ahead of the base
 * serialization entries and read back after the base constructor; a missing entry leaves it at 0.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class StallInterfaceMissingAttention : StallAttentionBase, ISerializable
    {
        public int BoardNumber { get; set; }

        public override AttentionImageIndex ImageIndex
        {
            get
            {
                return AttentionImageIndex.Critical;
            }
        }

        public StallInterfaceMissingAttention() { }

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
                return LocaleManager.GetUIString("OutOfParlourAttention_InterfaceMissingError", BoardNumber);
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(BoardNumber), BoardNumber);

            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Protected rather than private, so derived types can chain their own deserialization
        /// constructors to it.
        /// </summary>
        protected StallInterfaceMissingAttention(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                BoardNumber = info.GetInt32(nameof(BoardNumber));
            }
            catch { }
        }
    }
}
