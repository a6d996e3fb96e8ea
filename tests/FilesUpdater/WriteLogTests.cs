using System;
using System.IO;
using FilesUpdater;
using Xunit;

namespace Tests.FilesUpdater
{
    public class WriteLogTests
    {
        [Fact]
        public void ErrorsAreAddedToTheDaysLogFile()
        {
            // the folder as WriteLog names it (xunit's BaseDirectory under Mono has no closing '/')
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "LOG",
                "FileUpdater_Error" + DateTime.Now.Date.ToString("dd-MM-yyyy") + ".Log.txt");
            string first = "first " + Guid.NewGuid();
            string second = "second " + Guid.NewGuid();

            new WriteLog().WriteServiceLog(first);
            new WriteLog().WriteServiceLog(second);

            string text = File.ReadAllText(logFile);
            Assert.Contains("Error Msg : " + first, text);
            Assert.Contains("Error Msg : " + second, text);
        }
    }
}
