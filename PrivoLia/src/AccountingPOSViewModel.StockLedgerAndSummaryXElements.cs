/*
 * Builds the XML fragments that a POS voucher is saved with: ledger postings, stock ledger and
 * stock valuation rows, the summary record and the exchange product rows. Each method reads the
 * view model's shared state (_headerData, _summaryData, _bodyDataSource, _exchangebodyDataSource,
 * _chargesDeductionDataSource, _menuItemId, _transId) and returns a new root XElement that holds
 * one child per posted row. Ledger and stock rows are built through VoucherDataHelper. Summary and
 * exchange rows are built inline. The "InCC" amounts are the document amount multiplied by
 * _headerData.ExchangeRate, unless the row already carries its own InCC value. The header objects
 * used (Branch, Party, accounts, Location, StorageBin, Currency) must be set before any of these
 * methods is called, because their Id is read without a null check.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Builds the "Ledger" element for a POS return against an invoice. Each body row credits
        /// its assessable value and its taxes to the sales or tax accounts, with the party as
        /// contra account. Then come the summary-level entries, in this order: roundoff, loyalty
        /// reversal, charges and deductions, and the cash entry. Body entries carry the row's
        /// 1-based number. Summary entries for roundoff, loyalty and cash use rno 0, which keeps
        /// them apart from item rows.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPOSReturnsAgainstInvoiceForAT()
        {
            // Row counter shared by every ledger entry that one body row produces, so the
            // assessable value line and the tax lines of a row all carry the same rno.
            int RNo = 0;
            XElement xEle = new XElement("Ledger");

            // The body rows are visited in list order, so the row numbers follow the order of
            // _bodyDataSource.
            foreach (AccountingPOSBodyData item in _bodyDataSource)
            {
                // RNo goes up by exactly one per item, so this check passes for every body row,
                // and the rows are numbered 1 to Count.
                if (RNo < _bodyDataSource.Count)
                {
                    RNo++;

                    // Main entry for the row: the sales account is credited with AssVal. Its InCC
                    // amount is taken from item.AssValInCC as stored on the row, while the tax
                    // entries below compute theirs from the header exchange rate.
                    new VoucherDataHelper().AddLedgerDataXElement(
                        ledgerDataXElement: xEle,
                        menuItemId: _menuItemId,
                        transId: _transId,
                        rno: RNo,
                        dateAsString: _headerData.DateAsString,
                        branchId: _headerData.Branch.Id,
                        contraAccountId: _headerData.Party.Id,
                        accountId: _headerData.SalesAccount.Id,
                        debit: 0,
                        credit: item.AssVal,
                        narration: string.Empty,
                        tabId: 0,
                        debitInCC: 0,
                        creditInCC: item.AssValInCC);

                    // A service tax entry is written only for a non-zero ST, so rows without that
                    // tax add no empty ledger lines.
                    if (item.ST != 0)
                    {
                        decimal STInCC;
                        STInCC = 0;

                        long STAccountId = 0;


                        // When the row has no positive STAccountId, the tax is credited to the
                        // header sales account instead. Example: ST 18 at ExchangeRate 1.5 gives
                        // credit 18 and creditInCC 27.
                        if (item.STAccountId > 0)
                        {
                            STAccountId = item.STAccountId;
                        }
                        else
                        {
                            STAccountId = _headerData.SalesAccount.Id;
                        }

                        STInCC = item.ST * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(
                                        ledgerDataXElement: xEle,
                                        menuItemId: _menuItemId,
                                        transId: _transId,
                                        rno: RNo,
                                        dateAsString: _headerData.DateAsString,
                                        branchId: _headerData.Branch.Id,
                                        contraAccountId: _headerData.Party.Id,
                                        accountId: STAccountId,
                                        debit: 0,
                                        credit: item.ST,
                                        narration: string.Empty,
                                        tabId: 0,
                                        debitInCC: 0,
                                        creditInCC: STInCC);
                    }
                    // A cess entry is written only for non-zero Cess. It uses the same fallback to
                    // the sales account when CessAccountId is not positive.
                    if (item.Cess != 0)
                    {

                        long CessAccountId = 0;


                        if (item.CessAccountId > 0)
                        {
                            CessAccountId = item.CessAccountId;
                        }
                        else
                        {
                            CessAccountId = _headerData.SalesAccount.Id;
                        }

                        decimal CessInCC = item.Cess * _headerData.ExchangeRate;

                        // Among the row's entries, only the cess entry carries a narration, which
                        // is the row's LineInfo.
                        new VoucherDataHelper().AddLedgerDataXElement(
                                        ledgerDataXElement: xEle,
                                        menuItemId: _menuItemId,
                                        transId: _transId,
                                        rno: RNo,
                                        dateAsString: _headerData.DateAsString,
                                        branchId: _headerData.Branch.Id,
                                        contraAccountId: _headerData.Party.Id,
                                        accountId: CessAccountId,
                                        debit: 0,
                                        credit: item.Cess,
                                        narration: item.LineInfo,
                                        tabId: 0,
                                        debitInCC: 0,
                                        creditInCC: CessInCC);
                    }

                    // VAT and CST share one ledger entry per row. VAT wins when both are non-zero.
                    // For example, VAT 5 and CST 2 post only the 5 to the VAT account, and CST is
                    // posted only when VAT is zero.
                    if (item.VAT != 0 || item.CST != 0)
                    {
                        decimal TaxAmount = 0;
                        decimal TaxAmountInCC = 0;

                        long TaxAccountId = 0;

                        if (item.VAT != 0)
                        {
                            if (item.VATAccountId > 0)
                            {
                                TaxAccountId = item.VATAccountId;
                            }
                            else
                            {
                                TaxAccountId = _headerData.SalesAccount.Id;
                            }

                            TaxAmount = item.VAT;
                            TaxAmountInCC = item.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                            {
                                TaxAccountId = item.CSTAccountId;
                            }
                            else
                            {
                                TaxAccountId = _headerData.SalesAccount.Id;
                            }

                            TaxAmount = item.CST;
                            TaxAmountInCC = item.CST * _headerData.ExchangeRate;
                        }

                        // One credit entry for whichever tax was picked above, with the InCC
                        // amount converted at the header exchange rate.
                        new VoucherDataHelper().AddLedgerDataXElement(
                                     ledgerDataXElement: xEle,
                                     menuItemId: _menuItemId,
                                     transId: _transId,
                                     rno: RNo,
                                     dateAsString: _headerData.DateAsString,
                                     branchId: _headerData.Branch.Id,
                                     contraAccountId: _headerData.Party.Id,
                                     accountId: TaxAccountId,
                                     debit: 0,
                                     credit: TaxAmount,
                                     narration: string.Empty,
                                     tabId: 0,
                                     debitInCC: 0,
                                     creditInCC: TaxAmountInCC);
                    }
                }
            }

            // The roundoff is posted to the header roundoff account on the side given by its sign.
            // The entry is skipped when the roundoff is zero.
            if (_summaryData.Roundoff != 0)
            {
                decimal Debit; Debit = 0;
                decimal Credit; Credit = 0;

                decimal DebitInCC; DebitInCC = 0;
                decimal CreditInCC; CreditInCC = 0;
                // A negative roundoff becomes a debit of its absolute value. For example, -0.30 at
                // ExchangeRate 2 gives Debit 0.30 and DebitInCC 0.60. A positive 0.30 becomes
                // Credit 0.30 and CreditInCC 0.60.
                if (_summaryData.Roundoff < 0)
                {
                    Debit = Math.Abs(_summaryData.Roundoff);
                    DebitInCC = Math.Abs(Debit * _headerData.ExchangeRate);
                }
                else
                {
                    Credit = _summaryData.Roundoff;
                    CreditInCC = Credit * _headerData.ExchangeRate;
                }
                new VoucherDataHelper().AddLedgerDataXElement(
                                    ledgerDataXElement: xEle,
                                    menuItemId: _menuItemId,
                                    transId: _transId,
                                    rno: 0,
                                    dateAsString: _headerData.DateAsString,
                                    branchId: _headerData.Branch.Id,
                                    contraAccountId: _headerData.Party.Id,
                                    accountId: _headerData.RoundoffAccount.Id,
                                    debit: Debit,
                                    credit: Credit,
                                    narration: string.Empty,
                                    tabId: 0,
                                    debitInCC: DebitInCC,
                                    creditInCC: CreditInCC);

            }
            // A positive RevRedeemValue debits the header loyalty account. The amount converted at
            // the exchange rate is passed as debitInCC, even though the local is named creditInCC.
            if (_summaryData.RevRedeemValue > 0)
            {
                decimal creditInCC = _summaryData.RevRedeemValue * _headerData.ExchangeRate;

                new VoucherDataHelper().AddLedgerDataXElement(
                                    ledgerDataXElement: xEle,
                                    menuItemId: _menuItemId,
                                    transId: _transId,
                                    rno: 0,
                                    dateAsString: _headerData.DateAsString,
                                    branchId: _headerData.Branch.Id,
                                    contraAccountId: _headerData.Party.Id,
                                    accountId: _headerData.LoyalityAccount.Id,
                                    debit: _summaryData.RevRedeemValue,
                                    credit: 0,
                                    narration: string.Empty,
                                    tabId: 0,
                                    debitInCC: creditInCC,
                                    creditInCC: 0);
            }

            // Charges and deductions rows are only looked at when the summary has a non-zero total
            // for either of them.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                var RNo1 = 0;
                foreach (var item in _chargesDeductionDataSource)
                {
                    RNo1++;
                    if (RNo1 < _chargesDeductionDataSource.Count)
                    {
                        // Each charges/deductions row posts its Deductions as a debit and its
                        // Charges as a credit on its own account, under tabId 1. Its InCC amounts
                        // are taken from the row itself, not recomputed from the exchange rate.
                        new VoucherDataHelper().AddLedgerDataXElement(
                                                        ledgerDataXElement: xEle,
                                                        menuItemId: _menuItemId,
                                                        transId: _transId,
                                                        rno: RNo1,
                                                        dateAsString: _headerData.DateAsString,
                                                        branchId: _headerData.Branch.Id,
                                                        contraAccountId: _headerData.Party.Id,
                                                        accountId: item.Account.Id,
                                                        debit: item.Deductions,
                                                        credit: item.Charges,
                                                        narration: string.Empty,
                                                        tabId: 1,
                                                        debitInCC: item.DeductionsInCC,
                                                        creditInCC: item.ChargesInCC);
                    }
                }

            }
            // When AmountReturn is 1, the cash account is debited with the bill value minus the
            // loyalty amount already debited above. Example: BillValue 1000 and RevRedeemValue 200
            // give a cash debit of 800, and 1600 InCC at ExchangeRate 2.
            if (_summaryData.AmountReturn == 1)
            {
                decimal CreditInCC; CreditInCC = 0;
                decimal Credit; Credit = 0;

                CreditInCC = (_summaryData.BillValue - _summaryData.RevRedeemValue) * _headerData.ExchangeRate;
                Credit = _summaryData.BillValue - _summaryData.RevRedeemValue;
                // Though held in locals named Credit and CreditInCC, the amounts go to the debit
                // side of the cash account.
                new VoucherDataHelper().AddLedgerDataXElement(
                                    ledgerDataXElement: xEle,
                                    menuItemId: _menuItemId,
                                    transId: _transId,
                                    rno: 0,
                                    dateAsString: _headerData.DateAsString,
                                    branchId: _headerData.Branch.Id,
                                    contraAccountId: _headerData.Party.Id,
                                    accountId: _headerData.CashAccount.Id,
                                    debit: Credit,
                                    credit: 0m,
                                    narration: string.Empty,
                                    tabId: 1,
                                    debitInCC: CreditInCC,
                                    creditInCC: 0);
            }

            // Summary-level entries that do not apply add nothing, so an empty body with zero
            // summary values returns an empty "Ledger" element.
            return xEle;
        }




        /// <summary>
        /// Builds the "StockLedger" element for a sale. Body rows and exchange rows are written one
        /// after the other under the same root. Body rows place QtyInBase and AssVal in the second
        /// quantity/value pair of arguments to GetStockLedgerDataXElement. Exchange rows place Qty
        /// and AssVal in the first pair and pass 1 as the last argument.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            var RNo = 0;

            XElement xEle = new XElement("StockLedger");

            // RNo goes up before the pending-type test, so a skipped row still uses a number. For
            // example, rows A, B (CCToCCPending) and C get entries numbered 1 and 3.
            foreach (var item in _bodyDataSource)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo++;
                    // Rows whose PendingTypeId equals CCToCCPending get no stock ledger entry.
                    if (item.PendingTypeId != Convert.ToInt32(TalleTor.LandevelEnums.PendingType.CCToCCPending))
                    {
                        // Sale rows pass zeros in the first quantity/value pair and the base-unit
                        // quantity in the second. Size and colour come from the row, and the
                        // location and storage bin from the header.
                        XElement stockLedgerXElement = new VoucherDataHelper().GetStockLedgerDataXElement(
                                                _menuItemId,
                                                _transId,
                                                RNo,
                                                _headerData.DateAsString,
                                                _headerData.Branch.Id,
                                                _headerData.Location.Id,
                                                item.Product.Id,
                                                0,
                                                0,
                                                item.QtyInBase,
                                                item.AssVal,
                                                item.Size.Id,
                                                item.Color.Id,
                                                _headerData.StorageBin.Id,
                                                0,
                                                string.Empty,
                                                0);
                        xEle.Add(stockLedgerXElement);
                    }
                }
            }

            // Exchange rows are numbered again from 1, so a row number alone does not tell a body
            // entry from an exchange entry in the same element.
            var rNo1 = 0;

            foreach (var item in _exchangebodyDataSource)
            {
                if (rNo1 < _exchangebodyDataSource.Count)
                {
                    rNo1++;
                    // An exchange row is written only when it has both a positive product id and a
                    // positive quantity, which leaves blank or zero lines out.
                    if (item.Product.Id > 0 && item.Qty > 0)
                    {
                        // Exchange rows use item.Qty, not a base-unit quantity, in the first pair.
                        // They are the only rows in this file that pass 1 as the final argument.
                        XElement stockLedgerXElement = new VoucherDataHelper().GetStockLedgerDataXElement(
                                            _menuItemId,
                                            _transId,
                                            rNo1,
                                            _headerData.DateAsString,
                                            _headerData.Branch.Id,
                                            _headerData.Location.Id,
                                            item.Product.Id,
                                            item.Qty,
                                            item.AssVal,
                                            0,
                                            0,
                                            item.Size.Id,
                                            item.Color.Id,
                                            _headerData.StorageBin.Id,
                                            0,
                                            string.Empty,
                                            1);
                        xEle.Add(stockLedgerXElement);
                    }
                }
            }
            return xEle;
        }

        /// <summary>
        /// Builds the "StockValuation" element for a sale in the same two passes as the stock
        /// ledger. Body rows place QtyInBase, AssVal and AssVal times ExchangeRate in the second of
        /// the three quantity/value slots. Exchange rows place Qty, AssVal and the converted value
        /// in the first slots.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWise()
        {
            var RNo = 0;

            XElement xEle = new XElement("StockValuation");

            foreach (var item in _bodyDataSource)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo++;
                    // As in the stock ledger, rows with the CCToCCPending type are skipped, but
                    // they still use up a row number.
                    if (item.PendingTypeId != Convert.ToInt32(TalleTor.LandevelEnums.PendingType.CCToCCPending))
                    {
                        // Every valuation row carries the header currency id and exchange rate
                        // next to the converted value. For example, AssVal 250 at rate 1.2 stores
                        // 300.
                        XElement stockValuationXElement = new VoucherDataHelper().GetStockValuationDataXElement(
                                            _menuItemId,
                                            _transId,
                                            RNo,
                                            _headerData.DateAsString,
                                            _headerData.StorageBin.Id,
                                            item.Product.Id,
                                            0,
                                            0,
                                            0,
                                            item.QtyInBase,
                                            item.AssVal,
                                            item.AssVal * _headerData.ExchangeRate,
                                            _headerData.Currency.Id,
                                            _headerData.ExchangeRate,
                                            0);
                        xEle.Add(stockValuationXElement);
                    }
                }
            }


            var rNo1 = 0;

            foreach (var item in _exchangebodyDataSource)
            {
                if (rNo1 < _exchangebodyDataSource.Count)
                {
                    rNo1++;
                    // Only the product id is tested here, so an exchange row with a product and
                    // zero quantity still produces a valuation entry.
                    if (item.Product.Id > 0)
                    {
                        // Exchange rows are numbered from 1, independent of the body rows above.
                        XElement stockValuationXElement = new VoucherDataHelper().GetStockValuationDataXElement(
                                            _menuItemId,
                                            _transId,
                                            rNo1,
                                            _headerData.DateAsString,
                                            _headerData.StorageBin.Id,
                                            item.Product.Id,
                                            item.Qty,
                                            item.AssVal,
                                            item.AssVal * _headerData.ExchangeRate,
                                            0,
                                            0,
                                            0,
                                            _headerData.Currency.Id,
                                            _headerData.ExchangeRate,
                                            0);
                        xEle.Add(stockValuationXElement);
                    }
                }
            }

            return xEle;
        }

        /// <summary>
        /// Stock ledger variant for imported data. It walks the caller's filterList instead of
        /// _bodyDataSource, but the exchange rows still come from _exchangebodyDataSource. Body
        /// rows use item.Qty, not QtyInBase, in the second quantity/value pair.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForImporting(List<AccountingPOSBodyData> filterList)
        {
            var RNo = 0;

            XElement xEle = new XElement("StockLedger");

            foreach (var item in filterList)
            {
                // RNo goes up once per list item, so the check always passes and numbering follows
                // the position in filterList.
                if (RNo < filterList.Count)
                {
                    RNo++;
                    // A row is written only if it is not of the CCToCCPending type and has a
                    // positive product id. A row that fails either test still uses up a row
                    // number.
                    if (item.PendingTypeId != Convert.ToInt32(TalleTor.LandevelEnums.PendingType.CCToCCPending))
                    {
                        if (item.Product.Id > 0)
                        {
                            // Unlike the sale version, the imported body rows pass item.Qty as the
                            // quantity.
                            XElement stockLedgerXElement = new VoucherDataHelper().GetStockLedgerDataXElement(
                                                _menuItemId,
                                                _transId,
                                                RNo,
                                                _headerData.DateAsString,
                                                _headerData.Branch.Id,
                                                _headerData.Location.Id,
                                                item.Product.Id,
                                                0,
                                                0,
                                                item.Qty,
                                                item.AssVal,
                                                item.Size.Id,
                                                item.Color.Id,
                                                _headerData.StorageBin.Id,
                                                0,
                                                string.Empty,
                                                0);
                            xEle.Add(stockLedgerXElement);
                        }
                    }
                }
            }

            var rNo1 = 0;

            // Exchange rows are not filtered by the caller's list. Any row with a positive product
            // id is added, with 0 as the last argument rather than the 1 used in the sale version.
            foreach (var item in _exchangebodyDataSource)
            {
                if (rNo1 < _exchangebodyDataSource.Count)
                {
                    rNo1++;
                    if (item.Product.Id > 0)
                    {
                        XElement stockLedgerXElement = new VoucherDataHelper().GetStockLedgerDataXElement(
                                            _menuItemId,
                                            _transId,
                                            rNo1,
                                            _headerData.DateAsString,
                                            _headerData.Branch.Id,
                                            _headerData.Location.Id,
                                            item.Product.Id,
                                            item.Qty,
                                            item.AssVal,
                                            0,
                                            0,
                                            item.Size.Id,
                                            item.Color.Id,
                                            _headerData.StorageBin.Id,
                                            0,
                                            string.Empty,
                                            0);
                        xEle.Add(stockLedgerXElement);
                    }
                }
            }
            return xEle;
        }

        /// <summary>
        /// Stock valuation overload for imported data. It filters and numbers filterList rows the
        /// same way as the importing stock ledger, but takes QtyInBase as the quantity. The
        /// exchange rows are again read from _exchangebodyDataSource.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWise(List<AccountingPOSBodyData> filterList)
        {
            var RNo = 0;

            XElement xEle = new XElement("StockValuation");

            foreach (var item in filterList)
            {
                if (RNo < filterList.Count)
                {
                    RNo++;
                    if (item.PendingTypeId != Convert.ToInt32(TalleTor.LandevelEnums.PendingType.CCToCCPending))
                    {
                        // Rows without a positive product id are skipped after their row number
                        // has been used, so the numbers match those of the importing stock ledger
                        // for the same list.
                        if (item.Product.Id > 0)
                        {
                            // Same slot layout as the sale valuation: zeros first, then base
                            // quantity, value and converted value, then currency and rate.
                            XElement stockValuationXElement = new VoucherDataHelper().GetStockValuationDataXElement(
                                            _menuItemId,
                                            _transId,
                                            RNo,
                                            _headerData.DateAsString,
                                            _headerData.StorageBin.Id,
                                            item.Product.Id,
                                            0,
                                            0,
                                            0,
                                            item.QtyInBase,
                                            item.AssVal,
                                            item.AssVal * _headerData.ExchangeRate,
                                            _headerData.Currency.Id,
                                            _headerData.ExchangeRate,
                                            0);
                            xEle.Add(stockValuationXElement);
                        }
                    }
                }
            }


            var rNo1 = 0;

            // Exchange rows get valuation entries numbered from 1. Only a positive product id is
            // needed, regardless of quantity.
            foreach (var item in _exchangebodyDataSource)
            {
                if (rNo1 < _exchangebodyDataSource.Count)
                {
                    rNo1++;
                    if (item.Product.Id > 0)
                    {
                        XElement stockValuationXElement = new VoucherDataHelper().GetStockValuationDataXElement(
                                            _menuItemId,
                                            _transId,
                                            rNo1,
                                            _headerData.DateAsString,
                                            _headerData.StorageBin.Id,
                                            item.Product.Id,
                                            item.Qty,
                                            item.AssVal,
                                            item.AssVal * _headerData.ExchangeRate,
                                            0,
                                            0,
                                            0,
                                            _headerData.Currency.Id,
                                            _headerData.ExchangeRate,
                                            0);
                        xEle.Add(stockValuationXElement);
                    }
                }
            }

            return xEle;
        }

        /// <summary>
        /// Builds the "StockLedger" element for a POS return. Body rows only are used, and they
        /// place QtyInBase and AssVal in the first quantity/value pair, the same pair that exchange
        /// rows use in the sale methods. Each row's Barcode is passed through.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPOSReturns()
        {
            var RNo = 0;

            XElement xEle = new XElement("StockLedger");

            foreach (var item in _bodyDataSource)
            {
                // Only rows with a positive Qty are written, and RNo counts only written rows.
                // Rows with quantities 2, 0 and 1 therefore become entries 1 and 2. This method
                // does not check the pending type.
                if (item.Qty > 0)
                {
                    RNo++;
                    // Returned quantities go in the first pair and the second pair is zero. The
                    // barcode is the only row-specific text sent to the helper.
                    XElement stockLedgerXElement = new VoucherDataHelper().GetStockLedgerDataXElement(
                                     _menuItemId,
                                     _transId,
                                     RNo,
                                     _headerData.DateAsString,
                                     _headerData.Branch.Id,
                                     _headerData.Location.Id,
                                     item.Product.Id,
                                     item.QtyInBase,
                                     item.AssVal,
                                     0,
                                     0,
                                     item.Size.Id,
                                     item.Color.Id,
                                     _headerData.StorageBin.Id,
                                     0,
                                     item.Barcode,
                                     0);
                    xEle.Add(stockLedgerXElement);
                }
            }
            return xEle;
        }

        /// <summary>
        /// Same as the POS return stock ledger, except that an empty string is passed in place of
        /// the barcode.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPOSReturnsAgainstForInput()
        {
            var RNo = 0;

            XElement xEle = new XElement("StockLedger");

            foreach (var item in _bodyDataSource)
            {
                // Rows with Qty of zero or less are left out, and the row numbers stay consecutive
                // across the written entries.
                if (item.Qty > 0)
                {
                    RNo++;
                    XElement stockLedgerXElement = new VoucherDataHelper().GetStockLedgerDataXElement(
                                     _menuItemId,
                                     _transId,
                                     RNo,
                                     _headerData.DateAsString,
                                     _headerData.Branch.Id,
                                     _headerData.Location.Id,
                                     item.Product.Id,
                                     item.QtyInBase,
                                     item.AssVal,
                                     0,
                                     0,
                                     item.Size.Id,
                                     item.Color.Id,
                                     _headerData.StorageBin.Id,
                                     0,
                                     string.Empty,
                                     0);
                    xEle.Add(stockLedgerXElement);
                }
            }
            return xEle;
        }

        /// <summary>
        /// Builds the "StockValuation" element for the input return case. Rows with a positive Qty
        /// put QtyInBase, AssVal and the converted value in the first slots.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            var RNo = 0;

            XElement xEle = new XElement("StockValuation");

            foreach (var item in _bodyDataSource)
            {
                if (item.Qty > 0)
                {
                    RNo++;
                    // The row number passed is item.RNo from the row itself, not the local
                    // counter. An entry therefore keeps its body row number even when
                    // zero-quantity rows before it are skipped.
                    XElement stockValuationXElement = new VoucherDataHelper().GetStockValuationDataXElement(
                                        _menuItemId,
                                        _transId,
                                        item.RNo,
                                        _headerData.DateAsString,
                                        _headerData.StorageBin.Id,
                                        item.Product.Id,
                                        item.QtyInBase,
                                        item.AssVal,
                                        item.AssVal * _headerData.ExchangeRate,
                                        0,
                                        0,
                                        0,
                                        _headerData.Currency.Id,
                                        _headerData.ExchangeRate,
                                        0);
                    xEle.Add(stockValuationXElement);
                }
            }
            return xEle;
        }

        /// <summary>
        /// Builds a single "SummaryData" record from _summaryData under a "Summary" root. It has no
        /// loop and no conditions, so every attribute is always present.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            // Both Qty and QtyInBase are written from _summaryData.Qty. Payment is the sum of all
            // tender fields: Cash, CreditVoucherAmount, ExchangeAmount, RedimValue, CouponsAmount,
            // Adjusted, GiftVoucherAmount, Card and UPI. For example, Cash 500, Card 300 and UPI
            // 200 with the rest zero give 1000. OtherCosts takes TotalBillDisc, and Balance takes
            // BalanceTotal.
            XElement xEle = new XElement(
                     "Summary",
                     new XElement(
                     "SummaryData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("Qty", _summaryData.Qty),
                     new XAttribute("QtyInBase", _summaryData.Qty),
                     new XAttribute("Gross", _summaryData.Gross),
                     new XAttribute("Disc", _summaryData.Disc),
                     new XAttribute("AddlDisc", 0),  //AddlDisc
                     new XAttribute("GrossMinusDisc", 0), //GrossMinusDisc
                     new XAttribute("AssVal", _summaryData.AssVal),
                     new XAttribute("ServiceTax", _summaryData.ST),
                     new XAttribute("BED", 0),
                     new XAttribute("EdCess", _summaryData.Cess),
                     new XAttribute("SHEdCess", 0), //SHEdCess
                     new XAttribute("CST", _summaryData.CST),
                     new XAttribute("VAT", _summaryData.VAT),
                     new XAttribute("AddlVAT", 0),  //AddlVAT
                     new XAttribute("Net", _summaryData.Net),
                     new XAttribute("Charges", _summaryData.Charges),
                     new XAttribute("Deductions", _summaryData.Deductions),
                     new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                     new XAttribute("Roundoff", _summaryData.Roundoff),
                     new XAttribute("BillValue", _summaryData.BillValue),
                     new XAttribute("Adjusted", _summaryData.Adjusted),
                     new XAttribute("Payment", _summaryData.Cash + _summaryData.CreditVoucherAmount + _summaryData.ExchangeAmount + _summaryData.RedimValue + _summaryData.CouponsAmount + _summaryData.Adjusted + _summaryData.GiftVoucherAmount + _summaryData.Card + _summaryData.UPI),
                     new XAttribute("Balance", _summaryData.BalanceTotal),
                     new XAttribute("BillDiscRate", _summaryData.BillDiscRate),
                     new XAttribute("BillDisc", _summaryData.BillDisc),
                     new XAttribute("TDS", 0),    //TDS
                     new XAttribute("OtherCosts", _summaryData.TotalBillDisc)
                     )
                     );

            return xEle;
        }

        /// <summary>
        /// Builds the summary for imported rows by summing filterList instead of reading
        /// _summaryData. Only RoundoffTypeId is still taken from _summaryData. The bill is treated
        /// as settled in full: BillValue and Payment are both the rounded net, and Balance is 0.
        /// </summary>
        public XElement GetSummaryDataXElementForImporting(List<AccountingPOSBodyData> filterList)
        {
            decimal net;
            net = 0;

            // An empty filterList sums to 0, which makes net, net1 and roundoff all 0.
            net = filterList.Sum(x => x.Net);

            // Net is rounded to a whole number with midpoint values moved away from zero. For
            // example, 1234.50 becomes 1235, 1234.49 becomes 1234, and -2.5 becomes -3.
            decimal net1 = Math.Round(net, 0, MidpointRounding.AwayFromZero);
            // The roundoff is the rounded value minus the raw net, so it is positive when rounding
            // went up. For example, 1234.50 gives +0.50 and 1234.49 gives -0.49.
            decimal roundoff = net1 - net;
            // Quantity and tax totals are sums over the list. AssVal, Charges, Deductions,
            // Adjusted and the bill discount fields are always written as 0 for imports.
            XElement xEle = new XElement(
                     "Summary",
                     new XElement(
                     "SummaryData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                     new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                     new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                     new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                     new XAttribute("AddlDisc", 0),  //AddlDisc
                     new XAttribute("GrossMinusDisc", 0), //GrossMinusDisc
                     new XAttribute("AssVal", 0),
                     new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                     new XAttribute("BED", 0),
                     new XAttribute("EdCess", filterList.Sum(x => x.Cess)),
                     new XAttribute("SHEdCess", 0), //SHEdCess
                     new XAttribute("CST", filterList.Sum(x => x.CST)),
                     new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                     new XAttribute("AddlVAT", 0),  //AddlVAT
                     new XAttribute("Net", net),
                     new XAttribute("Charges", 0),
                     new XAttribute("Deductions", 0),
                     new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                     new XAttribute("Roundoff", roundoff),
                     new XAttribute("BillValue", net1),
                     new XAttribute("Adjusted", 0),
                     new XAttribute("Payment", net1),
                     new XAttribute("Balance", 0),
                     new XAttribute("BillDiscRate", 0),
                     new XAttribute("BillDisc", 0),
                     new XAttribute("TDS", 0),    //TDS
                     new XAttribute("OtherCosts", 0)
                     )
                     );

            return xEle;
        }
        /// <summary>
        /// Builds the "ExchangeProducts" element. Each exchange row with a positive Qty becomes one
        /// "ExchangeProductsData" record with its pricing, tax and product attribute ids.
        /// </summary>
        public XElement GetExchangeXElementData()
        {
            int RNo = 0;

            XElement xEle = new XElement("ExchangeProducts");

            foreach (AccountingExchangeData item in _exchangebodyDataSource)
            {
                // Zero- or negative-quantity rows are left out, and RNo counts only the rows
                // written, so the numbers stay consecutive.
                if (item.Qty > 0)
                {
                    RNo++;
                    // Several attributes reuse a field: LineInfo and Barcode both take
                    // item.Barcode, SalesRate repeats Rate, SDiscRate repeats DiscRate, and
                    // GrossMinusDisc takes BillDiscAfterNet. CF is fixed at 1, VoucherNo takes the
                    // row's TransId, and LocationId comes from the header.
                    XElement exchangeProductsDataXElement = new XElement("ExchangeProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", RNo),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("CF", 1),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc),
                        new XAttribute("GrossMinusDisc", item.BillDiscAfterNet),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("LineInfo", item.Barcode),
                        new XAttribute("Barcode", item.Barcode),
                        new XAttribute("SizeId", item.Size.Id),
                       new XAttribute("ColorId", item.Color.Id),
                       new XAttribute("BrandId", item.Brand.Id),
                       new XAttribute("CategoryId", item.Category.Id),
                       new XAttribute("SubCategoryId", item.SubCategory.Id),
                       new XAttribute("TypeId", item.Type.Id),
                       new XAttribute("SubTypeId", item.SubType.Id),
                       new XAttribute("StyleId", item.Style.Id),
                       new XAttribute("VariantId", item.Variant.Id),
                       new XAttribute("StyleNo", item.StyleNo),
                       new XAttribute("SalesRate", item.Rate),
                       new XAttribute("Margin", item.Margin),
                       new XAttribute("SDiscRate", item.DiscRate),
                       new XAttribute("LocationId", _headerData.Location.Id),
                       new XAttribute("VoucherNo", item.TransId),
                       new XAttribute("ServiceTaxRate", item.STRate),
                       new XAttribute("ServiceTax", item.ST),
                       new XAttribute("CessRate", item.CessRate),
                       new XAttribute("Cess", item.Cess)
                       );
                    // Records are appended in the order of _exchangebodyDataSource, so an empty or
                    // all-zero exchange list returns an empty root element.
                    xEle.Add(exchangeProductsDataXElement);
                }
            }
            return xEle;
        }


    }
}
