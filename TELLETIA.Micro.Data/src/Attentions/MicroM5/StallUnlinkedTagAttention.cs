/*
 * Stall alert raised for a tag that is not linked, carrying the tag code as a string. TagCode is
 * serialized before the base entries and restored after the base constructor. If that read fails,
 * TagCode stays null.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class StallUnlinkedTagAttention : StallAttentionBase, ISerializable
    {
        public string TagCode { get; set; }

        public StallUnlinkedTagAttention() { }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Alert;

        public override string TimeStampString => TimeStamp.ToString("G");

        public override string Description
        {
            get
            {
                // A null or empty TagCode, as after a failed read, switches to the resource
                // without a code, which takes the stall number as its only argument.
                if (!string.IsNullOrEmpty(TagCode))
                    return LocaleManager.GetUIString("OutOfParlourAttention_UnlinkedTag", TagCode, StallNumber.ToString());
                else
                    return LocaleManager.GetUIString("OutOfParlourAttention_UnlinkedTag_WithNoCode", StallNumber.ToString());
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(TagCode), TagCode);

            base.GetObjectData(info, context);
        }

        protected StallUnlinkedTagAttention(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                TagCode = info.GetString(nameof(TagCode));
            }
            catch { }
        }
    }
}
