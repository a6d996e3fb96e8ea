/*
 * Holds the process-wide static settings the data-access code reads: connection strings for direct
 * database access, the user id written into error logs, and mode and sync values.
 */
namespace BrivaVio
{
    public static class LoginUserSessionForDataLib
    {

        #region [SECTION] Properties

        public static string _connectionString = string.Empty;
        public static string _serviceConnection1 = string.Empty;
        public static string _serviceConnection2 = string.Empty;
        public static string _serviceEndPoint = string.Empty;
        public static int _appConfigFileMode = 0;
        public static bool _isSchedulerSync=false;
        public static string _syncLogFilePath = string.Empty;
        public static long _userId = 0;
        public static string ServerConnectionString=string.Empty;
        #endregion

    }
}
