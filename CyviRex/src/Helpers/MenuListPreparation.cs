/*
 * Builds the menu item list for the logged-in user and fills the static LoginUserSession with
 * login details, permissions and lookup data. PrepareMenuList is the entry point. It turns the
 * login XML into menu items, can reload login details from app settings, then adds fixed entries
 * (About Us, Exit, Synchronization), user-defined menus, user reports and user transactions. Every
 * helper reads and extends the shared fusilMenuItemList field and the _mainWinPanel field, which
 * PrepareMenuList sets first. The dashboard methods need _mainWinPanel too, so they only work
 * after PrepareMenuList has run. For role id 1, items whose MenuItemHide is non-zero are left out
 * of the returned list, while other roles receive every item.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.UserReports;
using System.Xml.Linq;

namespace CyviRex.Helpers
{
    public class MenuListPreparation
    {
        /// <summary>
        /// Set by PrepareMenuList. SetUserLoginDetails writes labels on it and both dashboard
        /// methods read DashBoardPanel from it, so all of them dereference it and need
        /// PrepareMenuList to have run first.
        /// </summary>
        MainWindowPanel _mainWinPanel;

        /// <summary>
        /// Accumulates every item for the current PrepareMenuList call. FillFusilMenuItemList also
        /// reads it to skip duplicate ids and to find parents that are already present.
        /// </summary>
        List<FusilMenuItem> fusilMenuItemList;
        
        /// <summary>
        /// The order of steps matters. The login XML is parsed first because, outside DB-level
        /// mode, it sets the user id, role and credentials that the later steps filter on or send
        /// to the database. The fixed entries are added after or around the other sources so that
        /// their existence checks see the items already added.
        /// </summary>
        public List<FusilMenuItem> PrepareMenuList(MainWindowPanel mainWinPanel, XElement xele)
        { 
            _mainWinPanel = mainWinPanel;
            fusilMenuItemList = new List<FusilMenuItem>();
            GettingMenusHelper _gettingMenu = new GettingMenusHelper();
            // In DB-level module mode this parses menu items before any login details are read
            // here, so the role filter inside GetFMIData uses whatever _userRoleId the session
            // held before this call.
            PrepareFusilMenuItemListByLoginMenuXElement(xele);

            // In this mode PrepareFusilMenuItemListByLoginMenuXElement skips SetUserLoginDetails
            // and options, so user details come from the app settings XML instead. Each LoginData
            // child found overwrites the previous values.
            if (LoginUserSession._isDBLevelModuleWiseMenuGetting)
            {
                _gettingMenu.PrepareOptions();
                string appSettings = _gettingMenu.PrepareAppSettings();
                if (!string.IsNullOrEmpty(appSettings))
                {
                    XElement appSettingsXEle = XElement.Parse(appSettings);
                    foreach (var xEle in appSettingsXEle.Elements())
                    {
                        if (xEle.Name.ToString() == "LoginData")
                        {
                            SetUserLoginDetails(xEle);
                        }
                    }
                }
            }

            // About Us is added only when the list already has items and none of them carries the
            // About Us id.
            SetAboutUsScreenToMenuForUser();

            // The mode test is an exact, case-sensitive string comparison with "Offline".
            if (fusilMenuItemList != null && LoginUserSession._dataBaseMode.Equals("Offline"))
            {
                // Marks the replication item as hidden but leaves it in the list, so consumers
                // must read the MenuItemHide flag.
                GetOfflineMenus();
            }

            LoginUserSession._StatesList = GetStatesList();
            // The returned list is discarded here. The method adds its items straight into
            // fusilMenuItemList and the session data list.
            GetUserDefinedMenuItemList();
            AddingUserReportsToMenu();
            AddingUserTransactionsToMenu();
            // Exit and Synchronization run after the user-defined, report and transaction items,
            // so their duplicate checks also cover ids supplied by those sources.
            SetExitMenuItemToMenuForUser();
            SetSynchronizationScreenToMenuForUser();

            // Get Master List For Combobox Loading
            if (ConfigurationManager.AppSettings["LoginMstGetting"] != null)
                LoginUserSession.LoginMstGetting = ConfigurationManager.AppSettings["LoginMstGetting"];


            // The setting is read as an integer, and any non-zero value turns the flag on. "1" or
            // "2" gives true, while "0", an empty value or "abc" parses to 0 and gives false.
            if (ConfigurationManager.AppSettings["DisableAdvGrid"] != null)
            {
                int _disableAdvGrid = 0;
                int.TryParse(ConfigurationManager.AppSettings["DisableAdvGrid"], out _disableAdvGrid);
                LoginUserSession.DisableAdvGrid = Convert.ToBoolean(_disableAdvGrid);
            }

            // Runs last, after the session values above have been stored.
            GetMstListHelper mstListHelper = new GetMstListHelper();
            mstListHelper.GetLoginMstListLoading();

            return fusilMenuItemList;
        }

        /// <summary>
        /// Reads the Mst rows of the state type. Each row's Code column is parsed into Id (0 when
        /// it is not numeric), and MstId is stored as text in Code. A null or empty table yields an
        /// empty list.
        /// </summary>
        private static List<CommonMstData> GetStatesList()
        {
            List<CommonMstData> commonMstDatasFromDb = new List<CommonMstData>();
            string strQryString = " select MstId,Name,Code,Description from dbo.Mst where TypeId = " + (Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.tyIState)).ToString();

            System.Data.DataTable listTable = new GetDataBaseResultHelper().GetDataTableByQuery(strQryString);

            if (listTable != null && listTable.Rows.Count > 0)
            {
                for (int i = 0; i < listTable.Rows.Count; i++)
                {
                    CommonMstData commonMstData = new CommonMstData();
                    Int64 _code = 0;
                    Int64.TryParse(listTable.Rows[i]["Code"].ToString(), out _code);
                    commonMstData.Id = _code;
                    commonMstData.Name = listTable.Rows[i]["Name"].ToString();
                    commonMstData.Code = listTable.Rows[i]["MstId"].ToString();
                    commonMstData.Description = listTable.Rows[i]["Description"].ToString();

                    commonMstDatasFromDb.Add(commonMstData);
                }
            }

            return commonMstDatasFromDb;
        }

        /// <summary>
        /// Every transaction item is recorded in the session data list whether or not it is hidden.
        /// Only the menu list applies the role filter.
        /// </summary>
        void AddingUserTransactionsToMenu()
        {
            List<FusilMenuItem> lstTxns;
            NewReportGenerationHelper newReport = new NewReportGenerationHelper();
            lstTxns = newReport.GetLandevelUserTransactionsList();

            if (lstTxns != null && lstTxns.Count() > 0)
            {
                for (int transCount = 0; transCount < lstTxns.Count; ++transCount)
                {
                    LoginUserSession._FusilMenuItemDataList.Add(lstTxns[transCount]._Data);
                    // Role 1 keeps items with MenuItemHide non-zero in the session data but leaves
                    // them out of the menu. Every other role gets all items.
                    if (LoginUserSession._userRoleId == 1)
                    {
                        if (lstTxns[transCount]._Data.MenuItemHide == 0)
                            fusilMenuItemList.Add(lstTxns[transCount]);
                    }
                    else
                    {
                        fusilMenuItemList.Add(lstTxns[transCount]);
                    }
                }
            }
        }

        /// <summary>
        /// Groups reports by sub-module id, taking groups in order of first appearance, and sorts
        /// each group by Position. Reports in sub-modules 5, 3, 5 give all of group 5 first,
        /// sorted, then group 3.
        /// </summary>
        void AddingUserReportsToMenu()
        {
            List<UserReportDetailsData> lstReports;
            NewReportGenerationHelper newReport = new NewReportGenerationHelper();
            lstReports = newReport.GetUserReportsMenu();

            if (lstReports != null && lstReports.Count() > 0)
            {
                List<long> subModuleIds =
                    lstReports.Select(x => x.SubModule.Id).Distinct().ToList();

                if (subModuleIds != null && subModuleIds.Count() > 0)
                {
                    foreach (var subModuleId in subModuleIds)
                    {
                        List<UserReportDetailsData> subLstReports =
                            lstReports.Where(x => x.SubModule.Id.Equals(subModuleId)).OrderBy(x => x.Position).ToList();

                        if (subLstReports != null && subLstReports.Count() > 0)
                        {
                            foreach (UserReportDetailsData lstReport in subLstReports)
                            {
                                FusilMenuItem userReportFMI = new FusilMenuItem();
                                // Convert.ToInt32 on the long id throws OverflowException for
                                // values outside the int range. The same applies to the sub-module
                                // id below.
                                userReportFMI._Data.MenuItemId = Convert.ToInt32(lstReport.MenuItem.Id);
                                userReportFMI._Data.MenuItemName = lstReport.MenuItem.Name;
                                userReportFMI._Data.Module = lstReport.Module.Name;
                                userReportFMI._Data.MenuItemTypeId = 3;
                                // The parent id is the sub-module id, so each report entry sits
                                // under that sub-module's menu entry.
                                userReportFMI._Data.MenuItemParentId = Convert.ToInt32(subModuleId);

                                //Report Details
                                userReportFMI._Data.UserReports = true;
                                userReportFMI._Data.UserReportId = lstReport.ReportData.UserReportId;
                                userReportFMI._Data.CanView = lstReport.ReportData.CanView;
                                userReportFMI._Data.CanPrint = lstReport.ReportData.CanPrint;
                                userReportFMI._Data.CanPrintDesign = lstReport.ReportData.CanPrintDesign;
                                userReportFMI._Data.CanExport = lstReport.ReportData.CanExport;
                                userReportFMI._Data.CanEmail = lstReport.ReportData.CanEmail;
                                userReportFMI._Data.CanCancel = lstReport.ReportData.CanCancel;
                                userReportFMI._Data.CanConfiguration = lstReport.ReportData.CanConfiguration;

                                LoginUserSession._FusilMenuItemDataList.Add(userReportFMI._Data);

                                // MenuItemHide is not assigned in this method, so the check sees
                                // whatever FusilMenuItem initialises it to.
                                if (LoginUserSession._userRoleId == 1)
                                {
                                    if (userReportFMI._Data.MenuItemHide == 0)
                                        fusilMenuItemList.Add(userReportFMI);
                                }
                                else
                                {
                                    fusilMenuItemList.Add(userReportFMI);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets MenuItemHide to 1 on every item with the replication id. The assignment lives
        /// inside Select, so it only runs because ToList enumerates the query. The resulting list
        /// itself is not used.
        /// </summary>
        private void GetOfflineMenus()
        {
            if (fusilMenuItemList != null)
            {
                List<int> numbers = fusilMenuItemList.Where(x => x._Data.MenuItemId.Equals(
                    Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitReplication))).Select(x => x._Data.MenuItemHide = 1).ToList();
            }
        }

        private void SetAboutUsScreenToMenuForUser()
        {
            if (fusilMenuItemList != null && fusilMenuItemList.Count > 0)
            {
                List<FusilMenuItem> aboutUsFMI = fusilMenuItemList.Where(x => x._Data.MenuItemId.Equals(
                    Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitAboutUs))).ToList();

                if (aboutUsFMI != null && aboutUsFMI.Count == 0)
                {
                    FusilMenuItem clsAboutUs = new FusilMenuItem();
                    clsAboutUs._Data.MenuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitAboutUs);
                    clsAboutUs._Data.MenuItemName = "About Us";
                    // Type and parent both take the mniMenu value from LandevelEnums.MenuItemId.
                    clsAboutUs._Data.MenuItemTypeId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mniMenu);
                    clsAboutUs._Data.MenuItemParentId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mniMenu);

                    fusilMenuItemList.Add(clsAboutUs);
                }
            }
        }

        /// <summary>
        /// Adds an Exit entry with type and parent mitNone, but only when the list is non-empty and
        /// has no Exit item yet.
        /// </summary>
        private void SetExitMenuItemToMenuForUser()
        {
            if (fusilMenuItemList != null && fusilMenuItemList.Count > 0)
            {
                List<FusilMenuItem> exitFMI = fusilMenuItemList.Where(x => x._Data.MenuItemId.Equals(
                    Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitExit))).ToList();

                if (exitFMI != null && exitFMI.Count == 0)
                {
                    FusilMenuItem clsExit = new FusilMenuItem();
                    clsExit._Data.MenuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitExit);
                    clsExit._Data.MenuItemName = "Exit";
                    clsExit._Data.MenuItemTypeId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitNone);
                    clsExit._Data.MenuItemParentId =Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitNone);

                    fusilMenuItemList.Add(clsExit);
                }
            }
        }

        /// <summary>
        /// Does nothing on an empty list. When server validation returns true, only the first
        /// Synchronization item found is removed. Otherwise one is added under the tools menu with
        /// module "General" if none exists.
        /// </summary>
        private void SetSynchronizationScreenToMenuForUser()
        {
            if (fusilMenuItemList != null && fusilMenuItemList.Count > 0)
            {
                List<FusilMenuItem> syncFMI = fusilMenuItemList.Where(x => x._Data.MenuItemId.Equals(
                    Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitSynchronization))).ToList();

                if (new ModeHelper().GetServerValidation())
                {
                    if (syncFMI != null && syncFMI.Count > 0)
                    {
                        fusilMenuItemList.Remove(syncFMI[0]);
                    }
                }
                else
                {
                    if (syncFMI != null && syncFMI.Count == 0)
                    {
                        FusilMenuItem clsSync = new FusilMenuItem();
                        clsSync._Data.MenuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mitSynchronization);
                        clsSync._Data.MenuItemName = "Synchronization";
                        clsSync._Data.Module = "General";
                        clsSync._Data.MenuItemTypeId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mniToolsMenu);
                        clsSync._Data.MenuItemParentId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.mniToolsMenu);

                        fusilMenuItemList.Add(clsSync);
                    }
                }
            }
        }

        /// <summary>
        /// Copies _sysCode to the dashboard and collapses its replication, DRR, synchronize and
        /// refresh controls, its grid and its quick menu. Does nothing when no dashboard panel
        /// exists.
        /// </summary>
        public void SetDashBoardVisibility()
        {
            var dashboardPanel = _mainWinPanel.DashBoardPanel;

            if (dashboardPanel != null)
            {
                dashboardPanel._sysCode = _mainWinPanel._sysCode;

                dashboardPanel.btnReplication.Visibility = Visibility.Collapsed;
                dashboardPanel.chbxDRR.Visibility = Visibility.Collapsed;
                dashboardPanel.btnSynchronize.Visibility = Visibility.Collapsed;
                dashboardPanel.dgBody.Visibility = Visibility.Collapsed;
                dashboardPanel.gbQuickMenu.Visibility = Visibility.Collapsed;

                dashboardPanel.btnRefresh.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Applies SetPeriodType to each dashboard config entry, then binds the grid to the session
        /// list itself when it has entries, or hides and unbinds the grid when it is empty.
        /// GetUserValue is called in both cases.
        /// </summary>
        public void GetDashboardConfiguraionData()
        {
            var dashboardPanel = _mainWinPanel.DashBoardPanel;
            if (dashboardPanel != null)
            {
                foreach (var dashboardData in LoginUserSession._dashBoardConfigDataList)
                {
                    dashboardPanel.SetPeriodType(dashboardData);
                }

                if (LoginUserSession._dashBoardConfigDataList.Count > 0)
                {
                    dashboardPanel.dgBody.Visibility = Visibility.Visible;
                    dashboardPanel.dgBody.ItemsSource = LoginUserSession._dashBoardConfigDataList;
                }
                else
                {
                    dashboardPanel.dgBody.Visibility = Visibility.Collapsed;
                    dashboardPanel.dgBody.ItemsSource = null;
                }

                dashboardPanel.GetUserValue(); 
            }
        }

        #region Fusil Menu Preparation

        /// <summary>
        /// Sends the session's role, name, id and password to the user-menu stored procedure and
        /// turns each child of the result into a menu item. All of these items go into the returned
        /// list and the session data list, while the menu list applies the role filter.
        /// </summary>
        private List<FusilMenuItem> GetUserDefinedMenuItemList()
        {

            List<FusilMenuItem> userDefinedFusilMenuItems = new List<FusilMenuItem>();
            // The request is built from session values, so SetUserLoginDetails must already have
            // populated them.
            XElement userMenuItemXele = new XElement("LoginData",
                new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                new XAttribute("UserName", LoginUserSession._userName),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("UserPassword", LoginUserSession._userPassword));

            string userMenuItemResult = new DataConnHelper().GetResultFromDataBase(
                TalleTor.LandevelEnums.SPName.spUserMenuItemGetting.ToString(), userMenuItemXele,
                TalleTor.LandevelEnums.TransType.ttDataFetch.ToString());

            if (!string.IsNullOrEmpty(userMenuItemResult))
            {
                XElement userMenuItemResultXEle = XElement.Parse(userMenuItemResult);
                foreach (var userMenuItem in userMenuItemResultXEle.Elements())
                {

                    FusilMenuItem clsFMI = new FusilMenuItem();
                    // MenuItemId holds the user menu id, while Tag and BaseMenuItemId both hold
                    // the base id. A missing attribute among these, DefaultVoucherSeries, CanSave,
                    // CanEdit, CanPrintDesign, CanPrint, CanReprint or CanConfiguration throws
                    // NullReferenceException.
                    clsFMI._Data.MenuItemId = Convert.ToInt32(userMenuItem.Attribute("UserMenuItemId").Value);
                    clsFMI.Tag = Convert.ToInt32(userMenuItem.Attribute("BaseMenuItemId").Value);
                    clsFMI._Data.BaseMenuItemId = Convert.ToInt32(userMenuItem.Attribute("BaseMenuItemId").Value);
                    clsFMI._Data.MenuItemName = userMenuItem.Attribute("UserMenuItemName").Value;
                    clsFMI._Data.MenuItemTypeId = Convert.ToInt32(userMenuItem.Attribute("MenuItemTypeId").Value);
                    clsFMI._Data.MenuItemParentId = Convert.ToInt32(userMenuItem.Attribute("MenuItemParentId").Value);
                    clsFMI._Data.VoucherSeries = userMenuItem.Attribute("DefaultVoucherSeries").Value;

                    if (userMenuItem.Attribute("LastVoucherSeries") != null)
                    {
                        clsFMI._Data.LastVoucherSeries = userMenuItem.Attribute("LastVoucherSeries").Value;
                    }
                    if (userMenuItem.Attribute("LastVoucherNo") != null)
                    {
                        clsFMI._Data.LastVoucherNo = Convert.ToInt32(userMenuItem.Attribute("LastVoucherNo").Value);
                    }
                    if (userMenuItem.Attribute("Module") != null)
                    {
                        clsFMI._Data.Module = userMenuItem.Attribute("Module").Value;
                    }
                    if (userMenuItem.Attribute("SubModule") != null)
                    {
                        clsFMI._Data.SubModule = userMenuItem.Attribute("SubModule").Value;
                    }



                    clsFMI._Data.CanSave = Convert.ToInt32(userMenuItem.Attribute("CanSave").Value);
                    // When CanView is absent, user id 1 (the user id, not the role id) gets 1. Any
                    // other user keeps the item's default value.
                    if (userMenuItem.Attribute("CanView") != null)
                        clsFMI._Data.CanView = Convert.ToInt32(userMenuItem.Attribute("CanView").Value);
                    else
                    {
                        if (LoginUserSession._userId == 1)
                        {
                            clsFMI._Data.CanView = 1;
                        }
                    }
                    clsFMI._Data.CanEdit = Convert.ToInt32(userMenuItem.Attribute("CanEdit").Value);
                    clsFMI._Data.CanPrintDesign = Convert.ToInt32(userMenuItem.Attribute("CanPrintDesign").Value);
                    clsFMI._Data.CanPrint = Convert.ToInt32(userMenuItem.Attribute("CanPrint").Value);
                    clsFMI._Data.CanReprint = Convert.ToInt32(userMenuItem.Attribute("CanReprint").Value);
                    clsFMI._Data.CanConfiguration = Convert.ToInt32(userMenuItem.Attribute("CanConfiguration").Value);
                    if (userMenuItem.Attribute("CanDelete") != null)
                    {
                        clsFMI._Data.CanDelete = Convert.ToInt32(userMenuItem.Attribute("CanDelete").Value);
                    }
                    if (userMenuItem.Attribute("CanCancel") != null)
                    {
                        clsFMI._Data.CanCancel = Convert.ToInt32(userMenuItem.Attribute("CanCancel").Value);
                    }
                    if (userMenuItem.Attribute("LockDays") != null)
                    {
                        clsFMI._Data.LockDays = Convert.ToInt32(userMenuItem.Attribute("LockDays").Value);
                    }
                    if (userMenuItem.Attribute("CanExport") != null)
                    {
                        clsFMI._Data.CanExport = Convert.ToInt32(userMenuItem.Attribute("CanExport").Value);
                    }
                    if (userMenuItem.Attribute("CanEmail") != null)
                    {
                        clsFMI._Data.CanEmail = Convert.ToInt32(userMenuItem.Attribute("CanEmail").Value);
                    }
                    // The auth flags are set only when the attribute is present and non-empty,
                    // because Convert.ToInt32 throws FormatException on an empty string.
                    if (userMenuItem.Attribute("CanEditAuth") != null)
                    {
                        if (!string.IsNullOrEmpty(userMenuItem.Attribute("CanEditAuth").Value))
                            clsFMI._Data.EditAuth = Convert.ToInt32(userMenuItem.Attribute("CanEditAuth").Value);
                    }
                    if (userMenuItem.Attribute("CanDeleteAuth") != null)
                    {
                        if (!string.IsNullOrEmpty(userMenuItem.Attribute("CanDeleteAuth").Value))
                            clsFMI._Data.DeleteAuth = Convert.ToInt32(userMenuItem.Attribute("CanDeleteAuth").Value);
                    }

                    userDefinedFusilMenuItems.Add(clsFMI);
                    LoginUserSession._FusilMenuItemDataList.Add(clsFMI._Data);

                    // MenuItemHide is not read from this XML, so the role-1 filter sees the item's
                    // default value.
                    if (LoginUserSession._userRoleId == 1)
                    {
                        if (clsFMI._Data.MenuItemHide == 0)
                            fusilMenuItemList.Add(clsFMI);
                    }
                    else
                    {
                        fusilMenuItemList.Add(clsFMI);
                    }
                }
            }
            return userDefinedFusilMenuItems;

        }

        /// <summary>
        /// Walks the LoginData elements of the login XML. SubMenuData and MenuData both go through
        /// FillFusilMenuItemList, which adds into the field and returns the same list, so the
        /// assignments accumulate rather than replace. Whichever section comes first wins on
        /// duplicate ids.
        /// </summary>
        private void PrepareFusilMenuItemListByLoginMenuXElement(XElement loginMenuXElement)
        {
            foreach (XElement xEle in loginMenuXElement.Elements())
            {
                if (xEle.Name.ToString() == "LoginData")
                {
                    if (!LoginUserSession._isDBLevelModuleWiseMenuGetting)
                    {
                        SetUserLoginDetails(xEle);
                    }

                    foreach (XElement xMenuEle in xEle.Elements())
                    {
                        if (xMenuEle.Name.ToString() == "SubMenuData")
                        {
                            fusilMenuItemList = FillFusilMenuItemList(xMenuEle);
                        }
                        else if (xMenuEle.Name.ToString() == "MenuData")
                        {
                            fusilMenuItemList = FillFusilMenuItemList(xMenuEle);
                        }
                        else if (!LoginUserSession._isDBLevelModuleWiseMenuGetting)
                        {
                            if (xMenuEle.Name.ToString() == "OptionsData")
                            {
                                // Options from the login XML are applied only outside DB-level
                                // mode. In that mode PrepareMenuList calls PrepareOptions instead.
                                new DataConnHelper().SetOptions(xMenuEle);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies login attributes into the session. UserId, UserName, UserPassword, UserRoleId,
        /// AppScreenSize, AppFontType, AppFontStyle, DateFormat and the three decimal-place
        /// attributes are required, and a missing one throws NullReferenceException. The method
        /// also queries the database name and writes both labels on _mainWinPanel.
        /// </summary>
        private void SetUserLoginDetails(XElement loginXEle)
        {
            LoginUserSession._userId = Convert.ToInt64(loginXEle.Attribute("UserId").Value);
            LoginUserSession._userName = loginXEle.Attribute("UserName").Value;
            LoginUserSession._userPassword = loginXEle.Attribute("UserPassword").Value;
            // When the attribute is absent, the session keeps its previous discount rate. The same
            // holds for the voucher series text and the amount format.
            if(loginXEle.Attribute("MaxDiscountRate")!=null)
            {
                LoginUserSession._userMaxDiscRate = Convert.ToDecimal(loginXEle.Attribute("MaxDiscountRate").Value);
            }
            LoginUserSession._userRoleId = Convert.ToInt64(loginXEle.Attribute("UserRoleId").Value);

			if (loginXEle.Attribute("VoucherSeriesText") != null)
			{
				LoginUserSession._userVoucherSeriesText = loginXEle.Attribute("VoucherSeriesText").Value;
			}

            LoginUserSession._appScreenSize = loginXEle.Attribute("AppScreenSize").Value;
            LoginUserSession._appFontType = loginXEle.Attribute("AppFontType").Value;
            LoginUserSession._appFontStyle = loginXEle.Attribute("AppFontStyle").Value;

            // Falls back to 12 when the attribute is absent or not positive. "14" gives 14, while
            // "0" or "-2" give 12. A non-numeric value throws FormatException.
            if (loginXEle.Attribute("AppFontSize") != null)
            {
                if (Convert.ToInt32(loginXEle.Attribute("AppFontSize").Value) > 0)
                {
                    LoginUserSession._appFontSize = Convert.ToInt32(loginXEle.Attribute("AppFontSize").Value);
                }
                else
                {
                    LoginUserSession._appFontSize = 12;
                }
            }
            else
            {
                LoginUserSession._appFontSize = 12;
            }
            LoginUserSession._dateFormat = loginXEle.Attribute("DateFormat").Value;
            LoginUserSession._qtyDecimalPlaces = Convert.ToInt32(loginXEle.Attribute("QtyDecimalPlaces").Value);
            LoginUserSession._rateDecimalPlaces = Convert.ToInt32(loginXEle.Attribute("RateDecimalPlaces").Value);
            LoginUserSession._amountDecimalPlaces = Convert.ToInt32(loginXEle.Attribute("AmountDecimalPlaces").Value);
            if(loginXEle.Attribute("AmountFormat")!=null)
                LoginUserSession._amountFormat = loginXEle.Attribute("AmountFormat").Value;

            // Defaults to online mode. Only the exact value "SemiOfflineMode" switches it, and any
            // other value is ignored.
            LoginUserSession._integrationMode = TalleTor.LandevelEnums.IntegrationMode.imOnlineMode;
            if (loginXEle.Attribute("IntegrationMode") != null)
            {
                if (loginXEle.Attribute("IntegrationMode").Value == "SemiOfflineMode")
                {
                    LoginUserSession._integrationMode = TalleTor.LandevelEnums.IntegrationMode.imSemiOfflineMode;
                }
            }
            // Costs one database round trip on every call, including the second call made in
            // DB-level mode.
            string _databaseName = GetDataBaseName();
            _mainWinPanel.lblDBName.Text = _databaseName; 
            _mainWinPanel.lblUserInfo.Text = LoginUserSession._userName;
        }

        /// <summary>
        /// Calls the user-information procedure with an empty Data element and returns the root's
        /// DataBaseName attribute. It returns an empty string when the result is empty or the
        /// attribute is missing.
        /// </summary>
        private string GetDataBaseName()
        {
            string _databaseName = string.Empty;
            XElement innerXEle = new XElement("Data");
            string _dbName = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spUserInformationGetting.ToString(), 
                innerXEle, TalleTor.LandevelEnums.TransType.ttNone.ToString());
            if (!string.IsNullOrEmpty(_dbName))
            {
                XElement dataBaseNameXEle = XElement.Parse(_dbName);
                if (dataBaseNameXEle.HasAttributes)
                {
                    if (dataBaseNameXEle.Attribute("DataBaseName") != null)
                    {
                        _databaseName = dataBaseNameXEle.Attribute("DataBaseName").Value;
                    }
                }
            }
            return _databaseName;
        }

        /// <summary>
        /// Adds each menu element whose Module, or failing that SubModule, matches a configured
        /// module. Unlike GetFMIData, this method reads the Module and SubModule attributes
        /// directly, so a missing one throws here.
        /// </summary>
        private List<FusilMenuItem> FillFusilMenuItemList(XElement menuDataXEle)
        {
            foreach (XElement menuXEle in menuDataXEle.Elements())
            {
                // The id is compared as text, so an element with MenuItemId "7" is skipped if item
                // 7 exists, but "007" would not match it.
                if (fusilMenuItemList.Any(x => x._Data.MenuItemId.ToString().Equals(menuXEle.Attribute("MenuItemId").Value)))
                {
                    continue;
                }
                // Config entries are trimmed and lower-cased, but the attribute is only
                // lower-cased. Config " Sales " matches Module "SALES", while config "Sales" does
                // not match Module " Sales".
                List<string> modulesList = LoginUserSession._AppConfigModulesList.Where(
                                    x => x.ToLower().Trim().Equals(menuXEle.Attribute("Module").Value.ToLower())).ToList();

                if (modulesList != null && modulesList.Count > 0)
                {
                    GetFMIData(menuXEle);
                }
                else
                {
					modulesList = LoginUserSession._AppConfigModulesList.Where(
						x => x.ToLower().Trim().Equals(menuXEle.Attribute("SubModule").Value.ToLower())).ToList();

					if (modulesList != null && modulesList.Count > 0)
					{
                        // For type "0" items whose parent is not yet in the list, the parent
                        // element from the same section is added first so that the parent precedes
                        // the child. The parent's own module is not checked. When the loop later
                        // reaches that parent element, the duplicate check skips it.
                        if (menuXEle.Attribute("MenuItemTypeId").Value.Equals("0"))
                        {
                            var parentMenu = fusilMenuItemList.Where(x => x._Data.MenuItemId.ToString().Equals(menuXEle.Attribute("MenuItemParentId").Value)).ToList();

                            if (parentMenu != null && parentMenu.Count == 0)
                            {
                                // Only the first element with the parent id is used.
                                var subMenu = menuDataXEle.Elements().Where(x => x.Attribute("MenuItemId").Value.Equals(menuXEle.Attribute("MenuItemParentId").Value)).ToList();

                                if (subMenu != null && subMenu.Count > 0)
                                {
                                    GetFMIData(subMenu[0]);

                                }
                            }
                        }
						GetFMIData(menuXEle);
					}
                }               
            }
            return fusilMenuItemList;
        }

        /// <summary>
        /// Builds one item from a menu element. MenuItemId, MenuItemName, MenuItemTypeId,
        /// MenuItemParentId, CanSave, CanEdit, CanPrintDesign, CanPrint, CanReprint and
        /// CanConfiguration are required. Other attributes keep their defaults when absent.
        /// </summary>
        private void GetFMIData(XElement menuXEle)
        {
            FusilMenuItem clsFMI = new FusilMenuItem();
            clsFMI._Data.MenuItemId = Convert.ToInt32(menuXEle.Attribute("MenuItemId").Value);
            clsFMI._Data.MenuItemName = menuXEle.Attribute("MenuItemName").Value;
            if (menuXEle.Attribute("MenuItemCaption") != null)
            {
                clsFMI._Data.MenuItemCaption = menuXEle.Attribute("MenuItemCaption").Value;
            }
            clsFMI._Data.MenuItemTypeId = Convert.ToInt32(menuXEle.Attribute("MenuItemTypeId").Value);
            clsFMI._Data.MenuItemParentId = Convert.ToInt32(menuXEle.Attribute("MenuItemParentId").Value);
            if (menuXEle.Attribute("Module") != null)
            {
                clsFMI._Data.Module = menuXEle.Attribute("Module").Value;
            }
            if (menuXEle.Attribute("SubModule") != null)
            {
                clsFMI._Data.SubModule = menuXEle.Attribute("SubModule").Value;
            }
            if (menuXEle.Attribute("MenuItemHide") != null)
            {
                clsFMI._Data.MenuItemHide = Convert.ToInt32(menuXEle.Attribute("MenuItemHide").Value);
            }
                



            clsFMI._Data.CanSave = Convert.ToInt32(menuXEle.Attribute("CanSave").Value);
            // Unlike the user-defined path, there is no fallback when CanView is absent.
            if (menuXEle.Attribute("CanView") != null)

                clsFMI._Data.CanView = Convert.ToInt32(menuXEle.Attribute("CanView").Value);

            clsFMI._Data.CanEdit = Convert.ToInt32(menuXEle.Attribute("CanEdit").Value);
            clsFMI._Data.CanPrintDesign = Convert.ToInt32(menuXEle.Attribute("CanPrintDesign").Value);
            clsFMI._Data.CanPrint = Convert.ToInt32(menuXEle.Attribute("CanPrint").Value);
            clsFMI._Data.CanReprint = Convert.ToInt32(menuXEle.Attribute("CanReprint").Value);
            clsFMI._Data.CanConfiguration = Convert.ToInt32(menuXEle.Attribute("CanConfiguration").Value);
            if (menuXEle.Attribute("CanDelete") != null)
            {
                clsFMI._Data.CanDelete = Convert.ToInt32(menuXEle.Attribute("CanDelete").Value);
            }
            if (menuXEle.Attribute("CanCancel") != null)
            {
                clsFMI._Data.CanCancel = Convert.ToInt32(menuXEle.Attribute("CanCancel").Value);
            }
            if (menuXEle.Attribute("LockDays") != null)
            {
                clsFMI._Data.LockDays = Convert.ToInt32(menuXEle.Attribute("LockDays").Value);
            }
            if (menuXEle.Attribute("CanExport") != null)
            {
                clsFMI._Data.CanExport = Convert.ToInt32(menuXEle.Attribute("CanExport").Value);
            }
            if (menuXEle.Attribute("CanEmail") != null)
            {
                clsFMI._Data.CanEmail = Convert.ToInt32(menuXEle.Attribute("CanEmail").Value);
            }
            if (menuXEle.Attribute("CanEditAuth") != null)
            {
                if(!string.IsNullOrEmpty(menuXEle.Attribute("CanEditAuth").Value))
                    clsFMI._Data.EditAuth = Convert.ToInt32(menuXEle.Attribute("CanEditAuth").Value);
            }
            if (menuXEle.Attribute("CanDeleteAuth") != null)
            {
                if (!string.IsNullOrEmpty(menuXEle.Attribute("CanDeleteAuth").Value))
                    clsFMI._Data.DeleteAuth= Convert.ToInt32(menuXEle.Attribute("CanDeleteAuth").Value);
            }
            if (menuXEle.Attribute("LastVoucherSeries") != null)
            {
                clsFMI._Data.LastVoucherSeries = menuXEle.Attribute("LastVoucherSeries").Value;
            }
            if (menuXEle.Attribute("LastVoucherNo") != null)
            {
                clsFMI._Data.LastVoucherNo = Convert.ToInt32(menuXEle.Attribute("LastVoucherNo").Value);
            }

            // Only container types (menu, tools, module and master menus, compared by
            // FusilEnums.MenuItemTypeId values) are recorded in the session data list. Leaf items
            // are not.
            if (clsFMI._Data.MenuItemTypeId == (Int32)FusilEnums.MenuItemTypeId.mniMenu 
                || clsFMI._Data.MenuItemTypeId == (Int32)FusilEnums.MenuItemTypeId.mniToolsMenu 
                || clsFMI._Data.MenuItemTypeId == (Int32)FusilEnums.MenuItemTypeId.mniModuleMenu
               || clsFMI._Data.MenuItemTypeId == (Int32)FusilEnums.MenuItemTypeId.mniMasterMenu)
            {
                LoginUserSession._FusilMenuItemDataList.Add(clsFMI._Data);
            }

            // Here MenuItemHide comes from the XML, so elements marked hidden in the login data
            // are dropped for role 1 but kept for every other role.
            if (LoginUserSession._userRoleId == 1)
            {
                if (clsFMI._Data.MenuItemHide == 0)
                    fusilMenuItemList.Add(clsFMI);
            }
            else
            {
                fusilMenuItemList.Add(clsFMI);
            }
        }

        #endregion

    }
}
