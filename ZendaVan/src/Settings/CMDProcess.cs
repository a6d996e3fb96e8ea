/*
 * Starts cmd.exe with a caller-supplied argument string as a hidden, shell-executed process. It
 * reports launch failures through a message box only when the file is missing or access is denied.
 */
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZendaVan.Settings
{
    public class CMDProcess
    {
        GarlaRex.MSGHelper msh;

        /// <summary>
        /// Win32 error codes compared with Win32Exception.NativeErrorCode when Process.Start fails
        /// to launch the process.
        /// </summary>
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const int ERROR_ACCESS_DENIED = 5;
        public CMDProcess()
        {
            msh = new GarlaRex.MSGHelper();
        }
        public void printfile(string arg)
        {
            Process printProcess = new Process();
            // Start returns without waiting for the command to finish, so only launch failures
            // reach the catch; a Win32Exception with any other native code is caught and shows no
            // message.
            try
            {
                printProcess.StartInfo.FileName = "cmd.exe";
                printProcess.StartInfo.Arguments = arg;
                printProcess.StartInfo.CreateNoWindow = false;
                printProcess.StartInfo.UseShellExecute = true;
                printProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                printProcess.Start();

            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                if (ex.NativeErrorCode == ERROR_FILE_NOT_FOUND)
                {
                    msh.MessageBox(MessageType.ERROR, ex.Message + ". Dosya bulunamadı.");
                }
                else if (ex.NativeErrorCode == ERROR_ACCESS_DENIED)
                {
                    msh.MessageBox(MessageType.ERROR, ex.Message + ". Erişim Engellendi.");
                }
            }
        }
    }
}
