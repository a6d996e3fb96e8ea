/*
 * Saves, updates and reloads point-of-sale accounting transactions for this control. It builds a
 * "Trans" XML document and passes it to stored procedures through the data helper. New and
 * imported bills go through SavingTransactionsProcess, which fetches ids and parses the returned
 * voucher number. Updates go through TransUpdateProcess and UpdateMechanism, which treat an empty
 * result as success. Editing starts in TransactionEdit or EditMechanism, which run validity,
 * cancellation, pending and barcode checks before DoEditMechanism loads the stored voucher and
 * sets editMode, editedVoucherNo and editedVoucherSeries, the shared fields that UpdateMechanism
 * and the save XML later read.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace RalbeFen
{
    public partial class AccPOSNewUC : UserControl, ITransaction
    {
        //private
        bool SavingTransactionsProcess(List<AccPOSNewBodyData> filterList)
        {
            // Saves one imported bill, whose rows are in filterList, as a new transaction. Returns
            // true when the database status parses as an integer. That integer becomes the
            // voucherNo field, and a positive value is recorded as the last voucher on both the
            // summary and the form data.
            bool isWorking = false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            // The next transaction id is one past the id the helper returns for this branch and
            // user, for example 41 when it returns 40. It is set before the XML is built because
            // the voucher and charges sections both take _transId.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement xelmTrans = GetXElementForSave(filterList);
            string status = _viewModel.dch.GetResultFromDataBase(SPName.USP_INSUPD_AccPOS_TRANS.ToString(), xelmTrans, TransType.AccPOS.ToString());
            // For a new transaction the procedure's result is the voucher number as text, so a
            // non-numeric or empty result is treated as a failure and reported below.
            isWorking = Int32.TryParse(status, out voucherNo);
            if (isWorking && voucherNo > 0)
            {
                // The summary stores the display form that combines series and number; the raw
                // series and number go to _fmData, which SetColorToTheLastVoucherNo later reads.
                _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(this._voucherSeries, this.voucherNo);
                _fmData.LastVoucherSeries = this._voucherSeries;
                _fmData.LastVoucherNo = this.voucherNo;
            }
            else if (!isWorking)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return isWorking;
        }

        /// <summary>
        /// Checks the header, then the body, then duplicate products, stopping at the first failure
        /// and showing one message for it. Returns true only when all three pass, and a true result
        /// from DoNotAllowDuplicateProductsInSales counts as passing.
        /// </summary>
        bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter required fields in Body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// Requires all seven header selections (Branch, Location, StorageBin, SalesAccount,
        /// CashAccount, CardAccount and ExSalesAccount) to be set and to have a positive id.
        /// </summary>
        bool ImportHeaderValidation()
        {
            var header = _viewModel._headerData;
            bool allSelected = header.Branch != null && header.Location != null && header.StorageBin != null
                && header.SalesAccount != null && header.CashAccount != null && header.CardAccount != null && header.ExSalesAccount != null;
            // The null checks run first so the id comparisons below never dereference a missing
            // selection.
            if (!allSelected)
                return false;
            return header.Branch.Id > 0 && header.Location.Id > 0 && header.StorageBin.Id > 0
                && header.SalesAccount.Id > 0 && header.CashAccount.Id > 0 && header.CardAccount.Id > 0 && header.ExSalesAccount.Id > 0;
        }

        /// <summary>
        /// Returns false for an empty body and stops at the first row whose product id, quantity or
        /// party id is not positive. Returns true only when there is at least one row and every row
        /// passes. For example, rows with quantities 2, 0 and 5 fail at the second row.
        /// </summary>
        public bool ImportBodyValidation()
        {
            bool isValid = false;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (AccPOSNewBodyData bodyItem in _viewModel._bodyDataSource)
                {
                    if (bodyItem.Product.Id > 0 && bodyItem.Qty > 0 && bodyItem.Party.Id > 0)
                        isValid = true;
                    else
                        return false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Runs the update and returns 1 on success or 0 otherwise, because UpdateMechanism's bool
        /// result is converted with Convert.ToInt32.
        /// </summary>
        int TransUpdateProcess(bool printMode)
        {
            int id = 0;
            id = Convert.ToInt32(UpdateMechanism(printMode));
            if (id > 0)
            {
                // After a successful update the last-voucher display is refreshed. The transaction
                // screen is refreshed only for ordinary updates, not for reposting or adhoc sales.
                SetColorToTheLastVoucherNo();
                if (!isReposting && !isAdhocSales)
                    RefreshTransaction();
                // These flags apply to one update only. After a successful update, isReposting and
                // isAdhocSales are both cleared for the next call.
                isReposting = false;
                isAdhocSales = false;
            }
            return id;
        }    

        /// <summary>
        /// Updates the voucher that was loaded for edit, returning false when ValidTransaction
        /// rejects the entry. Unlike a new save, the update procedure signals success with an empty
        /// or null result, and any text it returns counts as failure with no message shown.
        /// </summary>
        bool UpdateMechanism(bool printMode)
        {
            bool isWorking = false;
            if (ValidTransaction())
            {
                // Looks up this menu item's settings in the logged-in session. The edit-insertion
                // record is written only when a matching entry exists, and the update still
                // proceeds when none is found.
                var ledMenuItemDetails = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.AccPOS))).ToList();
                if (ledMenuItemDetails != null && ledMenuItemDetails.Count > 0)
                {
                    ch.VoucherEditInsertionProcess(ledMenuItemDetails[0], this.editedVoucherSeries, this.editedVoucherNo, _viewModel._transId, SPName.USP_SEL_MenuLedgerEditDetail.ToString());
                }
                // The parameterless overload leaves out the voucher section when editMode is set,
                // so no new voucher data is sent for an update.
                XElement xelmTrans = GetXElementForSave();
                string status = dch.GetResultFromDataBase(SPName.USP_UPD_AccPOS_TRANS.ToString(), xelmTrans, TransType.AccPOS.ToString());
                if (string.IsNullOrEmpty(status))
                {
                    _viewModel._menuItemId = Convert.ToInt32(MenuItemId.AccPOS);
                    // The edited series and number become the current ones, so later reads of
                    // _voucherSeries and voucherNo refer to the updated voucher.
                    this._voucherSeries = editedVoucherSeries;
                    this.voucherNo = this.editedVoucherNo;
                    string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);

                    // This runs before _transId is reset to 0 because the removal needs the id of
                    // the transaction just updated.
                    ch.RemoveBRSTransactionDetails(_viewModel._transId);

                    isWorking = true;
                    _viewModel._transId = 0;

                    // Reposting and adhoc sales updates run without the success message and
                    // without the SMS.
                    if (!isReposting && !isAdhocSales)
                    {
                        msh.MessageBox(MessageType.Information, "Transaction '" + voucherNoWithCharacter + "' updated successfully.");
                        if (sendSMS)
                        {
                            SMSHelper sms = new SMSHelper();
                            sms.SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                        }
                    }
                }
            }
            return isWorking;
        }

        /// <summary>
        /// Builds the display form of the last saved voucher from _fmData. It shows it through the
        /// voucher-series display with a second argument of 0, while edit loading passes 1.
        /// </summary>
        void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Builds the Trans XML for the transaction currently on screen, with one child element per
        /// section in a fixed order. The voucher series is recomputed from the date and from the
        /// voucher-series texts of branch, party, executive and voucher type. The current
        /// _voucherSeries is passed in as the last argument.
        /// </summary>
        XElement GetXElementForSave()
        {
            XElement xelmTrans = new XElement("Trans");
            #region Setting Constants
            // The transacting user is stamped only on new transactions, so an edit keeps whatever
            // TransactedUser the header already holds.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.AccPOS), _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            #endregion
            XElement xelmVoucherData = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.AccPOS), this._voucherSeries, this.voucherNo, this.editedVoucherNo, this.editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement xelmHeaderData = _viewModel.GetHeaderDataXElement();
            XElement xelmProductsData = _viewModel.GetProductsDataXElementRowWise();
            XElement xelmPendingBalData = _viewModel.GetPendingBalanceDataXElement();
            XElement xelmPendingSetoffData = _viewModel.GetPendingSetoffDataXElement();
            XElement xelmLedgerData = _viewModel.GetLedgerDataXElementRowWise();
            XElement xelmStockLedgerData = _viewModel.GetStockLedgerDataXElementRowWise();
            XElement xelmStockValuationData = _viewModel.GetStockValuationDataXElementRowWise();
            XElement xelmBodyChargesDeductionData = new VoucherDataHelper().GetChargesDeductionXElement(Convert.ToInt32(MenuItemId.AccPOS), _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList<ChargesDeductionData>());
            XElement xelmSummaryData = _viewModel.GetSummaryDataXElement();
            XElement xelmCollectionData = _viewModel.GetCollectionDataXElement();
            XElement xelmExchangeData = _viewModel.GetExchangeXElementData();
            XElement xelmBTaxAccounts = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement xelmBillsAdjustment = _viewModel.GetBillsAdjustmentDataXElement();
            // In edit mode the voucher section is built but left out, so only new-transaction XML
            // carries voucher data. Every other section appears in the same order in both
            // branches.
            if (editMode)
            {

                xelmTrans.Add(xelmHeaderData, xelmProductsData, xelmPendingBalData, xelmPendingSetoffData, xelmLedgerData, xelmStockLedgerData, xelmStockValuationData, xelmBodyChargesDeductionData, xelmSummaryData, xelmCollectionData, xelmExchangeData, xelmBTaxAccounts, xelmBillsAdjustment);
            }
            else
            {
                xelmTrans.Add(xelmVoucherData, xelmHeaderData, xelmProductsData, xelmPendingBalData, xelmPendingSetoffData, xelmLedgerData, xelmStockLedgerData, xelmStockValuationData, xelmBodyChargesDeductionData, xelmSummaryData, xelmCollectionData, xelmExchangeData, xelmBTaxAccounts, xelmBillsAdjustment);
            }
            return xelmTrans;
        }

        /// <summary>
        /// Builds the Trans XML for one imported bill. filterList must hold at least one row, and
        /// its first row supplies the bill-level values: date, party, executive and RefBillNo. It
        /// sends no pending-balance, pending-setoff or bills-adjustment sections, and it orders its
        /// sections differently from the other overload.
        /// </summary>
        XElement GetXElementForSave(List<AccPOSNewBodyData> filterList)
        {
            XElement xelmTrans = new XElement("Trans");
            #region Setting Constants
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // As in the other overload, the recomputed series is stored in _voucherSeries before
            // the voucher section below reads it.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.AccPOS), filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            #endregion
            XElement xelmVoucherData = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.AccPOS), this._voucherSeries, this.voucherNo, this.editedVoucherNo, this.editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement xelmHeaderData = _viewModel.GetHeaderDataXElementForImportSave(filterList);
            XElement xelmProductsData = _viewModel.GetProductsDataXElementRowWiseForImporting(filterList);
            // Charges and exchange rows are limited to those whose RefBillNo matches the first
            // row's, so each imported bill carries only its own entries.
            var bChargesDeductionDataSource = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            var exDataSource = _viewModel._exchangebodyDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            // The ledger section is built from the filtered charges before the extra row below can
            // be appended.
            XElement xelmLedgerData = _viewModel.GetLedgerDataXElementRowWiseForImporting(filterList, bChargesDeductionDataSource, exDataSource);
            XElement xelmStockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForImporting(filterList);
            XElement xelmStockValuationData = _viewModel.GetStockValuationDataXElementRowWise(filterList);
            XElement xelmSummaryData = _viewModel.GetSummaryDataXElementForImporting(filterList);
            XElement xelmCollectionData = _viewModel.GetCollectionDataXElement(filterList);
            XElement xelmBTaxAccounts = _viewModel.GetBodyTaxAccountsDataXElementForImporting(filterList);
            // When the bill has two or more charge rows, one more ChargesDeductionData is
            // appended, built from the header date and tax class, before the charges section is
            // built. With zero or one row nothing is added.
            if (bChargesDeductionDataSource.Count > 1)
                bChargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, 0, _viewModel._headerData.TaxClass, "2"));
            XElement xelmBodyChargesDeductionData = new VoucherDataHelper().GetChargesDeductionXElement(Convert.ToInt32(MenuItemId.AccPOS), _viewModel._transId, bChargesDeductionDataSource);
            XElement xelmExchangeData = _viewModel.GetExchangeXElementDataForImporting(exDataSource);
            if (editMode)
            {
                xelmTrans.Add(xelmHeaderData, xelmProductsData, xelmLedgerData, xelmStockLedgerData, xelmStockValuationData, xelmBTaxAccounts, xelmSummaryData, xelmCollectionData, xelmBodyChargesDeductionData, xelmExchangeData);
            }
            else
            {
                xelmTrans.Add(xelmVoucherData, xelmHeaderData, xelmProductsData, xelmLedgerData, xelmStockLedgerData, xelmStockValuationData, xelmBTaxAccounts, xelmSummaryData, xelmCollectionData, xelmBodyChargesDeductionData, xelmExchangeData);
            }
            return xelmTrans;
        }

        /// <summary>
        /// Asks for a voucher in a modal dialog, focusing the voucher-number box first. The chosen
        /// series and number go to EditMechanism only when OK was clicked.
        /// </summary>
        void TransactionEdit()
        {
            NewEditTransactionWindow nEditWin = new NewEditTransactionWindow(_fmData);
            nEditWin.txtVoucherNo.Focus();
            nEditWin.cwin.ShowDialog();
            if (nEditWin.cwin.OKClicked)
            {
                EditMechanism(nEditWin.VoucherSeries, nEditWin.VoucherNo);
            }
        }

        /// <summary>
        /// Decides whether a voucher may be loaded for edit. It first checks the voucher against
        /// the AccPOS menu, and if that fails and the form has a base menu, it repeats the checks
        /// under the base menu item. In each path, loading needs a true CheckForVoucherCancellation
        /// result, zero executed pendings, both edit validations and the OTP step. An empty series
        /// or a non-positive number falls through to EditTransaction.
        /// </summary>
        void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                bool isValidTransEntry = ch.GivenIdIsValidAgainstInvoice(voucherSeries_Edit, voucherNo_Edit, Convert.ToInt32(MenuItemId.AccPOS));
                if (isValidTransEntry)
                {
                    bool isCancelled = ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, Convert.ToInt32(MenuItemId.AccPOS));
                    if (isCancelled)
                    {
                        // A non-zero count of executed pendings blocks editing, and the
                        // linked-transaction window is created for this voucher instead.
                        int count = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, Convert.ToInt32(MenuItemId.AccPOS));
                        if (count == 0)
                        {
                            // The && chain short-circuits, so the OTP step runs only after both
                            // validations succeed.
                            if (ValidationForAccountingSalesInvoiceEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit") && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit") && ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                            {
                                DoEditMechanism(voucherSeries_Edit, voucherNo_Edit, false);
                            }
                        }
                        else
                        {
                            string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            GetLinkedTransactionWindowUC getLinkedWin = new GetLinkedTransactionWindowUC(voucherNoWithCharacter, true, Convert.ToInt32(MenuItemId.AccPOS));
                        }
                    }
                    else
                    {
                        string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction '" + voucherNoWithCharacter + "' is Cancelled");
                    }
                }
                else
                {
                    // Vouchers that are not valid under AccPOS are checked again with the form's
                    // base menu item. On success, DoEditMechanism is told to request that menu id.
                    if (_fmData.BaseMenuItemId > 0)
                    {
                        bool isValidTransEntryForBaseMenu = ch.GivenIdIsValidAgainstInvoice(voucherSeries_Edit, voucherNo_Edit, _fmData.BaseMenuItemId);
                        if (isValidTransEntryForBaseMenu)
                        {
                            bool isCancelledForBaseMenu = ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.BaseMenuItemId);
                            if (isCancelledForBaseMenu)
                            {
                                int count = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.BaseMenuItemId);
                                if (count == 0)
                                {
                                    if (ValidationForAccountingSalesInvoiceEditAndDeleteForBaseMenu(voucherSeries_Edit, voucherNo_Edit, "edit") && ValidationForAccountingPOSAndPOSExchangeEditAndDeleteForBaseMenu(voucherSeries_Edit, voucherNo_Edit, "edit") && ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                                    {
                                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit, true);
                                    }
                                }
                                else
                                {
                                    string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                    GetLinkedTransactionWindowUC getLinkedWin = new GetLinkedTransactionWindowUC(voucherNoWithCharacter, true, Convert.ToInt32(MenuItemId.AccPOS));
                                }
                            }
                            else
                            {
                                string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                                msh.MessageBox(MessageType.Information, "Transaction '" + voucherNoWithCharacter + "' is Cancelled");
                            }
                        }
                    }
                    else
                    {
                        string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                        GetLinkedTransactionWindowUC getLinkedWin = new GetLinkedTransactionWindowUC(voucherNoWithCharacter, true, Convert.ToInt32(MenuItemId.AccPOS));
                    }
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Always returns true, keeping its place in the edit and delete validation chain.
        /// </summary>
        bool ValidationForAccountingPOSAndPOSExchangeEditAndDelete(string vs, int vn, string delOredit)
        {
            return true;
        }

        /// <summary>
        /// Asks the database whether any barcodes from this voucher were sold or used. A result of
        /// "1" blocks the action with a message naming delOredit, and any other non-empty result
        /// allows it. An empty or null result returns false with no message.
        /// </summary>
        bool ValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            string voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement xelmTrans = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccPOS)), new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.AccPOSReturn)), new XAttribute("VoucherNo", voucherSeriesNo)));
            string test = string.Empty;
            test = dch.GetResultFromDataBase(SPName.USP_SEL_PURCHASE_AUTO_DATA.ToString(), xelmTrans, TransType.ValidateLinkBarcodes.ToString());
            if (!string.IsNullOrEmpty(test))
            {
                if (test == "1")
                {
                    msh.MessageBox(MessageType.Information, "You can't " + delOredit + " this transaction " + voucherSeriesNo + " because some of the barcodes were sold or used.");
                    return false;
                }
                else return true;
            }
            return false;
        }

        /// <summary>
        /// Base-menu counterpart of the POS validation above; it also always returns true.
        /// </summary>
        bool ValidationForAccountingPOSAndPOSExchangeEditAndDeleteForBaseMenu(string vs, int vn, string delOredit)
        {
            return true;
        }

        /// <summary>
        /// Runs the same barcode check as ValidationForAccountingSalesInvoiceEditAndDelete, except
        /// that the request carries the form's BaseMenuItemId and goes through the view model's
        /// data helper.
        /// </summary>
        bool ValidationForAccountingSalesInvoiceEditAndDeleteForBaseMenu(string vs, int vn, string delOredit)
        {
            string voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement xelmTrans = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.BaseMenuItemId), new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.AccPOSReturn)), new XAttribute("VoucherNo", voucherSeriesNo)));
            string test = string.Empty;
            test = _viewModel.dch.GetResultFromDataBase(SPName.USP_SEL_PURCHASE_AUTO_DATA.ToString(), xelmTrans, TransType.ValidateLinkBarcodes.ToString());
            if (!string.IsNullOrEmpty(test))
            {
                if (test == "1")
                {
                    msh.MessageBox(MessageType.Information, "You can't " + delOredit + " this transaction " + voucherSeriesNo + " because some of the barcodes were sold or used.");
                    return false;
                }
                else return true;
            }
            return false;
        }

        /// <summary>
        /// Loads a stored voucher into the screen for editing. The request names the voucher by VS
        /// and VN and uses the base menu item id when isBaseMenu is true. Returns the raw XML text
        /// from the database, or an empty string when nothing was found or an exception was caught.
        /// </summary>
        public string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit, bool isBaseMenu)
        {
            try
            {
                XElement xelmTrans = new XElement("Voucher");
                XElement xelmVoucherData = new XElement("VoucherData", new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.AccPOSReturn)),
                    new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit));
                xelmVoucherData.Add(new XAttribute("MenuItemId", isBaseMenu ? _fmData.BaseMenuItemId : Convert.ToInt32(MenuItemId.AccPOS)));
                xelmTrans.Add(xelmVoucherData);
                string status = _viewModel.dch.GetResultFromDataBase(SPName.USP_SEL_Fusil_AccPOS_Edit.ToString(), xelmTrans, TransType.Dispatch_Text.ToString());
                if (!string.IsNullOrEmpty(status))
                {
                    _viewModel._menuItemId = Convert.ToInt32(MenuItemId.AccPOS);
                    _viewModel.ClearingTheTransactionValues();
                    // The returned text must be XML whose root has a Voucher child with a
                    // VoucherNo attribute. Otherwise parsing or the attribute lookup throws, and
                    // the catch block reports the error.
                    XElement xelmEdit = XElement.Parse(status);
                    // editMode is set before the fill because it is passed into the fill. It also
                    // later decides whether the save XML includes the voucher section.
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(xelmEdit, editMode);
                    if (_viewModel._headerData.StorageBin != null)
                        _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                    ReassigningPartyMstDataItemSources();
                    // editedVoucherNo comes from the argument, while editedVoucherSeries below is
                    // the first element of the split returned display number. UpdateMechanism uses
                    // both.
                    this.editedVoucherNo = voucherNo_Edit;
                    // This runs after the fill so the pending ids on the loaded body rows are
                    // available.
                    SetPendingDataForEdit();
                    string voucherNoWithCharacter = xelmEdit.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    _viewModel._summaryData.LastVno = voucherNoWithCharacter;
                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 1);
                    string[] semiSeparatedVoucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherNoWithCharacter);
                    this.editedVoucherSeries = semiSeparatedVoucherSeriesAndVoucherNo[0];

                    _viewModel.DoNotAllowDuplicateProductsInSales();
                    TaxClassReFilling();
                }
                else
                {
                    // An empty result resets editMode and returns to EditTransaction so another
                    // voucher can be chosen.
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
                    editMode = false;
                    EditTransaction();
                }
                return status;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Variant for adhoc POS edits that always requests the AccPOS menu id and leaves
        /// _viewModel._menuItemId unchanged. Otherwise it sends the same request, sets editMode,
        /// editedVoucherNo, editedVoucherSeries and the last-voucher display from the result, and
        /// returns the XML text or an empty string.
        /// </summary>
        public string DoEditMechanismForAdhocPOS(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement xelmTrans = new XElement("Voucher");
                XElement xelmVoucherData = new XElement("VoucherData", new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.AccPOSReturn)),
                    new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit));
                xelmVoucherData.Add(new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccPOS)));
                xelmTrans.Add(xelmVoucherData);
                string status = _viewModel.dch.GetResultFromDataBase(SPName.USP_SEL_Fusil_AccPOS_Edit.ToString(), xelmTrans, TransType.Dispatch_Text.ToString());
                if (!string.IsNullOrEmpty(status))
                {
                    _viewModel.ClearingTheTransactionValues();
                    XElement xelmEdit = XElement.Parse(status);
                    editMode = true;
                    if (_viewModel._headerData.StorageBin != null)
                        _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                    ReassigningPartyMstDataItemSources();
                    this.editedVoucherNo = voucherNo_Edit;
                    SetPendingDataForEdit();
                    string voucherNoWithCharacter = xelmEdit.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    _viewModel._summaryData.LastVno = voucherNoWithCharacter;
                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 1); string[] semiSeparatedVoucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherNoWithCharacter);
                    this.editedVoucherSeries = semiSeparatedVoucherSeriesAndVoucherNo[0];
                    TaxClassReFilling();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
                    editMode = false;
                    EditTransaction();
                }
                return status;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Restores pending links for edit. Each body row with a positive PendingId gets its
        /// pending data reloaded, and rows with a PendingId of 0 or less are skipped.
        /// </summary>
        void SetPendingDataForEdit()
        {
            foreach (AccPOSNewBodyData fcItem in _viewModel._bodyDataSource)
            {
                if (fcItem.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(fcItem.PendingId, fcItem);
                }
            }
        }
    }
}
