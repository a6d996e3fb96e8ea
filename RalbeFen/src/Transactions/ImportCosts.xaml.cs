using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.TransactionsModel;
using System;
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
    /// The import costs of a purchase voucher: accounts and amounts, taxed by the voucher's tax
    /// class at its date. It edits copies of the voucher's rows and keeps one blank row at the
    /// end, as the voucher's list does.
    /// </summary>
    public partial class ImportCosts : UserControl
    {
        public ObservableCollection<ImportCostData> _importCostsDataSource;
        public CustomWindow cwin;
        PurchaseVouchersViewModel _viewModel;
        List<CommonMstData> AccountList;
        ListHelper lh = new ListHelper();
        ConfigurationHelper ch = new ConfigurationHelper();

        public ImportCosts(PurchaseVouchersViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            _importCostsDataSource = new ObservableCollection<ImportCostData>();
            foreach (ImportCostData row in viewModel._importCostsDataSource.Where(x => x.Account.Id > 0))
            {
                ImportCostData data = NewRow();
                data.Account = row.Account;
                data.ContraAccount = row.ContraAccount;
                data.Amount = row.Amount;
                _importCostsDataSource.Add(data);
            }
            _importCostsDataSource.Add(NewRow());
            AccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.DebitAccounts);
            dgComboContraAccount.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive != 1 && x.GroupId != 1).ToList();
            dgImportCosts.ItemsSource = _importCostsDataSource;
            dgImportCosts.RowEditEnding += dgImportCosts_RowEditEnding;
            cwin = new CustomWindow(this, "Ok", "Close", "Import Costs");
            cwin.Width = 900;
            cwin.Height = 400;
        }

        private ImportCostData NewRow()
        {
            // The tax class goes first: the account and amount setters look up the rates by it.
            ImportCostData data = new ImportCostData();
            data.TaxClass = _viewModel._headerData.TaxClass;
            data.Date = _viewModel._headerData.Date;
            data.ExchangeRate = _viewModel._headerData.ExchangeRate;
            return data;
        }

        private void dgImportCosts_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            ImportCostData lastRow = _importCostsDataSource[_importCostsDataSource.Count - 1];
            if (lastRow.Account.Id > 0 && lastRow.Amount > 0)
                _importCostsDataSource.Add(NewRow());
        }

        /// <summary>
        /// True when the rows before the trailing blank one each have an account and an amount.
        /// </summary>
        public bool Validation()
        {
            List<ImportCostData> rows = _importCostsDataSource.Take(_importCostsDataSource.Count - 1).ToList();
            return rows.Count > 0 && rows.All(x => x.Account.Id > 0 && x.Amount > 0);
        }

        private void dgComboAccount_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            ImportCostData obj = cmb?.DataContext as ImportCostData;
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
