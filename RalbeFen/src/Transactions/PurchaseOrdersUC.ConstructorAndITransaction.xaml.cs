using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The purchase order screen's fields, constructor and transaction commands: the view is built
    /// in code (InitializeComponent), the data lives in PurchaseVouchersViewModel, and a voucher is
    /// saved, edited, printed and deleted through sp_purchaseorders as the purchase order helper
    /// screen saves its orders.
    /// </summary>
    public partial class PurchaseOrdersUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData;
        public PurchaseVouchersViewModel _viewModel;
        int _menuItemId, voucherNo, editedVoucherNo;
        string _voucherSeries, editedVoucherSeries;
        bool editMode = false, isParty = false, isPartyAlias = false, constructorOpen = false, StopDisplayIndexChanging = false;
        int currentDisplayIndex = -1;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        TransCommonHelper tch;
        ImportHelper ih;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        VoucherSeriesNoDisplayHelper vsnd;

        public PurchaseOrdersUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            tch = new TransCommonHelper();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            _viewModel = new PurchaseVouchersViewModel(_menuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            AssignComboBoxesItemsSource();
            SettingMstTypeIdsToCustomLabelsForConfiguration();

            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;

            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            constructorOpen = true;
            Loaded += (s, e) => vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        void AssignComboBoxesItemsSource()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
        }

        /// <summary>The master type each header label opens in the configuration.</summary>
        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = (int)MstTypeId.Branch;
            lblParty.TypeId = (int)MstTypeId.PartyAccount;
            lblContraAccount.TypeId = (int)MstTypeId.PurchaseAccount;
            lblTaxClass.TypeId = (int)MstTypeId.TaxClass;
            lblPriceList.TypeId = (int)MstTypeId.PurchasePriceList;
            lblExecutive.TypeId = (int)MstTypeId.Executive;
            lblAgent.TypeId = (int)MstTypeId.Agent;
            lblTransporter.TypeId = (int)MstTypeId.Transporter;
            lblCurrency.TypeId = (int)MstTypeId.Currency;
            lblLocation.TypeId = (int)MstTypeId.Location;
            lblStorageBin.TypeId = (int)MstTypeId.StorageBin;
        }

        /// <summary>The header panel's height steps with the number of visible header fields.</summary>
        void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount < 13) wpHeader.MaxHeight = 120;
            else if (visibleColumnCount < 17) wpHeader.MaxHeight = 150;
            else if (visibleColumnCount < 21) wpHeader.MaxHeight = 180;
            else if (visibleColumnCount < 25) wpHeader.MaxHeight = 210;
            else if (visibleColumnCount < 29) wpHeader.MaxHeight = 240;
        }

        void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            _viewModel.ClearingTextFields();
        }

        void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = Convert.ToInt32(editMode ? UpdateMechanism(false) : SaveMechanism());
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel._transId = 0;
                editMode = false;
                comboBranch.IsEnabled = true;
            }
            return result;
        }

        bool SaveMechanism()
        {
            bool saved = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.sp_purchaseorders.ToString(), GetXElementForSave(), TransType.Save.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo;
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            }
            return saved;
        }

        /// <summary>An update answers with an empty result when it succeeds.</summary>
        bool UpdateMechanism(bool printMode)
        {
            bool updated = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.sp_purchaseorders.ToString());
                string result = dch.GetResultFromDataBase(SPName.sp_purchaseorders.ToString(), GetXElementForSave(), TransType.Update.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    updated = true;
                    msh.MessageBox(MessageType.Information, "Transaction '" + editedVoucherSeries + " " + editedVoucherNo + "' updated successfully.");
                    SetColorToTheLastVoucherNo();
                }
            }
            return updated;
        }

        /// <summary>
        /// The voucher (left out on update, which keeps the edited number), header, rows, the
        /// order's pending rows, the set-off of the requisitions it was filled from and the summary.
        /// </summary>
        XElement GetXElementForSave()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xEle = new XElement("Trans");
            if (!editMode)
                xEle.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            xEle.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWise(editMode),
                _viewModel.GetPendingDataXElement(TalleTor.LandevelEnums.PendingType.PurchaseOrder), _viewModel.GetPendingSetoffDataXElement(),
                _viewModel.GetSummaryDataXElement());
            return xEle;
        }

        public void EditTransaction()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked && editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
            {
                if (ch.GivenIdIsValid(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId))
                {
                    if (!string.IsNullOrEmpty(EditProcess(editWindow.VoucherSeries, editWindow.VoucherNo)))
                    {
                        editMode = true;
                        comboBranch.IsEnabled = false;
                    }
                    else
                        msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                }
                else
                    msh.MessageBox(MessageType.Information, "Transaction '" + editWindow.VoucherSeries + " " + editWindow.VoucherNo + "' can not be edited");
            }
        }

        /// <summary>
        /// Loads the saved voucher into the screen and returns its series and number as text, or
        /// an empty string when the voucher is not found.
        /// </summary>
        string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement inputXEle = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(SPName.sp_purchaseorders.ToString(), inputXEle, TransType.Edit.ToString());
            if (string.IsNullOrEmpty(result))
                return string.Empty;
            ClearingTheTransactionValues();
            XElement resultXEle = XElement.Parse(result);
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXEle, true, true);
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            editedVoucherNo = voucherNo_Edit;
            string editedVS = tvh.GetEditedVoucherVS(resultXEle);
            editedVoucherSeries = editedVS.Split(' ')[0];
            _viewModel._headerData.LastVNo = editedVS;
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
            return editedVS;
        }

        public void PrintDesignTransaction()
        {
            new NewPrintDesignHelper(_fmData.MenuItemId, ValdaVio.PrintMode.PrintDesign.ToString()).PrintDesignProcess(new PurchaseVouchersHeaderData(_viewModel),
                new PurchaseVouchersBodyData(_viewModel), new PurchaseVouchersSummaryData(_viewModel), ValdaVio.PrintMode.PrintDesign.ToString());
        }

        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool status = editMode ? UpdateMechanism(true) : SaveMechanism();
            editMode = false;
            return status && PrintMechanism();
        }

        bool PrintMechanism()
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = _voucherSeries + " " + voucherNo;
            bool status = new NewPrintHelper(_fmData.MenuItemId).PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true);
            if (status)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }
            return status;
        }

        public bool ReprintTransaction()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked && reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(reprintWindow.VoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditProcess(reprintWindow.VoucherSeries, reprintWindow.VoucherNo)))
                {
                    _voucherSeries = reprintWindow.VoucherSeries;
                    voucherNo = reprintWindow.VoucherNo;
                    PrintMechanism();
                }
                RefreshTransaction();
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
                ch.ConfigurationInTransactions(_fmData, this);
            else
                ch.ConfigurationInTransactions(_fmData, this, 1);
            return true;
        }

        public bool ValidTransaction()
        {
            if (ch.DoUserRequiredHeaderValidation(wpHeader) && _viewModel.DoHeaderTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation())
            {
                if (ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict)
                    && _viewModel.DoBodyTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation())
                    return true;
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
            }
            else
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
            return false;
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int DeleteTransaction()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked && deleteWindow.VoucherNo > 0 && !string.IsNullOrEmpty(deleteWindow.VoucherSeries))
            {
                if (ch.TransactionsDeletionProcess(_fmData, deleteWindow.VoucherSeries, deleteWindow.VoucherNo, SPName.sp_purchaseorders.ToString()) != 3)
                    RefreshTransaction();
            }
            return 1;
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
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }
    }
}
