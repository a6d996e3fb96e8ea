using System;
using System.IO;
using FusilWcfService.DataBaseHelpers;
using Xunit;

namespace Tests.FusilWcfService
{
    [Collection("Logging.Log.txt")]
    public class ServerLoggingTests
    {
        [Theory]
        [InlineData(LoggerEnum.ERROR, "ERROR", true)]
        [InlineData(LoggerEnum.INFO, "ERROR", false)]
        [InlineData(LoggerEnum.ERROR, null, false)]
        [InlineData(LoggerEnum.ERROR, "DISABLED", false)]
        [InlineData(LoggerEnum.DEBUG, "INFO", false)]
        public void WritesOnlyAtOrAboveTheConfiguredLevel(LoggerEnum level, string setting, bool written)
        {
            string message = Guid.NewGuid().ToString();

            ServerLogging.WriteToLog(level, message, setting);

            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logging.Log.txt");
            Assert.Equal(written, File.Exists(log) && File.ReadAllText(log).Contains(level + ":" + message));
        }
    }
}
