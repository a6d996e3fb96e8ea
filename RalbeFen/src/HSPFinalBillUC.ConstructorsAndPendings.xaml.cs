using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Fields, constructors and the transaction members of the in-patient final bill that the
    /// other pieces use and none holds, written from their callers and the sibling hospital and
    /// hotel screens (operation bookings, room check-out, KOT bill). The view is built in code by
    /// HSPFinalBillUC.CodeBuiltLayout; the patient panel goes in the header's first row.
    /// </summary>
    public partial class HSPFinalBillUC
    {
        #region Fields
        LandevelMenuItemData _fmData;
        HSPFinalBillViewModel _viewModel;
        HSPPatientsCommonWindowUC patientsSearchWin;
        ConfigHelperForTrans ch = new ConfigHelperForTrans();
        MSGHelper msh = new MSGHelper();
        DataConnHelper dch = new DataConnHelper();
        ListHelper lh = new ListHelper();
        ImportHelper ih = new ImportHelper();
        VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        string _voucherSeries = string.Empty;
        int voucherNo = 0;
        bool editMode = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        internal RadioButton btnCash = new RadioButton() { Content = "Cash", IsChecked = true };
        internal RadioButton btnCredit = new RadioButton() { Content = "Credit" };

        // As ConfigurationHelper's cancellation returns them: 1 confirmed, 3 no voucher.
        enum Result { Success = 1, Failure = 3 }
        enum FullSearchSelection { SelectedNameAndRegID, SelectedFromFullSearch }
        enum VSNotwithstandingMechanism { ModeOfLast, ModeOfEdit }
        enum PrintType { Print = 1, Reprint = 2 }
        #endregion

        #region Constructors
        public HSPFinalBillUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _viewModel = new HSPFinalBillViewModel();
            patientsSearchWin = new HSPPatientsCommonWindowUC(this, 0, 1, 0);
            PlaceInGrid(headerGrid, patientsSearchWin, 0, 0);
            wpVoucherDisplay.Children.Add(btnCash);
            wpVoucherDisplay.Children.Add(btnCredit);
            PrepareConstructorObjects();
        }

        /// <summary>
        /// The screen for the transaction configuration (its controls only).
        /// </summary>
        public HSPFinalBillUC(bool forConfiguration)
        {
            InitializeComponent();
        }

        private void PrepareConstructorObjects()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.HSPBranchList, MasterType.Branch);
            _viewModel.SalesAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.SaleAccountsList, MasterType.FromMaster_To_Master);
            _viewModel.PatientAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.HSPIPPatientsAccounts, MasterType.FromMaster_To_Master);
            _viewModel.CashAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.HSPCashAccountsList, MasterType.FromMaster_To_Master);
            _viewModel.CardAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.FromMaster_To_Master);
            BindViewToViewModel();
            ClearingBodyDataSource();
        }

        private void BindViewToViewModel()
        {
            gbFinalBill.DataContext = _viewModel._headerData;
            gbHeaderSummary.DataContext = _viewModel._summaryData;
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            comboPatientAccount.ItemsSource = _viewModel.PatientAccountList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboInsurance.ItemsSource = _viewModel.InsuranceList;
            Bind(dpAdmittedDate, DatePicker.SelectedDateProperty, "InPatientAdmittedDate");
            Bind(dpDate, DatePicker.SelectedDateProperty, "Date");
            Bind(comboBranch, ComboBox.SelectedItemProperty, "Branch");
            Bind(comboPriceList, ComboBox.SelectedItemProperty, "PriceList");
            Bind(txtInPatientNo, TextBox.TextProperty, "InPatientNo");
            Bind(txtCheckInDate, TextBox.TextProperty, "CheckInDate");
            Bind(txtCheckInTime, TextBox.TextProperty, "CheckInTime");
            Bind(dpCheckOutDate, DatePicker.SelectedDateProperty, "CheckOutDate");
            Bind(txtCheckOutTime, TextBox.TextProperty, "CheckOutTime");
            Bind(comboSalesAccount, ComboBox.SelectedItemProperty, "SalesAccount");
            Bind(comboInsurance, ComboBox.SelectedItemProperty, "Insurance");
            Bind(comboInsuranceAccount, ComboBox.SelectedItemProperty, "InsuranceAccount");
            Bind(comboPatientAccount, ComboBox.SelectedItemProperty, "PatientAccount");
            Bind(comboCashAccount, ComboBox.SelectedItemProperty, "CashAccount");
            Bind(comboCardAccount, ComboBox.SelectedItemProperty, "CardAccount");
            Bind(txtRefBillNo, TextBox.TextProperty, "RefBillNo");
            Bind(dpRefBillDate, DatePicker.SelectedDateProperty, "RefBillDate");
            Bind(txtLRNo, TextBox.TextProperty, "LRNo");
            Bind(dpLRDate, DatePicker.SelectedDateProperty, "LRDate");
            Bind(txtRemarks, TextBox.TextProperty, "Remarks");
            Bind(chbxCard, CheckBox.IsCheckedProperty, "CardChecked");
            chbxCard.DataContext = _viewModel._headerData;
            Bind(txtAdmissionFee, TextBox.TextProperty, "AdmissionFee");
            Bind(txtPatientReceipts, TextBox.TextProperty, "PatientReceipts");
            Bind(txtInvestigations, TextBox.TextProperty, "Investigations");
            Bind(txtOperations, TextBox.TextProperty, "Operations");
            Bind(txtVisitFee, TextBox.TextProperty, "VisitFee");
            Bind(txtMedicines, TextBox.TextProperty, "Medicines");
            Bind(txtMedicinesReturns, TextBox.TextProperty, "MedicinesReturn");
            Bind(txtRoomCharges, TextBox.TextProperty, "RoomCharges");
            Bind(txtOtherServices, TextBox.TextProperty, "OtherServices");
            Bind(txtBillDiscRate, TextBox.TextProperty, "BillDiscRate");
            Bind(txtBillDisc, TextBox.TextProperty, "BillDisc");
            Bind(txtRoundoff, TextBox.TextProperty, "Roundoff");
            Bind(txtFinalBillAmount, TextBox.TextProperty, "FinalBillAmount");
            Bind(txtPaidAmount, TextBox.TextProperty, "PaidAmount");
            Bind(txtBillValue, TextBox.TextProperty, "BillValue");
            Bind(txtCash, TextBox.TextProperty, "Cash");
            Bind(txtCard, TextBox.TextProperty, "Card");
            Bind(txtTotalAmount, TextBox.TextProperty, "TotalAmount");
            Bind(txtBalance, TextBox.TextProperty, "Balance");
            Bind(txtRefund, TextBox.TextProperty, "Refund");
            txtIDisc.SetBinding(TextBox.TextProperty, new Binding("InvAddDiscount") { Source = _viewModel._InvestigationsbodyData });
            txtSDisc.SetBinding(TextBox.TextProperty, new Binding("ServicesAddDiscount") { Source = _viewModel._servicesbodyData });
            txtODisc.SetBinding(TextBox.TextProperty, new Binding("ServicesAddDiscount") { Source = _viewModel._operationsbodyData });
            txtDisc.SetBinding(TextBox.TextProperty, new Binding("RmChargesAddDiscount") { Source = _viewModel._roomChargebodyData });
            dgBody.ItemsSource = _viewModel._InvestigationsbodyDataSource;
            dgBody1.ItemsSource = _viewModel._medicinesbodyDataSource;
            dgBody2.ItemsSource = _viewModel._servicesbodyDataSource;
            dgBody3.ItemsSource = _viewModel._roomChargesBodyDatasource;
            dgBody4.ItemsSource = _viewModel._patientReceiptsbodyDataSource;
            dgBody5.ItemsSource = _viewModel._operationsbodyDataSource;
            dgBody6.ItemsSource = _viewModel._doctorsPrescriptionbodyDataSource;
            dgBody7.ItemsSource = _viewModel._doctorsVisitbodyDataSource;
            dgFooter.ItemsSource = new[] { _viewModel._InvestigationsfooterData };
            dgFooter2.ItemsSource = new[] { _viewModel._servicesfooterData };
            dgFooter3.ItemsSource = new[] { _viewModel._roomchargesfooterData };
            dgFooter5.ItemsSource = new[] { _viewModel._operationsfooterData };
        }

        private static void Bind(FrameworkElement element, DependencyProperty property, string path)
        {
            element.SetBinding(property, new Binding(path) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        }
        #endregion

        #region ITransaction
        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            if (!ValidTransaction())
                return 0;
            long transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            if (_viewModel._headerData.ManualVoucher == 0 && !editMode)
                _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            XElement xele = _viewModel.GetXElementForSave(_fmData.MenuItemId, transId, _voucherSeries, voucherNo);
            string result = dch.GetResultFromDataBase(SPName.TransSave.ToString(), xele, (editMode ? TransType.Update : TransType.ADD).ToString());
            int savedNo;
            if (int.TryParse(result, out savedNo) && savedNo > 0)
            {
                voucherNo = savedNo;
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
                return 1;
            }
            msh.MessageBox(MessageType.Information, "Please check the entered values.");
            return 0;
        }

        public void EditTransaction()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked && editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditProcess(editWin.VoucherSeries, editWin.VoucherNo)))
                {
                    editMode = true;
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)VSNotwithstandingMechanism.ModeOfEdit);
                }
            }
        }

        public void PrintDesignTransaction()
        {
        }

        public bool PrintTransaction()
        {
            if (SaveTransaction() > 0)
                return PrintMechanism((int)PrintType.Print);
            return false;
        }

        public bool ReprintTransaction()
        {
            ReprintWindow reprintWin = new ReprintWindow(_fmData.MenuItemId);
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                bool done = DoReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
                RefreshTransaction();
                return done;
            }
            return false;
        }

        public bool ConfigureTransaction()
        {
            return ch.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        public bool ValidTransaction()
        {
            return DoTransactionValidation();
        }

        public void RefreshTransaction()
        {
            ClearingTheTransactionValues();
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)VSNotwithstandingMechanism.ModeOfLast);
        }

        public void ClearTransaction()
        {
            ClearingTheTransactionValues();
        }

        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            return 0;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow viewWin = new NewEditTransactionWindow(_fmData, "View Transaction");
            viewWin.txtVoucherNo.Focus();
            viewWin.cwin.ShowDialog();
            if (viewWin.cwin.OKClicked)
                ViewMechanism(viewWin.VoucherSeries, viewWin.VoucherNo);
            else
                RefreshTransaction();
        }

        public int ManualVoucherTransaction()
        {
            ManuVoucherProcess();
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = 0;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }
        #endregion

        #region Transaction processes
        private void ClearingTheTransactionValues()
        {
            ClearingBodyDataSource();
            ClearingSummeryData();
            _viewModel._headerData.ManualVoucher = 0;
            _voucherSeries = string.Empty;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// A saved bill back on the screen: its header and collection, then the patient's rows
        /// as the pending data shows them.
        /// </summary>
        private void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            if (requiredClear)
                ClearingBodyDataSource();
            _viewModel.HeaderFillingValues(editedDataXEle);
            _voucherSeries = _viewModel._headerData.VoucherSeries;
            voucherNo = _viewModel._headerData.VoucherNo;
            this.editMode = editMode;
        }

        private string EditProcess(string editVoucherSeries, int editVoucherNo)
        {
            XElement inputxml = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", editVoucherSeries),
                new XAttribute("VN", editVoucherNo)));
            string data = dch.GetResultFromDataBase(SPName.FillHSPTransactionDataForView.ToString(), inputxml, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(data))
            {
                ClearingTheTransactionValues();
                FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(data), true, true);
                _voucherSeries = editVoucherSeries;
                voucherNo = editVoucherNo;
                PatientReceiptsBodyFilling();
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
            }
            return data;
        }

        private bool PrintMechanism(int printVariation)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            List<PrintingDataObjects> pdo = new List<PrintingDataObjects>();
            pdo.Add(new PrintingDataObjects() { Name = "Patient Receipts", ObjList = _viewModel._patientReceiptsbodyDataSource });
            pdo.Add(new PrintingDataObjects() { Name = "Investigations", ObjList = _viewModel._InvestigationsbodyDataSource });
            pdo.Add(new PrintingDataObjects() { Name = "Operations", ObjList = _viewModel._operationsbodyDataSource });
            pdo.Add(new PrintingDataObjects() { Name = "Doctors Visit", ObjList = _viewModel._doctorsVisitbodyDataSource });
            pdo.Add(new PrintingDataObjects() { Name = "Medicines", ObjList = _viewModel._medicinesbodyDataSource });
            pdo.Add(new PrintingDataObjects() { Name = "Room Charges", ObjList = _viewModel._roomChargesBodyDatasource });
            pdo.Add(new PrintingDataObjects() { Name = "Other Services", ObjList = _viewModel._servicesbodyDataSource });
            return new NewPrintHelper(_fmData.MenuItemId).PrintProcess(_viewModel._headerData, pdo, _viewModel._summaryData, true, printVariation);
        }

        private int CheckPendingsExecutedInPlanningOrNot(string vs, int vn, int menuItemId)
        {
            return ch.CheckPendingsExecuted(vs, vn, menuItemId);
        }

        /// <summary>
        /// Settles the bill in cash: the balance goes to cash and the card takes none (the card
        /// box's check puts it all on card).
        /// </summary>
        private void CashBillLevelLedgerPosting()
        {
            _viewModel._summaryData.Cash = _viewModel._summaryData.FinalBillAmount - _viewModel._summaryData.PaidAmount;
            _viewModel._summaryData.Card = 0;
        }
        #endregion

        #region Pendings
        private bool PendingValidation()
        {
            if (!DoPatientGetValidationForHeader())
            {
                msh.MessageBox(MessageType.Warning, "Please enter Patient Data");
                return false;
            }
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id <= 0)
            {
                msh.MessageBox(MessageType.Warning, "Please select the Branch.");
                comboBranch.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The patient's admission (in-patient transaction) is the pending the bill settles.
        /// </summary>
        private void GetPatientPandingId()
        {
            _viewModel._headerData.InPatientTransId = patientsSearchWin._viewModel.BasicInfoMstData.InPatientTransId;
            _viewModel._headerData.InPatientPendingId = patientsSearchWin._viewModel.BasicInfoMstData.InPatientTransId;
        }

        /// <summary>
        /// The patient's pending rows of one transaction, requested as the doctor's prescriptions
        /// are.
        /// </summary>
        private XElement GetPendingsXElement(MenuItemId menuItemId)
        {
            XElement pendingXElement = new XElement("Pending", new XElement("PendingVouchersData",
                new XAttribute("MenuItemId", Convert.ToInt32(menuItemId)),
                new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                new XAttribute("MstId", _viewModel._headerData.BaseData.Id),
                new XAttribute("INPatientTransId", patientsSearchWin._viewModel.BasicInfoMstData.InPatientTransId)));
            string result = dch.GetResultFromDataBase(SPName.spTransactionsData.ToString(), pendingXElement, TransType.GetHSPFinalBillPendingList.ToString());
            return string.IsNullOrEmpty(result) ? new XElement("Pending") : XElement.Parse(result);
        }

        private void InvestigationsPendingsBodyFilling()
        {
            _viewModel._InvestigationsbodyDataSource.Clear();
            _viewModel.FillRows(GetPendingsXElement(MenuItemId.HSPInvestigations), _viewModel._InvestigationsbodyDataSource, () => new HSPFinalBillInvestigationsBodyData(_viewModel));
            _viewModel.UpdateInvestigationsFooterData();
        }

        private void MedicinesPendingsBodyFilling()
        {
            _viewModel._medicinesbodyDataSource.Clear();
            _viewModel.FillRows(GetPendingsXElement(MenuItemId.HospitalMedicineSales), _viewModel._medicinesbodyDataSource, () => new HSPFinalBillMedicinesBodyData(_viewModel));
        }

        private void ServicesPendingsBodyFilling()
        {
            _viewModel._servicesbodyDataSource.Clear();
            _viewModel.FillRows(GetPendingsXElement(MenuItemId.HSPOtherServices), _viewModel._servicesbodyDataSource, () => new HSPFinalBillOtherServicesBodyData(_viewModel));
            _viewModel.UpdateOtherServicesFooterData();
        }

        private void ChargesPendingBodyFilling()
        {
            _viewModel._roomChargesBodyDatasource.Clear();
            _viewModel.FillRows(GetPendingsXElement(MenuItemId.HSPIPRoomCheckIn), _viewModel._roomChargesBodyDatasource, () => new HSPFinalBillRoomChargesData(_viewModel));
            _viewModel.UpdateRoomChargesFooterData();
        }

        private void OperationsPendingsBodyFilling()
        {
            _viewModel._operationsbodyDataSource.Clear();
            _viewModel.FillRows(GetPendingsXElement(MenuItemId.HSPOperations), _viewModel._operationsbodyDataSource, () => new HSPFinalBillOtherServicesBodyData(_viewModel));
            _viewModel.UpdateOperationsReceiptsFooterData();
        }

        private void PatientReceiptsBodyFilling()
        {
            _viewModel._patientReceiptsbodyDataSource.Clear();
            _viewModel.FillRows(GetPendingsXElement(MenuItemId.PatientsReceipts_HSP_2830), _viewModel._patientReceiptsbodyDataSource, () => new HSPPatientReceiptsBodyData(_viewModel));
            _viewModel.UpdatePatientReceiptsFooterData();
        }

        private void MedicinesSummeryFilling()
        {
            _viewModel.UpdateMedicinesFooterData();
        }

        /// <summary>
        /// The patient's medicine returns, taken off the medicines in the summary.
        /// </summary>
        private void MedicinesReturnFillng()
        {
            List<HSPFinalBillMedicinesBodyData> returns = new List<HSPFinalBillMedicinesBodyData>();
            _viewModel.FillRows(GetPendingsXElement(MenuItemId.HospitalMedicineSalesReturnNew), returns, () => new HSPFinalBillMedicinesBodyData());
            _viewModel._summaryData.MedicinesReturn = returns.Sum(x => x.Net);
        }

        private void TotalPaidAmountOfPatient()
        {
            _viewModel.UpdatePatientReceiptsFooterData();
        }
        #endregion
    }
}
