/*
 * Lets the user pick a module and then a master menu item, and hosts a MasterConfigurationUC
 * preloaded for that master inside MasterGrid. The master combo is refilled from the chosen
 * module. MasterGridProcess switches between two states depending on whether MasterGrid holds a
 * child. With a child, it removes it and restores the selector. With none, it hides the selector
 * and shows Back. Get, Save and Back all go through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.DataModel;
using GarlaRex;
using TalleTor.Constants;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Tools
{
    public partial class AllMastersConfigurationUC : UserControl
    {
        ConfigurationHelper ch = new ConfigurationHelper();
        public MasterConfigurationData hData;
        public List<LandevelMenuItemData> headerMastersList;
        public List<CommonMstData> headerUserslist;
        MSGHelper msh;

        public AllMastersConfigurationUC()
        {
            InitializeComponent();
            msh = new MSGHelper();
            hData = new MasterConfigurationData();
            // comboModule_SelectionChanged and HeaderValidation read the selection from hData,
            // which this DataContext exposes to the panel's bindings.
            this.wpMasterDetails.DataContext = hData;
            this.comboModule.ItemsSource = ch.GetModulesList();
            this.comboModule.SelectionChanged += new SelectionChangedEventHandler(this.comboModule_SelectionChanged);
          
            this.btnBack.Visibility = Visibility.Collapsed;
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While no module is set in hData, the master list is left unchanged.
            if (hData.Module != null)
                this.comboMaster.ItemsSource = ch.GetMenuListBasedOnModuleAndMenuItemTypeId(hData.Module, 1);
        }

        #region Validation

        /// <summary>
        /// Returns true only for a selected master with a positive MenuItemId. Otherwise it warns,
        /// empties MasterGrid and moves focus back to the master combo.
        /// </summary>
        bool HeaderValidation()
        {
            if (hData.Master != null && hData.Master.MenuItemId > 0)
                return true;
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select Master.");
                this.MasterGrid.Children.Clear();
                this.comboMaster.Focus();
                return false;
            }
        }

        #endregion Validation

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (HeaderValidation())
            {
                // This runs before the child is added, so with an empty grid the selector is
                // hidden and Back is shown before the configuration view appears.
                MasterGridProcess();
                int mastertypeID = hData.Master.MenuItemId;
                if (mastertypeID > 0)
                {
                    ConfigurationInMaster(mastertypeID);
                }
            }
        }

        public void ConfigurationInMaster(int masterTypeId)
        {
            MasterConfigurationUC mConfigUC = new MasterConfigurationUC();
            // The first master in the child's own list whose id matches is used. If none matches,
            // only the id is written into the child's existing Master.
            List<LandevelMenuItemData> ml = mConfigUC.MasterList.Where(x => x.MenuItemId.Equals(masterTypeId)).ToList();
            if (ml != null && ml.Count > 0)
                mConfigUC.hData.Master = ml[0];
            else
                mConfigUC.hData.Master.MenuItemId = masterTypeId;

            if (mConfigUC.hData.Master != null)
            {
                mConfigUC.hData.Module = mConfigUC.hData.Master.Module;
                mConfigUC.comboModule.Text = mConfigUC.hData.Module;
            }
            ConfigurationHelper ch = new ConfigurationHelper();
            // Role comes from the child's own role list and combo, so the configuration loaded
            // below uses that role's id.
            mConfigUC.hData.UserRole = ch.GetUserRoleData(mConfigUC.UserRoleList, mConfigUC.comboUserRole);
            mConfigUC.spModule.IsEnabled = false;
            mConfigUC.spMaster.IsEnabled = false;
            mConfigUC.btnClear.Visibility = Visibility.Collapsed;
            mConfigUC.dgHeaderConfig.MinHeight = 150;
            mConfigUC.dgBodyConfig.MinHeight = 180;
            mConfigUC.dgTabConfig.MinHeight = 180;
            mConfigUC.GettingConfigurationValuesOfSelectedTransactionNew((int)mConfigUC.hData.Master.MenuItemId, mConfigUC.hData.UserRole.Id);
            // Body and tab sections with no rows after loading are collapsed.
            if (mConfigUC.screenConfigBodyDataSource.Count == 0)
                mConfigUC.gbBodyConfiguration.Visibility = Visibility.Collapsed;
            if (mConfigUC.screenConfigTabDataSource.Count == 0)
                mConfigUC.gbTabConfiguration.Visibility = Visibility.Collapsed;

            this.MasterGrid.Children.Add(mConfigUC);
            // Subscribed after the child is hosted, so a save removes the child through
            // MasterGridProcess and returns to the selector.
            mConfigUC.btnSave.Click += new RoutedEventHandler(this.btnSave_Click);
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            MasterGridProcess();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            MasterGridProcess();
        }

        /// <summary>
        /// Touches only the combos and the grid. Selector and Back visibility are left as they are.
        /// </summary>
        public void Clear()
        {
            this.comboModule.Text = null;
            this.comboMaster.Text = null;
            this.MasterGrid.Children.Clear();
        }

        /// <summary>
        /// For example, after Get hosts a child (count 1), Back or Save clears it, shows the
        /// selector, hides Back and resets the combos.
        /// </summary>
        private void MasterGridProcess()
        {
            if (this.MasterGrid.Children.Count > 0)
            {
                this.MasterGrid.Children.Clear();
                wpMasterDetails.Visibility = Visibility.Visible;
                this.btnBack.Visibility = Visibility.Collapsed;
                Clear();
            }
            else
            {
                wpMasterDetails.Visibility = Visibility.Collapsed;
                this.btnBack.Visibility = Visibility.Visible;
            }
        }
    }
}
