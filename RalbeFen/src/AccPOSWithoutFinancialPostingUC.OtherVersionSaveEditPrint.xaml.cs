/*
 * Handles the save, update, print, reprint, edit, view, cancel, delete and manual-voucher-number
 * actions of a point-of-sale entry control, along with the validation that gates saving. Header,
 * body rows and summary live in `_viewModel`. `GetXElementForSave` turns them into XML, which
 * `dch.GetResultFromDataBase` passes to a named stored procedure. The returned string is read as a
 * voucher number on insert, as empty-means-success on update, or as voucher XML when a voucher is
 * loaded. The methods share `editMode`, `_voucherSeries`, `voucherNo`, `editedVoucherSeries`,
 * `editedVoucherNo` and the last-saved voucher kept in `_fmData`. `DoEditMechanism` must load a
 * voucher and set `editMode` and the edited series and number before `UpdateMechanism` can save it
 * back.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using CheckBarcodeExistsData = TalleTor.DataModel.CheckBarcodeExistsData;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccPOSWithoutFinancialPostingUC.xaml
    /// </summary>
    public partial class AccPOSWithoutFinancialPostingUC : UserControl, ITransaction
    {
        #region PosSaveMechanism

        /// <summary>
        /// Picks the insert path or the update path from `editMode` and returns 1 on success or 0
        /// on failure. On success it clears the form, recalculates the summary and puts focus back
        /// on an entry field for the next sale.
        /// </summary>
        private int SaveTransactionProcess()
        {
            // The pending id for the header branch is refreshed before either path runs, so both
            // the insert and the update see the current value.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            int result = 0;
            if (!editMode)
            {
                // `Convert.ToInt32` on a bool gives 1 for true and 0 for false, so `result` is
                // only ever 0 or 1.
                result = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                result = Convert.ToInt32(UpdateMechanism(false));
                // Edit mode is left only after a successful update. A failed update keeps
                // `editMode` true, so the next attempt still updates the same voucher instead of
                // inserting a new one.
                if (result > 0)
                {
                    editMode = false;
                    RefreshTransaction();
                }
            }
            if (result > 0)
            {
                ClearTransaction();
                _viewModel.UpdateSummaryData();
                // Focus goes to the barcode box only when it is both enabled and visible.
                // Otherwise the article combo takes focus.
                if (txtBarcode.IsEnabled && spBarcode.Visibility == System.Windows.Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts the current transaction and returns the outcome of parsing the procedure's reply
        /// as an integer. The reply is expected to be the new voucher number as text. A reply of
        /// "57" sets `voucherNo` to 57 and reports success. A reply that does not parse makes
        /// `int.TryParse` set `voucherNo` to 0 and return false. The confirmation and the
        /// last-voucher bookkeeping run only when the parsed number is above zero.
        /// </summary>
        public bool SaveMechanism()
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The transaction id is one more than the value returned for the header branch. It
                // must be set before `GetXElementForSave` builds the XML.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                XElement _bookData = GetXElementForSave();
                string _msg = dch.GetResultFromDataBase(SPName.VoucherDataInsertionSpForPOS.ToString(), _bookData, TransType.POS.ToString());
                result = int.TryParse(_msg, out voucherNo);

                if (result && voucherNo > 0)
                {
                    // `LastVno` holds the formatted series-plus-number string used both in the
                    // confirmation message and in the voucher display.
                    _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    POSPoleDisplayProcess(4, null);
                    msh.MessageBox(MessageType.Message, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVno);
                    // The logged-in user name is written to `PSUser` only when the header is not a
                    // copy, which the code detects as `CopyVNoTransId` equal to 0.
                    if (_viewModel._headerData.CopyVNoTransId == 0)
                        _viewModel._headerData.PSUser = LoginUserSession._userName;
                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);

                    // `_fmData` keeps the last saved series and number. `ClearTransactionProcess`
                    // and `SetColorToTheLastVoucherNo` read them to redisplay the last voucher.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
            }
            return result;
        }

        /// <summary>
        /// Checks stock for serial or barcoded rows before a save, and only when RMA is enabled.
        /// One `BarcodeData` element with barcode and product id is sent for each body row that has
        /// a barcode and passes the barcode-type check. The reply is compared row by row, and rows
        /// that exceed their available quantity or are missing from the reply are shown in a
        /// window, which makes the method return false. With RMA off, or with no qualifying rows,
        /// it returns true without calling the database.
        /// </summary>
        private bool OnSaveBarcodeValidation()
        {
            List<CheckBarcodeExistsData> barcodeBlockedDataSource = new List<CheckBarcodeExistsData>();
            if (LoginUserOptions.EnableRMA)
            {
                XElement barcodeData = new XElement("Barcode"
                   , new XAttribute("StorageBin", _viewModel._headerData.StorageBin.Id));
                foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                {
                    // The product's base-unit data decides, through `IsSerialNoProduct`, whether
                    // `bvh` accepts this row's barcode for checking.
                    MstBaseUnitData unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (!string.IsNullOrEmpty(data.Barcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(unitData.IsSerialNoProduct))
                    {
                        XElement _barcode = new XElement("BarcodeData"
                        , new XAttribute("Barcode", data.Barcode)
                        , new XAttribute("ProductId", data.Product.Id));
                        barcodeData.Add(_barcode);
                    }
                }
                // When no row qualifies, no database call is made and the method falls through to
                // return true.
                if (barcodeData.HasElements)
                {
                    string result = dch.GetResultFromDataBase(SPName.CheckBarcodeExists.ToString(), barcodeData, TransType.SalesReturn.ToString());
                    // An empty reply is treated as all barcodes sold or over quantity, and the
                    // save is refused with a warning.
                    if (!string.IsNullOrEmpty(result))
                    {
                        // `XElement.Parse` throws on malformed text, and nothing in this method
                        // catches that.
                        XElement _data = XElement.Parse(result);
                        if (_data != null && _data.HasElements)
                        {
                            // The second pass applies the same filter as the first, so exactly the
                            // rows that were sent are compared against the reply.
                            foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                            {
                                MstBaseUnitData unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                if (!string.IsNullOrEmpty(data.Barcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(unitData.IsSerialNoProduct))
                                {
                                    // Reply elements are matched by exact, case-sensitive equality
                                    // of the `Barcode` attribute. Only the first match's `Qty` is
                                    // used.
                                    List<XElement> availQty = _data.Elements().Where(x => x.Attribute("Barcode").Value.Equals(data.Barcode)).ToList();
                                    if (availQty != null && availQty.Count > 0)
                                    {
                                        // Equal quantities pass. For example, a row asking for 3
                                        // against an available quantity of 2 is blocked and
                                        // records an `AvailQty` of 2.
                                        if (Convert.ToDecimal(availQty[0].Attribute("Qty").Value) >= data.Qty)
                                        {
                                        }
                                        else
                                        {
                                            barcodeBlockedDataSource.Add(new CheckBarcodeExistsData() { Product = data.Product.Name, Barcode = data.Barcode, Qty = data.Qty, AvailQty = Convert.ToDecimal(availQty[0].Attribute("Qty").Value) });
                                        }
                                    }
                                    else
                                    {
                                        // A row whose barcode is missing from the reply is blocked
                                        // without an `AvailQty` being set.
                                        barcodeBlockedDataSource.Add(new CheckBarcodeExistsData() { Product = data.Product.Name, Barcode = data.Barcode, Qty = data.Qty });
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Given all barcodes are sold or qty exceeded.");
                        return false;
                    }
                }
            }
            else
            {
                return true;
            }
            // Reaching this point with an empty list means every checked row had enough quantity.
            if (barcodeBlockedDataSource.Count > 0)
            {
                ch.BarcodeValidationWindow(barcodeBlockedDataSource);
                return false;
            }
            return true;
        }

        #endregion PosSaveMechanism

        #region EditMechanism

        /// <summary>
        /// Saves an opened voucher back under its original series and number and returns true only
        /// when the update procedure replies with an empty string. On success, `_voucherSeries` and
        /// `voucherNo` take the edited values, so a following `PrintMechanism` prints the edited
        /// voucher.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The edit-insertion call for the edited series and number runs before the update
                // procedure. It runs whether or not the update then succeeds.
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo
                   , _viewModel._transId, SPName.VoucherEditInsertionSp.ToString());
                XElement _bookData = GetXElementForSave();
                string _msg = dch.GetResultFromDataBase(SPName.VoucherDataUpdationSpForPOS.ToString(), _bookData, TransType.AccountingPOS.ToString());
                // Any non-empty reply counts as failure, and the reply text is not shown.
                if (string.IsNullOrEmpty(_msg))
                {
                    _voucherSeries = editedVoucherSeries;
                    voucherNo = editedVoucherNo;
                    result = true;
                    string vsNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);
                    msh.MessageBox(MessageType.Message, "Transaction '" + vsNo + "' updated successfully.");
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the voucher-number dialog modally. Only when OK is clicked does it pass the chosen
        /// series and number on. Dismissing the dialog does nothing.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
            }
        }

        #endregion EditMechanism

        #region Edit

        /// <summary>
        /// Lets a voucher be opened for editing only when it passes four ordered checks: it is not
        /// cancelled, it is valid against the invoice, no pending transactions have been executed
        /// on it, and the OTP step succeeds. Missing input sends control to `EditTransaction`
        /// instead.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string _voucherSeries_Local = editVoucherSeries;
                int _voucherNo_Local = editVoucherNo;

                if (ch.CheckForVoucherCancellation(_voucherSeries_Local, _voucherNo_Local, _fmData.MenuItemId))
                {
                    if (ch.GivenIdIsValidAgainstInvoice(_voucherSeries_Local, _voucherNo_Local, _fmData.MenuItemId))
                    {
                        // A nonzero count means other transactions depend on this voucher. In that
                        // case only a linked-transaction control is constructed, and the instance
                        // is not kept.
                        int noOfTrans = ch.CheckPendingsExecuted(_voucherSeries_Local, _voucherNo_Local, _fmData.MenuItemId);

                        if (noOfTrans == 0)
                        {
                            // The OTP step comes last, so a code is requested only for vouchers
                            // that passed every earlier check.
                            if (ch.GenerateOTPForDeletionOrEditionProcess(_voucherSeries_Local, _voucherNo_Local, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                            {
                                DoEditMechanism(_voucherSeries_Local, _voucherNo_Local);
                            }
                        }
                        else
                        {
                            string vsNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries_Local, _voucherNo_Local);
                            // The `true` argument here differs from the `false` passed by the
                            // cancel and delete paths.
                            GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsNo, true, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        string vsNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries_Local, _voucherNo_Local);
                        GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsNo, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string vsNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries_Local, _voucherNo_Local);
                    // `CheckForVoucherCancellation` returning false is reported as the voucher
                    // being cancelled.
                    msh.MessageBox(MessageType.Message, "Transaction '" + vsNo + "' is Cancelled");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Loads a voucher into the form in edit mode and returns the raw XML reply, or an empty
        /// string on failure. The request carries the menu item id, the POS sales-return menu item
        /// id, the series and the number. `ViewMechanism` tells success from failure by whether the
        /// returned string is empty.
        /// </summary>
        private string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement voucherData = new XElement("Voucher"
                    , new XElement("VoucherData"
                    , new XAttribute("MenuItemId", Convert.ToInt32(_menuItemId))
                    , new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.SalesReturnForPOS))
                    , new XAttribute("VS", voucherSeries_Edit)
                    , new XAttribute("VN", voucherNo_Edit)));
                string result = dch.GetResultFromDataBase(SPName.VoucherDataSelectionForLedgerAdaptor.ToString(), voucherData, TransType.Common.ToString());
                // An empty reply means no such voucher. The user is told so, and edit mode is
                // dropped before `EditTransaction` is called again.
                if (!string.IsNullOrEmpty(result))
                {
                    // The form is cleared first, so no rows or totals from the previous voucher
                    // stay mixed into the loaded one.
                    _viewModel.ClearingTheTransactionValues();
                    XElement _data = XElement.Parse(result);
                    // `editMode` is set before filling because it is passed to the fill call. It
                    // also routes the next save through `UpdateMechanism`.
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(_data, editMode);
                    if (_viewModel._headerData.StorageBin != null)
                        _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                    ReassigningPartyMstDataItemSources();

                    #region Loyality POint

                    // With loyalty points on, the party combo is locked while the loaded header
                    // has a non-empty card number and unlocked otherwise.
                    // `ClearTransactionProcess` unlocks it again.
                    if (LoginUserOptions.EnableLoyalityPoints)
                    {
                        GetCustomerLoyalityPointsDef();
                        // The comparison is against `string.Empty`, so a null `CardNo` counts as
                        // non-empty and locks the combo.
                        if (_viewModel._headerData.CardNo != string.Empty)
                        {
                            comboParty.IsEnabled = false;
                        }
                        else
                        {
                            comboParty.IsEnabled = true;
                        }
                    }

                    #endregion Loyality POint
                    // The redeem value is recalculated after the loyalty-point definitions are
                    // loaded, since it reads them.
                    CalculateRedimValue();
                    // The edited number comes from the argument, while the edited series is taken
                    // from the formatted voucher string in the reply.
                    editedVoucherNo = voucherNo_Edit;
                    // A reply without a `Voucher` element or `VoucherNo` attribute throws. The
                    // catch below then shows the message and returns an empty string.
                    string voucherSeriesNo = _data.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    _viewModel._summaryData.LastVno = voucherSeriesNo;
                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 1);

                    string[] str = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeriesNo);
                    // Only the first part of the split string is kept, as the series.
                    editedVoucherSeries = str[0];
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter valid Voucher No");
                    editMode = false;
                    EditTransaction();
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any exception is shown as a warning and reported as an empty result. If the
                // failure happens after the fill, `editMode` stays true.
                msh.MessageBox(MessageType.Warning, ex.Message);
                return string.Empty;
            }
        }

        private void ReassigningPartyMstDataItemSources()
        {
        }

        /// <summary>
        /// Sets `RedimValue` to the redeemed points times `PointsValue`, but only when both the
        /// redeemed points and `AmountValue` are above zero. For example, 200 points at a
        /// `PointsValue` of 0.5 give 100. Otherwise `RedimValue` is left as it was.
        /// </summary>
        private void CalculateRedimValue()
        {
            if (_viewModel._summaryData.RedimLoyalityPoints > 0 && _viewModel._loyalityPointsDefData.AmountValue > 0)
            {
                _viewModel._summaryData.RedimValue = _viewModel._summaryData.RedimLoyalityPoints * _viewModel._loyalityPointsDefData.PointsValue;
            }
        }

        #endregion Edit

        #region PrintDesign

        /// <summary>
        /// Opens the print layout designer for this menu item. Header, body and summary objects are
        /// built from the view model and passed in design mode.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Design.ToString());
            printDesignHelper.PrintDesignProcess(new AccountingPOSHeaderData(_viewModel), new AccountingPOSBodyData(_viewModel), new AccountingPOSSummaryData(_viewModel), PrintMode.Design.ToString());
        }

        #endregion PrintDesign

        #region Print

        /// <summary>
        /// Saves or updates the transaction, then prints it, and returns the print result. Printing
        /// happens only after a successful save or update. A successful update also drops edit mode
        /// before printing. Focus returns to the article combo whatever the outcome.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            // The pending id is refreshed here for the same reason as in `SaveTransactionProcess`.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = false;

            if (!editMode)
            {
                if (SaveMechanism())
                {
                    result = PrintMechanism();
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    editMode = false;
                    result = PrintMechanism();
                }
            }
            comboArticle.Focus();
            return result;
        }

        /// <summary>
        /// Prints whatever voucher `_voucherSeries` and `voucherNo` currently name, so the caller
        /// must set them first. `SaveMechanism` sets the number, while `UpdateMechanism` and
        /// `ReprintMechanism` set both. The header is stamped with the series, the number and the
        /// formatted series-number before the print helper for this menu item runs, and the form is
        /// refreshed only when printing succeeds.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            result = nph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._summaryData, true);
            if (result)
            {
                RefreshTransaction();
            }
            return result;
        }

        #endregion Print

        #region Reprint

        /// <summary>
        /// Opens the reprint dialog and reprints the chosen voucher when OK is clicked. It returns
        /// true in every case, whatever the print outcome.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWin = new ReprintWindow(Convert.ToInt32(_menuItemId));
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// The shared series and number are set before loading, so `PrintMechanism` stamps the
        /// header with the requested voucher. Missing input reopens the reprint flow through
        /// `ReprintTransaction`.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string _voucherSeries_Local = reprintVoucherSeries;
                int _voucherNo_Local = reprintVoucherNo;
                _voucherSeries = _voucherSeries_Local;
                voucherNo = _voucherNo_Local;
                DoReprintMechanism(_voucherSeries_Local, _voucherNo_Local);
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Loads a voucher and prints it at once, returning the print result. It returns false on
        /// an empty reply or on any exception. Unlike `DoEditMechanism`, the request has no
        /// sales-return menu item id, and `editMode` is left untouched even though the fill is told
        /// it is in edit mode.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement voucherData = new XElement("Voucher"
                    , new XElement("VoucherData"
                     , new XAttribute("MenuItemId", Convert.ToInt32(_menuItemId))
                     , new XAttribute("VS", voucherSeries_Reprint)
                     , new XAttribute("VN", voucherNo_Reprint)));
                string result = dch.GetResultFromDataBase(SPName.VoucherDataSelectionForLedgerAdaptor.ToString(), voucherData, TransType.Common.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    _viewModel.ClearingTheTransactionValues();
                    XElement _data = XElement.Parse(result);
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(_data, true);
                    return PrintMechanism();
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter valid Voucher No");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
            return false;
        }

        #endregion Reprint

        #region Save Validation

        /// <summary>
        /// Runs the save checks in a fixed order and stops at the first failure, which returns
        /// false: transaction validity, user-defined required fields, header fields, body
        /// validation, user-required body fields, credit voucher amount, rate limits and exchange
        /// amount. A credit bill skips the collection and negative-stock checks and is accepted.
        /// Otherwise the collection must cover the bill, and negative stock is then handled
        /// according to the login options.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (_viewModel.TransactionValidForSave())
            {
                if (_viewModel.DoUserDefinedRequiredValidation())
                {
                    bool headerValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                    if (headerValidation)
                    {
                        if (_viewModel.BodyValidation())
                        {
                            // The body row count plus one is passed along with the grid, the rows
                            // and the required-body-field dictionary.
                            bool bodyValidation = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict);
                            if (bodyValidation)
                            {
                                // The exchange check below shows no message of its own, so a
                                // failure there returns false silently.
                                if (BillValueValidationForCreditVoucherAmount())
                                {
                                    if (ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate())
                                    {
                                        if (BillValueValidationForExchangeAmount())
                                        {
                                            // A `CreditBill` of 0 means a cash or card sale, which
                                            // must pass the collection check.
                                            if (_viewModel._summaryData.CreditBill == 0)
                                            {
                                                if (_viewModel.CollectionValidationForPOS())
                                                {
                                                    List<NegativeBalancesData> negativeBalanceList = _viewModel.DoNotAllowNegativeStockValidation();

                                                    // With negative balances and
                                                    // `DoNotAllowNegativeStock` on, the transaction is
                                                    // refused only when the list window returns true. If
                                                    // the window returns false, control falls to the
                                                    // `return true` after the option checks.
                                                    if (negativeBalanceList.Count > 0)
                                                    {
                                                        if (LoginUserOptions.DoNotAllowNegativeStock)
                                                        {
                                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalanceList, true))
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                        else if (LoginUserOptions.EnableNegativeStockWarnings)
                                                        {
                                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalanceList, false))
                                                            {
                                                                return true;
                                                            }
                                                            else
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        return true;
                                                    }
                                                    return true;
                                                }
                                                else
                                                {
                                                    msh.MessageBox(MessageType.Message, "Collection Amount should not be less than Bill Value.");
                                                    // Focus goes to the cash box if cash was entered,
                                                    // otherwise to the card box if card was entered,
                                                    // otherwise it stays put.
                                                    if (_viewModel._summaryData.Cash > 0)
                                                    {
                                                        txtCash.Focus();
                                                        txtCash.SelectAll();
                                                    }
                                                    else if (_viewModel._summaryData.Card > 0)
                                                    {
                                                        txtCard.Focus();
                                                        txtCard.SelectAll();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Message, "Please enter required fields in Body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Please enter required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please enter the required Fields in Header.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter the required Fields.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter the required Fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// Checks each body row's `Rate` against whichever limits are switched on: at least
        /// `MinRate`, at most `MaxRate`, at most `MRP`, all inclusive. The first violation shows
        /// its message and returns false. For example, a `Rate` of 95 against a `MinRate` of 100 is
        /// refused. With all three options off, it returns true at once.
        /// </summary>
        private bool ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate()
        {
            bool result = false;

            if ((!LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate && !LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate) && !LoginUserOptions.DoNotAllowIfRateGreaterThanMRP)
            {
                return true;
            }
            else
            {
                // With any option on and an empty body, `result` stays false and the method
                // returns false.
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (AccountingPOSBodyData _data in _viewModel._bodyDataSource)
                    {
                        if (LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate)
                        {
                            if (_data.Rate >= _data.MinRate)
                            {
                                result = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Message, "Rate should not be smaller than Min Rate.");
                                return false;
                            }
                        }

                        if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate)
                        {
                            if (_data.Rate <= _data.MaxRate)
                            {
                                result = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Message, "Rate should not be greater than Max Rate.");
                                return false;
                            }
                        }

                        if (LoginUserOptions.DoNotAllowIfRateGreaterThanMRP)
                        {
                            if (_data.Rate <= _data.MRP)
                            {
                                result = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Message, "Rate should not be greater than MRP.");
                                return false;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Accepts at once when there is no exchange amount. Otherwise it needs a positive `Net`, a
        /// non-negative `BillValue`, and cash plus card covering the bill less the exchange. For
        /// example, a bill of 1000 with an exchange of 300 needs cash plus card of at least 700.
        /// This method shows no message on failure.
        /// </summary>
        private bool BillValueValidationForExchangeAmount()
        {
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if (_viewModel._summaryData.Net > 0 && _viewModel._summaryData.BillValue >= 0)
                {
                    if ((_viewModel._summaryData.Cash + _viewModel._summaryData.Card) >= (_viewModel._summaryData.BillValue - _viewModel._summaryData.ExchangeAmount))
                    {
                        return true;
                    }
                    else return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Accepts when no credit voucher amount is entered. Otherwise the bill value must be above
        /// zero and the credit voucher amount must not exceed it. For example, 400 against a bill
        /// of 350 is refused with a message.
        /// </summary>
        public bool BillValueValidationForCreditVoucherAmount()
        {
            if (_viewModel._summaryData.CreditVoucherAmount > 0)
            {
                if (_viewModel._summaryData.BillValue > 0)
                {
                    if (_viewModel._summaryData.CreditVoucherAmount <= _viewModel._summaryData.BillValue)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Credit Voucher Amount Should be Less than or equals to Bill Value.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Bill Value Should not be Zero.");
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        #endregion Save Validation

        #region Clear

        /// <summary>
        /// Returns the form to a fresh entry state. It leaves edit mode, clears the view model,
        /// re-enables the party combo that editing may have locked, replaces both before-editing
        /// lists with new empty lists, recalculates the summary and shows the last saved voucher
        /// from `_fmData`.
        /// </summary>
        private void ClearTransactionProcess()
        {
            editMode = false;
            _viewModel.ClearingTheTransactionValues();
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                comboParty.IsEnabled = true;
            }
            _viewModel.beforeEditingList = new List<AccountingPOSBodyData>();
            _viewModel.beforeEditingExchangeList = new List<AccountingExchangeData>();
            _viewModel.UpdateSummaryData();
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
        }

        #endregion Clear

        #region Cancel

        /// <summary>
        /// Asks for a voucher to cancel and applies the same cancelled, invoice and pending checks
        /// as editing, without the OTP step. Missing input reopens this dialog recursively.
        /// Clicking Cancel in the dialog ends the flow.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                if (editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId))
                    {
                        if (ch.GivenIdIsValidAgainstInvoice(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId))
                        {
                            int noOfTrans = ch.CheckPendingsExecuted(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId);

                            if (noOfTrans == 0)
                            {
                                CancelMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
                            }
                            else
                            {
                                string vsNo = vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo);
                                GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsNo, false, _fmData.MenuItemId);
                            }
                        }
                        else
                        {
                            string vsNo = vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo);
                            GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsNo, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        string vsNo = vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo);
                        msh.MessageBox(MessageType.Message, "Transaction '" + vsNo + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Runs the cancellation process for the given voucher and branches on its integer result.
        /// A result of 3 reopens the cancel dialog. A result of 1 fetches the cancelled voucher XML
        /// and, when it is not null, stores it through the POS updation procedure. Any other result
        /// does nothing further.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.VoucherEditInsertionSp.ToString());

                if (result == 3)
                {
                    CancelMechanism();
                }

                else if (result == 1)
                {
                    XElement xml_Result = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (xml_Result != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xml_Result, SPName.VoucherDataUpdationSpForPOS.ToString(), TransType.AccountingPOS.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        #endregion Cancel

        #region Delete

        /// <summary>
        /// Opens the delete dialog with the current header date and forwards the chosen voucher
        /// when OK is clicked.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow editWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                DeleteMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Deletes a voucher that is valid against the invoice and has no executed pendings. Unlike
        /// edit and cancel, there is no cancellation check first. A deletion result of 3 reopens
        /// the dialog, and any other result refreshes the form. Missing input reopens the dialog.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    int noOfTrans = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);

                    if (noOfTrans == 0)
                    {
                        int result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.VoucherEditInsertionSp.ToString());
                        if (result == 3)
                        {
                            DeleteMechanism();
                        }
                        else
                        {
                            RefreshTransaction();
                        }
                    }
                    else
                    {
                        string vsNo = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsNo, false, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string vsNo = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsNo, false, _fmData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        #region VIEW Transaction

        /// <summary>
        /// Opens the view dialog and shows the chosen voucher when OK is clicked. Dismissing the
        /// dialog refreshes the form.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                ViewMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Reuses `DoEditMechanism` to load the voucher and then turns edit mode off again, so a
        /// later save inserts rather than updates. The session flag marks that a view happened. A
        /// failed load refreshes the form, and missing input does nothing.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string result = DoEditMechanism(viewVoucherSeries, viewVoucherNo);
                // The display call runs before the success check, so it also runs after a failed
                // load.
                vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 2);

                if (!string.IsNullOrEmpty(result))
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

        #endregion VIEW Transaction

        #endregion Delete

        #region Manual Voucher No

        /// <summary>
        /// Leaves any open edit first by clearing the form, showing the last voucher and dropping
        /// `editMode`. It then runs the manual voucher-number flow and returns 1 in every case.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                _viewModel.ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Builds the series from the menu item, the date and the branch, executive and
        /// voucher-type series texts, then lets the user choose a number. When save or print was
        /// clicked and the number is above zero, the header is flagged as a manual voucher and the
        /// matching save or print runs. Save wins if both flags are set.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId
                               , _viewModel._headerData.Date as DateTime?
                               , _viewModel._headerData.Branch.VoucherSeriesText
                               , string.Empty
                               , _viewModel._headerData.Executive.VoucherSeriesText
                               , _viewModel._headerData.VoucherType.VoucherSeriesText
                               , string.Empty
                               , string.Empty
                               , 0
                               , string.Empty);
            ManualVoucherNoData manualVoucher = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (manualVoucher.saveClicked || manualVoucher.printClicked)
            {
                // The chosen number and series are copied into both the header and the shared
                // fields that the save and print paths read.
                _viewModel._headerData.VoucherNo = manualVoucher.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manualVoucher.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualVoucher.VoucherSeries;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manualVoucher.saveClicked)
                    {
                        int result = SaveTransaction();
                    }
                    else if (manualVoucher.printClicked)
                    {
                        bool result = PrintTransaction();
                    }
                }
            }
            // Whatever happened above, the manual flag, `voucherNo` and `editMode` are reset
            // afterwards, so the next ordinary save is not treated as manual.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// Writes the last saved voucher from `_fmData` into the header's `LastVNo`, not the
        /// summary's `LastVno` that `ClearTransactionProcess` sets. It then shows it with the same
        /// display code 0.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion Manual Voucher No
    }
}
