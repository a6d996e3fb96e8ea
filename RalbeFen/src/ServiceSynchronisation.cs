/*
 * Reads a fixed XML file to find a sync folder, checks that a config file and three DLLs exist
 * there, loads settings from that config into static session fields, and then runs a
 * synchronization pass. That pass runs only when the network is up and the RalbeFen.dll in the
 * folder has a high enough major version. The constructor starts the async setup routine. That
 * routine awaits the settings loader and only then checks the network. State moves through static
 * fields on LoginUserSession and LoginUserSessionForDataLib rather than through return values.
 * Failed checks write messages to SyncSchedulerLog instead of throwing, and exceptions are caught
 * and logged by message.
 */
using System;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.IO;
using FenlaTra;
using TalleTor.Constants;
using BrivaVio;
using TalleTor.Helpers;
using System.Net.NetworkInformation;
using System.Reflection;

namespace RalbeFen
{
    public class ServiceSynchronisation
    {
        private TrailVersionHelper tvH;
        private DataConnHelper dch;

        public ServiceSynchronisation(string logFilePath)
        {
            // Because ConstructorProcess is async void, the constructor can return once its first
            // await is pending. Callers may therefore hold the object before settings are loaded
            // or synchronization has run, and they cannot await it or observe its failures.
            ConstructorProcess(logFilePath);
        }

        private async void ConstructorProcess(string logFilePath)
        {
            try
            {
            tvH = new TrailVersionHelper();
            dch = new DataConnHelper();

            // The sync folder path comes from the Path attribute on the root element of this fixed
            // file.
            string xmlPath = "C:\\FUSIL\\Scheduler\\Synchronization.xml";
            LoginUserSessionForDataLib._syncLogFilePath = logFilePath;
            XElement dataXEle;
            if (File.Exists(xmlPath))
            {
                dataXEle = XElement.Load(xmlPath);
                if (dataXEle != null)
                {
                    if (dataXEle.Attribute("Path") != null)
                    {
                        LoginUserSession._syncExeFilePath = dataXEle.Attribute("Path").Value;
                        // The trailing backslash lets the file names below be appended directly;
                        // for example, a Path of D:\App becomes D:\App\ and yields
                        // D:\App\FUSIL.exe.config.
                        if (!LoginUserSession._syncExeFilePath.EndsWith("\\")) LoginUserSession._syncExeFilePath += "\\";
                    }
                    else
                        SyncSchedulerLog.WriteErrorLog("Sync path does not exist Synchronization.xml file.");
                }
                else
                    SyncSchedulerLog.WriteErrorLog("There is no data in Synchronization.xml file.");

                // Nothing further runs unless a sync folder path has been set.
                if (!string.IsNullOrEmpty(LoginUserSession._syncExeFilePath))
                {
                    DirectoryInfo info = new DirectoryInfo(LoginUserSession._syncExeFilePath);
                    if (info.Exists)
                    {
                        string configFilePath = LoginUserSession._syncExeFilePath + "FUSIL.exe.config";
                        string ralbeFendllPath = LoginUserSession._syncExeFilePath + "RalbeFen.dll";
                        string privoLiadllPath = LoginUserSession._syncExeFilePath + "PrivoLia.dll";
                        string brivaViodllPath = LoginUserSession._syncExeFilePath + "BrivaVio.dll";

                        XElement configXEle = null;
                        // All four files must exist before the config is parsed. If any is
                        // missing, the branches below log one combined message when all four are
                        // absent. Otherwise they log only the first missing file in the order
                        // config, RalbeFen, PrivoLia, BrivaVio; with PrivoLia and BrivaVio both
                        // missing, only the PrivoLia message is written.
                        if (File.Exists(configFilePath) && File.Exists(ralbeFendllPath) && File.Exists(privoLiadllPath) && File.Exists(brivaViodllPath))
                        {
                            configXEle = XElement.Load(configFilePath);
                            if (configXEle != null)
                            {
                                // Settings are awaited before the network check, so the connection
                                // strings and endpoint are already stored when synchronization
                                // starts.
                                await LoginUserSessionSetting(configXEle);
                                if (IsNetworkIsAvailable())
                                {
                                    // The version is read from the RalbeFen.dll in the sync
                                    // folder, not from the running assembly. Synchronization runs
                                    // only when its major number is above 363, so 364.0 runs and
                                    // 363.9 does not.
                                    Assembly assembly = Assembly.LoadFrom(LoginUserSession._syncExeFilePath + "RalbeFen.dll");
                                    Version currentRelease = assembly.GetName().Version;
                                    if (currentRelease.Major > 363)
                                        new SynchronizationHelper().Synchronization();
                                }
                            }
                            else
                                SyncSchedulerLog.WriteErrorLog("There is no data in FUSIL.exe.config file.");
                        }
                        else if (!File.Exists(configFilePath) && !File.Exists(ralbeFendllPath) && !File.Exists(privoLiadllPath) && !File.Exists(brivaViodllPath))
                            SyncSchedulerLog.WriteErrorLog("Config file and RalbeFen dll and PrivoLia dll and BrivaVio dll does not exist in given path.");
                        else if (!File.Exists(configFilePath))
                            SyncSchedulerLog.WriteErrorLog("Config file does not exist in given path.");
                        else if (!File.Exists(ralbeFendllPath))
                            SyncSchedulerLog.WriteErrorLog("RalbeFen dll does not exist in given path.");
                        else if (!File.Exists(privoLiadllPath))
                            SyncSchedulerLog.WriteErrorLog("PrivoLia dll does not exist in given path.");
                        else if (!File.Exists(brivaViodllPath))
                            SyncSchedulerLog.WriteErrorLog("BrivaVio dll does not exist in given path.");
                    }
                    else
                        SyncSchedulerLog.WriteErrorLog("Given path does not exist.");
                }
                else
                    SyncSchedulerLog.WriteErrorLog("Sync path does not exist Synchronization.xml file.");
            }
            else
                SyncSchedulerLog.WriteErrorLog("Synchronization.xml file does not exist.");
            }
            catch (Exception ex)
            {
                // Any exception from file loading, parsing or the awaited settings load ends the
                // run here, and only its message is logged.
                SyncSchedulerLog.WriteErrorLog(ex.Message);
            }
        }

        private async Task LoginUserSessionSetting(XElement configXEle)
        {
            // The flag is set before any section is read, so it stays true even when the config
            // lacks every section checked below.
            LoginUserSessionForDataLib._isSchedulerSync = true;
            XElement appSettingsXel = configXEle.Element("appSettings");
            XElement connStringXel = configXEle.Element("connectionStrings");

            XElement serviceModelXel = configXEle.Element("system.serviceModel");
            // A missing system.serviceModel element leaves this null, which leads to the endpoint
            // error message at the end of the method.
            XElement endPointXel = serviceModelXel != null ? serviceModelXel.Element("client") : null;

            if (appSettingsXel != null)
            {
                foreach (XElement dataXe in appSettingsXel.Elements())
                {
                    // An appSettings child without a key attribute, such as a clear element, is
                    // skipped.
                    if (dataXe.Attribute("key") == null) continue;
                    string key = dataXe.Attribute("key").Value;
                    if (key.Equals("Mode"))
                    {
                        // A non-numeric value makes Convert.ToInt32 throw, and a missing value
                        // attribute throws as well; both reach the catch in ConstructorProcess.
                        // The parsed mode is copied into both session classes.
                        LoginUserSession._appConfigFileMode = Convert.ToInt32(dataXe.Attribute("value").Value);
                        LoginUserSessionForDataLib._appConfigFileMode = LoginUserSession._appConfigFileMode;
                    }
                    else if (key.Equals("LCodeId"))
                    {
                        LoginUserSession._lCodeId = dataXe.Attribute("value").Value;
                        // The loop stops at LCodeId, so a Mode entry placed after it is never
                        // read.
                        break;
                    }
                }
            }
            else
                SyncSchedulerLog.WriteErrorLog("AppSettings does not exist in FUSIL.exe.config file.");

            if (connStringXel != null)
            {
                foreach (XElement connXel in connStringXel.Elements())
                {
                    // A connectionStrings child without a name attribute is skipped.
                    if (connXel.Attribute("name") == null) continue;
                    string name = connXel.Attribute("name").Value;
                    if (name.Equals("DBConnection"))
                    {
                        string connSTR = connXel.Attribute("connectionString").Value;
                        // The raw connectionString is passed through GetCloudConnectionString, and
                        // only the resulting ConnString is stored. If the same name appears twice,
                        // the later entry overwrites the earlier one.
                        ConnStrDetails details = await new DataConnHelper().GetCloudConnectionString(connSTR);
                        connSTR = details.ConnString;
                        LoginUserSessionForDataLib._serviceConnection1 = connSTR;
                    }
                    else if (name.Equals("ServerConnection"))
                    {
                        string connSTR = connXel.Attribute("connectionString").Value;
                        ConnStrDetails details = await new DataConnHelper().GetCloudConnectionString(connSTR);
                        connSTR = details.ConnString;
                        LoginUserSessionForDataLib._serviceConnection2 = connSTR;
                    }
                }
            }
            else
                SyncSchedulerLog.WriteErrorLog("connectionStrings does not exist in FUSIL.exe.config file.");

            if (endPointXel != null)
            {
                foreach (XElement dataXe in endPointXel.Elements())
                {
                    // Children other than endpoint are ignored. With several endpoints, the last
                    // one that has an address attribute is the one kept.
                    if (dataXe.Name.ToString().Equals("endpoint"))
                    { 
                      if(dataXe.Attribute("address") != null)
                        LoginUserSessionForDataLib._serviceEndPoint = dataXe.Attribute("address").Value;
                    }
                }
            }
            else
                SyncSchedulerLog.WriteErrorLog("EndPoint does not exist in FUSIL.exe.config file.");
        }


        private bool IsNetworkIsAvailable()
        {
            // This only reports whether the platform sees any network connection as available; it
            // does not contact any server.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                return true;
            }
            else
            {
                SyncSchedulerLog.WriteErrorLog("Please check the local network.");
                return false;
            }
        }
    }
}
