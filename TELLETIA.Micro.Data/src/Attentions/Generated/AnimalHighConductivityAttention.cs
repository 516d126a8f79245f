/*
 * Animal attention that carries one float reading and shows a warning image. Its localized text
 * embeds the animal's brand number and that reading. GetObjectData adds Value to the base
 * serialization data, and the private constructor reads Value back after the base constructor has
 * restored its own entries.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.Generated
{
    [Serializable]
    public class AnimalHighConductivityAttention : AnimalAttentionBase, ISerializable
    {
        public float Value { get; set; }

        public AnimalHighConductivityAttention() { }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Warning;

        public override string TimeStampString => TimeStamp.ToString("G");

        public override string Description => LocaleManager.GetUIString("Attention_HighConductivityAttention", Animal.BrandNumber, Value);

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Entry names come from nameof, so renaming the property renames the stored key, and
            // streams written under the old name load with Value at 0.
            info.AddValue(nameof(Value), Value);

            base.GetObjectData(info, context);
        }

        private AnimalHighConductivityAttention(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                Value = info.GetSingle(nameof(Value));
            }
            catch { }
        }
    }
}
