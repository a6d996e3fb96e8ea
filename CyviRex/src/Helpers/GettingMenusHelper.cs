/*
 * Logs a user in against the database, works out which application modules the user may see, and
 * fetches the matching menu data as an XML string. GettingMenuData drives the sequence: GetModule
 * stores user, module and role ids in the static LoginUserSession, SetModuleList fills
 * LoginUserSession._AppConfigModulesList from those ids, and PrepareMenus sends that list back to
 * the database. All methods share state through LoginUserSession rather than through parameters,
 * so PrepareMenus and PrepareAppSettings give meaningful requests only after GetModule has set the
 * ids. Every database call goes through DataConnHelper.GetResultFromDataBase with a stored
 * procedure name, an XML request and a transaction type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GarlaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace CyviRex.Helpers
{
    public class GettingMenusHelper
    {
        /// <summary>
        /// Database gateway used by every query in this class.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Shows the error message when the module lookup yields no name.
        /// </summary>
        MSGHelper msbh;

        public GettingMenusHelper()
        {
            dch = new DataConnHelper();
            msbh = new MSGHelper();
        }

        /// <summary>
        /// Returns the menu XML, or an empty string when login gives no module or user id, or when
        /// the module list ends up null or empty. SetModuleList's boolean result is not checked,
        /// and "General" is added first. So menus are still requested after a failed module-name
        /// lookup unless adding to the list threw.
        /// </summary>
        public string GettingMenuData(string username, string password)
        {
            string moduleName = string.Empty;
            GetModule(username, password);
            if (LoginUserSession._moduleId != 0 && LoginUserSession._userId != 0)
            {
                SetModuleList();
                if (LoginUserSession._AppConfigModulesList != null && LoginUserSession._AppConfigModulesList.Count > 0)
                {
                    moduleName = PrepareMenus();
                }
            }
            return moduleName;
        }

        /// <summary>
        /// Only child elements named LoginData are read; if several are present, each overwrites
        /// the session values and the last one wins. An empty result leaves the session ids
        /// unchanged.
        /// </summary>
        void GetModule(string username, string password)
        {
            XElement element = new XElement("LoginData",
                                            new XAttribute("UserName", username),
                                            new XAttribute("UserPassword", password));
            string result = dch.GetResultFromDataBase(SPName.spGetModuleIdByUserId.ToString(), element, TransType.Load.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement element1 = XElement.Parse(result);
                foreach (var t in element1.Elements())
                {
                    if (t.Name.ToString() == "LoginData")
                    {
                        LoginUserSession._moduleId = Convert.ToInt32(t.Attribute("Module").Value);
                        LoginUserSession._userId = Convert.ToInt64(t.Attribute("UserId").Value);
                        LoginUserSession._userRoleId = Convert.ToInt64(t.Attribute("UserRoleId").Value);
                        // Role ids 1 and 2 are copied as the role type; for other roles the type
                        // comes from UserRoleTypeId when that attribute exists, and otherwise
                        // keeps its earlier session value.
                        if (LoginUserSession._userRoleId.Equals(1L) || LoginUserSession._userRoleId.Equals(2L))
                        {
                            LoginUserSession._userRoleTypeId = Convert.ToInt32(LoginUserSession._userRoleId); // Super Admin & Admin
                        }
                        else
                        {
                            if (t.Attribute("UserRoleTypeId") != null)
                                LoginUserSession._userRoleTypeId = Convert.ToInt32(t.Attribute("UserRoleTypeId").Value);
                        }
                        // Mirrors the user id into the data library's own session so its calls see
                        // the same user.
                        BrivaVio.LoginUserSessionForDataLib._userId = LoginUserSession._userId;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one LoginData request: UserId and UserRoleId attributes plus one ModuleData child
        /// per allowed module name. For example, modules "General" and "Auto" give two ModuleData
        /// children. Admin users get the admin menu transaction, all others the per-user menu
        /// transaction.
        /// </summary>
        public string PrepareMenus()
        {
            XElement element = new XElement("LoginData",
                                            new XAttribute("UserId", LoginUserSession._userId),
                                            new XAttribute("UserRoleId", LoginUserSession._userRoleId));
            foreach (var t in LoginUserSession._AppConfigModulesList)
            {
                XElement elementMd = new XElement("ModuleData", new XAttribute("ModuleName", t));
                element.Add(elementMd);
            }

            string result = string.Empty;
            if (UserValidationHelper.ValidationForAdminUser())
            {
                result = dch.GetResultFromDataBase(SPName.spGetMenuOrForms.ToString(), element, TransType.LoadAdminMenus.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.spGetMenuOrForms.ToString(), element, TransType.LoadUserSessionMenus.ToString());
            }

            return result;
        }

        public void PrepareOptions()
        {
            XElement element = new XElement("Trans");

            // The request carries no user data, so the options do not depend on who logged in.
            string result = dch.GetResultFromDataBase(SPName.spGetMenuOrForms.ToString(), element, TransType.LoadOptions.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement element1 = XElement.Parse(result);
                // Any root other than OptionsData is ignored and no options are set.
                if (element1.Name.ToString() == "OptionsData")
                {
                    dch.SetOptions(element1);
                }
            }
        }

        /// <summary>
        /// Uses the same user and role attributes as PrepareMenus but sends no module list.
        /// </summary>
        public string PrepareAppSettings()
        {
            XElement element = new XElement("LoginData",
                                            new XAttribute("UserId", LoginUserSession._userId),
                                            new XAttribute("UserRoleId", LoginUserSession._userRoleId));
            return dch.GetResultFromDataBase(SPName.spGetMenuOrForms.ToString(), element, TransType.LoadAppSettings.ToString());
        }

        #region Modules

        /// <summary>
        /// Returns false only when the module id has no description; any exception is swallowed and
        /// reported as true.
        /// </summary>
        public bool SetModuleList()
        {
            try
            {
                LoginUserSession._AppConfigModulesList.Add("General");

                // These two machine ids bypass licensing: the list gets every module named in the
                // Module enum and the method returns at once.
                if (LoginUserSession._serverMachineId == "0000BEFBD20E" || LoginUserSession._serverMachineId == "0000BEFB598E")
                {
                    LoginUserSession._AppConfigModulesList.Add("LANDEVEL");
                    LoginUserSession._AppConfigModulesList.Add("Auto");
                    LoginUserSession._AppConfigModulesList.AddRange(PrepareModulesListForLandevelServer());
                    return true;
                }

                // User id 2 always gets LANDEVEL in addition to its licensed modules.
                if (LoginUserSession._userId == 2) LoginUserSession._AppConfigModulesList.Add("LANDEVEL");

                // Module id 12 is replaced in the session itself, so later lookups and
                // AddAutoModule use the replacement id.
                if (LoginUserSession._moduleId == 12)
                {
                    LoginUserSession._moduleId = Convert.ToInt32(Module.Testing_ERP_Batch_Centrifuge_Clarifier_Pasteurizer_CIP_Auto_Valves);
                }

                AddAutoModule(LoginUserSession._moduleId);

                string moduleName = ModuleList();
                if (String.IsNullOrEmpty(moduleName))
                {
                    msbh.MessageBox(MessageType.Error, msbh.LandevelContactsNo(" Module License Deactivated."));
                    return false;
                }
            }
            catch
            { }

            return true;
        }

        /// <summary>
        /// Splits the module's enum description on '+' and adds each trimmed part to the session
        /// list. For example, "Accounting + Auto Valves" yields "Accounting" and "Auto Valves". The
        /// second part contains "Auto", so a bare "Auto" is added too if absent. Finally
        /// "Accounting" pulls in "Finance". The untrimmed description is returned, and callers
        /// treat an empty one as an unlicensed module.
        /// </summary>
        string ModuleList()
        {
            string moduleName = LoginUserSession.GetModuleEnumDescriptionByGivenId(LoginUserSession._moduleId);
            if (!String.IsNullOrEmpty(moduleName))
            {
                try
                {
                    string[] moduleNameslist = moduleName.Split('+');
                    if (moduleNameslist != null && moduleNameslist.Count() > 0)
                    {
                        foreach (string str in moduleNameslist)
                        {
                            if (!string.IsNullOrEmpty(str))
                            {
                                if (str.Contains("Auto"))
                                {
                                    if (!LoginUserSession._AppConfigModulesList.Contains("Auto"))
                                        LoginUserSession._AppConfigModulesList.Add("Auto");
                                }

                                // Unlike the Auto and Finance entries, split parts are added
                                // without a duplicate check.
                                LoginUserSession._AppConfigModulesList.Add(str.Trim());
                            }
                        }

                        if (LoginUserSession._AppConfigModulesList.Contains("Accounting"))
                        {
                            string acc = "Finance";
                            if (!LoginUserSession._AppConfigModulesList.Contains(acc))
                            {
                                LoginUserSession._AppConfigModulesList.Add(acc);
                            }
                        }

                        // "FI Accounting" pulls in "FI Finance" the same way, once only.
                        if (LoginUserSession._AppConfigModulesList.Contains("FI Accounting"))
                        {
                            string finacc = "FI Finance";
                            if (!LoginUserSession._AppConfigModulesList.Contains(finacc))
                            {
                                LoginUserSession._AppConfigModulesList.Add(finacc);
                            }
                        }
                    }
                }
                catch
                { }
            }
            return moduleName;
        }

        /// <summary>
        /// Collects the parts of every Module enum description into a list with no duplicates. Any
        /// part containing "Auto" also adds a bare "Auto" entry. If an error occurs, the names
        /// gathered before it are still returned.
        /// </summary>
        List<string> PrepareModulesListForLandevelServer()
        {
            List<string> Modules = new List<string>();
            try
            {
                foreach (Module mName in Enum.GetValues(typeof(Module)))
                {
                    string moduleName = LoginUserSession.GetEnumDescription(mName);
                    if (!String.IsNullOrEmpty(moduleName))
                    {
                        string[] moduleNameslist = moduleName.Split('+');
                        if (moduleNameslist != null && moduleNameslist.Count() > 0)
                        {
                            foreach (string str in moduleNameslist)
                            {
                                if (!string.IsNullOrEmpty(str))
                                {
                                    if (str.Contains("Auto"))
                                    {
                                        if (!Modules.Contains("Auto"))
                                            Modules.Add("Auto");
                                    }
                                    if (!Modules.Contains(str.Trim()))
                                        Modules.Add(str.Trim());
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
            return Modules;
        }

        /// <summary>
        /// Ids 21 to 30 except 27 add "Auto". For example, 25 adds it, while 27 and 31 do not. The
        /// add is unconditional, so ModuleList's later check sees this entry and does not add
        /// another.
        /// </summary>
        void AddAutoModule(int enumValue)
        {
            if (enumValue >= 21 && enumValue <= 30 && enumValue != 27)
            {
                LoginUserSession._AppConfigModulesList.Add("Auto");
            }
        }

        #endregion
    }
}
