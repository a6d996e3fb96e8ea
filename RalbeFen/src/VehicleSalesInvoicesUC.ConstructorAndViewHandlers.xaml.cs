using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using RalbeFen.AutoModule;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
using VoucherDataHelper = TalleTor.Helpers.VoucherDataHelper;

namespace RalbeFen
{
    /// <summary>
    /// The vehicle sales invoice's fields, constructors and the members no other piece holds: the
    /// handlers its view wires (charges, payments, bills adjustment, pendings, hypothecation, INT,
    /// copy), the voucher display, the import's save XML (one invoice per group, as the view model
    /// writes the import's vouchers) and validation. The data lives in AutoSalesViewModel.
    /// </summary>
    public partial class VehicleSalesInvoicesUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private long _transId;
        public AutoSalesViewModel _viewModel;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        ImportHelper ih;
        MSGHelper msh;
        VoucherSeriesNoDisplayHelper vsnd;
        CSVFileCreationHelper csvh;
        ChassisNoSalesUC uc;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        int voucherNo = 0, editedVoucherNo = 0;
        bool editMode = false, isReposting = false, ordersDataFilled = false, deliveriesDataFilled = false, sendSMS = false;

        public VehicleSalesInvoicesUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            _viewModel = new AutoSalesViewModel(_menuItemId);
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            ih = new ImportHelper();
            msh = new MSGHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            csvh = new CSVFileCreationHelper();

            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            dgBody1.ItemsSource = _viewModel._autoBodyDataSource;
            dgFooter1.ItemsSource = _viewModel._autoFooterDataSource;

            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboFinancer.ItemsSource = _viewModel.FinancerAccountList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboVehicleGroup.ItemsSource = _viewModel.VehicleGroupList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            comboReason.ItemsSource = _viewModel.ReasonList;
            comboCostCenter.ItemsSource = _viewModel.CostCentreList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList = new TalleTor.Helpers.VoucherHelper().GetRoundoffTypeList();
            dgComboVehicleModel.ItemsSource = _viewModel.VehicleModelList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboVehicleType.ItemsSource = _viewModel.VehicleTypeList;
            _viewModel.ProductList = lh.GetTop50ItemMstDataList(MstTypeId.ProductMst);
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            SettingMstTypeIdsToCustomLabelsForConfiguration();
            SetColorToTheLastVoucherNo();
        }

        public VehicleSalesInvoicesUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        public void ViewTransaction()
        {
            EditTransaction();
        }

        public int ManualVoucherTransaction()
        {
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>The master type each header label opens in the configuration.</summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblParty.TypeId = 5;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.SaleTaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListNames);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.SalesVoucherTypes);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.SaleAgents);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.SaleTransporters);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblDivision.TypeId = Convert.ToInt32(MstTypeId.Divisions);
            lblRoundoffType.TypeId = 10;
        }

        /// <summary>The header grows with the number of fields left shown, as in the sales invoice.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18) wpHeader.MaxHeight = 250;
            else if (visibleColumnCount > 15) wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 12) wpHeader.MaxHeight = 180;
            else if (visibleColumnCount > 9) wpHeader.MaxHeight = 150;
        }

        /// <summary>
        /// One imported invoice: its voucher, the header of its first row, and its products,
        /// pendings, summary and pending balance, as the view model writes an imported voucher.
        /// </summary>
        private XElement GetXElementForSaveForImport(List<AutoSalesBodyData> filterList)
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText,
                filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, "", "", "", 0, _voucherSeries);
            return new XElement("Trans",
                ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, 0, 0, false, _viewModel._transId, 0),
                _viewModel.GetHeaderDataXElementForImportSave(filterList[0]),
                _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList),
                _viewModel.GetPendingBalanceDataXElementForImportSave(filterList),
                _viewModel.GetPendingSetoffDataXElementForImportSave(filterList),
                _viewModel.GetSummaryDataXElementForImportSave(filterList));
        }

        /// <summary>The imported rows need the header's branch, location and bin.</summary>
        private bool ImportValidation()
        {
            if (_viewModel._headerData.Branch.BaseData.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                return true;
            msh.MessageBox(MessageType.Information, "Please enter required fields in Header.");
            return false;
        }

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC cdUC = new ChargesDeductionsUC();
            CustomWindow cwin = new CustomWindow(cdUC, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                cdUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cdUC.dgBody.ItemsSource = cdUC._chargesDeductionDataSource;
            }
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                if (cdUC.Validation())
                    _viewModel._chargesDeductionDataSource = cdUC._chargesDeductionDataSource;
                _viewModel.UpdateFooterData();
            }
        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            PaymentsUC pUC = new PaymentsUC(1m);
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                pUC._paymentsDataSource = _viewModel._paymentsDataSource;
                pUC.dgBody.ItemsSource = pUC._paymentsDataSource;
            }
            pUC.cwin.ShowDialog();
            if (pUC.cwin.OKClicked)
            {
                if (pUC.Validation())
                    _viewModel._paymentsDataSource = pUC._paymentsDataSource;
                _viewModel.UpdateFooterData();
            }
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Branch.BaseData.Id <= 0 || _viewModel._headerData.Party.BaseData.Id <= 0 || _viewModel._headerData.Currency.Id <= 0)
            {
                msh.MessageBox(MessageType.Error, "Please Select Branch, Party and Currency.");
                return;
            }
            XElement input = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch.BaseData, _viewModel._headerData.Party.BaseData, PendingType.SalesInvoice, _viewModel._headerData.Currency, false);
            BillsAdjustment billsAdjustment = new BillsAdjustment(input, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, editMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
            billsAdjustment.cwin.ShowDialog();
            if (billsAdjustment.cwin.OKClicked)
            {
                _viewModel._billsAdjustmentsDataSource = billsAdjustment._viewModel._billsAdjustmentsDataSource;
                _viewModel.UpdateFooterData();
            }
        }

        /// <summary>INT: vouchers imported from a mapped file (Browse MF), shown as the import is.</summary>
        private void chbxINT_Checked(object sender, RoutedEventArgs e)
        {
            btnBrowseMF.Visibility = Visibility.Visible;
        }

        private void chbxINT_Unchecked(object sender, RoutedEventArgs e)
        {
            btnBrowseMF.Visibility = Visibility.Collapsed;
            RefreshTransaction();
        }

        /// <summary>A hypothecated sale shows the financer and the financer's and customer's amounts.</summary>
        private void chbxHypothecation_Checked(object sender, RoutedEventArgs e)
        {
            spFinancer.Visibility = spFinancerAmount.Visibility = spCustomerAmount.Visibility = Visibility.Visible;
        }

        private void chbxHypothecation_Unchecked(object sender, RoutedEventArgs e)
        {
            spFinancer.Visibility = spFinancerAmount.Visibility = spCustomerAmount.Visibility = Visibility.Collapsed;
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.MstBranches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branches);
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.MstGroupAccounting, sender as ComboBox, e, _viewModel.PartyList, MasterType.Masters);
        }

        private void comboFinancer_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.MstGroupAccounting, sender as ComboBox, e, _viewModel.FinancerAccountList, MasterType.Masters);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.MstGroupAccounting, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Masters);
        }

        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PrivoLia.PendingType.SalesOrderToInvoice, _menuItemId);
        }

        private void btnPendingDeliveries_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PrivoLia.PendingType.DeliveryNoteToInvoice, _menuItemId);
        }

        /// <summary>The voucher typed in the copy box is loaded as a new voucher (its number and edit state dropped).</summary>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            string[] vsvn = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text);
            int copyVoucherNo;
            if (vsvn.Length > 1 && int.TryParse(vsvn[1], out copyVoucherNo) && !string.IsNullOrEmpty(DoEditMechanism(vsvn[0], copyVoucherNo)))
            {
                editMode = false;
                editedVoucherNo = 0;
                _viewModel._transId = 0;
                SetColorToTheLastVoucherNo();
            }
        }

        /// <summary>The products grid's picker lists the view model's products; a loaded line keeps its product in the list (as the job card invoice's picker does).</summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            AutoProductsBodyData data = cb.DataContext as AutoProductsBodyData;
            if (data != null)
                ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.Product, _viewModel.ProductList, _viewModel.ProductList);
        }

        /// <summary>A vehicle line's sales account is one of the revenue accounts the header's contra account comes from.</summary>
        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            ((ComboBox)sender).ItemsSource = _viewModel.ContraAccountList;
        }

        private void Column_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null)
                txt.SelectAll();
        }
        /// <summary>
        /// With the showroom-to-service integration each sold chassis becomes a vehicle master (under
        /// the header's vehicle group, named by its temporary registration no, else its chassis no),
        /// saved as the vehicle master screen saves a new one.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            VehicleCreationViewModel vm = new VehicleCreationViewModel();
            foreach (AutoSalesBodyData rowvalues in _viewModel._bodyDataSource)
            {
                foreach (PrivoLia.ChassisData row in rowvalues.ChassisDataSource)
                {
                    VehicleMstData data = vm._vehicleMstData;
                    data.BaseData.Id = ch.GetMasterId();
                    data.BaseData.TypeId = Convert.ToInt32(MstTypeId.Vehicle);
                    data.BaseData.ParentId = _viewModel._headerData.VehicleGroup.Id;
                    data.BaseData.Name = string.IsNullOrEmpty(row.TemporaryRegNo) ? row.ChassisNo : row.TemporaryRegNo;
                    data.VehicleData.ChassisNo = row.ChassisNo;
                    dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSave.ToString(), vm.PrepareVehicleMstDataXElement(), TransType.Insert.ToString());
                }
            }
        }
    }
}
