using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.TransactionsModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The allocated costs of a purchase voucher: accounts and amounts, one marked as the VAT cost
    /// and one as the basis. It edits copies of the voucher's rows and keeps one blank row at the
    /// end, as the voucher's list does; _summaryData holds the totals and ratios the voucher's
    /// UpdateAllocatedCostsSummaryData works out.
    /// </summary>
    public partial class AllocatedCost : UserControl
    {
        public ObservableCollection<AllocatedCostData> _allocatedCostsDataSource;
        public AllocatedCostsSummaryData _summaryData;
        public CustomWindow cwin;
        decimal _exchangeRate;
        List<CommonMstData> AccountList;
        ListHelper lh = new ListHelper();
        ConfigurationHelper ch = new ConfigurationHelper();

        public AllocatedCost(PurchaseVouchersViewModel viewModel)
        {
            InitializeComponent();
            _exchangeRate = viewModel._headerData.ExchangeRate;
            _summaryData = new AllocatedCostsSummaryData();
            _allocatedCostsDataSource = new ObservableCollection<AllocatedCostData>();
            foreach (AllocatedCostData row in viewModel._allocatedCostsDataSource.Where(x => x.Account.Id > 0))
            {
                _allocatedCostsDataSource.Add(new AllocatedCostData() { ExchangeRate = _exchangeRate, Account = row.Account, Amount = row.Amount, IsVAT = row.IsVAT, IsBasis = row.IsBasis });
            }
            _allocatedCostsDataSource.Add(new AllocatedCostData() { ExchangeRate = _exchangeRate });
            AccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.DebitAccounts);
            dgAllocatedCosts.ItemsSource = _allocatedCostsDataSource;
            dgAllocatedCosts.RowEditEnding += dgAllocatedCosts_RowEditEnding;
            cwin = new CustomWindow(this, "Ok", "Close", "Allocated Costs");
            cwin.Width = 700;
            cwin.Height = 400;
        }

        private void dgAllocatedCosts_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            AllocatedCostData lastRow = _allocatedCostsDataSource[_allocatedCostsDataSource.Count - 1];
            if (lastRow.Account.Id > 0 && lastRow.Amount > 0)
                _allocatedCostsDataSource.Add(new AllocatedCostData() { ExchangeRate = _exchangeRate });
        }

        /// <summary>
        /// True when the rows before the trailing blank one each have an account and an amount;
        /// the summary is worked out from them.
        /// </summary>
        public bool Validation()
        {
            List<AllocatedCostData> rows = _allocatedCostsDataSource.Take(_allocatedCostsDataSource.Count - 1).ToList();
            if (rows.Count == 0 || rows.Any(x => x.Account.Id <= 0 || x.Amount <= 0))
                return false;
            _summaryData.Amount = _allocatedCostsDataSource.Sum(x => x.Amount);
            _summaryData.AmountInCC = _allocatedCostsDataSource.Sum(x => x.AmountInCC);
            AllocatedCostData vat = rows.FirstOrDefault(x => x.IsVAT.Equals(1));
            AllocatedCostData basis = rows.FirstOrDefault(x => x.IsBasis.Equals(1));
            if (vat != null && basis != null && basis.AmountInCC != 0)
            {
                _summaryData.RatioWithVAT = _summaryData.AmountInCC / basis.AmountInCC;
                _summaryData.RatioWithoutVAT = (_summaryData.AmountInCC - vat.AmountInCC) / basis.AmountInCC;
            }
            return true;
        }

        private void dgComboAccount_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            AllocatedCostData obj = cmb?.DataContext as AllocatedCostData;
            if (obj != null)
            {
                cmb.Focus();
                ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, obj.Account, AccountList, new List<CommonMstData>());
            }
        }

        private void dgComboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, AccountList, MasterType.DebitAccounts);
        }
    }
}
