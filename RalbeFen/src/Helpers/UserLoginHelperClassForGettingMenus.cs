/*
 * Builds a logged-in user's menu, options and settings by sending XML requests to stored
 * procedures and keeping the results in the shared static LoginUserSession. GettingMenuData fixes
 * the order: GetModule writes the module, user and role ids from the login result into the
 * session, SetModuleList reads those ids to fill the session's module name list, and PrepareMenus
 * sends the ids and that list to fetch the menu. Every database call goes through the one
 * DataConnHelper field. Most exceptions while building the list are swallowed, so callers get an
 * empty string or a partial list instead.
 */
using System;
using System.Collections.Generic;
using TalleTor.LandevelEnums;
using System.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.Helpers;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// This class performes the operation of fetching menus from database.
    /// </summary>
    public class UserLoginHelperClassForGettingMenus
    {
        private DataConnHelper dch;
        MSGHelper msbh;
        ConfigurationHelper ch;
        public UserLoginHelperClassForGettingMenus()
        {
            this.dch = new DataConnHelper();
            this.msbh = default(MSGHelper);
            this.ch = new ConfigurationHelper();
        }
        /// <summary>
        /// This method returns the menu structure to be displayed for the given user.
        /// </summary>
        /// <param name="username">User name</param>
        /// <param name="password">User password</param>
        /// <returns>Menu data returned by the database</returns>
        public string GettingMenuData(string username , string password)
        {
            // Stays empty when the login lookup gives no module or user id, or when no module
            // names end up in the list.
            string resultStr = string.Empty;
            this.GetModule(username, password);
            // A zero in either id means the login lookup did not fill the session, so the menu
            // request is skipped.
            if (LoginUserSession._moduleId != 0 && LoginUserSession._userId != 0)
            {

                // The boolean result is ignored; only the list contents decide. After a licence
                // warning, General is already in the list, so PrepareMenus still runs.
                this.SetModuleList();
                if (LoginUserSession._AppConfigModulesList != null && LoginUserSession._AppConfigModulesList.Count > 0)
                {
                    resultStr = this.PrepareMenus();
                }
            }
            return resultStr;
        }
        /// <summary>
        /// Private method used to fetch the modules based on the username and pasword matching.-
        /// </summary>
        /// <param name="username">User name</param>
        /// <param name="password">User password</param>
        private void GetModule(string username , string password)
        {
            XElement loginData = new XElement("LoginData",new XAttribute("UserName", username), new XAttribute("UserPassword", password));
            string returnedValue = dch.GetResultFromDataBase(SPName.SPCommonGetEntityDetails.ToString(), loginData, TransType.GetModuleWithUserIDAndUserRoleID.ToString());
            // If the database returns nothing, the session ids keep whatever values they held
            // before.
            if (!string.IsNullOrEmpty(returnedValue))
            {
                XElement xresult = XElement.Parse(returnedValue);

                // Only direct children named LoginData are read; if several come back, the last
                // one's values win.
                foreach (XElement element in xresult.Elements())
                {
                    if (element.Name.ToString() == "LoginData")
                    {
                        // Module, UserId and UserRoleId must be present and numeric or this
                        // throws, and the exception is not caught here; only UserRoleTypeId is
                        // optional.
                        LoginUserSession._moduleId = Convert.ToInt32(element.Attribute("Module").Value);
                        LoginUserSession._userId = Convert.ToInt64(element.Attribute("UserId").Value);
                        LoginUserSession._userRoleId = Convert.ToInt64(element.Attribute("UserRoleId").Value);
                        if (element.Attribute("UserRoleTypeId") != null)
                            LoginUserSession._userRoleTypeId = Convert.ToInt32(element.Attribute("UserRoleTypeId").Value);
                    }
                }
            }
        }

        public string PrepareMenus()
        {
            // The request carries the user and role ids plus one ModuleData child per list entry.
            // For a list of General and Auto, two ModuleData children follow in that order. The
            // session ids must already be set by GetModule.
            XElement result = new XElement("LoginData", new XAttribute("UserId", LoginUserSession._userId),
                                                 new XAttribute("UserRoleId", LoginUserSession._userRoleId));
            foreach (string name in LoginUserSession._AppConfigModulesList)
            {
                XElement ModuleListElement = new XElement("ModuleData", new XAttribute("ModuleName", name));
                result.Add(ModuleListElement);
            }
            string data = string.Empty;
            // Both branches call the same stored procedure and differ only in the transaction
            // type, so admins get the full module list with linked entities.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                data = dch.GetResultFromDataBase(SPName.SPCommonGetAdminMenu.ToString(), result, TransType.GetModuleListAndLinkedEntities.ToString());
            }
            else
            {
                data = dch.GetResultFromDataBase(SPName.SPCommonGetAdminMenu.ToString(), result, TransType.GetModuleonCondition.ToString());
            }
            return data;
        }
        /// <summary>
        /// Calling the procedure to fetch the data for the Options tab.
        /// </summary>
        public void PrepareOptions()
        {
            // The request is an empty Trans element; only the transaction type selects what comes
            // back.
            XElement result = new XElement("Trans");
            string strResult = dch.GetResultFromDataBase(SPName.SPCommonGetAdminMenu.ToString(), result, TransType.GetOptionsForMDI.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xresult = XElement.Parse(strResult);
                // A result whose root is not OptionsData is ignored and no options are set.
                if (xresult.Name.ToString() == "OptionsData")
                {
                    dch.SetOptions(xresult);
                }
            }
        }

        /// <summary>
        /// Fetches the setting for the app user setting for the given entity or global settings.
        /// </summary>
        /// <returns>returns the resutl/value for the global setting variable.</returns>
        public string PrepareAppSettings()
        {
            // Reads the session ids, so it only gives user-specific results after GetModule has
            // run.
            XElement input = new XElement("LoginData", new XAttribute("UserId", LoginUserSession._userId),
                                 new XAttribute("UserRoleId", LoginUserSession._userRoleId));
            //returning the database value.
            return dch.GetResultFromDataBase(SPName.SPCommonGetAdminMenu.ToString(), input, TransType.GetAppUserSettingforGivenEntityOrGlobal.ToString());
        }

        public bool SetModuleList()
        {
            try
            {
                // General is added first for every user, before any machine, user or licence
                // check.
                LoginUserSession._AppConfigModulesList.Add("General");
                // Two fixed server machine ids get LANDEVEL, Auto and every name from all Module
                // descriptions, then return early, skipping the user-id, module mapping and
                // licence steps.
                if (LoginUserSession._serverMachineId == "0000BEFBD20E" || LoginUserSession._serverMachineId == "0000BEFB598E")
                {
                    LoginUserSession._AppConfigModulesList.Add("LANDEVEL");
                    LoginUserSession._AppConfigModulesList.Add("Auto");
                    LoginUserSession._AppConfigModulesList.AddRange(PrepareModulesListForLandevelServer());
                    return true;
                }
                // The user with id 2 gets "LANDEVEL" on top of the licensed modules, on any
                // machine.
                if (LoginUserSession._userId == 2)
                    LoginUserSession._AppConfigModulesList.Add("LANDEVEL");

                // Module id 12 is mapped to LandevelWebHotel before the Auto and licence lookups,
                // so both work on the mapped id, and the session keeps the mapped value
                // afterwards.
                if (LoginUserSession._moduleId == 12)
                {
                    LoginUserSession._moduleId = Convert.ToInt32(Module.LandevelWebHotel);
                }
                AddAutoModule(LoginUserSession._moduleId);
                string license = ModuleList();
                // An empty licence description for the module id shows the deactivation warning
                // and makes the method return false.
                if(string.IsNullOrEmpty(license))
                {
                    return this.WarnLicenseDeactivated();
                }
            }
            catch
            {

            }

            return true;
        }

        private bool WarnLicenseDeactivated()
        {
            try
            {
                // A failure while showing the message is swallowed, so the method still returns
                // false.
                this.msbh.MessageBox(MessageType.Stop, this.msbh.LandevelContactsNo(" Module License Deactivated."));
            }
            catch
            {

            }

            return false;
        }

        private string ModuleList()
        {
            // The description is a '+' joined list. For example, "Accounting + Payroll" splits
            // into "Accounting " and " Payroll", which are trimmed before adding, and empty pieces
            // such as from a trailing '+' are skipped.
            string licModule = LoginUserSession.GetModuleEnumDescriptionByGivenId(LoginUserSession._moduleId);
            if (!string.IsNullOrEmpty(licModule))
            {
                try
                {
                    string[] arrOfModuleStr = licModule.Split('+');

                    if (arrOfModuleStr != null && arrOfModuleStr.Count() > 0)
                    {
                        foreach (string name in arrOfModuleStr)
                        {
                            if (!string.IsNullOrEmpty(name))
                            {
                                LoginUserSession._AppConfigModulesList.Add(name.Trim());
                            }
                        }
                        // Accounting implies Finance, which is added only once even if the
                        // description already lists it.
                        if (LoginUserSession._AppConfigModulesList.Contains("Accounting"))
                        {
                            string modName = "Finance";
                            if (!LoginUserSession._AppConfigModulesList.Contains(modName))
                            {
                                LoginUserSession._AppConfigModulesList.Add(modName);
                            }
                        }
                    }
                }
                catch
                {

                }
            }

            // The raw description is returned so the caller can tell an unlicensed module by an
            // empty string.
            return licModule;
        }

        private List<string> PrepareModulesListForLandevelServer()
        {
            List<string> arrList = new List<string>();

            try
            {
                // Walks every value of the Module enum and collects the names from each one's '+'
                // separated description.
                foreach (Module item in Enum.GetValues(typeof(Module)))
                {
                    string licModule = LoginUserSession.GetEnumDescription(item);
                    if (!string.IsNullOrEmpty(licModule))
                    {
                        string[] arrOfModuleStr = licModule.Split('+');

                        if (arrOfModuleStr != null && arrOfModuleStr.Count() > 0)
                        {
                            foreach (string name in arrOfModuleStr)
                            {
                                if (!string.IsNullOrEmpty(name))
                                {
                                    // Duplicates are removed only within this list; names already
                                    // in the session list, such as General, are not checked.
                                    if (!arrList.Contains(name.Trim()))
                                        arrList.Add(name.Trim());
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            return arrList;
        }

        private void AddAutoModule(int enumValue)
        {
            // Module ids in the inclusive range from BurwaFSSPro to OPMONEY, except HotelInsight,
            // also get the Auto module.
            if (enumValue >= Convert.ToInt32(Module.BurwaFSSPro) && enumValue <= Convert.ToInt32(Module.OPMONEY) && enumValue != Convert.ToInt32(Module.HotelInsight))
            {
                LoginUserSession._AppConfigModulesList.Add("Auto");
            }
        }
    }
}
