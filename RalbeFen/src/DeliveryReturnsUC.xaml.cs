/*
 * Handles editing, updating, printing, reprinting, multi-voucher printing, configuration and
 * validation for the delivery-returns screen. Editing loads a voucher through
 * spXmlVoucherEditRawVersion into the view model and sets editMode, editedVoucherNo and
 * editedVoucherSeries. UpdateMechanism later sends these to the update procedure. The print paths
 * copy the _voucherSeries and voucherNo fields into the header and remove the last body row before
 * printing, so callers must set those fields first. Validation runs header, user-required, body,
 * reference-bill, negative-stock and duplicate-product checks in sequence and stops at the first
 * one that fails.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class DeliveryReturnsUC : UserControl, ITransaction
    {
        #region Common_Methods

        /// <summary>
        /// Runs the grid's row-edit-ending handler directly, with null event args, before updating.
        /// The update result is returned as 1 or 0, and a successful update refreshes the
        /// last-voucher display and the screen.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            int result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }

            return result;
        }

        /// <summary>
        /// The voucher edit insertion procedure runs before the update XML is built. Unlike a save,
        /// an update counts as successful only when the database returns an empty or null string.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool returnValue = false;

            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(this._fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
                XElement dataElement = GetXElementForSave();

                string result = dch.GetResultFromDataBase(SPName.spXMLVoucherUpdateRawVersion.ToString(), dataElement, TransType.BTr.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // When printing follows, the edited series and number are copied into the
                    // fields that PrintMechanism reads, so the edited voucher is the one printed.
                    if (printMode)
                    {
                        this._voucherSeries = editedVoucherSeries;
                        this.voucherNo = editedVoucherNo;
                    }

                    string vs = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);

                    returnValue = true;
                    // Resets the transaction id after a successful update, so a later save starts
                    // from a fresh id.
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Information, "Transaction '" + vs + "' updated successfully.");
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
            }
            return returnValue;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            // Passes 0 as the display flag, while EditProcess passes 1 when it shows an edited
            // voucher.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow edit = new NewEditTransactionWindow(_fmData);
            edit.txtVoucherNo.Focus();
            edit.cwin.ShowDialog();
            if (edit.cwin.OKClicked)
            {
                EditMechanism(edit.VoucherSeries, edit.VoucherNo);
            }
        }

        /// <summary>
        /// A voucher number of zero or less, or an empty series, sends the user back to
        /// EditTransaction. Otherwise the voucher must be valid for this menu item and not
        /// cancelled, and an OTP step must succeed, before it is loaded.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    // The cancellation check returns true when the voucher may be edited; the else
                    // branch reports that it is cancelled.
                    if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                    {
                        if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                        {
                            DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                        }
                    }
                    else
                    {
                        string vs = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        msh.MessageBox(MessageType.Information, "Transaction '" + vs + "' is Cancelled");
                    }
                }
                else
                {
                    string vs = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Information, "Transaction '" + vs + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// A non-empty result from EditProcess means the voucher was loaded. An empty result turns
        /// off edit mode and goes back to EditTransaction, and any exception is shown as an error
        /// message.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(result))
                {
                    return;
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch(Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Clears the screen first, then parses the returned XML and sets editMode to true before
        /// filling the view model, because the fill receives editMode as an argument.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement dataElement = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("VS", voucherSeries_Edit),
                                        new XAttribute("VN", voucherNo_Edit)
                                        )
                                    );

            string result = dch.GetResultFromDataBase(SPName.spXmlVoucherEditRawVersion.ToString(), dataElement, TransType.Tr.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                ClearingTheTransactionValues();
                XElement x = XElement.Parse(result);
                editMode = true;

                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(x, true, editMode);

                ReassignPartyMstDataItemsSources();

                // Branch selection is locked while a loaded voucher is being edited.
                comboBranch.IsEnabled = false;

                // The voucher number comes from the user's input, but the series is split from the
                // voucher series text that the database returns; element 0 holds the series part.
                editedVoucherNo = voucherNo_Edit;
                SetPendingDataForEdit();

                string vs = tvh.GetEditedVoucherVS(x);
                _viewModel._headerData.LastVNo = vs;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                string[] vsvn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vs);
                editedVoucherSeries = vsvn[0];

                // Run for its side effects on the loaded rows; the boolean it returns is not used
                // here.
                _viewModel.DoNotAllowDuplicateProductsInSales();

            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                editMode = false;
            }

            return result;
        }

        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>
        /// Only rows with a positive pending id get their pending fields loaded.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(item.PendingId, item);
                }
            }
        }

        /// <summary>
        /// PendingTypeId, PendingVNo, PendingValue and PendingSetoffValue must be present, or
        /// reading .Value throws. The date and reference attributes are optional, and a missing one
        /// leaves the row's value unchanged. If several elements come back, the last one wins.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, SalesInvoicesBodyData data)
        {
            XElement dataElement = new XElement("Voucher",
                new XElement("VoucherData",
                new XAttribute("PendingId", pendingId)));

            string result = dch.GetResultFromDataBase(SPName.spXmlPendingDetailsByPendingIdRawVersion.ToString(), dataElement, TransType.Pn.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement x = XElement.Parse(result);
                foreach (XElement xe in x.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(xe.Attribute("PendingTypeId").Value);
                    data.PendingVNo = xe.Attribute("PendingVNo").Value;

                    if (xe.Attribute("PendingDate") != null)
                    {
                        data.PendingDate = xe.Attribute("PendingDate").Value;
                    }
                    if (xe.Attribute("RefBillNo") != null)
                    {
                        data.PendingRefBillNo = xe.Attribute("RefBillNo").Value;
                    }
                    if (xe.Attribute("RefBillDate") != null)
                    {
                        data.PendingRefBillDate = xe.Attribute("RefBillDate").Value;
                    }

                    data.PendingQty = Convert.ToDecimal(xe.Attribute("PendingValue").Value);
                    decimal setoffValue = Convert.ToDecimal(xe.Attribute("PendingSetoffValue").Value);
                    // The row's own base quantity is added back to the remaining balance. For
                    // example, PendingValue 10, setoff 6 and QtyInBase 4 give a PendingBalanceQty
                    // of 8.
                    data.PendingBalanceQty = data.PendingQty - setoffValue + data.QtyInBase;
                }
            }
        }

        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper h = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.MultipleDesign.ToString());
            // Opens the multiple-design print designer with empty header, body and summary
            // objects.
            h.PrintDesignProcess(new SalesInvoicesHeaderData(null), new SalesInvoicesBodyData(), new SalesInvoicesSummaryData(null), PrintMode.MultipleDesign.ToString());
        }

        /// <summary>
        /// A new transaction is saved before printing, and an edited one is updated in print mode
        /// before printing. Either way, it prints with variation 1, which is the only variation
        /// this code passes for a first print.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool printResult = false;
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    printResult = PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;

                    printResult = PrintMechanism(1);
                }
            }

            return printResult;
        }

        /// <summary>
        /// Reads _voucherSeries and voucherNo, which the calling path sets. The body count is taken
        /// after the last row is removed, so RowCount excludes it.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool printResult = false;

            _viewModel._headerData.VoucherSeries = this._voucherSeries;
            _viewModel._headerData.VoucherNo = this.voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);

            //Removing the last row for Footer count
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            // When email is requested, the printed voucher's series-and-number text and the party
            // email are passed to the print helper.
            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                printHelper._toMailId = _viewModel._headerData.PartyEmail;
            }

            printResult = printHelper.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);

            // After a successful print, the screen is cleared and the footer and summary totals
            // are recalculated.
            if (printResult)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }

            return printResult;
        }

        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprint = new ReprintWindow(_fmData.MenuItemId);
            reprint.txtVoucherSeries.Focus();
            reprint.cwin.ShowDialog();
            if (reprint.cwin.OKClicked)
            {
                ReprintMechanism(reprint.VoucherSeries, reprint.VoucherNo);
            }
            // Returns true whether the reprint window was confirmed or cancelled.
            return true;
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                // voucherNo is set before reprinting because PrintMechanism reads it from the
                // field. The screen is refreshed whatever the print returns.
                this.voucherNo = voucherNo_Reprint;

                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher with the same procedure as editing, but it never sets editMode. It
        /// takes the series from the returned data and the number from the caller, and prints with
        /// variation 2. An empty result reopens the reprint prompt and returns false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement dataElement = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("VS", voucherSeries_Reprint),
                                        new XAttribute("VN", voucherNo_Reprint)
                                        )
                                    );

                string result = dch.GetResultFromDataBase(SPName.spXmlVoucherEditRawVersion.ToString(), dataElement, TransType.Tr.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();
                    XElement x = XElement.Parse(result);

                    string vs = tvh.GetEditedVoucherVS(x);
                    string[] vsvn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vs);
                    this._voucherSeries = vsvn[0];

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(x, true, true);

                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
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
        /// Each selected voucher is loaded and printed in turn, and vouchers that return no data
        /// are skipped. Because the try block wraps the whole loop, an exception stops the
        /// remaining vouchers and shows one error message.
        /// </summary>
        public void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            try
            {
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {
                    foreach (var sVoucher in selectedVoucherList)
                    {
                        XElement dataElement = new XElement("Voucher",
                                new XElement("VoucherData",
                                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                                    new XAttribute("VS", sVoucher.VS),
                                    new XAttribute("VN", Convert.ToInt32(sVoucher.VN))
                                    )
                                );

                        string result = dch.GetResultFromDataBase(SPName.spXmlVoucherEditRawVersion.ToString(), dataElement, TransType.Tr.ToString());
                        if (!string.IsNullOrEmpty(result))
                        {
                            ClearingTheTransactionValues();
                            XElement x = XElement.Parse(result);

                            string vs = tvh.GetEditedVoucherVS(x);
                            string[] vsvn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vs);

                            // Both series and number come from the database's voucher series text.
                            // In the split array, index 1 holds the number.
                            this._voucherSeries = vsvn[0];
                            voucherNo = Convert.ToInt32(vsvn[1]);

                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(x, true, true);

                            MultiVoucherPrintMechanism(2, list, printOptionsDataSource);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Uses the same header setup and last-row removal as PrintMechanism, but prints with the
        /// chosen designs. It sends no email and does not clear the screen afterwards.
        /// </summary>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            _viewModel._headerData.VoucherSeries = this._voucherSeries;
            _viewModel._headerData.VoucherNo = this.voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);

            //Removing the last row for Footer count
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            printHelper.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, printVariation);
        }

        /// <summary>
        /// Opens configuration with a new control instance built through its boolean constructor.
        /// It passes an extra argument of 1 when the menu item has no positive base menu item id,
        /// and it always returns true.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, new DeliveryReturnsUC(true));
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, new DeliveryReturnsUC(true), 1);
            }
            return true;
        }

        private bool ValidTransactionProcess()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            else
                return false;
        }
        #endregion

        #region Common_Methods_For_Validation

        /// <summary>
        /// A failing check shows its message and returns false. The body check shows no message of
        /// its own here.
        /// </summary>
        private bool DoTransactionValidation()
        {
            bool headerValidationResult = DoHeaderTransactionValidation();
            if (headerValidationResult)
            {
                bool headerUserRequiredValidationResult = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (headerUserRequiredValidationResult)
                {
                    bool bodyValidationResult = DoBodyTransactionValidation();
                    if (bodyValidationResult)
                    {
                        bool bodyUserRequiredValidationResult = ch.DoUserRequiredBodyValidation(this.dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (bodyUserRequiredValidationResult)
                        {
                            if (RefBillNoValidation())
                            {
                                List<NegativeBalancesData> negativeBalanceList = _viewModel.DoNotAllowNegativeStockValidationForDeliveryReturns();
                                if (negativeBalanceList.Count > 0)
                                {
                                    // When negative stock is disallowed, the list window is called
                                    // with true, and a true result blocks saving. With warnings
                                    // only, the window is called with false, and a true result
                                    // lets saving continue.
                                    if (LoginUserOptions.DoNotAllowNegativeStock)
                                    {
                                        if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalanceList, true))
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
                                                msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (LoginUserOptions.EnableNegativeStockWarnings)
                                        {
                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalanceList, false))
                                            {
                                                if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                {
                                                    return true;
                                                }
                                                else
                                                {
                                                    msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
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
                                    // With no negative balances, only the duplicate-product check
                                    // remains.
                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
            }

            return false;
        }

        /// <summary>
        /// Returns true without checking when the duplicate reference-bill option is off or the
        /// header has no reference bill number. Otherwise it sends the transaction id and edit mode
        /// to the check along with the party and number.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool isRefBillNumberValid = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales && !String.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                isRefBillNumberValid = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                isRefBillNumberValid = true;
            return isRefBillNumberValid;
        }

        /// <summary>
        /// Branch, party, location and storage bin must all be set with positive ids, and the date
        /// string must not be empty.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Party != null && _viewModel._headerData.Location != null && _viewModel._headerData.StorageBin != null)
            {
                if (!String.IsNullOrEmpty(_viewModel._headerData.DateAsyyyyMMdd) && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Party.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
