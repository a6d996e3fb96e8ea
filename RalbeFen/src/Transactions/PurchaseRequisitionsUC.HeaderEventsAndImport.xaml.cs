/*
 * Handles the purchase requisition screen's header, ribbon, import and footer actions, all working
 * on the shared _viewModel header, body and charge data. Branch selection rebuilds the location,
 * storage bin and party lists, and location selection rebuilds the bins and pushes the location
 * into every body row. Import mode moves header fields into the grid, and Excel rows are read into
 * the body, which always ends with one blank entry row. The editMode, voucherNo and _voucherSeries
 * fields carry state between the view, manual-voucher and refresh paths, and the manual path
 * resets them when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using TextCompositionEventArgs = System.Windows.Input.TextCompositionEventArgs;
using UserControl = System.Windows.Controls.UserControl;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseRequisitionsUC.xaml
    /// </summary>
    public partial class PurchaseRequisitionsUC : UserControl, TalleTor.Rules.ITransaction
    {
        /// <summary>
        /// Rebuilds the body grid from an Excel range through ih, keeps only usable rows, adds a
        /// blank entry row, rebinds the grid and recalculates the footer. For example, if 5 rows
        /// are read and 2 of them have Qty 0, the grid shows 3 rows plus the blank one.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            // If nothing usable is read, this cleared collection stays in place, so the grid holds
            // only the blank row added below.
            _viewModel._bodyDataSource.Clear();
            // The importer receives this list, which holds the view model, together with a
            // template body row built on the same view model.
            var _objects = new List<object> { _viewModel };
            List<PurchaseVouchersBodyData> _list = new List<PurchaseVouchersBodyData>();
            // Two options pick one of four calls. ShowOnlySuppliersInPurchase limits accounts to
            // suppliers plus cash, bank and OD accounts instead of all parties.
            // EnableIntegratedInventory uses the purchase-accounts-with-inventory group instead of
            // the plain accounts group id.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    _list = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel), _objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    _list = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel), _objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.AccountsGroup)).Cast<PurchaseVouchersBodyData>().ToList();
                }
            }
            else
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    _list = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel), _objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    _list = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel), _objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.AccountsGroup)).Cast<PurchaseVouchersBodyData>().ToList();
                }
            }
            if (_list != null && _list.Count > 0)
            {
                // Rows whose product did not resolve (Id 0) or whose quantity is zero or negative
                // are dropped, and the result replaces the collection instance rather than filling
                // the old one.
                _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(_list.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            // The trailing blank row lets the user keep typing new lines after the imported ones.
            _viewModel._bodyDataSource.Add(new PurchaseVouchersBodyData(_viewModel));
            // The ItemsSource is cleared first so the grid rebinds even when _bodyDataSource was
            // replaced by a new collection.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        #region Ribben Methods
        /// <summary>
        /// Shows the voucher picker modally. OK loads the chosen voucher for viewing, and Close or
        /// Cancel refreshes the screen instead.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow _ntw = new NewEditTransactionWindow(_fmData);
            _ntw.txtVoucherNo.Focus();
            _ntw.cwin.ShowDialog();
            if (_ntw.cwin.OKClicked)
            {
                ViewMechanism(_ntw.VoucherSeries, _ntw.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Acts only when both a positive voucher number and a non-empty series are given, and
        /// otherwise does nothing. A non-empty result from EditProcess means the voucher loaded, so
        /// the screen leaves edit mode and the session is marked as viewing. An empty result
        /// refreshes the screen.
        /// </summary>
        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string GetData = EditProcess(editVoucherSeries, editVoucherNo);
                // The series display is refreshed from LastVNo whether or not the load succeeded.
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(GetData))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        /// <summary>
        /// A voucher open for editing is cleared first, so the manual number applies to a fresh
        /// entry. The return value is 1 on every path.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Builds the voucher series from the menu item, date, branch and executive series text,
        /// then asks ch for a manual number. On Save or Print, the chosen number and series are
        /// copied into both the header and the local fields before saving or printing. The results
        /// of SaveTransaction and PrintTransaction are not checked here.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);

            ManualVoucherNoData manualVoucherNoData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (manualVoucherNoData.saveClicked || manualVoucherNoData.printClicked)
            {
                _viewModel._headerData.VoucherNo = manualVoucherNoData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manualVoucherNoData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualVoucherNoData.VoucherSeries;
                
                // ManualVoucher is set to 1 only for the save or print call below, and only when a
                // positive number came back from the dialog.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manualVoucherNoData.saveClicked)
                    {
                        int i = SaveTransaction();
                    }
                    else if (manualVoucherNoData.printClicked)
                    {
                        bool flag = PrintTransaction();
                    }
                }
            }
            // These resets run on every exit, including a cancelled dialog, so the screen never
            // remains flagged as manual or tied to that number.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        #endregion

        #region HeaderCommonMethods
        /// <summary>
        /// A zero exchange rate left in the field falls back to 1 when focus leaves it. For
        /// example, 0 becomes 1 while 0.5 stays as entered.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }
        #endregion

        #region Common Events
        /// <summary>
        /// Runs only when party-wise tax classes are enabled and a real party (Id &gt; 0) is
        /// selected. The party's preferred tax class is used if it appears in TaxClassList.
        /// Otherwise the configured default TaxClassForConfiguration is applied.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnablePartyWiseTaxClassesInPurchase)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    AccountPreferencesData accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);
                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {
                        // Matching by Id against TaxClassList makes the header hold the list's own
                        // instance, which lets the tax class combo recognise it as an item.
                        List<CommonMstData> taxClass = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList();
                        if (taxClass != null && taxClass.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = taxClass[0];
                        }
                        else
                        {
                            _viewModel._headerData.TaxClass = null;
                            _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                        }
                    }
                    else
                    {
                        _viewModel._headerData.TaxClass = null;
                        _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                    }
                }
            }
        }

        /// <summary>
        /// The current attachments are passed into the helper, and whatever it returns replaces
        /// them.
        /// </summary>
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }
        #endregion

        #region Importing
        /// <summary>
        /// Runs only when the bound Import value is already 1. It clears the body, leaves edit
        /// mode, moves header fields into the grid, collapses them in the header, and sizes the
        /// layout by the header controls that remain visible. It then shows the sample-file and
        /// browse buttons.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                //Find Number of Visible Columns
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                // Counts the header children still visible after collapsing. For example, 3
                // visible controls pass 3 to the layout adjustment.
                int visibleCols = 0;
                foreach (UIElement item in wpHeader.Children)
                {
                    if (item.Visibility == Visibility.Visible)
                    {
                        visibleCols = ++visibleCols;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(visibleCols);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Unchecking refreshes the screen, but only once the bound Import value has returned to 0.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Writes a sample import file based on the columns in svDataGrid, under the given title.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile gsf = new GenerateSampleFile();
            gsf.GenerateMastersSampleFileForTransactions(svDataGrid, "Purchase Requisitions Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }
        #endregion

        #region New Header Properties

        #region Branch
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Type-ahead filtering of the branch combo against BranchList is delegated to ch.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation in the branch combo is delegated to ch.
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch, 0);
        }

        /// <summary>
        /// A new branch reloads its locations, or empties the list when no branch is set, and then
        /// recomputes the storage bins from the current location. When branch-wise financial
        /// accounts are enabled, the party list is rebuilt for the branch, and in import mode the
        /// branch is also passed to ch.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;

            GetStorageBinsList();

            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                // The account group follows the same supplier-only rule used for import and for
                // party type-ahead.
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;
                if (_viewModel._headerData.Import == 1)
                {
                    ch.SetBranchWhenImporting(_viewModel._headerData.Branch);
                }
            }
        }
        #endregion

        #region Location
        /// <summary>
        /// Storage bins load from ch by location id only when both a branch and a location with
        /// positive ids are set. Otherwise the list is emptied. Either way, the combo is rebound to
        /// the result.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// A real location is copied onto every body row, the trailing blank row included, so new
        /// lines inherit it. Clearing the location only rebinds the location combo. The storage
        /// bins are recomputed in both cases.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (PurchaseVouchersBodyData _pvbd in _viewModel._bodyDataSource)
                {
                    _pvbd.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }

            GetStorageBinsList();
        }
        #endregion

        #region ConsignmentNo
        /// <summary>
        /// Requires at least one of consignment number, the two ratios, rack or style number in the
        /// header, and shows a message otherwise. Each set header value is copied only into rows
        /// that have a product and an empty or zero value for that field. For example, with header
        /// consignment "C1", a row with an empty consignment gets "C1", a row holding "C9" keeps
        /// it, and the blank row (product Id 0) is skipped.
        /// </summary>
        private void btnConsignmentNoFill_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo) || _viewModel._headerData.RatioWithVAT > 0 || _viewModel._headerData.RatioWithoutVAT > 0 || (_viewModel._headerData.Rack!=null && _viewModel._headerData.Rack.Id>0) || !string.IsNullOrEmpty(_viewModel._headerData.StyleNo))
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    // Select is lazy, so the assignments inside each lambda happen only when
                    // ToList enumerates the rows.
                    List<PurchaseVouchersBodyData> _cnList = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.ConsignmentNo) && !string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo)).Select(x =>
                    {
                        x.ConsignmentNo = _viewModel._headerData.ConsignmentNo;
                        return x;
                    }).ToList();
                    // The test reads RatioWithVAT while the value is written through
                    // EditRatioWithVAT, and the same pattern applies to the ratio without VAT
                    // below.
                    List<PurchaseVouchersBodyData> _ratioWithVATList = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.RatioWithVAT == 0 && _viewModel._headerData.RatioWithVAT > 0).Select(x =>
                    {
                        x.EditRatioWithVAT = _viewModel._headerData.RatioWithVAT;
                        return x;
                    }).ToList();
                    List<PurchaseVouchersBodyData> _ratioWithoutVATList = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.RatioWithoutVAT == 0 && _viewModel._headerData.RatioWithoutVAT > 0).Select(x =>
                    {
                        x.EditRatioWithoutVAT = _viewModel._headerData.RatioWithoutVAT;
                        return x;
                    }).ToList();
                    List<PurchaseVouchersBodyData> _rackList = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Rack.Id == 0 && _viewModel._headerData.Rack != null && _viewModel._headerData.Rack.Id>0).Select(x =>
                    {
                        x.Rack = _viewModel._headerData.Rack;
                        return x;
                    }).ToList();
                    List<PurchaseVouchersBodyData> _styleNoList = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.StyleNo) && !string.IsNullOrEmpty(_viewModel._headerData.StyleNo)).Select(x =>
                    {
                        x.StyleNo = _viewModel._headerData.StyleNo;
                        return x;
                    }).ToList();
                }
            }
            else
            {
                msh.MessageBox(MessageType.MessageBox, "Please enter Consignment No / Ratio With VAT / Ratio WithOut VAT / Rack / Style No");
            }
        }
        #endregion

        #region Header Common Events

        #region Dates
        /// <summary>
        /// Return moves focus to the next header control, or on to the body grid, through ch.
        /// </summary>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }
        #endregion

        #region Name
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A carriage return is kept out of the type-ahead, so Enter does not trigger party
            // filtering. Other text filters within the supplier-only or all-parties group for the
            // current branch.
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
                }
            }
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling uses the same account group choice and branch as the text input
            // handler, so both see the same party set.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up handling for the party combo is delegated to ch.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion
        #endregion

        #endregion

        #region Footer Methods
        /// <summary>
        /// Opens the charges and deductions dialog with the header exchange rate, date, tax class,
        /// COTQ and the footer quantity. Existing charges are recalculated for the total quantity
        /// and preloaded into the dialog. After OK, the charges are replaced only if the dialog
        /// validates, but the summary is recalculated whenever OK is pressed.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC purchaseCDUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1", _viewModel._footerData.Qty, _viewModel._headerData.COTQ);
            CustomWindow purchaseChargesDeductionsWindow = new CustomWindow(purchaseCDUC, "Ok", "Close", "Charges Deductions");
            purchaseChargesDeductionsWindow.Width = 900;
            purchaseChargesDeductionsWindow.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                _viewModel.SetChargesValueBasedOnTotalQty();
                purchaseCDUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                // Rebinding through null makes the dialog grid show the preloaded collection.
                purchaseCDUC.dgBody.ItemsSource = null;
                purchaseCDUC.dgBody.ItemsSource = purchaseCDUC._chargesDeductionDataSource;
            }
            purchaseChargesDeductionsWindow.ShowDialog();
            if (purchaseChargesDeductionsWindow.OKClicked)
            {
                if (purchaseCDUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = purchaseCDUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }
        #endregion

        #region Other Screen Events
        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            // Opens the search panel.
            SearchPanel();
        }
        #endregion
    }
}
