using BrivaVio;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceModel;
using System.Windows;

namespace FenlaTra.Helpers
{
    /// <summary>
    /// The connection checks a sync runs before it starts, and the relogin after it ends.
    /// </summary>
    public class Sync_Conn_Checking_Helper
    {
        /// <summary>
        /// True when the client database opens with the configured connection string.
        /// </summary>
        public bool CheckConnection()
        {
            return new HostManager().CheckConnectionExistOrNot(LoginUserSessionForDataLib._connectionString);
        }

        public bool IsNetworkIsAvailable(SynMSGHelper msh)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
                return true;
            msh.CommonMsg("Please check the local network.");
            return false;
        }

        /// <summary>
        /// Mode 5 reaches the server database directly, so its connection string must open; every
        /// other mode reaches it through the data service, whose client must open.
        /// </summary>
        public bool ServerAvailabilityCheckingProcess(SynMSGHelper msh)
        {
            bool available = false;
            HostManager hm = new HostManager();
            if (hm._appConfigFileMode == 5)
                available = hm.CheckConnectionExistOrNot(LoginUserSessionForDataLib.ServerConnectionString);
            else
                available = hm._client != null && hm._client.State == CommunicationState.Opened;

            if (!available)
                msh.CommonMsg("Server is not available, please check the server connection.");
            return available;
        }

        /// <summary>
        /// Closes the main window, logs the logout and starts the application again.
        /// </summary>
        public void ClosingandRelogintheApplication()
        {
            Application.Current.MainWindow.Close();
            new GarlaRex.Helpers.ConfigurationHelper().WriteUserLog(4);

            string localPath = Assembly.GetEntryAssembly().Location;
            if (File.Exists(localPath))
                System.Diagnostics.Process.Start(localPath);
        }
    }
}
