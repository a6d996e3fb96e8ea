/*
 * Lets a cashier hold the current sale, attach exchange items, credit vouchers and charges, and
 * load a saved voucher back into the screen to edit or reprint it. Each action opens a modal
 * dialog, and the view model's lists and summary are changed only after that dialog's OK. Editing
 * runs through EditTransaction, EditMechanism and DoEditMechanism, and reprinting runs through
 * ReprintTransaction, ReprintMechanism and DoReprintMechanism. Invalid voucher input reopens the
 * same dialog. All of them share the `_viewModel` state and the `editMode`, `_voucherSeries`,
 * `voucherNo` and `editedVoucherNo` fields, which later saves read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using GarlaRex;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using ZendaVan;
using FensaLia;
using TalleTor.DataModel;
using ValdaVio;
using PrivoLia.TransactionsModel;
using DevExpress.Xpf.Grid;
using Newtonsoft.Json;
using RalbeFen.Reports;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace RalbeFen
{
    public partial class AccRetailPOSUC : UserControl
    {
        #region Hold And ReCall Related Functions

        /// <summary>
        /// Computes a retail-POS voucher series and opens the hold dialog with it. If the dialog
        /// saves, it stores the held voucher and then resets the screen for a new sale.
        /// </summary>
        private void btnHoldFunctionality()
        {
            // The series is built from the date and the series texts of branch, party, executive
            // and voucher type. The current `_voucherSeries` is passed as the last argument.
            _viewModel._headerData.VoucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.AccountingRetailPOS), _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
            _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            

            var data = HoldedVoucherProcess(Convert.ToInt32(MenuItemId.SalesHolded), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo, _viewModel);
            if (data.saveClicked)
            {
                // Copies the series and number chosen in the hold dialog into the header, because
                // the hold save below reads them from there.
                _viewModel._headerData.VoucherSeries = data.VoucherSeries;
                _viewModel._headerData.VoucherNo = data.VoucherNo;

                if (!string.IsNullOrEmpty(data.VoucherSeries) && data.VoucherNo > 0)
                {
                    if (data.saveClicked)
                    {
                        // `Convert.ToInt32` turns the bool into 1 for true and 0 for false, so `r
                        // > 0` means the hold save passed validation and got a positive number
                        // back.
                        int r = Convert.ToInt32(SaveHoldedTransaction());

                        if (r > 0)
                        {
                            // After a successful hold, the screen is cleared, the voucher identity
                            // is blanked, both summaries are recomputed, the trans id is reset and
                            // edit mode is left. The next sale then starts as a new entry.
                            ClearTransaction();

                            _viewModel._headerData.VoucherSeries = string.Empty;
                            _viewModel._headerData.VoucherNo = 0;

                            _viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();

                            _viewModel._transId = 0;
                            editMode = false;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Shows the hold dialog modally and returns its data object. The caller checks
        /// `saveClicked` on that object, so a dialog closed without saving changes nothing.
        /// </summary>
        HoldedTransactionsData HoldedVoucherProcess(int menuItemId, string vs, int vno, AccountingPOSViewModelNew viewModel)
        {
            HoldedVouchersUC f = new HoldedVouchersUC("Hold Voucher", menuItemId, vs, vno, viewModel);
            f.cwin.ShowDialog();
            return f._data;
        }
        /// <summary>
        /// Validates the held sale, builds its XML and sends it to the transaction procedure. It
        /// returns true only when the database reply parses as a positive integer.
        /// </summary>
        bool SaveHoldedTransaction()
        {
            bool isValid = false;
            if (HoldedTransactionValidation())
            {
                // The new trans id is the branch's current id from the helper plus one; for
                // example, a returned 41 gives 42. It is set before the XML is built because
                // `GetXElementForSaveForHoldedTransaction` reads `_transId`.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement x = GetXElementForSaveForHoldedTransaction();
                string result = dch.GetResultFromDataBase(SPName.TransOperationsWithGst.ToString(), x, TransType.AddContSaleSalesAndPOSFromTes.ToString());

                // The parsed reply is written into the shared `voucherNo` field. A non-numeric
                // reply, or one of zero or below, leaves `isValid` false.
                isValid = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (isValid && voucherNo > 0)
                {
                    // The success message shows the series and number from the header, not the
                    // number the database returned.
                    string  voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

                    msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + voucherSeriesNo);

                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");

                }
            }
            return isValid;
        }
        /// <summary>
        /// Builds a `Trans` root holding three parts: voucher control data, header data and product
        /// rows, in that order. Only the voucher control data uses the held-sales menu id.
        /// </summary>
        XElement GetXElementForSaveForHoldedTransaction()
        {
            XElement x = new XElement("Trans");

            // A new entry records the logged-in user as the transacting user. In edit mode the
            // user loaded with the voucher is kept.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // Recomputes `_voucherSeries` under the held-sales menu id. The header's
            // `VoucherSeries`, which comes from the hold dialog, is left unchanged and is the one
            // written into the XML below.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.SalesHolded), _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, 
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // `editedVoucherNo` and `editMode` go into the voucher data, so a voucher loaded for
            // editing is saved with its original number.
            XElement transactionValues = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.SalesHolded), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo,
                editedVoucherNo, editMode,  _viewModel._transId);

            XElement headerdataxml = _viewModel.GetHeaderDataXElementForHoldTransaction();
            XElement productsxml = _viewModel.GetProductsDataXElementRowWiseForHoldTransaction();

            x.Add(transactionValues, headerdataxml, productsxml);
           
            return x;
        }
        /// <summary>
        /// Runs the checks for holding in a fixed order: view-model save check, user header rules,
        /// view-model body check, user body rules, then zero credit-voucher and exchange amounts
        /// and no exchange rows. The first failing check shows its own message and the method
        /// returns false.
        /// </summary>
        bool HoldedTransactionValidation()
        {
            if (_viewModel.TransactionValidForSaveInAccountingPOS())
            {
                bool IsHeaderValid = ch.DoUserRequiredHeaderValidation(wpHeader);

                if (IsHeaderValid)
                {
                    if (_viewModel.BodyValidation())
                    {
                        // The row count plus one is passed along with the grid, the rows and the
                        // user-required body field map; for example, three rows gives 4.
                        bool IsBodyValid = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, (_viewModel._bodyDataSource.Count + 1),
                            userRequiredBodyDict);

                        if (IsBodyValid)
                        {

                            // A held sale may not carry credit vouchers or exchange values. Both
                            // summary amounts must be exactly zero, and the exchange list must
                            // also be empty.
                            if ((_viewModel._summaryData.CreditVoucherAmount == 0 && _viewModel._summaryData.ExchangeAmount == 0))
                            {
                              
                                    if (_viewModel._exchangebodyDataSource.Count == 0)
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Success, "Please Remove Exchanged Items.");
                                    }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Success, "Credit Voucher Amount and Exchange Amount Should be Zero.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Please enter required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "Please enter required fields in Body or fix the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please enter the required Fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please enter the required Fields in Header.");

            }


            // Every failing branch above falls through to here.
            return false;
        }

        #endregion
        /// <summary>
        /// Opens the exchange dialog on the current exchange rows, date, storage bin, tax class and
        /// edit mode. On OK it takes the dialog's rows and recomputes the totals.
        /// </summary>
        void btnExchangeFunctionality()
        {
            AccountingExchangeUC exchangeUC = new AccountingExchangeUC(_viewModel._exchangebodyDataSource, _viewModel._headerData.Date, _viewModel._headerData.StorageBin.Id, true, editMode,
                _viewModel._headerData.Date, _viewModel._headerData.TaxClass);
            exchangeUC.txtBarcode.Focus();
            exchangeUC._cwin.ShowDialog();

            if (exchangeUC._cwin.OKClicked)
            {
                // The view model's exchange list is replaced with the dialog's list instead of
                // being merged with it.
                _viewModel._exchangebodyDataSource = exchangeUC._bodyDataSource;

                if (exchangeUC._editedExchangeList != null && exchangeUC._editedExchangeList.Count > 0)
                {
                    // Items the dialog reports as edited are appended to
                    // `beforeEditingExchangeList`. Opening the dialog again appends more items and
                    // does not clear the earlier ones.
                    _viewModel.beforeEditingExchangeList.AddRange(exchangeUC._editedExchangeList);

                }

                // The exchange summary is refreshed first and the overall summary second.
                _viewModel.UpdateExchangeSummaryData();
                _viewModel.UpdateSummaryData();
            }
        }

        #region Multiple Credit Vouchers

        /// <summary>
        /// Opens the credit voucher dialog on the current credit voucher rows. After OK, a
        /// non-empty result replaces the list and fills the summary's voucher number and amount; an
        /// empty result clears all three.
        /// </summary>
        private void MultpleCreditVouchersBtnClickProcess()
        {
            AccCreditVouchersNewUC creditVoucherUC = new AccCreditVouchersNewUC(Convert.ToInt32(MenuItemId.AccountingRetailPOSReturn), editMode, _viewModel._creditVoucherDataSource);
            creditVoucherUC.txtCreditVoucher.Focus();
            creditVoucherUC._cwin.ShowDialog();

            if (creditVoucherUC._cwin.OKClicked)
            {
                if (creditVoucherUC._bodyDataSource != null && creditVoucherUC._bodyDataSource.Count > 0)
                {
                    _viewModel._creditVoucherDataSource = creditVoucherUC._bodyDataSource;
                    _viewModel.AssignCreditVoucherAndAmountToSummaryField();


                }
                else
                {
                    // When the dialog returns no rows, the list, the voucher number text and the
                    // amount are reset together, so the summary never shows a voucher that is no
                    // longer attached.
                    _viewModel._creditVoucherDataSource.Clear();

                    _viewModel._summaryData.CreditVoucherNo = string.Empty;
                    _viewModel._summaryData.CreditVoucherAmount = 0;
                }

            }

        }


        #endregion

        #region Charges And Deductions


        /// <summary>
        /// Opens charges and deductions in a 900 by 400 window. Existing rows are handed to the
        /// dialog, and the totals are recomputed after OK.
        /// </summary>
        private void ChargesandDeductionsProcess()
        {

            ChargesDeductionsUC cdUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");

            CustomWindow cwin = new CustomWindow(cdUC, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                // This assigns the same list object to the dialog, so rows edited in the grid are
                // edited in the view model's list itself. An empty list is not passed, and the
                // dialog then starts with its own list.
                cdUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cdUC.dgBody.ItemsSource = cdUC._chargesDeductionDataSource;
            }
            cwin.ShowDialog();

            if (cwin.OKClicked)
            {
                if (cdUC.Validation())
                {
                    // The dialog's list is taken only when it validates.
                    // `UpdateChargesDeductionsData` still runs after every OK.
                    _viewModel._chargesDeductionDataSource = cdUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargesDeductionsData();
            }
        }
        #endregion

        /// <summary>
        /// Asks for a voucher series and number and passes them to `EditMechanism` on OK.
        /// `EditMechanism` calls back here when the input is incomplete, so the dialog keeps
        /// reopening until it is cancelled or given a series and a number above zero.
        /// </summary>
        public void EditTransaction()
        {
            NewEditTransactionWindow viewTransWindow = new NewEditTransactionWindow(_fmData);
            viewTransWindow.txtVoucherNo.Focus();
            viewTransWindow.cwin.ShowDialog();

            if (viewTransWindow.cwin.OKClicked)
            {
                EditMechanism(viewTransWindow.VoucherSeries, viewTransWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Loads a saved voucher only after a chain of checks: the voucher exists for the retail
        /// POS menu, it is not cancelled, no pending entries have been executed against it, both
        /// edit validations pass, and the OTP step succeeds. If the voucher is not found for this
        /// menu, nothing is shown.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {

                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                if (ch.GivenIdIsValidAgainstInvoice(voucherSeries_Edit, voucherNo_Edit, Convert.ToInt32(MenuItemId.AccountingRetailPOS)))
                {
                    // A true result means the voucher is not cancelled; the else branch reports
                    // the cancelled voucher by its formatted number.
                    if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, Convert.ToInt32(MenuItemId.AccountingRetailPOS)))
                    {
                        int cExecuted = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, Convert.ToInt32(MenuItemId.AccountingRetailPOS));

                        // Any non-zero count of executed pendings blocks the edit. Instead, a
                        // linked-transaction control is created for the formatted voucher number.
                        if (cExecuted == 0)
                        {


                            // The `&&` means the POS exchange check runs only when the
                            // sales-invoice check passed, so at most one blocking message is
                            // shown.
                            if (ValidationForAccountingSalesInvoiceEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit") &&
                                ValidationForAccountingPOSAndPOSExchangeEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                            {
                                if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, (object)_viewModel._headerData))
                                {
                                    DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                                }
                            }
                        }
                        else
                        {
                            string str = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);

                            GetLinkedTransactionWindowUC linkedUc = new GetLinkedTransactionWindowUC(str, true, Convert.ToInt32(MenuItemId.AccountingRetailPOS));

                        }

                    }
                    else
                    {
                        string voucherNoRet = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                        msh.MessageBox(MessageType.Success, "Transaction '" + voucherNoRet + "' is Cancelled");
                    }
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Asks the database whether any barcode on this retail POS voucher was already sold or
        /// used. The check type depends on the RMA login option, and the request also sends the POS
        /// return menu id.
        /// </summary>
        private bool ValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            string voucherNoVS = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement x = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingRetailPOS)),
                new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.AccountingRetailPOSReturn)), new XAttribute("VoucherNo", voucherNoVS)));

            string result = string.Empty;

            if (LoginUserOptions.EnableRMA)
            {
                result = dch.GetResultFromDataBase(SPName.ValidateTransactionForEditAndDelete.ToString(), x, TransType.ValidateAccSalInvEditOrDelIfRMA.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // The reply is read as three cases: "1" blocks with a message, an empty reply
                    // blocks without a message, and any other text allows the action.
                    if (result == "1")
                    {
                        msh.MessageBox(MessageType.Success, "You can't " + delOredit + " this transaction " + voucherNoVS + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;

            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.ValidateTransactionForEditAndDelete.ToString(), x, TransType.ValidateAccSalInvEditOrDelIfNotRMA.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        msh.MessageBox(MessageType.Success, "You can't " + delOredit + " this transaction " + voucherNoVS + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;

            }

        }

        /// <summary>
        /// Asks whether barcodes on this voucher were exchanged in another voucher, choosing the
        /// delete or edit check from `delOredit`. With RMA off, no query is made and the result is
        /// true.
        /// </summary>
        private bool ValidationForAccountingPOSAndPOSExchangeEditAndDelete(string vs, int vn, string delOredit)
        {
            if (LoginUserOptions.EnableRMA)
            {
                string voucherNoVS = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                // The attributes sit directly on the `Voucher` element here, unlike the other
                // requests in this class, which nest them in a `VoucherData` child.
                XElement x = new XElement("Voucher", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingRetailPOS)), new XAttribute("VoucherNo", voucherNoVS));
                string result = string.Empty;


                // Each branch passes its own TransType to the same procedure: the delete path
                // the delete check and the edit path the edit check.
                if (delOredit == "delete")
                {
                    result = dch.GetResultFromDataBase(SPName.ValidatePOSTransactionForEditAndDelete.ToString(), x, TransType.ValidateAccPOSExchangeDelete.ToString());
                }
                else
                {
                    result = dch.GetResultFromDataBase(SPName.ValidatePOSTransactionForEditAndDelete.ToString(), x, TransType.ValidateAccSalesPOSExchangeEdit.ToString());

                }


                // A reply of "1" blocks with a message, an empty reply blocks silently, and
                // anything else allows the edit or delete.
                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        msh.MessageBox(MessageType.Success, "You can't " + delOredit + " this transaction " + voucherNoVS + " because some of the barcodes were already exchanged in another voucher.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Fetches the voucher XML for the retail POS menu and fills the view model from it in edit
        /// mode. It returns the raw XML, or an empty string after an exception.
        /// </summary>
        public string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
           

            try
            {
                XElement x = new XElement("Voucher");

                XElement transactionValues = new XElement("VoucherData", new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.AccountingRetailPOSReturn)),
                    new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit));

                // The menu id is added after the series and number, so the `VoucherData` element
                // carries the return menu id, series, number and menu id.
                transactionValues.Add(new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingRetailPOS)));

                x.Add(transactionValues);

                string voucherxml = dch.GetResultFromDataBase(SPName.TransDataForEditOrView.ToString(), x, TransType.GetTransactionData.ToString());

                if (!string.IsNullOrEmpty(voucherxml))
                {
                    // The previous transaction's values are cleared before the parsed voucher is
                    // filled in. Otherwise rows from the earlier sale would remain alongside the
                    // loaded ones.
                    _viewModel.ClearingTheTransactionValues();

                    XElement element = XElement.Parse(voucherxml);
                    // `editMode` is set before filling because the same flag is passed into the
                    // fill call. Later saves also read it to keep the original voucher number.
                    editMode = true;

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(element, editMode);
                    if (_viewModel._headerData.StorageBin != null)
                        _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;

                    // The combo boxes are pointed at the view model's lists again after the fill.
                    ReassigningPartyMstDataItemSources();

                    if (LoginUserOptions.EnableLoyalityPoints)
                    {
                        GetCustomerLoyalityPointsDef();
                    }

                    // Remembers the number being edited; the hold save reads it through
                    // `GetXElementForSaveForHoldedTransaction`.
                    editedVoucherNo = voucherNo_Edit;
                    SetPendingDataForEdit();

                    
                    // Reads the formatted number from the `VoucherNo` attribute of the `Voucher`
                    // child. The full text goes to `LastVno`, and the first part of its split
                    // becomes `editedVoucherSeries`.
                    string str = element.Element("Voucher").Attribute("VoucherNo").Value.ToString();

                    _viewModel._summaryData.LastVno =str;
                    string[] vs = vsd.GetVoucherSeriesAndVoucherNoBySpliting(str);
                    editedVoucherSeries = vs[0];

                 

                    _viewModel.DoNotAllowDuplicateProductsInSales();         
                    // The last-bill figures are zeroed, so the summary shows no previous bill
                    // while a voucher is being edited.
                    _viewModel._summaryData.LastBillValue = 0;
                    _viewModel._summaryData.LastTotalQty = 0;
                    _viewModel._summaryData.LastBillRefund = 0;
                }
                else
                {
                    // An empty reply means no voucher was found. The method leaves edit mode and
                    // reopens the edit dialog before returning the empty XML.
                    msh.MessageBox(MessageType.Success, "Please enter valid Voucher No");
                    editMode = false;
                    EditTransaction();
                }

                return voucherxml;

            }
            catch (Exception ex)
            {
               msh.MessageBox(MessageType.Error, ex.Message);
                return string.Empty;
            }

        }

        /// <summary>
        /// Reassigns the branch, party and account combo sources after a voucher load. The exchange
        /// sales account combo shares the same sales account list.
        /// </summary>
        private void ReassigningPartyMstDataItemSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;

            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboExSalesAccount.ItemsSource = _viewModel.SalesAccountList;


        }

        /// <summary>
        /// Reloads pending (order) data for every body row that has a positive `PendingId`; other
        /// rows are skipped.
        /// </summary>
        void SetPendingDataForEdit()
        {
            foreach (AccountingPOSBodyDataNew data in _viewModel._bodyDataSource)
            {
                if (data.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(data.PendingId, data);
                }
            }
        }
        /// <summary>
        /// Queries pending details for one id and writes them onto the row. If the reply has
        /// several elements, each one overwrites the previous, so the last element's values remain.
        /// </summary>
        void SetRowPendingDataByPendingId(long pendingId, AccountingPOSBodyDataNew data)
        {
            XElement x = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));

            string result = dch.GetResultFromDataBase(SPName.TransDataForPendingsInSales.ToString(), x, TransType.TransactionDataForPendingIdInSales.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement xe = XElement.Parse(result);

                foreach (XElement xele in xe.Elements())
                {
                    // `PendingTypeId`, `PendingValue` and `PendingSetoffValue` are read without
                    // null checks, so a reply element lacking any of them throws.
                    data.PendingTypeId = Convert.ToInt32(xele.Attribute("PendingTypeId").Value);

                    // Order number, date and reference bill fields are copied only for sales-order
                    // pendings, and only for the attributes that are present.
                    if (data.PendingTypeId.Equals((int)PendingType.SalesOrder))
                    {
                        if (xele.Attribute("PendingVNo") != null)
                        {
                            data.PendingOrderVNo = xele.Attribute("PendingVNo").Value;
                        }
                        if (xele.Attribute("PendingDate") != null)
                        {
                            data.PendingOrderDate = xele.Attribute("PendingDate").Value;
                        }
                        if (xele.Attribute("RefBillNo") != null)
                        {
                            data.PendingOrderRefBillNo = xele.Attribute("RefBillNo").Value;
                        }
                        if (xele.Attribute("RefBillDate") != null)
                        {
                            data.PendingOrderRefBillDate = xele.Attribute("RefBillDate").Value;
                        }

                    }

                    data.PendingQty = Convert.ToDecimal(xele.Attribute("PendingValue").Value);
                    decimal pendingSetoffValue = Convert.ToDecimal(xele.Attribute("PendingSetoffValue").Value);
                    // The balance adds the row's own base quantity back to what is left unset. For
                    // example, a pending value of 10, a setoff of 6 and a row quantity of 4 give
                    // 10 - 6 + 4 = 8.
                    data.PendingBalanceQty = data.PendingQty - pendingSetoffValue + data.QtyInBase;
                }
            }
        }

        /// <summary>
        /// Sends one `MCPVoucherData` element per copy-voucher row, keyed by `TransId`, and
        /// rebuilds the copy-voucher detail list from the reply.
        /// </summary>
        private void GetCopyVoucherDetailedDataForReprint()
        {
            XElement x = new XElement("MCPVoucher");

            foreach (MultipleCopyVNoBodyData data in _viewModel._copyVNoDataSource)
            {
                XElement xmv = new XElement("MCPVoucherData", new XAttribute("TransId", data.TransId));
                x.Add(xmv);
            }
            string result = dch.GetResultFromDataBase(SPName.MCPVNDataForReprint.ToString(), x, TransType.GetCopyVoucherDetailedDataForReprint.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                // The detail list is cleared only when a reply arrives, so an empty reply leaves
                // the previous details in place.
                _viewModel._mCPVNObodyDataSource.Clear();

                XElement xe = XElement.Parse(result);

                foreach (XElement xele in xe.Elements())
                {
                    FillingForMultipleCopyVoucherDetails(xele);

                }
            }
        }

        /// <summary>
        /// Builds one detail row from an element's `VoucherNo`, `Qty` and `Net` attributes. Any
        /// attribute that is absent leaves that field at its default, and the row is always added
        /// to the list.
        /// </summary>
        private void FillingForMultipleCopyVoucherDetails(XElement xele)
        {
            AccountingPOSMCPVNOBodyData _mCPVNOData = new AccountingPOSMCPVNOBodyData();
            if (xele.Attribute("VoucherNo") != null)
                _mCPVNOData.VoucherNo = xele.Attribute("VoucherNo").Value;

            if (xele.Attribute("Qty") != null)
                _mCPVNOData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

            if (xele.Attribute("Net") != null)
                _mCPVNOData.Net = Convert.ToDecimal(xele.Attribute("Net").Value);

            _viewModel._mCPVNObodyDataSource.Add(_mCPVNOData);

        }

        /// <summary>
        /// Opens the print designer for this menu with one named sample object per print section,
        /// plus header and summary objects built from the view model.
        /// </summary>
        void PrintDesignProcess()
        {
            NewPrintDesignHelper dpHelper = new NewPrintDesignHelper(_fmData.MenuItemId);

            List<PrintingDataObjects> lpo = new List<PrintingDataObjects>();

            lpo.Add(new PrintingDataObjects() { Name = "POS", Obj = new AccountingPOSBodyDataNew(_viewModel) });
            lpo.Add(new PrintingDataObjects() { Name = "Body1", Obj = new AccountingPOSBodyDataNew(_viewModel) });
            lpo.Add(new PrintingDataObjects() { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });
            lpo.Add(new PrintingDataObjects() { Name = "Exchange", Obj = new AccountingExchangeData() });
            lpo.Add(new PrintingDataObjects() { Name = "Coupons", Obj = new CouponsBodyData() });
            lpo.Add(new PrintingDataObjects() { Name = "Credit Vouchers", Obj = new AccountingCreditVoucherData() });
            lpo.Add(new PrintingDataObjects() { Name = "Copy Vouchers", Obj = new MultipleCopyVNoBodyData() });
            // "Copy Voucher Details" is registered twice: once with a sample object and once with
            // the live detail list as `ObjList`.
            lpo.Add(new PrintingDataObjects() { Name = "Copy Voucher Details", Obj = new AccountingPOSMCPVNOBodyData() });
            lpo.Add(new PrintingDataObjects() { Name = "Copy Voucher Details", ObjList = _viewModel._mCPVNObodyDataSource });
          


            dpHelper.PrintDesignProcess(new AccountingPOSHeaderDataNew(_viewModel), lpo,  new AccountingPOSSummaryDataNew(_viewModel), PrintMode.Print.ToString());

        }
        #region Reprint Mechanism
        /// <summary>
        /// Asks for a series and number to reprint and always returns true, whether or not anything
        /// was printed.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow reprintWindow = new ReprintWindow(Convert.ToInt32(MenuItemId.AccountingRetailPOS));
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();

            if (reprintWindow.cwin.OKClicked)
            {
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// With a series and a number above zero, it stores them in `_voucherSeries` and
        /// `voucherNo` before loading. Otherwise it reopens the reprint dialog.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {

                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;

                _voucherSeries = voucherSeries_Reprint;
                voucherNo = voucherNo_Reprint;

                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher under the retail POS menu, falling back to the form's base menu id. It
        /// then fills the view model, marks the header as a duplicate and returns the result of
        /// `PrintMechanism` in reprint mode.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                string voucherxml = string.Empty;

                //First try to get the Retail POS Transactions from the Retail POS Menu
                XElement x = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingRetailPOS)),
                      new XAttribute("VS", voucherSeries_Reprint), new XAttribute("VN", voucherNo_Reprint)));
                voucherxml = dch.GetResultFromDataBase(SPName.TransDataForEditOrView.ToString(), x, TransType.GetTransactionData.ToString());


                // if not available check with the base menu.
                if (string.IsNullOrEmpty(voucherxml))
                {
                    XElement x1 = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.BaseMenuItemId),
                                      new XAttribute("VS", voucherSeries_Reprint), new XAttribute("VN", voucherNo_Reprint)));
                    voucherxml = dch.GetResultFromDataBase(SPName.TransDataForEditOrView.ToString(), x1, TransType.GetTransactionData.ToString());

                }

                if (!string.IsNullOrEmpty(voucherxml))
                {
                    _viewModel.ClearingTheTransactionValues();

                    XElement element = XElement.Parse(voucherxml);

                    // True is passed as the edit flag to the fill call, but the `editMode` field
                    // itself is left unchanged by a reprint.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(element, true);

                    // Sets the header's `DuplicateCopy` text to "Duplicate" before
                    // `PrintMechanism` runs.
                    _viewModel._headerData.DuplicateCopy = "Duplicate";

                    return PrintMechanism((int)PrintMode.Reprint);


                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please enter valid Voucher No");
                    // When no voucher is found, the reprint dialog opens again and the method
                    // returns false.
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown as an error message, and the method then returns false.
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            return false;

        }
        #endregion

        /// <summary>
        /// Opens the delete dialog with the header date text. On OK it passes the chosen series and
        /// number to the `DeleteMechanism` overload that takes them.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow viewTransWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, Convert.ToInt32(MenuItemId.AccountingRetailPOS));
            viewTransWindow.txtVoucherSeries.Focus();
            viewTransWindow.cwin.ShowDialog();

            if (viewTransWindow.cwin.OKClicked)
            {
                DeleteMechanism(viewTransWindow.VoucherSeries, viewTransWindow.VoucherNo);

            }
        }
    }
}
