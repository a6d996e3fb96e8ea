/*
 * Handles the edit, reprint, delete, hold and recall paths of the advanced POS accounting screen,
 * plus buttons that open side dialogs for print design, exchange, credit voucher, charges and
 * customer info. Edit and reprint both send a VoucherData element with the menu item, series and
 * number to GetResultFromDataBase, clear the body, parse the returned XML and load it into
 * _viewModel; reprint then calls PrintMechanism(2). Reprint and delete prompt in a dialog and call
 * themselves again when the entered voucher is invalid, and delete also does so when the deletion
 * process returns 3. Hold validates the current entry, builds a Trans element of voucher, header
 * and product parts and saves it under the hold menu item, either with a new trans id or with
 * HoldedAgainstTransId. These paths share the fields editMode, editedVoucherNo,
 * editedVoucherSeries, _voucherSeries, voucherNo and _viewModel._transId, so the order in which
 * they are set matters.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Media;
using ValdaVio;
using System.Diagnostics;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using NewDeleteTransactionWindow = GarlaRex.NewDeleteTransactionWindow;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPOSAdvancedUC.xaml
    /// </summary>
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        #region Edit Process

        /// <summary>
        /// Loads an existing voucher into the screen for editing and returns the raw result string,
        /// which is null or empty when no voucher matched so the caller can tell success from
        /// failure.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // Unlike the reprint request, this one also carries POSReturnMenuItemId, the return
            // menu item id as an int, next to the series and number being edited.
            XElement xelement = new XElement("Voucher",
               new XElement("VoucherData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("VS", voucherSeries_Edit),
                    new XAttribute("VN", voucherNo_Edit),
                    new XAttribute("POSReturnMenuItemId", System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACCT_POS_ADV_RETURN))
                    )
               );
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_UI_CS_TRANSACTION_DATASET_SELECT.ToString(), xelement, TalleTor.LandevelEnums.TransType.TRNSTYP_ACCT_POS_ADV.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // The current rows are cleared before the fetched voucher is loaded so its rows do
                // not mix with what was on screen.
                ClearingAccountsBodyValues();
                XElement Template = XElement.Parse(result);
                // editMode is set before FillValuesOfTheTransactionForTheEditedVoucherNo because
                // its value is passed in as the third argument.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(Template, true, editMode);
                // Check boxes are not bound to the header data, so they are set again from the
                // loaded ByCard and IsCreditBill values.
                ReassignCheckBoxValues();
                HidingFeildsWhileEdit();
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // The voucher number is taken from the argument, while the series is split out of
                // the formatted VS string read from the template, so both fields match the stored
                // voucher.
                editedVoucherNo = voucherNo_Edit;
                string eveoucherVS = _viewModel.tvH.GetEditedVoucherVS(Template);
                _viewModel._headerData.LastVNo = eveoucherVS;
                string[] vsandvn = vdh.GetVoucherSeriesAndVoucherNoBySpliting(eveoucherVS);
                // Index 0 of the split result is the series part; the number part is not used here
                // because editedVoucherNo already holds it.
                editedVoucherSeries = vsandvn[0];
                TaxClassReFilling();
                // The last-bill totals are zeroed because they describe the previous sale, not the
                // voucher now being edited.
                _viewModel._headerData.LastBillValue = 0.00M;
                _viewModel._headerData.LastTotalQty = 0.00M;
                _viewModel._headerData.LastBillRefund = 0.00M;
                // The last voucher number is painted red while an edited voucher is on screen.
                txtLastVNo.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                // On an empty result only editMode is reset; fields such as editedVoucherNo keep
                // whatever an earlier edit left in them.
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Runs only while isReposting is true and the tax class has a positive Id, then replaces
        /// the tax class with the record that GetCommonMstData returns for that same id; an Id of 0
        /// or less leaves it as loaded.
        /// </summary>
        private void TaxClassReFilling()
        {
            if (isReposting == true)
            {
                if (_viewModel._headerData.TaxClass.Id > 0)
                {
                    long taxClassId = _viewModel._headerData.TaxClass.Id;
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(taxClassId);
                }
            }
        }

        /// <summary>
        /// Returns true only when the user answers Yes to the repost prompt.
        /// </summary>
        public bool Reposting()
        {
            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Do you want to Repost the Transaction", "Yes", "No"))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// A positive ByCard or IsCreditBill value checks the matching box; zero or a negative
        /// value unchecks it.
        /// </summary>
        private void ReassignCheckBoxValues()
        {
            if (_viewModel._headerData.ByCard > 0)
            {
                chbxByCard.IsChecked = true;
            }
            else
            {
                chbxByCard.IsChecked = false;
            }
            if (_viewModel._headerData.IsCreditBill > 0)
            {
                chbxIsCreditBill.IsChecked = true;
            }
            else
            {
                chbxIsCreditBill.IsChecked = false;
            }
        }

        /// <summary>
        /// The hold and on-hold panels are collapsed while a voucher is being edited, so neither
        /// hold path can be started from this state.
        /// </summary>
        private void HidingFeildsWhileEdit()
        {
            spHold.Visibility = Visibility.Collapsed;
            spOnHold.Visibility = Visibility.Collapsed;
        }

        #endregion End Of Edit Process

        #region Button Event Handlers

        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            PrintDesignTransaction();
            SetFocusToBarcode();
        }

        /// <summary>
        /// Builds the named data sets for the print designer: POS and Body1 both wrap the same view
        /// model body, Charges Deductions uses the header date, exchange rate and tax class with
        /// mode "2", while Exchange and Bills Adjustments get new, empty objects.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> _PrintingData = new List<PrintingDataObjects>();
            _PrintingData.Add(new PrintingDataObjects()
            {
                Name = "POS",
                Obj = new AccountingPOSAdvancedBodyData(_viewModel)
            });
            _PrintingData.Add(new PrintingDataObjects()
            {
                Name = "Body1",
                Obj = new AccountingPOSAdvancedBodyData(_viewModel)
            });
            _PrintingData.Add(new PrintingDataObjects()
            {
                Name = "Charges Deductions",
                Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2")
            });
            _PrintingData.Add(new PrintingDataObjects()
            {
                Name = "Exchange",
                Obj = new SMPOSExchangeData()
            });
            _PrintingData.Add(new PrintingDataObjects()
            {
                Name = "Bills Adjustments",
                Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel())
            });
            // Header and summary objects are built from the same view model, and the print mode is
            // passed as the name of PrintMode.Repeated.
            pdh.PrintDesignProcess(new AccountingPOSAdvancedHeaderData(_viewModel), _PrintingData, new AccountingPOSAdvancedSummaryData(_viewModel), ValdaVio.PrintMode.Repeated.ToString());
        }

        /// <summary>
        /// reprintDone is a re-entry guard: a second click while the reprint dialog is open does
        /// nothing, and the flag is cleared once the whole reprint flow returns.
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

        /// <summary>
        /// Shows the reprint dialog prefilled with the current voucher series and returns true
        /// whether or not a reprint happened.
        /// </summary>
        public bool ReprintTransaction()
        {
            GarlaRex.ReprintWindow _reprintWindow = new GarlaRex.ReprintWindow(menuItemId);
            // The series is rebuilt from the date, the branch, party, executive and voucher type
            // series texts, the manual voucher setting and the last _voucherSeries, and it is also
            // written back into the header.
            _viewModel._headerData.VoucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(menuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, String.Empty, String.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            _reprintWindow.txtVoucherSeries.Text = _viewModel._headerData.VoucherSeries;
            // Focusing and selecting the series text lets the user type over the suggested series
            // at once.
            _reprintWindow.txtVoucherSeries.Focus();
            _reprintWindow.txtVoucherSeries.SelectAll();
            _reprintWindow.cwin.ShowDialog();
            // Cancelling the dialog skips the reprint entirely.
            if (_reprintWindow.cwin.OKClicked)
            {
                ReprintMechanism(_reprintWindow.VoucherSeries, (_reprintWindow.VoucherNo));
            }
            return true;
        }

        /// <summary>
        /// A request counts as valid only when the number is above 0 and the series is not empty;
        /// anything else reopens the dialog, so the user is asked again until the entry is valid or
        /// the dialog is cancelled.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && string.IsNullOrEmpty(reprintVoucherSeries) == false)
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                // The chosen series and number are also stored in the shared _voucherSeries and
                // voucherNo fields before the voucher is fetched.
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
        /// Fetches the voucher, loads it into the view model and prints it, returning the print
        /// result; it returns false on an empty result or on any exception.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xelement = new XElement("Voucher",
                new XElement("VoucherData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("VS", voucherSeries_Reprint),
                    new XAttribute("VN", voucherNo_Reprint)
                    )
                );
                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_UI_CS_TRANSACTION_DATASET_SELECT.ToString(), xelement, TalleTor.LandevelEnums.TransType.TRNSTYP_ACCT_POS_ADV.ToString());
                if (!String.IsNullOrEmpty(result))
                {
                    ClearingAccountsBodyValues();
                    XElement Template = XElement.Parse(result);
                    // The third argument is the literal true here, whereas EditProcess passes the
                    // editMode field; the editMode field itself is not changed by a reprint.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(Template, true, true);
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Please enter valid Voucher No");
                    // An unknown voucher shows a warning and reopens the reprint dialog, so this
                    // method can run again nested inside the call stack.
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the query, the XML parse or printing, is shown as a message
                // rather than being thrown further.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Check_Warning, ex.Message);
            }
            return false;
        }

        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            // Screens with a positive BaseMenuItemId use the two-argument overload; all others
            // pass an extra argument of 1.
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Same re-entry guard as reprint, using deleteDone so that a second click during
            // deletion is ignored.
            if (!deleteDone)
            {
                deleteDone = true;
                DeleteMechanism();
                deleteDone = false;
            }
        }

        /// <summary>
        /// Suggests a series and asks which voucher to delete, then hands the answer to the
        /// overload below.
        /// </summary>
        private void DeleteMechanism()
        {
            // Unlike the reprint and hold paths, the party series text is replaced by an empty
            // string when the series is built here.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, String.Empty, String.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            NewDeleteTransactionWindow _reprintWindow = new NewDeleteTransactionWindow(_voucherSeries, _viewModel._headerData.DateAsString, _fmData.MenuItemId);
            _reprintWindow.txtVoucherNo.Focus();
            _reprintWindow.cwin.ShowDialog();
            if (_reprintWindow.cwin.OKClicked)
            {
                DeleteMechanism(_reprintWindow.VoucherSeries, _reprintWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Deletes a voucher only when it is valid, has no executed pendings and passes the
        /// sold-or-used check; an invalid entry reopens the delete dialog.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && string.IsNullOrEmpty(deleteVoucherSeries) == false)
            {
                int pendingsexecuted = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, menuItemId);
                // A count of 0 means no pendings were executed against this voucher; any other
                // count goes to the linked transactions window instead.
                if (pendingsexecuted == 0)
                {
                    if (ValidationForSuperMarketOutputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                    {
                        // The menu item data passed to the deletion process carries only
                        // MenuItemId.
                        TalleTor.Constants.LandevelMenuItemData result = new TalleTor.Constants.LandevelMenuItemData();
                        result.MenuItemId = menuItemId;

                        int deletionResult = ch.TransactionsDeletionProcessForAccounting(result, deleteVoucherSeries, deleteVoucherNo, TalleTor.LandevelEnums.SPName.SP_UI_CS_TRANSACTION_DATASET_SELECT.ToString());
                        // A deletion result of 3 reopens the delete dialog; any other value
                        // reloads the screen through RefreshTransaction.
                        if (deletionResult == 3)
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
                    string voucherSeriesNoWithChar = vdh.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);

                    GetLinkedTransactionWindowUC GetLinkedTransactionWindowUC = new GetLinkedTransactionWindowUC(voucherSeriesNoWithChar, false, menuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Returns true only when the validation query returns a non-empty value other than "1";
        /// "1" warns that products were sold or used, and an empty result returns false without a
        /// message.
        /// </summary>
        private bool ValidationForSuperMarketOutputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string voucherSeriesNoWithChar = vdh.GetVoucherSeriesNoWithCharacter(vs, vn);
            // Unlike the edit and reprint requests, this one sends the formatted series-and-number
            // string as VoucherNo along with the return menu item id.
            XElement xel = new XElement("Voucher",
                                new XElement("VoucherData",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("ReturnMenuItemId", System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACCT_POS_ADV_RETURN)),
                                    new XAttribute("VoucherNo", voucherSeriesNoWithChar)
                                    )
                               );
            string Result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_UI_CS_TRANSACTION_DATASET_SELECT.ToString(), xel, TalleTor.LandevelEnums.TransType.TRNSTYP_VALIDATION_FOR_POS_ADV_EDIT_OR_DELETE.ToString());
            if (!string.IsNullOrEmpty(Result))
            {
                if (Result == "1")
                {
                    // delOredit is put into the message text, so "delete" gives "You can't delete
                    // this transaction ...".
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "You can't " + delOredit + " this transaction " + voucherSeriesNoWithChar + " because some of the products were sold or used.");
                    return false;
                }
                else
                    return true;
            }
            else
                return false;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // The loss warning is shown only when the body has rows; a null or empty body
            // refreshes straight away.
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Entered data will be lost.Do you want to refresh ?.", "Yes", "No"))
                {
                    RefreshTransaction();
                }
            }
            else
            {
                RefreshTransaction();
            }
        }

        private void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// When the body has rows and the entry is not already on hold, this asks for a hold
        /// voucher and saves it; when the body has rows but OnHold is non-zero, the handler does
        /// nothing.
        /// </summary>
        private void btnHold_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                if (_viewModel._headerData.OnHold == 0)
                {
                    // The current series is rebuilt before the hold dialog opens so the dialog
                    // receives an up-to-date suggestion.
                    _viewModel._headerData.VoucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(menuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, String.Empty, String.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
                    // The hold dialog returns the chosen series and number and whether save was
                    // clicked; nothing is saved unless saveClicked is true.
                    SMHoldedTransactionsData holdData = new HoldHelper().SMHoldedVoucherProcess(System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACCT_POS_ADV_HOLD_TRANSACTION), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo, _viewModel);
                    if (holdData.saveClicked)
                    {
                        _viewModel._headerData.VoucherSeries = holdData.VoucherSeries;
                        _viewModel._headerData.VoucherNo = holdData.VoucherNo;
                        // A hold is saved only when the dialog returned a non-empty series and a
                        // number above 0.
                        if (!string.IsNullOrEmpty(holdData.VoucherSeries) && holdData.VoucherNo > 0)
                        {
                            if (holdData.saveClicked)
                            {

                                // The bool from SaveHoldedTransaction becomes 1 for true and 0 for
                                // false, so only a new hold that returned a positive voucher
                                // number refreshes the screen.
                                int saveResult = Convert.ToInt32(SaveHoldedTransaction());
                                if (saveResult > 0)
                                {
                                    RefreshTransaction();
                                    // After a successful hold the series, number and trans id are
                                    // cleared and editMode is reset so the next sale starts fresh.
                                    _viewModel._headerData.VoucherSeries = string.Empty; _viewModel._headerData.VoucherNo = 0;
                                    _viewModel.UpdateSummaryData();
                                    _viewModel._transId = 0;
                                    editMode = false;
                                }
                                else
                                {
                                    // The same fields are cleared when saving fails, so a failed
                                    // hold also leaves no voucher identity behind.
                                    _viewModel._headerData.VoucherSeries = string.Empty; _viewModel._headerData.VoucherNo = 0;
                                    _viewModel.UpdateSummaryData();
                                    _viewModel._transId = 0;
                                    editMode = false;
                                }

                            }
                        }
                    }
                }
            }
            else
            {
                // With an empty body, the hold voucher recorded in the header is put back as the
                // current series and number before saving.
                _viewModel._headerData.VoucherSeries = _viewModel._headerData.HoldVoucherSeries;
                _viewModel._headerData.VoucherNo = _viewModel._headerData.HoldVoucherNo;
                if (!String.IsNullOrEmpty(_viewModel._headerData.VoucherSeries) && _viewModel._headerData.VoucherNo > 0)
                {
                    int checkHoldingResult = Convert.ToInt32(SaveHoldedTransaction());
                    if (checkHoldingResult == 0)
                    {
                        RefreshTransaction();
                        _viewModel._headerData.VoucherSeries = string.Empty; _viewModel._headerData.VoucherNo = 0;
                        _viewModel.UpdateSummaryData();
                        _viewModel._transId = 0;
                        editMode = false;
                    }
                    else
                    {
                        _viewModel._headerData.VoucherSeries = string.Empty; _viewModel._headerData.VoucherNo = 0;
                        _viewModel.UpdateSummaryData();
                        _viewModel._transId = 0;
                        editMode = false;
                    }

                }
                else
                {
                    // This message appears only when the body is empty and no hold voucher series
                    // and number are recorded.
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Body Should Contain Atleast One Row.");
                }
            }
        }

        /// <summary>
        /// Saves the current entry as a hold, either as a new hold or as an update of an existing
        /// one, and returns true only when a new hold returned a positive voucher number.
        /// </summary>
        private bool SaveHoldedTransaction()
        {
            bool result = false;
            if (HoldedTransactionValidation())
            {
                // A new hold needs both OnHold and HoldedAgainstTransId to be 0; otherwise the
                // entry is treated as an existing hold and is updated.
                if (_viewModel._headerData.OnHold == 0 && _viewModel._headerData.HoldedAgainstTransId == 0)
                {
                    // The new trans id is one above the value returned for the branch, for example
                    // 41 gives 42.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                    XElement xel = GetXElementForSaveForHoldedTransaction();
                    string dchResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_UI_CS_TRANSACTION_DATASET_SELECT.ToString(), xel, TalleTor.LandevelEnums.TransType.TRNSTYP_ACCT_POS_ADV_HOLD_TRANSACTION.ToString());
                    // TryParse writes straight into the shared voucherNo field, so "57" yields
                    // true with voucherNo 57, while "0" or a non-numeric reply yields false.
                    result = Int32.TryParse(dchResult, out voucherNo) && voucherNo > 0;
                    if (result && voucherNo > 0)
                    {
                        string voucherSeriesNoWithChar = vdh.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Transaction saved successfully with VoucherNo " + voucherSeriesNoWithChar);
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Check_Warning, "Please check the entered values.");
                    }
                }
                else
                {
                    _viewModel._transId = _viewModel._headerData.HoldedAgainstTransId;

                    XElement xel = GetXElementForSaveForHoldedTransaction();
                    string holdResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SP_UI_CS_TRANSACTION_DATASET_SELECT.ToString(), xel, TalleTor.LandevelEnums.TransType.TRNSTYP_ACCT_POS_ADV_HOLD_TRANSACTION_EDIT.ToString());
                    // On the update path an empty reply is treated as success, and result stays
                    // false on this path, so callers receive false for an update.
                    if (string.IsNullOrEmpty(holdResult))
                    {
                        string voucherSeriesNoWithChar = vdh.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Transaction updated successfully with VoucherNo " + voucherSeriesNoWithChar);
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Check_Warning, "Please check the entered values.");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Assembles the Trans element in the order Voucher, Header, Products under the hold menu
        /// item, using the current _transId, editedVoucherNo and editMode.
        /// </summary>
        private XElement GetXElementForSaveForHoldedTransaction()
        {
            XElement Trans = new XElement("Trans");
            // The logged-in user name is written into the header before the header element is
            // built, so the saved hold records who made it.
            _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The shared _voucherSeries field is refreshed here for the hold menu item, while the
            // Voucher element below reads the header's VoucherSeries and VoucherNo.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACCT_POS_ADV_HOLD_TRANSACTION), _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, String.Empty, String.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement Voucher = ch.GetAdvancedVoucherDataXElement(System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACCT_POS_ADV_HOLD_TRANSACTION), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo, editedVoucherNo, editMode, _viewModel._transId, 1);
            XElement Header = _viewModel.GetHeaderDataXElementForHoldTransaction();
            XElement Products = _viewModel.GetProductsDataXElementRowWiseForHoldTransaction();
            Trans.Add(Voucher, Header, Products);
            return Trans;
        }

        /// <summary>
        /// Runs the checks in a fixed order and shows the message for the first one that fails;
        /// true is returned only when every check passes.
        /// </summary>
        private bool HoldedTransactionValidation()
        {
            if (_viewModel.TransactionValidForSave())
            {
                bool goHeader = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (goHeader)
                {
                    if (_viewModel.BodyValidation())
                    {
                        // Count + 1 is passed as the row count, so a body of 4 rows is checked as
                        // 5.
                        bool goBody = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict);
                        if (goBody)
                        {
                            // A hold must not carry a credit voucher amount, an exchange amount or
                            // any exchange rows, since each of these blocks the save with its own
                            // message.
                            if (_viewModel._summaryData.CreditVoucherAmount == 0 && _viewModel._summaryData.ExchangeAmount == 0)
                            {
                                if (_viewModel._exchangebodyDataSource.Count == 0)
                                {
                                    return true;
                                }
                                else
                                {
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Please Remove Exchanged Items.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Credit Voucher Amount and Exchange Amount Should be Zero.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Please enter required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Please enter required fields in Body or fix the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Please enter the required Fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical_Warning, "Please enter the required Fields in Header.");
            }
            return false;
        }

        private void btnOnHold_Click(object sender, RoutedEventArgs e)
        {
            // Focus is moved to the entry field before the held voucher is loaded.
            SetFocustoShortDescOrBarcode();
            GetONHoldTransactions();
        }

        private void SetFocustoShortDescOrBarcode()
        {
            // Focus goes to the first visible field in this order: barcode, splittable barcode,
            // short description; if none is visible, focus stays where it is.
            if (spBarcode.Visibility == System.Windows.Visibility.Visible)
                txtBarcode.Focus();
            else if (spSplitableBarcode.Visibility == System.Windows.Visibility.Visible)
                txtSplitableBarcode.Focus();
            else if (spShortDesc.Visibility == System.Windows.Visibility.Visible)
                comboShortDesc.Focus();
        }

        private void GetONHoldTransactions()
        {
            // The recalled hold is loaded into _viewModel by the helper; the returned data object
            // is not used afterwards.
            SMHoldedTransactionsData holdData = new HoldHelper().SMOnHoldedVoucherProcess(System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACCT_POS_ADV_HOLD_TRANSACTION), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo, _viewModel);
            if (_viewModel._headerData.StorageBin != null)
                _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
            _viewModel.UpdateSummaryData();
            // The index passed is the last row, so a body of 3 rows focuses index 2.
            GetBorderRowFocus(_viewModel._bodyDataSource.Count() - 1);
            ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.Count() - 1);
            // When the login option InclusiveInSales is set, the summary is switched to inclusive
            // after every recall.
            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._summaryData.Inclusive = true;
            }
        }

        private void btnExchange_Click(object sender, RoutedEventArgs e)
        {
            btnExchangeFunctionality();
        }

        void btnExchangeFunctionality()
        {
            // The exchange window gets the current exchange rows, tax class id, date, storage bin
            // id and edit flag.
            SMPOSExchangeWindowUC _SMPOSExchangeWindow = new SMPOSExchangeWindowUC(_viewModel._exchangebodyDataSource, _viewModel._headerData.TaxClass.Id, _viewModel._headerData.Date, _viewModel._headerData.StorageBin.Id, editMode);
            if (_SMPOSExchangeWindow._cwin.OKClicked)
            {
                // On OK the exchange rows are replaced by the window's list, and rows changed in
                // the window are added to beforeEditingExchangeList.
                _viewModel._exchangebodyDataSource = _SMPOSExchangeWindow._bodyDataSource;
                if (_SMPOSExchangeWindow._editedExchangeList != null && _SMPOSExchangeWindow._editedExchangeList.Count > 0)
                {
                    _viewModel.beforeEditingExchangeList.AddRange(_SMPOSExchangeWindow._editedExchangeList);
                }
                // The exchange summary is recalculated before the overall summary, which is
                // recalculated next.
                _viewModel.UpdateExchangeSummaryData();
                _viewModel.UpdateSummaryData();
            }
            SetFocusToBarcode();
        }

        private void btnCreditVoucher_Click(object sender, RoutedEventArgs e)
        {
            btnCVFunctionality();
        }

        private void btnCVFunctionality()
        {
            // The credit voucher window opens under the return menu item with the current pending
            // id, voucher number, amount and edit flag.
            SMCreditVoucherWindowUC _SMCreditVoucherWindow = new SMCreditVoucherWindowUC((System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACCT_POS_ADV_RETURN)), _viewModel._summaryData.PendingId.ToString(), _viewModel._summaryData.CreditVoucherNo, _viewModel._summaryData.CreditVoucherAmount, editMode);
            if (_SMCreditVoucherWindow._cwin.OKClicked)
            {
                // A positive amount copies the pending id, voucher and amount; zero or less clears
                // all three to 0 or an empty string.
                if (_SMCreditVoucherWindow._headerData.CreditVoucherAmount > 0)
                {
                    _viewModel._summaryData.PendingId = _SMCreditVoucherWindow._headerData.PendingId;
                    _viewModel._summaryData.CreditVoucherNo = _SMCreditVoucherWindow._headerData.CreditVoucher;
                    _viewModel._summaryData.CreditVoucherAmount = _SMCreditVoucherWindow._headerData.CreditVoucherAmount;
                }
                else
                {
                    _viewModel._summaryData.PendingId = 0;
                    _viewModel._summaryData.CreditVoucherNo = string.Empty;
                    _viewModel._summaryData.CreditVoucherAmount = 0.00M;
                }
            }
            SetFocusToBarcode();
        }

        private void btnChargesAndDeductions_Click(object sender, RoutedEventArgs e)
        {
            btnCAndDFunctionality();
        }

        private void btnCAndDFunctionality()
        {
            // Opens charges and deductions in a 900 by 400 window, passing 1, the date, the tax
            // class and mode "1".
            SMChargesAndDeductionsUC _SMChargesAndDeductionsUC = new SMChargesAndDeductionsUC(1, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
            CustomWindow cwin = new CustomWindow(_SMChargesAndDeductionsUC, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            // Existing rows are handed to the control, and ItemsSource is set to null first so the
            // grid binds again to the list.
            if (_viewModel._chargesDeductionDataSource.Count>0)
            {
                _SMChargesAndDeductionsUC._SMChargesAndDeductionsDataSource = _viewModel._chargesDeductionDataSource;
                _SMChargesAndDeductionsUC.dgBody.ItemsSource = null;
                _SMChargesAndDeductionsUC.dgBody.ItemsSource = _SMChargesAndDeductionsUC._SMChargesAndDeductionsDataSource;
            }
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                // Rows are kept only when OK was clicked and the control's validation passes;
                // otherwise the previous list stays.
                if (_SMChargesAndDeductionsUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = _SMChargesAndDeductionsUC._SMChargesAndDeductionsDataSource;
                }
            }
            // The charges summary is recalculated even when the dialog was cancelled.
            _viewModel.UpdateChargedDeductionsSummary();
            SetFocusToBarcode();
        }

        private void btnCustomerInfo_Click(object sender, RoutedEventArgs e)
        {
            btnCustomerInfoFunctionality();
        }

        private void btnCustomerInfoFunctionality()
        {
            // The customer info control is built with the shared view model, and focus then
            // returns to the barcode field.
            SMCustomerInfoUC _SMCustomerInfoUC = new SMCustomerInfoUC(_viewModel);
            SetFocusToBarcode();
        }

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanelNew();
        }

        #endregion End Of Button Event Handlers
    }
}
