/*
 * Animal attention shown with the offline image for feed left uneaten at a feeder group. The
 * feeder group letter selects the localized resource key and also takes part in equality alongside
 * the base comparison. It is serialized with the float amount, ahead of the base entries.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class AnimalUneatenFeedAttention : AnimalAttentionBase, ISerializable
    {
        public float Value { get; set; }

        public char FeederGroup { get; set; }

        public AnimalUneatenFeedAttention()
        {
        }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Offline;

        public override string TimeStampString => TimeStamp.ToString("G");

        /// <summary>
        /// Feeders A and B report their uneaten feed at the same time; both are kept.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj) && FeederGroup == ((AnimalUneatenFeedAttention)obj).FeederGroup;
        }

        /// <summary>
        /// The key is built per group: FeederGroup 'A' selects
        /// "OutOfParlourAttention_UneatenFeedA", and the amount is shown with two decimals, so
        /// 3.456 becomes "3.46".
        /// </summary>
        public override string Description => LocaleManager.GetUIString(string.Format("OutOfParlourAttention_UneatenFeed{0}", FeederGroup), Animal.BrandNumber, Value.ToString("F2"));

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(Value), Value);
            info.AddValue(nameof(FeederGroup), FeederGroup);

            base.GetObjectData(info, context);
        }

        private AnimalUneatenFeedAttention(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                // Both reads share one try, so a missing Value entry also skips FeederGroup,
                // leaving 0 and '\0'.
                Value = info.GetSingle(nameof(Value));
                FeederGroup = info.GetChar(nameof(FeederGroup));
            }
            catch
            {
            }
        }
    }
}
