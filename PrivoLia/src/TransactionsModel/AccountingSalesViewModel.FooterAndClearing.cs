/*
 * Keeps the sales voucher's footer totals in step with its body rows and side lists, clears the
 * voucher for new entry, and passes voucher-loading calls on to fill routines. UpdateFooterData
 * sums each numeric body field into the shared _footerData object, and UpdateSummaryValues does
 * the same for the payments, charges/deductions and bill-adjustment lists. ClearBody and
 * ClearingTextFields reset the body lists and the header fields. The barcode copy path refills the
 * body and then recomputes the footer totals, so they match the new rows.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using PrivoLia.Helpers;
using TalleTor;
using TalleTor.DataModel;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Xml.XPath;
using BrivaVio;
using System.Xml.Schema;
using System.Windows;
using System.IO.Packaging;
using System.Windows.Ink;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// Rebuilds every footer total from scratch over the current rows instead of adjusting it,
        /// so calling it after any row is added, edited or removed leaves the footer consistent.
        /// With no rows, each numeric Sum gives zero.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.AcceptedQty = _bodyDataSource.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = _bodyDataSource.Sum(x => x.RejectedQty);
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.ConversionQty = _bodyDataSource.Sum(x => x.ConversionQty);
            _footerData.FreeQty = _bodyDataSource.Sum(x => x.FreeQty);

            // Per-row unit weights are added like any other field, so the footer holds their total
            // rather than a per-unit figure: rows of 2 and 3 give 5.
            _footerData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _footerData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);

            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _footerData.MRPMinusRate = _bodyDataSource.Sum(x => x.MRPMinusRate);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
            _footerData.MRPAmountMinusGross = _bodyDataSource.Sum(x => x.MRPAmountMinusGross);

            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.InclDisc = _bodyDataSource.Sum(x => x.InclDisc);
            _footerData.AddlDiscBase = _bodyDataSource.Sum(x => x.AddlDiscBase);
            _footerData.InclAddlDiscBase = _bodyDataSource.Sum(x => x.InclAddlDiscBase);

            _footerData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            _footerData.InclAddlDisc = _bodyDataSource.Sum(x => x.InclAddlDisc);
            _footerData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            _footerData.InclTotalDisc = _bodyDataSource.Sum(x => x.InclTotalDisc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);

            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.MAssVal = _bodyDataSource.Sum(x => x.MAssVal);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.AssValForVAT = _bodyDataSource.Sum(x => x.AssValForVAT);

            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.MVAT = _bodyDataSource.Sum(x => x.MVAT);
            _footerData.FinalAssVal = _bodyDataSource.Sum(x => x.FinalAssVal);
            _footerData.FinalVAT = _bodyDataSource.Sum(x => x.FinalVAT);
            _footerData.WHT = _bodyDataSource.Sum(x => x.WHT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);

            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.WHTInCC = _bodyDataSource.Sum(x => x.WHTInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            // The footer field and the row field have different names here: RowBillDiscSum holds
            // the total of each row's BillDisc.
            _footerData.RowBillDiscSum = _bodyDataSource.Sum(x => x.BillDisc);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            // The four formula-driven columns are totalled by FormulaHelper after the fixed sums.
            // Each call gets a new helper, the column name, the rows, the footer and
            // ColumnTypeList.
            new FormulaHelper().UpdateFooterDataForFormulaColumns("Narration1", _bodyDataSource, _footerData,ColumnTypeList);
            new FormulaHelper().UpdateFooterDataForFormulaColumns("Narration4", _bodyDataSource, _footerData, ColumnTypeList);
            new FormulaHelper().UpdateFooterDataForFormulaColumns("Narration5", _bodyDataSource, _footerData, ColumnTypeList);
            new FormulaHelper().UpdateFooterDataForFormulaColumns("FormulaValue", _bodyDataSource, _footerData,ColumnTypeList);
        }

        public void UpdatePaymentsSummary()
        {
            // The payments total is the sum of each payment's Amount.
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.ChargesVAT = _chargesDeductionDataSource.Sum(x => x.VAT);
            _footerData.ChargesCST = _chargesDeductionDataSource.Sum(x => x.CST);
            _footerData.TotalCharges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }
        public void UpdateBillsAdjustmentsSummary()
        {
            // The three bill-adjustment footer values come from the Adjustments, PendingRaised and
            // Balance fields, in that order.
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _footerData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }
        /// <summary>
        /// Covers only the three side lists. The body totals still need UpdateFooterData.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }
        public void ClearBody()
        {
            // After clearing, one fresh row is added straight away so the grid still has a row to
            // type into. That row takes its contra account and executive from the header as it
            // stands at this call. The side lists are cleared after it.
            _bodyDataSource.Clear();

            //Adds an empty row
            AddNewRowToTheDataGridWithHeaderMstValues();
            _billsAdjustmentsDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            _paymentsDataSource.Clear();
            _copyVNoDataSource.Clear();
        }
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.CardNo = string.Empty;
            // The dates are set to the current time instead of being left empty.
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;

            // Resets the auto-adjust flag on the bill-adjustments header as well as the main
            // header.
            _billsAdjustmentsHeaderData.AutoAdjust = 0;

            //Attachments
            DocumentAttachmentClearProcess();

            // Voucher numbering, the series and the mode flags go back to zero or empty, so the
            // next voucher starts with no numbering or mode carried over.
            _headerData.ManualVoucher = 0;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
            _headerData.NonInventory = 0;
            _headerData.COTQ = 0;
            _headerData.CopyVNoTransId = 0;
            _headerData.Customer = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.FMIR = 0;
            _headerData.PendingVNo = string.Empty;
            _headerData.PendingDate = string.Empty;
        }
        /// <summary>
        /// The new row is built with this view model. ContraAccount and Executive are copied once,
        /// when the row is added, and later header changes are not pushed into it by this method.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            var currentDataRow = new AccountingSalesBodyData(this);
            currentDataRow.ContraAccount = _headerData.ContraAccount;
            currentDataRow.Executive = _headerData.Executive;
            _bodyDataSource.Add(currentDataRow);
        }

        /// <summary>
        /// Passes the arguments unchanged to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Passes the arguments unchanged to FillingValuesForServerForCopyVNo.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServerForCopyVNo(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Fills the body from the two elements, then recomputes the footer so its totals match the
        /// rows just loaded.
        /// </summary>
        public void FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(XElement editedDataXEle, XElement xele)
        {
            BodyFillingValuesForBarcodeAttributes(editedDataXEle, xele);
            UpdateFooterData();
        }
    }
}
