/*
 * Movement registration kinds: on, off, death and birth.
 */
namespace TELLETIA.Micro.Data.MovementServices
{
    public enum MovementRegistrationEventType
    {
        On = 0,
        Off,
        Death,
        Birth
    }
}
