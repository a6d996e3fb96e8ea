/*
 * Builds the main window's menu bar from a flat list of menu items that are linked only through
 * MenuItemId and MenuItemParentId. The two-argument constructor fills that list from a login XML
 * element; FillLandevelMainMenuItemsByList needs it filled, so with the one-argument constructor
 * the public list must be set before calling it. Top-level items (parent id 0) that have children
 * go onto MainMenu, and FillLandevelSubMenuItemsByList then walks down the tree recursively. Leaf
 * items with a nonzero type id get a click handler that opens a page through MenuItemClickHelper.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Media;
using GarlaRex.ControlFactory;
using CyviRex.Helpers;
using TalleTor.Rules;
using System;
using System.Windows;
using System.Xml.Linq;

using GarlaRex;

namespace CyviRex
{
    public class MenuItemsAddedToMenuBar
    {
        /// <summary>
        /// Static, so each new instance replaces the panel that every instance's click handler and
        /// menu building use.
        /// </summary>
        public static MainWindowPanel _mainWinPanel;
        /// <summary>
        /// Every parent-to-child lookup below scans this whole list again, so each level of the
        /// tree costs a full pass.
        /// </summary>
        public List<LandevelMenuItem> _landevelMenuItemList;
        public MenuListPreparation menuH;

        public MenuItemsAddedToMenuBar(MainWindowPanel mainWinPanel)
        {
            _mainWinPanel = mainWinPanel;
            menuH = new MenuListPreparation();
        }


        public MenuItemsAddedToMenuBar(MainWindowPanel mainWinPanel, XElement loginMenuXEle)
        {
            _mainWinPanel = mainWinPanel;
            menuH = new MenuListPreparation();
            _landevelMenuItemList = menuH.PrepareMenuList(mainWinPanel, loginMenuXEle);
        }

        public void FillLandevelMainMenuItemsByList(string vehicleType)
        {
            List<LandevelMenuItem> landevelMenuItemListOne = _landevelMenuItemList.Where(x => x._Data.MenuItemParentId.Equals(0)).ToList();

            // For vehicleType "11" only the File and Help roots are kept; null, empty or any other
            // value keeps every root.
            if (!string.IsNullOrEmpty(vehicleType) && vehicleType.Equals("11"))
            {
                landevelMenuItemListOne = landevelMenuItemListOne.Where(x => x._Data.MenuItemName.Equals("File")|| x._Data.MenuItemName.Equals("Help")).ToList();
            }
            FillLandevelMainMenuItemsByGivenParentList(landevelMenuItemListOne);
        }

        private void FillLandevelMainMenuItemsByGivenParentList(List<LandevelMenuItem> parentMenuList)
        {
            foreach (LandevelMenuItem parentMenu in parentMenuList)
            {
                List<LandevelMenuItem> menuDataList = _landevelMenuItemList.Where(x => x._Data.MenuItemParentId.Equals(parentMenu._Data.MenuItemId)).ToList();

                // A root with no children is skipped and never reaches the menu bar.
                if (menuDataList.Count > 0)
                {
                    // Known names get a header with an underscore before the access-key letter,
                    // e.g. "Tools" becomes "T_ools" so O is the key; any other name keeps its
                    // existing Header.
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
                    // Children are attached to a parent that is already on the menu bar.
                    FillLandevelSubMenuItemsByList(menuDataList, parentMenu);
                }
            }
        }

        private void FillLandevelSubMenuItemsByList(List<LandevelMenuItem> menuDataList, LandevelMenuItem parentItem)
        {
            foreach (LandevelMenuItem menu in menuDataList)
            {
                List<LandevelMenuItem> childList = _landevelMenuItemList.Where(x => x._Data.MenuItemParentId.Equals(menu._Data.MenuItemId)).ToList();
                menu.Background = new SolidColorBrush(Colors.LightSkyBlue);
                menu.Opacity = 0.6;

                // An empty caption falls back to the item name.
                string header = menu._Data.MenuItemCaption == string.Empty ? menu._Data.MenuItemName : menu._Data.MenuItemCaption;
                menu.Header = header;
                if (childList.Count > 0)
                {
                    // A branch is shown only if ValidateMenuItem accepts its children, but the
                    // recursion below runs either way, so a hidden branch still gets its subtree
                    // attached to it.
                    if (ValidateMenuItem(childList))
                    {
                        parentItem.Items.Add(menu);
                    }
                    FillLandevelSubMenuItemsByList(childList, menu);
                }
                else if (menu._Data.MenuItemTypeId != 0)
                {
                    // Reached only by leaves with a nonzero type id; a leaf with type id 0 is
                    // never added and gets no handler.
                    parentItem.Items.Add(menu);
                    menu.Click += new System.Windows.RoutedEventHandler(menu_Click);
                }
            }
        }

        /// <summary>
        /// Returns true when no child has type id 0. Otherwise it walks the children with
        /// sub-items, and any such child with a valid subtree makes the result true. False means
        /// none of them had a valid subtree.
        /// </summary>
        private bool ValidateMenuItem(List<LandevelMenuItem> childList)
        {
            bool result = false;
            List<LandevelMenuItem> childitem = childList.Where(x => x._Data.MenuItemTypeId.Equals(0)).ToList();

            // Example: children with type ids 5 and 7 return true here; children with 5 and 0 fall
            // through to the loop.
            if (childitem != null && childitem.Count == 0)
                return true;

            foreach (LandevelMenuItem item in childList)
            {

                List<LandevelMenuItem> childsublist = _landevelMenuItemList.Where(x => x._Data.MenuItemParentId.Equals(item._Data.MenuItemId)).ToList();
                if (childsublist != null && childsublist.Count > 0)
                {

                    List<LandevelMenuItem> childtypelist = childsublist.Where(x => x._Data.MenuItemTypeId.Equals(0)).ToList();

                    if (childtypelist != null && childtypelist.Count > 0)
                    {
                        // Example: if one child's sub-items all have nonzero type ids, result
                        // becomes true and stays true; the OR keeps an earlier true when a later
                        // subtree fails.
                        result = ValidateMenuItem(childsublist) || result;
                    }
                    else
                        result = true;
                }
            }
            return result;


        }

        private void menu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The sender is the clicked menu item; its _Data tells AddPage which page to open.
            new MenuItemClickHelper().AddPage((sender as LandevelMenuItem)._Data, _mainWinPanel);
        }
    }
}
