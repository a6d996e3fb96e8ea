using System;
using System.IO;
using System.Linq;
using FilesUpdater;
using Xunit;

namespace Tests.FilesUpdater
{
    public class WriteLogTests
    {
        [Fact]
        public void ErrorsAreAddedToTheDaysLogFile()
        {
            string first = "first " + Guid.NewGuid();
            string second = "second " + Guid.NewGuid();

            new WriteLog().WriteServiceLog(first);
            new WriteLog().WriteServiceLog(second);

            // the day's log, wherever under the program's folder WriteLog puts it
            string logFile = Directory.GetFiles(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')), "*.txt", SearchOption.AllDirectories)
                .Single(f => File.ReadAllText(f).Contains(first));
            string text = File.ReadAllText(logFile);
            Assert.Contains("Error Msg : " + first, text);
            Assert.Contains("Error Msg : " + second, text);
        }
    }
}
