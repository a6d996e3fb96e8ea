/*
 * Checks that the application version matches the release number stored in a database, once over
 * the server connection and once over the client connection. Each method runs
 * USP_HH_GetDataBaseReleaseNo with an empty LoginData element and parses the returned XML. It
 * compares the ReleaseNo attribute with the version's Major part and MinorReleaseNo with its Minor
 * part, as exact strings. It returns true only when both match. On a mismatch or an empty result
 * it passes a message to SynMSGHelper.CommonMsg, which shows or logs it depending on scheduler
 * mode, and returns false.
 */
using BrivaVio;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Reflection;
using System.Xml.Linq;

namespace FenlaTra.Helpers
{
    public class Sync_Validate_ReleaseNo
    {
        #region AppVersion Vs ClientDBVersion

        /// <summary>
        /// Example: version 5.3 against ReleaseNo="5" and MinorReleaseNo="3" returns true, while
        /// MinorReleaseNo="2" reports the minor mismatch. Build and revision numbers are never
        /// compared.
        /// </summary>
        public bool ValidateAppandServerDBReleaseNoIsEquals()
        {
            #region Variables
            Version version = new Version();
            XElement xeBulider;
            string strSPResult = string.Empty;
            #endregion
            // Scheduler runs take the version from RalbeFen.dll in the sync exe folder, not
            // from this assembly. Assembly.LoadFrom throws if that file is not there.
            if (!LoginUserSessionForDataLib._isSchedulerSync)
            {
                version = Assembly.GetExecutingAssembly().GetName().Version;
            }
            else
            {
                Assembly assembly = Assembly.LoadFrom(TalleTor.Constants.LoginUserSession._syncExeFilePath + "RalbeFen.dll");
                version = assembly.GetName().Version;
            }

            xeBulider = new XElement("LoginData");
            // Uses the server-side sync connection; the client check below uses
            // GetResultFromDataBaseForSyncForClient instead.
            strSPResult = new DataConnHelper().GetResultFromDataBaseForSync(SPName.USP_HH_GetDataBaseReleaseNo.ToString(), xeBulider, TransType.Select.ToString());

            if (!string.IsNullOrEmpty(strSPResult))
            {
                xeBulider = XElement.Parse(strSPResult);
                // Major is checked first, so a major mismatch is reported without looking at the
                // minor number. The string comparison is exact, so a value such as "05" does not
                // match major 5.
                if (xeBulider.Attribute("ReleaseNo") != null && xeBulider.Attribute("ReleaseNo").Value.Equals(version.Major.ToString()))
                {
                    if (xeBulider.Attribute("MinorReleaseNo") != null && xeBulider.Attribute("MinorReleaseNo").Value.Equals(version.Minor.ToString()))
                    {
                        return true;
                    }
                    else
                    {
                        new SynMSGHelper().CommonMsg("Application Minor Release No '" + version.Minor.ToString() + "' and Server DataBase Minor Release No '" + xeBulider.Attribute("MinorReleaseNo").Value + "' mismatch, please Contact Landevel.");
                    }
                }
                else
                {
                    new SynMSGHelper().CommonMsg("Application Release No '" + version.Major.ToString() + "' and Server DataBase Release No '" + xeBulider.Attribute("ReleaseNo").Value + "' mismatch, please Contact Landevel.");
                }
            }
            else
            {
                new SynMSGHelper().CommonMsg("Application Release No '" + version.Major.ToString() + "' and Server DataBase Release No '" + strSPResult + "' mismatch, please Contact Landevel.");
            }
            return false;
        }

        public bool ValidateAppandClientDBReleaseNoIsEquals()
        {
            #region Variables
            // Unlike the server check, this one uses this assembly's version in both interactive
            // and scheduler runs.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            XElement xeBulider;
            string strSPResult = string.Empty;
            #endregion
            xeBulider = new XElement("LoginData");
            // Same procedure and input as the server check, but run over the client database
            // connection.
            strSPResult = new DataConnHelper().GetResultFromDataBaseForSyncForClient(SPName.USP_HH_GetDataBaseReleaseNo.ToString(), xeBulider, TransType.Select.ToString());

            if (!string.IsNullOrEmpty(strSPResult))
            {
                xeBulider = XElement.Parse(strSPResult);
                if (xeBulider.Attribute("ReleaseNo") != null && xeBulider.Attribute("ReleaseNo").Value.Equals(version.Major.ToString()))
                {
                    if (xeBulider.Attribute("MinorReleaseNo") != null && xeBulider.Attribute("MinorReleaseNo").Value.Equals(version.Minor.ToString()))
                    {
                        return true;
                    }
                    else
                    {
                        new SynMSGHelper().CommonMsg("Application Minor Release No '" + version.Minor.ToString() + "' and DataBase Minor Release No '" + xeBulider.Attribute("MinorReleaseNo").Value + "' mismatch, please Contact Landevel.");
                    }
                }
                else
                {
                    new SynMSGHelper().CommonMsg("Application Release No '" + version.Major.ToString() + "' and DataBase Release No '" + xeBulider.Attribute("ReleaseNo").Value + "' mismatch, please Contact Landevel.");
                }
            }
            else
            {
                new SynMSGHelper().CommonMsg("Application Release No '" + version.Major.ToString() + "' and DataBase Release No '" + strSPResult + "' mismatch, please Contact Landevel.");
            }
            return false;
        }

        #endregion


    }
}
