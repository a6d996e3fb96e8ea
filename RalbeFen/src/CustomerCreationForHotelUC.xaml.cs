/*
 * Sets up a WPF user control for creating a hotel customer: the constructor creates a view model,
 * points the header panel's bindings at its customer data, then fills three combo boxes. Group
 * items come from a database lookup and are turned into MstType entries, while the other two lists
 * are taken from the view model as they are.
 */
using PrivoLia;
using TalleTor.Constants;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for CustomerCreationForHotelUC.xaml
    /// </summary>
    public partial class CustomerCreationForHotelUC : UserControl
    {
        public CustomerCreationForHotelViewModel _viewModel;
        private ListHelper lh;

        public CustomerCreationForHotelUC()
        {
            InitializeComponent();

            _viewModel = new CustomerCreationForHotelViewModel();
            lh = new ListHelper();
            // Child controls of wpHeader bind against the customer data object, not the view
            // model.
            wpHeader.DataContext = _viewModel._customerCreationForHotelData;
            AssignComboBoxesItemSources();
        }

        private void AssignComboBoxesItemSources()
        {
            _viewModel.CustomerGroupList = GetCustomerGroupList();
            // The combo box and the view model share the same list instance.
            comboGroup.ItemsSource = _viewModel.CustomerGroupList;
            comboGender.ItemsSource = _viewModel.GenderList;
            comboMartialStatus.ItemsSource = _viewModel.MartialStatusList;
        }

        private List<MstType> GetCustomerGroupList()
        {
            var List = new List<MstType>();

            List<CommonMstData> GroupList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.HotelbookingCustomerGroup, TalleTor.LandevelEnums.MasterType.Common);

            // Only Id and Name are copied, so an empty lookup leaves the group combo empty.
            foreach (var item in GroupList)
            {
                var OType = new MstType();
                OType.Id = item.Id;
                OType.Name = item.Name;
                List.Add(OType);
            }

            return List;
        }
    }
}
