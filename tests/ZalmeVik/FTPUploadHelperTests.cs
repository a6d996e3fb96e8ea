using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using ZalmeVik;

namespace Tests.ZalmeVik
{
    // Uploads through FTPUploadHelper to an FTP server (Debian's python3-pyftpdlib) that the test
    // starts on loopback, at the port that FillFTPSettingsData gives; the address and the user
    // come from the FTPIP, FTPUser and FTPPWD settings in tests/App.config.
    public class FTPUploadHelperTests
    {
        [Fact]
        public void BackupZipArrivesInTheMonthFolderOfTheFTPServer()
        {
            string root = Path.Combine(Path.GetTempPath(), "zalmevik-ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Backups"));
            string zipPath = Path.Combine(root, "Company_20260101_0100.zip");
            byte[] content = { 80, 75, 5, 6, 1, 2, 3, 4 };
            File.WriteAllBytes(zipPath, content);

            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p 2000 -w -d \"" + root + "\" -u FTP_USER_PLACEHOLDER -P FTP_PASSWORD_PLACEHOLDER")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            try
            {
                WaitForPort(2000);
                new FTPUploadHelper().FTPFileUploadProcess(zipPath);

                string uploaded = Path.Combine(root, "Backups", DateTime.Now.ToString("MMMyyyy"), Path.GetFileName(zipPath));
                for (int i = 0; i < 50 && !(File.Exists(uploaded) && new FileInfo(uploaded).Length == content.Length); i++)
                    Thread.Sleep(100);
                Assert.Equal(content, File.ReadAllBytes(uploaded));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                Directory.Delete(root, true);
            }
        }

        private static void WaitForPort(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        [Fact]
        public void DirectoryCheckAnswersFalseWhenNoFTPServerListens()
        {
            Assert.False(new FTPHelper().FTPDirectoryExists("ftp://127.0.0.1:2001/Backups/", new FTPSettingsData()));
        }
    }
}
