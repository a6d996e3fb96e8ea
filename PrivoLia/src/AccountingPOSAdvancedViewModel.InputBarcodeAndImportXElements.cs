/*
 * Turns the POS voucher held by this view model into XElement fragments, one root per target
 * table: stock valuation, pending balance, barcodes, MAC address, header, products, ledger and
 * stock ledger. Every fragment is stamped with the shared _menuItemId and _transId and draws
 * branch, party, account, currency and exchange-rate values from _headerData and totals from
 * _summaryData. The input-mode builders walk _bodyDataSource, while the import builders take an
 * already filtered list of body rows plus optional charge/deduction and exchange lists. Row-level
 * fragments are produced by VoucherDataHelper calls, while header, pending, products and MAC
 * elements are assembled inline here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor;

namespace PrivoLia
{
    public partial class AccountingPOSAdvancedViewModel
    {
        /// <summary>
        /// Builds one StockValuationData child per body row with positive quantity, using the row's
        /// base-unit quantity and assessable value; an empty or all-zero-quantity body yields an
        /// empty StockValuation root.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            XElement sv = new XElement("StockValuation");
            var Rno = 0;
            foreach (var x in _bodyDataSource)
            {
                if (x.Qty > 0)
                {
                    Rno++;
                    // The row number written is the row's own RNo, so rows skipped for zero
                    // quantity leave gaps. Value is passed both in voucher currency and converted:
                    // AssVal 200 at ExchangeRate 3.75 gives 750 in the converted slot.
                    XElement stockValuationData = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, x.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, x.Product.Id, x.QtyInBase, x.AssVal, (x.AssVal * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    sv.Add(stockValuationData);
                }
            }
            return sv;
        }
        /// <summary>
        /// Emits at most one pending entry carrying the whole bill value of a retail POS return,
        /// typed RetailPOSReturnPending, keyed to the branch and party from the header.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForRetailPOSReturns()
        {
            XElement ledger = new XElement("Pending");
            // A zero bill value returns an empty Pending root; any non-zero value, including a
            // negative one, produces the entry.
            if (_summaryData.BillValue != 0)
            {
                // _pendingId is shared view-model state advanced before use, so each call with a
                // non-zero bill value consumes a new id and repeated calls give different
                // PendingId values.
                _pendingId++;
                // RNo is fixed at 1 and PendingItemId at 0 because the entry covers the bill as a
                // whole, not a single line.
                XElement pendingData =
                new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.RetailPOSReturnPending)),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", _summaryData.BillValue),
                        new XAttribute("PendingToBranchId", 0)
                    );
                ledger.Add(pendingData);
            }
            return ledger;
        }
        /// <summary>
        /// Builds one barcode entry per body row, with no quantity filter, so zero-quantity rows
        /// are included too.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInput()
        {
            VoucherDataHelper _voucherDataHelper = new VoucherDataHelper();
            XElement barcodesXelement = new XElement("AccountingBarcodes");
            var Rno = 0;
            foreach (var x in _bodyDataSource)
            {
                // Rows are renumbered 1, 2, 3... in body order here, independent of each row's
                // stored RNo.
                Rno++;
                // The sequential number fills two positions, and the row supplies EAN and PLU
                // codes, quantity, discount percentages, sales rate, expiry date, MRP and discount
                // rate; header supplies branch, location, bin, currency and exchange rate.
                XElement barcodeData = _voucherDataHelper.GetAccountingBarcodesXelementData(
                    _menuItemId,
                    _transId,
                    Rno,
                    Rno,
                    _headerData.Branch.Id,
                    _headerData.Location.Id,
                    _headerData.StorageBin.Id,
                    x.EANCode,
                    x.Product.Id,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    x.Qty,
                    0,
                    0,
                    string.Empty,
                    x.PLUCode,
                    0,
                    x.Disc1Percentage,
                    x.Disc2Percentage,
                    x.SalesRate,
                    _headerData.Currency.Id,
                    _headerData.ExchangeRate,
                    x.ExpiryDateAsyyyyMMdd,
                    x.MRP,
                    0,
                    0,
                    0,
                    0,
                    0,
                    x.DiscRate,
                    0,
                    string.Empty,
                    0,
                    0,
                    0
                   );
                barcodesXelement.Add(barcodeData);
            }
            return barcodesXelement;
        }
        /// <summary>
        /// Given the same body rows, this produces the same AccountingBarcodes element as the
        /// input-mode builder, including sequential renumbering and inclusion of zero-quantity
        /// rows.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditMode()
        {
            VoucherDataHelper _voucherDataHelper = new VoucherDataHelper();
            XElement barcodesXelement = new XElement("AccountingBarcodes");
            var Rno = 0;
            foreach (var x in _bodyDataSource)
            {
                Rno++;
                XElement barcodeData = _voucherDataHelper.GetAccountingBarcodesXelementData(
                    _menuItemId,
                    _transId,
                    Rno,
                    Rno,
                    _headerData.Branch.Id,
                    _headerData.Location.Id,
                    _headerData.StorageBin.Id,
                    x.EANCode,
                    x.Product.Id,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    x.Qty,
                    0,
                    0,
                    string.Empty,
                    x.PLUCode,
                    0,
                    x.Disc1Percentage,
                    x.Disc2Percentage,
                    x.SalesRate,
                    _headerData.Currency.Id,
                    _headerData.ExchangeRate,
                    x.ExpiryDateAsyyyyMMdd,
                    x.MRP,
                    0,
                    0,
                    0,
                    0,
                    0,
                    x.DiscRate,
                    0,
                    string.Empty,
                    0,
                    0,
                    0
                   );
                barcodesXelement.Add(barcodeData);
            }
            return barcodesXelement;
        }
        public XElement GetMACAddressDataXElement()
        {
            // GetMACAddress is defined elsewhere in the class; the result is paired with
            // Environment.MachineName so the transaction records which workstation saved it.
            string _macAddress = GetMACAddress();
            string _systemName = Environment.MachineName;
            XElement stockValuation = new XElement("MACAddress");
            XElement valuationData =
            new XElement("MACAddressData",
                    new XAttribute("TransId", _transId),
                    new XAttribute("SystemName", _systemName),
                    new XAttribute("MACAddress", _macAddress)
                );
            stockValuation.Add(valuationData);
            return stockValuation;
        }

        /// <summary>
        /// Builds the voucher header for an import from one body row: the row provides the voucher
        /// date and reference bill number, everything else comes from _headerData and _summaryData.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(AccountingPOSAdvancedBodyData filterData)
        {
            XElement header = new XElement("Header");
            // DueDate and RefBillDate are set to the current local date as yyyy-MM-dd, not taken
            // from the data. OrderVNoId carries _summaryData.Inclusive converted to an integer,
            // Broker, Waybill and Vehicle carry Address1 to Address3, and BRSClearDate uses the
            // session's default date.
            XElement purchaseData =
                new XElement("HeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", filterData.DateAsString),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", _headerData.Party.Id),
                        new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
                        new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                        new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", filterData.RefBillNo),
                        new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("LRNo", _headerData.LRNo),
                        new XAttribute("LRDate",_headerData.LRDateAsString),
                        new XAttribute("Remarks", _headerData.Remarks),
                        new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", _headerData.Address1),
                        new XAttribute("Waybill", _headerData.Address2),
                        new XAttribute("Vehicle", _headerData.Address3),
                        new XAttribute("Driver", _headerData.Driver),
                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                    );
            header.Add(purchaseData);
            return header;
        }

        /// <summary>
        /// Builds one ProductsData element per row of the supplied list, in list order; an empty
        /// list gives an empty Products root.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImoprt(List<AccountingPOSAdvancedBodyData> filterList)
        {
            XElement product = new XElement("Products");
            var Rno = 0;
            foreach (var x in filterList)
            {
                Rno++;
                // This writes the new sequence number back into each row object, so the caller's
                // rows are renumbered 1..n as a side effect. It happens before the element is
                // built, which is why RefRowNo below equals RNo.
                x.RNo = Rno;
                // Conversion factor is fixed at 1 and quantity is written as entered. Several
                // slots carry values under unrelated names: LineInfo and Barcode both hold
                // SKUCode, Narration2/3 hold EAN and PLU codes, Date1 the expiry date,
                // CustomsDutyRate the sales rate and AddlDuty the bill discount after net. Date2,
                // Date3 and DueDate are today's date.
                XElement productsData =
                new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", Rno),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", x.Product.Id),
                        new XAttribute("ContraAccountId", x.SalesAccount.Id),
                        new XAttribute("UnitId", x.Unit.Id),
                        new XAttribute("CF", 1),
                        new XAttribute("Qty", x.Qty),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", x.MRP),
                        new XAttribute("MRPAmount", x.MRPAmount),
                        new XAttribute("Rate", x.Rate),
                        new XAttribute("Gross", x.Gross),
                        new XAttribute("DiscRate", x.DiscRate),
                        new XAttribute("Disc", x.Disc),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", x.GrossMinusDisc),
                        new XAttribute("AssVal", x.AssVal),
                        new XAttribute("ServiceTaxRate", x.STRate),
                        new XAttribute("ServiceTax", x.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", x.CessRate),
                        new XAttribute("EdCess", x.Cess),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", 0),
                        new XAttribute("CSTRate", x.CSTRate),
                        new XAttribute("CST", x.CST),
                        new XAttribute("VATRate", x.VATRate),
                        new XAttribute("VAT", x.VAT),
                        new XAttribute("Net", x.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", x.SKUCode),
                        new XAttribute("Barcode", x.SKUCode),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", 0),
                        new XAttribute("ColorId", 0),
                        new XAttribute("BrandId", 0),
                        new XAttribute("CategoryId", 0),
                        new XAttribute("SubCategoryId", 0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("RefRowNo", x.RNo),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", x.Narration1),
                        new XAttribute("Narration2", x.EANCode),
                        new XAttribute("Narration3", x.PLUCode),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", x.ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", x.SalesRate),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", 0),
                        new XAttribute("AddlDuty", x.BillDiscAfterNet),
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                    );
                product.Add(productsData);
            }
            return product;
        }

        /// <summary>
        /// Builds ledger postings for an import in four stages: per-row sales and tax lines, cash
        /// and round-off lines from the rounded net total, charge and deduction lines, then
        /// exchange-item lines. AddLedgerDataXElement appends to the ledger root passed in.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImporting(List<AccountingPOSAdvancedBodyData> filterList
            , List<SMChargesAndDeductionsData> chargesDeductionsValidList, List<SMPOSExchangeData> accountingExchangeList)
        {
            XElement ledger = new XElement("Ledger");
            var rno = 0;
            foreach (var x in filterList)
            {
                rno++;
                // Each row first posts its assessable value to the header sales account, with
                // AssValInCC as the second-currency figure; all lines of one row share its row
                // number.
                new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, rno, x.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id
                    , x.AssVal, 0, string.Empty, 0, x.AssValInCC, 0);
                if (x.ST != 0)
                {
                    decimal ledAmount = default(decimal); decimal ledAmountRBS = default(decimal); long rbsAccountId = 0; 
                    // Service tax goes to the row's own account when its id is positive, otherwise
                    // it falls back to the header sales account. The converted amount stays 0 for
                    // this line.
                    if (x.STAccountId > 0) { rbsAccountId = x.STAccountId; } else { rbsAccountId = _headerData.SalesAccount.Id; }
                    ledAmount = x.ST;
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, rno, x.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, rbsAccountId,
                     ledAmount, 0, string.Empty,
                     0, ledAmountRBS, 0);
                }
                // Only one line is written per row for VAT/CST: when VAT is non-zero it wins and
                // any CST on the same row is not posted here.
                if (x.VAT != 0 || x.CST != 0)
                {
                    decimal ledAmount = default(decimal); decimal ledAmountRBS = default(decimal); long vatAccountId = 0;
                    // Unlike the service tax and cess lines, this line sends a converted amount:
                    // VAT 12 at rate 3.75 passes 45.
                    if (x.VAT != 0) { if (x.VATAccountId > 0) { vatAccountId = x.VATAccountId; } else { vatAccountId = _headerData.SalesAccount.Id; } ledAmount = x.VAT; ledAmountRBS = x.VAT * _headerData.ExchangeRate; }
                    else { if (x.CSTAccountId > 0) { vatAccountId = x.CSTAccountId; } else { vatAccountId = _headerData.SalesAccount.Id; } ledAmount = x.CST; ledAmountRBS = x.CST * _headerData.ExchangeRate; }
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, rno, x.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, vatAccountId,
                     ledAmount, 0, string.Empty,
                     0, ledAmountRBS, 0);
                }
                if (x.Cess != 0)
                {
                    decimal ledAmount = default(decimal); decimal ledAmountRBS = default(decimal); long cessAccountId = 0;
                    // Cess uses the same positive-id-or-sales-account fallback, and its converted
                    // amount stays 0 as well.
                    if (x.CessAccountId > 0) { cessAccountId = x.CessAccountId; } else { cessAccountId = _headerData.SalesAccount.Id; }
                    ledAmount = x.Cess;
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, rno, x.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, cessAccountId,
                     ledAmount, 0, string.Empty,
                     0, ledAmountRBS, 0);
                }
            }
            // Round-off works on the whole list: Net 1234.50 rounds away from zero to 1235 giving
            // _RoundOff +0.50, and Net 1234.40 rounds to 1234 giving -0.40.
            var Net = filterList.Sum(x => x.Net);
            var _RoundOffNet = Math.Round(Net, 0, MidpointRounding.AwayFromZero);
            var _RoundOff = _RoundOffNet - Net;
            // Cash is posted only for a positive rounded total, so a zero or negative net writes
            // no cash line.
            if (_RoundOffNet > 0)
            {
                var _cashAmount = (_RoundOffNet * _headerData.ExchangeRate);
                // The cash line is written only when the party's type is none of the
                // customer/prospect, supplier/subcontractor or other-ledger types. It uses row
                // number 0, the first row's date, the rounded total in the second amount slot and
                // that total multiplied by the exchange rate as its converted figure.
                if (_headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LedgersCustomerAndProspect) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LedgersSupplierAndSubContractor) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LedgersOthers))
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, 0, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id
                     , 0, _RoundOffNet, string.Empty, 0, 0, _cashAmount);
            }
            // A zero difference writes no round-off line; the date comes from filterList[0], which
            // is only reached here when the list is non-empty because an empty list gives a net of
            // 0.
            if (_RoundOff != 0)
            {
                decimal roundOffDebit = default(decimal), roundOffCredit = default(decimal), roundOffDebitRBS = default(decimal), roundOffCreditRBS = default(decimal);
                // A negative difference becomes a debit of its absolute value (-0.40 gives debit
                // 0.40) and a positive one a credit (+0.50 gives credit 0.50); the converted
                // amounts are the absolute value times the exchange rate.
                if (_RoundOff < 0)
                {
                    roundOffDebit = Math.Abs(_RoundOff);
                    roundOffDebitRBS = Math.Abs(roundOffDebit * _headerData.ExchangeRate);
                }
                else
                {
                    roundOffCredit = _RoundOff;
                    roundOffCreditRBS = Math.Abs(roundOffCredit * _headerData.ExchangeRate);
                }
                long roundOffAccountId = 0;
                // The round-off account falls back to the sales account when no round-off account
                // id is set.
                if (_headerData.RoundoffAccount.Id > 0)
                    roundOffAccountId = _headerData.RoundoffAccount.Id;
                else
                    roundOffAccountId = _headerData.SalesAccount.Id;
                // Credit goes in the first amount slot and debit in the second, which fixes the
                // slot order the other calls in this method follow.
                new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, 0, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, roundOffAccountId
                 , roundOffCredit, roundOffDebit, string.Empty, 0, roundOffCreditRBS, roundOffDebitRBS);
            }
            // Charges and deductions are posted only when the summary totals are non-zero, so
            // entries in the list are ignored if both totals are zero. These branches read
            // filterList[0], so the list must hold at least one row when they run.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int _rNo = 0;
                foreach (var x in chargesDeductionsValidList)
                {
                    _rNo++;
                    // Rows are numbered from 1 independently of the body rows, with charges in the
                    // credit slot, deductions in the debit slot, and 1 passed in the integer
                    // position where body lines pass 0.
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, _rNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, x.Account.Id, x.Charges, x.Deductions,
                     string.Empty, 1, x.ChargesInCC, x.DeductionsInCC);
                }
            }
            // Exchange items reverse the sales posting: each amount goes in the debit slot against
            // the sales account, with the converted figure equal to the unconverted amount rather
            // than multiplied by the exchange rate.
            if (accountingExchangeList.Any())
            {
                int _rowNo = 0;
                foreach (var x in accountingExchangeList)
                {
                    _rowNo++;
                    // Exchange row numbers restart at 1, so they can match the numbers already
                    // used by sale rows in the same ledger.
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, _rowNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, 0, x.AssVal,
                     string.Empty, 0, 0, x.AssVal);
                    if (x.ST != 0)
                    {
                        // Every exchange tax line, whether service tax, VAT, CST or cess, posts to
                        // the header sales account; no per-row tax accounts are consulted.
                        decimal ledAmount = default(decimal); long rbsAccountId = 0;
                        rbsAccountId = _headerData.SalesAccount.Id;
                        ledAmount = x.ST;
                        new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, _rowNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, rbsAccountId,
                         0, ledAmount, string.Empty,
                         0, 0, ledAmount);
                    }
                    if (x.VAT != 0 || x.CST != 0)
                    {
                        decimal ledAmount = default(decimal); long vatAccountId = 0;
                        // As with sale rows, VAT takes precedence, and CST is posted only when VAT
                        // is zero.
                        if (x.VAT != 0)
                        {
                            vatAccountId = _headerData.SalesAccount.Id;
                            ledAmount = x.VAT;
                        }
                        else
                        {
                            vatAccountId = _headerData.SalesAccount.Id;
                            ledAmount = x.CST;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, _rowNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, vatAccountId,
                         0, ledAmount, string.Empty,
                         0, 0, ledAmount);
                    }
                    if (x.Cess != 0)
                    {
                        decimal ledAmount = default(decimal); long cessAccountId = 0;
                        cessAccountId = _headerData.SalesAccount.Id;
                        ledAmount = x.Cess;
                        new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, _rowNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, cessAccountId,
                         0, ledAmount, string.Empty,
                         0, 0, ledAmount);
                    }
                }
            }
            return ledger;
        }

        /// <summary>
        /// Builds stock ledger lines for the imported sale rows and, when present, for exchange
        /// items; the two groups fill different quantity and value slots of
        /// GetStockLedgerDataXElement.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForImporting(List<AccountingPOSAdvancedBodyData> filterList,List<SMPOSExchangeData> accountingExchangeList)
        {
            XElement stockLedger = new XElement("StockLedger");
            var rno = 0;
            foreach (var x in filterList)
            {
                rno++;
                // Sale rows use their own date, base-unit quantity and assessable value, placed in
                // the later pair of quantity/value slots, with the header's branch, location and
                // bin.
                XElement stockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno, x.DateAsyyyyMMdd
                    , _headerData.Branch.Id, _headerData.Location.Id, x.Product.Id, 0, 0, x.QtyInBase, x.AssVal, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                stockLedger.Add(stockLedgerData);
            }
            // An empty exchange list adds nothing, leaving only the sale-row lines.
            if (accountingExchangeList.Any())
            {
                int _rNo = 0;
                foreach (var x in accountingExchangeList)
                {
                    _rNo++;
                    // Exchange lines take the header date instead of a row date, put entered
                    // quantity and assessable value in the earlier slot pair, and restart
                    // numbering at 1.
                    XElement stockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsString
                      , _headerData.Branch.Id, _headerData.Location.Id, x.Product.Id, x.Qty, x.AssVal, 0, 0, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    stockLedger.Add(stockLedgerData);
                }
            }
            return stockLedger;
        }
    }
}
