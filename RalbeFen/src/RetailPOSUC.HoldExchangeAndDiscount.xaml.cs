/*
 * Handles the retail POS screen's hold, pending-voucher, exchange, discount, cancel, view,
 * manual-voucher and MRP actions. Each action starts from a button or dialog and writes back into
 * the shared _viewModel header, body, exchange and summary data. Saving a hold runs validation
 * first, then builds one XML document and passes it to a stored procedure through dch. The More
 * window routes Cancel, Delete, View, Manual Voucher and Print Design clicks to their handlers,
 * and the cancelDone, viewDone and deleteDone flags are raised only while their operation runs.
 * The editMode, voucherNo and _voucherSeries fields are shared across these flows, and several of
 * them reset editMode.
 */
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace RalbeFen
{
    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.FusilEnums;
    using TalleTor.Helpers;
    using RalbeFen.Transactions;
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;

    /// <summary>
    /// Interaction logic for RetailPOSUC.xaml
    /// </summary>
    public partial class RetailPOSUC : UserControl
    {
        /// <summary>
        /// Saves the current sale as a held transaction under the hold menu item; returns true only
        /// when the database call returns a positive number.
        /// </summary>
        private bool SaveHoldedTransaction()
        {
            // Stays false when validation fails, so the caller gets false without any database
            // call.
            bool saved = false;

            if (HoldedTransactionValidation())
            {
                // The new transaction id is one more than the latest id that ch returns for the
                // header branch. It must be set before the XML is built, because
                // GetXElementForSaveForHoldedTransaction passes _viewModel._transId into the
                // voucher data element.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement transactionEle = GetXElementForSaveForHoldedTransaction();

                string resultStr = dch.GetResultFromDataBase(SPName.SaveAccountingPOSTransaction.ToString(), transactionEle, TransType.AccountingPOS.ToString());

                // The database result is parsed into the voucherNo field. Text that is not an
                // integer, or a value of zero or below, counts as a failed save, and TryParse
                // leaves voucherNo at 0 when parsing fails.
                saved = int.TryParse(resultStr, out voucherNo) && voucherNo > 0;

                if (saved && voucherNo > 0)
                {
                    // The message shows the header's voucher series and number formatted together,
                    // not the number returned by the database.
                    string vNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + vNo);
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Please check the entered values.");
                }
            }

            return saved;
        }

        /// <summary>
        /// Builds the hold payload: a root Trans element holding, in order, the voucher data
        /// element, the header element and the row-wise product element. The voucher series is
        /// recalculated against the hold menu item from the header date and the series texts of
        /// branch, party, executive and voucher type, with the current _voucherSeries and manual
        /// flag passed in, and the result is kept in _voucherSeries. The voucher data element
        /// itself reads the series from the header, along with editedVoucherNo, editMode and the
        /// transaction id.
        /// </summary>
        private XElement GetXElementForSaveForHoldedTransaction()
        {
            XElement detailsEle = new XElement("Trans");

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.AccntngPOSHold),
                    _viewModel._headerData.Date,
                    _viewModel._headerData.Branch.VoucherSeriesText,
                    _viewModel._headerData.Party.VoucherSeriesText,
                    _viewModel._headerData.Executive.VoucherSeriesText,
                    _viewModel._headerData.VoucherType.VoucherSeriesText,
                    string.Empty,
                    string.Empty,
                    _viewModel._headerData.ManualVoucher, _voucherSeries);

            XElement conElement = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.AccntngPOSHold), _viewModel._headerData.VoucherSeries,
                                      _viewModel._headerData.VoucherNo, editedVoucherNo, editMode, _viewModel._transId, 1);

            XElement headerDataEle = _viewModel.GetHeaderDataXElementForHoldTransaction();

            XElement bodyDataEle = _viewModel.GetProductsDataXElementRowWiseForHoldTransaction();

            detailsEle.Add(conElement, headerDataEle, bodyDataEle);

            return detailsEle;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure with one message. The
        /// order is view-model save validity, the user-required header fields in wpHeader, body
        /// validation, zero credit-voucher and exchange amounts, then an empty exchange list. For
        /// example, a sale with an exchange amount of 0 but one exchanged row still in the list is
        /// rejected with the remove-exchanged-items message.
        /// </summary>
        private bool HoldedTransactionValidation()
        {
            if (_viewModel.TransactionValidForSaveInAccountingPOS())
            {
                bool headerOk = ch.DoUserRequiredHeaderValidation(wpHeader);

                if (headerOk)
                {
                    if (_viewModel.BodyValidation())
                    {
                        if (_viewModel._summaryData.CreditVoucherAmount == 0 && _viewModel._summaryData.ExchangeAmount == 0)
                        {
                            if (_viewModel._exchangebodyDataSource.Count == 0)
                            {
                                return true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Please Remove Exchanged Items.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Credit Voucher Amount and Exchange Amount Should be Zero.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter required fields in Body or fix the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required Fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required Fields in Header.");
            }

            return false;
        }

        /// <summary>
        /// Loads pending vouchers of the given type for the selected party into the sale. Branch,
        /// party and currency must all have positive ids, checked in that order, and the first
        /// missing one shows a message and focuses its combo box. Pendings are fetched for party,
        /// branch, menu item, currency and header date. If none exist, a message names the party;
        /// otherwise the user picks vouchers in a modal PendingsWindow, and nothing further happens
        /// when none are picked.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();

                        ObservableCollection<PendingsData> list = ph.GetPendingsDataForDeliveries(_viewModel._headerData.Party.Id,
                                _viewModel._headerData.Branch.Id,
                                menuItemId,
                                _viewModel._headerData.Currency.Id,
                                _viewModel._headerData.DateAsyyyyMMdd);

                        if (list.Count > 0)
                        {
                            PendingsWindow pw = new PendingsWindow(pendingType.ToString(), list);
                            pw.cwin.ShowDialog();

                            if (pw.SelectedVouchersList.Count > 0)
                            {
                                // The selection becomes one PendingVouchersData element carrying
                                // the menu item id, with a VoucherData child for each chosen
                                // voucher number; two picks give two VoucherData children.
                                XElement ParamPendingVouId = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));

                                foreach (string vouNo in pw.SelectedVouchersList)
                                {
                                    XElement ele = new XElement("VoucherData", new XAttribute("VoucherNo", vouNo));
                                    ParamPendingVouId.Add(ele);
                                }

                                XElement pendingSaleOrders = ph.GetProductsXElementByGivenPendingsXElement(ParamPendingVouId, SPName.FillProductDetails, TalleTor.LandevelEnums.TransType.QueryExecution);

                                // A null result, or one without child elements, leaves the sale
                                // untouched.
                                if ((pendingSaleOrders != null) && pendingSaleOrders.HasElements)
                                {
                                    bool cont = true;
                                    // With more than one body row and not in edit mode, the user
                                    // is asked about clearing. Answering No removes rows already
                                    // filled from this pending type and passes cont as false to
                                    // the body filling. In edit mode no question is asked and
                                    // editMode is turned off instead.
                                    if (_viewModel._bodyDataSource.Count > 1)
                                    {
                                        if (!editMode)
                                        {
                                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                cont = false;
                                                ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                            }
                                        }
                                        else
                                        {
                                            editMode = false;
                                        }
                                    }

                                    // An empty Data element is passed as the extra parameter for
                                    // body filling.
                                    XElement extParam = new XElement("Data");

                                    _viewModel.HeaderFillingProcessForPendings(pendingSaleOrders, pw.SelectedVouchersList.Count);
                                    _viewModel.BodyFillingValuesForPendingSalesOrders(pendingSaleOrders, extParam, cont, pendingType);

                                    // Rebinding is needed because ClearTheFilledPendingData and
                                    // the body filling may replace _bodyDataSource with a new
                                    // collection, which the grid would not otherwise show. The
                                    // summary is then recomputed from the bound rows.
                                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                                    _viewModel.UpdateSummaryData();
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Currency.");
                        comboCurrency.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Replaces the body collection with a new one holding only rows whose PendingTypeId
        /// differs from the given id, which is the enum's integer value. The grid keeps showing the
        /// old collection until its ItemsSource is reset.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<RetailPOSBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        /// <summary>
        /// Each call creates a fresh More control and window, so handlers attach only to the new
        /// buttons and do not stack on an earlier instance.
        /// </summary>
        private void btnMoreClickProcess()
        {
            RetailPOSMoreWindowUC ucMore = new RetailPOSMoreWindowUC(_fmData);

            moreCwin = new CustomWindow(ucMore, "", "Close", "More");
            moreCwin.Width = 450;
            moreCwin.Height = 250;

            ucMore.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            ucMore.btnDelete.Click += new RoutedEventHandler(btnDelete_Click);
            ucMore.btnView.Click += new RoutedEventHandler(btnView_Click);
            ucMore.btnManualVoucher.Click += new RoutedEventHandler(btnManualVoucher_Click);
            ucMore.btnPrintDesign.Click += new RoutedEventHandler(btnPrintDesign_Click);

            // The window is not shown while a delete, cancel or view started from it is still
            // running.
            if (!deleteDone && !cancelDone && !viewDone)
            {
                moreCwin.ShowDialog();
            }
        }

        /// <summary>
        /// The flag is raised before CancelMechanism and cleared after it returns, so a second
        /// click during the operation is ignored, as is a More window opened from within it. The
        /// More window is closed first so the cancel dialog does not open over it.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (!cancelDone)
            {
                CloseMoreCustomWindow();
                cancelDone = true;
                CancelMechanism();
                cancelDone = false;
            }
        }

        /// <summary>
        /// Same guard pattern as cancel: close the More window, mark the view as running, run it,
        /// then clear the flag.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            if (!viewDone)
            {
                CloseMoreCustomWindow();
                viewDone = true;
                TransactionView();
                viewDone = false;
            }
        }

        /// <summary>
        /// No flag guards this action; the More window closes and the manual voucher flow runs.
        /// </summary>
        private void btnManualVoucher_Click(object sender, RoutedEventArgs e)
        {
            CloseMoreCustomWindow();

            TransactionManualVoucher();
        }

        /// <summary>
        /// Same guard pattern as cancel and view, with deleteDone around DeleteMechanism.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (!deleteDone)
            {
                CloseMoreCustomWindow();
                deleteDone = true;
                DeleteMechanism();
                deleteDone = false;
            }
        }

        /// <summary>
        /// Unlike the other handlers, the print design process runs before the More window closes.
        /// </summary>
        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            PrintDesignProcess();
            CloseMoreCustomWindow();
        }

        /// <summary>
        /// moreCwin is null until btnMoreClickProcess has run at least once.
        /// </summary>
        private void CloseMoreCustomWindow()
        {
            if (moreCwin != null)
                moreCwin.Close();
        }

        /// <summary>
        /// Opens the exchange window on the current exchange rows, passing the header date, storage
        /// bin, tax class and edit mode. Only on OK are the returned rows taken over; the exchange
        /// totals are then recomputed before the overall summary is rebuilt.
        /// </summary>
        private void btnExchnageProcess()
        {
            AccountingExchangeUC ucAme = new AccountingExchangeUC(_viewModel._exchangebodyDataSource, _viewModel._headerData.Date, _viewModel._headerData.StorageBin.Id, true,
                editMode, _viewModel._headerData.Date, _viewModel._headerData.TaxClass);
            ucAme.txtBarcode.Focus();
            ucAme._cwin.ShowDialog();
            if (ucAme._cwin.OKClicked)
            {
                _viewModel._exchangebodyDataSource = ucAme._bodyDataSource;
                _viewModel.UpdateExchangeSummaryData();
                _viewModel.UpdateSummaryData();
            }
        }

        /// <summary>
        /// Applies the discounts chosen in the discount window, but only on OK. For the row
        /// discount, a positive percentage wins over an amount; when neither is positive, the
        /// percentage (zero or below) is still sent to the rows, subject to IsValidDiscRate. Both
        /// chosen values are then stored on the header. The bill discount follows the same order: a
        /// positive rate, else a positive amount, else the rate is written as given.
        /// </summary>
        private void btnDiscountProcess()
        {
            RetailPOSDiscountsWinowUC ucpdw = new RetailPOSDiscountsWinowUC(_viewModel, discountsConigXELe);
            ucpdw.cwin.ShowDialog();
            if (ucpdw.cwin.OKClicked)
            {
                if (ucpdw._data.DiscPercentage > 0)
                {
                    DiscRateFillingProcess(ucpdw._data.DiscPercentage);
                }
                else if (ucpdw._data.DiscAmount > 0)
                {
                    DiscAmountFillProcess(ucpdw._data.DiscAmount);
                }
                else
                {
                    DiscRateFillingProcess(ucpdw._data.DiscPercentage);
                }

                _viewModel._headerData.DiscPercentage = ucpdw._data.DiscPercentage;
                _viewModel._headerData.DiscAmount = ucpdw._data.DiscAmount;

                if(ucpdw._data.BillDiscRate > 0)
                {
                    _viewModel._summaryData.BillDiscRate = ucpdw._data.BillDiscRate;
                }
                else if(ucpdw._data.BillDisc >0)
                {
                    _viewModel._summaryData.BillDisc = ucpdw._data.BillDisc;
                }
                else
                    _viewModel._summaryData.BillDiscRate= ucpdw._data.BillDiscRate;
            }
        }

        /// <summary>
        /// Sets DiscRate on every row whose product id is above zero; an invalid percentage leaves
        /// all rows unchanged and shows no message. ToList forces the projection to run, since
        /// Select is lazy and its assignments would not happen without it.
        /// </summary>
        private void DiscRateFillingProcess(decimal discPercentage)
        {
            if (IsValidDiscRate(discPercentage))
            {
                (from x in _viewModel._bodyDataSource
                 where (x.Product.Id > 0)
                 select x).Select(x =>
                 {
                     x.DiscRate = discPercentage;
                     return x;
                 }).ToList();
            }
        }

        /// <summary>
        /// Admin users are checked by PercentageHelper.DiscPercValidation. Other users pass only
        /// when the percentage is at or below the session's _userMaxDiscRate, so with a limit of
        /// 10, a rate of 10 passes and 10.5 fails.
        /// </summary>
        private bool IsValidDiscRate(decimal discPercentage)
        {
            if (UserValidationHelper.ValidationForAdminUser())
            {
                if (PercentageHelper.DiscPercValidation(discPercentage))
                {
                    return true;
                }
            }
            else
            {
                if (discPercentage <= LoginUserSession._userMaxDiscRate)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Spreads a discount amount over product rows in proportion to gross. With a single row,
        /// that row gets the whole amount if it has a product. Otherwise each product row gets its
        /// gross divided by the total gross of all rows, times the amount: rows with gross 100 and
        /// 300 and an amount of 40 get 10 and 30. The total includes rows without a product, and a
        /// total of zero leaves every row unchanged, so nothing is divided by zero.
        /// </summary>
        private void DiscAmountFillProcess(decimal discAmount)
        {
            decimal totalGross;
            totalGross = 0;

            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                if (_viewModel._bodyDataSource.Count == 1)
                    (from x in _viewModel._bodyDataSource
                     where (x.Product.Id > 0)
                     select x).Select(x =>
                     {
                         x.Disc = discAmount;
                         return x;
                     }).ToList();
                else
                {
                    totalGross = _viewModel._bodyDataSource.Sum(x => x.Gross);
                    if (totalGross != 0)
                        (from x in _viewModel._bodyDataSource
                         where (x.Product.Id > 0)
                         select x).Select(x =>
                         {
                             x.Disc = (x.Gross / totalGross) * discAmount;
                             return x;
                         }).ToList();
                }
            }
        }

        /// <summary>
        /// Asks for a voucher to cancel. On OK with a positive number and a series, the voucher
        /// must not already be cancelled, must pass the invoice check, must have no executed
        /// pendings and must pass both delete validations before the cancellation runs. An executed
        /// pending or a failed invoice check builds the linked-transaction control for the voucher
        /// instead. OK without a valid number and series reopens this dialog by calling itself;
        /// closing without OK ends the flow.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow neWin = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            neWin.txtVoucherNo.Focus();
            neWin.cwin.ShowDialog();

            if (neWin.cwin.OKClicked)
            {
                if (neWin.VoucherNo > 0 && !string.IsNullOrEmpty(neWin.VoucherSeries))
                {
                    bool statusCheck = ch.CheckForVoucherCancellation(neWin.VoucherSeries, neWin.VoucherNo, _posFMData.MenuItemId);

                    if (statusCheck)
                    {
                        if (ch.GivenIdIsValidAgainstInvoice(neWin.VoucherSeries, neWin.VoucherNo, _posFMData.MenuItemId))
                        {
                            int pendingVouchersCount = ch.CheckPendingsExecuted(neWin.VoucherSeries, neWin.VoucherNo, _posFMData.MenuItemId);
                            if (pendingVouchersCount == 0)
                            {
                                if (ValidationForAccountingSalesInvoiceEditAndDelete(neWin.VoucherSeries, neWin.VoucherNo, "delete") &&
                                    ValidationForAccountingPOSAndPOSExchangeEditAndDelete(neWin.VoucherSeries, neWin.VoucherNo, "delete"))
                                {
                                    CancelMechanism(_posFMData, neWin.VoucherSeries, neWin.VoucherNo);
                                }
                            }
                            else
                            {
                                string vouNo = vsd.GetVoucherSeriesNoWithCharacter(neWin.VoucherSeries, neWin.VoucherNo);
                                GetLinkedTransactionWindowUC ucgl = new GetLinkedTransactionWindowUC(vouNo, false, _posFMData.MenuItemId);
                            }
                        }
                        else
                        {
                            string vouNo = vsd.GetVoucherSeriesNoWithCharacter(neWin.VoucherSeries, neWin.VoucherNo);
                            GetLinkedTransactionWindowUC ucgl = new GetLinkedTransactionWindowUC(vouNo, false, _posFMData.MenuItemId);
                        }
                    }
                    else
                    {
                        string vouNo = vsd.GetVoucherSeriesNoWithCharacter(neWin.VoucherSeries, neWin.VoucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction '" + vouNo + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Runs the cancellation through ch with the GetVoucherCancellationData procedure. A result
        /// of 3 restarts the voucher dialog. A result of 1 fetches the cancellation parameters and,
        /// when they are present, inserts the cancellation data and updates the voucher status. Any
        /// other result ends with no further action, and an invalid number or series also restarts
        /// the dialog.
        /// </summary>
        private void CancelMechanism(FusilMenuItemData fmData, string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int result = ch.TransactionsCancellationProcess(fmData, cancelVoucherSeries, cancelVoucherNo,
                    SPName.GetVoucherCancellationData.ToString());

                if (result == 3)
                {
                    CancelMechanism();
                }
                else if (result == 1)
                {
                    XElement cancelParams = ch.GetCancelledXelementForUpdate(fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (cancelParams != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelParams, SPName.AddVoucherCancellationData.ToString(), TransType.VoucherCancellation.ToString(), fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        /// <summary>
        /// OK loads the chosen voucher for viewing; closing the dialog without OK refreshes the
        /// screen.
        /// </summary>
        private void TransactionView()
        {
            NewEditTransactionWindow neWin = new NewEditTransactionWindow(_fmData, "View Transaction");
            neWin.txtVoucherNo.Focus();
            neWin.cwin.ShowDialog();

            if (neWin.cwin.OKClicked)
            {
                ViewMechanism(neWin.VoucherSeries, neWin.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher through the edit path, then refreshes the last-voucher display. A
        /// non-empty result puts the screen into a view-only state: edit mode off and the tender,
        /// save and print panels collapsed. An empty result refreshes the transaction, and a zero
        /// number or empty series does nothing.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string resultViewSt = DoEditMechanism(viewVoucherSeries, viewVoucherNo);

                vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 2);

                if (!string.IsNullOrEmpty(resultViewSt))
                {
                    editMode = false;
                    spTender.Visibility = Visibility.Collapsed;
                    spSave.Visibility = Visibility.Collapsed;
                    spPrint.Visibility = Visibility.Collapsed;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        /// <summary>
        /// An edit in progress is cleared and the last voucher number recoloured before the manual
        /// voucher flow runs. The method returns 1 in every case.
        /// </summary>
        private int TransactionManualVoucher()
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
        /// Recomputes the series for the POS menu item, with the manual flag at 0 and no previous
        /// series, then runs the manual voucher dialog. On save or print, the chosen number and
        /// series replace the header's values and the voucherNo and _voucherSeries fields. If the
        /// number is positive, ManualVoucher is 1 while Save or PrintTransaction runs. Afterwards
        /// ManualVoucher, voucherNo and editMode are reset in every case, so a later save starts
        /// without the manual flag.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_posFMData.MenuItemId,
                        _viewModel._headerData.Date,
                        _viewModel._headerData.Branch.VoucherSeriesText,
                        _viewModel._headerData.Party.VoucherSeriesText,
                        _viewModel._headerData.Executive.VoucherSeriesText,
                        _viewModel._headerData.VoucherType.VoucherSeriesText,
                        string.Empty,
                        string.Empty,
                        0, string.Empty);

            ManualVoucherNoData mvnd = ch.ManualVoucherProcess(_posFMData, _voucherSeries, _viewModel._headerData.VoucherNo);

            if (mvnd.saveClicked || mvnd.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvnd.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;

                _voucherSeries = mvnd.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvnd.VoucherSeries;

                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;

                    if (mvnd.saveClicked)
                    {
                        Save();
                    }
                    else if (mvnd.printClicked)
                    {
                        bool result = PrintTransaction();
                    }
                }
            }

            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// The button sits in a body row, so its DataContext is that row. A sender that is not a
        /// Button, or a row without a product, is ignored.
        /// </summary>
        private void btnAmEnd_Click(object sender, RoutedEventArgs e)
        {
            Button be = sender as Button;
            if (be != null)
            {
                RetailPOSBodyData data = be.DataContext as RetailPOSBodyData;
                if (data != null)
                {
                    if (data.Product.Id > 0)
                    {
                        MRPUpdationBtnClickProcess(data);
                    }
                }
            }
        }

        /// <summary>
        /// The row's current MRP is kept before the window result is applied, so the update can
        /// send both old and new values. Nothing is sent when the MRP is unchanged.
        /// </summary>
        private void MRPUpdationBtnClickProcess(RetailPOSBodyData data)
        {
            decimal oldMRP;
            oldMRP = data.MRP;

            MRPUpdationWindow muw = new MRPUpdationWindow(oldMRP);

            if (muw._cwin.OKClicked)
            {
                if (oldMRP != muw.data.MRP)
                {
                    data.MRP = Convert.ToDecimal(muw.data.MRP);
                    MRPUpdationProcess(oldMRP, data);
                }
            }
        }

        /// <summary>
        /// Sends one NewMRPData element with the row's barcode, product, branch and bin names,
        /// colour, size, rates, rack, style number and expiry date. MRP carries the old value and
        /// NewMRP the value already on the row. Rows without a barcode or product are skipped.
        /// </summary>
        private void MRPUpdationProcess(decimal oldMRP, RetailPOSBodyData data)
        {
            if (!string.IsNullOrEmpty(data.Barcode) && data.Product.Id > 0)
            {

                // creating new xelement for 'MRP

                XElement paramElement = new XElement("NewMRP");
                paramElement.Add(new XElement("NewMRPData",
                                    new XAttribute("Barcode", data.Barcode),
                                    new XAttribute("Product", data.Product.Id),
                                    new XAttribute("Branch", _viewModel._headerData.Branch.Name),
                                    new XAttribute("Bin", _viewModel._headerData.StorageBin.Name),
                                    new XAttribute("ColorId", data.Color.Id),
                                    new XAttribute("SizeId", data.Size.Id),
                                    new XAttribute("PRate", data.PRate),
                                    new XAttribute("MRP", oldMRP),
                                    new XAttribute("NewMRP", data.MRP),
                                    new XAttribute("SalesRate", data.SalesRate),
                                    new XAttribute("MarginRate", data.MarginPercentage),
                                    new XAttribute("SDiscRate", data.SaleDiscPercentage),
                                    new XAttribute("RackId", data.Rack.Id),
                                    new XAttribute("StyleNo", data.StyleNo),
                                    new XAttribute("ExpiryDate", data.ExpiryDateAsyyyyMMdd)));

                string resultStr = dch.GetResultFromDataBase(SPName.UpdateRetailVariantMRP.ToString(), paramElement, TransType.LogicalPricingCalculation.ToString());
            }
        }

        /// <summary>
        /// Enter on the executive combo moves focus to the barcode box only when that box is
        /// enabled and its panel is visible.
        /// </summary>
        private void comboExecutive_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                if (txtBarcode.IsEnabled && spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                }
            }
        }

    }
}
