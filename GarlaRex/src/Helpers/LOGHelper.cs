/*
 * Records application events by appending timestamped error text to a local file and by sending
 * user-session records, built as XML, to DataConnHelper under the usp_UserLog name with a
 * transaction-type string chosen per method. The three user-log methods act only while
 * LoginUserSession._isSession is true, and each tags its record with the machine name and the
 * result of GetMACAddress. Every public method except GetMACAddress swallows all exceptions, so
 * logging failures never reach the caller.
 */
namespace GarlaRex.Helpers
{
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using System;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Windows;
    using System.Xml.Linq;

    public class LOGHelper
    {
        /// <summary>
        /// Appends one line, "timestamp:message", to LogFile.txt in the application base directory
        /// and creates the file if it is absent, because the true argument selects append mode. Any
        /// I/O error is ignored.
        /// </summary>
        public void WriteErrorLog(string Message)
        {
            try
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "\\" + "LogFile.txt", true);
                sw.WriteLine(DateTime.Now.ToString() + ":" + Message);
                sw.Flush();
                sw.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the status twice, as userLogId and userLogId plus one, each in its own StatusData
        /// element; for example, 3 yields Status 3 and Status 4. Only a result of exactly "1"
        /// prompts the user, and a false answer from the prompt shuts the application down.
        /// </summary>
        public void CheckUserLogout(int userLogId)
        {
            try
            {
                if (LoginUserSession._isSession)
                {
                    XElement phyData = new XElement("UserLog");
                    XElement uLog = new XElement("UserLogData",
                                                   new XAttribute("SystemName", Environment.MachineName),
                                                   new XAttribute("MACAddress", GetMACAddress()),
                                                   new XAttribute("UserId", LoginUserSession._userId)
                                                  );

                    phyData.Add(uLog);

                    phyData.Add(new XElement("StatusData", new XAttribute("Status", userLogId)));

                    userLogId += 1;

                    phyData.Add(new XElement("StatusData", new XAttribute("Status", userLogId)));

                    string res = new DataConnHelper().GetResultFromDataBase(SPName.usp_UserLog.ToString(), phyData, TransType.AlreadyUsesData.ToString());

                    if (!string.IsNullOrEmpty(res))
                    {
                        if (res == "1")
                        {
                            MSGHelper msg = new MSGHelper();

                            if (!msg.MessageBox(MessageType.WarningYesNo, "Your session is active do you want to login?", "Yes", "No"))
                            {
                                // Application.Current is null when no WPF Application object
                                // exists, so this check avoids an exception that the empty catch
                                // would silently hide.
                                if (Application.Current != null)
                                    Application.Current.Shutdown();
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends one UserLogData element carrying user id, status and shift id with TransType.Save,
        /// and discards the returned string.
        /// </summary>
        public void WriteUserLog(int userLogId)
        {
            try
            {
                if (LoginUserSession._isSession)
                {
                    XElement phyData = new XElement("UserLog");
                    XElement uLog = new XElement("UserLogData",
                                                   new XAttribute("SystemName", Environment.MachineName),
                                                   new XAttribute("MACAddress", GetMACAddress()),
                                                     new XAttribute("UserId", LoginUserSession._userId),
                                                     new XAttribute("Status", userLogId),
                                                     new XAttribute("ShiftId", LoginUserSession._loginShiftIdGeneral));

                    phyData.Add(uLog);

                    new DataConnHelper().GetResultFromDataBase(SPName.usp_UserLog.ToString(), phyData, TransType.Save.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keyed by user name instead of user id and sent with TransType.UserLog, with no status or
        /// shift id.
        /// </summary>
        public void WriteUserLog(string userName)
        {
            try
            {
                if (LoginUserSession._isSession)
                {
                    XElement phyData = new XElement("UserLog");
                    XElement uLog = new XElement("UserLogData",
                                                   new XAttribute("SystemName", Environment.MachineName),
                                                   new XAttribute("MACAddress", GetMACAddress()),
                                                   new XAttribute("UserName", userName)
                                                  );

                    phyData.Add(uLog);

                    new DataConnHelper().GetResultFromDataBase(SPName.usp_UserLog.ToString(), phyData, TransType.UserLog.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the first listed adapter's physical address as hex digits without separators, or
        /// an empty string when there are no adapters. The check is always true on the first pass,
        /// so the loop never reaches a second adapter. This method has no try block, but the
        /// callers in this class wrap it in one.
        /// </summary>
        public string GetMACAddress()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            String sMacAddress = string.Empty;

            foreach (NetworkInterface adapter in nics)
            {
                if (sMacAddress == String.Empty)// only return MAC Address from first card

                {
                    sMacAddress = adapter.GetPhysicalAddress().ToString();
                    break;
                }
            }

            return sMacAddress;
        }
    }
}
