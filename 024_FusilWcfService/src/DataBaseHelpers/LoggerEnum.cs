namespace FusilWcfService.DataBaseHelpers
{
    public enum LoggerEnum
    {
        INFO,
        DEBUG,
        ERROR,
        DISABLED = -1
    }
}
