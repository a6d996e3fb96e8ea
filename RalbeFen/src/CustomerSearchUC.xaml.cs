namespace RalbeFen
{
    using PrivoLia;
    using PrivoLia.TransactionsModel;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using TalleTor;
    using MstTypeGroup = TalleTor.MstTypeGroup;
    using TalleTor.LandevelEnums;
    using MasterType = TalleTor.LandevelEnums.MasterType;
    using ListHelper = TalleTor.Helpers.ListHelper;

    /// <summary>
    /// The point of sale's customer search: customer accounts whose name matches the typed text
    /// are listed; the rows marked Add = 1 are taken by the caller when the window closes with
    /// its Add button.
    /// </summary>
    public partial class CustomerSearchUC : UserControl
    {
        public ObservableCollection<AccountingPOSCustomerSearchData> _customerSearchList = new ObservableCollection<AccountingPOSCustomerSearchData>();

        public CustomerSearchUC()
        {
            InitializeComponent();
            dgBody.ItemsSource = _customerSearchList;
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void Search()
        {
            _customerSearchList.Clear();
            foreach (PartyMstData party in new ListHelper().GetPartyMstListWithProperties(new MstTypeGroup().CustomerAccountsGroup, MasterType.AllActiveMasters, txtSearch.Text))
            {
                AccountingPOSCustomerSearchData data = new AccountingPOSCustomerSearchData();
                data.Customer = party.BaseData;
                data.Code = party.BaseData.Code;
                data.Description = party.BaseData.Name;
                data.CustGroup = party.GroupData != null ? party.GroupData.Name : string.Empty;
                data.MobileNo = party.AddressData != null ? party.AddressData.MobileNo : string.Empty;
                data.Email = party.AddressData != null ? party.AddressData.Email : string.Empty;
                _customerSearchList.Add(data);
            }
        }
    }
}
