namespace TELLETIA.Micro.Settings
{
    /// <summary>
    /// The part of the program an event log entry comes from. The value is written as the entry's
    /// category; TaskScheduler, MovementServices and LiveLink also choose their own log.
    /// </summary>
    public enum EventLogWriterSources : short
    {
        Default = 0,
        General,
        All,
        TELLETIACore,
        AnimalDB,
        Import,
        TELLETIAOutOfParlour,
        TaskScheduler,
        MovementServices,
        LiveLink
    }
}
