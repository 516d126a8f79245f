/*
 * System-wide critical attention whose reader-mux error text shows only BoardNumber. BoardNumber
 * is serialized first, then the base entries. On load the base is restored before BoardNumber,
 * which stays 0 when absent.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class SystemReaderMuxAttention : AttentionBase, ISerializable
    {
        public int BoardNumber { get; set; }

        public SystemReaderMuxAttention()
        {
        }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Critical;

        public override string TimeStampString => TimeStamp.ToString("G");

        public override string Description => LocaleManager.GetUIString("OutOfParlourAttention_ReaderMuxError", BoardNumber);

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(BoardNumber), BoardNumber);

            base.GetObjectData(info, context);
        }

        protected SystemReaderMuxAttention(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // nameof(BoardNumber) is the stored key, so renaming the property changes the key read
            // here.
            try { BoardNumber = info.GetInt32(nameof(BoardNumber)); }
            catch { }
        }
    }
}
