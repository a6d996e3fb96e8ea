/*
 * Builds the main window's menu from an XML menu definition and opens the screen that a clicked
 * menu item maps to. FillLandevelMenuItemList keeps the XML elements whose Module or SubModule
 * matches the session's configured modules. GetFMIData turns each kept element into a
 * LandevelMenuItem and appends it to the shared landevelMenuItemList field.
 * FillLandevelMainMenuItemsByList then takes the top-level items (parent id 0) from that field and
 * attaches them, and their children recursively, to the main menu, with leaf clicks wired to
 * AddPage. The menu builders read only the shared field, so it must be filled before they run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using System.Collections.Generic;
using GarlaRex.ControlFactory;
using GarlaRex;

namespace RalbeFen
{
    public partial class MenuItemHelper
    {
        /// <summary>
        /// Appends to the shared field and returns that same list, so items from earlier calls stay
        /// and their ids are skipped here. Module and SubModule matching ignores case and trims the
        /// configured entries but not the attribute. Each element needs MenuItemId and Module
        /// attributes, and needs SubModule when Module does not match; Attribute returns null for a
        /// missing attribute, so reading Value throws.
        /// </summary>
        private List<LandevelMenuItem> FillLandevelMenuItemList(XElement menuDataXEle)
        {
            List<string> _AppConfigModulesInitialList, _AppConfigModulesList;

            List<XElement> MenuXEleByMenuItemParentID;
            List<LandevelMenuItem> MenuFMIByMenuItemParentID;
            foreach (XElement menuXEle in menuDataXEle.Elements())
            {
                // Skips ids already loaded, whether from an earlier element, an earlier call or a
                // parent pulled in below; ids are compared as the string form of the stored int.
                if (landevelMenuItemList.Any(x => x._Data.MenuItemId.ToString().Equals(menuXEle.Attribute("MenuItemId").Value)))
                {
                    continue;
                }
                _AppConfigModulesInitialList = TalleTor.Constants.LoginUserSession._AppConfigModulesList.Where(x => x.ToLower().Trim().Equals(menuXEle.Attribute("Module").Value.ToLower())).ToList();
                if (_AppConfigModulesInitialList != null && _AppConfigModulesInitialList.Count > 0)
                {

                    GetFMIData(menuXEle);
                }
                else
                {
                    // Reached only when the element's Module is not a configured module; the
                    // SubModule is tried instead.
                    _AppConfigModulesList = TalleTor.Constants.LoginUserSession._AppConfigModulesList.Where(x => x.ToLower().Trim().Equals(menuXEle.Attribute("SubModule").Value.ToLower())).ToList();
                    if (_AppConfigModulesList != null && _AppConfigModulesList.Count > 0)
                    {
                        // Type "0" is what the menu builders treat as a container. Before a
                        // container joins through its SubModule, its parent is added if it is
                        // missing. Example: element 205 with type 0 and parent 200, where 200 is
                        // not yet loaded, adds 200 first and then 205. Once added, 200 is skipped
                        // when the loop reaches it.
                        if (menuXEle.Attribute("MenuItemTypeId").Value.Equals("0"))
                        {
                            MenuFMIByMenuItemParentID = landevelMenuItemList.Where(x => x._Data.MenuItemId.ToString().Equals(menuXEle.Attribute("MenuItemParentId").Value)).ToList();
                            if (MenuFMIByMenuItemParentID != null && MenuFMIByMenuItemParentID.Count == 0)
                            {
                                // Looks up the parent in the raw XML and uses the first match. The
                                // parent's own modules and its own parent are not checked.
                                MenuXEleByMenuItemParentID = menuDataXEle.Elements().Where(x => x.Attribute("MenuItemId").Value.Equals(menuXEle.Attribute("MenuItemParentId").Value)).ToList();
                                if (MenuXEleByMenuItemParentID != null && MenuXEleByMenuItemParentID.Count > 0)
                                {
                                    GetFMIData(MenuXEleByMenuItemParentID[0]);
                                }
                            }
                        }
                        // The element is added whether or not a parent was found.
                        GetFMIData(menuXEle);
                    }
                }
            }
            return landevelMenuItemList;
        }
        /// <summary>
        /// MenuItemId, MenuItemName, MenuItemTypeId, MenuItemParentId, CanSave, CanEdit,
        /// CanPrintDesign, CanPrint, CanReprint and CanConfiguration are read without a null check
        /// and must be present. Every other attribute is optional and, when absent, leaves the
        /// field as _Data had it. Convert.ToInt32 throws on a value that is not an integer.
        /// </summary>
        private void GetFMIData(XElement menuXEle)
        {
            LandevelMenuItem objMenu = new LandevelMenuItem();
            objMenu._Data.MenuItemId = Convert.ToInt32(menuXEle.Attribute("MenuItemId").Value);
            objMenu._Data.MenuItemName = menuXEle.Attribute("MenuItemName").Value;
            if (menuXEle.Attribute("MenuItemCaption") != null)
            {
                objMenu._Data.MenuItemCaption = menuXEle.Attribute("MenuItemCaption").Value;
            }
            objMenu._Data.MenuItemTypeId = Convert.ToInt32(menuXEle.Attribute("MenuItemTypeId").Value);
            objMenu._Data.MenuItemParentId = Convert.ToInt32(menuXEle.Attribute("MenuItemParentId").Value);
            if (menuXEle.Attribute("Module") != null)
            {
                objMenu._Data.Module = menuXEle.Attribute("Module").Value;
            }
            if (menuXEle.Attribute("SubModule") != null)
            {
                objMenu._Data.SubModule = menuXEle.Attribute("SubModule").Value;
            }
            if (menuXEle.Attribute("MenuItemHide") != null)
            {
                objMenu._Data.MenuItemHide = Convert.ToInt32(menuXEle.Attribute("MenuItemHide").Value);
            }
            objMenu._Data.CanSave = Convert.ToInt32(menuXEle.Attribute("CanSave").Value);
            if (menuXEle.Attribute("CanView") != null)
                objMenu._Data.CanView = Convert.ToInt32(menuXEle.Attribute("CanView").Value);
            objMenu._Data.CanEdit = Convert.ToInt32(menuXEle.Attribute("CanEdit").Value);
            objMenu._Data.CanPrintDesign = Convert.ToInt32(menuXEle.Attribute("CanPrintDesign").Value);
            objMenu._Data.CanPrint = Convert.ToInt32(menuXEle.Attribute("CanPrint").Value);
            objMenu._Data.CanReprint = Convert.ToInt32(menuXEle.Attribute("CanReprint").Value);
            objMenu._Data.CanConfiguration = Convert.ToInt32(menuXEle.Attribute("CanConfiguration").Value);
            if (menuXEle.Attribute("CanDelete") != null)
            {
                objMenu._Data.CanDelete = Convert.ToInt32(menuXEle.Attribute("CanDelete").Value);
            }
            if (menuXEle.Attribute("CanCancel") != null)
            {
                objMenu._Data.CanCancel = Convert.ToInt32(menuXEle.Attribute("CanCancel").Value);
            }
            if (menuXEle.Attribute("LockDays") != null)
            {
                objMenu._Data.LockDays = Convert.ToInt32(menuXEle.Attribute("LockDays").Value);
            }
            if (menuXEle.Attribute("CanExport") != null)
            {
                objMenu._Data.CanExport = Convert.ToInt32(menuXEle.Attribute("CanExport").Value);
            }
            if (menuXEle.Attribute("CanEmail") != null)
            {
                objMenu._Data.CanEmail = Convert.ToInt32(menuXEle.Attribute("CanEmail").Value);
            }
            // Unlike the other optional numbers, an empty CanEditAuth or CanDeleteAuth value is
            // tolerated and left unset.
            if (menuXEle.Attribute("CanEditAuth") != null)
            {
                if (!string.IsNullOrEmpty(menuXEle.Attribute("CanEditAuth").Value))
                    objMenu._Data.EditAuth = Convert.ToInt32(menuXEle.Attribute("CanEditAuth").Value);
            }
            if (menuXEle.Attribute("CanDeleteAuth") != null)
            {
                if (!string.IsNullOrEmpty(menuXEle.Attribute("CanDeleteAuth").Value))
                    objMenu._Data.DeleteAuth = Convert.ToInt32(menuXEle.Attribute("CanDeleteAuth").Value);
            }
            if (menuXEle.Attribute("LastVoucherSeries") != null)
            {
                objMenu._Data.LastVoucherSeries = menuXEle.Attribute("LastVoucherSeries").Value;
            }
            if (menuXEle.Attribute("LastVoucherNo") != null)
            {
                objMenu._Data.LastVoucherNo = Convert.ToInt32(menuXEle.Attribute("LastVoucherNo").Value);
            }

            // Items of types 1, 2, 3 and 9 are recorded in the session's data list before the hide
            // check below, so hidden items are recorded too.
            if (objMenu._Data.MenuItemTypeId == 1 || objMenu._Data.MenuItemTypeId == 2 || objMenu._Data.MenuItemTypeId == 3 || objMenu._Data.MenuItemTypeId == 9)
            {
                TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList.Add(objMenu._Data);
            }


            // For role id 1, only items whose MenuItemHide is 0 reach the menu list. Every other
            // role also keeps hidden items.
            if (TalleTor.Constants.LoginUserSession._userRoleId == 1)
            {
                if (objMenu._Data.MenuItemHide == 0)
                {
                    landevelMenuItemList.Add(objMenu);
                }
            }
            else
            {
                landevelMenuItemList.Add(objMenu);
            }
        }

        /// <summary>
        /// For any user id other than 2, item 9916 is removed from the shared field itself. It then
        /// also drops out as a child in every later lookup. A vehicleType of "11" limits the top
        /// level to the items named File and Help.
        /// </summary>
        private void FillLandevelMainMenuItemsByList(string vehicleType)
        {
            if (TalleTor.Constants.LoginUserSession._userId != 2)
                landevelMenuItemList = landevelMenuItemList.Where(x => x._Data.MenuItemId != 9916).ToList();
            List<LandevelMenuItem> mainMenuList = landevelMenuItemList.Where(x => x._Data.MenuItemParentId.Equals(0)).ToList();
            if (!string.IsNullOrEmpty(vehicleType) && vehicleType.Equals("11"))
            {
                mainMenuList = mainMenuList.Where(x => x._Data.MenuItemName.Equals("File") || x._Data.MenuItemName.Equals("Help")).ToList();
            }
            FillLandevelMainMenuItemsByGivenParentList(mainMenuList);
        }

        /// <summary>
        /// Only top-level items with at least one child in the shared list are added; childless
        /// ones are skipped. The known names get a header whose underscore marks the WPF access
        /// key, such as "o" for Tools. Other names get no header set here. Each item is added to
        /// the main menu before its children are filled in.
        /// </summary>
        private void FillLandevelMainMenuItemsByGivenParentList(List<LandevelMenuItem> parentMenuList)
        {
            foreach (LandevelMenuItem parentMenu in parentMenuList)
            {
                List<LandevelMenuItem> menuChildDataList = landevelMenuItemList.Where(x => x._Data.MenuItemParentId.Equals(parentMenu._Data.MenuItemId)).ToList();
                if (menuChildDataList.Count > 0)
                {
                    parentMenu.Name = parentMenu._Data.MenuItemName;
                    if (parentMenu.Name == "File")
                    {
                        parentMenu.Header = "_File";
                    }
                    else if (parentMenu.Name == "Masters")
                    {
                        parentMenu.Header = "_Masters";
                    }
                    else if (parentMenu.Name == "Transactions")
                    {
                        parentMenu.Header = "_Transactions";
                    }
                    else if (parentMenu.Name == "Reports")
                    {
                        parentMenu.Header = "_Reports";
                    }
                    else if (parentMenu.Name == "Settings")
                    {
                        parentMenu.Header = "_Settings";
                    }

                    else if (parentMenu.Name == "Tools")
                    {
                        parentMenu.Header = "T_ools";
                    }
                    else if (parentMenu.Name == "Help")
                    {
                        parentMenu.Header = "_Help";
                    }

                    parentMenu.Focusable = false;

                    _mainWinPanel.MainMenu.Items.Add(parentMenu);
                    FillLandevelSubMenuItemsByList(menuChildDataList, parentMenu);
                }
            }
        }

        /// <summary>
        /// Recurses down the parent links, so those links must form a tree for the recursion to
        /// end. Each item is styled and given its caption as header, falling back to its name only
        /// when the caption is an empty string.
        /// </summary>
        private void FillLandevelSubMenuItemsByList(List<LandevelMenuItem> menuDataList, LandevelMenuItem parentItem)
        {

            foreach (LandevelMenuItem menu in menuDataList)
            {
                List<LandevelMenuItem> menuChildDataList = landevelMenuItemList.Where(x => x._Data.MenuItemParentId.Equals(menu._Data.MenuItemId)).ToList();

                menu.Background = new SolidColorBrush(Colors.LightSkyBlue);
                menu.Opacity = 0.6;

                string _val = menu._Data.MenuItemCaption == string.Empty ? menu._Data.MenuItemName : menu._Data.MenuItemCaption;
                menu.Header = _val;

                // An item with children is attached only if ValidateMenuItem accepts them. Its
                // children are still filled into it either way. An item without children is
                // attached only when its type is non-zero, and only such leaves get a Click
                // handler, so containers never open a page.
                if (menuChildDataList.Count > 0)
                {
                    if (ValidateMenuItem(menuChildDataList))
                    {
                        parentItem.Items.Add(menu);
                    }
                    FillLandevelSubMenuItemsByList(menuChildDataList, menu);
                }
                else
                {
                    if (menu._Data.MenuItemTypeId != 0)
                    {
                        parentItem.Items.Add(menu);
                        menu.Click += new RoutedEventHandler(menu_Click);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when no child is a container. Otherwise any child with children of its own
        /// and a valid subtree makes the result true. The result is false if no child has such a
        /// subtree.
        /// </summary>
        private bool ValidateMenuItem(List<LandevelMenuItem> childList)
        {
            bool result = false;

            // If none of the children is a type-0 container, the list is valid at once.
            List<LandevelMenuItem> checkItemTypeList = childList.Where(x => x._Data.MenuItemTypeId.Equals(0)).ToList();
            if (checkItemTypeList != null && checkItemTypeList.Count == 0)
            {
                return true;
            }
            else
            {
                // Children without children of their own add nothing to the result.
                foreach (LandevelMenuItem item in childList)
                {
                    List<LandevelMenuItem> childItemList = landevelMenuItemList.Where(x => x._Data.MenuItemParentId.Equals(item._Data.MenuItemId)).ToList();
                    if (childItemList != null && childItemList.Count > 0)
                    {
                        List<LandevelMenuItem> subItems = childItemList.Where(x => x._Data.MenuItemTypeId.Equals(0)).ToList();
                        if (subItems != null && subItems.Count > 0)
                        {
                            // Evaluating ValidateMenuItem before "|| result" makes every
                            // container's subtree get checked while keeping an earlier true.
                            // Example: with child A's subtree invalid and child B having only
                            // non-container children, A gives false and B then sets true.
                            result = ValidateMenuItem(childItemList) || result;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
                return result;
            }

        }

        void menu_Click(object sender, RoutedEventArgs e)
        {
            // This handler is attached only to LandevelMenuItem leaves, so the cast yields the
            // clicked item whose data is opened.
            AddPage((sender as LandevelMenuItem)._Data);
        }

        /// <summary>
        /// Opens the screen that ViewsUCHelper maps the menu item to in the main window panel, in
        /// the window for its kind: master, transaction, report, report with SMS or import; any
        /// other screen as a tools window. An id that ViewsUCHelper does not map gives a plain
        /// UserControl, and nothing opens.
        /// </summary>
        public void AddPage(TalleTor.Constants.LandevelMenuItemData landevelMenuItemData)
        {
            UserControl ctrl = new ViewsUCHelper().GetUCData(landevelMenuItemData);
            // Compares exact types, so only a plain UserControl is treated as unmapped; any
            // subclass goes on.
            if (ctrl.GetType() == typeof(UserControl))
                return;

            GarlaRex.Login.MenuItemUCAddedToPanel panel = new GarlaRex.Login.MenuItemUCAddedToPanel(_mainWinPanel);
            // Checks run in this order, so a control implementing several of these interfaces
            // opens in the window of the first one that matches.
            if (ctrl is TalleTor.Rules.IMaster)
                panel.AddUserMaster(ctrl, landevelMenuItemData);
            else if (ctrl is TalleTor.Rules.ITransaction)
                panel.AddUserScreen(ctrl, landevelMenuItemData);
            else if (ctrl is TalleTor.Rules.IReport)
                panel.AddUserReport(ctrl, landevelMenuItemData);
            else if (ctrl is TalleTor.Rules.IReportWithSMS)
                panel.AddUserReportWithSMS(ctrl, landevelMenuItemData);
            else if (ctrl is TalleTor.Rules.IImport)
                panel.AddUserImport(ctrl, landevelMenuItemData);
            else
                panel.AddToolsWindow(ctrl, landevelMenuItemData);
        }

        /// <summary>
        /// Opens an already built control as a tools window, with no ViewsUCHelper lookup and no
        /// type dispatch.
        /// </summary>
        public void AddToolsWindow(UserControl ctrl, TalleTor.Constants.LandevelMenuItemData landevelMenuItemData)
        {
            new GarlaRex.Login.MenuItemUCAddedToPanel(_mainWinPanel).AddToolsWindow(ctrl, landevelMenuItemData);
        }
    }
}
