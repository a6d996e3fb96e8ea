/*
 * Sets up a WPF control where a user picks a user role and a tab or window name before configuring
 * custom windows. The constructor applies shared grid styles, binds two empty observable
 * collections to the header and body grids, and builds a header record holding the logged-in
 * user's role. It then fills both combo boxes and binds the details panel to that record. The body
 * group box and the Save and Restore Default buttons start hidden, and changing either combo
 * selection hides the body group again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;

using DevExpress.Xpf.Grid;

using GarlaRex;

using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using System.Windows.Markup;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for ConfigurationForCustomWindowsNewUC.xaml
    /// </summary>
    public partial class ConfigurationForCustomWindowsNewUC : UserControl
    {
        

        /// <summary>
        /// Supplies the role list that the constructor shows in comboUserRole.
        /// </summary>
        ConfigurationHelper ch = new ConfigurationHelper();

        /// <summary>
        /// Serves as the DataContext of wpTransactionDetails, so the panel's bindings read and
        /// write its UserRole and TabName.
        /// </summary>
        public TransactionConfigurationHeaderData hData;

        ListHelper lh;

        /// <summary>
        /// Both collections are set as grid ItemsSource once in the constructor, so adding or
        /// removing rows updates the grids without assigning them again.
        /// </summary>
        public ObservableCollection<TransactionConfigurationBodyData> screenConfigHeaderDataSource;
        public ObservableCollection<TransactionConfigurationBodyData> screenConfigBodyDataSource;

        List<CommonMstData> UserRolesList = new List<CommonMstData>();
        List<string> TabItemsList = new List<string>();


        System.Windows.ResourceDictionary MyStyle = new System.Windows.ResourceDictionary();
        public ConfigurationForCustomWindowsNewUC()
        {
            InitializeComponent();

            //Assigning Styles Resource To DataGrids

            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            // The same three style keys are applied to both grids, so the header and body grids
            // look alike.
            dgHeaderConfig.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            dgHeaderConfig.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            dgHeaderConfig.Style = (Style)MyStyle["CustomDataGridStyle"];

            dgBodyConfig.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            dgBodyConfig.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            dgBodyConfig.Style = (Style)MyStyle["CustomDataGridStyle"];


            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>();


            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;

            hData = new TransactionConfigurationHeaderData();

            lh = new ListHelper();

            // Role id 1 gets its Id and Name written into the UserRole object that hData already
            // holds, while any other role gets an object from the ListHelper lookup.
            if (LoginUserSession._userRoleId == 1)
            {
                hData.UserRole.Id = 1;
                hData.UserRole.Name = "Administrator";
            }
            else
            {
                hData.UserRole = lh.GetCommonMstData(LoginUserSession._userRoleId);
            }


            // TabName starts as an empty string, so no tab name is set until the user chooses one.
            var TabItem = string.Empty;

            hData.TabName = TabItem;

            //assigning all lists here

            UserRolesList = ch.GetUserRolesList();
            // Roles come from ConfigurationHelper rather than from this class's own
            // GetUserRolesList, and the tab names come from the fixed list below.
            TabItemsList = GetTabItemsList();

            comboUserRole.ItemsSource = UserRolesList;
            comboTabName.ItemsSource = TabItemsList;

            // Assigned only after hData's role and tab name are set, so the panel binds to a fully
            // prepared record.
            wpTransactionDetails.DataContext = hData;

            // Hidden, unlike Collapsed, keeps the layout space of these elements while they are
            // invisible.
            gbBodyConfiguration.Visibility = System.Windows.Visibility.Hidden;
            btnSave.Visibility = Visibility.Hidden;
            btnRestoreDefault.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Builds a new list on each call, and the order of the Add calls is the order shown in
        /// comboTabName.
        /// </summary>
        public List<string> GetTabItemsList()
        {
            var Items = new List<string>();


            Items.Add("Payments");
            Items.Add("Charges Deductions");
            Items.Add("Bills Adjustments");
            Items.Add("Vehicle Creation");
            Items.Add("Footwear PurchaseVouchers SizeWise Window");
            Items.Add("Manual Attendance");
            Items.Add("Print Barcodes");
            Items.Add("Search Panel");
            Items.Add("Search Panel For Branch");
            Items.Add("Negative Barcode Window");
            Items.Add("Add Products to Body Window");
            Items.Add("Import Customers");
            Items.Add("Barcode Modification Window");

            Items.Add("Duplicate Barcode Popup Window");

            Items.Add("OS or PV Modify Window");
            Items.Add("OS or PV Modify By Style No Window");

            Items.Add("Product Size Details of Garments");

            Items.Add("SM Search Panel");
            Items.Add("SM Duplicate Barcode Popup Window");

            Items.Add("Stock Search Report");
            Items.Add("Accounting POS Exchange");
            Items.Add("SM POS Tender Window");

            Items.Add("SM Customer Creation Window");
            Items.Add("SM Print Barcodes");



            Items.Add("CSR");

            Items.Add("Hold Transaction Details");

            Items.Add("Loyality Card Issues Window");

            return Items;
        }

        public List<CommonMstData> GetUserRolesList()
        {
            // Keeps the entries of user-role type whose GroupId is not 1 and whose Inactive flag
            // is not 1. For example, roles in groups 1 and 2 leave only the group 2 roles.
            List<CommonMstData> UserRolesListLocal = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.User_Role)) && x.GroupId != 1 && x.Inactive != 1).ToList();

            CommonMstData ss = new CommonMstData(1, "Administrators");

            // Puts Administrators with id 1 at index 0, so it appears first, ahead of the filtered
            // roles.
            UserRolesListLocal.Insert(0, ss);

            // Assigns the combo's ItemsSource as a side effect, in addition to returning the list.
            comboUserRole.ItemsSource = UserRolesListLocal;

            return UserRolesListLocal;
        }

        

        private void comboTabName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Hides the body group whenever the tab selection changes. The role handler below does
            // the same.
            gbBodyConfiguration.Visibility = System.Windows.Visibility.Hidden;
        }

        private void comboUserRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            gbBodyConfiguration.Visibility = System.Windows.Visibility.Hidden;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {

        }
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {

        }
              
        /// <summary>
        /// Each checkbox that uses this handler takes focus when it loads, so if several of them
        /// load, the last one keeps the focus.
        /// </summary>
        private void cbBHidden_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CheckBox).Focus();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
