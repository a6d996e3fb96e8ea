using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The medicines purchase voucher's fields, its construction and the members its other pieces
    /// call and no piece holds, done as the purchase voucher (Transactions/PurchaseVouchersUC) does them.
    /// </summary>
    public partial class HSPMedicinesPurchaseVouchersUC
    {
        LandevelMenuItemData _fmData;
        public HSPMedicinesPurchaseVouchersViewModel _viewModel;
        long pluMaxInstNo;
        int _menuItemId, voucherNo, editedVoucherNo, barcodeInstNo, currentDisplayIndex = -1, headerVisibleFieldsCount;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode, atEditMode, constructorOpen, editTransactionFromReport, isAgainstTransaction, isBarcodeGenerate, isReposting;
        bool isParty, isPartyAlias, isPartyAliasCode, ordersDataFilled, materialReceiptsDataFilled, sendEmail, sendSMS, StopDisplayIndexChanging;
        decimal editedFooterBalance;
        XElement screenConfigXElement;
        List<ProductBalancesData> oldProductQtyListForEdit;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<SplitableBarcodeConfigurationData> sbConfigList = new List<SplitableBarcodeConfigurationData>();
        List<MedicineSalesMproductPanelBodyData> _mProductpanellist;
        List<MedicinesPurchaseVouchersBodyData> bsdFinalList = new List<MedicinesPurchaseVouchersBodyData>();
        ConfigurationHelper ch;
        DataConnHelper dch;
        ImportHelper ih;
        ListHelper lh;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        VoucherSeriesNoDisplayHelper vsnd;
        CommonHelper cmh;
        MasterPropertiesHelper _mph;
        BarcodesValidationHelper bvh;
        MedicinesEditBodyWindow editModifyUC;
        BarcodeGenerationUC uc;
        CustomWindow cwin, tempCWin;
        MBProductSizeDetailsForGarmentsAndFootwearUC tempMBUC;
        ProductSizeDetailsForFootWearUC tempFootWearUC;

        public HSPMedicinesPurchaseVouchersUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            ih = new ImportHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            abh = new AccountBarcodeHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            cmh = new CommonHelper();
            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            _viewModel = new HSPMedicinesPurchaseVouchersViewModel(_menuItemId, 0);
            constructorOpen = true;

            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpProductsDetails.DataContext = _viewModel._productDetailsData;
            wpSummary.DataContext = _viewModel._footerData;
            dgBody.DataContext = _viewModel;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboTransitBin.ItemsSource = _viewModel.TransitBinList;
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            SettingMstTypeIdsToCustomLabelsForConfiguration();
            ApplyingScreenConfiguration();

            // As on the purchase voucher: the change handlers are attached after the defaults are
            // set, so setting them raises no change logic.
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            comboPartyAliasCode.SelectionChanged += comboPartyAliasCode_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            comboProduct.SelectionChanged += comboProduct_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            Loaded += (s, e) => LoadingProcess();
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #region Edit

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked && editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
        }

        /// <summary>A voucher is edited when it is valid, not cancelled, no later document drew on its pendings and none of its barcodes were sold.</summary>
        private void EditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string vsn = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
            if (!ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Information, "Transaction '" + vsn + "' can not be edited");
            else if (!ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Information, "Transaction '" + vsn + "' is Cancelled");
            else if (ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _menuItemId) != 0)
                new GetLinkedTransactionWindowUC(vsn, true, _fmData.MenuItemId);
            else if (ValidationForAccountingInputQtyEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
        }

        /// <summary>Loads the voucher; when nothing comes back the edit window opens again.</summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            if (string.IsNullOrEmpty(EditProcess(voucherSeries_Edit, voucherNo_Edit)))
            {
                editMode = false;
                EditTransactionProcess();
            }
        }

        /// <summary>An edit is logged through spVoucherEditInsertion, then saved as a new voucher is, with the edited number.</summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
            int result = Convert.ToInt32(SaveMechanism());
            if (result > 0)
                SetColorToTheLastVoucherNo();
            return result;
        }

        #endregion

        #region Import

        private bool ImportValidation()
        {
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id <= 0 || _viewModel._headerData.Location.Id <= 0 || _viewModel._headerData.StorageBin.Id <= 0)
            {
                msh.MessageBox(MessageType.Info, "Please enter required fields in Header.");
                return false;
            }
            if (_viewModel._bodyDataSource.Count < 2)
            {
                msh.MessageBox(MessageType.Info, "Please enter at least one row in body.");
                return false;
            }
            // The last row is the entry row and is not checked.
            if (_viewModel._bodyDataSource.Take(_viewModel._bodyDataSource.Count - 1).Any(x => x.Party.Id <= 0 || x.Product.Id <= 0 || x.Qty <= 0 || x.ContraAccount.Id <= 0))
            {
                msh.MessageBox(MessageType.Info, "Please enter required fields in body.");
                return false;
            }
            return true;
        }

        /// <summary>Rows with the same date, party, bill reference and executive form one voucher, each saved as the purchase voucher's import does.</summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool saved = false;
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            foreach (var group in _viewModel._bodyDataSource.GroupBy(x => new { x.Date.Date, party = x.Party.Id, x.RefBillNo, executive = x.Executive.Id }).ToList())
            {
                List<MedicinesPurchaseVouchersBodyData> filterList = group.ToList();
                MedicinesPurchaseVouchersBodyData first = filterList[0];
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, first.Date, _viewModel._headerData.Branch.VoucherSeriesText, first.Party.VoucherSeriesText,
                    first.Executive.VoucherSeriesText, first.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
                List<ChargesDeductionData> charges = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo == first.RefBillNo).ToList();
                XElement trans = new XElement("Trans",
                    ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, false, _viewModel._transId, _viewModel._headerData.ManualVoucher),
                    _viewModel.GetHeaderDataXElementForImportSave(first), _viewModel.GetInfoDataXElementForImport(first), _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList),
                    _viewModel.GetPendingBalanceDataXElementForFormsForImport(first), _viewModel.GetPendingSetoffDataXElementForImportSave(filterList),
                    _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList), _viewModel.GetStockValuationDataXElementRowWiseForInputForImportSave(filterList),
                    _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList), _viewModel.GetSummaryDataXElementForImportSave(filterList),
                    new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, charges),
                    _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList, charges, _viewModel._paymentsDataSource.Where(x => x.RefBillNo == first.RefBillNo && x.Account.Id > 0).ToList()));
                if (LoginUserOptions.EnableRMA)
                    trans.Add(_viewModel.GetAccountingBarcodesDataXElementRowWiseForImportSave(filterList), _viewModel.GetBarcodeAttributesDataXElementForImporting(filterList),
                        _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPVImport(filterList));
                saved = int.TryParse(dch.GetResultFromDataBase(SPName.TransSave.ToString(), trans, TransType.Transaction.ToString()), out voucherNo) && voucherNo > 0;
                if (!saved)
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                    return false;
                }
                _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            return saved;
        }

        #endregion

        #region Branch stock distribution

        /// <summary>Each target branch's rows are saved as one stock transfer pointing back to this purchase; the saved rows go to bsdFinalList for printing.</summary>
        private void SaveMechanismForBranchStockDistribution(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            bsdFinalList.Clear();
            long pvTransId = _viewModel._transId;
            foreach (var branchRows in filterList.GroupBy(x => x.ToBranch.Id))
            {
                List<MedicinesPurchaseVouchersBodyData> finalList = branchRows.ToList();
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string stbVoucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.StockTransfers), _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                    string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
                XElement trans = new XElement("Trans",
                    ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.StockTransfers), stbVoucherSeries, 0, 0, false, _viewModel._transId, 0),
                    _viewModel.GetHeaderDataXElementForStockTransferToBranch(finalList, pvTransId), _viewModel.GetProductsDataXElementRowWiseForStockTransfers(finalList),
                    _viewModel.GetPendingDataXElementForSTB(PendingType.StockTransfer, finalList), _viewModel.GetStockLedgerDataXElementRowWiseForOutputSTB(finalList),
                    _viewModel.GetStockValuationDataXElementRowWiseForOutputSTB(finalList));
                if (LoginUserOptions.EnableRMA)
                    trans.Add(_viewModel.GetProductsBarcodeSalesDataXElementRowWiseForSTB(finalList));
                if (int.TryParse(dch.GetResultFromDataBase(SPName.TransInit.ToString(), trans, TalleTor.LandevelEnums.TransType.Transactions.ToString()), out int stbVoucherNo) && stbVoucherNo > 0)
                {
                    finalList.ForEach(x => { x.VoucherSeries = stbVoucherSeries; x.VoucherNo = stbVoucherNo; });
                    bsdFinalList.AddRange(finalList);
                }
            }
        }

        #endregion

        #region Size windows

        /// <summary>Medicines without a manual barcode: the product details are added through the size window.</summary>
        private void GenerateClickButtonProcessForRetail()
        {
            if (_viewModel._productDetailsData.Product != null && _viewModel._productDetailsData.Product.Id > 0)
                ProductDetailsForFootWearWindow();
            else
                msh.MessageBox(MessageType.Information, "Please select product.");
        }

        /// <summary>Each size column's positive quantity of each row of the size window (but its last) becomes one body row.</summary>
        private void AddingProductDetailsDatatoBodyForFootwear(ObservableCollection<ProductDetailsFootWearBodyData> bodyList)
        {
            foreach (EntryDataGridQtyColumn column in tempFootWearUC.dgBody.Columns.OfType<EntryDataGridQtyColumn>().Where(x => x.SortMemberPath.Contains("SizeQty")))
            {
                foreach (ProductDetailsFootWearBodyData item in bodyList.Take(bodyList.Count - 1))
                {
                    decimal qty = tempFootWearUC.GetCellValue(column, item);
                    if (qty <= 0)
                        continue;
                    MedicinesPurchaseVouchersBodyData row = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                    row.Product = item.Product;
                    row.Brand = item.Brand;
                    row.Category = item.Category;
                    row.SubCategory = item.SubCategory;
                    row.Type = item.Type;
                    row.SubType = item.SubType;
                    row.Style = item.Style;
                    row.Variant = item.Variant;
                    row.Color = item.Color;
                    if (column.Tag is CommonMstData size)
                        row.Size = size;
                    row.Qty = qty;
                    row.Rate = item.PurchaseRate;
                    row.MRP = item.MRP;
                    row.SalesRate = item.SalesRate;
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
        }

        #endregion
    }
}
