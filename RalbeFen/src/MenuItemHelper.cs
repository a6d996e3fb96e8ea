/*
 * Builds the main window's menu list for the logged-in user and fills the static LoginUserSession
 * fields the rest of the session reads. The three-argument constructor takes the login XML and
 * replaces landevelMenuItemList with the items built from MenuData or SubMenuData. It then adds
 * fixed entries (About Us, Synchronization, Exit), user-defined items from a stored procedure and
 * user report items. Finally it hands the list to the panel and sets up the dashboard. The order
 * of these steps matters: SetUserLoginDetails must store the user id and role before the
 * user-defined and report steps read them. _mainWinPanel is static, so every instance shares the
 * panel passed to the most recent constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Helpers;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex;
using TalleTor.DataModel;
using TalleTor;
using System.IO;
using GarlaRex.DashBoard;
using System.Windows.Controls;
using System.Windows;
using TalleTor.Constants;
using System.Configuration;
using RalbeFen.Helpers;

namespace RalbeFen
{
    public partial class MenuItemHelper
    {
        /// <summary>
        /// Static and shared across instances; each constructor overwrites it, and
        /// SetUserLoginDetails writes the database name and user name labels on whichever panel it
        /// holds at that moment.
        /// </summary>
        public static MainWindowPanel _mainWinPanel;
        /// <summary>
        /// The menu list being built. The three-argument constructor fills it and gives the panel
        /// this same reference. The one-argument constructor leaves it null.
        /// </summary>
        public List<LandevelMenuItem> landevelMenuItemList;
        /// <summary>
        /// Created only by the three-argument constructor, and used by GetUserDefinedMenuItemList,
        /// GetDataBaseName and the OptionsData branch, so those paths depend on that constructor
        /// having run.
        /// </summary>
        private DataConnHelper dch;
        private UserLoginHelperClassForGettingMenus ulh;

        /// <summary>
        /// Stores only the panel; dch, ulh and landevelMenuItemList stay null, so none of the
        /// menu-building steps below are prepared by this constructor.
        /// </summary>
        public MenuItemHelper(MainWindowPanel mainWinPanel)
        {
            _mainWinPanel = mainWinPanel;
        }

        /// <summary>
        /// Runs the whole menu build in sequence. Login details and the base menu come first, then
        /// the fixed, user-defined and report entries, then the panel hand-off, dashboard setup and
        /// the startup page.
        /// </summary>
        public MenuItemHelper(MainWindowPanel mainWinPanel,XElement loginMenuXEle,DashboardUserControl dashboardUC)
        {
            _mainWinPanel = mainWinPanel;
            dch = new DataConnHelper();
            landevelMenuItemList = new List<LandevelMenuItem>();

            ulh = new UserLoginHelperClassForGettingMenus();

            // Must run first: it replaces landevelMenuItemList with the items built from MenuData
            // or SubMenuData, so anything added to the list before this call would be lost.
            PrepareLandevelMenuItemListByLoginMenuXElement(loginMenuXEle);

            // In DB-level mode the login details are not read from loginMenuXEle
            // (PrepareLandevelMenuItemListByLoginMenuXElement skips them). Instead they come from
            // the XML returned by ulh.PrepareAppSettings, and only its LoginData children are
            // applied.
            if (LoginUserSession._isDBLevelModuleWiseMenuGetting)
            {
                ulh.PrepareOptions();

                string resXML = ulh.PrepareAppSettings();
                if (!string.IsNullOrEmpty(resXML))
                {
                  XElement loginMenuXEleNew = XElement.Parse(resXML);
                  foreach (XElement loginMenuXElementNew in loginMenuXEleNew.Elements())
                  {
                      if (loginMenuXElementNew.Name.ToString() == "LoginData")
                      {
                          SetUserLoginDetails(loginMenuXElementNew);
                      }
                  }
                    
                }
                
            }

            // The About Us, Synchronization and Exit helpers each check landevelMenuItemList.Count
            // > 0, so with an empty base menu none of these entries is added.
            SetAboutUsScreenToMenuForUser();

            // In offline database mode the CashReceipt_CashBook entries are flagged as hidden, not
            // removed from the list.
            if (landevelMenuItemList != null && LoginUserSession._dataBaseMode.Equals("Offline"))
            {
                GetOfflineMenus();
            }

            // The returned list is ignored here; the method's useful effect is adding to
            // landevelMenuItemList and to the session's menu data list.
            GetUserDefinedMenuItemList();

            // Report items are appended after the user-defined items. Both steps also record each
            // item in LoginUserSession._LandevelMenuItemDataList.
            AddingUserReportsToMenu();

            SetExitMenuItemToMenuForUser();

            SetSynchronizationScreenToMenuForUser();

            // The VehicleType setting is read once; it is passed to
            // FillLandevelMainMenuItemsByList and checked again below for the budget home screen.
            string vehicleTypeIdText = ConfigurationManager.AppSettings["VehicleType"];
            FillLandevelMainMenuItemsByList(vehicleTypeIdText);

            // The panel keeps a reference to this same list, so later changes to
            // landevelMenuItemList are seen by the panel.
            _mainWinPanel._landevelMenuItemList = landevelMenuItemList;

            // The user name is compared case-insensitively. Only this user gets the replication or
            // synchronize buttons, chosen by GetDataBaseType, and for this user the data grid,
            // quick menu and refresh button are hidden.
            if (LoginUserSession._userName.ToLower() == "landevel")
            {
                dashboardUC._sysCode = _mainWinPanel._sysCode;
                if (dashboardUC.GetDataBaseType())
                {
                    dashboardUC.btnReplication.Visibility = System.Windows.Visibility.Visible;
                    dashboardUC.chbxDRR.Visibility = System.Windows.Visibility.Visible;
                }
                else
                    dashboardUC.btnSynchronize.Visibility = System.Windows.Visibility.Visible;
               
                dashboardUC.dgBody.Visibility = System.Windows.Visibility.Collapsed;
                dashboardUC.gbQuickMenu.Visibility = System.Windows.Visibility.Collapsed;
                dashboardUC.btnRefresh.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // Every other user gets a refresh of the session master data instead of the button
                // setup.
                AppRefresh.DoLoginUserSessionMstDataRefresh();
            }

            // This runs after the branch above, so if the dashboard config list is non-empty it
            // makes dgBody visible again, even for the special user.
            GetDashboardConfiguraionData(dashboardUC);

            // Runs after the panel has its menu list, so a startup page opened here finds the menu
            // already set up.
            GetUserStartUpScreen();

            // When VehicleType equals "11", the dashboard is collapsed and the budget home screen
            // is opened through AddToolsWindow with empty menu item data.
            if (!string.IsNullOrEmpty(vehicleTypeIdText) && vehicleTypeIdText.Equals("11"))
            {
                dashboardUC.Visibility = System.Windows.Visibility.Collapsed;
                TalleTor.Constants.LandevelMenuItemData fmid = new TalleTor.Constants.LandevelMenuItemData();
                AddToolsWindow(new BudgetHomeScreenUC(), fmid);
                
            }
            
        }

        /// <summary>
        /// Groups report entries by SubModule.Id and orders each group by Position. For example,
        /// reports in sub-modules 5, 7, 5 form two groups, and group 5 is added in Position order.
        /// Each report becomes a FormLink item whose parent id is its sub-module id.
        /// </summary>
        private void AddingUserReportsToMenu()
        {
            GarlaRex.UserReports.NewReportGenerationHelper nrg = new GarlaRex.UserReports.NewReportGenerationHelper();
            var userReportsforMenu = nrg.GetUserReportsMenu();
            if (userReportsforMenu != null && userReportsforMenu.Count() > 0)
            {
                var subModules = userReportsforMenu.Select(x => x.SubModule.Id).Distinct().ToList();
         
                if (subModules != null && subModules.Count() > 0)
                {
                    foreach (var subModuleId in subModules)
                    {
                        var subModuleReportsList = userReportsforMenu.Where(x => x.SubModule.Id.Equals(subModuleId)).OrderBy(x => x.Position).ToList();
                        if (subModuleReportsList != null && subModuleReportsList.Count() > 0)
                        {
                            foreach (var reportData in subModuleReportsList)
                            {
                                LandevelMenuItem fmi = new LandevelMenuItem();
                                // Convert.ToInt32 throws if a report or sub-module id is not
                                // numeric or does not fit in an int.
                                fmi._Data.MenuItemId = Convert.ToInt32(reportData.MenuItem.Id);
                                fmi._Data.MenuItemName = reportData.MenuItem.Name;
                                fmi._Data.Module = reportData.Module.Name;
                                fmi._Data.MenuItemTypeId = (int)LandevelEnums.MenuItemTypeName.FormLink;
                                fmi._Data.MenuItemParentId = Convert.ToInt32(subModuleId);
                                fmi._Data.UserReports = true;
                                fmi._Data.CanView = reportData.ReportData.CanView;
                                fmi._Data.CanPrint = reportData.ReportData.CanPrint;
                                fmi._Data.CanPrintDesign = reportData.ReportData.CanPrintDesign;
                                fmi._Data.CanExport = reportData.ReportData.CanExport;
                                fmi._Data.CanEmail = reportData.ReportData.CanEmail;
                                fmi._Data.CanConfiguration = reportData.ReportData.CanConfiguration;
                                // Every report item is recorded in the session data list, even one
                                // that the SuperAdmin check below keeps out of the visible menu.
                                LoginUserSession._LandevelMenuItemDataList.Add(fmi._Data);
                                // SuperAdmin users see only items whose MenuItemHide is 0; every
                                // other role gets each item added without that check.
                                if (LoginUserSession._userRoleId == (int)LandevelEnums.UserRole.SuperAdmin)
                                {
                                    if (fmi._Data.MenuItemHide == 0)
                                    {
                                        landevelMenuItemList.Add(fmi);
                                    }
                                }
                                else
                                {
                                    landevelMenuItemList.Add(fmi);
                                }
                            }
                        }
                       
                    }
                }
            }
        }

        /// <summary>
        /// The Select lambda is used only for its side effect: ToList forces it to run on each
        /// matching item, setting MenuItemHide to 1. The resulting list itself is discarded.
        /// </summary>
        private void GetOfflineMenus()
        {
            if (landevelMenuItemList != null)
            {
                var fmiList = landevelMenuItemList.Where(x => x._Data.MenuItemId
                .Equals(Convert.ToInt32(LandevelEnums.MenuItemId.CashReceipt_CashBook))).Select(x => x._Data.MenuItemHide = 1).ToList();
            }
        }

        /// <summary>
        /// Reads UserStartupScreen.xml from the application base directory if it exists. Each
        /// element whose UserId equals the current user id opens the page for its MenuItemId, so
        /// several matching elements open several pages. A matching element must also carry a
        /// MenuItemId attribute.
        /// </summary>
        private void GetUserStartUpScreen()
        {
            string uesFilePath = AppDomain.CurrentDomain.BaseDirectory + @"UserStartupScreen.xml";
            if (File.Exists(uesFilePath))
            {
                var uesXml = XElement.Load(uesFilePath);
                if (uesXml != null)
                {
                    foreach (XElement uesXele in uesXml.Elements())
                    {
                        if (uesXele.Attribute("UserId") != null)
                        {
                            if (Convert.ToInt64(uesXele.Attribute("UserId").Value) == LoginUserSession._userId)
                            {
                                // The id is looked up through ListHelper; when no data is found
                                // the element is skipped and no page opens.
                                TalleTor.Constants.LandevelMenuItemData uesFmid = new ListHelper().
                                     GetLandevelMenuItemData(Convert.ToInt32(uesXele.Attribute("MenuItemId").Value));
                                if (uesFmid != null)
                                {
                                    AddPage(uesFmid);
                                }
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Adds About Us only when the list is non-empty and has no entry with that id, so repeated
        /// calls never create a duplicate. The type and parent ids both use the AboutUs_Profile
        /// value.
        /// </summary>
        private void SetAboutUsScreenToMenuForUser()
        {
            if (landevelMenuItemList != null && landevelMenuItemList.Count > 0)
            {
                var fmiAboutUs = landevelMenuItemList.Where(x => x._Data.MenuItemId
                    .Equals(Convert.ToInt32(LandevelEnums.MenuItemId.AboutUs))).ToList();

                if (fmiAboutUs != null && fmiAboutUs.Count == 0)
                {
                    LandevelMenuItem fmi = new LandevelMenuItem();
                    fmi._Data.MenuItemId = Convert.ToInt32(LandevelEnums.MenuItemId.AboutUs);
                    fmi._Data.MenuItemName = "About Us";
                    fmi._Data.MenuItemTypeId = Convert.ToInt32(LandevelEnums.MenuItemId.AboutUs_Profile);
                    fmi._Data.MenuItemParentId = Convert.ToInt32(LandevelEnums.MenuItemId.AboutUs_Profile);
                    landevelMenuItemList.Add(fmi);
                }
            }
        }

        /// <summary>
        /// Same pattern as About Us: Exit is added once, only to a non-empty list, with its type
        /// and parent ids set to Exit_None.
        /// </summary>
        private void SetExitMenuItemToMenuForUser()
        {
            if (landevelMenuItemList != null && landevelMenuItemList.Count > 0)
            {
                var fmiExit = landevelMenuItemList.Where(x => x._Data.MenuItemId
                    .Equals(Convert.ToInt32(LandevelEnums.MenuItemId.Exit))).ToList();

                if (fmiExit != null && fmiExit.Count == 0)
                {
                    LandevelMenuItem fmi = new LandevelMenuItem();
                    fmi._Data.MenuItemId = Convert.ToInt32(LandevelEnums.MenuItemId.Exit);
                    fmi._Data.MenuItemName = "Exit";
                    fmi._Data.MenuItemTypeId = Convert.ToInt32(LandevelEnums.MenuItemId.Exit_None);
                    fmi._Data.MenuItemParentId = Convert.ToInt32(LandevelEnums.MenuItemId.Exit_None);
                    landevelMenuItemList.Add(fmi);
                }
            }
        }

        /// <summary>
        /// When ModeHelper's server validation returns true, the Synchronization entry is removed
        /// (only the first match). Otherwise one is added if none exists yet.
        /// </summary>
        private void SetSynchronizationScreenToMenuForUser()
        {
            if (landevelMenuItemList != null && landevelMenuItemList.Count > 0)
            {
                var fmiSynchronization = landevelMenuItemList.Where(x => x._Data.MenuItemId
                    .Equals(Convert.ToInt32(LandevelEnums.MenuItemId.Synchronization))).ToList();

                if (new ModeHelper().GetServerValidation())
                {
                    if (fmiSynchronization != null && fmiSynchronization.Count > 0)
                    {
                        landevelMenuItemList.Remove(fmiSynchronization[0]);
                    }
                }
                else
                {

                    if (fmiSynchronization != null && fmiSynchronization.Count == 0)
                    {
                        LandevelMenuItem fmi = new LandevelMenuItem();
                        fmi._Data.MenuItemId = Convert.ToInt32(LandevelEnums.MenuItemId.Synchronization);
                        fmi._Data.MenuItemName = "Synchronization";
                        fmi._Data.MenuItemTypeId = Convert.ToInt32(LandevelEnums.MenuItemId.Synchronization_Sync);
                        fmi._Data.MenuItemParentId = Convert.ToInt32(LandevelEnums.MenuItemId.Synchronization_Sync);
                        landevelMenuItemList.Add(fmi);
                    }
                }
            }
        }

        /// <summary>
        /// Calls SetPeriodType for each config entry, then binds dgBody directly to the session
        /// list, so the grid and session share one list. An empty list hides the grid and clears
        /// its source. GetUserValue runs last in both cases.
        /// </summary>
        private void GetDashboardConfiguraionData(DashboardUserControl dashboardUC)
        {
            foreach (DashBoardConfigurationData item in LoginUserSession._dashBoardConfigDataList)
            {
                dashboardUC.SetPeriodType(item);               
            }

            if (LoginUserSession._dashBoardConfigDataList.Count > 0)
            {
                dashboardUC.dgBody.Visibility = System.Windows.Visibility.Visible;
                dashboardUC.dgBody.ItemsSource = LoginUserSession._dashBoardConfigDataList;
            }
            else
            {
                dashboardUC.dgBody.Visibility = System.Windows.Visibility.Collapsed;
                dashboardUC.dgBody.ItemsSource = null;
            }
            dashboardUC.GetUserValue();
        }

        /// <summary>
        /// Sends the current role, name, id and password as a LoginData element to
        /// fusp_GetUserMenuItemList with the View transaction type. Each child of the result
        /// becomes one menu item. The attributes read without a null check must be present, or
        /// reading their Value throws.
        /// </summary>
        private List<LandevelMenuItem> GetUserDefinedMenuItemList()
        {
            List<LandevelMenuItem> userDefinedMenuItemList = new List<LandevelMenuItem>();

            XElement loginUXE = new XElement("LoginData", new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                                                          new XAttribute("UserName", LoginUserSession._userName),
                                                          new XAttribute("UserId", LoginUserSession._userId),
                                                          new XAttribute("UserPassword", LoginUserSession._userPassword));

            string resultantXML = dch.GetResultFromDataBase(
                                LandevelEnums.SPName.fusp_GetUserMenuItemList.ToString(), loginUXE,
                                LandevelEnums.TransType.View.ToString());

            if (!string.IsNullOrEmpty(resultantXML))
            {
                XElement resultantXEle = XElement.Parse(resultantXML);
                foreach (XElement userMenuItemXEle in resultantXEle.Elements())
                {
                    LandevelMenuItem userMenuItem = new LandevelMenuItem();
                    userMenuItem._Data.MenuItemId = Convert.ToInt32(userMenuItemXEle.Attribute("UserMenuItemId").Value);
                    // The base menu item id is kept twice: in Tag and in _Data.BaseMenuItemId.
                    userMenuItem.Tag = Convert.ToInt32(userMenuItemXEle.Attribute("BaseMenuItemId").Value);
                    userMenuItem._Data.BaseMenuItemId = Convert.ToInt32(userMenuItemXEle.Attribute("BaseMenuItemId").Value); 
                    userMenuItem._Data.MenuItemName = userMenuItemXEle.Attribute("UserMenuItemName").Value;
                    userMenuItem._Data.MenuItemTypeId = Convert.ToInt32(userMenuItemXEle.Attribute("MenuItemTypeId").Value);
                    userMenuItem._Data.MenuItemParentId = Convert.ToInt32(userMenuItemXEle.Attribute("MenuItemParentId").Value);
                    userMenuItem._Data.VoucherSeries = userMenuItemXEle.Attribute("DefaultVoucherSeries").Value;
                    // Optional attributes that are absent leave their _Data fields at whatever
                    // value a new LandevelMenuItem starts with.
                    if (userMenuItemXEle.Attribute("LastVoucherSeries") != null)
                    {
                        userMenuItem._Data.LastVoucherSeries = userMenuItemXEle.Attribute("LastVoucherSeries").Value;
                    }

                    if (userMenuItemXEle.Attribute("LastVoucherNo") != null)
                    {
                        userMenuItem._Data.LastVoucherNo = Convert.ToInt32(userMenuItemXEle.Attribute("LastVoucherNo").Value);
                    }

                    if (userMenuItemXEle.Attribute("Module") != null)
                    {
                        userMenuItem._Data.Module = userMenuItemXEle.Attribute("Module").Value;
                    }
                    if (userMenuItemXEle.Attribute("SubModule") != null)
                    {
                        userMenuItem._Data.SubModule = userMenuItemXEle.Attribute("SubModule").Value;
                    }
                    userMenuItem._Data.CanSave = Convert.ToInt32(userMenuItemXEle.Attribute("CanSave").Value);
                    
                    if (userMenuItemXEle.Attribute("CanView") != null)
                        userMenuItem._Data.CanView = Convert.ToInt32(userMenuItemXEle.Attribute("CanView").Value);

                    userMenuItem._Data.CanEdit = Convert.ToInt32(userMenuItemXEle.Attribute("CanEdit").Value);
                    userMenuItem._Data.CanPrintDesign = Convert.ToInt32(userMenuItemXEle.Attribute("CanPrintDesign").Value);
                    userMenuItem._Data.CanPrint = Convert.ToInt32(userMenuItemXEle.Attribute("CanPrint").Value);
                    userMenuItem._Data.CanReprint = Convert.ToInt32(userMenuItemXEle.Attribute("CanReprint").Value);
                    userMenuItem._Data.CanConfiguration = Convert.ToInt32(userMenuItemXEle.Attribute("CanConfiguration").Value);

                    if (userMenuItemXEle.Attribute("CanDelete") != null)
                    {
                        userMenuItem._Data.CanDelete = Convert.ToInt32(userMenuItemXEle.Attribute("CanDelete").Value);
                    }

                    if (userMenuItemXEle.Attribute("CanCancel") != null)
                    {
                        userMenuItem._Data.CanCancel = Convert.ToInt32(userMenuItemXEle.Attribute("CanCancel").Value);
                    }

                    if (userMenuItemXEle.Attribute("LockDays") != null)
                    {
                        userMenuItem._Data.LockDays = Convert.ToInt32(userMenuItemXEle.Attribute("LockDays").Value);
                    }

                    if (userMenuItemXEle.Attribute("CanExport") != null)
                    {
                        userMenuItem._Data.CanExport = Convert.ToInt32(userMenuItemXEle.Attribute("CanExport").Value);
                    }

                    if (userMenuItemXEle.Attribute("CanEmail") != null)
                    {
                        userMenuItem._Data.CanEmail = Convert.ToInt32(userMenuItemXEle.Attribute("CanEmail").Value);
                    }

                    if (userMenuItemXEle.Attribute("CanEditAuth") != null)
                    {
                        // An empty CanEditAuth value is skipped, because Convert.ToInt32 on an
                        // empty string throws FormatException; CanDeleteAuth below is handled the
                        // same way.
                        if (!string.IsNullOrEmpty(userMenuItemXEle.Attribute("CanEditAuth").Value))
                            userMenuItem._Data.EditAuth = Convert.ToInt32(userMenuItemXEle.Attribute("CanEditAuth").Value);
                    }

                    if (userMenuItemXEle.Attribute("CanDeleteAuth") != null)
                    {
                        if (!string.IsNullOrEmpty(userMenuItemXEle.Attribute("CanDeleteAuth").Value))
                            userMenuItem._Data.DeleteAuth = Convert.ToInt32(userMenuItemXEle.Attribute("CanDeleteAuth").Value);
                    }


                    // The returned list holds every parsed item, including those the SuperAdmin
                    // check keeps out of landevelMenuItemList.
                    userDefinedMenuItemList.Add(userMenuItem);

                    LoginUserSession._LandevelMenuItemDataList.Add(userMenuItem._Data);
                    if (LoginUserSession._userRoleId == (int)LandevelEnums.UserRole.SuperAdmin)
                    {
                        if (userMenuItem._Data.MenuItemHide == 0)
                        {
                            landevelMenuItemList.Add(userMenuItem);
                        }
                    }
                    else
                    {
                        landevelMenuItemList.Add(userMenuItem);
                    }
                }
            }
            return userDefinedMenuItemList;
        }

        /// <summary>
        /// Styles each item (light sky blue background, 0.6 opacity, header from MenuItemName). It
        /// attaches the item under the first entry of landevelMenuItemList whose MenuItemId equals
        /// the item's MenuItemParentId. An item with no such parent is left unattached but still
        /// gets the click handler.
        /// </summary>
        private void FillUserDefinedLandevelMenuItemList(List<LandevelMenuItem> userDefinedMenuItemList)
        {
            if (userDefinedMenuItemList.Count > 0)
            {
                foreach (LandevelMenuItem fmi in userDefinedMenuItemList)
                {
                    fmi.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightSkyBlue);
                    fmi.Opacity = 0.6;
                    fmi.Header = fmi._Data.MenuItemName;

                    var fmiLst = landevelMenuItemList.Where(x => x._Data.MenuItemId.Equals(fmi._Data.MenuItemParentId)).ToList();
                    if (fmiLst != null && fmiLst.Count > 0)
                    {
                        LandevelMenuItem pmi = fmiLst[0];
                        pmi.Items.Add(fmi);
                    }
                    fmi.Click += new System.Windows.RoutedEventHandler(this.menu_Click);
                }
            }
        }



        /// <summary>
        /// Only LoginData children of the root are read. Inside them, SubMenuData and MenuData each
        /// replace landevelMenuItemList, so if both appear, the later one wins. If neither appears,
        /// the list stays the empty list created by the constructor.
        /// </summary>
        private void PrepareLandevelMenuItemListByLoginMenuXElement(XElement loginMenuXElement)
        {
            foreach (XElement loginMenuXElementNew in loginMenuXElement.Elements())
            {
                if (loginMenuXElementNew.Name.ToString() == "LoginData")
                {
                    // In DB-level mode the constructor applies login details from
                    // ulh.PrepareAppSettings instead, so applying them here as well would be
                    // redundant.
                    if (!LoginUserSession._isDBLevelModuleWiseMenuGetting)
                    {
                        SetUserLoginDetails(loginMenuXElementNew);
                    }

                    foreach (XElement loginMenuXEle in loginMenuXElementNew.Elements())
                    {
                        if (loginMenuXEle.Name.ToString() == "SubMenuData")
                        {
                            landevelMenuItemList = FillLandevelMenuItemList(loginMenuXEle);
                        }
                        else if (loginMenuXEle.Name.ToString() == "MenuData")
                        {
                            landevelMenuItemList = FillLandevelMenuItemList(loginMenuXEle);
                        }
                        else if (!LoginUserSession._isDBLevelModuleWiseMenuGetting && loginMenuXEle.Name.ToString() == "OptionsData")
                        {
                            // Options from the login XML are applied only outside DB-level mode;
                            // in that mode the constructor calls ulh.PrepareOptions.
                            dch.SetOptions(loginMenuXEle);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Copies the login attributes into the static session. UserId, UserName, UserPassword,
        /// UserRoleId, AppScreenSize, AppFontType, AppFontStyle, DateFormat and the three
        /// decimal-place counts are read without null checks, so each must be present. The other
        /// attributes are optional.
        /// </summary>
        private void SetUserLoginDetails(XElement loginXEle)
        {
            LoginUserSession._userId = Convert.ToInt64(loginXEle.Attribute("UserId").Value);
            LoginUserSession._userName = loginXEle.Attribute("UserName").Value;
            LoginUserSession._userPassword = loginXEle.Attribute("UserPassword").Value;
            if (loginXEle.Attribute("MaxDiscountRate") != null)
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
            // The font size falls back to 12 when the attribute is missing or not positive. For
            // example, "0" gives 12 and "14" gives 14.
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
            if (loginXEle.Attribute("AmountFormat") != null)
                LoginUserSession._amountFormat = loginXEle.Attribute("AmountFormat").Value;
            // The mode is reset to OnlineMode first. Only the exact value "SemiOfflineMode"
            // switches it, so a missing or different value also clears a semi-offline mode left
            // over from an earlier call.
            LoginUserSession._integrationMode = LandevelEnums.IntegrationMode.OnlineMode;
            if (loginXEle.Attribute("IntegrationMode") != null)
            {
                if (loginXEle.Attribute("IntegrationMode").Value == "SemiOfflineMode")
                {
                    LoginUserSession._integrationMode = LandevelEnums.IntegrationMode.SemiOfflineMode;
                }
            }

            // Each call makes a database round trip to fetch the name shown on the panel.
            string dbName = GetDataBaseName();

            _mainWinPanel.lblDBName.Text = dbName;

           _mainWinPanel.lblUserInfo.Text=LoginUserSession._userName;


        }



        /// <summary>
        /// Calls fusp_GetDataBaseName with an empty Data element and the CalcTotalCredit
        /// transaction type, and reads DataBaseName from the root element of the result. It returns
        /// an empty string when the result is empty or the attribute is absent.
        /// </summary>
        private string GetDataBaseName()
        {
            string dbName = string.Empty;

            XElement dbXEle = new XElement("Data");

            string resultantXML = dch.GetResultFromDataBase(
                               LandevelEnums.SPName.fusp_GetDataBaseName.ToString(), dbXEle,
                               LandevelEnums.TransType.CalcTotalCredit.ToString());

            if (!string.IsNullOrEmpty(resultantXML))
            {
                XElement resultantXEle = XElement.Parse(resultantXML);
                if (resultantXEle.HasAttributes)
                {
                    if (resultantXEle.Attribute("DataBaseName") != null)
                    {
                        dbName = resultantXEle.Attribute("DataBaseName").Value;
                    }
                }
            }

            return dbName;
        }


    }
}
