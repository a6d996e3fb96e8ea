/*
 * Shows or collapses the items of a custom context menu according to what was clicked in the
 * master window. Both configuration methods read permissions from the Tag of the master window
 * shown as the first child of the main window's layout root. If that window or its Tag is missing,
 * they leave every item as it was. Visibility is always set through SetContextmenuVisibility,
 * where 1 means visible and any other number means collapsed.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Holds no state, so each call looks up the current master window again.
    /// </summary>
    public class ContextMenuHelper
    {
        /// <summary>
        /// Master Contextmenu Configuration For Group Click
        /// </summary>
        public void MasterContextMenuConfigurationForGroupClick(CustomContextMenu contextMenu)
        {
            // A null result means no master window is showing, and the menu is then left
            // unchanged.
            var menuItemData = GetMasterWindowMenuItemData();
            if (menuItemData != null)
            {
                foreach (CustomMenuItem menuItem in contextMenu.Items)
                {
                    if(menuItem != null)
                    {

                        // New-group and move items are collapsed when CanReprint is 0 and shown
                        // for any other value; the inactive item is always collapsed for a group
                        // click.
                        if (menuItem.Name.Equals("newGroupMenuItem"))
                        {
                            if (menuItemData.CanReprint.Equals(0))
                                SetContextmenuVisibility(menuItem, 0);
                            else
                                SetContextmenuVisibility(menuItem, 1);
                        }
                        else if (menuItem.Name.Equals("moveMenuItem"))
                        {
                            if (menuItemData.CanReprint.Equals(0))
                                SetContextmenuVisibility(menuItem, 0);
                            else
                                SetContextmenuVisibility(menuItem, 1);
                        }
                        else if (menuItem.Name.Equals("inactiveMenuItem"))
                        {
                            SetContextmenuVisibility(menuItem, 0);
                        }
                        else
                        {
                            SetContextmenuVisibility(menuItem, 1);
                        }

                    }


                }
            }
        }

        /// <summary>
        /// Master Contextmenu Configuration For Master Click
        /// </summary>
        public void MasterContextMenuConfigurationForMasterClick(CustomContextMenu contextMenu)
        {
            var menuItemData = GetMasterWindowMenuItemData();
            if (menuItemData != null)
            {
                foreach (CustomMenuItem menuItem in contextMenu.Items)
                {
                    if (menuItem != null)
                    {

                        // On a master entry, the options to create a group or master never appear.
                        if (menuItem.Name.Equals("newGroupMenuItem") || menuItem.Name.Equals("newMasterMenuItem"))
                        {
                            SetContextmenuVisibility(menuItem, 0);
                        }
                        else if (menuItem.Name.Equals("inactiveMenuItem"))
                        {
                            // The inactive item is hidden when ValidationForNonAdminUser returns
                            // true, unless the session role id is 2; in every other case it is
                            // shown.
                            if (UserValidationHelper.ValidationForNonAdminUser() && !(LoginUserSession._userRoleId == 2L))
                            {
                                SetContextmenuVisibility(menuItem, 0);
                            }
                            else
                            {
                                SetContextmenuVisibility(menuItem, 1);
                            }

                        }
                        else
                        {
                            SetContextmenuVisibility(menuItem, 1);
                        }

                    }
                }

            }
        }




        /// <summary>
        /// Set the given context menu item visibility as collapse.
        /// </summary>
        public void SetGivenContextMenuItemVisibilityCollapse(CustomContextMenu contextMenu)
        {        
            // Collapses every item, with no permission lookup.
            foreach (CustomMenuItem menuItem in contextMenu.Items)
            {
                if(menuItem != null)
                {
                    SetContextmenuVisibility(menuItem, 0);
                }
            }
        }


        /// <summary>
        /// Set Contextmenu Visibility
        /// </summary>
        private void SetContextmenuVisibility(CustomMenuItem contextMenuItem, int isVisible)
        {
            // Only the value 1 makes the item visible; 0 or any other number collapses it, so it
            // takes no space in the menu.
            if (isVisible.Equals(1))
            {
                contextMenuItem.Visibility = Visibility.Visible;
            }
            else
            {
                contextMenuItem.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Get current MasterWindow's MenuItemData
        /// </summary>
        private LandevelMenuItemData GetMasterWindowMenuItemData()
        {
            LandevelMenuItemData res = null;
            MainWindowPanelHelper mainWindowPanelHelper = new MainWindowPanelHelper();
             MainWindowPanel mainWindowPanel = mainWindowPanelHelper.GetMainWindow();
             if (mainWindowPanel != null)
             {
                 // Only the first child of the layout root is checked, so the master window must
                 // be that child for its Tag to be found.
                 var curUC = mainWindowPanel.LayoutRoot.Children[0];
                 if (curUC != null && curUC is MasterWindow)
                 {
                     MasterWindow masterWindow = curUC as MasterWindow;
                     if (masterWindow != null && masterWindow.Tag != null)
                     {
                         // A Tag of another type makes this return null, just like a missing
                         // window.
                         return masterWindow.Tag as LandevelMenuItemData;
                     }

                 }
             }
            return res;
        }

    }
}
