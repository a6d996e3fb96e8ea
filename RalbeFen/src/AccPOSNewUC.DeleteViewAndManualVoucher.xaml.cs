/*
 * Handles three actions of the accounting sales invoice screen: deleting a voucher, viewing an
 * existing one, and entering a manual voucher number. Delete and view both take a series and a
 * number. Delete runs a chain of checks on the voucher and then passes the matching session menu
 * item record to the deletion routine. View opens a dialog and, on OK, loads the chosen voucher
 * through DoEditMechanism. Manual voucher clears any edit in progress, asks for a voucher number,
 * then saves or prints and resets the shared header and edit state.
 */
#pragma warning disable CS0105

using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;

#pragma warning restore CS0105

namespace RalbeFen
{
    /// <summary>
    /// AccPOSNewUC.xaml  (Partial code for the file :- "AccPOSNewUC.xaml")
    /// </summary>
    ///
    public partial class AccPOSNewUC : UserControl, ITransaction
    {
        #region -- Delete Transaction ----

        /// <summary>
        /// To del a transaction Mechanism
        /// </summary>

        void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // A number of zero or less, or an empty series, skips every check and goes straight to
            // the parameterless DeleteMechanism overload.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // If this id check fails, or the pending count below is not zero, the
                // linked-transaction window is built from the formatted series and number instead
                // of deleting.
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, (int)MenuItemId.ACCOUNTINGSALESINVOICE))
                {
                    int quantity1 = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, (int)MenuItemId.ACCOUNTINGSALESINVOICE);

                    // Only a count of exactly zero lets deletion go on; any other value takes the
                    // else branch.
                    if (quantity1 == 0)
                    {
                        // Both validations get "delete" as the mode; if either returns false the
                        // method ends without a refresh.
                        if (ValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            if (ValidationForAccountingPOSAndPOSExchangeEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                            {
                                // The first session menu entry whose id is the sales invoice id is
                                // handed to the deletion routine; with no match nothing is deleted
                                // and nothing is refreshed.
                                List<LandevelMenuItemData> objSource = LoginUserSession._LandevelMenuItemDataList
                                    .Where(x => x.MenuItemId.Equals((int)MenuItemId.ACCOUNTINGSALESINVOICE)).ToList();

                                if (objSource != null && objSource.Count > 0)
                                {
                                    int quantity = ch.TransactionsDeletionProcessForAccounting(objSource[0], deleteVoucherSeries, deleteVoucherNo, SPName.PRC_SALESINVOICE.ToString());

                                    // A result of 3 leads to the parameterless overload; every
                                    // other result refreshes the screen.
                                    if (quantity == 3)
                                    {
                                        DeleteMechanism();
                                    }
                                    else
                                    {
                                        RefreshTransaction();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        string deleteVoucherSeriesWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        GetLinkedTransactionWindowUC objGetLinkedTransactionWindowUC = new GetLinkedTransactionWindowUC(deleteVoucherSeriesWithCharacter, false, (int)MenuItemId.ACCOUNTINGSALESINVOICE);
                    }
                }
                else
                {
                    string deleteVoucherSeriesWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC objGetLinkedTransactionWindowUC = new GetLinkedTransactionWindowUC(deleteVoucherSeriesWithCharacter, false, (int)MenuItemId.ACCOUNTINGSALESINVOICE);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        #endregion

        #region -- View Transaction ----

        /// <summary>
        /// To View a transaction
        /// </summary>
        private void TransactionView()
        {
            NewEditTransactionWindow objWin = new NewEditTransactionWindow(_fmData, "View Transaction");

            objWin.txtVoucherNo.Focus();

            // ShowDialog blocks until the dialog closes, so OKClicked and the chosen series and
            // number are read only after the user finishes.
            objWin.cwin.ShowDialog();

            if (objWin.cwin.OKClicked)
            {
                ViewMechanism(objWin.VoucherSeries, objWin.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            // Invalid input ends the method with no refresh.
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string check = DoEditMechanism(viewVoucherSeries, viewVoucherNo, false);

                // The last voucher number display is updated whatever DoEditMechanism returned.
                vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 2);

                // A non-empty string from DoEditMechanism counts as a successful load; an empty or
                // null one refreshes the screen.
                if (!string.IsNullOrEmpty(check))
                {
                    editMode = false;

                    // Leaving edit mode and raising this session flag marks the loaded voucher as
                    // being viewed.
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        #endregion

        #region -- Manual Voucher ----

        /// <summary>
        /// To Manual Voucher Transaction for POS
        /// </summary>
        private int TransactionManualVoucher()
        {
            // A voucher loaded for editing is cleared first, so the manual entry starts from fresh
            // header values.
            if (editMode)
            {
                _viewModel.ClearingTheTransactionValues();

                this.SetColorToTheLastVoucherNo();

                editMode = false;
            }

            ManuVoucherProcess();

            // Always returns 1, whatever the user chose.
            return 1;
        }

        private void ManuVoucherProcess()
        {
            // The series is built from the header date and the series text of branch, party,
            // executive and voucher type; the remaining arguments are empty or zero.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries((int)MenuItemId.ACCOUNTINGSALESINVOICE, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, "", "", 0, "");

            List<LandevelMenuItemData> objSource = LoginUserSession._LandevelMenuItemDataList
                .Where(x => x.MenuItemId.Equals((int)MenuItemId.ACCOUNTINGSALESINVOICE)).ToList();

            if (objSource != null && objSource.Count > 0)
            {
                ManualVoucherNoData objReturnData = ch.ManualVoucherProcess(objSource[0], _voucherSeries, _viewModel._headerData.VoucherNo);

                // Number and series are copied into the header and fields only when save or print
                // was chosen.
                if (objReturnData.saveClicked || objReturnData.printClicked)
                {
                    _viewModel._headerData.VoucherNo = objReturnData.VoucherNo;

                    this.voucherNo = _viewModel._headerData.VoucherNo;

                    this._voucherSeries = objReturnData.VoucherSeries;

                    _viewModel._headerData.VoucherSeries = objReturnData.VoucherSeries;

                    // Example: if the dialog returns number 0 with save clicked, nothing is saved.
                    if (this.voucherNo > 0)
                    {
                        // ManualVoucher is 1 only while save or print runs.
                        _viewModel._headerData.ManualVoucher = 1;

                        if (objReturnData.saveClicked)
                        {
                            int quantity = this.SaveTransaction();
                        }
                        else if (objReturnData.printClicked)
                        {
                            bool quantity = this.PrintTransaction();
                        }
                    }
                }

                // This reset runs whenever a menu entry was found, whatever the user chose, so
                // later ordinary saves see ManualVoucher 0 and voucherNo 0.
                _viewModel._headerData.ManualVoucher = 0;

                this.voucherNo = 0;

                this.editMode = false;
            }
        }
        #endregion
    }
}
