using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TrailVersionHelper = TalleTor.Helpers.TrailVersionHelper;
using VoucherSeriesNoDisplayHelper = TalleTor.Helpers.VoucherSeriesNoDisplayHelper;

namespace RalbeFen
{
    /// <summary>
    /// The production purchase voucher's fields, constructor, header key and combo handlers, the
    /// payment and bill adjustment windows and the transaction commands the other pieces do not
    /// hold; the view is built in code (InitializeComponent) and the data lives in
    /// ProductionFENTAZAPurchaseViewModel.
    /// </summary>
    public partial class PurchaseVoucherPFWRUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData;
        public ProductionFENTAZAPurchaseViewModel _viewModel;
        int _menuItemId, voucherNo, editedVoucherNo;
        string _voucherSeries, editedVoucherSeries;
        bool editMode = false, atEditMode = false, constructorOpen = false, isAgainstTransaction = false;
        bool ordersDataFilled = false, materialReceiptsDataFilled = false, isBarcodeGenerate = false, sendSMS = false, sendEmail = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<ProductBalancesData> oldProductQtyListForEdit = new List<ProductBalancesData>();
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        VoucherSeriesNoDisplayHelper vsd;

        public PurchaseVoucherPFWRUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            _viewModel = new ProductionFENTAZAPurchaseViewModel(_menuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            ReassignPartyMstDataItemsSources();
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;

            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            constructorOpen = true;
            Loaded += (s, e) => vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>Enter in a header field moves the focus to the next field, then to the grid.</summary>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
        }

        /// <summary>Enter in the serial number box moves on to the grid, as the header fields do.</summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpSerialNo, dgBody);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch, 0);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(LoginUserOptions.ShowOnlySuppliersInPurchase ? new MstTypeGroup().SupplierAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
        }

        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(LoginUserOptions.ShowOnlySuppliersInPurchase ? new MstTypeGroup().SupplierAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                sender as ComboBox, e, _viewModel.PartyList, MasterType.PartyAlias, _viewModel._headerData.Branch);
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(LoginUserOptions.ShowOnlySuppliersInPurchase ? new MstTypeGroup().SupplierAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PartyAlias, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Party, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Party, _viewModel._headerData.Branch);
        }

        /// <summary>The storage bins of the chosen location; none until a branch and location are chosen.</summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            else
                _viewModel.StorageBinList = new List<CommonMstData>();
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>The header rate is copied into every row that has a product.</summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            foreach (ProductionFENTAZAPurchaseBodyData data in _viewModel._bodyDataSource.Where(x => x.Product.Id > 0))
                data.AddlDiscRate = _viewModel._headerData.AddlDiscRate;
        }

        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            foreach (ProductionFENTAZAPurchaseBodyData data in _viewModel._bodyDataSource.Where(x => x.Product.Id > 0))
                data.DiscRate = _viewModel._headerData.DiscRate;
        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            PaymentsUC pduc = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                pduc._paymentsDataSource = _viewModel._paymentsDataSource;
                pduc.dgBody.ItemsSource = pduc._paymentsDataSource;
            }
            pduc.cwin.ShowDialog();
            if (pduc.cwin.OKClicked)
            {
                if (pduc.Validation())
                    _viewModel._paymentsDataSource = pduc._paymentsDataSource;
                _viewModel.UpdatePaymentsSummary();
            }
        }

        /// <summary>The party's payable bills are offered against this voucher's balance.</summary>
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Branch.Id <= 0)
                msh.MessageBox(MessageType.Information, "Please Select Branch.");
            else if (_viewModel._headerData.Party.Id <= 0)
                msh.MessageBox(MessageType.Information, "Please Select Party.");
            else if (_viewModel._headerData.Currency.Id <= 0)
                msh.MessageBox(MessageType.Information, "Please Select Currency.");
            else
            {
                XElement inputsXEle = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.Payable, _viewModel._headerData.Currency, false);
                BillsAdjustment ba = new BillsAdjustment(inputsXEle, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                ba.cwin.ShowDialog();
                if (ba.cwin.OKClicked)
                {
                    _viewModel._billsAdjustmentsDataSource = ba._viewModel._billsAdjustmentsDataSource;
                    _viewModel.UpdateBillsAdjustmentsSummary();
                    if (editMode)
                        atEditMode = true;
                }
            }
        }

        public int CancelTransaction()
        {
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.DateWiseRegister, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow viewWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            viewWindow.txtVoucherNo.Focus();
            viewWindow.cwin.ShowDialog();
            if (viewWindow.cwin.OKClicked && viewWindow.VoucherNo > 0 && !string.IsNullOrEmpty(viewWindow.VoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditProcess(viewWindow.VoucherSeries, viewWindow.VoucherNo)))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                    RefreshTransaction();
            }
        }

        /// <summary>
        /// The manual voucher window gives the series and number; the voucher is saved or printed
        /// with them, and the screen goes back to automatic numbering afterwards.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData mData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if ((mData.saveClicked || mData.printClicked) && mData.VoucherNo > 0)
            {
                voucherNo = mData.VoucherNo;
                _voucherSeries = mData.VoucherSeries;
                _viewModel._headerData.VoucherNo = mData.VoucherNo;
                _viewModel._headerData.VoucherSeries = mData.VoucherSeries;
                _viewModel._headerData.ManualVoucher = 1;
                if (mData.saveClicked)
                    SaveTransaction();
                else
                    PrintTransaction();
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction()
        {
            return 1;
        }
    }
}
