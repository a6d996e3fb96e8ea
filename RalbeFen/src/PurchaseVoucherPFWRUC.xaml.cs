/*
 * Backs a WPF purchase voucher screen that handles grid row editing, header selections that are
 * copied down to the rows, saving, importing and editing. Each save builds a "Trans" XML element
 * from view-model data and passes it to a stored procedure through dch. A new save reads the
 * returned text as the voucher number, while an update treats an empty result as success. Import
 * mode splits the grid rows into groups and saves each group as its own transaction. The edit flow
 * loads a voucher by series and number, sets editMode, and stores editedVoucherSeries and
 * editedVoucherNo so that SaveTransaction later runs the update path. _viewModel, editMode,
 * voucherNo and _voucherSeries are shared across all of these paths.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using FenlaTra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    public partial class PurchaseVoucherPFWRUC : UserControl, ITransaction
    {

        #region Global Section

        public int TransID { get; set; }
        public string TransName { get; set; }

        #endregion Global Section

        #region Application Data Grid Process Region

        /// <summary>
        /// Runs when a body row finishes editing. The footer totals are recalculated before the row
        /// check, so the totals include the committed row even when no new row is added.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            ProductionFENTAZAPurchaseBodyData selectedBodyData = e.Row.DataContext as ProductionFENTAZAPurchaseBodyData;
            _viewModel.UpdateFooterData();
            // A blank row is appended only when every existing row is complete, and focus then
            // moves to that row's first cell so entry can continue.
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                GarlaRex.Helpers.DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Application validation for CanAddNewRow or not.
        /// </summary>
        /// <returns></returns>
        private bool CanAddNewRow()
        {
            // Stays false for an empty row list, so a grid with no rows never gets a new row from
            // this check.
            bool added = false;
            foreach (ProductionFENTAZAPurchaseBodyData item in _viewModel._bodyDataSource)
            {
                // A row counts as complete only when it has a product with an Id above zero and a
                // positive quantity. For example, rows (Id 5, Qty 2) and (Id 0, Qty 0) give false
                // because the second row stops the loop.
                if (item.Product.Id > 0 && item.Qty > 0)
                {
                    added = true;
                }
                else
                {
                    return false;
                }
            }

            return added;
        }

        /// <summary>
        /// RMA validation
        /// </summary>
        /// <param name="product"></param>
        /// <param name="manualBarcode"></param>
        /// <param name="isUnique"></param>
        /// <param name="qty"></param>
        /// <param name="rmaDataSourceCount"></param>
        /// <returns></returns>
        private bool IsValidRMAData(PrivoLia.ItemMstData product, int manualBarcode, int isUnique, decimal qty, int rmaDataSourceCount)
        {
            // Checks whether the RMA entries captured for a serial-numbered product fit its
            // barcode settings. Only the barcode types SNO128, SNO39 and RNO are checked, and only
            // while RMA is enabled.
            bool valid = false;

            // When RMA is disabled, or the product is none of the three serial types, the data
            // passes without further checks at the final else.
            if (LoginUserOptions.EnableRMA && (product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.SNO128)) || product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.SNO39)) || product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.RNO))))
            {
                // A manual barcode value of exactly 1 selects the count checks below; any other
                // value goes to the else branch.
                if ((product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.SNO128)) || product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.SNO39)) || product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.RNO))) && manualBarcode.Equals(1))
                {
                    if ((product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.SNO39)) || product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.SNO128))) && isUnique.Equals(1))
                    {
                        // A unique SNO39 or SNO128 product needs one RMA entry per unit. For
                        // example, qty 3 passes only with exactly 3 entries, and qty 3 with 2
                        // entries fails.
                        if (qty == rmaDataSourceCount)
                        {
                            valid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // An RNO product, or an SNO type that is not unique, must have exactly one
                        // RMA entry no matter what the quantity is.
                        if (rmaDataSourceCount == 1)
                        {
                            valid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Without a manual barcode, only SNO39 with manualBarcode 0 is rejected.
                    // SNO128 and RNO pass, and so does SNO39 with any value other than 0 or 1.
                    if (product.IsSerialNoProduct.Equals((int)(PrivoLia.BarcodeTypeId.SNO39)) && manualBarcode.Equals(0))
                    {
                        return false;
                    }
                    else
                    {
                        valid = true;
                    }
                }
            }
            else
            {
                valid = true;
            }

            return valid;
        }

        #endregion Application Data Grid Process Region

        #region Application Data Grid Events Region

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the row number switches the grid to full-row selection and selects the row
            // under the current cell, so the context menu acts on that whole row. miDelete_Click
            // switches the selection back.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as ProductionFENTAZAPurchaseBodyData;
        }

        #endregion Application Data Grid Events Region

        #region Application Data Grid Context Menu

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = dgBody.CurrentCell;
            // The row is deleted only while more than one row exists, so the grid always keeps at
            // least one row.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                ProductionFENTAZAPurchaseBodyData selectedBodyData = dgBody.CurrentCell.Item as ProductionFENTAZAPurchaseBodyData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // Steps after confirmation: remove the row, renumber the row headers to the
                    // new count, record the removed row in beforeEditingList, then recalculate the
                    // footer without it.
                    _viewModel._bodyDataSource.Remove(selectedBodyData);
                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.beforeEditingList.Add(selectedBodyData);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }
            // Restores cell selection whether or not a row was deleted, undoing the full-row mode
            // set by DataGridRNo_MouseLeftButtonUp.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        #endregion Application Data Grid Context Menu

        #region Application Custom Control Events Region

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A chosen location (Id above zero) is copied onto every body row. Otherwise the
            // combo's ItemsSource is set to null and then reassigned, which forces it to rebind to
            // the location list.
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (var transChild in _viewModel._bodyDataSource)
                {
                    transChild.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }

            // Storage bins are reloaded in both cases because they depend on the location just
            // chosen or cleared.
            GetStorageBinsList();
        }

        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Works the same way as the location handler: a valid executive is copied onto every
            // row, and otherwise the grid's executive column combo is rebound to the executive
            // list.
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (var transChild in _viewModel._bodyDataSource)
                {
                    transChild.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The round-off account is reset from the login session before the rows are updated.
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                // For any contra account selection, each row's purchase account is derived again
                // from the preferences stored for that row's product Id.
                foreach (var transChild in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData PreferencesData = new PrivoLia.MasterPropertiesHelper().GetMstPreferencesDataByGivenId(transChild.Product.Id);
                    transChild.SetPurchaseAccountWhenProductChanged(PreferencesData);
                }
            }
            else
            {
                foreach (var transChild in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData PreferencesData = new PrivoLia.MasterPropertiesHelper().GetMstPreferencesDataByGivenId(transChild.Product.Id);
                    transChild.SetPurchaseAccountWhenProductChanged(PreferencesData);
                }
            }
        }

        #endregion Application Custom Control Events Region

        #region Common Region

        /// <summary>
        /// Builds the save or update XML for the normal (non-import) path and reads
        /// _viewModel._transId, so SaveMechanism sets that Id before calling here.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement Trans = new XElement("Trans");
            // The transacting user is stamped only on a new voucher, so an edit keeps the user
            // already loaded with the voucher.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // The voucher series is worked out from the menu item, the date, and the branch and
            // executive series texts, with the other series parts passed empty. The result is
            // stored in _voucherSeries, which the success message and LastVNo use later.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement AdvancedVoucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement HeaderData = _viewModel.GetHeaderDataXElement();
            XElement ProductsData = _viewModel.GetProductsDataXElementRowWise();
            XElement PendingBalanceData = _viewModel.GetPendingBalanceDataXElement();
            XElement PendingSetoffData = _viewModel.GetPendingSetoffDataXElement();

            XElement LedgerData = _viewModel.GetLedgerDataXElementRowWise();
            XElement StockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInput();
            XElement ChargesDeductionData = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement SummaryData = _viewModel.GetSummaryDataXElement();
            XElement PaymentsData = _viewModel.GetPaymentsDataXElement();
            XElement BillsAdjustmentData = _viewModel.GetBillsAdjustmentDataXElement();
            XElement BodyTaxAccountsData = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement DocumentAttachmentsData = _viewModel.GetDocumentAttachmentsDataXElement();

            // Advanced voucher data is added only for a new voucher. An update leaves it out, so
            // the voucher keeps its existing number.
            if (editMode)
            {
                Trans.Add(HeaderData, ProductsData, PendingBalanceData, PendingSetoffData, LedgerData, StockLedgerData, ChargesDeductionData, SummaryData, PaymentsData, BillsAdjustmentData, BodyTaxAccountsData, DocumentAttachmentsData);
            }
            else
            {
                Trans.Add(AdvancedVoucherData, HeaderData, ProductsData, PendingBalanceData, PendingSetoffData, LedgerData, StockLedgerData, ChargesDeductionData, SummaryData, PaymentsData, BillsAdjustmentData, BodyTaxAccountsData, DocumentAttachmentsData);
            }

            return Trans;
        }

        #endregion Common Region

        #region SaveTransaction Region

        /// <summary>
        /// SaveTransaction Function
        /// </summary>
        /// <returns></returns>
        public int SaveTransaction()
        {
            // The pending Id for the branch is fetched before either path runs, because the XML
            // built during save or update reads _viewModel._pendingId.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            int tryInt = 0;

            // editMode decides the path: false inserts a new voucher, and true updates the one
            // loaded by EditProcess.
            if (!editMode)
            {
                tryInt = TransSaveProcess();
            }
            else
            {
                tryInt = TransUpdateProcess(false);
            }

            // Only a positive result counts as success. Zero means validation failed or the
            // database rejected the save, and then the screen is left as it was.
            if (tryInt > 0)
            {
                // Barcode files for RMA are generated and printed from the rows just saved, before
                // the screen is cleared.
                if (isBarcodeGenerate)
                {
                    new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMA(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._headerData.BarcodePolicyData.DoubleDesignPanel);
                }

                if (isAgainstTransaction)
                {
                    RefreshTransaction();
                }
                else
                {
                    // When the save is not tied to another transaction, the screen is reset:
                    // values cleared, footer and summary recalculated, transaction Id zeroed,
                    // import and allocated cost lists emptied, and edit mode ended.
                    ClearingTheTransactionValues();
                    _viewModel.UpdateFooterData();
                    _viewModel.UpdateSummaryValues();
                    _viewModel._transId = 0;
                    _viewModel._importCostsDataSource.Clear();
                    _viewModel._allocatedCostsDataSource.Clear();
                    editMode = false;
                }
            }
            
            return tryInt;
        }

        /// <summary>
        /// Save Transaction Save Process
        /// </summary>
        /// <returns></returns>
        private int TransSaveProcess()
        {
            int tryInt = 0;
            // Import 0 is a normal single voucher and Import 1 splits the rows into several
            // vouchers. Any other value returns 0, so nothing is saved.
            if (_viewModel._headerData.Import == 0)
            {
                tryInt = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._headerData.Import == 1)
            {
                if (ImportValidation())
                {
                    // Import mode shows one success message here, because
                    // SavingTransactionsProcess does not report successes for each group.
                    tryInt = Convert.ToInt32(ImportSaveProcess(false));
                    if (tryInt > 0)
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transactions saved successfully.");
                    }
                }
            }
            return tryInt;
        }

        private bool ImportValidation()
        {
            // The header is checked first and the body only after the header passes. Each failure
            // shows its own message and returns false.
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter required fields in Body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter required fields in Header.");
                return false;
            }
        }

        private bool ImportBodyValidation()
        {
            bool valid = false;

            return valid;
        }

        private bool ImportHeaderValidation()
        {
            if (_viewModel._headerData.Branch != null)
            {
                // All three of branch, location and storage bin must be selected with Ids above
                // zero. A missing branch returns false straight away.
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Save Transaction Update Process
        /// </summary>
        /// <returns></returns>
        private int TransUpdateProcess(bool printMode)
        {
            int tryInt = 0;

            // In print mode, UpdateMechanism also copies the edited series and number into the
            // print fields.
            tryInt = Convert.ToInt32(UpdateMechanism(printMode));

            if (tryInt > 0)
            {
                // After a successful update, the last voucher number is highlighted and the
                // transaction view is refreshed.
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }

            return tryInt;
        }

        #region Date Validation



        private bool DateValidation()
        {
            // When accounting-period validation is off, every date passes.
            if (LoginUserOptions.ValidateTransactionSavingForAccountingPeriod)
            {
                XElement companyInfo = new XElement("CompanyInfo");
                companyInfo = new NewPrintHelper(_fmData.MenuItemId).GetCompanyInfoDataXEle();

                if (companyInfo != null)
                {
                    // Both bounds default to the current time and are replaced only when the
                    // company info has the matching attribute. When several elements carry an
                    // attribute, the last one read wins.
                    DateTime accountingYearFromDate = DateTime.Now;
                    DateTime accountingYearToDate = DateTime.Now;
                    foreach (XElement item in companyInfo.Elements())
                    {
                        if (item.Attribute("AccountingYearFromDate") != null)
                        {
                            string dt = item.Attribute("AccountingYearFromDate").Value;
                            accountingYearFromDate = Convert.ToDateTime(dt);
                        }
                        if (item.Attribute("AccountingYearToDate") != null)
                        {
                            string dt = item.Attribute("AccountingYearToDate").Value;
                            accountingYearToDate = Convert.ToDateTime(dt);
                        }
                    }

                    // Both bounds are inclusive and only the date parts are compared, so a voucher
                    // dated on the last day of the accounting year passes. A null company info
                    // returns false.
                    if (accountingYearFromDate.Date <= _viewModel._headerData.Date.Date && _viewModel._headerData.Date.Date <= accountingYearToDate.Date)
                    {
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }

            return false;
        }
        #endregion

        bool SaveMechanism()
        {
            bool tryBool = false;
            if (ValidTransaction())
            {
                //Setting TransId
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                //XML
                XElement Trans = GetXElementForSave();

                //Saving
                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_SaveProductionFENTAZAPurchaseTrans.ToString(), Trans, TalleTor.LandevelEnums.TransType.Purchase.ToString());
                // The stored procedure returns the new voucher number as text. A non-numeric
                // result, or a number of zero or less, falls to the error message and returns
                // false.
                tryBool = Int32.TryParse(result, out voucherNo);

                if (tryBool && voucherNo > 0)
                {
                    //Successful Message
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo);
                    // The last voucher is kept as series, a space, then the number. EditProcess
                    // splits a string of that form on the space to get the series.
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo;
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;

                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
                else
                {
                    //Checking the values Message
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Check The Entered Values.");
                    tryBool = false;
                }
            }

            return tryBool;
        }

        /// <summary>
        /// Import Save Process 
        /// </summary>
        /// <returns></returns>
        private bool ImportSaveProcess(bool printMode)
        {
            bool success = false;

            // The last grid row is removed before grouping, so it never becomes part of an
            // imported transaction.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // Rows are grouped by date, party, reference bill number, remarks, voucher type,
            // reference bill date and executive. Each distinct combination becomes one voucher.
            var groups = from t in _viewModel._bodyDataSource
                         group t by new { date = t.DateAsString, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id };

            var filterList = from grp in groups.ToList()
                             select new ProductionFENTAZAPurchaseBodyData(_viewModel)
                             {
                                 // Each group's key is turned back into a header-like row, with
                                 // the party, voucher type and executive master data looked up
                                 // from their Ids.
                                 Date = Convert.ToDateTime(grp.Key.date),
                                 Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                                 RefBillNo = grp.Key.refBillNo,
                                 Remarks = grp.Key.remarks,
                                 VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
                                 RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                                 Executive = lh.GetCommonMstData(grp.Key.executive),
                             };

            List<ProductionFENTAZAPurchaseBodyData> downloadDataList = filterList.ToList();

            if (downloadDataList != null && downloadDataList.Count > 0)
            {
                foreach (ProductionFENTAZAPurchaseBodyData data in downloadDataList)
                {
                    // The rows of each group are selected again by comparing dates on their day
                    // part and the other keys by value.
                    List<ProductionFENTAZAPurchaseBodyData> filterList2 = _viewModel._bodyDataSource.Where(x => 
                    x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date)
                    
                    &&
                    x.Party.Id.Equals(data.Party.Id)
                    &&
                    x.RefBillNo.Equals(data.RefBillNo)
                    &&
                    x.Remarks.Equals(data.Remarks)
                    &&
                    x.VoucherType.Id.Equals(data.VoucherType.Id)
                    &&
                    x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date)
                    &&
                    x.Executive.Id.Equals(data.Executive.Id)
                    ).ToList();

                    if (filterList2 != null && filterList2.Count > 0)
                    {
                        // Groups are saved in order, and the first failure stops the loop. Groups
                        // saved before it stay saved. When there are no groups, the method returns
                        // false.
                        success = SavingTransactionsProcess(filterList2);

                        if (!success)
                        {
                            return success;
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Saves one group of imported rows as a transaction
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        private bool SavingTransactionsProcess(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            bool success = false;

            // The pending Id and transaction Id are fetched for each group, so every imported
            // voucher gets its own Ids from the database.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            //Setting TransId
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            //XML
            XElement Trans = GetXElementForSave(filterList);

            //Saving
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_SaveProductionFENTAZAPurchaseTrans.ToString(), Trans, TalleTor.LandevelEnums.TransType.Purchase.ToString());


            // Success means only that the result parsed as a number. A voucher number is recorded
            // only when it is above zero, and the error message appears only when parsing fails.
            success = Int32.TryParse(result, out voucherNo);

            if (success && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo;
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (!success)
            {
                //Checking the values Message
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.");
            }

            return success;
        }

        /// <summary>
        /// Overload Function
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        private XElement GetXElementForSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            // The import version of the save XML. Its header comes from the group's first row, and
            // its series uses the party, voucher type and contra account series texts as well.
            XElement Trans = new XElement("Trans");
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement AdvancedVoucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement HeaderData = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);


            XElement AcceptedRejectedInfoData = _viewModel.GetAcceptedRejectedInfoDataXElementForImportSave(filterList);
            XElement ProductsData = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
            XElement PendingBalanceData = _viewModel.GetPendingBalanceDataXElementForImportSave(filterList);
            XElement PendingSetoffData = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);

            // Charges and payments are linked to a group by the first row's reference bill number,
            // so rows in one group are expected to share that number.
            List<ChargesDeductionData> ChargesDeductionData_Output = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<PaymentsData> Payments_Output = _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();

            XElement LedgerData = _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList, ChargesDeductionData_Output, Payments_Output);
            
            XElement StockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList);
            XElement BodyTaxAccountsData = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);

            XElement SummaryData = _viewModel.GetSummaryDataXElementForPurchaseVoucherMultiple(filterList);

            // When the group has more than one charge row, one more ChargesDeductionData built
            // from the header date, exchange rate and tax class with "1" is appended.
            if (ChargesDeductionData_Output.Count > 1) ChargesDeductionData_Output.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));

            XElement ChargesDeductionData = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, ChargesDeductionData_Output);
            XElement PaymentsData = _viewModel.GetPaymentsDataXElementForPurchaseVoucherImportSave(filterList);


            if (editMode)
            {
                // The import XML has no bills adjustment or attachments, and it places the body
                // tax accounts before the summary. Advanced voucher data is again added only for
                // new vouchers.
                Trans.Add(HeaderData, ProductsData, PendingBalanceData, PendingSetoffData, LedgerData, StockLedgerData, BodyTaxAccountsData, SummaryData, ChargesDeductionData, PaymentsData);
            }
            else
            {
                Trans.Add(AdvancedVoucherData, HeaderData, ProductsData, PendingBalanceData, PendingSetoffData, LedgerData, StockLedgerData, BodyTaxAccountsData, SummaryData, ChargesDeductionData, PaymentsData);
            }

            return Trans;
        }




        bool UpdateMechanism(bool printMode)
        {
            bool tryBool = false;
            if (ValidTransaction())
            {
                // The update goes ahead only when no pendings have been executed against the
                // edited voucher. Otherwise it returns false and no message is shown.
                if (ch.CheckPendingsExecutedProcess(editedVoucherSeries, editedVoucherNo, _fmData.MenuItemId) == 0)
                {
                    // The edit insertion runs before the XML is built and sent to the update
                    // procedure.
                    ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, TalleTor.LandevelEnums.SPName.SP_EditVoucher.ToString());

                    //XML
                    XElement Trans = GetXElementForSave();

                    //Saving
                    string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_UpdateProductionFENTAZAPurchaseTrans.ToString(), Trans, TalleTor.LandevelEnums.TransType.Edit.ToString());

                    // An update reports success with an empty result, unlike a save, which returns
                    // a voucher number.
                    if (String.IsNullOrEmpty(result))
                    {
                        //voucherData setting for print
                        if (printMode)
                        {
                            _voucherSeries = editedVoucherSeries;
                            voucherNo = editedVoucherNo;
                        }

                        //Updated Status
                        tryBool = true;

                        // The transaction Id is reset after a successful update, before the
                        // success message and the optional SMS.
                        _viewModel._transId = 0;

                        //Successful Message
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + editedVoucherSeries + " " + editedVoucherNo + "' updated successfully.");

                        if (sendSMS)
                        {
                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                }
            }

            return tryBool;
        }

        #endregion SaveTransaction Region

        #region  Edit Region

        /// <summary>
        /// Edit Transaction
        /// </summary>
        public void EditTransaction()
        {
            // Opens the voucher number dialog and starts the edit only when OK is clicked.
            // Cancelling leaves the screen as it was.
            NewEditTransactionWindow window = new NewEditTransactionWindow(_fmData);
            window.txtVoucherNo.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
            {
                EditMechanism(window.VoucherSeries, window.VoucherNo);
            }
        }

        /// <summary>
        /// Edit method
        /// </summary>
        /// <param name="editVoucherSeries"></param>
        /// <param name="editVoucherNo"></param>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A missing series or a voucher number of zero or less reopens the dialog, so the user
            // is asked again until the input is valid or the dialog is cancelled.
            if (editVoucherNo > 0 && !String.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    // Checking the Pendings
                    int resPend = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                    // A voucher is loaded only when it is valid for this menu item and none of its
                    // pendings have been executed. Otherwise a message explains why it cannot be
                    // edited.
                    if (resPend == 0)
                    {
                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + voucherSeries_Edit + " " + voucherNo_Edit + "' can not be edited \n because of pendings executed.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + voucherSeries_Edit + " " + voucherNo_Edit + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string editedTransaction = EditProcess(voucherSeries_Edit, voucherNo_Edit);

                // An empty result means the voucher was not found, so edit mode is ended and the
                // dialog is shown again.
                if (String.IsNullOrEmpty(editedTransaction))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                // Any exception during loading is shown as an error message and does not
                // propagate.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            //XML SETTING
            XElement editTransXML = new XElement("Voucher",
                new XElement("VoucherData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("VS", voucherSeries_Edit),
                    new XAttribute("VN", voucherNo_Edit)));

            string editedTransaction = string.Empty;
            editedTransaction = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_SaveProductionFENTAZAPurchaseTrans.ToString(), editTransXML, TalleTor.LandevelEnums.TransType.DownLoadEdit.ToString());

            if (!String.IsNullOrEmpty(editedTransaction))
            {
                // The screen is cleared before the loaded voucher is parsed and filled in.
                ClearingTheTransactionValues();

                XElement editTrans = XElement.Parse(editedTransaction);

                // editMode is set before the fill and passed to it, so the fill runs in edit mode.
                // The branch combo is then disabled so the branch cannot change during the edit.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editTrans, true, editMode);

                ReassignPartyMstDataItemsSources();
                comboBranch.IsEnabled = false;
                HideButtonsAtEditMode();

                editedVoucherNo = voucherNo_Edit;

                #region Version Verification
                string vs = tvh.GetEditedVoucherVS(editTrans);
                _viewModel._headerData.LastVNo = vs;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                // The display text is series, a space, then the number, so element 0 is the
                // series. A value such as "A 25" gives the series "A".
                string[] Vsplit = vs.Split(' ');
                editedVoucherSeries = Vsplit[0];
                #endregion 

                // Restores the pending links only for rows that carry a pending Id.
                SetPendingDataForEdit();

                // Quantities are captured right after loading, before any user change, so the
                // stock change can later be worked out against them.
                oldProductQtyListForEdit = _viewModel.GetInventoryInputProductQtyList();

                // The loaded voucher's footer balance is added to the party balance. For example,
                // a balance of 500 and a voucher balance of 200 show 700.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                editMode = false;
            }

            return editedTransaction;
        }

        private void ReassignPartyMstDataItemsSources()
        {
            // Rebinds the branch, contra account and party combos to the view-model lists after
            // the edited voucher is filled in.
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        private void HideButtonsAtEditMode()
        {
            // The pending orders and pending receipts panels are collapsed while a voucher is
            // being edited.
            spPendingOrders.Visibility = Visibility.Collapsed;
            spPendingReceipts.Visibility = Visibility.Collapsed;
        }

        private void SetPendingDataForEdit()
        {
            foreach (ProductionFENTAZAPurchaseBodyData rowData in _viewModel._bodyDataSource)
            {
                if (rowData.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(rowData.PendingId, rowData);
                }
            }
        }
        #endregion Edit Region


    }
}
