/*
 * Records user login activity. Each WriteUserLog overload acts only while
 * LoginUserSession._isSession is set. It sends the machine name, the MAC address from
 * GetMACAddress and user details to USP_UserLog through a new DataConnHelper. The struct holds no
 * fields, so a default instance works, and the path helpers only build strings from the
 * application base directory.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml.Linq;

namespace TalleTor.Helpers
{
    public struct LogHelper
    {
        public string GetBaseDirectoryPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Appends "LoginData" directly to the base directory without adding a separator.
        /// </summary>
        public string GetFilePathWithoutFileName()
        {
            return GetBaseDirectoryPath() + "LoginData";
        }

        /// <summary>
        /// Sends the session's user id and shift id, with userLogId as Status, using
        /// InsertUserLogData. Exceptions are caught and dropped, and the reply is not read.
        /// </summary>
        public void WriteUserLog(int userLogId)
        {
            try
            {
                if (LoginUserSession._isSession)
                {
                    XElement xml_data = new XElement("UserLog");
                    XElement xe =
                        new XElement("UserLogData",
                            new XAttribute("SystemName", Environment.MachineName),
                            new XAttribute("MACAddress", GetMACAddress()),
                            new XAttribute("UserId", LoginUserSession._userId),
                            new XAttribute("Status", userLogId),
                            new XAttribute("ShiftId", LoginUserSession._loginShiftIdGeneral));
                    xml_data.Add(xe);
                    string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_UserLog.ToString(), xml_data, LandevelEnums.TransType.InsertUserLogData.ToString());
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sends only the user name, not the session ids, using CheckAndInsertUserLogData. Like the
        /// other overload, it does nothing without a session and drops any exception.
        /// </summary>
        public void WriteUserLog(string userName)
        {
            try
            {
                if (LoginUserSession._isSession)
                {
                    XElement xml_data = new XElement("UserLog");
                    XElement xe =
                        new XElement("UserLogData",
                            new XAttribute("SystemName", Environment.MachineName),
                            new XAttribute("MACAddress", GetMACAddress()),
                            new XAttribute("UserName", userName));
                    xml_data.Add(xe);
                    string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_UserLog.ToString(), xml_data, LandevelEnums.TransType.CheckAndInsertUserLogData.ToString());
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the address of whichever adapter GetAllNetworkInterfaces lists first, as
        /// PhysicalAddress text of hex digits without separators. It returns string.Empty when
        /// there are no adapters.
        /// </summary>
        public string GetMACAddress()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            String sMacAddress = string.Empty;
            foreach (NetworkInterface adapter in nics)
            {
                if (sMacAddress == string.Empty)// only return MAC Address from first card 
                {
                    sMacAddress = adapter.GetPhysicalAddress().ToString();

                    break;
                }
            }
            return sMacAddress;
        }
    }
}
