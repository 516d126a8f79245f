/*
 * System-wide critical attention naming a board by number in the localized reader-error text.
 * BoardNumber is added to the SerializationInfo before the base writes its own entries. The
 * protected deserialization constructor lets the base restore first, then reads BoardNumber,
 * leaving 0 if the entry is absent.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class SystemReaderMissingAttention : AttentionBase, ISerializable
    {
        public int BoardNumber { get; set; }

        public SystemReaderMissingAttention()
        {
        }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Critical;

        public override string TimeStampString => TimeStamp.ToString("G");

        public override string Description => LocaleManager.GetUIString("OutOfParlourAttention_ReaderError", BoardNumber);

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(BoardNumber), BoardNumber);

            base.GetObjectData(info, context);
        }

        protected SystemReaderMissingAttention(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try { BoardNumber = info.GetInt32(nameof(BoardNumber)); }
            catch { }
        }
    }
}
