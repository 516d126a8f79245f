/*
 * Animal warning attention recording a feed amount and the feeder group letter for the localized
 * maximum-period-feed text. Value and FeederGroup are appended to the base serialization data.
 * They are read back in the same try after the base constructor runs.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class AnimalMaximumPeriodFeedAttention : AnimalAttentionBase, ISerializable
    {
        public float Value { get; set; }

        public char FeederGroup { get; set; }

        public AnimalMaximumPeriodFeedAttention() { }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Warning;

        public override string TimeStampString => TimeStamp.ToString("G");

        /// <summary>
        /// Value is formatted with two decimals before localization, so 3.456 becomes "3.46", with
        /// the decimal separator of the current culture.
        /// </summary>
        public override string Description => LocaleManager.GetUIString("OutOfParlourAttention_PeriodMaximumFeedReached", Animal.BrandNumber, Value.ToString("F2"), FeederGroup);

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(Value), Value);
            info.AddValue(nameof(FeederGroup), FeederGroup);

            base.GetObjectData(info, context);
        }

        private AnimalMaximumPeriodFeedAttention(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                Value = info.GetSingle(nameof(Value));
                FeederGroup = info.GetChar(nameof(FeederGroup));
            }
            catch { }
        }
    }
}
