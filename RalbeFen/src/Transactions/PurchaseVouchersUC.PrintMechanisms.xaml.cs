/*
 * Prints a purchase voucher from the shared view model and, when the print reports success, resets
 * the form. In the normal flow the header takes the current series and number, and the last row of
 * each grid collection is dropped. The whole voucher is then printed once, followed by a separate
 * pass for BSD voucher rows. In the import flow the body rows are grouped by voucher number and
 * each group is printed on its own, reusing the print design fetched for the first group. Every
 * method here writes into the same _viewModel._headerData, so after a run its voucher fields hold
 * whichever voucher was printed last.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace RalbeFen.Transactions
{
    public partial class PurchaseVouchersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Returns the save flag from printing. In the import flow each group overwrites isSaved,
        /// so the result is that of the last voucher group printed. A true result clears the
        /// transaction and recalculates footer and summary; false leaves the form as it is.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool isSaved = false;
            // Import 0 selects the single-voucher path; any other value prints each imported
            // voucher separately.
            if (_viewModel._headerData.Import == 0)//Normal Flow
            {
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                // VoucherSeriesNo is built from the two fields assigned just above, so they must
                // be set first.
                _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

                NewPrintHelper newPrintHelper = new NewPrintHelper(_menuItemId);

                // Drops the last item of each of the five collections when one exists; the Count
                // guards keep an empty collection from throwing. RowCount is read after the
                // removal, so a body of 4 rows prints with RowCount 3.
                if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                if (_viewModel._paymentsDataSource.Count > 0) _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
                if (_viewModel._chargesDeductionDataSource.Count > 0) _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
                if (_viewModel._importCostsDataSource.Count > 0) _viewModel._importCostsDataSource.RemoveAt(_viewModel._importCostsDataSource.Count - 1);
                if (_viewModel._allocatedCostsDataSource.Count > 0) _viewModel._allocatedCostsDataSource.RemoveAt(_viewModel._allocatedCostsDataSource.Count - 1);
                _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

                // With sendEmail set, the helper is flagged for email and given the composed
                // voucher series number and the party's address.
                if (sendEmail)
                {
                    newPrintHelper._emailPrintHelper = true;
                    newPrintHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    newPrintHelper._toMailId = _viewModel._headerData.PartyEmail;
                }

                List<PrintingDataObjects> dataList = new List<PrintingDataObjects>();
                // The body rows are passed under two names, "Purchase Voucher" and "Body1", both
                // pointing at the same collection.
                dataList.Add(new PrintingDataObjects() { Name = "Purchase Voucher", ObjList = _viewModel._bodyDataSource });
                dataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
                dataList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
                dataList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                dataList.Add(new PrintingDataObjects() { Name = "Import Costs", ObjList = _viewModel._importCostsDataSource });
                dataList.Add(new PrintingDataObjects() { Name = "Allocated Costs", ObjList = _viewModel._allocatedCostsDataSource });

                isSaved = newPrintHelper.PrintProcess(_viewModel._headerData, dataList, _viewModel._footerData, printVariation: printVariation);

                // The BSD pass runs whatever PrintProcess returned, and its outcome does not
                // change isSaved; it rewrites several header fields before the clearing below
                // runs.
                PrintMechanismForBSD(printVariation);
            }
            else
            {

                // Distinct keeps first-appearance order: body rows numbered 5, 5, 7, 5 give [5,
                // 7], so two vouchers print, the first with three rows.
                List<int> vouchers = _viewModel._bodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();

                List<PrintOptionsData> designs = new List<PrintOptionsData>();
                ObservableCollection<PrintOptionsData> printOptionsDataSource = new ObservableCollection<PrintOptionsData>();
                // index counts printed groups so that designs are fetched only for the first one;
                // later groups reuse that list.
                int index = 0;

                if (vouchers != null && vouchers.Count > 0)
                {
                    foreach (int vNo in vouchers)
                    {
                        List<PurchaseVouchersBodyData> list = _viewModel._bodyDataSource.Where(x => x.VoucherNo.Equals(vNo)).ToList();
                        if (list != null && list.Count > 0)
                        {
                            // Header fields come from the group's first row and are overwritten on
                            // each pass.
                            SetImportHeaderFields(list);

                            // A new helper is created per group, so the email settings are set
                            // afresh for each voucher.
                            NewPrintHelper newPrintHelper = new NewPrintHelper(_menuItemId);

                            if (sendEmail)
                            {
                                newPrintHelper._emailPrintHelper = true;
                                newPrintHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                                newPrintHelper._toMailId = _viewModel._headerData.PartyEmail;
                            }

                            List<PrintingDataObjects> dataList = new List<PrintingDataObjects>();
                            dataList.Add(new PrintingDataObjects() { Name = "Purchase Voucher", ObjList = list });
                            dataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = list });
                            // Charges are limited to the voucher's ref bill. Payments and costs are
                            // passed whole, so every imported voucher gets the same ones.
                            dataList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(list[0].RefBillNo)).ToList() });
                            dataList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                            dataList.Add(new PrintingDataObjects() { Name = "Import Costs", ObjList = _viewModel._importCostsDataSource });
                            dataList.Add(new PrintingDataObjects() { Name = "Allocated Costs", ObjList = _viewModel._allocatedCostsDataSource });

                            // Footer totals are computed from this group's rows only, not from the
                            // whole body.
                            PurchaseVouchersSummaryData importSummaryData = UpdateImportFooterData(list);

                            index++;
                            if (index == 1)
                            {
                                // The designs and options fetched through the first group's helper
                                // are handed to every later group's helper.
                                designs = newPrintHelper.GetPrintDesign();
                                if (designs != null && designs.Count > 0)
                                {
                                    printOptionsDataSource = newPrintHelper.GetPrintOptionsDataSource();
                                }
                            }
                            // With at least one design, the selected-design path is used and
                            // counted as saved without checking a return value; otherwise
                            // PrintProcess decides isSaved.
                            if (designs.Count > 0)
                            {
                                newPrintHelper.PrintProcessForSelectedDesign(designs, printOptionsDataSource, _viewModel._headerData, dataList, importSummaryData, printVariation);
                                isSaved = true;
                            }
                            else
                            {
                                // Without designs, each group goes through PrintProcess with its
                                // own summary in place of _footerData.
                                isSaved = newPrintHelper.PrintProcess(_viewModel._headerData, dataList, importSummaryData, printVariation: printVariation);
                            }
                        }

                    }
                }
            }

            // Clearing happens only after a successful save; defaults are then reapplied and
            // footer and summary recomputed, in that order.
            if (isSaved)
            {
                ClearingTheTransactionValues();
                SetConfigurationDefaultValues();

                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return isSaved;
        }

        /// <summary>
        /// Prints the BSD rows in bsdFinalList one voucher at a time, only when the header's IsBSD
        /// is 1 and the list has rows. Unlike the import flow, a single helper built with the
        /// Voucher menu item serves every group. Its email address is therefore set once, while the
        /// email voucher number is refreshed for each voucher. Each group's rows are passed
        /// directly instead of a named data list.
        /// </summary>
        private void PrintMechanismForBSD(int printVariation)
        {
            bool isSaved = false;
            if (_viewModel._headerData.IsBSD == 1 && bsdFinalList != null && bsdFinalList.Count > 0)
            {
                int index = 0;
                List<int> vouchers = bsdFinalList.Select(x => x.VoucherNo).Distinct().ToList();
                if (vouchers != null && vouchers.Count > 0)
                {
                    List<PrintOptionsData> designs = new List<PrintOptionsData>();
                    ObservableCollection<PrintOptionsData> printOptionsDataSource = new ObservableCollection<PrintOptionsData>();

                    NewPrintHelper newPrintHelper = new NewPrintHelper(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Voucher));
                    if (sendEmail)
                    {
                        newPrintHelper._emailPrintHelper = true;
                        newPrintHelper._toMailId = _viewModel._headerData.PartyEmail;
                    }

                    foreach (int vNo in vouchers)
                    {
                        List<PurchaseVouchersBodyData> list = bsdFinalList.Where(x => x.VoucherNo.Equals(vNo)).ToList();
                        if (list != null && list.Count > 0)
                        {
                            // The header takes the group's series, number and ToBranch from its
                            // first row, replacing the values the main print used.
                            _viewModel._headerData.VoucherSeries = list[0].VoucherSeries;
                            _viewModel._headerData.VoucherNo = list[0].VoucherNo;
                            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                            _viewModel._headerData.ToBranch = list[0].ToBranch;

                            if (sendEmail) newPrintHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;

                            PurchaseVouchersSummaryData importSummaryData = UpdateImportFooterData(list);

                            index++;
                            // As in the import flow, designs are fetched for the first voucher
                            // only and reused for the rest.
                            if (index == 1)
                            {
                                designs = newPrintHelper.GetPrintDesign();
                                if (designs != null && designs.Count > 0)
                                {
                                    printOptionsDataSource = newPrintHelper.GetPrintOptionsDataSource();
                                }
                            }
                            if (designs.Count > 0)
                            {
                                newPrintHelper.PrintProcessForSelectedDesign(designs, printOptionsDataSource, _viewModel._headerData, list, importSummaryData, printVariation);
                                isSaved = true;
                            }
                            else
                            {
                                isSaved = newPrintHelper.PrintProcess(_viewModel._headerData, list, importSummaryData);
                            }
                        }

                    }

                }
            }

        }

        /// <summary>
        /// Copies the voucher-level fields from the first row of one import group into the shared
        /// header. data must hold at least one row, since data[0] is read; the caller checks Count
        /// first. IsImportPrinting is true only while Date is assigned and is false again when the
        /// method returns.
        /// </summary>
        private void SetImportHeaderFields(List<PurchaseVouchersBodyData> data)
        {
            _viewModel._headerData.VoucherSeries = data[0].VoucherSeries;
            _viewModel._headerData.VoucherNo = data[0].VoucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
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
    }
}
