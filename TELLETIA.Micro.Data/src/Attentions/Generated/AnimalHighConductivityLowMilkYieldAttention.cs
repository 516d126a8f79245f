/*
 * Animal warning attention holding two float readings, conductivity and yield, which are passed in
 * that order into the localized description after the brand number. Serialization appends both
 * readings to the base entries. The private constructor restores them after the base has read its
 * part.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.Generated
{
    [Serializable]
    public class AnimalHighConductivityLowMilkYieldAttention : AnimalAttentionBase, ISerializable
    {
        public float Conductivity { get; set; }

        public float Yield { get; set; }

        public AnimalHighConductivityLowMilkYieldAttention() { }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Warning;

        public override string TimeStampString => TimeStamp.ToString("G");

        public override string Description => LocaleManager.GetUIString("Attention_HighConductivityLowMilkYieldAttention", Animal.BrandNumber, Conductivity, Yield);

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(Conductivity), Conductivity);
            info.AddValue(nameof(Yield), Yield);

            base.GetObjectData(info, context);
        }

        private AnimalHighConductivityLowMilkYieldAttention(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                // Both reads share one try, so if the Conductivity entry is absent, Yield is not
                // read either and both stay 0.
                Conductivity = info.GetSingle(nameof(Conductivity));
                Yield = info.GetSingle(nameof(Yield));
            }
            catch { }
        }
    }
}
