using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// The supermarket goods receipt's fields, constructor and the members its other pieces and its
    /// view (SMGoodsReceiptsUC.xaml) call, as the supermarket purchase voucher does them; the data
    /// lives in SMPurchaseViewModel (piece .3).
    /// </summary>
    public partial class SMGoodsReceiptsUC
    {
        FusilMenuItemData _fmData;
        int voucherNo = 0, editedVoucherNo = 0, barcodeInstNo = 0;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false, reprintDone = false, deleteDone = false, sendSMS = false, sendEmail = false, isBarcodeGenerate = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        ListHelper lh;
        ImportHelper ih;
        DataConnHelper dch;
        ConfigurationHelper ch;
        SMTransactionHelper sth;
        VoucherSeriesNoDisplayHelper vsnd;
        MSGHelper msh;

        public SMGoodsReceiptsUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            lh = new ListHelper();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            sth = new SMTransactionHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            msh = new MSGHelper();
            _viewModel = new SMPurchaseViewModel(_fmData.MenuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.branch, MasterType.master);
            comboBranch.ItemsSource = _viewModel.BranchList;
            _viewModel.LocationList = lh.GetCommonMstDataList(MstTypeId.location);
            comboLocation.ItemsSource = _viewModel.LocationList;
            _viewModel.StorageBinList = lh.GetCommonMstDataList(MstTypeId.storage);
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.account, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.purchaseAccount, MasterType.account, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            _viewModel.TaxClassList = lh.GetCommonMstDataList(MstTypeId.taxClass);
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;

            XElement config = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (config != null && config.Attribute("SendSMS") != null)
                sendSMS = Convert.ToBoolean(Convert.ToInt32(config.Attribute("SendSMS").Value));
            if (config != null && config.Attribute("SendEmail") != null)
                sendEmail = Convert.ToBoolean(Convert.ToInt32(config.Attribute("SendEmail").Value));
            XElement header = config == null ? null : config.Element("Header");
            ch.GetMasterNameAndConfigValuesAfterConfiguration(header == null ? new List<XElement>() : header.Elements().ToList(), _viewModel._headerData, wpHeader);
            ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, config == null ? null : config.Element("Body"), ref userRequiredBodyDict);

            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            comboBranch.SelectionChanged += (s, e) =>
            {
                _viewModel.LocationList = _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 ? ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id) : new List<CommonMstData>();
                comboLocation.ItemsSource = _viewModel.LocationList;
            };
            comboLocation.SelectionChanged += (s, e) =>
            {
                if (_viewModel._headerData.Location != null)
                    comboStorageBin.ItemsSource = _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            };
            txtSKUPLUEANCode.KeyDown += txtSKUPLUEANCode_KeyDown;
            Loaded += (s, e) =>
            {
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                ch.ControlFocusApplying(wpHeader);
            };

            if (_fmData.CanSave == 0) spSave.Visibility = Visibility.Collapsed;
            if (_fmData.CanEdit == 0) spEditTransaction.Visibility = Visibility.Collapsed;
            if (_fmData.CanPrintDesign == 0) spPrintDesign.Visibility = Visibility.Collapsed;
            if (_fmData.CanPrint == 0) spPrint.Visibility = Visibility.Collapsed;
            if (_fmData.CanReprint == 0) spRePrint.Visibility = Visibility.Collapsed;
            if (_fmData.CanConfiguration == 0) spConfiguration.Visibility = Visibility.Collapsed;
            if (_fmData.CanDelete == 0) spDelete.Visibility = Visibility.Collapsed;
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblParty.TypeId = 5;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.purchaseAccount);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.taxClass);
        }

        /// <summary>The header's height by the number of visible header fields, as on the purchase voucher.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18)
                wpHeader.MaxHeight = 250d;
            else if (visibleColumnCount > 15)
                wpHeader.MaxHeight = 220d;
            else if (visibleColumnCount > 12)
                wpHeader.MaxHeight = 180d;
            else if (visibleColumnCount > 9)
                wpHeader.MaxHeight = 150d;
        }

        /// <summary>Enter on the code box takes the code's barcode row in the header's bin into the panel.</summary>
        private void txtSKUPLUEANCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            string code = txtSKUPLUEANCode.Text.Trim();
            XElement row = string.IsNullOrEmpty(code) ? null : sth.BarcodeDataAddedtoBodyByEnteringSerialNo(code, _viewModel._headerData.StorageBin, _fmData.MenuItemId);
            if (row == null || !row.HasAttributes)
            {
                msh.MessageBox(MessageType.Information, "Barcode does not exist.");
                txtSKUPLUEANCode.Text = string.Empty;
                return;
            }
            SMPurchaseBarcodePropertiesData data = _viewModel._barcodePrpertiesData;
            Func<string, decimal?> dec = name => row.Attribute(name) == null ? (decimal?)null : Convert.ToDecimal(row.Attribute(name).Value);
            data.Barcode = code;
            if (row.Attribute("ProductId") != null) data.Product = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ProductId").Value);
            if (row.Attribute("BaseUnitId") != null) data.Unit = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("BaseUnitId").Value);
            if (row.Attribute("ENCode") != null) data.ENCode = row.Attribute("ENCode").Value;
            if (row.Attribute("PLUCode") != null) data.PLUCode = row.Attribute("PLUCode").Value;
            data.BasicCost = dec("BasicCost") ?? data.BasicCost;
            data.MRP = dec("MRP") ?? data.MRP;
            data.SalesPrice = dec("SalesRate") ?? data.SalesPrice;
            data.WSPrice = dec("WSPrice") ?? data.WSPrice;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (TransSaveProcess())
                RefreshTransaction();
        }

        private void btnEditTransaction_Click(object sender, RoutedEventArgs e)
        {
            EditTransaction();
        }

        /// <summary>The body sheet (named as the grid) and the charges sheet ("dgBody1") of a workbook, as the purchase voucher imports them.</summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (string.IsNullOrEmpty(fileName))
                    return;
                Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                Microsoft.Office.Interop.Excel._Workbook workBook = excelApp.Workbooks.Open(fileName);
                foreach (Microsoft.Office.Interop.Excel._Worksheet ws in workBook.Worksheets)
                {
                    if (ws.Name == dgBody.Name)
                    {
                        List<SMPurchaseBodyData> rows = ih.GetDataFromExcelBranchWise(fileName, ws.UsedRange, dgBody, new SMPurchaseBodyData(_viewModel), new[] { _viewModel }, ws.Name, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.cmbParty)).Cast<SMPurchaseBodyData>().ToList();
                        _viewModel._bodyDataSource = new ObservableCollection<SMPurchaseBodyData>(rows.Where(x => x.Party.Id > 0 && x.Product.Id > 0 && x.Qty + x.FreeQty != 0).Select(ApplyHeaderContraAccount).ToList());
                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                        _viewModel.UpdateSummaryData();
                    }
                    else if (ws.Name == "dgBody1")
                    {
                        object[] defaults = { DateTime.Now, decimal.Zero, new CommonMstData(), string.Empty };
                        List<SMChargesAndDeductionsData> charges = ih.GetDataFromExcel(fileName, ws.UsedRange, GetSMChargesAndDeductionsUC().dgBody, new SMChargesAndDeductionsData(_viewModel._headerData.Date, decimal.One, _viewModel._headerData.TaxClass, "1"), defaults, ws.Name).Cast<SMChargesAndDeductionsData>().ToList();
                        _viewModel._chargesDeductionDataSource = new ObservableCollection<SMChargesAndDeductionsData>(charges.Select(ApplyHeaderToCharge).Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
                        _viewModel.UpdateChargedDeductionsSummary();
                    }
                }
                workBook.Close(false);
                excelApp.Quit();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
    }
}
