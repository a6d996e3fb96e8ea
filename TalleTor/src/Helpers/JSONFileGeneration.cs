using System;
using System.Configuration;
using System.IO;
using TalleTor.DataModel;

namespace TalleTor.Helpers
{
    /// <summary>
    /// Stand-in for the fiscal signing device's (ESD) file interface, as ESDHelper (004) is for
    /// its signing: no device is attached on these machines, so no device settings are found
    /// (GetDataFromFile gives null), the device never reports active and nothing is uploaded;
    /// with the ESD in use (IsZRA 1) the screens that wait on it do not save. The invoice JSON
    /// and the answers are kept as text files beside the program, and GetAppConfigValue reads the
    /// program's settings.
    /// </summary>
    public class JSONFileGeneration
    {
        public ESDJSNData GetDataFromFile(string baseDirectory)
        {
            return null;
        }

        public bool CheckFileStatus(string fileName, ESDJSNData data)
        {
            return false;
        }

        public string FillingHeaderAndBodyData(object viewModel, ESDJSNData data, int menuItemId)
        {
            return string.Empty;
        }

        public bool SavetheGivenStringData(string baseDirectory, long transId, string fileName, string jsonData)
        {
            File.WriteAllText(Path.Combine(baseDirectory, fileName + ".json"), jsonData);
            return true;
        }

        public bool ContentUploadingProcess(string jsonData, long transId, string fileName, string ipAddress, int portNumber)
        {
            WriteResponseToFile("No fiscal device is attached.", fileName);
            return false;
        }

        public void WriteResponseToFile(string response, string fileName)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName + "_Response.txt"), response + Environment.NewLine);
        }

        /// <summary>
        /// The program setting of that name as a number; 0 when it is not set.
        /// </summary>
        public int GetAppConfigValue(string key)
        {
            int value;
            return int.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : 0;
        }
    }
}
