/*
 * System-wide critical attention for a missing interface board, identified only by BoardNumber.
 * Its description uses the same resource key as StallInterfaceMissingAttention, so both render the
 * same text for the same board number. BoardNumber precedes the base entries when serialized and
 * stays 0 if it cannot be read back.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class SystemInterfaceMissingAttention : AttentionBase, ISerializable
    {
        public int BoardNumber { get; set; }

        public SystemInterfaceMissingAttention()
        {
        }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Critical;

        public override string TimeStampString => TimeStamp.ToString("G");

        public override string Description => LocaleManager.GetUIString("OutOfParlourAttention_InterfaceMissingError", BoardNumber);

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(BoardNumber), BoardNumber);

            base.GetObjectData(info, context);
        }

        protected SystemInterfaceMissingAttention(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try { BoardNumber = info.GetInt32(nameof(BoardNumber)); }
            catch { }
        }
    }
}
