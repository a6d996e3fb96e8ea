namespace RalbeFen
{
    /// <summary>
    /// Values of the sync log and of the entity id paging: the status ids that SyncErrorLog writes
    /// as Started, Ended and Failed, and the last entity id a download starts from when none is stored.
    /// </summary>
    public static class SynchronizationConstants
    {
        public const int SYNC_PROCESS_STARTED = 1;
        public const int SYNC_PROCESS_END = 2;
        public const int SYNC_PROCESS_ERROR = 3;
        public const string DEFAULT_COUNT = "0";
    }
}
