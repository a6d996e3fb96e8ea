/*
 * Handles the retail point-of-sale screen's toolbar and grid-menu clicks, and runs the save,
 * update and print pipeline for the transaction being entered. A save or print click fetches a
 * pending id, then runs ValidTransaction, then builds one "Trans" XML document from the view model
 * in GetXElementForSave, then sends it to a stored procedure through dch. A new voucher expects a
 * voucher number back; an edit expects an empty result. The editMode flag selects the insert path
 * or the edit path, and the insert path writes voucherNo and _voucherSeries. PrintMechanism later
 * stamps those two fields onto the header it prints, so a print must follow a save or update in
 * the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrivoLia;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Constants;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using System.Windows.Input;
using RalbeFen.Helpers;
using System.Xml.Linq;
using TalleTor.Helpers;
using ValdaVio;
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailPOSUC.xaml
    /// </summary>
    public partial class RetailPOSUC : UserControl
    {
        #region EVENT_METHODS
        /// <summary>
        /// Deletes the grid's current row after confirmation, then moves focus to the row that took
        /// its place. If the deleted row was last or next-to-last, focus goes to the new last row.
        /// For example, with 5 rows and row 1 deleted, indexsssss is 2 and 4 rows remain, so focus
        /// goes to index 1. Deleting row 4 gives indexsssss 5, so focus goes to index 3. When no
        /// rows remain the index is -1 and the last-product panel is cleared.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                // Acts on the item under the grid's current cell, not on a selected row; if that
                // item is not body data, nothing happens.
                RetailPOSBodyData invdata = dgBody.CurrentCell.Item as RetailPOSBodyData;
                if (invdata != null)
                {
                    if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", true))
                    {
                        // Holds the one-based position of the row being removed, so it must be
                        // read before Remove. If the item is not in the list, IndexOf gives -1 and
                        // this becomes 0, which sends control to the last-row branch.
                        int indexsssss = _viewModel._bodyDataSource.IndexOf(invdata) + 1;
                        _viewModel._bodyDataSource.Remove(invdata);
                        // Renumbers the grid's row headers against the reduced count so the
                        // numbering stays continuous after the gap.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
                        // Totals are recomputed only after removal so the deleted line no longer
                        // counts toward them.
                        _viewModel.UpdateSummaryData();
                        int index = 0;
                        if (indexsssss < _viewModel._bodyDataSource.Count() && indexsssss != 0)
                        {
                            index = indexsssss - 1;
                            GetBorderRowFocus(index);
                            ShowingFocusOnRecentlyAddedProduct(index);
                        }
                        else
                        {
                            index = _viewModel._bodyDataSource.Count() - 1;
                            GetBorderRowFocus(index);
                            ShowingFocusOnRecentlyAddedProduct(index);
                        }
                        // The last-product display follows whichever row received focus, or is
                        // cleared when the body is empty.
                        if (index >= 0)
                            SetLastProductData(_viewModel._bodyDataSource[index]);
                        else
                            ClearLastProductData();
                    }
                }
            }
        }


        private void btnTender_Click(object sender, RoutedEventArgs e)
        {
            btnTenderFunctionality();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintTransaction();
        }

        private void btnHold_Click(object sender, RoutedEventArgs e)
        {
            btnHoldFunctionality();
        }

        private void btnChargesAndDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesandDeductionsProcess();
        }

        /// <summary>
        /// editDone is a re-entry guard. It stays set while EditTransaction runs, so a second click
        /// that arrives during that call, for example through a dialog's message loop, is ignored.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (!editDone)
            {
                editDone = true;
                EditTransaction();
                editDone = false;
            }
        }

        private void btnExchange_Click(object sender, RoutedEventArgs e)
        {
            btnExchnageProcess();
        }

        private void btnDiscounts_Click(object sender, RoutedEventArgs e)
        {
            btnDiscountProcess();
        }

        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// Uses the same re-entry guard pattern as the edit button, here with the reprintDone flag
        /// around ReprintTransaction.
        /// </summary>
        private void btnReprint_Click(object sender, RoutedEventArgs e)
        {
            if (!reprintDone)
            {
                reprintDone = true;
                ReprintTransaction();
                reprintDone = false;
            }
        }

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        /// <summary>
        /// Asks before discarding only when the body holds rows; an empty body is refreshed at
        /// once.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Confirmation, "Entered data will be lost.Do you want to refresh ?.", "Yes", "No"))
                {
                    RefreshTransaction();
                }
            }
            else
            {
                RefreshTransaction();
            }
        }

        private void btnCustomerInfo_Click(object sender, RoutedEventArgs e)
        {
            btnCustomerInfoFunctionality();
        }

        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            // Converts the local PendingType.Bill value to the PrivoLia enum type and passes the
            // KOT bill collection menu item id as an int.
            DoPendingsProcess((PrivoLia.PendingType)PendingType.Bill, Convert.ToInt32(MenuItemId.RetailPOSKOTBillCollectionForTender));
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            btnMoreClickProcess();
        }

        #endregion

        #region USER_DEFINED_METHODS
        /// <summary>
        /// Chooses the insert or edit path from editMode and, on success, resets the screen for the
        /// next sale. The pending id is fetched for the header branch before either path, because
        /// the saved XML draws on view-model state. Cash is zeroed last, after the summary has been
        /// recomputed, so it is not overwritten by that recomputation.
        /// </summary>
        private void Save()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int retVal = 0;
            if (!editMode)
            {
                retVal = TransSaveProcess();
            }
            else
            {
                retVal = TransUpdateProcess(false);
                // Leaving edit mode only on success keeps a failed update editable so the user can
                // correct it and retry.
                if (retVal > 0) { editMode = false; }
            }
            if (retVal > 0)
            {
                ClearTransaction();
                SetColorToTheLastVoucherNo();
                _viewModel.UpdateSummaryData();
                this.SetFocustoShortDescOrBarcode();
                _viewModel._summaryData.Cash = 0;
            }
        }

        /// <summary>
        /// Turns SaveMechanism's bool into 1 or 0, so Save's "&gt; 0" test means the save
        /// succeeded.
        /// </summary>
        private int TransSaveProcess()
        {
            int retValue = 0;
            retValue = Convert.ToInt32(SaveMechanism());
            return retValue;
        }

        /// <summary>
        /// Wraps UpdateMechanism in the same 1-or-0 form. On success it also shows the last voucher
        /// number and refreshes the screen before returning to Save.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int resulte = 0;
            resulte = Convert.ToInt32(UpdateMechanism(printMode));
            if (resulte > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return resulte;
        }

        /// <summary>
        /// Inserts a new voucher. The trans id is the current id for the branch and user plus one;
        /// for example, a current id of 41 gives 42. The return value reflects only whether the
        /// procedure's result parsed as an integer into voucherNo. The pole display, the success
        /// message, the last-voucher bookkeeping on _fmData and the optional SMS run only when that
        /// number is also positive.
        /// </summary>
        public bool SaveMechanism()
        {
            bool retVal = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                XElement toSend = GetXElementForSave();
                string result = dch.GetResultFromDataBase(SPName.InsSP_AccountingPOS.ToString(), toSend, TransType.Voucher.ToString());
                retVal = int.TryParse(result, out voucherNo);
                if (retVal && voucherNo > 0)
                {
                    POSPoleDisplayProcess(4, null);
                    // The displayed voucher number joins the series computed in GetXElementForSave
                    // with the number returned by the database.
                    _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Confirmation, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVno);
                    // These _fmData values are what SetColorToTheLastVoucherNo later reads, so
                    // they must be written before Save calls it.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS == true)
                    {
                        SMSHelper _smsHelper = new SMSHelper();
                        _smsHelper.SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds the single XML payload for both the insert and edit procedures. It first resolves
        /// the voucher series from the branch, party, executive and voucher-type series texts, the
        /// date, and the manual voucher value, passing the previous series as well. It then appends
        /// one child per data section from the view model.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement xMaster = new XElement("Trans");

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_posFMData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
                                                                            _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Built in both modes but added only for a new voucher. In edit mode the voucher keeps
            // the series and number it already has.
            XElement _masterXele = ch.GetAdvancedVoucherDataXElement(_posFMData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement _xHeader = _viewModel.GetHeaderDataXElement();
            XElement _xBody = _viewModel.GetProductsDataXElementRowWise();
            XElement _xPending = _viewModel.GetPendingSetoffDataXElement();
            XElement _xLedger = _viewModel.GetLedgerDataXElementRowWise();
            XElement _xStock = _viewModel.GetStockLedgerDataXElementRowWise();
            XElement _xStockValuation = _viewModel.GetStockValuationDataXElementRowWise();
            // Charges and deductions are serialized from a list snapshot of the collection, tagged
            // with the menu item and the current trans id.
            XElement _xChargesDeductions = new VoucherDataHelper().GetChargesDeductionXElement(_posFMData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement _xSummary = _viewModel.GetSummaryDataXElement();
            XElement _xCollections = _viewModel.GetCollectionDataXElement();
            XElement _xExchange = _viewModel.GetExchangeXElementData();
            XElement _xCofigTaxAccounts = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement _xLoyalityPoints = _viewModel.GetLoyalityPointsXElement();
            XElement _xLoyalityCreditPoints = _viewModel.GetRedemptionLoyalityPointsXElement();
            XElement _xCoupons = _viewModel.GetCouponsDataXElement();
            XElement _xCopyVNo = _viewModel.GetCopyVNoDataXElement();
            XElement _xPhysicalGD = _viewModel.GetGiftVoucherBarcodesSalesDataXElementRowWise();
            XElement _xKOTBillColl = _viewModel.GetCardDataXElementRowWiseForKOTBillCollForTender();

            if (editMode)
            {
                xMaster.Add(_xHeader, _xBody, _xPending, _xLedger, _xStock, _xStockValuation, _xChargesDeductions, _xSummary,
                            _xCollections, _xExchange, _xCofigTaxAccounts, _xLoyalityPoints, _xLoyalityCreditPoints,
                            _xCoupons, _xCopyVNo, _xPhysicalGD, _xKOTBillColl);
            }
            else
            {
                xMaster.Add(_masterXele, _xHeader, _xBody, _xPending, _xLedger, _xStock, _xStockValuation, _xChargesDeductions,
                            _xSummary, _xCollections, _xExchange, _xCofigTaxAccounts, _xLoyalityPoints, _xLoyalityCreditPoints,
                            _xCoupons, _xCopyVNo, _xPhysicalGD, _xKOTBillColl);
            }

            // Barcode-level sales and exchange data are added only when the RMA option is on,
            // after every other section.
            if (LoginUserOptions.EnableRMA)
            {
                XElement _xProductsBarcodeSales = _viewModel.GetProductsBarcodeSalesDataXElementRowWise();
                XElement _xExchProductsBarcodeSales = _viewModel.GetExchangeProductsBarcodeSalesDataXElementRowWise();

                xMaster.Add(_xProductsBarcodeSales, _xExchProductsBarcodeSales);
            }

            return xMaster;
        }

        /// <summary>
        /// Updates an existing voucher. After validation it records the edit through
        /// VoucherEditInsertionProcess before the new data is sent. An empty or null result from
        /// the edit procedure counts as success. The printMode argument is not read in this method.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool retVal = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.InsSP_VoucherEdit.ToString());
                XElement toSend = GetXElementForSave();

                string result = dch.GetResultFromDataBase(SPName.EditSP_AccountingPOS.ToString(), toSend, TransType.VoucherEdit.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // Restores the series and number being edited into the fields PrintMechanism
                    // reads, so a following print shows the edited voucher's number.
                    _voucherSeries = editedVoucherSeries;
                    voucherNo = editedVoucherNo;
                    string voucherseriesno = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    // BRS details are removed while _transId still holds the edited transaction's
                    // id; it is reset to 0 only afterwards.
                    ch.RemoveBRSTransactionDetails(_viewModel._transId);
                    retVal = true;
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Confirmation, "Transaction '" + voucherseriesno + "' updated successfully.");
                    if (sendSMS == true)
                    {
                        SMSHelper _smsHelper = new SMSHelper();
                        _smsHelper.SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Runs the save checks in a fixed order and stops at the first failure, which shows its
        /// own message and returns false. The order is: header requirements (model, then
        /// user-required fields), body rows, bill value above zero, rate limits, the exchange
        /// payment check, the loyalty account, the collection amount, and gift vouchers not above
        /// the bill. After those come negative stock and duplicate products. Passing every check is
        /// the only path to true.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel.TransactionValidForSaveInAccountingPOS())
            {
                bool headerValidationStatus = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (headerValidationStatus)
                {
                    if (_viewModel.BodyValidation())
                    {
                        if (BillValidation())
                        {
                            if (ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate())
                            {
                                if (BillValueValidationForExchangeAmount())
                                {
                                    if (ValidationForLoyalityAccount())
                                    {
                                        if (_viewModel.CollectionValidationForPOS())
                                        {
                                            if (_viewModel.GiftVouchersAmountValidationForPOS())
                                            {
                                                // Rows that would leave negative stock decide which
                                                // branch applies. With none, only the
                                                // duplicate-product check remains.
                                                var negativeBalanceList = _viewModel.DoNotAllowNegativeStockValidation();
                                                if (negativeBalanceList.Count > 0)
                                                {
                                                    if (LoginUserOptions.DoNotAllowNegativeStock)
                                                    {
                                                        ConfigHelperForTrans ch = new ConfigHelperForTrans();
                                                        // Under the strict option the balances window is
                                                        // opened in blocking mode, and a true result rejects
                                                        // the save.
                                                        if (ch.NegativeBalancesListWindow(negativeBalanceList, true))
                                                        {
                                                            return false;
                                                        }
                                                        else
                                                        {
                                                            if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                            {
                                                                return true;
                                                            }
                                                            else
                                                            {
                                                                msh.MessageBox(MessageType.Confirmation, "Duplicate Products exists in Body, please give another Products.");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (LoginUserOptions.EnableNegativeStockWarnings)
                                                        {
                                                            ConfigHelperForTrans ch = new ConfigHelperForTrans();
                                                            // Under the warning option the window is opened in
                                                            // non-blocking mode. Here true means the user chose
                                                            // to continue, so the duplicate check follows, while
                                                            // false rejects the save.
                                                            if (ch.NegativeBalancesListWindow(negativeBalanceList, false))
                                                            {
                                                                if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                {
                                                                    return true;
                                                                }
                                                                else
                                                                {
                                                                    msh.MessageBox(MessageType.Confirmation, "Duplicate Products exists in Body, please give another Products.");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.Confirmation, "Duplicate Products exists in Body, please give another Products.");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Confirmation, "Gift Vouchers Amount Should Not Exceed The Bill Value.");
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Confirmation, "Collection Amount should not be less than Bill Value.");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Confirmation, "Please Select Loyality Account.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Confirmation, "Collection Amount should not be less than Bill Value.");
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Confirmation, "Bill Value should be greater than zero.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirmation, "Please enter required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirmation, "Please enter the required Fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Confirmation, "Please enter the required Fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// Strictly positive: a bill value of 0 or less fails, so an empty or fully discounted bill
        /// cannot be saved.
        /// </summary>
        private bool BillValidation()
        {
            if (_viewModel._summaryData.BillValue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every body row against whichever rate limits are switched on, and stops at the
        /// first violation with its message. When none of the three options is on, it passes at
        /// once. status turns true once any enabled check passes, so with options on and no rows it
        /// returns false without a message.
        /// </summary>
        private bool ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate()
        {
            bool status = false;
            if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate || LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate || LoginUserOptions.DoNotAllowIfRateGreaterThanMRP)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (RetailPOSBodyData item in _viewModel._bodyDataSource)
                    {
                        if (LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate)
                        {
                            if (item.Rate >= item.MinRate)
                            {
                                status = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Confirmation, "Rate should not be smaller than Min Rate.");
                                return false;
                            }
                        }
                        if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate)
                        {
                            if (item.Rate <= item.MaxRate)
                            {
                                status = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Confirmation, "Rate should not be greater than Max Rate.");
                                return false;
                            }
                        }
                        if (LoginUserOptions.DoNotAllowIfRateGreaterThanMRP)
                        {
                            // An MRP of zero skips the MRP limit. For example, Rate 120 with MRP
                            // 100 fails, but Rate 120 with MRP 0 passes.
                            if (item.MRP == 0 || item.Rate <= item.MRP)
                            {
                                status = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Confirmation, "Rate should not be greater than MRP.");
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return status;
        }

        /// <summary>
        /// Applies only when an exchange amount is present; without one, it always passes. Net must
        /// be positive, bill value and total must not be negative, and cash plus card must cover
        /// the total. For example, a total of 500 against cash 300 and card 150 gives 450, which
        /// fails.
        /// </summary>
        private bool BillValueValidationForExchangeAmount()
        {
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if (_viewModel._summaryData.Net > 0 && _viewModel._summaryData.BillValue >= 0)
                {
                    if (_viewModel._summaryData.TotalValue >= 0)
                    {
                        if ((_viewModel._summaryData.Cash + _viewModel._summaryData.Card) >= _viewModel._summaryData.TotalValue)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Requires a loyalty account with an id of at least 1 only when loyalty points are enabled
        /// and a redemption value above zero is entered. In every other case it passes.
        /// </summary>
        private bool ValidationForLoyalityAccount()
        {
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                if (_viewModel._summaryData.RedimValue > 0)
                {
                    if (_viewModel._headerData.LoyalityAccount.Id < 1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Leaves edit mode, clears the view model and recomputes its totals. It then reloads the
        /// last-bill details for this menu item from the summary table so the last-bill display
        /// stays current.
        /// </summary>
        public void ClearTransaction()
        {
            editMode = false;
            _viewModel.ClearingTheTransactionValues();
            _viewModel.UpdateSummaryData();
            GetLastBillDetailsFromSummaryTable(smh.GetLastBillDetailsFromSummaryTableXElement(_posFMData.MenuItemId));
        }

        /// <summary>
        /// Rebuilds the last voucher text from the series and number stored on _fmData after the
        /// most recent successful save.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
        }

        /// <summary>
        /// Saves or updates like Save, then prints with variation 1, and prints only if that step
        /// succeeded. editMode is cleared before printing, so PrintMechanism does not take its
        /// edit-mode branch here, and with variation 1 the copy voucher details are not fetched.
        /// Screen cleanup relies on PrintMechanism's refresh after a successful print.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool retValue = false;
            if (!editMode)
            {
                if (SaveMechanism())
                {
                    retValue = PrintMechanism(1);
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    editMode = false;
                    retValue = PrintMechanism(1);
                }
            }
            return retValue;
        }

        private bool PrintMechanism(int printVariation)
        {

            // Drops the final entry of the charges/deductions and coupons collections before
            // printing. These same collections are passed to the printer below, so the dropped
            // entries never appear on the printout.
            if (_viewModel._chargesDeductionDataSource.Count > 0) _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            if (_viewModel._couponsDataSource.Count > 0) _viewModel._couponsDataSource.RemoveAt(_viewModel._couponsDataSource.Count - 1);

            // Copy voucher details are reloaded from the database for variation 2 or while still
            // in edit mode.
            if (printVariation == 2 || editMode)
                GetCopyVoucherDetailedDataForReprint();

            List<PrintingDataObjects> _printingDataObjects = new List<PrintingDataObjects>();
            // The body rows are registered under both "POS" and "Body1", so a print layout can use
            // either section name.
            _printingDataObjects.Add(new PrintingDataObjects { Name = "POS", ObjList = _viewModel._bodyDataSource});
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Exchange", ObjList = _viewModel._exchangebodyDataSource });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Coupons", ObjList = _viewModel._couponsDataSource });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Credit Vouchers", ObjList = _viewModel._creditVoucherDataSource });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Copy Vouchers", ObjList = _viewModel._copyVNoDataSource });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Copy Voucher Details", ObjList = _viewModel._mCPVNObodyDataSource });

            bool printResult = false;
            // Stamps the header with the series and number left by the last save or update,
            // because the header object itself does not carry them.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper newPrintHelper = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;
            // When email is enabled, the same print run is directed to the party's email with the
            // voucher number attached.
            if(sendEmail == true)
            {
                newPrintHelper._toMailId = _viewModel._headerData.PartyEmail;
                newPrintHelper._emailPrintHelper = true;
                newPrintHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
            }
            printResult = newPrintHelper.PrintProcess(_viewModel._headerData, _printingDataObjects, _viewModel._summaryData, true, printVariation);
            if (printResult)
            {
                // The screen is refreshed only after a successful print; on failure the entered
                // data stays.
                RefreshTransaction();
            }
            return printResult;
        }

        /// <summary>
        /// Asks the database for the lines of each copy voucher, sending one MCPVoucherData element
        /// per copy voucher with its TransId. The detail list is cleared and refilled only when the
        /// result is non-empty, so an empty reply keeps the earlier details.
        /// </summary>
        private void GetCopyVoucherDetailedDataForReprint()
        {
            System.Xml.Linq.XElement xGeneralData = new System.Xml.Linq.XElement("MCPVoucher");
            foreach (var item in _viewModel._copyVNoDataSource)
            {
                System.Xml.Linq.XElement xPOSVoucherData = new System.Xml.Linq.XElement("MCPVoucherData",
                                            new XAttribute("TransId", item.TransId));
                xGeneralData.Add(xPOSVoucherData);
            }
            string result = dch.GetResultFromDataBase(SPName.GetSP_MCPVouchersForReprintForAccountingPOS.ToString(), xGeneralData, TransType.ManageAccConfigRows.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                _viewModel._mCPVNObodyDataSource.Clear();
                XElement xElement = XElement.Parse(result);
                foreach (XElement xele in xElement.Elements())
                {
                    FillingForMultipleCopyVoucherDetails(xele);
                }
            }
        }

        /// <summary>
        /// Builds one detail row from a result element. A missing attribute leaves that property at
        /// its default. Convert.ToDecimal parses with the current culture and throws on text that
        /// is not numeric.
        /// </summary>
        private void FillingForMultipleCopyVoucherDetails(XElement xele)
        {
            AccountingPOSMCPVNOBodyData obj = new AccountingPOSMCPVNOBodyData();
            if (xele.Attribute("VoucherNo") != null)
                obj.VoucherNo = xele.Attribute("VoucherNo").Value;
            if (xele.Attribute("Qty") != null)
                obj.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            if (xele.Attribute("Net") != null)
                obj.Net = Convert.ToDecimal(xele.Attribute("Net").Value);
            _viewModel._mCPVNObodyDataSource.Add(obj);
        }

        /// <summary>
        /// Opens the print designer. Each section gets a fresh, empty sample object of its row type
        /// so the layout can be designed without real data. "Copy Voucher Details" is registered
        /// twice, once with a sample object and once with the live list.
        /// </summary>
        private void PrintDesignProcess()
        {
            NewPrintDesignHelper newPrintHelper = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> _printingDataObjects = new List<PrintingDataObjects>();
            _printingDataObjects.Add(new PrintingDataObjects { Name = "POS", Obj = new RetailPOSBodyData(_viewModel) });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Body1", Obj = new RetailPOSBodyData(_viewModel) });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Exchange", Obj = new AccountingExchangeData() });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Coupons", Obj = new CouponsBodyData() });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Credit Vouchers", Obj = new AccountingCreditVoucherData() });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Copy Vouchers", Obj = new MultipleCopyVNoBodyData() });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Copy Voucher Details", Obj = new AccountingPOSMCPVNOBodyData() });
            _printingDataObjects.Add(new PrintingDataObjects { Name = "Copy Voucher Details", ObjList = _viewModel._mCPVNObodyDataSource});
            newPrintHelper.PrintDesignProcess(new RetailPOSHeaderData(_viewModel), _printingDataObjects, new RetailPOSSummaryData(_viewModel), PrintMode.PrintDesign.ToString());
        }

        /// <summary>
        /// Opens the tender window on the shared view model with the coupon account ids and the
        /// edit flag, then reads its outcome from the same object. A print follows only when the
        /// user clicked OK and also chose print. Focus returns to the entry field in every case.
        /// </summary>
        private void btnTenderFunctionality()
        {
            List<long> _couponsIdsList = GetCouponsParentIdList();
            RetailPOSTenderWindowUC _rptuc = new RetailPOSTenderWindowUC(_viewModel, _couponsIdsList, editMode);
            if (_rptuc._cwin.OKClicked)
            {
                if (_rptuc._printClicked)
                {
                    PrintTransaction();
                }
            }
            SetFocustoShortDescOrBarcode();
        }

        /// <summary>
        /// Prefers the barcode box over the item combo; if neither panel is visible, focus is left
        /// where it is.
        /// </summary>
        private void SetFocustoShortDescOrBarcode()
        {
            if (spBarcode.Visibility == Visibility.Visible)
            {
                txtBarcode.Focus();
            }
            else if (spItems.Visibility == Visibility.Visible)
            {
                comboItems.Focus();
            }
        }

        /// <summary>
        /// Reads the comma-separated GroupId of the first label in the coupon account panel and
        /// turns it into ids. For example, "12,45" gives [12, 45], and no label or an empty GroupId
        /// gives an empty list. Convert.ToInt64 throws on an empty or non-numeric segment, as in
        /// "12,,45".
        /// </summary>
        private List<long> GetCouponsParentIdList()
        {
            List<long> returnval = new List<long>();
            string parentIds = string.Empty;
            List<CustomLabel> cstlabel = spCouponAccount.Children.OfType<CustomLabel>().ToList();
            if (cstlabel != null && cstlabel.Count > 0)
                parentIds = cstlabel[0].GroupId;
            if (!string.IsNullOrEmpty(parentIds))
            {
                string[] stringAccIds = parentIds.Split(new[] { ',' });
                if (stringAccIds != null && stringAccIds.Count() > 0)
                {
                    foreach (string stringAccId in stringAccIds)
                    {
                        returnval.Add(Convert.ToInt64(stringAccId));
                    }
                }
            }
            return returnval;
        }
        #endregion
    }
}
