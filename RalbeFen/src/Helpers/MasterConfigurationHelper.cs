/*
 * Opens the master configuration screen locked to one menu item and the current user role, and
 * reloads that menu item's screen in the main panel if the user saves. The menu item is looked up
 * by id in the control's master list, the selectors are disabled, configuration values are loaded,
 * and body or tab sections with no rows are hidden before the modal window opens.
 * LoginUserSession.refreshClicked is raised only around the screen reload and is cleared after
 * every run.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using RalbeFen.Tools;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace RalbeFen.Helpers
{
    public class MasterConfigurationHelper
    {
        /// <summary>
        /// Used after a save to fetch the menu item data whose id drives the screen reload.
        /// </summary>
        ListHelper lh = new ListHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh;
        AllMasterConfigurationHelperNew mch = new AllMasterConfigurationHelperNew();

        public void ConfigurationInMaster(int masterTypeId)
        {
            MasterConfigurationUC uc = new MasterConfigurationUC();

            List<LandevelMenuItemData> lmd = uc.MasterList.Where(x => x.MenuItemId.Equals(masterTypeId)).ToList();

            if (lmd != null && lmd.Count > 0)
            {
                // When several entries share the id, the first one in list order is used.
                uc.hData.Master = lmd[0];
            }
            else
            {
                // With no match, the control's existing Master object is kept and only its id is
                // set, so the later configuration load still uses masterTypeId.
                uc.hData.Master.MenuItemId = masterTypeId;
            }

            if (uc.hData.Master != null)
            {
                uc.hData.Module = uc.hData.Master.Module;
                uc.comboModule.Text = uc.hData.Module;
            }

            uc.hData.UserRole = new ConfigurationHelper().GetUserRoleData(uc.UserRoleList, uc.comboUserRole);

            // Module, master and role selectors are disabled so the configuration stays bound to
            // this master and the resolved role.
            uc.spModule.IsEnabled = false;
            uc.spMaster.IsEnabled = false;
            uc.spUserRole.IsEnabled = false;


            uc.btnClear.Visibility = System.Windows.Visibility.Hidden;
            uc.dgHeaderConfig.MinHeight = 150;
            uc.dgBodyConfig.MinHeight = 180;
            uc.dgTabConfig.MinHeight = 180;

            // The body and tab data sources checked below hold what this call loads for the master
            // id and role id.
            uc.GettingConfigurationValuesOfSelectedTransactionNew(uc.hData.Master.MenuItemId, uc.hData.UserRole.Id);

            if (uc.screenConfigBodyDataSource.Count == 0)
            {
                uc.gbBodyConfiguration.Visibility = Visibility.Hidden;
            }

            if (uc.screenConfigTabDataSource.Count == 0)
            {
                uc.gbTabConfiguration.Visibility = Visibility.Hidden;
            }

            CustomWindow cwin = new CustomWindow(uc, string.Empty, "Close", "Master Configuration");
            cwin.Title = "Master Configuration";
            cwin.Height = 1000;
            cwin.Width = 1250;
            cwin.ShowDialog();

            // saveClicked is read from the control after the modal window has closed.
            if (uc.saveClicked)
            {
                LoginUserSession.refreshClicked = true;

                LandevelMenuItemData fmdt = lh.GetLandevelMenuItemData(masterTypeId);

                MainWindowPanelHelper mph = new MainWindowPanelHelper();
                mph.AssignScreenToContentPanel(fmdt.MenuItemId);
            }
            // Runs whether or not the user saved, so the flag is false after every call.
            LoginUserSession.refreshClicked = false;

        }

    }
}
