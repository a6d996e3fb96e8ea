using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen
{
    /// <summary>
    /// The production purchase voucher (PFWR) screen's fields, constructor and the members no
    /// other piece holds, written from their callers and the production sales return's field
    /// piece: the view is built in code (PurchaseVoucherPFWRUC.Layout.xaml.cs) and binds nothing, so
    /// the header, summary and grids get their data context here; the data lives in
    /// ProductionFENTAZAPurchaseViewModel. Payments, bills adjustment and the header discount
    /// buttons do as the purchase voucher screen (PurchaseVouchersUC) does.
    /// </summary>
    public partial class PurchaseVoucherPFWRUC
    {
        private LandevelMenuItemData _fmData;
        public ProductionFENTAZAPurchaseViewModel _viewModel;
        int _menuItemId;
        int voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false, atEditMode = false, sendSMS = false, sendEmail = false, constructorOpen = false;
        bool isBarcodeGenerate = false, isAgainstTransaction = false, ordersDataFilled = false, materialReceiptsDataFilled = false;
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
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            dgBody.RowEditEnding += (s, e) => dgBodyRowEditEndingProcess(dgBody, e);

            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            constructorOpen = true;
            Loaded += (s, e) => vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            else
                _viewModel.StorageBinList = new List<CommonMstData>();
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.TransactionsDeletionProcess(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.SP_SaveProductionFENTAZAPurchaseTrans.ToString()) == 3)
                    DeleteMechanism();
                else
                    RefreshTransaction();
            }
            else
                DeleteMechanism();
        }

        public int CancelTransaction()
        {
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow ne = new NewEditTransactionWindow(_fmData, "View Transaction");
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            if (ne.cwin.OKClicked && ne.VoucherNo > 0 && !string.IsNullOrEmpty(ne.VoucherSeries) && !string.IsNullOrEmpty(EditProcess(ne.VoucherSeries, ne.VoucherNo)))
            {
                editMode = false;
                LoginUserSession._viewTransactionClicked = true;
            }
            else
                RefreshTransaction();
        }

        /// <summary>
        /// A manual voucher starts from a new entry: the number is taken from the manual voucher
        /// window and saved or printed with it, as the production sales return does.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            var mResult = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if ((mResult.saveClicked || mResult.printClicked) && mResult.VoucherNo > 0)
            {
                _viewModel._headerData.VoucherNo = mResult.VoucherNo;
                voucherNo = mResult.VoucherNo;
                _voucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.ManualVoucher = 1;
                if (mResult.saveClicked)
                    SaveTransaction();
                else
                    PrintTransaction();
                _viewModel._headerData.ManualVoucher = 0;
            }
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
        }

        /// <summary>
        /// The serial number box: Enter moves on as in the other header fields (no piece holds a
        /// serial-number look-up for this screen).
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            dpDate_KeyDown(sender, e);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Company);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Company, 0);
        }

        List<int> PartiesGroup => LoginUserOptions.ShowOnlySuppliersInPurchase ? new MstTypeGroup().SupplierAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts;

        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(PartiesGroup, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Master_List_1, _viewModel._headerData.Branch);
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(PartiesGroup, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Master_List_1, 0);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(PartiesGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master_List_1, 0);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Common, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Common, 0);
        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            PaymentsUC paymentsUC = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 1)
            {
                paymentsUC._paymentsDataSource = _viewModel._paymentsDataSource;
                paymentsUC.dgBody.ItemsSource = paymentsUC._paymentsDataSource;
            }
            paymentsUC.cwin.ShowDialog();
            if (paymentsUC.cwin.OKClicked)
            {
                if (paymentsUC.Validation())
                    _viewModel._paymentsDataSource = paymentsUC._paymentsDataSource;
                _viewModel.UpdatePaymentsSummary();
            }
        }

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
                XElement billsAdjustmentInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.INV, _viewModel._headerData.Currency, false);
                BillsAdjustment adjustmentsWindow = new BillsAdjustment(billsAdjustmentInputs, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                adjustmentsWindow._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                adjustmentsWindow.cwin.ShowDialog();
                if (adjustmentsWindow.cwin.OKClicked)
                {
                    _viewModel._billsAdjustmentsHeaderData.AutoAdjust = adjustmentsWindow._viewModel._headerData.AutoAdjust;
                    _viewModel._billsAdjustmentsDataSource = adjustmentsWindow._viewModel._billsAdjustmentsDataSource;
                    adjustmentsWindow._viewModel.UpdateSummaryData();
                    _viewModel.UpdateBillsAdjustmentsSummary();
                    if (editMode)
                        atEditMode = true;
                }
            }
        }

        /// <summary>
        /// The header discount rates onto every product row, checked as the purchase order screen
        /// checks them (admins by the percentage rule, others by their maximum discount rate); a
        /// rejected rate is reset to 0.
        /// </summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidHeaderDiscRate(_viewModel._headerData.DiscRate))
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList().ForEach(x => x.DiscRate = _viewModel._headerData.DiscRate);
            else
                _viewModel._headerData.DiscRate = 0;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidHeaderDiscRate(_viewModel._headerData.AddlDiscRate))
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList().ForEach(x => x.AddlDiscRate = _viewModel._headerData.AddlDiscRate);
            else
                _viewModel._headerData.AddlDiscRate = 0;
        }

        bool IsValidHeaderDiscRate(decimal rate)
        {
            return rate != 0 && (UserValidationHelper.ValidationForAdminUser() ? PercentageHelper.DiscPercValidation(rate) : rate <= LoginUserSession._userMaxDiscRate);
        }
    }
}
