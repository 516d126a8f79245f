/*
 * Modes of a custom attention: a count of milkings, a date, permanent, or not sent to the parlour.
 */
using TELLETIA.Micro.Data.LactationCurveAttributes;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    public enum CustomAttentionHistoryEventMode
    {
        NextXMilkings,
        DateControlled,
        Permanent,
        DontSendToParlour,
    }

}
