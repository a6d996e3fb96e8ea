/*
 * Loads a saved purchase order advance back into the view model's grids from XML, and prints the
 * transaction. Most fill methods clear one view-model collection, scan the direct children of the
 * given element by exact name, build one row per match, and then append a blank trailing row; the
 * summary and bills adjustment fills neither clear nor append. Printing first saves or updates the
 * transaction, then either prints the whole voucher once, or, for imports, prints once per
 * distinct body voucher number. On a successful print the transaction is cleared and the footer
 * and summary totals are recomputed.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Transactions
{
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        // View >>---------------------------------------------------->>---------------------------------------------------->> 

        #region "View Filling Process"

        #region "Variations Filling"

        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // Clearing first means reloading the same transaction replaces the rows instead of
            // adding a second copy.
            _viewModel._chargesDeductionDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                // Only children with this exact name are read and any other element is skipped.
                // XName.ToString includes a namespace in braces, so a namespaced element would not
                // match.
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    // Each row takes the header's date, exchange rate and tax class, so the header
                    // must already be filled before this runs. The print design passes "2" in this
                    // slot instead of "1".
                    ChargesDeductionData temp = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1");

                    // AccountId, Charges, Deductions, ExecutiveId and LineInfo are read without a
                    // null check, so a missing one makes .Value throw. The rate attributes that
                    // are checked keep the row's constructor defaults when absent.
                    temp.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    if (dataXele.Attribute("SHEdCess") != null) temp.Percentage = Convert.ToDecimal(dataXele.Attribute("SHEdCess").Value);
                    temp.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                    temp.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);
                    if (dataXele.Attribute("VATRate") != null) temp.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    if (dataXele.Attribute("CSTRate") != null) temp.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    if (dataXele.Attribute("EdCessRate") != null) temp.CessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);

                    // ExecutiveId is parsed inside the lambda, so it is only read when
                    // ExecutiveList has items. With an empty list a missing ExecutiveId does not
                    // throw, and Executive keeps its default.
                    var tmpExe = _viewModel.ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    // ToList never returns null, so the count is the real test. The first matching
                    // executive is used, and no match leaves Executive unset.
                    if (tmpExe != null && tmpExe.Count > 0)
                    {
                        temp.Executive = tmpExe[0];
                    }

                    temp.LineInfo = dataXele.Attribute("LineInfo").Value;

                    _viewModel._chargesDeductionDataSource.Add(temp);
                }
            }

            // The trailing blank row is the grid's entry row. PrintMechanism removes the last row
            // of each grid before printing so that this row is not printed.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));
        }

        /// <summary>
        /// Follows the same pattern as the charges fill, but the rows do not depend on the header's
        /// date, rate or tax class.
        /// </summary>
        private void OtherCostsFillingValues(XElement headerXEle)
        {
            _viewModel._otherCostsDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "OtherCostsData")
                {
                    OtherCostsData temp = new OtherCostsData();

                    temp.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    temp.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);

                    // This is the same executive lookup as in the charges fill: the first match is
                    // used, and no match or an empty list leaves Executive unset.
                    var tmpExe = _viewModel.ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (tmpExe != null && tmpExe.Count > 0)
                    {
                        temp.Executive = tmpExe[0];
                    }

                    temp.LineInfo = dataXele.Attribute("LineInfo").Value;

                    _viewModel._otherCostsDataSource.Add(temp);
                }
            }

            _viewModel._otherCostsDataSource.Add(new OtherCostsData());
        }

        /// <summary>
        /// Rebuilds the allocated cost grid. Each row's local-currency amount is computed at load
        /// time from the header's exchange rate.
        /// </summary>
        private void AllocatedCostsFillingValues(XElement headerXEle)
        {
            _viewModel._allocatedCostsDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "AllocatedCostsData")
                {
                    AllocatedCostData temp = new AllocatedCostData();

                    temp.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    // The rate is copied onto the row. Changing the header rate later does not
                    // update rows that are already loaded.
                    temp.ExchangeRate = _viewModel._headerData.ExchangeRate;
                    temp.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    // For example, an Amount of 100 with an exchange rate of 1.5 gives an
                    // AmountInCC of 150.
                    temp.AmountInCC = temp.Amount * _viewModel._headerData.ExchangeRate;
                    // Both flags are stored as ints. UpdateAllocatedCostsSummaryData treats only
                    // the value 1 as set.
                    temp.IsVAT = Convert.ToInt32(dataXele.Attribute("IsVAT").Value);
                    temp.IsBasis = Convert.ToInt32(dataXele.Attribute("IsBasis").Value);

                    _viewModel._allocatedCostsDataSource.Add(temp);
                }
            }

            _viewModel._allocatedCostsDataSource.Add(new AllocatedCostData());
        }

        private void ImportCostsFillingValues(XElement headerXEle)
        {
            _viewModel._importCostsDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ImportCostsData")
                {
                    ImportCostData temp = new ImportCostData();

                    temp.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    // The contra account is resolved from the ExecutiveId attribute through the
                    // same master lookup used for the account.
                    temp.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ExecutiveId").Value);
                    temp.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    // AmountInCC is derived from the header rate, the same way as in the allocated
                    // cost rows.
                    temp.AmountInCC = temp.Amount * _viewModel._headerData.ExchangeRate;

                    _viewModel._importCostsDataSource.Add(temp);
                }
            }

            _viewModel._importCostsDataSource.Add(new ImportCostData());
        }

        public void UpdateAllocatedCostsSummaryData()
        {
            // Amount sums Amount and AmountInCC sums AmountInCC. The blank trailing row adds
            // nothing unless its default is non-zero.
            _viewModel._allocatedCostsSummaryData.Amount = _viewModel._allocatedCostsDataSource.Sum(x => x.Amount);
            _viewModel._allocatedCostsSummaryData.AmountInCC = _viewModel._allocatedCostsDataSource.Sum(x => x.AmountInCC);

            // Only the first VAT-flagged row and the first basis-flagged row are used, even if
            // several rows carry a flag.
            var vatData = _viewModel._allocatedCostsDataSource.Where(x => x.IsVAT.Equals(1)).ToList();
            var basisData = _viewModel._allocatedCostsDataSource.Where(x => x.IsBasis.Equals(1)).ToList();

            if (vatData != null && vatData.Count > 0 && basisData != null && basisData.Count > 0)
            {
                // Example: total AmountInCC 1200, VAT row 200 and basis row 800 give RatioWithVAT
                // 1200/800 = 1.5 and RatioWithoutVAT 1000/800 = 1.25. A basis AmountInCC of zero
                // makes the decimal division throw DivideByZeroException.
                _viewModel._allocatedCostsSummaryData.RatioWithVAT = _viewModel._allocatedCostsSummaryData.AmountInCC / basisData[0].AmountInCC;
                _viewModel._allocatedCostsSummaryData.RatioWithoutVAT = (_viewModel._allocatedCostsSummaryData.AmountInCC - vatData[0].AmountInCC) / basisData[0].AmountInCC;
            }
            else
            {
                // If either flag is missing from every row, both ratios are set to zero instead of
                // being computed.
                _viewModel._allocatedCostsSummaryData.RatioWithVAT = 0;
                _viewModel._allocatedCostsSummaryData.RatioWithoutVAT = 0;
            }
        }
        #endregion

        #region Components Filling

        /// <summary>
        /// Fills the footer totals without resetting them first. If there are several SummaryData
        /// elements, the later ones overwrite the earlier ones, and optional attributes that are
        /// absent keep the footer's previous values.
        /// </summary>
        private void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (var dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    // Charges, Deductions and RoundoffTypeId are read without a null check. The
                    // other footer attributes below are optional.
                    _viewModel._footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _viewModel._footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);

                    // If no round-off type has this Id, the footer keeps whatever round-off type
                    // it already had.
                    var tmpRoundOffType = _viewModel.roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (tmpRoundOffType != null && tmpRoundOffType.Count > 0)
                    {
                        _viewModel._footerData.RoundoffType = tmpRoundOffType[0];
                    }

                    if (dataXEle.Attribute("BillDiscRate") != null)
                    {
                        _viewModel._footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }
                    if (dataXEle.Attribute("BillDisc") != null)
                    {
                        _viewModel._footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }
                    if (dataXEle.Attribute("Adjusted") != null)
                    {
                        _viewModel._footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);
                    }
                    if (dataXEle.Attribute("TDS") != null)
                    {
                        _viewModel._footerData.TDSAmounttoDeduct = Convert.ToDecimal(dataXEle.Attribute("TDS").Value);
                    }
                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _viewModel._footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }
                    if (dataXEle.Attribute("Balance") != null)
                    {
                        _viewModel._footerData.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Payment rows come from AccountsData elements. Each row takes the header exchange rate,
        /// so the header must be loaded first.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _viewModel._paymentsDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "AccountsData")
                {
                    PaymentsData temp = new PaymentsData(_viewModel._headerData.ExchangeRate);

                    // The payment's account comes from ContraAccountId, not from AccountId.
                    temp.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ContraAccountId").Value);
                    temp.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);

                    temp.InstrumentType = dataXele.Attribute("InstrumentType").Value;
                    temp.InstrumentNo = dataXele.Attribute("InstrumentNo").Value; ;
                    // Convert.ToDateTime parses the date using the current culture.
                    temp.InstrumentDate = Convert.ToDateTime(dataXele.Attribute("InstrumentDate").Value);
                    temp.InstrumentDetails = dataXele.Attribute("InstrumentDetails").Value;

                    // Unlike the other grids, the executive here is resolved through
                    // GetCommonMstData rather than by matching against ExecutiveList.
                    temp.Executive = lh.GetCommonMstData(dataXele.Attribute("ExecutiveId").Value);

                    temp.LineInfo = dataXele.Attribute("LineInfo").Value;

                    _viewModel._paymentsDataSource.Add(temp);
                }
            }

            _viewModel._paymentsDataSource.Add(new PaymentsData(_viewModel._headerData.ExchangeRate));
        }

        /// <summary>
        /// Does not clear the collection, so the rows are appended to any adjustments already
        /// present. No blank trailing row is added.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (var billAdjustmentXEle in billsAdjustmentsXEle.Elements())
            {
                // The element name is matched exactly as written here.
                if (billAdjustmentXEle.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row gets its own new BillsAdjustmentsViewModel instead of sharing one.
                    BillsAdjustmentsData temp = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    temp.PendingId = Convert.ToInt64(billAdjustmentXEle.Attribute("PendingId").Value);
                    temp.Date = billAdjustmentXEle.Attribute("Date").Value;
                    temp.VoucherNo = billAdjustmentXEle.Attribute("VoucherNo").Value;
                    temp.AgainstTransId = Convert.ToInt64(billAdjustmentXEle.Attribute("AgainstTransId").Value);
                    if (billAdjustmentXEle.Attribute("RefBillDate") != null) temp.RefBillDate = billAdjustmentXEle.Attribute("RefBillDate").Value;
                    if (billAdjustmentXEle.Attribute("RefBillNo") != null) temp.RefBillNo = billAdjustmentXEle.Attribute("RefBillNo").Value;
                    temp.PendingRaised = Convert.ToDecimal(billAdjustmentXEle.Attribute("PendingRaised").Value);
                    temp.Balance = Convert.ToDecimal(billAdjustmentXEle.Attribute("Balance").Value);
                    // The AmountAdjust attribute fills Adjustments. RefBillDate and RefBillNo are
                    // the only optional attributes.
                    temp.Adjustments = Convert.ToDecimal(billAdjustmentXEle.Attribute("AmountAdjust").Value);

                    _viewModel._billsAdjustmentsDataSource.Add(temp);
                }
            }
        }
        #endregion

        #endregion  

        #region "Print Design Process"

        /// <summary>
        /// Opens the print designer with one sample object per section instead of lists of data.
        /// The section names are the same as the ones PrintMechanism uses when it prints.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);
            List<PrintingDataObjects> pdols = new List<PrintingDataObjects>();
            pdols.Add(new PrintingDataObjects() { Name = "Purchase Orders Advance", Obj = new PurchaseVouchersBodyData(_viewModel) });
            pdols.Add(new PrintingDataObjects() { Name = "Body1", Obj = new PurchaseVouchersBodyData(_viewModel) });
            pdols.Add(new PrintingDataObjects() { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });
            // The payments sample is built without the exchange rate that the filled payment rows
            // receive.
            pdols.Add(new PrintingDataObjects() { Name = "Payments", Obj = new PaymentsData() });
            pdols.Add(new PrintingDataObjects() { Name = "Import Costs", Obj = new ImportCostData() });
            pdols.Add(new PrintingDataObjects() { Name = "Allocated Costs", Obj = new AllocatedCostData() });

            // The header and summary are passed as wrapper objects built from the view model, and
            // the mode is passed as the enum's name string.
            pdh.PrintDesignProcess(new PurchaseVouchersHeaderData(_viewModel), pdols, new PurchaseVouchersSummaryData(_viewModel), PrintMode.Call.ToString());
        }

        #endregion

        #region "Print Transaction"

        private bool PrintTransactionProcess()
        {
            // The pending id is fetched for the header's branch before saving, so Branch must
            // already be set.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            bool isPrintSuccess = false;

            // A new transaction is saved and an edited one is updated. Printing happens only if
            // that step reports success.
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    isPrintSuccess = PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    // Edit mode is turned off after a successful update and before printing, so it
                    // stays off even if the print then fails.
                    editMode = false;
                    isPrintSuccess = PrintMechanism(1);
                }
            }

            return isPrintSuccess;
        }


        /// <summary>
        /// Prints either the whole voucher once (Import is 0) or one voucher per distinct body
        /// voucher number. The return value controls whether the transaction is cleared afterwards.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool isPrintSuccess = false;

            if (_viewModel._headerData.Import == 0)

            {
                // The header takes the control's current voucher series and number, and
                // VoucherSeriesNo is rebuilt from them.
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;

                _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

                NewPrintHelper nph = new NewPrintHelper(_menuItemId);

                // Removes the last row of each grid, which the fill methods leave as a blank entry
                // row, and only when the grid has rows. The rows are removed from the view model
                // itself and are not added back here.
                if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                if (_viewModel._paymentsDataSource.Count > 0) _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
                if (_viewModel._chargesDeductionDataSource.Count > 0) _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
                if (_viewModel._importCostsDataSource.Count > 0) _viewModel._importCostsDataSource.RemoveAt(_viewModel._importCostsDataSource.Count - 1);
                if (_viewModel._allocatedCostsDataSource.Count > 0) _viewModel._allocatedCostsDataSource.RemoveAt(_viewModel._allocatedCostsDataSource.Count - 1);

                // Counted after the removal. For example, 4 body rows including the blank one give
                // a RowCount of 3.
                _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

                // The email settings are placed on the helper before PrintProcess runs, with the
                // formatted voucher number and the party's email address.
                if (sendEmail)
                {
                    nph._emailPrintHelper = true;
                    nph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    nph._toMailId = _viewModel._headerData.PartyEmail;
                }

                List<PrintingDataObjects> pdols = new List<PrintingDataObjects>();
                // The body rows are passed under two section names, matching the two body sections
                // in the print design.
                pdols.Add(new PrintingDataObjects() { Name = "Purchase Orders Advance", ObjList = _viewModel._bodyDataSource });
                pdols.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
                pdols.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
                pdols.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                pdols.Add(new PrintingDataObjects() { Name = "Import Costs", ObjList = _viewModel._importCostsDataSource });
                pdols.Add(new PrintingDataObjects() { Name = "Allocated Costs", ObjList = _viewModel._allocatedCostsDataSource });

                isPrintSuccess = nph.PrintProcess(_viewModel._headerData, pdols, _viewModel._footerData, true, printVariation);
            }

            else
            {
                // Import branch. The body rows are grouped by VoucherNo; for example, rows
                // numbered 5, 5 and 7 give two separate prints. The trailing rows are not removed
                // in this branch.
                List<int> voucherNos = _viewModel._bodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();

                List<PrintOptionsData> printLayouts = new List<PrintOptionsData>();
                ObservableCollection<PrintOptionsData> popDSource = new ObservableCollection<PrintOptionsData>();

                int layoutSplitCount = 0;

                if (voucherNos != null && voucherNos.Count > 0)
                {
                    foreach (var vNo in voucherNos)
                    {
                        var items = _viewModel._bodyDataSource.Where(x => x.VoucherNo.Equals(vNo)).ToList();
                        if (items != null && items.Count > 0)
                        {
                            // Overwrites the shared header with the group's first row. After the
                            // loop, the header holds the last voucher's values.
                            SetImportHeaderFields(items);

                            NewPrintHelper nph = new NewPrintHelper(_menuItemId);

                            if (sendEmail)
                            {
                                nph._emailPrintHelper = true;
                                nph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                                nph._toMailId = _viewModel._headerData.PartyEmail;
                            }

                            List<PrintingDataObjects> pdols = new List<PrintingDataObjects>();
                            pdols.Add(new PrintingDataObjects() { Name = "Purchase Orders Advance", ObjList = items });
                            pdols.Add(new PrintingDataObjects() { Name = "Body1", ObjList = items });
                            // Only charges whose RefBillNo equals the voucher's first row are
                            // printed. The payments, import cost and allocated cost grids are
                            // passed whole to every voucher.
                            pdols.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(items[0].RefBillNo)).ToList() });
                            pdols.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                            pdols.Add(new PrintingDataObjects() { Name = "Import Costs", ObjList = _viewModel._importCostsDataSource });
                            pdols.Add(new PrintingDataObjects() { Name = "Allocated Costs", ObjList = _viewModel._allocatedCostsDataSource });

                            // Each voucher gets its own footer totals from its rows. Charges are limited
                            // to the voucher's ref bill; the payments and cost grids are passed whole.
                            PurchaseVouchersSummaryData pvSummaryData = UpdateImportFooterData(items);

                            // Layouts and print options are fetched only for the first voucher.
                            // Every later voucher reuses the same layout choice.
                            layoutSplitCount = layoutSplitCount + 1;
                            if (layoutSplitCount == 1)
                            {
                                printLayouts = nph.GetPrintDesign();
                                if (printLayouts != null && printLayouts.Count > 0)
                                {
                                    popDSource = nph.GetPrintOptionsDataSource();
                                }
                            }

                            if (printLayouts.Count > 0)
                            {
                                // When layouts exist, success is set to true without a result from
                                // the helper. Otherwise the result of PrintProcess is used, so the
                                // final value reflects only the last voucher printed.
                                nph.PrintProcessForSelectedDesign(printLayouts, popDSource, _viewModel._headerData, pdols, pvSummaryData, printVariation);
                                isPrintSuccess = true;
                            }
                            else
                            {
                                isPrintSuccess = nph.PrintProcess(_viewModel._headerData, pdols, pvSummaryData, true, printVariation);
                            }
                        }
                    }
                }
            }

            // Clearing and recomputing happen only on success. After a failure the view model
            // keeps the state it had when printing stopped.
            if (isPrintSuccess)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }

            return isPrintSuccess;
        }

        /// <summary>
        /// Copies the voucher-level fields from the group's first row into the header, so the list
        /// must not be empty.
        /// </summary>
        private void SetImportHeaderFields(List<PurchaseVouchersBodyData> data)
        {
            _viewModel._headerData.VoucherSeries = data[0].VoucherSeries;
            _viewModel._headerData.VoucherNo = data[0].VoucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            // IsImportPrinting is set only around the Date assignment, so the Date setter sees it
            // for that one assignment and the flag ends false.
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

        #endregion
    }
}
