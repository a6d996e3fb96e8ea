/*
 * Implements the jewellery sales invoice screen's save-time validation, the cancel, delete and
 * view flows, manual voucher numbering, and the import and sample file helpers.
 * DoTransactionValidation runs the header, body, credit, account balance, bill value, old gold,
 * reference bill, negative stock and duplicate product checks in a fixed order and stops at the
 * first failure. Cancel, delete and view each open a dialog for a voucher series and number, check
 * them, and then hand the voucher to helpers on ch and vsd; cancel and delete reopen their prompt
 * when the input is invalid. All the methods share _viewModel's header, body and footer data along
 * with the editMode, editedFooterBalance, voucherNo and _voucherSeries fields, which the clearing
 * methods reset for a new voucher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using PendingType = PrivoLia.PendingType;

// ReSharper disable once CheckNamespace
namespace RalbeFen
{
    public partial class JewellerySalesInvoicesUC : ITransaction
    {
        /// <summary>
        /// Returns true only when every check passes. When a check fails, its warning is shown in
        /// the matching else branch and control falls through to the final return false. The credit
        /// limit and credit day checks are the exception: they show their own message, question or
        /// window before returning false. Header checks come first, and later checks read header
        /// values such as the party and contra account.
        /// </summary>
        private bool DoTransactionValidation()
        {
            // View model rules for the header. If they fail, the else branch picks a message based
            // on whether a cash bill account is set.
            var headerValidation = _viewModel.DoHeaderTransactionValidation();

            if (headerValidation)
            {
                // Checks the fields the user marked as required, against the controls in wpHeader.
                var userRequiredHeaderValidation = ch.DoUserRequiredHeaderValidation(wpHeader);

                if(userRequiredHeaderValidation)
                {
                    // View model rules for the body rows. Its failure message also mentions body
                    // errors, unlike the user-required body check below.
                    var validation = _viewModel.DoBodyTransactionValidation();

                    if (validation)
                    {
                        //User Requiremnets for Body
                        var userBodyRequirementValidation = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);

                        // Result of the user-required body check, which is given the grid, its
                        // rows, the row count and userRequiredBodyDict.
                        if (userBodyRequirementValidation)
                        {
                            // No message is shown here when the credit limit or credit day check
                            // fails, because those methods report the failure themselves.
                            if (CreditLimtValidation())
                            {
                                if (CreditDaysValidation())
                                {
                                    // When that option is on, a stored procedure checks the contra
                                    // account against the bill value.
                                    if (ValidationForSalesAccountBalance())
                                    {
                                        // A failure here shows the warning that the bill value
                                        // must be greater than zero.
                                        if (_viewModel.BillValueValidation())
                                        {
                                            // A failure here shows the warning that the bill value
                                            // must cover the adjustments amount.
                                            if (_viewModel.AmountValidation())
                                            {
                                                // After the warning, focus goes to the old gold
                                                // account combo box so the account can be picked.
                                                if (_viewModel.ValidationForOldGoldAccount())
                                                {
                                                    if (RefBillNoValidation())
                                                    {
                                                        // Rows whose stock would go negative. An empty list
                                                        // skips straight to the duplicate product check.
                                                        var negativeBalancesData = _viewModel.DoNotAllowNegativeStockValidation();

                                                        if (negativeBalancesData.Count > 0)
                                                        {
                                                            // Blocking mode. NegativeBalancesListWindow is
                                                            // called with true; a true result refuses the save,
                                                            // while a false result leaves the decision to the
                                                            // duplicate product check.
                                                            if (LoginUserOptions.DoNotAllowNegativeStock)
                                                            {
                                                                if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalancesData, true))
                                                                {
                                                                    return false;
                                                                }
                                                                else
                                                                {
                                                                    if (_viewModel.DoNotAllowDuplicateProductsInJewellerySales())
                                                                    {
                                                                        return true;
                                                                    }
                                                                    else
                                                                    {
                                                                        msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products.");
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Warning mode. NegativeBalancesListWindow is called
                                                                // with false; a true result continues to the
                                                                // duplicate product check, while a false result
                                                                // refuses the save.
                                                                if (LoginUserOptions.EnableNegativeStockWarnings)
                                                                {
                                                                    if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalancesData, false))
                                                                    {
                                                                        if (_viewModel.DoNotAllowDuplicateProductsInJewellerySales())
                                                                        {
                                                                            return true;
                                                                        }
                                                                        else
                                                                        {
                                                                            msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products.");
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
                                                            // Duplicate products in the body block the save in
                                                            // every negative stock path. This is the last check
                                                            // before true is returned.
                                                            if (_viewModel.DoNotAllowDuplicateProductsInJewellerySales())
                                                            {
                                                                return true;
                                                            }
                                                            else
                                                            {
                                                                msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products.");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.Warning, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                                    }
                                                }
                                                else
                                                {
                                                    msh.MessageBox(MessageType.Warning, "Please Select OldGold Account.");
                                                    comboOldGoldAccount.Focus();
                                                }
                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Warning, "Bill value should be greater than or equal to adjustments amount.");
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Warning, "Bill Value should be greater than zero.");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Warning, "Negative balance is not allowed for Sales A/C.");
                                    }
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
                }
            }
            else
            {
                // Header validation failed. A missing cash bill account, or one with Id 0, gets
                // its own message; any other failure gets the general header message.
                if (_viewModel._headerData.CashBillAccount == null || _viewModel._headerData.CashBillAccount.Id == 0)
                {
                    msh.MessageBox(MessageType.Warning, "Please select the CashBill Account.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
                }
            }
            return false;
        }

        /// <summary>
        /// Checks how long the party's balance has been outstanding against PartyCreditDays. With
        /// EnableCreditDaysLocking on, it walks the party's vouchers that carry a balance.
        /// Otherwise, if the sales credit day block or warning option is on, it looks only at the
        /// first pending voucher. With none of these options on, or when the helper returns no
        /// elements, it returns true.
        /// </summary>
        private bool CreditDaysValidation()
        {
            if (LoginUserOptions.EnableCreditDaysLocking)
            {
                // Collects the vouchers used while matching the balance; they are shown to the
                // user if the days are exceeded.
                var voucherDataList = new List<System.Xml.Linq.XElement>();
                decimal balance = 0;

                var noOfDaysVouchersResult = new MasterPropertiesHelper().GetNoofDaysCustomerHavingBalance(_viewModel._headerData.Party.Id);
                if (noOfDaysVouchersResult != null && noOfDaysVouchersResult.HasElements)
                {
                    foreach (var stage in noOfDaysVouchersResult.Elements())
                    {
                        // Only the first element's Balance attribute is read, because the loop
                        // breaks at once.
                        balance = Convert.ToDecimal(stage.Attribute("Balance").Value);
                        break;
                    }
                    // Walks the vouchers in the order returned, subtracting each Debit from the
                    // remaining balance until one voucher's debit covers what is left. Example: a
                    // balance of 1000 with debits 400, 300 and 500 leaves 600, then 300, and the
                    // third voucher covers the rest, so its VoucherDate is the one whose age is
                    // tested.
                    foreach (var stage in noOfDaysVouchersResult.Elements())
                    {
                        if (balance > 0)
                        {
                            if (Convert.ToDecimal(stage.Attribute("Debit").Value) < balance)
                            {
                                voucherDataList.Add(stage);
                                balance = balance - Convert.ToDecimal(stage.Attribute("Debit").Value);
                            }
                            else
                            {
                                voucherDataList.Add(stage);
                                balance = 0;
                                // Days from that voucher's date to the invoice date, both taken at
                                // midnight. Example: a voucher on the 1st and an invoice on the
                                // 12th give 11, which fails a PartyCreditDays of 10.
                                var noOfDays = Convert.ToInt32((_viewModel._headerData.Date.Date - Convert.ToDateTime(stage.Attribute("VoucherDate").Value).Date).Days);
                                if (noOfDays > _viewModel._headerData.PartyCreditDays)
                                {
                                    // The window lists every voucher gathered so far, including
                                    // the covering one.
                                    CreditDaysValidationWindowUC creditDaysValidationWUC = new CreditDaysValidationWindowUC(voucherDataList, _viewModel._headerData.Party.Name);
                                    creditDaysValidationWUC.cwin.ShowDialog();
                                    return false;
                                }
                                // Only the covering voucher's age is tested, so the method returns
                                // here in both outcomes.
                                return true;
                            }
                        }
                        else
                        {
                            // Reached only when the Balance read above is zero or negative,
                            // because a positive balance stays positive until the covering branch
                            // returns; the method then returns true.
                            break;
                        }
                    }
                }
                else
                    return true;
            }
            else if (LoginUserOptions.DoNotSaveTransactionIfCreditDaysExceededInSales || LoginUserOptions.EnableCreditDaysWarningsInSales)
            {
                // Pending vouchers for the party. Only the first element's VoucherDate is used, as
                // the date whose age is tested.
                var noOfDaysVouchersResult = new MasterPropertiesHelper().GetCustomerPendingVoucherData(_viewModel._headerData.Party.Id);
                if (noOfDaysVouchersResult != null && noOfDaysVouchersResult.HasElements)
                {
                    // This starting value is always replaced, because the loop runs at least once
                    // when HasElements is true.
                    DateTime oldVoucherDate = DateTime.Now;
                    foreach (var stage in noOfDaysVouchersResult.Elements())
                    {
                        oldVoucherDate = Convert.ToDateTime(stage.Attribute("VoucherDate").Value);
                        break;
                    }
                    var noOfDays = Convert.ToInt32((_viewModel._headerData.Date.Date - oldVoucherDate.Date).Days);
                    // When both options are on, blocking wins, because the blocking branch returns
                    // first.
                    if (noOfDays > _viewModel._headerData.PartyCreditDays)
                    {
                        if (LoginUserOptions.DoNotSaveTransactionIfCreditDaysExceededInSales)
                        {
                            msh.MessageBox(MessageType.Warning, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit days exceeded");
                            return false;
                        }
                        if (LoginUserOptions.EnableCreditDaysWarningsInSales)
                        {
                            // Ok lets the method go on to return true; Cancel refuses the save.
                            if (msh.MessageBox(MessageType.Question, _viewModel._headerData.Party.Name + " Credit days has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel"))
                            {
                            }
                            else
                                return false;
                        }
                    }
                }
                else
                    return true;
            }
            // Also reached when the debits never cover the balance, and when the days are within
            // the limit.
            return true;
        }

        /// <summary>
        /// Runs the duplicate reference bill check only when the option is on and a RefBillNo is
        /// entered; an empty RefBillNo always passes. RefBillNumberValidation receives the menu
        /// item, transaction id, party, reference number and editMode.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool valReturn = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                valReturn = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                valReturn = true;
            return valReturn;
        }

        /// <summary>
        /// With DoNotAllowExcessLimitForSalesAccountInSales on, sends the contra account Id and the
        /// bill value to Validate_Sales_InvoiceLedgerBalance, as an Mst element holding one MstData
        /// element with AccountId and BillValue attributes. A numeric result above zero passes, and
        /// zero or below fails. An empty or non-numeric result passes, and so does having the
        /// option off.
        /// </summary>
        private bool ValidationForSalesAccountBalance()
        {
            if (LoginUserOptions.DoNotAllowExcessLimitForSalesAccountInSales)
            {
                var xEle = new System.Xml.Linq.XElement("Mst", new System.Xml.Linq.XElement("MstData", new System.Xml.Linq.XAttribute("AccountId", _viewModel._headerData.ContraAccount.Id), new System.Xml.Linq.XAttribute("BillValue", _viewModel._footerData.BillValue)));
                var result = dch.GetResultFromDataBase(SPName.Validate_Sales_InvoiceLedgerBalance.ToString(), xEle, TransType.SalesInvoice.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    decimal outVal = 0;
                    if (decimal.TryParse(result, out outVal))
                    {
                        if (outVal > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the party's credit limit with the balance after this invoice, computed as the
        /// limit minus (party balance minus editedFooterBalance plus the footer balance). A credit
        /// limit of zero or less skips the check in both modes.
        /// </summary>
        public bool CreditLimtValidation()
        {
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInSales)
            {
                if (_viewModel._headerData.PartyCreditLimit > 0)
                {
                    // The blocking path reloads PartyBalance from the account data first; the
                    // warning path below uses the PartyBalance already held in the header.
                    _viewModel._headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(_viewModel._headerData.Party.Id);
                    // Example: a limit of 50000, a party balance of 45000, an editedFooterBalance
                    // of 0 and a footer balance of 6000 give 50000 - 51000 = -1000, so the save is
                    // refused.
                    var val = (_viewModel._headerData.PartyCreditLimit) - (_viewModel._headerData.PartyBalance - editedFooterBalance + _viewModel._footerData.Balance);
                    if (val < 0)
                    {
                        msh.MessageBox(MessageType.Warning, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit limit exceeded");
                        return false;
                    }
                }
            }
            else
            {
                if (LoginUserOptions.EnableCreditLimitWarningsInSales)
                {
                    if (_viewModel._headerData.PartyCreditLimit > 0)
                    {
                        // Uses the same formula as the blocking path. A negative result asks the
                        // user; Cancel returns false, while Ok falls through to true.
                        var val = (_viewModel._headerData.PartyCreditLimit) - (_viewModel._headerData.PartyBalance - editedFooterBalance + _viewModel._footerData.Balance);
                        if (val < 0)
                        {
                            if (msh.MessageBox(MessageType.Question, _viewModel._headerData.Party.Name + " Credit Limit has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel"))
                            {
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Resets the screen for a new voucher. The header is cleared first, then the body; then
        /// NonInventory is restored from its configured value and the footer's bill discount,
        /// adjustment and credit voucher fields are cleared. Zeroing editedFooterBalance means the
        /// credit limit formula subtracts nothing until the field is set again.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            editedFooterBalance = 0;
            ClearingHeaderValues();
            ClearingBodyValues();
            _viewModel._headerData.NonInventory = _viewModel._headerData.NonInventoryForConfiguration;
            _viewModel._footerData.TotalBillDisc = 0;
            _viewModel._footerData.Adjusted = 0;
            _viewModel._footerData.CreditVoucherNo = string.Empty;
            _viewModel._footerData.CreditVoucherAmount = 0;
        }

        /// <summary>
        /// Clears the party, agent, old gold and loyality accounts and the party balance, then
        /// reapplies each configured default whose Id is above zero. Currency, branch, location,
        /// storage bin and tax class are not cleared first, so without a configured default they
        /// keep their current values.
        /// </summary>
        private void ClearingHeaderValues()
        {
            _viewModel._headerData.Party = null;
            comboParty.IsEnabled = true;
            _viewModel._headerData.PartyBalance = 0;
            _viewModel._headerData.Agent = null;
            _viewModel._headerData.OldGoldAccount = null;
            _viewModel._headerData.LoyalityAccount = null;

            if (_viewModel._headerData.PartyForConfiguration != null && _viewModel._headerData.PartyForConfiguration.Id > 0)
                _viewModel._headerData.Party = _viewModel._headerData.PartyForConfiguration;

            if (_viewModel._headerData.CurrencyForConfiguration != null && _viewModel._headerData.CurrencyForConfiguration.Id > 0)
                _viewModel._headerData.Currency = _viewModel._headerData.CurrencyForConfiguration;

            if (_viewModel._headerData.BranchForConfiguration != null && _viewModel._headerData.BranchForConfiguration.Id > 0)
                _viewModel._headerData.Branch = _viewModel._headerData.BranchForConfiguration;

            if (_viewModel._headerData.LocationForConfiguration != null && _viewModel._headerData.LocationForConfiguration.Id > 0)
                _viewModel._headerData.Location = _viewModel._headerData.LocationForConfiguration;

            if (_viewModel._headerData.StorageBinForConfiguration != null && _viewModel._headerData.StorageBinForConfiguration.Id > 0)
                _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBinForConfiguration;

            // The configured tax class is applied only when the configured party's Id is 0.
            if (_viewModel._headerData.TaxClassForConfiguration != null && _viewModel._headerData.TaxClassForConfiguration.Id > 0 && _viewModel._headerData.PartyForConfiguration.Id==0)
                _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;

            if (_viewModel._headerData.AgentForConfiguration != null && _viewModel._headerData.AgentForConfiguration.Id > 0)
                _viewModel._headerData.Agent = _viewModel._headerData.AgentForConfiguration;
            dpDate.ClearSelDate();

            _viewModel.ClearingTextFields();
            _viewModel._footerData.BillDisc = 0;
            _viewModel._footerData.OldGoldSOValue = 0;
            _viewModel._footerData.ExchangeAmount = 0;
            txtCopyVNo.Clear();
            atEditMode = false;
        }

        /// <summary>
        /// Empties the body through the view model, then binds the grid to _bodyDataSource again,
        /// so the grid shows whatever collection the view model holds after ClearBody. Focus moves
        /// to the body grid only outside edit mode.
        /// </summary>
        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();

            dgBody.ItemsSource = _viewModel._bodyDataSource;

            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// Passes the menu data and this control to ConfigHelperForTrans for group filter
        /// configuration and returns its result.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// Prompts for a voucher series and number to cancel; closing the dialog without OK ends
        /// the flow. An empty series, or a number of zero or less, reopens the prompt by calling
        /// this method again. A voucher goes on to cancellation only when it is not already
        /// cancelled, is valid against the invoice, has CheckPendingsExecuted returning 0, and
        /// passes the accounting edit/delete validation for delete.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow newWindow = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            newWindow.txtVoucherNo.Focus();
            newWindow.cwin.ShowDialog();
            if (newWindow.cwin.OKClicked)
            {
                if (newWindow.VoucherNo > 0 && !string.IsNullOrEmpty(newWindow.VoucherSeries))
                {
                    // A false result means the voucher is already cancelled, as the else branch
                    // message states.
                    if (ch.CheckForVoucherCancellation(newWindow.VoucherSeries, newWindow.VoucherNo, _fmData.MenuItemId))
                    {
                        if (ch.GivenIdIsValidAgainstInvoice(newWindow.VoucherSeries, newWindow.VoucherNo, _fmData.MenuItemId))
                        {
                            // Any nonzero result stops the cancellation and hands the voucher
                            // number to GetLinkedTransactionWindowUC instead.
                            var isExecuted = ch.CheckPendingsExecuted(newWindow.VoucherSeries, newWindow.VoucherNo, _fmData.MenuItemId);
                            if (isExecuted == 0)
                            {
                                if (ValidationForAccountingSalesInvoiceEditAndDelete(newWindow.VoucherSeries, newWindow.VoucherNo, "delete"))
                                {
                                    CancelMechanism(newWindow.VoucherSeries, newWindow.VoucherNo);
                                }
                            }
                            else
                            {
                                // Combines the series and number into one voucher number string
                                // for GetLinkedTransactionWindowUC.
                                var voucherNo = vsd.GetVoucherSeriesNoWithCharacter(newWindow.VoucherSeries, newWindow.VoucherNo);
                                GetLinkedTransactionWindowUC glUC = new GetLinkedTransactionWindowUC(voucherNo, false, _fmData.MenuItemId);
                            }
                        }
                        else
                        {
                            var voucherNo = vsd.GetVoucherSeriesNoWithCharacter(newWindow.VoucherSeries, newWindow.VoucherNo);
                            GetLinkedTransactionWindowUC glUC = new GetLinkedTransactionWindowUC(voucherNo, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        var voucherNo = vsd.GetVoucherSeriesNoWithCharacter(newWindow.VoucherSeries, newWindow.VoucherNo);
                        msh.MessageBox(MessageType.Warning, "Transaction '" + voucherNo + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Runs the cancellation process against sptrxCheckJournalReferences.
        /// Reference_Check_Unsuccess_General reopens the cancel prompt. Reference_Check_Success
        /// fetches the cancelled voucher's XML and, when it is not null, inserts it through
        /// spmstCheckIn_SecondaryCancellation with the Cancelled trans type. Any other result ends
        /// the flow here.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                var valReturn = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.sptrxCheckJournalReferences.ToString());
                if (valReturn == (int)ResponseMessage.Reference_Check_Unsuccess_General)
                {
                    CancelMechanism();
                }
                else if (valReturn == (int)ResponseMessage.Reference_Check_Success)
                {
                    var cancelledXEle = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (cancelledXEle != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelledXEle, SPName.spmstCheckIn_SecondaryCancellation.ToString(), TransType.Cancelled.ToString(),_fmData);
                    }
                }
            }
            else
            {
                // An invalid series or number starts again at the prompt.
                CancelMechanism();
            }
        }

        /// <summary>
        /// Prompts for the voucher to delete, passing the current header date string to the dialog;
        /// only an OK click continues.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow newWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            newWindow.txtVoucherNo.Focus();
            newWindow.cwin.ShowDialog();
            if (newWindow.cwin.OKClicked)
            {
                DeleteMechanism(newWindow.VoucherSeries, newWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Deletes a voucher after the same invoice, executed-pending and accounting delete checks
        /// used for cancelling, but without the already-cancelled check. A general reference check
        /// failure reopens the delete prompt; any other result refreshes the screen. An invalid
        /// series or number also reopens the prompt.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    var isExecuted = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                    if (isExecuted == 0)
                    {
                        if (ValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            var valReturn = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.sptrxCheckJournalReferences.ToString());
                            if (valReturn == (int)ResponseMessage.Reference_Check_Unsuccess_General)
                            {
                                DeleteMechanism();
                            }
                            else
                            {
                                RefreshTransaction();
                            }
                        }
                    }
                    else
                    {
                        var voucherNo = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        GetLinkedTransactionWindowUC glUC = new GetLinkedTransactionWindowUC(voucherNo, false, _fmData.MenuItemId);
                    }
                }
                else
                {
                    var voucherNo = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC glUC = new GetLinkedTransactionWindowUC(voucherNo, false, _fmData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Loads a deleted voucher by transaction id and fills the screen with it. An empty id, or
        /// a result with no child elements, leaves the screen as it is.
        /// </summary>
        private void DeletedViewProcess(string transId)
        {
            if (!string.IsNullOrEmpty(transId))
            {
                var dataResult = lh.GetDeletedVoucherData(transId);
                if (dataResult != null && dataResult.HasElements)
                {
                    FillValuesOfTheTransactionForTheEditedVoucherNo(dataResult);
                }
            }
        }

        /// <summary>
        /// Handles each child of the voucher XML in document order, choosing the view model filler
        /// by element name: Header, Collection, Products or Summary. Elements with any other name
        /// are ignored. UpdateFooterData is called right after the body rows are filled from
        /// Products.
        /// </summary>
        private void FillValuesOfTheTransactionForTheEditedVoucherNo(System.Xml.Linq.XElement result)
        {
            foreach (var stage in result.Elements())
            {
                if (stage.Name.ToString() == "Header")
                {
                    _viewModel.HeaderFillingValues(stage, true);
                }
                else if (stage.Name.ToString() == "Collection")
                {
                    _viewModel.CollectionsFillingValuesForCopyVNo(stage, true);
                }
                else if (stage.Name.ToString() == "Products")
                {
                    _viewModel.BodyFillingValues(stage, true, PendingType.None,true);
                    _viewModel.UpdateFooterData();
                }
                else if(stage.Name.ToString()=="Summary")
                {
                    _viewModel.SummaryFillingValues(stage);
                }
            }

        }

        /// <summary>
        /// Prompts for a voucher to view. OK opens it through ViewMechanism; closing without OK
        /// refreshes the screen.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow newWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            newWindow.txtVoucherNo.Focus();
            newWindow.cwin.ShowDialog();
            if (newWindow.cwin.OKClicked)
            {
                ViewMechanism(newWindow.VoucherSeries, newWindow.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Opens the voucher through EditProcess, whose third argument is true when
        /// _fmData.BaseMenuItemId is nonzero. VoucherSeriesDisplay is then called with the header's
        /// LastVNo and 2, whatever the outcome. A non-empty status puts the screen in view mode by
        /// clearing editMode and setting the session's view flag; an empty status refreshes the
        /// screen. An empty series, or a number of zero or less, does nothing.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string editStatus = string.Empty;
                if (_fmData.BaseMenuItemId == 0)
                {
                    editStatus = EditProcess(viewVoucherSeries, viewVoucherNo, false);
                }
                else
                {
                    editStatus = EditProcess(viewVoucherSeries, viewVoucherNo, true);
                }
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);

                if (!string.IsNullOrEmpty(editStatus))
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
        /// If the screen is in edit mode, first clears the screen, recolours the last voucher
        /// number and leaves edit mode, then runs the manual voucher flow. It returns 1 in every
        /// case.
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
        /// Builds the advanced voucher series from the menu item, the date and the
        /// VoucherSeriesText of branch, party, executive, voucher type and contra account, so all
        /// of these header objects must be non-null. The manual voucher dialog then returns the
        /// chosen number and series and which button was clicked.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            var manuvoucherData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            if (manuvoucherData.saveClicked || manuvoucherData.printClicked)
            {
                _viewModel._headerData.VoucherNo = manuvoucherData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manuvoucherData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manuvoucherData.VoucherSeries;
                // ManualVoucher is 1 only while SaveTransaction or PrintTransaction runs for a
                // positive number; a number of zero saves and prints nothing.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manuvoucherData.saveClicked)
                    {
                        var saveResult = SaveTransaction();
                    }
                    else if (manuvoucherData.printClicked)
                    {
                        var printResult = PrintTransaction();
                    }
                }
            }
            // The manual flag, voucherNo and editMode are reset after the dialog, whether or not
            // anything was saved or printed.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// Opens the attachment editor for the body row under the current cell and stores the
        /// returned attachment data back on that row. Items that are not body rows, and rows with
        /// no DocumentAttachmentsData, are left alone.
        /// </summary>
        private void btnDA_Click(object sender, RoutedEventArgs e)
        {
            var result = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;

            if (result != null && result.DocumentAttachmentsData != null)
            {
                DocumentAttachment newResult = new ConfigHelperForTrans().GetDocumentAttachmentData(result.DocumentAttachmentsData);
                result.DocumentAttachmentsData = newResult;
            }
        }

        /// <summary>
        /// Both checkbox events run the same method, which reads _viewModel._headerData.Import
        /// rather than the checkbox itself.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ImportCheckedAndUnCheckedProcess();
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            ImportCheckedAndUnCheckedProcess();
        }

        /// <summary>
        /// Import 1 switches the screen to import layout: the body is cleared, edit mode is left,
        /// header fields are added to the body grid and collapsed in the header, and the sample
        /// file and browse buttons are shown. Import 0 refreshes the whole screen; any other value
        /// does nothing.
        /// </summary>
        private void ImportCheckedAndUnCheckedProcess()
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

                int count = 0;
                // Counts the header panels still visible after collapsing and passes the count to
                // SalesScreenConfigurationAdjustmentProcess. The foreach casts every wpHeader
                // child to StackPanel, so a child of any other type throws InvalidCastException.
                foreach (System.Windows.Controls.StackPanel item in wpHeader.Children)
                {
                    if (item.Visibility == Visibility.Visible)
                    {
                        count++;
                    }
                }

                SalesScreenConfigurationAdjustmentProcess(count);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
            else if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Builds a sample import file with one tab per grid, in this order: the body grid, then
        /// charges and deductions, then payments. Each helper grid gets an extra Ref Bill No
        /// column.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            var chargesDeductions = GetChargesDeductionsUC();
            var payments = GetPaymentsUC();

            GarlaRex.Helpers.GenerateSampleFile generateSampleFile = new GenerateSampleFile();
            List<DataGrid> dgList = new List<DataGrid>();
            dgList.Add(dgBody);
            dgList.Add(chargesDeductions.dgBody);
            dgList.Add(payments.dgBody);
            generateSampleFile.GenerateSampleFileForTransactionsWithTabs(dgList, "SalesInvoice Sample File");
        }


        /// <summary>
        /// Creates a ChargesDeductionsUC with true and adds a Ref Bill No text column, 100 wide,
        /// bound two-way to RefBillNo and updating its source on every property change.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            ChargesDeductionsUC chargesDeductions = new ChargesDeductionsUC(true);

            DataGridTextColumn refBillNo = new DataGridTextColumn();
            refBillNo.Header = "Ref Bill No";
            refBillNo.Width = 100;
            System.Windows.Data.Binding billNo = new System.Windows.Data.Binding("RefBillNo");
            billNo.Mode = System.Windows.Data.BindingMode.TwoWay;
            billNo.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            refBillNo.Binding = billNo;
            chargesDeductions.dgBody.Columns.Add(refBillNo);
            return chargesDeductions;
        }

        /// <summary>
        /// Adds the same Ref Bill No column as GetChargesDeductionsUC, here to a new PaymentsUC.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            PaymentsUC payments = new PaymentsUC(true);

            DataGridTextColumn refBillNo = new DataGridTextColumn();
            refBillNo.Header = "Ref Bill No";
            refBillNo.Width = 100;
            System.Windows.Data.Binding billNo = new System.Windows.Data.Binding("RefBillNo");
            billNo.Mode = System.Windows.Data.BindingMode.TwoWay;
            billNo.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            refBillNo.Binding = billNo;
            payments.dgBody.Columns.Add(refBillNo);
            return payments;
        }

        /// <summary>
        /// The browse button is made visible when Import is 1; clicking it starts
        /// ImportFromExcelProcess.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }
    }
}
