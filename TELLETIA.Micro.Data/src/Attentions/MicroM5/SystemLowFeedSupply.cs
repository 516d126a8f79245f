/*
 * System-wide critical attention that the feed bin for a feeder group is low. The localized text
 * takes only FeederGroup, while Value is kept and serialized alongside it. Both are written before
 * the base entries and read back in one try after the base constructor, so a missing Value entry
 * also leaves FeederGroup at '\0'.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class SystemLowFeedSupply : AttentionBase, ISerializable
    {
        public float Value { get; set; }

        public char FeederGroup { get; set; }

        public SystemLowFeedSupply()
        {
        }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Critical;

        public override string TimeStampString => TimeStamp.ToString("G");

        public override string Description => LocaleManager.GetUIString("OutOfParlourAttention_FeedBinLow", FeederGroup);

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(Value), Value);
            info.AddValue(nameof(FeederGroup), FeederGroup);

            base.GetObjectData(info, context);
        }

        private SystemLowFeedSupply(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                Value = info.GetSingle(nameof(Value));
                FeederGroup = info.GetChar(nameof(FeederGroup));
            }
            catch
            {
            }
        }
    }
}
