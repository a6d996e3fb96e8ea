/*
 * Prints and reprints sales invoices from the view model's header, body, charges, payments and
 * footer data. PrintMechanism prints either the single voucher held in the shared _voucherSeries
 * and voucherNo fields, or, in import mode, each voucher number found in the body rows with its
 * own header and summary. Every path builds a list of named data collections and hands it to a
 * NewPrintHelper. Multi-voucher printing loads each selected voucher through the reprint stored
 * procedure, refills the view model, and prints with a print design the caller supplies. The
 * reprint path asks for a voucher in a modal window and then runs the reprint logic.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using PrivoLia;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.IO.Packaging;
using System.Windows.Xps;

using System.Data;

using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using DevExpress.Data;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoices.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        #region "Print"
        /// <summary>
        /// Returns whether printing succeeded; a successful print clears the transaction
        /// afterwards. In import mode isSuccess is overwritten on each voucher pass, so it reports
        /// the outcome of the last voucher printed and stays false when the body has no rows.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool isSuccess = false;
            // When Import is zero, the whole grid is printed as one voucher built from
            // _voucherSeries and voucherNo; any other value takes the per-voucher path below.
            if (_viewModel._headerData.Import == 0)
            {
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

                NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                // Removes the last item of each of the three collections when it is non-empty,
                // changing the view model's own collections; with 5 body rows, 4 are printed and
                // RowCount becomes 4.
                if (_viewModel._bodyDataSource.Count > 0)
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                if (_viewModel._paymentsDataSource.Count > 0)
                    _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
                if (_viewModel._chargesDeductionDataSource.Count > 0)
                    _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
                _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

                // The email flag, voucher label and recipient must be set on the helper before
                // PrintProcess is called; the label uses the VoucherSeriesNo set just above.
                if (sendEmail)
                {
                    ph._emailPrintHelper = true;
                    ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    ph._toMailId = _viewModel._headerData.PartyEmail;
                }
                // Runs after the header voucher fields are set and before the data list is built,
                // so those fields are already in place when it runs.
                SetPendingHeaderFieldsData();
                // Each entry pairs a name with a collection; the body collection is supplied under
                // both "Sales Invoices" and "Body1".
                List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                printingDataList.Add(new PrintingDataObjects() { Name = "Sales Invoices", ObjList = _viewModel._bodyDataSource });
                printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
                printingDataList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
                printingDataList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                printingDataList.Add(new PrintingDataObjects() { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
                printingDataList.Add(new PrintingDataObjects() { Name = "Copy Vouchers", ObjList = _viewModel._copyVNoDataSource });
                isSuccess = ph.PrintProcess(_viewModel._headerData, printingDataList, _viewModel._footerData, true, printVariation);
            }
            else
            {
                // Groups the body by voucher number: rows with VoucherNo 7, 7 and 9 give the list
                // {7, 9} and two print passes.
                List<int> voucherList = _viewModel._bodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();
                List<PrintOptionsData> list = new List<PrintOptionsData>(); ;
                ObservableCollection<PrintOptionsData> printOptionsDataSource = new ObservableCollection<PrintOptionsData>();
                int condition = 0;
                if (voucherList != null && voucherList.Count > 0)
                {
                    foreach (int vNo in voucherList)
                    {
                        // Rows belonging only to the current voucher; this list, not the whole
                        // grid, becomes the body passed to the printer.
                        List<AccountingSalesBodyData> data = _viewModel._bodyDataSource.Where(x => x.VoucherNo.Equals(vNo)).ToList();
                        if (data != null && data.Count > 0)
                        {
                            NewPrintHelper ph;
                            ph = new NewPrintHelper(_fmData.MenuItemId);
                            // Overwrites the shared header with values from this group's first
                            // row, so each pass prints its own voucher's header.
                            SetImportHeaderFeilds(data);

                            if (sendEmail)
                            {
                                ph._emailPrintHelper = true;
                                ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                                ph._toMailId = _viewModel._headerData.PartyEmail;
                            }

                            SetPendingHeaderFieldsData();

                            List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                            printingDataList.Add(new PrintingDataObjects() { Name = "Sales Invoices", ObjList = data });
                            printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = data });
                            // Charges are filtered by the RefBillNo of the group's first row,
                            // while payments, bills adjustments and copy vouchers are passed in
                            // full on every pass.
                            printingDataList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(data[0].RefBillNo)).ToList() });
                            printingDataList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                            printingDataList.Add(new PrintingDataObjects() { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
                            printingDataList.Add(new PrintingDataObjects() { Name = "Copy Vouchers", ObjList = _viewModel._copyVNoDataSource });

                            // A per-group summary replaces _footerData here; for the 7, 7, 9
                            // example the first summary covers two rows and the second covers one.
                            AccountingSalesSummaryData summaryData = UpdateImportFooterDataForPrinting(data, voucherList.Count);
                            // condition counts the groups processed, so the design list and print
                            // options are fetched only on the first pass and reused for every
                            // later voucher.
                            condition++;
                            if (condition == 1)
                            {
                                list = ph.GetPrintDesign();
                                if (list != null && list.Count > 0)
                                {
                                    printOptionsDataSource = ph.GetPrintOptionsDataSource();
                                }
                            }
                            // With a non-empty design list the chosen design is used; otherwise
                            // PrintProcess decides the result for this voucher.
                            if (list.Count > 0)
                            {
                                ph.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, printingDataList, summaryData, printVariation);
                                // PrintProcessForSelectedDesign gives no result here, so this
                                // branch is counted as a success.
                                isSuccess = true;
                            }
                            else
                            {
                                isSuccess = ph.PrintProcess(_viewModel._headerData, printingDataList, summaryData, true, printVariation);
                            }
                            
                        }
                    }
                }
            }

            // On success the transaction is cleared, configuration defaults are restored, and
            // footer and summary values are recomputed; on failure the trimmed collections stay in
            // the view model.
            if (isSuccess)
            {
                ClearingTheTransactionValues();
                SetConfigurationDefaultValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return isSuccess;
        }

        /// <summary>
        /// Copies header fields from the first row of one voucher's rows; the list must hold at
        /// least one row because data[0] is read without a check.
        /// </summary>
        private void SetImportHeaderFeilds(List<AccountingSalesBodyData> data)
        {
            _viewModel._headerData.VoucherSeries = data[0].VoucherSeries;
            _viewModel._headerData.VoucherNo = data[0].VoucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            // IsImportPrinting is true only while Date is assigned and is false again before the
            // method returns.
            _viewModel._headerData.IsImportPrinting = true;
            _viewModel._headerData.Date = data[0].Date;
            _viewModel._headerData.IsImportPrinting = false;
            _viewModel._headerData.Party = data[0].Party;
            _viewModel._headerData.Remarks = data[0].Remarks;
            _viewModel._headerData.VoucherType = data[0].VoucherType;
            _viewModel._headerData.RefBillNo = data[0].RefBillNo;
            _viewModel._headerData.RefBillDate = data[0].RefBillDate;
            _viewModel._headerData.Executive = data[0].Executive;
        }

        /// <summary>
        /// Builds a new summary by summing each numeric column over the given rows, and RowCount is
        /// set to the number of rows; rows with Net 100 and 50 give Net 150.
        /// </summary>
        public AccountingSalesSummaryData UpdateImportFooterDataForPrinting(List<AccountingSalesBodyData> list, int voucherCount)
        {
            AccountingSalesSummaryData summaryNewData = new AccountingSalesSummaryData(_viewModel);
            summaryNewData.RowCount = list.Count;
            summaryNewData.AcceptedQty = list.Sum(x => x.AcceptedQty);
            summaryNewData.RejectedQty = list.Sum(x => x.RejectedQty);

            summaryNewData.Qty = list.Sum(x => x.Qty);
            summaryNewData.FreeQty = list.Sum(x => x.FreeQty);
            summaryNewData.UnitWeight = list.Sum(x => x.UnitWeight);
            summaryNewData.TotalWeight = list.Sum(x => x.TotalWeight);
            summaryNewData.QtyInBase = list.Sum(x => x.QtyInBase);

            summaryNewData.MRPAmount = list.Sum(x => x.MRPAmount);
            summaryNewData.MRPMinusRate = list.Sum(x => x.MRPMinusRate);
            summaryNewData.Gross = list.Sum(x => x.Gross);
            summaryNewData.InclGross = list.Sum(x => x.InclGross);
            summaryNewData.MRPAmountMinusGross = list.Sum(x => x.MRPAmountMinusGross);

            summaryNewData.Disc = list.Sum(x => x.Disc);
            summaryNewData.InclDisc = list.Sum(x => x.InclDisc);
            summaryNewData.AddlDiscBase = list.Sum(x => x.AddlDiscBase);
            summaryNewData.InclAddlDiscBase = list.Sum(x => x.InclAddlDiscBase);
            summaryNewData.AddlDisc = list.Sum(x => x.AddlDisc);
            summaryNewData.InclAddlDisc = list.Sum(x => x.InclAddlDisc);
            summaryNewData.TotalDisc = list.Sum(x => x.TotalDisc);
            summaryNewData.InclTotalDisc = list.Sum(x => x.InclTotalDisc);
            summaryNewData.GrossMinusDisc = list.Sum(x => x.GrossMinusDisc);

            summaryNewData.AssVal = list.Sum(x => x.AssVal);
            summaryNewData.ST = list.Sum(x => x.ST);
            summaryNewData.EdCess = list.Sum(x => x.EdCess);
            summaryNewData.SHEdCess = list.Sum(x => x.SHEdCess);
            summaryNewData.VAT = list.Sum(x => x.VAT);
            summaryNewData.CST = list.Sum(x => x.CST);
            summaryNewData.WHT = list.Sum(x => x.WHT);
            summaryNewData.Net = list.Sum(x => x.Net);
            summaryNewData.GrossInCC = list.Sum(x => x.GrossInCC);
            summaryNewData.DiscInCC = list.Sum(x => x.DiscInCC);
            summaryNewData.VATInCC = list.Sum(x => x.VATInCC);
            summaryNewData.WHTInCC = list.Sum(x => x.WHTInCC);
            summaryNewData.NetInCC = list.Sum(x => x.NetInCC);

            // BillDisc is copied from the shared footer only when exactly one voucher is being
            // printed; with more vouchers it keeps the value the new summary object starts with.
            if (voucherCount == 1)
                summaryNewData.BillDisc = _viewModel._footerData.BillDisc;

            return summaryNewData;
        }

        /// <summary>
        /// Reprints each selected voucher in turn: loads it from the database, refills the view
        /// model, and prints it with the given design list and options. Any exception stops the
        /// loop and shows the message, so vouchers after the failing one are not printed.
        /// </summary>
        public void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list,
            ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            try
            {
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {
                    foreach (var voucher in selectedVoucherList)
                    {
                        // The request carries the menu item id, voucher series and voucher number
                        // as attributes of a single VoucherData element.
                        XElement voucherData = new XElement("Voucher",
                                                       new XElement("VoucherData",
                                                           new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                           new XAttribute("VS", voucher.VS),
                                                           new XAttribute("VN", Convert.ToInt32(voucher.VN))));
                        // An empty or null result skips the voucher silently.
                        string xResult = dch.GetResultFromDataBase(SPName.ReprintSalesVoucherSP.ToString(), voucherData, TransType.Data.ToString());

                        if (!String.IsNullOrEmpty(xResult))
                        {
                            // Cleared before the new voucher is loaded, so rows from the
                            // previously printed voucher are not mixed in.
                            ClearingTheTransactionValues();
                            XElement xdata = XElement.Parse(xResult);
                            string reprintVoucher = tvh.GetEditedVoucherVS(xdata);
                            // The combined series and number is split into two parts; index 0 is
                            // the series and index 1 must convert to an int, or Convert.ToInt32
                            // throws and the catch block reports it.
                            string[] VSandVN = vsd.GetVoucherSeriesAndVoucherNoBySpliting(reprintVoucher);
                            _voucherSeries = VSandVN[0];
                            voucherNo = Convert.ToInt32(VSandVN[1]);
                            // Fills the view model from the parsed result before the pending edit
                            // data is set and the print runs, which both read from the view model.
                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xdata, true, true);
                            SetPendingDataForEdit();
                            // Always prints with variation 2 and the caller's design list, so no
                            // design is fetched here.
                            MultiVoucherPrintMechanism(2, list, printOptionsDataSource);
                        }
                    }
                }
            }
            catch (Exception ex) 
            {
                msh.MessageBox(MessageType.Information, ex.Message);
            }
        }

        /// <summary>
        /// This method use to print the transaction using the selected print design.
        /// </summary>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list,
            ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            // Unlike PrintMechanism, this has no import branch, sets no email fields, sends no
            // "Copy Vouchers" entry, and does not clear the transaction after printing; the shared
            // _footerData is printed as the summary.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
            // Removes the last item of each collection when it is non-empty, as in PrintMechanism,
            // so RowCount matches the trimmed body.
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            if (_viewModel._paymentsDataSource.Count > 0)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            SetPendingHeaderFieldsData();
            List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
            printingDataList.Add(new PrintingDataObjects() { Name = "Sales Invoices", ObjList = _viewModel._bodyDataSource });
            printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            printingDataList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            printingDataList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
            printingDataList.Add(new PrintingDataObjects() { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
            ph.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, printingDataList, _viewModel._footerData, printVariation);
        }

        #endregion

        #region "Reprint"
        /// <summary>
        /// Always returns true, whether the dialog was confirmed or cancelled.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            //Show the ReprintWindow
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            // Focus is set before the modal dialog opens, so the series field is active when it
            // appears.
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            // The reprint runs only when OK was clicked, using the series and number read from the
            // window.
            if (reprintWindow.cwin.OKClicked)
            {
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            }
            return true;
        }


        /// <summary>
        /// This method use to check the reprintVoucher and do reprint mechanism.
        /// </summary>
        /// <param name="reprintVoucherSeries">Use to get the reprint Voucher Series.</param>
        /// <param name="reprintVoucherNo">Use to get the reprint Voucher No.</param>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // Reprint needs a positive voucher number and a non-empty series; any other input
            // falls through to ReprintTransaction.
            if (reprintVoucherNo > 0 && !String.IsNullOrEmpty(reprintVoucherSeries))
            {
                string vs = reprintVoucherSeries;
                int vn = reprintVoucherNo;
                // The shared voucherNo is updated before DoReprintMechanism runs, and the
                // transaction is refreshed afterwards.
                voucherNo = vn;
                DoReprintMechanism(vs, vn); 
                RefreshTransaction();
            }
            else 
            {
                ReprintTransaction();
            }
        }
        #endregion
    }
}
