/*
 * Handles the edit, print, reprint, validation and e-waybill steps of a purchase-return screen,
 * all working on the shared _viewModel header, body and footer data. Editing goes from a
 * voucher-number dialog through EditMechanism's chain of checks to EditProcess, which loads the
 * stored transaction into _viewModel and sets editMode. Printing first saves or updates depending
 * on editMode, then PrintMechanism prints and clears the form when printing succeeds. Reprint
 * loads a voucher through the same stored procedure and prints it with variation 2. The e-waybill
 * path loads a voucher, fills e-invoice header fields, calls the generation helper and then flags
 * the matching header rows in the database.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using PrivoLia.TransactionsModel;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Input;
using TalleTor.Helpers;
using FensaLia;
using System.Globalization;

namespace RalbeFen.Transactions
{
    public partial class PurchaseReturnsUC : UserControl, ITransaction, ITransEInv
    {
        /// <summary>
        /// Prints after an e-waybill save: it fetches the pending id for the header branch, then
        /// saves and prints only when Import is 0, and returns false when Import is nonzero or the
        /// save fails.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> PrintTransactionProcessForEWayBill()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = false;
            // Calling the row-edit-ending handler with null arguments pushes any row still being
            // edited in dgBody into the body data before the save reads it.
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 0)
            {
                bool resultbool = await SaveMechanismForEWayBill();
                if (resultbool)
                {
                    result = PrintMechanism(1);
                }
            }
            return result;
        }
        /// <summary>
        /// Fills the e-invoice fields of the loaded header with fixed values and runs
        /// EWaybillButtonProcess. It calls the generation helper only if IsEwaybillEntered is true
        /// afterwards. On success it flags the header rows for transId and returns true; otherwise
        /// it returns false. The wait cursor is restored on both paths.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> GenerateEWBFromReport(string transId, string vs, int vn)
        {
            StartCursor();
            // Category, reverse-charge flag and document type are fixed values here, not taken
            // from the loaded transaction.
            _viewModel._headerData.EInvCategory = "B2B";
            _viewModel._headerData.EInvRegRev = "N";
            _viewModel._headerData.EInvDocType = "OTH";
            _viewModel._headerData.EInvIGSTOnINTRA = "N";
            // When a tax class is set with a positive Id and a non-empty description, the first
            // character of that description replaces the "N" default.
            if (_viewModel._headerData.TaxClass != null && _viewModel._headerData.TaxClass.Id > 0 && !string.IsNullOrEmpty(_viewModel._headerData.TaxClass.Description)) { _viewModel._headerData.EInvIGSTOnINTRA = _viewModel._headerData.TaxClass.Description.Substring(0, 1); }
            // The document number joins series and number with a dash, so series "A" with number
            // 15 gives "A-15".
            _viewModel._headerData.EInvDocNo = vs + "-" + vn.ToString();
            // The invariant culture keeps the separators as slashes whatever the machine culture
            // is, so day 5 of month 3 starts "05/03/" and is followed by a four-digit year.
            _viewModel._headerData.EInvDocDate = _viewModel._headerData.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            _viewModel._headerData.IsEWaybill = 1;
            // IsEwaybillEntered is read only after this call, so what this call leaves in that
            // flag decides whether generation goes ahead.
            EWaybillButtonProcess();
            if (_viewModel._headerData.IsEwaybillEntered)
            {
                CompanyDetailsHelper cdh = new CompanyDetailsHelper();
                CompanyData compData = cdh.GetCompanyDetails();
                EWBGenerationHelper einv = new EWBGenerationHelper();
                // The whole view model goes to the helper together with the "PurRet" tag, so the
                // header fields set above travel with it.
                bool resultIRN = await einv.GenerateEWBForPR(compData, _viewModel, "PurRet");
                if (resultIRN)
                {
                    StopCursor();
                    // Keeps only comma-separated pieces made entirely of digits, after trimming:
                    // "12, 7a, 30" becomes "12,30". An input with no such piece gives an empty
                    // list.
                    string safeTransIds = string.Join(",", (transId ?? string.Empty).Split(',').Select(id => id.Trim()).Where(id => id.Length > 0 && id.All(char.IsDigit)));
                    // Sets SHEdCessAccountId to 1 on every header row whose TransId is in the
                    // filtered list.
                    string query = " Update dbo.Header Set SHEdCessAccountId=1 Where TransId in (" + safeTransIds + ")";
                    string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    // The confirmation appears only when the update returns an empty string, but
                    // the method returns true either way once generation has succeeded.
                    if (string.IsNullOrEmpty(result))
                    {
                        var msgwindow = new CustomMessageBox(MessageType.Window, "E-Waybill Generated.");
                        msgwindow.ShowDialog();
                    }
                    return true;
                }
            }
            StopCursor();
            return false;
        }
        /// <summary>
        /// Sets a global override, so the AppStarting cursor shows over every element until
        /// StopCursor replaces it.
        /// </summary>
        private void StartCursor()
        {
            System.Windows.Input.Mouse.OverrideCursor = Cursors.AppStarting;
        }
        private void StopCursor()
        {
            // Sets the override to Arrow instead of clearing it, so the cursor stays forced to
            // Arrow over all elements.
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Arrow;
        }
        /// <summary>
        /// A document that is an e-waybill only (IsEWaybill 1 and IsEInvoice not 1) passes without
        /// a party GST number. Any other document needs PartyGST, or an error is shown and false is
        /// returned.
        /// </summary>
        private bool ValidationForEInvoice()
        {
            if (_viewModel._headerData.IsEInvoice != 1 && _viewModel._headerData.IsEWaybill.Equals(1))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(_viewModel._headerData.PartyGST))
            {
                return true;
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Customer is not a registered taxpayer");
                return false;
            }
        }
        /// <summary>
        /// Checks the seller company fields in the order GST, company name, Address1, City, PIN and
        /// StateCode, then the buyer fields through VerifySellerDetails. The first missing or bad
        /// field shows its own error and stops the chain, so each call shows at most one message.
        /// </summary>
        private bool ValidationForEInvoiceBuyerAndSellerDetails(CompanyData compData)
        {
            if (!string.IsNullOrEmpty(compData.GST))
            {
                if (!string.IsNullOrEmpty(compData.CompanyName))
                {
                    if (!string.IsNullOrEmpty(compData.Address1))
                    {
                        if (!string.IsNullOrEmpty(compData.City))
                        {
                            if (!string.IsNullOrEmpty(compData.PIN))
                            {
                                int pincompany = 0;
                                // The PIN must parse as an int, so a value such as "56A001" or one
                                // with spaces inside fails with the invalid-PIN message.
                                if (int.TryParse(compData.PIN, out pincompany))
                                {
                                    if (!string.IsNullOrEmpty(compData.StateCode))
                                    {
                                        // True comes back only when all seller fields pass and the
                                        // party checks in VerifySellerDetails also pass.
                                        if (VerifySellerDetails())
                                            return true;
                                    }
                                    else
                                        msh.MessageBox(MessageType.Error, "Seller State Code is missing in company details.");
                                }
                                else
                                    msh.MessageBox(MessageType.Error, "Seller PIN Code is invalid in company details.");
                            }
                            else
                                msh.MessageBox(MessageType.Error, "Seller PIN Code is missing in company details.");
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Seller Location(city) is missing in company details.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Seller Address1 is missing in company details.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Seller Legal Name(company name) is missing in company details.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Seller GST No is missing in company details.");
            }
            return false;
        }
        /// <summary>
        /// Despite its name, this checks the party (buyer) fields on the header: GST, name,
        /// Address1, city, state, then PIN. E-waybill-only documents skip all of these checks, just
        /// as in ValidationForEInvoice.
        /// </summary>
        private bool VerifySellerDetails()
        {
            //Buyer Details Check
            if (_viewModel._headerData.IsEInvoice != 1 && _viewModel._headerData.IsEWaybill.Equals(1))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(_viewModel._headerData.PartyGST))
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.PartyName))
                {
                    if (!string.IsNullOrEmpty(_viewModel._headerData.PartyAddress1))
                    {
                        if (!string.IsNullOrEmpty(_viewModel._headerData.PartyCity))
                        {
                            if (!string.IsNullOrEmpty(_viewModel._headerData.PartyState))
                            {
                                // An empty PartyPIN passes here. Only a PIN that is present but
                                // does not parse as an int is rejected.
                                if (!string.IsNullOrEmpty(_viewModel._headerData.PartyPIN))
                                {
                                    int pin = 0;
                                    if (int.TryParse(_viewModel._headerData.PartyPIN, out pin))
                                    {
                                        return true;
                                    }
                                    else
                                        msh.MessageBox(MessageType.Error, "Buyer PIN Code is invalid in buyer details.");
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Buyer State Code & POS State code is missing in buyer details.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Buyer Location(city) is missing in buyer details.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Buyer Address1 is missing in buyer details.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Buyer Legal Name(buyer name) is missing in buyer details.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Buyer GST No is missing in buyer details.");
            }
            return false;
        }
        /// <summary>
        /// Does no work and always returns false.
        /// </summary>
        public bool ViewTransactionEInv(int menuItemId, string transId, string vs, int vn)
        {
            return false;
        }
        /// <summary>
        /// Swaps _fmData.MenuItemId to the given id only while the voucher loads, then restores it.
        /// After that it starts e-waybill generation on the loaded values and returns true without
        /// waiting for the result.
        /// </summary>
        public bool ViewTransactionEWB(int menuItemId, string transId, string vs, int vn)
        {
            int previousMenuItemId = _fmData.MenuItemId;
            _fmData.MenuItemId = menuItemId;
            EditProcess(vs, vn);
            _fmData.MenuItemId = previousMenuItemId;
            // Must come after EditProcess, because GenerateEWBFromReport reads the header that
            // EditProcess fills into _viewModel.
            GenerateEWBFromReport(transId, vs, vn);
            return true;
        }
        /// <summary>
        /// To check the transaction is editable or Not based on through the user entering voucherno to know the status.
        /// </summary>
        private void EditTransactionProcess()
        {
            // Modal dialog; its voucher series and number are used only when OK was clicked.
            NewEditTransactionWindow dceditwindow = new NewEditTransactionWindow(_fmData);
            dceditwindow.txtVoucherNo.Focus();
            dceditwindow.cwin.ShowDialog();

            if (dceditwindow.cwin.OKClicked)
            {
                EditMechanism(dceditwindow.VoucherSeries, dceditwindow.VoucherNo);
            }
        }

        /// <summary>
        /// On click of edit Process
        /// </summary>
        /// <param name="vn">Edit/DoubleClick Voucher Number</param>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A positive number with a non-empty series runs the gates in order: valid id, valid
            // against invoice, not cancelled, e-invoice check, no executed pendings, OTP.
            // DoEditMechanism runs only after all of them pass. Any other input goes back to
            // EditTransaction.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    if (ch.GivenIdIsValidAgainstInvoice(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                    {
                        // A true result lets the edit continue; false shows the "Cancelled"
                        // message with the formatted voucher number.
                        if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                        {
                            if (EInvValidationForAccountingSalesInvoiceEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                            {
                                // A nonzero count of executed pendings blocks the edit. The
                                // linked-transaction window is opened and the accounts body values
                                // are cleared instead.
                                int pendingsExecuted = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                                if (pendingsExecuted == 0)
                                {
                                    // The edit is loaded only when this OTP step returns true.
                                    // Otherwise nothing else happens here.
                                    if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                    {
                                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                                    }
                                }
                                else
                                {
                                    string vsnIs = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                                    GetLinkedTransactionWindowUC lkdtran = new GetLinkedTransactionWindowUC(vsnIs, true, _fmData.MenuItemId);
                                    _viewModel.ClearingAccountsBodyValues();
                                }
                            }
                        }
                        else
                        {
                            string vs = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                            msh.MessageBox(MessageType.Window, "Transaction '" + vs + "' is Cancelled");
                        }
                    }
                    else
                    {
                        string vs = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        // Failing the check against invoice opens the linked-transaction window
                        // for the formatted voucher number instead of editing.
                        GetLinkedTransactionWindowUC lkdtran = new GetLinkedTransactionWindowUC(vs, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string vs = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Window, "Transaction '" + vs + "' can not be edited");
                }
            }
            else
            {
                // Invalid input (number 0 or less, or empty series) restarts the edit flow instead
                // of showing an error.
                EditTransaction();
            }
        }
        /// <summary>
        /// Asks the database whether the voucher is e-invoice or e-waybill bound. A result of "1"
        /// blocks with a message, any other non-empty result allows the action, and an empty result
        /// blocks without a message.
        /// </summary>
        private bool EInvValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            XElement checkEInv = new XElement("Voucher",
                                   new XElement("VoucherData",
                                              new XAttribute("MenuItemId", _fmData.MenuItemId),
                                              new XAttribute("VS", vs),
                                              new XAttribute("VN", vn)
                                              ));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_EInv_CheckEInvBeforeEditOrDelete.ToString(), checkEInv, TalleTor.LandevelEnums.TransType.SelectTrans.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "1")
                {
                    // delOredit is placed into the text, so passing "edit" gives "You can't edit
                    // this 'E-Invoice' or 'E-WayBill' transaction."
                    msh.MessageBox(MessageType.Window, "You can't " + delOredit + " this 'E-Invoice' or 'E-WayBill' transaction.");
                    return false;
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// On click of edit Process
        /// </summary>
        /// <param name="vn">Edit/DoubleClick Voucher Number</param>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // An empty result from EditProcess means the voucher was not loaded. editMode is then
            // reset and the edit dialog reopens, while a non-empty result leaves the loaded form
            // as it is. Exceptions are shown as error messages rather than rethrown.
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(result))
                {
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Edit Mechanism
        /// </summary>
        /// <param name="voucherSeries_Edit"></param>
        /// <param name="voucherNo_Edit"></param>
        /// <returns></returns>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // Builds the request from _menuItemId, the control's own field, not from
            // _fmData.MenuItemId as EInvValidationForAccountingSalesInvoiceEditAndDelete does.
            XElement editElement = new XElement("Voucher",
                                   new XElement("VoucherData",
                                              new XAttribute("MenuItemId", _menuItemId),
                                              new XAttribute("VS", voucherSeries_Edit),
                                              new XAttribute("VN", voucherNo_Edit)
                                              ));

            string result = string.Empty;

            // Does The Actual Process Of Accessing The Database And Sending The Result.
            result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_FillValuesForTheEditedTransation.ToString(), editElement, TalleTor.LandevelEnums.TransType.Edit.ToString());  // 5 IDENTIFIES TO FETCH SELECT TRANS FROM SERVER
            if (!string.IsNullOrEmpty(result))
            {
                // The form is cleared before the fill so that values from an earlier transaction
                // do not mix with the loaded one.
                ClearingTheTransactionValues();
                //Convert The Result To The XElement For Processing.
                XElement reObj = XElement.Parse(result);

                /// Fills the Required Transaction Values.
                editMode = true;
                // editMode is set to true before the fill and passed to it, so the view model
                // fills in edit mode.
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(reObj, true, editMode);
                ReassignPartyMstDataItemsSources();
                // The branch combo is locked while a loaded voucher is being edited;
                // editedVoucherNo and editedVoucherSeries hold the voucher being changed.
                comboBranch.IsEnabled = false;
                editedVoucherNo = voucherNo_Edit;
                string LastVoucherNo = tvh.GetEditedVoucherVS(reObj);
                _viewModel._headerData.LastVNo = LastVoucherNo;
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                // Splits the loaded voucher text into series and number; element 0, the series, is
                // kept.
                string[] vsvnsplitted = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(LastVoucherNo);
                editedVoucherSeries = vsvnsplitted[0];
                if (_viewModel._headerData.StorageBin != null) _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // The footer Balance is subtracted from the party balance, so 1000 with a footer
                // balance of 250 becomes 750.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance - _viewModel._footerData.Balance;

                ExpiryDateForScanning();
            }
            else
            {
                // On an empty result the message is shown, editMode stays false and the empty
                // string is returned, which is what makes DoEditMechanism reopen the dialog.
                msh.MessageBox(MessageType.Window, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }
        private void ReassignPartyMstDataItemsSources()
        {
            // Rebinds the branch, contra-account and party combos to the view model lists after a
            // fill.
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>
        /// On Click of Design
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            // Design mode opens the print designer with empty header and body data and a summary
            // built from the current view model.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Design.ToString());
            pdh.PrintDesignProcess(new PurchaseVouchersHeaderData(null), new PurchaseVouchersBodyData(null), new PurchaseVouchersSummaryData(_viewModel), PrintMode.Design.ToString());
        }

        /// <summary>
        /// Transaction Print Process.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            // To get the Pending Id....
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            // A new document is saved and an edited one is updated. Printing with variation 1
            // happens only after that step reports success.
            bool result = false;
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    result = PrintMechanism(1);
                }
            }
            else
            {
                // After a successful update the last voucher number is recoloured and editMode is
                // cleared before printing, so the form is no longer in edit mode.
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    result = PrintMechanism(1);
                }
            }
            return result;
        }

        /// <summary>
        /// Print Mechanism
        /// </summary>
        /// <param name="printVariation">printVariation either 1 or 2 1 for print/design 2 for reprint</param>
        private bool PrintMechanism(int printVariation)
        {
            bool result = false;
            // The header takes its series and number from the _voucherSeries and voucherNo fields,
            // which the save or reprint paths are expected to have set, and the display text is
            // then formatted from them.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            // Drops the final body entry before printing. With three entries, two are printed and
            // RowCount becomes 2. The removal happens whether or not printing then succeeds.
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            // When sendEmail is set, the print helper also gets the formatted voucher number and
            // the party's email address.
            if (sendEmail)
            {
                ph._emailPrintHelper = true;
                ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                ph._toMailId = _viewModel._headerData.PartyEmail;
            }
            result = ph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);
            // Only a successful print clears the form, restores configured defaults and recomputes
            // footer and summary values.
            if (result)
            {
                ClearingTheTransactionValues();
                SetConfigurationDefaultValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return result;
        }

        /// <summary>
        /// Opens the reprint dialog and reprints only when OK was clicked, but always returns true.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow pWin = new ReprintWindow(_menuItemId);
            pWin.txtVoucherSeries.Focus();
            pWin.cwin.ShowDialog();

            if (pWin.cwin.OKClicked)
            {
                ReprintMechanism(pWin.VoucherSeries, pWin.VoucherNo);
            }
            return true;
        }
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // A valid series and number are stored in voucherNo, which PrintMechanism reads, then
            // printed, and the form is refreshed. Invalid input reopens the reprint flow.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                voucherNo = voucherNo_Reprint;
                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }
        /// <summary>
        /// Loads the voucher through the same stored procedure as editing, sets _voucherSeries from
        /// the loaded voucher text, and prints with variation 2. An empty result shows a message
        /// and reopens the reprint flow. Exceptions are shown and false is returned.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement printElement = new XElement("Voucher",
                                       new XElement("VoucherData",
                                                  new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("VS", voucherSeries_Reprint),
                                                  new XAttribute("VN", voucherNo_Reprint)
                                                  ));
                string result = string.Empty;

                // Does The Actual Process Of Accessing The Database And Sending The Result.        
                result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_FillValuesForTheEditedTransation.ToString(), printElement, TalleTor.LandevelEnums.TransType.Edit.ToString());  // 5 IDENTIFIES TO FETCH SELECT TRANS FROM SERVER
                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();
                    //Convert The Result To The XElement For Processing.
                    XElement reObj = XElement.Parse(result);
                    string LastVoucherNo = tvh.GetEditedVoucherVS(reObj);
                    string[] vsvnsplitted = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(LastVoucherNo);
                    _voucherSeries = vsvnsplitted[0];
                    // The edit flag is passed as true here even though editMode itself is not
                    // changed.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(reObj, true, true);// Fills the Required Transaction Values.
                    ReassignPartyMstDataItemsSources();
                    return PrintMechanism(2);
                }
                else
                {
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        ///  Configuration
        /// </summary>
        /// <returns>bool</returns>
        private bool ConfigureTransactionProcess()
        {
            // Delegates to the configuration helper, passing the form data and this control.
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        ///  Validation
        /// </summary>    
        /// <returns>bool</returns>
        private bool ValidTransactionProcess()
        {
            // Runs the checks in a fixed order: header, user-required header fields,
            // purchase-return body rules, user-required body fields, summary fields, bill value,
            // amount, reference bill number, then negative stock. The first failure shows its own
            // message and returns false.
            bool headerResult = _viewModel.DoHeaderTransactionValidation();
            if (headerResult)
            {
                bool userRequiedFieldsValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (userRequiedFieldsValidation)
                {
                    bool bodyResult = _viewModel.DoBodyTransactionValidationForPurchaseReturn();
                    if (bodyResult)
                    {
                        bool userRequiedFieldsValidationBody = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (userRequiedFieldsValidationBody)
                        {
                            // The summary panel is checked with the same routine used for the
                            // header panel.
                            bool userRequiedFieldsValidationBody1 = ch.DoUserRequiredHeaderValidation(wpSummary);
                            if (userRequiedFieldsValidationBody1)
                            {
                                if (_viewModel.BillValueValidation())
                                {
                                    if (_viewModel.AmountValidation())
                                    {
                                        if (RefBillNoValidation())

                                        {

                                            List<NegativeBalancesData> NegativeBalanceList = _viewModel.DoNotAllowNegativeStockValidation();
                                            // With no negative balances the check passes. If
                                            // DoNotAllowNegativeStock is on, a true result from
                                            // the window fails validation and otherwise the
                                            // duplicate-product check decides. If only warnings
                                            // are on, the window's result is returned. If neither
                                            // option is on, validation passes.
                                            if (NegativeBalanceList.Count > 0)
                                            {
                                                if (LoginUserOptions.DoNotAllowNegativeStock)
                                                {
                                                    if (new ConfigHelperForTrans().NegativeBalancesListWindow(NegativeBalanceList, true)) { return false; }
                                                    if (_viewModel.DoNotAllowDuplicateProducts()) return true;
                                                    else
                                                        msh.MessageBox(MessageType.Window, "Duplicate Products exists in Body, please give another Products.");
                                                    return false;
                                                }
                                                else if (LoginUserOptions.EnableNegativeStockWarnings)
                                                {
                                                    if (new ConfigHelperForTrans().NegativeBalancesListWindow(NegativeBalanceList, false))
                                                        return true;
                                                    else
                                                        return false;
                                                }
                                            }
                                            else
                                            { return true; }
                                            return true;
                                        }
                                        else
                                            msh.MessageBox(MessageType.Window, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                    }
                                    else
                                        msh.MessageBox(MessageType.Window, "Bill value should be greater than or equal to adjustments amount.");
                                }
                                else
                                    msh.MessageBox(MessageType.Window, "Bill value should be greater than zero.");
                            }
                            else
                                msh.MessageBox(MessageType.Window, "Please enter the required fields in Summary.");
                        }
                        else
                            msh.MessageBox(MessageType.Window, "Please enter the required fields in Body.");
                    }
                    else
                        msh.MessageBox(MessageType.Window, "Please enter the required fields in Body or fixe the errors in Body");
                }
                else
                    msh.MessageBox(MessageType.Window, "Please enter the required fields in Header.");
            }
            else
                msh.MessageBox(MessageType.Window, "Please enter the required fields in Header.");

            return false;
        }

        /// <summary>
        /// Checked only when the option is on and RefBillNo is non-empty. The helper gets the
        /// transaction id and editMode along with the party and bill number; in every other case
        /// the check passes.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool result = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                result = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                result = true;
            return result;
        }

        /// <summary>
        /// Returns true at once when RMA is off. Otherwise each body row whose product passes the
        /// barcode-type check is looked up by barcode, and any row the database does not find is
        /// collected, shown in a window, and makes the method return false.
        /// </summary>
        public bool OnSaveBarcodeValidation(List<PurchaseVouchersBodyData> bodyObj)
        {
            List<CheckBarcodeExistsData> barcodesnotExistLstObj = new List<CheckBarcodeExistsData>();
            if (LoginUserOptions.EnableRMA)
            {
                int i = 0;
                foreach (PurchaseVouchersBodyData purBody in bodyObj)
                {
                    i += 1;
                    if (i > (bodyObj.Count())) break;
                    // Reads the row's Product property through reflection to get its id, which is
                    // then used to fetch the product's master data.
                    CommonMstData product = (CommonMstData)purBody.GetType().GetProperty("Product").GetValue(purBody, null);
                    MstBaseUnitData productMst = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                    if (new BarcodesValidationHelper().ValidationForAllBarcodeTypes(productMst.IsSerialNoProduct))
                    {
                        XElement infoXelemBarcodes = new XElement("Barcode");
                        XElement infoXelem = new XElement("BarcodeData",
                                                   new XAttribute("Barcode", purBody.LineInfo),
                                                   new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                                                   new XAttribute("ColorId", purBody.Color.Id),
                                                   new XAttribute("SizeId", purBody.Size.Id),
                                                   new XAttribute("PRate", purBody.PRate),
                                                   new XAttribute("SalesRate", purBody.SalesRate),
                                                   new XAttribute("MRP", purBody.MRP),
                                                   new XAttribute("ExpiryDate", purBody.ExpiryDate),
                                                   new XAttribute("MarginRate", purBody.MarginPercentage),
                                                   new XAttribute("SDiscRate", purBody.SDiscRate),
                                                   new XAttribute("RackId", purBody.Rack.Id),
                                                   new XAttribute("StyleNo", purBody.StyleNo),
                                                   new XAttribute("UPLUG", purBody.UPLUG),
                                                  new XAttribute("ProductId", product.Id)
                                                   );
                        // With DoNotAllowDuplicateBarcode on, the element is built but no database
                        // call is made, so those rows are never added to the not-found list.
                        if (LoginUserOptions.DoNotAllowDuplicateBarcode)
                            infoXelemBarcodes.Add(infoXelem);
                        else
                        {
                            // Five MenuItemData elements are placed ahead of the BarcodeData
                            // element in the request sent to SP_CheckBarcodeExists.
                            XElement Femenu = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales_Returns)));
                            infoXelemBarcodes.Add(Femenu);
                            XElement serialMenuItem = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Services)));
                            infoXelemBarcodes.Add(serialMenuItem);
                            XElement pickItem = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Picking)));
                            infoXelemBarcodes.Add(pickItem);
                            XElement rackItem = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RackMoving)));
                            infoXelemBarcodes.Add(rackItem);
                            XElement PosItem = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.POS)));
                            infoXelemBarcodes.Add(PosItem);
                            infoXelemBarcodes.Add(infoXelem);

                            // Does The Actual Process Of Accessing The Database And Sending The Result.        
                            string result = dch.GetResultFromDataBase(SPName.SP_CheckBarcodeExists.ToString(), infoXelemBarcodes, TransType.Select.ToString());
                            // An empty result from the lookup is taken as the barcode not
                            // existing, and the product name and barcode are recorded.
                            if (string.IsNullOrEmpty(result))
                            {
                                CheckBarcodeExistsData LineValue = new CheckBarcodeExistsData();
                                LineValue.Product = purBody.Product.Name;
                                LineValue.Barcode = purBody.LineInfo;
                                barcodesnotExistLstObj.Add(LineValue);
                            }
                        }
                    }
                }
            }
            else
                return true;


            // Any collected rows are listed in a window and the save check fails; with none it
            // passes.
            if (barcodesnotExistLstObj.Count > 0)
            {
                DuplicateBarcodesWindow(barcodesnotExistLstObj);
                return false;
            }
            else
                return true;
        }
    }
}
