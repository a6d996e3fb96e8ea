/*
 * Checks the client's stored license record at login and keeps its AMC data in step with a
 * client-authorization database. AuthorizedKeyValidationWithEncryption reads the record and loads
 * its fields into LoginUserSession. It then rebuilds a key string and passes it to
 * IsValidAuthorizedKeyWithEncryption, which has the database check the TripleDES-encrypted key and
 * maps the returned status through IsValidAuthorizedKeySub. Every failed check starts a background
 * status refresh that the caller does not wait for. The AMC methods keep the due date, grace days
 * and status in instance fields and compare them with the authorization database to decide whether
 * login may go on. Each isEncrypt flag chooses between the encrypted procedure and transaction
 * names, with TripleDES-encrypted attribute values, and the plain ones.
 */
namespace GarlaRex.Helpers
{
    using License;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using System;
    using System.Xml.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Holds no key material of its own; every call builds a fresh XML request and sends it through
    /// DataConnHelper, and results flow back as XML strings or single status codes.
    /// </summary>
    public class AuthorizationEncryption
    {
        MSGHelper msh = new MSGHelper();
        DataConnHelper dch = new DataConnHelper();
        AuthorizationHelper ah = new AuthorizationHelper();
        /// <summary>
        /// amcDueDate, amcGraceDays and status are written by AMCDateValidationWithEncryption and
        /// read by GetExtensionGraceDaysDataWithEncryption, so validation must run first on the
        /// same instance or the defaults (now, 0, 0) are compared instead.
        /// </summary>
        DateTime amcDueDate = DateTime.Now;
        int amcGraceDays = 0;
        int status = 0;

        /// <summary>
        /// Plain-only check: it fetches the record, builds a key from five fields and posts it back
        /// with InsertLoginWise. Any non-empty reply counts as success, whatever its value.
        /// </summary>
        public bool AuthorizedKeyValidation()
        {
            XElement macTargetDataXL = new XElement("AuthorizedData");
            string result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelLoginProc.ToString(), macTargetDataXL, TransType.GetClientAuthorizedKeyForLogin.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                // XElement.Parse throws on malformed XML, and nothing in this method catches it.
                XElement machineXEL = XElement.Parse(result);
                // A reply that parses but carries no attributes returns false without showing a
                // message.
                if (machineXEL != null && machineXEL.HasAttributes)
                {
                    // Fields are joined with no separator, for example MachineId "A1", DBId "3",
                    // Module "2", LANUsers "5", OnlineUsers "0" give "A13250". MobileUsers is not
                    // part of this key, and a missing attribute throws NullReferenceException on
                    // .Value.
                    string combinationSysCode = machineXEL.Attribute("MachineId").Value + machineXEL.Attribute("DBId").Value + machineXEL.Attribute("Module").Value + machineXEL.Attribute("LANUsers").Value + machineXEL.Attribute("OnlineUsers").Value;
                    string authorizedKey = new TripleDESCryptorHelper().Encrypt(combinationSysCode, true);

                    XElement dataXE = new XElement("AuthorizedData", new XAttribute("AuthorizedKey", authorizedKey));
                    string authorizedKeyResult = new DataConnHelper().GetResultFromDataBase(SPName.LandevelLoginProc.ToString(), dataXE, TransType.InsertLoginWise.ToString());
                    if (!String.IsNullOrEmpty(authorizedKeyResult))
                    {
                        return true;
                    }
                    else msh.MessageBox(MessageType.Information, msh.LandevelContactsNo(" GST Authorization Failed."));
                }
            }
            else msh.MessageBox(MessageType.Information, msh.LandevelContactsNo(" GST Authorization Failed."));
            return false;
        }

        /// <summary>
        /// Loads the license fields into LoginUserSession, verifies the rebuilt key, and then
        /// accepts sysCode if it is the server machine id or if GetClientRegistrationInfo accepts
        /// it.
        /// </summary>
        public bool AuthorizedKeyValidationWithEncryption(string sysCode, bool isEncrypt)
        {
            string result = string.Empty;
            XElement dataXEL = new XElement("AuthorizedData");
            // The encrypted path reads through LandevelLoginProcNew and returns encrypted
            // attribute values; the plain path reads the same shape of record unencrypted.
            if (isEncrypt)
            {
                result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelLoginProcNew.ToString(), dataXEL, TransType.GetClientAuthorizedKeyForLoginWithEncryption.ToString());
            }
            else
            {
                result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelLoginProc.ToString(), dataXEL, TransType.GetClientAuthorizedKeyForLogin.ToString());
            }
            
            if (!String.IsNullOrEmpty(result))
            {
                XElement machineXEL = XElement.Parse(result);
                if (machineXEL != null && machineXEL.HasAttributes)
                {
                    // A Status attribute must be present for the record to be used, though its
                    // value is not read here.
                    if (machineXEL.Attribute("Status") != null)
                    {
                        if (isEncrypt)
                        {
                            // On the encrypted path every field except DBId is decrypted before
                            // use; DBId arrives plain and is parsed directly.
                            LoginUserSession._serverMachineId = new TripleDESCryptorHelper().Decrypt(machineXEL.Attribute("MachineId").Value);
                            LoginUserSession._databaseId = Convert.ToInt32(machineXEL.Attribute("DBId").Value);
                            LoginUserSession._moduleId = Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(machineXEL.Attribute("Module").Value));
                            LoginUserSession._lanUsers = Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(machineXEL.Attribute("LANUsers").Value));
                            LoginUserSession._onLineUsers = Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(machineXEL.Attribute("OnlineUsers").Value));
                            // MobileUsers is optional; when it is absent, _mobileUsers keeps
                            // whatever it held before and still ends up in the key below.
                            if (machineXEL.Attribute("MobileUsers") != null)
                            {
                                LoginUserSession._mobileUsers = Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(machineXEL.Attribute("MobileUsers").Value));
                            }
                        }
                        else 
                        {
                            LoginUserSession._serverMachineId = machineXEL.Attribute("MachineId").Value;
                            LoginUserSession._databaseId = Convert.ToInt32(machineXEL.Attribute("DBId").Value);
                            LoginUserSession._moduleId = Convert.ToInt32(machineXEL.Attribute("Module").Value);
                            LoginUserSession._lanUsers = Convert.ToInt32(machineXEL.Attribute("LANUsers").Value);
                            LoginUserSession._onLineUsers = Convert.ToInt32(machineXEL.Attribute("OnlineUsers").Value);
                            if (machineXEL.Attribute("MobileUsers") != null)
                            {
                                LoginUserSession._mobileUsers = Convert.ToInt32(machineXEL.Attribute("MobileUsers").Value);
                            }
                        }
                        // Values are joined in fixed order after integer parsing, so leading zeros
                        // are lost, for example LANUsers "05" contributes "5". MachineId "A1",
                        // DBId 3, Module 2, LANUsers 5, OnlineUsers 0 and MobileUsers 1 give
                        // "A132501".
                        string combinationSysCode = LoginUserSession._serverMachineId + LoginUserSession._databaseId.ToString() + LoginUserSession._moduleId.ToString() + LoginUserSession._lanUsers.ToString() + LoginUserSession._onLineUsers.ToString()+LoginUserSession._mobileUsers.ToString();

                        if (IsValidAuthorizedKeyWithEncryption(combinationSysCode,isEncrypt))
                        {
                            // A client whose sysCode differs from the server machine id is
                            // accepted only through the registration lookup.
                            if (sysCode == LoginUserSession._serverMachineId)
                            {
                                return true;
                            }
                            else
                            {
                                if (ah.GetClientRegistrationInfo(sysCode))
                                {
                                    return true;
                                }

                            }
                        }   
                    }
                }
            }
            else msh.MessageBox(MessageType.Information, msh.LandevelContactsNo(" Invalid License"));
            // A record that parses but fails a check returns false here; any message comes from
            // the key check.
            return false;
        }

        /// <summary>
        /// Encrypts the key string, asks the database to register or verify it, and turns the reply
        /// into true or false, showing messages and starting the background refresh on failure.
        /// </summary>
        public bool IsValidAuthorizedKeyWithEncryption(string combinationSysCode, bool isEncrypt)
        {
            string result = string.Empty;
            string authorizedKey = new TripleDESCryptorHelper().Encrypt(combinationSysCode, true);
            XElement dataXE = new XElement("AuthorizedData", new XAttribute("AuthorizedKey", authorizedKey));
            if (isEncrypt)
            {
                result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelLoginProcNew.ToString(), dataXE, TransType.InsertLoginWiseWithEncryption.ToString());
            }
            else
            {
                result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelLoginProc.ToString(), dataXE, TransType.InsertLoginWise.ToString());
            }

            // On the encrypted path the reply is XML whose AuthorizedKey and Status are both
            // encrypted; on the plain path the reply string is itself the status code.
            if (isEncrypt)
            {
                if (!String.IsNullOrEmpty(result))
                {
                    XElement authorizedKeyXE = XElement.Parse(result);
                    if (authorizedKeyXE != null)
                    {
                        if (authorizedKeyXE.Attribute("AuthorizedKey") != null)
                        {
                            string dbAuthorizedKey = new TripleDESCryptorHelper().Decrypt(authorizedKeyXE.Attribute("AuthorizedKey").Value);
                            string status = string.Empty;
                            // The decrypted key from the database must equal the encrypted key
                            // computed above, the same string that was sent.
                            if (dbAuthorizedKey == authorizedKey)
                            {
                                // A matching key with no Status attribute falls through to false
                                // with no message.
                                if (authorizedKeyXE.Attribute("Status") != null)
                                {
                                    status = new TripleDESCryptorHelper().Decrypt(authorizedKeyXE.Attribute("Status").Value);
                                    return IsValidAuthorizedKeySub(status, true);
                                }
                            }
                            else
                            {
                                // The status passed here is always empty, so the refresh takes its
                                // empty-status branch and writes the fixed failure status.
                                UpdateStatusWhenLoginFailedByThreadWithEncryption(status, true);
                                msh.MessageBox(MessageType.Information, msh.LandevelContactsNo(" Invalid License."));
                            }
                        }
                    }
                }
            }
            else 
            {
                return IsValidAuthorizedKeySub(result, false);
            }
            return false;
        }

        /// <summary>
        /// Maps a status code to the result: "1" passes, "8" and "9" show their own warnings, and
        /// anything else, including empty, shows "Invalid License". Every failing case first starts
        /// the background refresh.
        /// </summary>
        private bool IsValidAuthorizedKeySub(string result, bool isEncrypt)
        {
            if (!String.IsNullOrEmpty(result))
            {
                if (result == "1")
                    return true;
                else if (result == "8")
                {
                    UpdateStatusWhenLoginFailedByThreadWithEncryption(result, isEncrypt);
                    msh.MessageBox(MessageType.Warning, msh.RandomErrorMessagesForLoginFail(41501));
                    return false;
                }
                else if (result == "9")
                {
                    UpdateStatusWhenLoginFailedByThreadWithEncryption(result, isEncrypt);
                    msh.MessageBox(MessageType.Warning, msh.RandomErrorMessagesForLoginFail(41506));
                    return false;
                }
                else
                {
                    // This branch has no return of its own and falls through to the final false.
                    UpdateStatusWhenLoginFailedByThreadWithEncryption(result, isEncrypt);
                    msh.MessageBox(MessageType.Information, msh.LandevelContactsNo(" Invalid License."));
                }
            }
            else
            {
                UpdateStatusWhenLoginFailedByThreadWithEncryption(result, isEncrypt);
                msh.MessageBox(MessageType.Information, msh.LandevelContactsNo(" Invalid License."));
            }
            return false;
        }


        /// <summary>
        /// Callers cannot await this method, so login goes on and shows its message while the
        /// refresh runs on the thread pool. Two fixed machine ids skip the refresh entirely.
        /// </summary>
        async void UpdateStatusWhenLoginFailedByThreadWithEncryption(string status,bool isEncrypt)
        {
            if (LoginUserSession._serverMachineId != "0000BEFBD20E" && LoginUserSession._serverMachineId != "0000BEFB598E")
            {
                await Task.Run(async () =>
                {
                    await GetStatusFromLandevelServerWithEncryption(status,isEncrypt);
                });
            }
        }

        /// <summary>
        /// Asks the client-authorization database for the AMC record of this machine and database
        /// id, then writes a login status into the local database through the login-log
        /// transaction.
        /// </summary>
        private async Task GetStatusFromLandevelServerWithEncryption(string status, bool isEncrypt)
        {
            // A single element collects the Status attribute, and XElement rejects a duplicate
            // attribute, so at most one write can happen per call.
            XElement updaeXELe = new XElement("Data");
            if (!String.IsNullOrEmpty(status))
            {
                XElement inputXel = new XElement("AMC", new XElement("AMCData", new XAttribute("MachineId", LoginUserSession._serverMachineId), new XAttribute("DBId", LoginUserSession._databaseId)));
                // The reply is "0" when no record exists; otherwise it is XML with one child per
                // record.
                string result = await new DataConnHelper().GetXMLResultFromClientAuthDB(SPName.UpdAlterWorkNRepSchemaByCompId.ToString(), inputXel, TransType.GetClientAMCDueDate.ToString());
                
                if (!String.IsNullOrEmpty(result))
                {
                    // No remote record is handled the same way as an empty incoming status: the
                    // fixed status for 40551 is written.
                    if (result == "0")
                    {
                        if (isEncrypt)
                        {
                            // On the encrypted path GetStatusIdForUpdateWithEncryption(40551)
                            // writes an encrypted "9".
                            updaeXELe.Add(new XAttribute("Status", GetStatusIdForUpdateWithEncryption(40551)));
                            new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProcNew.ToString(), updaeXELe, TransType.LoginLogFromThreadWithEncryption.ToString(), true);
                        }
                        else
                        {
                            updaeXELe.Add(new XAttribute("Status", ah.GetStatusIdForUpdate(40551)));
                            new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProc.ToString(), updaeXELe, TransType.LoginLogFromThread.ToString(), true);
                        }

                    }
                    else
                    {
                        XElement dataXel = XElement.Parse(result);
                        foreach (XElement dataXe in dataXel.Elements())
                        {
                            // A record flagged with LandevelServer "1" always gets the fixed
                            // status, whatever the incoming status was.
                            if (dataXe.Attribute("LandevelServer") != null && dataXe.Attribute("LandevelServer").Value == "1")
                            {
                                if (isEncrypt)
                                {
                                    updaeXELe.Add(new XAttribute("Status", GetStatusIdForUpdateWithEncryption(40551)));
                                    new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProcNew.ToString(), updaeXELe, TransType.LoginLogFromThreadWithEncryption.ToString(), true);
                                }
                                else
                                {
                                    updaeXELe.Add(new XAttribute("Status", ah.GetStatusIdForUpdate(40551)));
                                    new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProc.ToString(), updaeXELe, TransType.LoginLogFromThread.ToString(), true);
                                }
                                
                            }
                            else
                            {
                                // Otherwise the remote Status, or empty if it is missing, is
                                // copied locally, but only when it differs from the incoming
                                // status.
                                string fsStatus = string.Empty;
                                if (dataXe.Attribute("Status") != null)
                                    fsStatus = dataXe.Attribute("Status").Value;

                                // The incoming status is already plain here, because it was
                                // decrypted before the key check or read raw, so it is compared
                                // with the plain remote value directly.
                                if (status != fsStatus)
                                {
                                    if (isEncrypt)
                                    {
                                        updaeXELe.Add(new XAttribute("Status", new TripleDESCryptorHelper().Encrypt(fsStatus)));
                                        new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProcNew.ToString(), updaeXELe, TransType.LoginLogFromThreadWithEncryption.ToString(), true);
                                    }
                                    else
                                    {
                                        updaeXELe.Add(new XAttribute("Status", fsStatus));
                                        new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProc.ToString(), updaeXELe, TransType.LoginLogFromThread.ToString(), true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // An empty incoming status skips the remote lookup and writes the fixed status at
                // once.
                if (isEncrypt)
                {
                    updaeXELe.Add(new XAttribute("Status", GetStatusIdForUpdateWithEncryption(40551)));
                    new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProcNew.ToString(), updaeXELe, TransType.LoginLogFromThreadWithEncryption.ToString(), true);
                }
                else
                {
                    updaeXELe.Add(new XAttribute("Status", ah.GetStatusIdForUpdate(40551)));
                    new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProc.ToString(), updaeXELe, TransType.LoginLogFromThread.ToString(), true);
                }
            }
        }

        /// <summary>
        /// Only 40551 is recognised: it yields an encrypted "9", and every other id yields an
        /// encrypted "0".
        /// </summary>
        private string GetStatusIdForUpdateWithEncryption(int id)
        {
            switch (id)
            {
                case 40551:
                    return (new TripleDESCryptorHelper().Encrypt("9"));
                default:
                    return (new TripleDESCryptorHelper().Encrypt("0"));
            }
        }

        /// <summary>
        /// Compares the local AMC values with the client-authorization record and returns a string
        /// code. It returns "1" when nothing needs changing on a server-flagged record, "0" when
        /// thread mode finds the date still valid, the write call's result when it updates, and an
        /// empty string otherwise. isThread sends messages to the log instead of message boxes.
        /// </summary>
        public async Task<string> UpdateAMCDataInDataBaseWithEncryption(DateTime amcDueDate, int amcGraceDays, int dbStatus, bool isThread, bool isEncrypt)
        {
            XElement inputXel = new XElement("AMC", new XElement("AMCData", new XAttribute("MachineId", LoginUserSession._serverMachineId), new XAttribute("DBId", LoginUserSession._databaseId)));
            string result = await new DataConnHelper().GetXMLResultFromClientAuthDB(SPName.UpdAlterWorkNRepSchemaByCompId.ToString(), inputXel, TransType.GetClientAMCDueDate.ToString());

            if (!String.IsNullOrEmpty(result))
            {
                // When no remote record exists, the fixed failure status is written and the
                // write's result is returned.
                if (result == "0")
                {
                    if (isThread == true)
                        ah.WriteLogForLandevelServer(msh.RandomErrorMessagesForLoginFail(41503));
                    else
                        msh.MessageBox(MessageType.Warning, msh.RandomErrorMessagesForLoginFail(41503));

                    if (isEncrypt)
                    {
                        XElement updaeXELe = new XElement("Data", new XAttribute("Status", GetStatusIdForUpdateWithEncryption(40551)));
                        return new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProcNew.ToString(), updaeXELe, TransType.LoginLogFromThreadWithEncryption.ToString(), isThread);
                    }
                    else
                    {
                        XElement updaeXELe = new XElement("Data", new XAttribute("Status", ah.GetStatusIdForUpdate(40551)));
                        return new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.LandevelLoginProc.ToString(), updaeXELe, TransType.LoginLogFromThread.ToString(), isThread);
                    }
                }
                else 
                {
                    XElement dataXel = XElement.Parse(result);
                    foreach (XElement dataXe in dataXel.Elements())
                    {
                        // When ServerDate is missing, the local current time stands in for the
                        // server date in the checks below.
                        DateTime landevelServerDate = DateTime.Now;
                        if (dataXe.Attribute("ServerDate") != null)
                            landevelServerDate = Convert.ToDateTime(dataXe.Attribute("ServerDate").Value);

                        if (dataXe.Attribute("LandevelServer") != null && dataXe.Attribute("LandevelServer").Value == "1")
                        {
                            // Only a due date earlier than the server date D triggers a change:
                            // the target becomes D plus one year, and it is written unless the due
                            // date already equals it. That comparison is false after the earlier
                            // check, so the write always happens here.
                            if (amcDueDate.Date < landevelServerDate.Date)
                            {
                                landevelServerDate = landevelServerDate.AddYears(1);
                                if (amcDueDate.Date != landevelServerDate.Date)
                                {
                                    // Only the new ServerDate is sent, formatted as yyyy-MM-dd.
                                    XElement updateXel = new XElement("AMC", new XElement("AMCData", new XAttribute("ServerDate", landevelServerDate.ToString("yyyy-MM-dd"))));
                                    return new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.UpdWorkNRepSchemaByCompId.ToString(), updateXel, TransType.UpdateServerDateWithAMCStatusByBNOLocCodeId.ToString(), isThread);
                                }
                                else 
                                    return "1";
                            }
                            else
                            {
                                return "1";
                            }
                        }
                        else
                        {
                            DateTime renewalDate = DateTime.Now;
                            int graceDays = 0;
                            int status = 0;
                            // DueDate and GraceDays must exist, or .Value throws. An unparsable
                            // GraceDays becomes 0, a missing Status means 0, and a non-numeric
                            // Status throws.
                            renewalDate = Convert.ToDateTime(dataXe.Attribute("DueDate").Value);
                            int.TryParse(dataXe.Attribute("GraceDays").Value, out graceDays);
                            if (dataXe.Attribute("Status") != null)
                                status = Convert.ToInt32(dataXe.Attribute("Status").Value);

                            // If any of due date, grace days or status differs from the local
                            // values, the remote values are written locally. Status is encrypted
                            // first on the encrypted path, which also uses a different procedure.
                            if (amcDueDate.Date != renewalDate.Date || amcGraceDays != graceDays || dbStatus != status)
                            {
                                if (isEncrypt)
                                {
                                    XElement updateXel = new XElement("AMC", new XElement("AMCData", new XAttribute("MachineId", LoginUserSession._serverMachineId), new XAttribute("DueDate", renewalDate.ToString("yyyy-MM-dd")), new XAttribute("GraceDays", graceDays), new XAttribute("Status", new TripleDESCryptorHelper().Encrypt(status.ToString()))));
                                    // In thread mode the write result is discarded and processing
                                    // continues to the date check below; otherwise the write
                                    // result is returned at once.
                                    if (isThread)
                                        new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.UpdateAMCDataInMachineNameForClient.ToString(), updateXel, TransType.UpdateAMCDataInMachineAfterLandevelLoginWithEncryption.ToString(), isThread);
                                    else 
                                        return new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.UpdateAMCDataInMachineNameForClient.ToString(), updateXel, TransType.UpdateAMCDataInMachineAfterLandevelLoginWithEncryption.ToString(), isThread);
                                }
                                else
                                {
                                    XElement updateXel = new XElement("AMC", new XElement("AMCData", new XAttribute("MachineId", LoginUserSession._serverMachineId), new XAttribute("DueDate", renewalDate.ToString("yyyy-MM-dd")), new XAttribute("GraceDays", graceDays), new XAttribute("Status", status)));
                                    if (isThread)
                                        new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.UpdWorkNRepSchemaByCompId.ToString(), updateXel, TransType.UpdateAMCDataInMachineAfterLandevelLogin.ToString(), isThread);
                                    else 
                                        return new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.UpdWorkNRepSchemaByCompId.ToString(), updateXel, TransType.UpdateAMCDataInMachineAfterLandevelLogin.ToString(), isThread);
                                }
                            }
                            else
                            {
                                // Matching values show an information message only outside thread
                                // mode, then move on to the next record.
                                if (!isThread)
                                    msh.MessageBox(MessageType.Information, msh.RandomErrorMessagesForLoginFail(41505));
                            }
                            // Only thread mode checks the date here; when IsValidDate is false,
                            // the loop moves on and may end with an empty string.
                            if (isThread)
                            {
                                if ((await ah.IsValidDate(renewalDate, graceDays, landevelServerDate, isThread)))
                                {
                                    return "0";
                                }
                            }
                        }
                    }
                }
            }
            else 
            {
                if (isThread)
                    ah.WriteLogForLandevelServer(msh.RandomErrorMessagesForLoginFail(41502));
                else
                    msh.MessageBox(MessageType.Information, msh.RandomErrorMessagesForLoginFail(41502));
            }

            return String.Empty;
        }

        /// <summary>
        /// Two fixed machine ids bypass the AMC check and always pass.
        /// </summary>
        private async Task<bool> AMCRenewalDateWithEncryption(bool isEncrypt)
        {
            if (LoginUserSession._serverMachineId == "0000BEFBD20E" || LoginUserSession._serverMachineId == "0000BEFB598E")
                return true;
            else 
                return await AMCRenewalDateProcessWithEncryption(isEncrypt);
        }

        /// <summary>
        /// Reads the local AMC record. If it is still valid, login passes; otherwise the remote
        /// refresh is tried, which relies on the fields that validation has just filled. Any
        /// exception, including a parse failure in the called methods, ends as false with no
        /// message.
        /// </summary>
        private async Task<bool> AMCRenewalDateProcessWithEncryption(bool isEncrypt)
        {
            try
            {
                XElement dataXEl = new XElement("Data");
                string result = string.Empty;
                if (isEncrypt)
                    result = dch.GetResultFromDataBase(SPName.UpdateAMCDataInMachineNameForClient.ToString(), dataXEl, TransType.GetAMCDueDateAfterLandevelLoginWithEncryption.ToString());
                else
                    result = dch.GetResultFromDataBase(SPName.UpdWorkNRepSchemaByCompId.ToString(), dataXEl, TransType.GetAMCDueDateAfterLandevelLogin.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    if (await AMCDateValidationWithEncryption(result, isEncrypt))
                        return true;
                    return await GetExtensionGraceDaysDataWithEncryption(isEncrypt);
                }
                else
                {
                    // A missing local AMC record shows a warning and fails.
                    msh.MessageBox(MessageType.Warning, msh.RandomErrorMessagesForLoginFail(41505));
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the stored fields in non-thread mode, so a mismatch returns the write result. "1"
        /// passes, and any other non-empty reply is parsed again as AMC XML; a non-XML reply makes
        /// XElement.Parse throw, which the caller's catch turns into false.
        /// </summary>
        private async Task<bool> GetExtensionGraceDaysDataWithEncryption(bool isEncrypt)
        {
            string updateResult = await UpdateAMCDataInDataBaseWithEncryption(amcDueDate, amcGraceDays, status, false,isEncrypt);
            if (!String.IsNullOrEmpty(updateResult))
            {
                if (updateResult == "1")
                    return true;
                else
                {
                    if (await AMCDateValidationWithEncryption(updateResult, isEncrypt))
                        return true;
                    else
                    {
                        msh.MessageBox(MessageType.Warning, msh.RandomErrorMessagesForLoginFail(41505));
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only the first child is examined, because every path returns inside the first iteration;
        /// no children means false. The method also stores due date, grace days and status in the
        /// instance fields as a side effect.
        /// </summary>
        private async Task<bool> AMCDateValidationWithEncryption(string result, bool isEncrypt)
        {
            XElement dataXE = XElement.Parse(result);
            foreach (XElement dateXel in dataXE.Elements())
            {
                // The current date comes from the server, not the local clock.
                DateTime currentDate = new ListHelper().GetServerDateWithOutOption();
                DateTime expiryDate = Convert.ToDateTime(dateXel.Attribute("DueDate").Value);
                amcDueDate = expiryDate;
                int graceDays = 0;
                // Grace days that cannot be parsed count as 0.
                int.TryParse(dateXel.Attribute("GraceDays").Value, out graceDays);
                amcGraceDays = graceDays;

                if (dateXel.Attribute("Status") != null)
                {
                    if (isEncrypt)
                    {
                        // Status is decrypted only on the encrypted path; when the attribute is
                        // missing, the field keeps its earlier value.
                        status = Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(dateXel.Attribute("Status").Value));
                    }
                    else
                    {
                        status = Convert.ToInt32(dateXel.Attribute("Status").Value);
                    }
                }

                amcGraceDays = graceDays;

                // The record is valid through the due date and then through the grace period. For
                // example, a Monday due date with 5 grace days stays valid through Saturday.
                if (expiryDate.Date >= currentDate)
                    return true;

                DateTime expiryAfterGD = expiryDate.AddDays(graceDays);

                if (expiryAfterGD.Date >= currentDate)
                    return true;

                // The day after grace ends gets special treatment: if it is a Sunday it passes
                // outright, and the following Monday passes only if CheckHolidayOrNotForLandevel
                // says so. Any other first day passes only through that holiday check.
                expiryAfterGD = expiryAfterGD.AddDays(1);
                // DayOfWeek.ToString returns the enum name, so this comparison does not depend on
                // culture.
                if (expiryAfterGD.DayOfWeek.ToString().Equals("Sunday"))
                {
                    if (expiryAfterGD.Date == currentDate.Date)
                        return true;

                    expiryAfterGD = expiryAfterGD.AddDays(1);

                    if (expiryAfterGD.Date == currentDate.Date)
                        return (await new AuthorizationHelper().CheckHolidayOrNotForLandevel(currentDate, false));

                    return false;
                }
                else
                {
                    if (expiryAfterGD.Date == currentDate.Date)
                        return (await new AuthorizationHelper().CheckHolidayOrNotForLandevel(currentDate, false));

                    return false;
                }
            }
            return false;
        }
    }
}
