/*
 * Names three operations: reading the event log, getting settings, and setting settings.
 */
namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    public enum MicroM5SettingsConnectionFormFunctions
    {
        GetEventLog,
        GetSettings,
        SetSettings
    }
}
