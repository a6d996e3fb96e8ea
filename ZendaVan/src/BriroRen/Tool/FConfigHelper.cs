/*
 * Provides the transaction-configuration helpers. It builds the module, role and menu lists from
 * the static LoginUserSession data, and finds free menu item ids through the FxUtilSp stored
 * procedure. It also prepares three kinds of configuration controls before their values are
 * loaded. The struct holds no fields, so a fresh instance behaves the same as any other; all
 * shared state lives in LoginUserSession. Each configuration method follows the same order: create
 * the control, seed its header with the transaction, module and user role, lock the fields the
 * current user may not change, and only then load the stored configuration values.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.Tool
{
    public struct FConfigHelper
    {
        

        /// <summary>
        /// Copies the session's module names into a new list, so the session list is not changed,
        /// then appends "Other Tabs". That is the same module name AssignSubWindowConfiguration
        /// gives to the sub-window entries it builds.
        /// </summary>
        internal List<string> GetModulesList()
        {
            List<string> modulesList = new List<string>();
            modulesList.AddRange(LoginUserSession._AppConfigModulesList);
            modulesList.Add("Other Tabs");
            return modulesList;
        }

        /// <summary>
        /// Keeps only role master rows of the Roles type whose GroupId is not 1 and that are not
        /// inactive. It then adds the built-in roles at the front: users who pass the admin check
        /// or have role id 2 get both Administrators (index 0) and Super Users (index 1). Users
        /// whose role is Administrator get only Administrators.
        /// </summary>
        internal List<CommonMstData> GetUserRolesList()
        {
            List<CommonMstData> userrolesList = LoginUserSession._LoginMstDataList.Where(x =>
                   x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeGroups.Roles)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            if (UserValidationHelper.ValidationForAdminUser() || LoginUserSession._userRoleId == 2)
            {
                var ob = new CommonMstData((long)FusilEnums.UserRole.Administrator, "Administrators");
                userrolesList.Insert(0, ob);
                var ob1 = new CommonMstData((long)FusilEnums.UserRole.SuperUser, "Super Users");
                userrolesList.Insert(1, ob1);
            }
            else if(LoginUserSession._userRoleId == (long)FusilEnums.UserRole.Administrator)
            {
                var ob = new CommonMstData((long)FusilEnums.UserRole.Administrator, "Administrators");
                userrolesList.Insert(0, ob);
            }
            return userrolesList;
        }


        internal List<FusilMenuItemData> GetTransactionsList()
        {
            List<FusilMenuItemData> headerTransactionsList = LoginUserSession._FusilMenuItemDataList.Where(x =>
                  x.MenuItemTypeId.Equals(Convert.ToInt32(FusilEnums.MenuItemTypeId.Transaction))).ToList();
            return headerTransactionsList;
        }

        /// <summary>
        /// Returns an empty list when module is null or empty. Otherwise it filters the session
        /// menu items by type and matches the module first against Module and then, only when that
        /// finds nothing, against SubModule. For example, if no item of the type has Module "X" but
        /// two have SubModule "X", those two are returned.
        /// </summary>
        internal List<FusilMenuItemData> GetMenuListBasedOnModuleAndMenuItemTypeId(string module,int menuItemTypeId)
        {
            List<FusilMenuItemData> fMenuItemDataList = new List<FusilMenuItemData>();
            if (!string.IsNullOrEmpty(module))
            {
                List<FusilMenuItemData> menuItemList = LoginUserSession._FusilMenuItemDataList.Where(x =>
                  x.MenuItemTypeId.Equals(menuItemTypeId)).ToList();
                if (menuItemList != null && module != null)
                {
                    fMenuItemDataList = menuItemList.Where(x => x.Module.Equals(module)).ToList();
                    if (fMenuItemDataList.Count == 0) { fMenuItemDataList = menuItemList.Where(x => x.SubModule.Equals(module)).ToList(); }
                }
            }
            return fMenuItemDataList;
        }



        /// <summary>
        /// The MenuItemId argument is only used when the procedure returns nothing. A non-empty
        /// response is parsed and returned as it is, whatever the argument was. With an empty
        /// response, 500 becomes 100000, while 150000 is returned unchanged, so the fallback is
        /// never below 100000.
        /// </summary>
        public int GetMaxMenuItemId(int MenuItemId)
        {
            string outputResponse = string.Empty;
            // The request element carries no attributes; the procedure is selected by the
            // GetMaxMenuItemId transaction type alone.
            XElement requestXml = new XElement("MenuItemId");
            outputResponse = new DataConnHelper().GetResultFromDataBase(
                TalleTor.LandevelEnums.SPName.FxUtilSp.ToString(), requestXml,
                TalleTor.LandevelEnums.TransType.GetMaxMenuItemId.ToString());
            if (!string.IsNullOrEmpty(outputResponse)) return MenuItemId = Convert.ToInt32(outputResponse);
            else if (MenuItemId < 100000) return MenuItemId = 100000;
            else return MenuItemId;
        }

        /// <summary>
        /// Searches upward for the first unused id, making one database call per step and recursing
        /// after each increment. For example, if 100005 and 100006 are taken and 100007 is free, a
        /// call with 100005 returns 100007. An empty result at any step stops the search and
        /// returns the id being checked.
        /// </summary>
        internal int CheckMenuItemIdExistOrNot(int MenuItemId)
        {
            XElement requestXml = new XElement("MenuItemData",
                         new XAttribute("MenuItemId", MenuItemId));
            string outResult = new DataConnHelper().GetResultFromDataBase(
                TalleTor.LandevelEnums.SPName.FxUtilSp.ToString(), requestXml,
                TalleTor.LandevelEnums.TransType.CheckMenuItemIdExistOrNot.ToString());
            if (!string.IsNullOrEmpty(outResult))
            {
                // A result of "0" means the id is free; any other non-empty value is taken to mean
                // it is already used.
                if (outResult == "0")
                {
                    return MenuItemId;
                }
                else
                {
                    MenuItemId = MenuItemId + 1;
                    MenuItemId = CheckMenuItemIdExistOrNot(MenuItemId);
                }
            }
            return MenuItemId;
        }


        /// <summary>
        /// Configures the older TransactionConfiguration control and shows it as a modal window.
        /// The header lists come from the control itself, which was given ifusilConfig as its
        /// owning UserControl.
        /// </summary>
        public void TransConfigProcess(FusilMenuItemData fmData,FTransFeaturesData configData, IFConfig ifusilConfig)
        {
            GarlaRex.ControlFactory.TransactionConfiguration fTransConfigUc = new GarlaRex.ControlFactory.TransactionConfiguration(ifusilConfig as System.Windows.Controls.UserControl);
            // The transaction must be in the control's header list; if it is not and
            // hData.Transaction stays null, the window is not opened.
            List<FusilMenuItemData> headerTransactions = fTransConfigUc.headerTransactionsList.Where(x => x.MenuItemId.Equals(fmData.MenuItemId)).ToList();
            if(headerTransactions != null && headerTransactions.Count > 0)
            {
                fTransConfigUc.hData.Transaction = headerTransactions[0];
            }
            if (fTransConfigUc.hData.Transaction != null)
            {
                // The module is copied from the matched transaction and written into the combo
                // text, so the module shown always agrees with the transaction.
                fTransConfigUc.hData.Module = fTransConfigUc.hData.Transaction.Module;
                fTransConfigUc.comboModule.Text = fTransConfigUc.hData.Module;
            }

            // Looks up the session role in the control's own role list. If it is not found,
            // hData.UserRole is not set here, and its Id is read later when the values are loaded.
            List<CommonMstData> userRoleData = fTransConfigUc.headerUserslist.Where(x =>
                   x.Id.Equals(LoginUserSession._userRoleId)).ToList();
            if(userRoleData != null && userRoleData.Count > 0)
            {
                fTransConfigUc.hData.UserRole = userRoleData[0];
            }
            fTransConfigUc.hData.SendSMS = Convert.ToInt32(configData.SendSMS);

            // The module and transaction panels are fixed for this window, because the transaction
            // was chosen by the caller.
            fTransConfigUc.spModule.IsEnabled = false;
            fTransConfigUc.spTransaction.IsEnabled = false;
            // This compares the session user id, not the role id, with the Administrator role
            // value.
            if (LoginUserSession._userId != (long)FusilEnums.UserRole.Administrator)
                fTransConfigUc.spUserRole.IsEnabled = false;

            // Save As is hidden for items that already have a base menu item.
            if(fmData.BaseMenuItemId > 0)
            {
                fTransConfigUc.btnSaveAs.Visibility = Visibility.Collapsed;
            }
            fTransConfigUc.btnClear.Visibility = Visibility.Collapsed;
            fTransConfigUc.dgHeaderConfig.MinHeight = 150;
            fTransConfigUc.dgBodyConfig.MinHeight = 180;
            // The panel and button settings above are applied even when no transaction was
            // matched. The method returns here before loading values or opening the window.
            if (fTransConfigUc.hData.Transaction == null)
            {
                return;
            }
            fTransConfigUc.GettingConfigurationValuesOfSelectedTransactionNew(fTransConfigUc.hData.Transaction.MenuItemId,
                    fTransConfigUc.hData.UserRole.Id);

            
            GarlaRex.ControlFactory.CustomWindow configWindow
                   = new GarlaRex.ControlFactory.CustomWindow(fTransConfigUc, "", "Close", "Transaction Configuration");
            configWindow.Height = 1000;
            configWindow.Width = 1250;
            configWindow.ShowDialog();
            // The refresh flag is true only while the content panel is rebuilt for this menu item,
            // and is cleared again whatever the dialog result was.
            if(fTransConfigUc.saveClicked)
            {
                LoginUserSession.refreshClicked = true;
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
            LoginUserSession.refreshClicked = false;
        }




        /// <summary>
        /// Works like TransConfigProcess but on FTransConfigurationNewUC. The header values are
        /// stored in _headerData under FConfigCols names, not in typed properties. This method
        /// opens no window and does not check whether the user saved.
        /// </summary>
        public void DevExpTransConfigProcess(FusilMenuItemData fmData, FTransFeaturesData configData, IFConfig ifusilConfig)
        {
            FTransConfigurationNewUC fTransConfigUc = new FTransConfigurationNewUC(fmData, ifusilConfig);
            // The transaction is looked up in the session's Transaction-type items, not in a list
            // held by the control.
            List<FusilMenuItemData> headerTransactions = LoginUserSession._FusilMenuItemDataList.Where(x =>
                    x.MenuItemTypeId.Equals(Convert.ToInt32(FusilEnums.MenuItemTypeId.Transaction))).ToList();
            List<FusilMenuItemData> menuItems = headerTransactions.Where(x => x.MenuItemId.Equals(fmData.MenuItemId)).ToList();
            if (menuItems != null && menuItems.Count > 0)
            {
                fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.Transaction.ToString(), new CommonMstData
                {
                    Id = menuItems[0].MenuItemId,
                    Name = menuItems[0].MenuItemName
                });
                fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.Module.ToString(), new CommonMstData
                {
                    Name = menuItems[0].Module
                });
            }
            
            List<CommonMstData> userRoleData = fTransConfigUc.userrolesList.Where(x =>
                   x.Id.Equals(LoginUserSession._userRoleId)).ToList();
            if(userRoleData != null && userRoleData.Count > 0)
            {
                fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.UserRole.ToString(), userRoleData[0]);
            }
            // SendSMS and SendEmail are stored as integers, converted from the feature data.
            fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.SendSMS.ToString(), Convert.ToInt32(configData.SendSMS));
            fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.SendEmail.ToString(), Convert.ToInt32(configData.SendEmail));
            

            // Locks the UserRole combo box only if the header column exists and its element really
            // is a ComboBox. Otherwise nothing is locked.
            if (LoginUserSession._userId != (long)FusilEnums.UserRole.Administrator)
            {
                List<TransColumnPropertiesData> userRoleColList = fTransConfigUc._configData.HeaderColsList.
                    Where(x => x.ColumnName.Equals(FConfigCols.UserRole.ToString())).ToList();
                if (userRoleColList != null && userRoleColList.Count > 0)
                {
                    if (userRoleColList[0].Element != null && userRoleColList[0].Element is System.Windows.Controls.ComboBox)
                    {
                        (userRoleColList[0].Element as System.Windows.Controls.ComboBox).IsEnabled = false;
                    }
                }
            }

            if (fmData.BaseMenuItemId > 0)
            {
                List<TransColumnPropertiesData> saveAsCols = fTransConfigUc._configData.HeaderColsList.
                    Where(x => x.ColumnName.Equals(FConfigCols.SaveAs.ToString())).ToList();
                if(saveAsCols != null && saveAsCols.Count > 0)
                {
                    if (saveAsCols[0].Element != null && saveAsCols[0].Element is System.Windows.Controls.Button)
                        (saveAsCols[0].Element as System.Windows.Controls.Button).Visibility = Visibility.Collapsed;
                }
            }
            // Loading runs last, after the header keys and element states are in place.
            fTransConfigUc.GettingConfigurationValuesOfSelectedTransactionNew(configData);
        }


        /// <summary>
        /// Turns an Other Tabs enum value into a made-up menu item: its name becomes MenuItemName,
        /// its integer value becomes MenuItemId, and Module is "Other Tabs". It then returns
        /// whatever the sub-window process returns.
        /// </summary>
        public bool AssignSubWindowConfiguration(TalleTor.LandevelEnums.FOtherTabs otEnum, FTransFeaturesData configData, IFConfig ifusilConfig)
        {
            FusilMenuItemData menuData = new FusilMenuItemData();
            menuData.MenuItemName = otEnum.ToString();
            menuData.MenuItemId = Convert.ToInt32(otEnum);
            menuData.Module = "Other Tabs";
            if (TransSubWindowConfigProcess(menuData, configData, ifusilConfig))
            {
                return true;
            }
            else return false;
            
        }

        /// <summary>
        /// Sub-window version of the new control, created with the extra flag set to true. The
        /// given item is used directly as the only transaction, without a lookup in the session
        /// lists. It returns true only if saveClicked is set after the values have been loaded.
        /// </summary>
        public bool TransSubWindowConfigProcess(FusilMenuItemData fmData, FTransFeaturesData configData, IFConfig ifusilConfig)
        {
            FTransConfigurationNewUC fTransConfigUc = new FTransConfigurationNewUC(fmData, ifusilConfig, true);
            List<FusilMenuItemData> headerTransactions = new List<FusilMenuItemData>();
            if (fmData != null)
            {
                headerTransactions.Add(fmData);
                fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.Transaction.ToString(), new CommonMstData
                {
                    Id = headerTransactions[0].MenuItemId,
                    Name = headerTransactions[0].MenuItemName
                });
                fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.Module.ToString(), new CommonMstData
                {
                    Name = headerTransactions[0].Module
                });
            }
            // Window height and width are stored only when they are positive, so a zero or
            // negative size leaves the control's own default.
            if (configData.WindowHeight > 0) fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.WindowHeight.ToString(), configData.WindowHeight);
            if (configData.WindowWidth > 0) fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.WindowWidth.ToString(), configData.WindowWidth);

            // Unlike DevExpTransConfigProcess, no SendSMS or SendEmail keys are set for
            // sub-windows.
            List<CommonMstData> userRoleData = fTransConfigUc.userrolesList.Where(x =>
                   x.Id.Equals(LoginUserSession._userRoleId)).ToList();
            if (userRoleData != null && userRoleData.Count > 0)
            {
                fTransConfigUc._configData._headerData.AssignKeyValue(FConfigCols.UserRole.ToString(), userRoleData[0]);
            }

            if (LoginUserSession._userId != (long)FusilEnums.UserRole.Administrator)
            {
                List<TransColumnPropertiesData> userRoleColList = fTransConfigUc._configData.HeaderColsList.
                    Where(x => x.ColumnName.Equals(FConfigCols.UserRole.ToString())).ToList();
                if (userRoleColList != null && userRoleColList.Count > 0)
                {
                    if (userRoleColList[0].Element != null && userRoleColList[0].Element is System.Windows.Controls.ComboBox)
                    {
                        (userRoleColList[0].Element as System.Windows.Controls.ComboBox).IsEnabled = false;
                    }
                }
            }

            if (fmData.BaseMenuItemId > 0)
            {
                List<TransColumnPropertiesData> saveAsCols = fTransConfigUc._configData.HeaderColsList.
                    Where(x => x.ColumnName.Equals(FConfigCols.SaveAs.ToString())).ToList();
                if (saveAsCols != null && saveAsCols.Count > 0)
                {
                    if (saveAsCols[0].Element != null && saveAsCols[0].Element is System.Windows.Controls.Button)
                        (saveAsCols[0].Element as System.Windows.Controls.Button).Visibility = Visibility.Collapsed;
                }
            }
            fTransConfigUc.GettingConfigurationValuesOfSelectedTransactionNew(configData);
            if (fTransConfigUc.saveClicked)
            {
                return true;
            }
            return false;
        }
    }
}
