/*
 * Animal attention shown with the alert image, whose text names only the animal's brand number. It
 * has no fields of its own, so its deserialization constructor just passes everything to the base,
 * and it declares no GetObjectData of its own.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class AnimalNoVisitsAttention : AnimalAttentionBase, ISerializable
    {
        public AnimalNoVisitsAttention() { }

        private AnimalNoVisitsAttention(SerializationInfo info, StreamingContext context) : base(info, context) { }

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
                return LocaleManager.GetUIString("OutOfParlourAttention_NoVisitsByCow", Animal.BrandNumber);
            }
        }
    }
}
