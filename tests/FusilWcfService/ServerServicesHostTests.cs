using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using Xunit;

namespace Tests.FusilWcfService
{
    [Collection("Logging.Log.txt")]
    public class ServerServicesHostTests
    {
        [Fact]
        public void TheClientsCallReachesTheHostedService()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string log = Path.Combine(dir, "Logging.Log.txt");
            long logStart = File.Exists(log) ? new FileInfo(log).Length : 0;
            ProcessStartInfo start = new ProcessStartInfo("mono", "FusilWcfServiceHost.exe")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process host = Process.Start(start))
            {
                try
                {
                    Assert.StartsWith("ServerServices at ", host.StandardOutput.ReadLine());
                    string address = XElement.Load(Path.Combine(dir, "FusilWcfServiceHost.exe.config"))
                        .Descendants("endpoint").First().Attribute("address").Value;

                    // No SQL Server here: what shows that the call reached the service is its log, and
                    // the database that can't be opened comes back as its message, not as an empty result.
                    Assert.NotEqual(string.Empty, new HostManager().GetResultFromLandevelServer("USP_Items", new XElement("Root"), "GET", address));
                }
                finally
                {
                    host.Kill();
                    host.WaitForExit();
                }
            }
            string logged;
            using (FileStream stream = File.OpenRead(log))
            {
                stream.Seek(logStart, SeekOrigin.Begin);
                logged = new StreamReader(stream).ReadToEnd();
            }
            Assert.Contains("INFO:CommonMst", logged);
            Assert.DoesNotContain("SP Name:USP_Items", logged);
        }
    }
}
