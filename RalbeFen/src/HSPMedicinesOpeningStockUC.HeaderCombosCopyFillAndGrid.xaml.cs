/*
 * Runs the medicine opening stock screen's body grid and header: importing rows from an Excel
 * range, filling in missing product types, opening a voucher to view, saving or printing under a
 * manual voucher number, copying another voucher's data in, and pushing header values down to
 * rows. The header combos form a chain: a branch change reloads locations, then storage bins for
 * the current location, and optionally branch-wise account lists. All handlers share the view
 * model's header data and body collection, plus the editMode and voucherNo fields, which several
 * flows reset. The body keeps a blank row at its end for new entry.
 */
#region NameSpaces

using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using RalbeFen.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.XPath;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;
using IsNo = TalleTor.FusilEnums.YesNo;

#endregion



namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesOpeningStockUC.xaml
    /// </summary>
    public partial class HSPMedicinesOpeningStockUC : UserControl, ITransaction

    {
        /// <summary>
        /// Rebuilds the body from a sheet. It pauses FetchMRP and FillSR, reads rows through the
        /// import helper, keeps only rows with a product and a positive quantity, and then restores
        /// the flags. If any row survives, it fills product types that are still unset. Last, it
        /// appends a blank row, rebinds the grid and recalculates the footer. The result is always
        /// at least one row, even when the sheet yields nothing.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            // Clearing the current collection empties the grid at once; the collection is replaced
            // further down in any case.
            _viewModel._bodyDataSource.Clear();
            List<MedicinesOpeningStockBodyData> dataSource = new List<MedicinesOpeningStockBodyData>();
            // This blank row is always added last, after the imported rows, so the grid keeps an
            // empty entry row even when nothing was imported.
            MedicinesOpeningStockBodyData dummyData = new MedicinesOpeningStockBodyData(new HSPMedicinesOpeningStockViewModel(_fmData.MenuItemId));

            #region Common Events Disable During Importing

            // The original values are kept here so that both flags can be set back after the
            // import, whichever path it takes.
            bool tempFetchMRP = _viewModel._headerData.FetchMRP;
            bool tempFillSR = _viewModel._headerData.FillSR;
            _viewModel._headerData.FetchMRP = false;
            _viewModel._headerData.FillSR = false;

            #endregion Common Events Disable During Importing

            // The four calls differ only in their last two arguments. ShowOnlySuppliersInPurchase
            // chooses the supplier group or the wider parties group, each with cash, bank and OD
            // accounts. EnableIntegratedInventory chooses the purchase-with-inventory group or the
            // single purchase accounts type id.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    dataSource = (ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new MedicinesOpeningStockBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<MedicinesOpeningStockBodyData>()).ToList<MedicinesOpeningStockBodyData>();
                }
                else
                {
                    dataSource = (ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new MedicinesOpeningStockBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, (int)MstTypeId.MS_PURCHASE_ACCOUNTS).Cast<MedicinesOpeningStockBodyData>()).ToList<MedicinesOpeningStockBodyData>();
                }
            }
            else
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    dataSource = (ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new MedicinesOpeningStockBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<MedicinesOpeningStockBodyData>()).ToList<MedicinesOpeningStockBodyData>();
                }
                else
                {
                    dataSource = (ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new MedicinesOpeningStockBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (int)MstTypeId.MS_PURCHASE_ACCOUNTS).Cast<MedicinesOpeningStockBodyData>()).ToList<MedicinesOpeningStockBodyData>();
                }
            }

            if (dataSource != null && dataSource.Count > 0)
            {
                // Rows without a product id or with a quantity of zero or less are dropped; for
                // example, a sheet row with product 12 and Qty 0 is discarded. A new collection is
                // assigned here, so the grid has to be rebound at the end.
                _viewModel._bodyDataSource = new ObservableCollection<MedicinesOpeningStockBodyData>((((dataSource.Where(x => x.Product.Id > 0 && x.Qty > 0)).ToList<MedicinesOpeningStockBodyData>()).ToList<MedicinesOpeningStockBodyData>()));

                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {

                    #region Common Events Enable After Importing

                    // The saved FetchMRP and FillSR values are put back here, before the type lookup,
                    // when at least one row survives the filter; otherwise they are put back below.
                    _viewModel._headerData.FetchMRP = tempFetchMRP;
                    _viewModel._headerData.FillSR = tempFillSR;

                    #endregion Common Events Enable After Importing

                    // Runs only after the flags are back on and only when there are rows, so the
                    // type lookup sees the filtered collection.
                    GetProductTypeData();
                }
            }
            // These assignments run on every path, which covers imports where no row passed the
            // filter; on the other path they repeat the earlier restore.
            _viewModel._headerData.FetchMRP = tempFetchMRP;
            _viewModel._headerData.FillSR = tempFillSR;
            _viewModel._bodyDataSource.Add(dummyData);
            // Setting the source to null first makes the grid drop its old binding before it takes
            // the new collection instance.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Fills the Type of each body row whose Type.Id is 0. It sends the distinct product ids of
        /// those rows to a stored procedure as XML. Then, for each returned ProductId/ProductTypeId
        /// pair, it loads the type master and assigns it to the matching rows. Rows that already
        /// have a type are never changed. An empty reply, or a reply with no elements, leaves all
        /// rows as they were.
        /// </summary>
        private void GetProductTypeData()
        {
            List<long> doctorsIdsList = (from x in _viewModel._bodyDataSource where x.Type.Id.Equals(0) select x.Product.Id).Distinct().ToList();

            if (doctorsIdsList != null && doctorsIdsList.Count() > 0)
            {
                // The request has the form Mst TypeId=MS_REGISTER, with one MstData child per
                // product carrying a ProductId attribute.
                XElement xml = new XElement("Mst",
                                      new XAttribute("TypeId", (int)MstTypeId.MS_REGISTER)
                                      );

                foreach (long id in doctorsIdsList)
                {
                    xml.Add(
                            new XElement("MstData",
                            new XAttribute("ProductId", id)
                            ));
                }

                string outString = dch.GetResultFromDataBase((SPName.SP_Hsp_GetProductTypeData).ToString(), xml, (TransType.Load).ToString());
                if (!string.IsNullOrEmpty(outString))
                {
                    XElement result = cmh.ConvertStringToXElement(outString);
                    if (result != null && result.HasElements)
                    {
                        foreach (XElement xele in result.Elements())
                        {
                            // Reply elements that lack either attribute are skipped. A type lookup
                            // that returns null or an Id of 0 is ignored too.
                            if (xele.Attribute("ProductId") != null && xele.Attribute("ProductTypeId") != null)
                            {
                                CommonMstData productType = new ListHelper().GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductTypeId").Value);
                                // Select is used here only for its side effect, and ToList forces
                                // it to run; without ToList the deferred query would never assign
                                // the type.
                                if (productType != null && productType.Id > 0)
                                    (from x in _viewModel._bodyDataSource where x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && x.Type.Id.Equals(0) select x).Select(x => { x.Type = productType; return x; }).ToList();
                            }
                        }
                    }
                }
            }
        }

        #region Transaction Process

        /// <summary>
        /// Shows the view dialog modally. OK loads the chosen series and number for viewing; any
        /// other close resets the screen through RefreshTransaction.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow vtw = new NewEditTransactionWindow(_fmData, "View Transaction");
            vtw.txtVoucherNo.Focus();
            vtw.cwin.ShowDialog();

            if (vtw.cwin.OKClicked)
            {
                this.ViewMechanism(vtw.VoucherSeries, vtw.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Does nothing unless the number is positive and the series is non-empty. It loads the
        /// voucher through EditProcess and hides the barcode button. A non-empty result marks the
        /// screen as a view, not an edit, and sets the session's view flag. An empty result resets
        /// the screen.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                btnBarcode.Visibility = Visibility.Collapsed;
                string editString = this.EditProcess(viewVoucherSeries, viewVoucherNo);

                // This runs before the load result is checked, so the last-voucher display is
                // updated even when the load fails.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)UMVoucherSeriesTypeId.ViewTransaction);

                if (!string.IsNullOrEmpty(editString))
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
        /// If a voucher was open for editing, the screen is cleared and taken out of edit mode
        /// first, so the manual number applies to a new entry. The return value is always 1.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            #region Refreshing Transaction If Edit Process Dome

            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            #endregion Refreshing Transaction If Edit Process Dome

            ManuVoucherProcess();

            return 1;
        }

        /// <summary>
        /// Builds the advanced voucher series from the date and the branch, executive and voucher
        /// type texts, then opens the manual voucher dialog. Save or print runs only if the dialog
        /// returns save or print and a number above zero. ManualVoucher is 1 only during that call.
        /// ManualVoucher, voucherNo and editMode are reset on every way out. The save and print
        /// results are not used.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData manVNoData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            if (manVNoData.saveClicked || manVNoData.printClicked)
            {
                _viewModel._headerData.VoucherNo = manVNoData.VoucherNo;
                // The voucherNo field is kept in step with the header, since it is the value
                // checked next and reset to 0 at the end.
                voucherNo = _viewModel._headerData.VoucherNo;

                _voucherSeries = manVNoData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manVNoData.VoucherSeries;

                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;

                    if (manVNoData.saveClicked)
                    {
                        int result = SaveTransaction();
                    }
                    else if (manVNoData.printClicked)
                    {
                        bool result = PrintTransaction();
                    }
                }
            }

            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #endregion Transaction Process

        #region Header Control Events

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BranchComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// Locations are loaded for the selected branch, or set to an empty list when no branch is
        /// chosen. Storage bins are reloaded afterwards because they depend on the location. When
        /// branch-wise financial accounts are enabled, the cash account list and the contra account
        /// list are also reloaded for the branch.
        /// </summary>
        private void BranchComboBoxSelectionChangedProcess()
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
                _viewModel.AccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CashAccountsGroup, MasterType.SingleRecord, _viewModel._headerData.Branch);
                comboAccount.ItemsSource = _viewModel.AccountList;

                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch((MstTypeId.MS_CONTRA_PARTIES), MasterType.SingleRecord, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text is matched against the loaded branch list through the shared combo
            // helper.
            ch.comboCommonMstPreviewTextInput(MstTypeId.MST_BRANCH, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.MST_BRANCH, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch, 0);
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }

        /// <summary>
        /// Called after both branch and location changes. Bins are fetched by location id alone,
        /// but only when a branch is also selected; otherwise the list is empty.
        /// </summary>
        private void GetStorageBinsList()
        {
            // Location is read without a null check here, so it is expected to be non-null.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// A selected executive is copied onto every body row, overwriting each row's own
        /// executive. When the executive is cleared, rows keep their values and only the grid
        /// column's combo list is rebound to the full executive list.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (var bodyItem in _viewModel._bodyDataSource)
                {
                    bodyItem.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        #endregion Header Control Events

        #region Common Events

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A rate left at zero, for example after the field is cleared, is changed to 1 when
            // focus leaves, so zero is never kept.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        #region Individual Bindings

        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The account combo searches the cash accounts group within the selected branch,
            // matching the list loaded on branch change.
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, _viewModel.AccountList, MasterType.SingleRecord, _viewModel._headerData.Branch);
        }

        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, _viewModel.AccountList, MasterType.SingleRecord, _viewModel._headerData.Branch);
        }

        private void comboAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.MS_CONTRA_PARTIES, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.SingleRecord, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key-down overload takes a list of type ids, so the single contra type id is
            // wrapped in a one-item list.
            List<int> mstTypeIds = new List<int>();
            mstTypeIds.Add((int)MstTypeId.MS_CONTRA_PARTIES);
            ch.comboCommonMstPreviewKeyDownForAuto(mstTypeIds, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.SingleRecord, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion Individual Bindings

        #endregion Common Events

        #region Copy Voucher Coding

        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            // Clearing editMode first means the copy step below always shows its clear-data prompt
            // when the grid has rows, instead of silently clearing them.
            editMode = false;
            ValidCopyVNo();
        }

        /// <summary>
        /// Splits the text into series and number. Blank text does nothing. An empty series, an
        /// empty number, or a number that cannot be converted each show a validation message. A
        /// missing second part or a value such as "A12" throws inside the try block and ends in the
        /// same message as an empty number.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] vsArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = vsArray[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string voucherNo_CopyStr = vsArray[1];
                        if (!string.IsNullOrEmpty(voucherNo_CopyStr))
                        {
                            int voucherNo_Copy = Convert.ToInt32(vsArray[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Validation, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Validation, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Validation, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Loads the stored data of the given voucher for this menu item and fills the screen with
        /// it. An empty reply shows a validation message. Any exception is shown as an error
        /// message rather than passed on.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string result = ch.GetCopyVNoData(_fmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(result))
                {
                    XElement xe = cmh.ConvertStringToXElement(result);
                    if (xe != null && xe.HasElements)
                    {
                        bool clearTheExistingTransactionData = true;
                        // A single row is just the trailing blank row, so the prompt appears only
                        // when real rows exist. Answering No keeps them, and the copied data is
                        // then filled in without clearing.
                        if (_viewModel._bodyDataSource.Count > 1)
                        {
                            if (!editMode)
                            {
                                if (!msh.MessageBox(MessageType.Validation, "Do you want to clear the data?", "Yes", "No"))
                                {
                                    clearTheExistingTransactionData = false;
                                }
                            }
                            else
                            {
                                // In edit mode there is no prompt: existing data is cleared, and
                                // the screen leaves edit mode.
                                editMode = false;
                            }
                        }

                        #region Filling Values To The Transaction
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xe, clearTheExistingTransactionData, false);
                        #endregion
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Validation, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion Copy Voucher Coding

        #region Buttons Click Events

        private void btnConsignmentNoFill_Click(object sender, RoutedEventArgs e)
        {
            // At least one header value must be set, or the user gets a message and nothing
            // changes.
            if (!string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo)
                || _viewModel._headerData.RatioWithVAT > 0
                || _viewModel._headerData.RatioWithoutVAT > 0
                || (_viewModel._headerData.Rack !=null && _viewModel._headerData.Rack.Id > 0)
                || !string.IsNullOrEmpty(_viewModel._headerData.StyleNo)
                )
            {
                // The flag is set only while the loop runs and is turned off after it.
                _viewModel._headerData.IsRatioPropertiesFill = true;
                foreach (MedicinesOpeningStockBodyData bodyRow in _viewModel._bodyDataSource)
                {
                    // Only rows with a product are filled, and only fields still empty or zero on
                    // that row. For example, with a header RatioWithVAT of 5, a row holding 0 gets
                    // 5 and a row holding 3 keeps 3.
                    if (bodyRow.Product.Id > 0)
                    {
                        if (bodyRow.ConsignmentNo == string.Empty)
                        {
                            bodyRow.ConsignmentNo = _viewModel._headerData.ConsignmentNo;
                        }

                        if (bodyRow.RatioWithVAT == 0)
                        {
                            bodyRow.RatioWithVAT = _viewModel._headerData.RatioWithVAT;
                        }

                        if (bodyRow.RatioWithoutVAT == 0)
                        {
                            bodyRow.RatioWithoutVAT = _viewModel._headerData.RatioWithoutVAT;
                        }

                        if (bodyRow.Rack.Id == 0)
                        {
                            bodyRow.Rack = _viewModel._headerData.Rack;
                        }

                        if (bodyRow.StyleNo == string.Empty)
                        {
                            bodyRow.StyleNo = _viewModel._headerData.StyleNo;
                        }
                    }
                }
                _viewModel._headerData.IsRatioPropertiesFill = false;
            }
            else
            {
                msh.MessageBox(MessageType.Validation, "Please enter Consignment No / Ratio With VAT / Ratio WithOut VAT / Rack / Style No");
            }
        }

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // The flag is on only while the save handler of a new TransactionWindow runs for this
            // control, so that save runs in barcode-generation mode.
            isBarcodeGenerate = true;
            TransactionWindow transactionWindow = new TransactionWindow(_fmData.MenuItemCaption, this);
            transactionWindow.btnSave_Click(sender, e); //Call save process.
            isBarcodeGenerate = false;
        }

        #endregion Buttons Click Events

        #region Import Coding

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Switches the screen into import layout. Body values are cleared, edit mode ends,
            // header fields are added as body columns and then collapsed in the header, and the
            // layout is adjusted for the header fields still showing. The sample-file and browse
            // buttons are shown, and the product details and serial number groups are hidden.
            if (_viewModel._headerData.Import == 1)
            {
                ClearingProductsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();

                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

                // The count is taken after the collapse, so only header panels that are still
                // visible are counted.
                Int32 headerFieldsCount = 0;
                foreach (UIElement element in wpHeader.Children)
                {
                    if (element is StackPanel)
                    {
                        StackPanel panel = element as StackPanel;

                        if (panel.Visibility == Visibility.Visible)
                        {
                            headerFieldsCount++;
                        }
                    }
                }

                SalesScreenConfigurationAdjustmentProcess(headerFieldsCount);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;

                gbProductsDetails.Visibility = Visibility.Collapsed;
                gbSerialNo.Visibility = Visibility.Collapsed;

            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                // Leaving import mode runs a full refresh, which restores the normal layout.
                RefreshTransaction();
            }
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile genSample = new GenerateSampleFile();
            // The sample file is generated from the grid held in svDataGrid.
            genSample.GenerateMastersSampleFileForTransactions(svDataGrid, "Medicines Opening Stock Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        #endregion Import Coding



        #region Document Attachment Coding

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The helper returns the attachment data, which replaces the stored value.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        #endregion Document Attachment Coding

        #region Data Grid Coding

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only the Delete key is handled; other keys pass through untouched.
            if (e.Key == Key.Delete)
            {
                BodyPreviewKeyDown(sender, e);
            }
        }

        /// <summary>
        /// In full-row selection, it asks before deleting the current row, renumbers row headers
        /// and updates the footer. When only one row remains, nothing is deleted, so the last row
        /// always stays. Both branches return the grid to cell selection. In cell selection, the
        /// key goes to the helper that handles the last cell.
        /// </summary>
        private void BodyPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
            {
                DataGridCellInfo cell = dgBody.CurrentCell;
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    MedicinesOpeningStockBodyData item = dgBody.CurrentCell.Item as MedicinesOpeningStockBodyData;
                    if (msh.MessageBox(MessageType.Validation, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(item);
                        // Row headers are set only as rows load, so they are renumbered explicitly
                        // after a removal.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Validation, "Row deleted successfully.");
                    }
                }
                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                dgBody.Focus();
            }
            else
            {
                OpeningStockAdvanceBodyData item = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are one-based; for example, the row at index 0 shows "1".
            e.Row.Header = (((e.Row.GetIndex() + 1))).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// The footer is recalculated on every row edit end. A new row is added only when
        /// CanAddNewRow passes, and focus moves only when event args were given.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                _viewModel.UpdateFooterData();

                if (CanAddNewRow())
                {
                    _viewModel.DependencyDataBindingProcess();
                    if (e != null)
                        DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns true only if every row has a product and a positive quantity; the first row that
        /// fails returns false at once. An empty collection also returns false. With RMA enabled,
        /// for barcode types that pass validation: manual-barcode rows of unique serial types need
        /// one RMA entry per unit, other manual-barcode rows need exactly one entry, and non-manual
        /// rows of the classwise type fail.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool result = false;

            foreach (MedicinesOpeningStockBodyData bodyRow in _viewModel._bodyDataSource)
            {
                //Checing only if product is filled
                if (bodyRow.Product.Id > 0 && bodyRow.Qty > 0)
                {
                    MstBaseUnitData productData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyRow.Product.Id);

                    if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(productData.IsSerialNoProduct))
                    {
                        // The repeated check here is already true from the outer condition, so
                        // this branch is in effect decided by ManualBarcode alone.
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(productData.IsSerialNoProduct) && bodyRow.ManualBarcode.Equals(1))
                        {
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(productData.IsSerialNoProduct) && bodyRow.IsUnique.Equals(1))
                            {
                                // For example, a row with Qty 3 passes only when it holds exactly
                                // 3 RMA entries.
                                if (bodyRow.Qty == bodyRow.RMADataSource.Count)
                                {
                                    result = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (bodyRow.RMADataSource.Count == 1)
                                {
                                    result = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            if (productData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BARCODE_CLASSWISE)) && bodyRow.ManualBarcode.Equals(Convert.ToInt32(IsNo.No)))
                            {
                                return false;
                            }
                            result = true;
                        }
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            return result;
        }

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records the display index the column had when reordering began, in the shared
            // currentDisplayIndex field.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        #endregion Data Grid Coding
    }
}
