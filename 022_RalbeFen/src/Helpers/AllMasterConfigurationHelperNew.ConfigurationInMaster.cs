using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;
using AllMasterConfigurationNewUC = RalbeFen.Tools.MasterConfigurationUC;
namespace RalbeFen.Helpers
{
    public partial class AllMasterConfigurationHelperNew
    {
        /// <summary>
        /// Opens the configuration dialog locked to one master screen and the current user's role.
        /// After a save, it reloads the screen with refreshClicked set, then clears the flag again.
        /// </summary>
        public void ConfigurationInMaster(int masterTypeId)
        {
            AllMasterConfigurationNewUC aUC = new AllMasterConfigurationNewUC();
            List<LandevelMenuItemData> f = aUC.MasterList.Where(x => x.MenuItemId.Equals(masterTypeId)).ToList();
            if (f != null && f.Count > 0)
            {
                aUC.hData.Master = f[0];
            }
            else
            {
                // When the id is not in MasterList, only the id is set on the existing Master
                // object, so the module comes from that object rather than from the list.
                aUC.hData.Master.MenuItemId = masterTypeId;
            }
            if (aUC.hData.Master != null)
            {
                aUC.hData.Module = aUC.hData.Master.Module;
                aUC.comboModule.Text = aUC.hData.Module;
            }
            List<CommonMstData> u = aUC.UserRoleList.Where(x => x.Id.Equals(LoginUserSession._userRoleId)).ToList();
            if (u != null && u.Count > 0)
            {
                aUC.hData.UserRole = u[0];
            }
            aUC.spModule.IsEnabled = false;
            aUC.spMaster.IsEnabled = false;
            aUC.spUserRole.IsEnabled = false;
            aUC.btnClear.Visibility = Visibility.Collapsed;
            aUC.dgHeaderConfig.MinHeight = 150;
            aUC.dgBodyConfig.MinHeight = 180;
            aUC.dgTabConfig.MinHeight = 180;
            // A role that is missing from UserRoleList leaves hData.UserRole as it was before,
            // which must not be null here.
            aUC.GettingConfigurationValuesOfSelectedTransactionNew(aUC.hData.Master.MenuItemId, aUC.hData.UserRole.Id);
            if (aUC.screenConfigBodyDataSource.Count == 0)
            {
                aUC.gbBodyConfiguration.Visibility = Visibility.Collapsed;
            }
            if (aUC.screenConfigTabDataSource.Count == 0)
            {
                aUC.gbTabConfiguration.Visibility = Visibility.Collapsed;
            }
            GarlaRex.ControlFactory.CustomWindow w = new GarlaRex.ControlFactory.CustomWindow(aUC, string.Empty, "Close", "Master Configuration");
            w.Title = "Master Configuration";
            w.Height = 1000;
            w.Width = 1250;
            w.ShowDialog();
            if (aUC.saveClicked)
            {
                LoginUserSession.refreshClicked = true;
                new MainWindowPanelHelper().AssignScreenToContentPanel(masterTypeId);
            }
            // The flag is cleared whether or not the user saved, so it is set only while the
            // screen is reloading.
            LoginUserSession.refreshClicked = false;
        }
    }
}
