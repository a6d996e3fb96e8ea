/*
 * Logging levels compared by numeric value; DISABLED (-1) sits below all.
 */
namespace FusilWcfService.DataBaseHelpers
{
    public enum LoggerEnum
    {
        ERROR,
        INFO,
        DEBUG,
        DISABLED = -1
    }
}
