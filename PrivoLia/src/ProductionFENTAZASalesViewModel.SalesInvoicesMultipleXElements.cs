/*
 * Builds the XML sections used to import a group of sales invoice rows as one voucher: a Header
 * element, then Products, PendingSetoff, Ledger, StockLedger, BodyTaxAccounts and
 * MultiCurrencyBody elements. Every builder stamps rows with the shared _menuItemId and _transId
 * and reads common values from _headerData. The row builders number rows 1-based in list order, so
 * RNo values line up across sections built from the same list. The Ledger builder writes fallback
 * tax account ids back onto the rows, so BodyTaxAccounts shows those fallbacks only if it is built
 * afterwards. PendingSetoff reads the _salesInvoiceMultipleSummaryBodyDataSource field rather than
 * a passed list.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        #region Header

        /// <summary>
        /// Mixes two sources: per-invoice values (Date, party, contra account, voucher type,
        /// executive, reference bill, remarks) come from the given row, while the rest come from
        /// the shared _headerData. Several slots carry values unrelated to their attribute names:
        /// BeatId and RouteId take the damaged and transit bin ids, and OrderVNoId takes the
        /// Inclusive flag as 0 or 1 via Convert.ToInt32. Attributes the screen does not supply are
        /// written as 0 or an empty string so that every one of the 47 attributes is always
        /// present.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(ProductionFENTAZASalesBodyData bodyData)
        {
            // The HeaderData element is wrapped in a Header parent, so callers get a single-child
            // container rather than the bare data element.
            XElement xNodeHeader = new XElement("Header");

            XElement XElementHeaderData = new XElement("HeaderData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("Date", bodyData.DateAsyyyyMMdd),
                                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                                new XAttribute("BranchId", _headerData.Branch.Id),
                                new XAttribute("LocationId", _headerData.Location.Id),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AccountId", bodyData.Party.Id),
                                new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id), //10
                                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                                new XAttribute("PriceListId", _headerData.PriceList.Id),
                                new XAttribute("AgentId", _headerData.Agent.Id),
                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                new XAttribute("VoucherTypeId", bodyData.VoucherType.Id), //15
                                new XAttribute("ExecutiveId", bodyData.Executive.Id),
                                new XAttribute("DepartmentId", 0),
                                new XAttribute("DivisionId", _headerData.Division.Id),
                                new XAttribute("ProjectId", 0),
                                new XAttribute("ProfitCentreId", 0), //20
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("AreaId", 0),
                                new XAttribute("BeatId", _headerData.DamagedBin.Id),
                                new XAttribute("RouteId", _headerData.TransitBin.Id),
                                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)), //25
                                new XAttribute("MRVNoId", 0),
                                new XAttribute("RefBillNo", bodyData.RefBillNo),
                                new XAttribute("RefBillDate", bodyData.RefBillDateAsString),
                                new XAttribute("LRNo", _headerData.LRNo),
                                new XAttribute("LRDate", _headerData.LRDateAsString), //30
                                new XAttribute("Remarks", bodyData.Remarks),
                                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                                new XAttribute("BEDAccountId", 0), //35
                                new XAttribute("EdCessAccountId", 0),
                                new XAttribute("SHEdCessAccountId", 0),
                                new XAttribute("Broker", _headerData.Broker),
                                new XAttribute("Waybill", _headerData.Waybill),
                                new XAttribute("Vehicle", _headerData.Vehicle), //40
                                new XAttribute("Driver", _headerData.Driver),
                                new XAttribute("CurrencyId", _headerData.Currency.Id),
                                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                new XAttribute("BinId", _headerData.StorageBin.Id), //45
                                new XAttribute("BRSStatus", string.Empty),
                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)); //47
            // BRSClearDate is filled from LoginUserSession._defaultDate rather than left empty,
            // keeping the attribute in the same date form as the other date fields.
            xNodeHeader.Add(XElementHeaderData);

            return xNodeHeader;
        }

        #endregion

        #region Body

        /// <summary>
        /// Emits one ProductsData element per row, in list order, with RNo running 1, 2, 3 and so
        /// on. As a side effect it assigns the same number to bodyData.RNo, so rows carry their
        /// position in this list after the call. Calling it again on a reordered or filtered list
        /// overwrites the earlier numbers.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultiple(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement xNodeBody = new XElement("Products");
            // Restarts at zero on every call, so each invoice's rows are numbered from 1
            // regardless of other invoices built before it.
            int slNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in filterList)
            {
                slNo++;

                // The row keeps its number so later steps can match it to the RNo written in this
                // section.
                bodyData.RNo = slNo;

                // AreaId, BeatId and RouteId carry the row's brand, category and subcategory ids,
                // and Narration2 and Narration3 carry PartNo2 and ConsignmentNo. DueDate and Date1
                // to Date3 are taken from DateTime.Now at call time in yyyy-MM-dd form, so they
                // reflect the local day of the import rather than any row date.
                XElement XElementProductsData = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", slNo),
                                new XAttribute("PendingId", bodyData.PendingId),
                                new XAttribute("ProductId", bodyData.Product.Id),
                                new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                                new XAttribute("UnitId", bodyData.Unit.Id),
                                new XAttribute("Qty", bodyData.Qty),
                                new XAttribute("CF", bodyData.CF),
                                new XAttribute("FreeUnitId", 0),
                                new XAttribute("FreeCF", 0),
                                new XAttribute("FreeQty", 0),
                                new XAttribute("MRP", bodyData.MRP),
                                new XAttribute("MRPAmount", bodyData.MRPAmount),
                                new XAttribute("Rate", bodyData.Rate),
                                new XAttribute("Gross", bodyData.Gross),
                                new XAttribute("DiscRate", bodyData.DiscRate),
                                new XAttribute("Disc", bodyData.Disc),
                                new XAttribute("AddlDiscRate", bodyData.AddlDiscRate),
                                new XAttribute("AddlDisc", bodyData.AddlDisc),
                                new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                                new XAttribute("AssVal", bodyData.AssVal),
                                new XAttribute("ServiceTaxRate", bodyData.STRate),
                                new XAttribute("ServiceTax", bodyData.ST),
                                new XAttribute("BEDRate", 0d),
                                new XAttribute("BED", 0d),
                                new XAttribute("EdCessRate", bodyData.EdCessRate),
                                new XAttribute("EdCess", bodyData.EdCess),
                                new XAttribute("SHEdCessRate", bodyData.SHEdCessRate),
                                new XAttribute("SHEdCess", bodyData.SHEdCess),
                                new XAttribute("CSTRate", bodyData.CSTRate),
                                new XAttribute("CST", bodyData.CST),
                                new XAttribute("VATRate", bodyData.VATRate), 
                                new XAttribute("VAT", bodyData.VAT),
                                new XAttribute("Net", bodyData.Net),
                                new XAttribute("LocationId", _headerData.Location.Id),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AgentId", _headerData.Agent.Id),
                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                new XAttribute("ExecutiveId", bodyData.Executive.Id),
                                new XAttribute("DepartmentId", 0),
                                new XAttribute("DivisionId", _headerData.Division.Id),
                                new XAttribute("ProjectId", 0),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                new XAttribute("AreaId", bodyData.Brand.Id),
                                new XAttribute("BeatId", bodyData.Category.Id),
                                new XAttribute("RouteId", bodyData.SubCategory.Id),
                                new XAttribute("LineInfo", bodyData.LineInfo),
                                new XAttribute("SizeId", bodyData.Size.Id),
                                new XAttribute("ColorId", bodyData.Color.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", bodyData.Narration1),
                                new XAttribute("Narration2", bodyData.PartNo2),
                                new XAttribute("Narration3", bodyData.ConsignmentNo),
                                new XAttribute("Narration4", string.Empty),
                                new XAttribute("Narration5", string.Empty),
                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", 0M),
                                new XAttribute("CustomsDuty", 0M),
                                new XAttribute("AddlDutyRate", 0M),
                                new XAttribute("AddlDuty", 0M),
                                new XAttribute("TypeId", 0),
                                new XAttribute("SubTypeId", 0),
                                new XAttribute("StyleId", 0),
                                new XAttribute("VariantId", 0),
                                new XAttribute("MarginRate", 0M),
                                new XAttribute("SDiscRate", 0M),
                                new XAttribute("RackId", 0),
                                new XAttribute("StyleNo", string.Empty),
                                new XAttribute("UPLUG", 0));

                xNodeBody.Add(XElementProductsData);
            }
            return xNodeBody;
        }

        /// <summary>
        /// Builds one PendingSetoffData element per distinct PendingId in the summary collection,
        /// ignoring any list a caller may be working on. An empty collection yields an empty
        /// PendingSetoff element.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForSaleInvoicesMultiple()
        {
            XElement xNodePendingSetoffData = new XElement("PendingSetoff");

            if (_salesInvoiceMultipleSummaryBodyDataSource.Count > 0)
            {
                // Ids are compared as strings, so grouping follows the text of PendingId. Distinct
                // keeps first-seen order, which fixes the order of the emitted elements.
                List<string> pendingIdList = _salesInvoiceMultipleSummaryBodyDataSource.Select(x => x.PendingId.ToString()).Distinct().ToList();

                if (pendingIdList != null && pendingIdList.Count > 0)
                {
                    foreach (string pendingIdItem in pendingIdList)
                    {
                        // The list is rescanned for each pending id, so work grows with the number
                        // of ids times the number of rows.
                        List<ProductionFENTAZASalesBodyData> filterList = _salesInvoiceMultipleSummaryBodyDataSource.Where(x => x.PendingId.ToString().Equals(pendingIdItem)).ToList();

                        // PendingSetoffValue is the sum of QtyInBase over all rows sharing the id.
                        // For example, rows with QtyInBase 10 and 5 under the same PendingId give
                        // one element with value 15. RNo is always 1 here, not a row position.
                        XElement XElementPendingSetoffData = new XElement("PendingSetoffData",
                                new XAttribute("PendingId", pendingIdItem),
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId), //3
                                new XAttribute("RNo", 1),
                                new XAttribute("PendingSetoffValue", filterList.Sum(x => x.QtyInBase))); //5

                        xNodePendingSetoffData.Add(XElementPendingSetoffData);
                    }
                }
            }

            return xNodePendingSetoffData;
        }

        /// <summary>
        /// Adds ledger lines per row for the assessable value and for each non-zero tax, all
        /// sharing the row's RNo, then adds one round-off line over the whole list. Each row line
        /// passes its amount in the slot where the round-off call passes creditAmount, and the
        /// amount in local currency in the slot where it passes creditLocalValue.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesInvoicesMultiple(List<ProductionFENTAZASalesBodyData> filterList)
        {
            int slNo = 0;

            // A single helper instance appends every line into xNodeLedgerData, so lines appear in
            // row order and, within a row, in the order AssVal, ST, EdCess, SHEdCess, then VAT or
            // CST.
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xNodeLedgerData = new XElement("Ledger");
            foreach (ProductionFENTAZASalesBodyData bodyData in filterList)
            {
                slNo++;

                // The assessable value is posted to the row's contra account. Its local value
                // comes from the row's AssValInCC, while the tax lines below compute theirs from
                // the header exchange rate.
                if (bodyData.AssVal != 0)
                {
                    voucherDataHelper.AddLedgerDataXElement(xNodeLedgerData, _menuItemId, _transId, slNo, _headerData.DateAsyyyyMMdd,
                                            _headerData.Branch.Id, bodyData.Party.Id, bodyData.ContraAccount.Id,
                                            bodyData.AssVal, 0M, bodyData.LineInfo, 0, bodyData.AssValInCC, 0M);
                }
                if (bodyData.ST != 0)
                {
                    long accountId = 0;
                    // When no service tax account is set (zero or negative), the contra account is
                    // used and also stored back on the row, so BodyTaxAccounts built later reports
                    // the contra account for this row.
                    if (bodyData.STAccountId > 0)
                    { accountId = bodyData.STAccountId; }
                    else
                    { bodyData.STAccountId = bodyData.ContraAccount.Id; accountId = bodyData.STAccountId; }

                    // For example, ST 18.00 at ExchangeRate 1 gives a local value of 18.00; at
                    // 82.5 it gives 1485.00.
                    decimal localValue = bodyData.ST * _headerData.ExchangeRate;

                    voucherDataHelper.AddLedgerDataXElement(xNodeLedgerData, _menuItemId, _transId, slNo, _headerData.DateAsyyyyMMdd,
                                            _headerData.Branch.Id, bodyData.Party.Id, accountId,
                                            bodyData.ST, 0M, bodyData.LineInfo, 0, localValue, 0M);
                }
                if (bodyData.EdCess != 0)
                {
                    long accountId = 0;
                    // The same fallback and write-back rule as for service tax applies to
                    // EdCessAccountId.
                    if (bodyData.EdCessAccountId > 0)
                    { accountId = bodyData.EdCessAccountId; }
                    else
                    { bodyData.EdCessAccountId = bodyData.ContraAccount.Id; accountId = bodyData.EdCessAccountId; }

                    decimal localValue = bodyData.EdCess * _headerData.ExchangeRate;

                    voucherDataHelper.AddLedgerDataXElement(xNodeLedgerData, _menuItemId, _transId, slNo, _headerData.DateAsyyyyMMdd,
                                            _headerData.Branch.Id, bodyData.Party.Id, accountId,
                                            bodyData.EdCess, 0M, bodyData.LineInfo, 0, localValue, 0M);
                }
                if (bodyData.SHEdCess != 0)
                {
                    long accountId = 0;
                    // The same fallback and write-back rule applies to SHEdCessAccountId.
                    if (bodyData.SHEdCessAccountId > 0)
                    { accountId = bodyData.SHEdCessAccountId; }
                    else
                    { bodyData.SHEdCessAccountId = bodyData.ContraAccount.Id; accountId = bodyData.SHEdCessAccountId; }

                    decimal localValue = bodyData.SHEdCess * _headerData.ExchangeRate;

                    voucherDataHelper.AddLedgerDataXElement(xNodeLedgerData, _menuItemId, _transId, slNo, _headerData.DateAsyyyyMMdd,
                                            _headerData.Branch.Id, bodyData.Party.Id, accountId,
                                            bodyData.SHEdCess, 0M, bodyData.LineInfo, 0, localValue, 0M);
                }
                // VAT and CST share one ledger line per row. If VAT is non-zero only VAT is posted
                // and CST is skipped, even when it is also non-zero; CST is posted only when VAT
                // is zero. For example, VAT 12 and CST 5 post a single line of 12.
                if (bodyData.VAT != 0 || bodyData.CST != 0)
                {
                    decimal amount = 0;
                    decimal localValue = 0;
                    long accountId = 0;

                    if (bodyData.VAT != 0)
                    {
                        // Unlike the other taxes, the VAT and CST fallbacks to the contra account
                        // are not written back, so BodyTaxAccounts still shows the row's original
                        // VAT and CST account ids.
                        if (bodyData.VATAccountId > 0)
                        { accountId = bodyData.VATAccountId; }
                        else
                        { accountId = bodyData.ContraAccount.Id; }

                        amount = bodyData.VAT;
                        localValue = bodyData.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (bodyData.CSTAccountId > 0)
                        { accountId = bodyData.CSTAccountId; }
                        else
                        { accountId = bodyData.ContraAccount.Id; }

                        amount = bodyData.CST;
                        localValue = bodyData.CST * _headerData.ExchangeRate;
                    }
                    voucherDataHelper.AddLedgerDataXElement(xNodeLedgerData, _menuItemId, _transId, slNo, _headerData.DateAsyyyyMMdd,
                                                _headerData.Branch.Id, bodyData.Party.Id, accountId,
                                                amount, 0M, bodyData.LineInfo, 0, localValue, 0M);
                }
            }
            // The invoice total is rounded to whole units with midpoint values moving away from
            // zero, and the difference becomes the round-off amount. For example, Net total
            // 1234.56 rounds to 1235, giving +0.44, while 1234.40 rounds to 1234, giving -0.40. A
            // total of 1234.50 rounds to 1235.
            decimal roundedNetTotal = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            decimal roundOffAmount = roundedNetTotal - filterList.Sum(x => x.Net);

            // An empty list sums to zero, so no round-off line is added and filterList[0] is never
            // read. The result is an empty Ledger element.
            if (roundOffAmount != 0)
            {
                decimal debitAmount = 0, creditAmount = 0, debitLocalValue = 0, creditLocalValue = 0;

                // A negative difference goes to debitAmount and a positive one to creditAmount,
                // both as positive numbers; the other side stays zero. So +0.44 gives credit 0.44
                // and -0.40 gives debit 0.40.
                if (roundOffAmount < 0)
                {
                    debitAmount = Math.Abs(roundOffAmount);
                    debitLocalValue = Math.Abs(debitAmount * _headerData.ExchangeRate);
                }
                else
                {
                    creditAmount = roundOffAmount;
                    creditLocalValue = Math.Abs(creditAmount * _headerData.ExchangeRate);
                }

                // The round-off line uses RNo 0 so it is not tied to a product row. It posts
                // against the header round-off account with the first row's party, which assumes
                // every row in the list belongs to the same party.
                voucherDataHelper.AddLedgerDataXElement(xNodeLedgerData, _menuItemId, _transId, 0,
                                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id,
                                    _headerData.RoundoffAccount.Id, creditAmount, debitAmount, string.Empty,
                                    0, creditLocalValue, debitLocalValue);
            }

            return xNodeLedgerData;
        }

        /// <summary>
        /// Emits one stock line per row that is not of the BATCH pending type, passing base
        /// quantity and gross value with the header location and storage bin. Date and branch come
        /// from _headerData, not from the row.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSalesInvoicesMultiple(List<ProductionFENTAZASalesBodyData> filterList)
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xNodeStockData = new XElement("StockLedger");
            int slNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in filterList)
            {
                // The counter advances for skipped rows too, so RNo keeps the row's list position
                // and may have gaps. For example, if row 1 is BATCH and row 2 is not, only RNo 2
                // is written.
                slNo++;

                if (bodyData.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.BATCH))
                {
                    XElement XElementStockLedgerData = voucherDataHelper.GetStockLedgerDataXElement(_menuItemId, _transId, slNo,
                                                _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, bodyData.Product.Id,
                                                0M, 0M, bodyData.QtyInBase, bodyData.Gross, bodyData.Size.Id, bodyData.Color.Id,
                                                _headerData.StorageBin.Id, 0, string.Empty, 0);

                    xNodeStockData.Add(XElementStockLedgerData);
                }
            }
            return xNodeStockData;
        }

        /// <summary>
        /// Writes each row's tax account ids as they stand on the row at call time. Built after the
        /// Ledger section, it includes the contra-account fallbacks stored there for service tax
        /// and both cess types.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement xNodeBodyTaxAccountsData = new XElement("BodyTaxAccounts");
            int slNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in filterList)
            {
                slNo++;

                XElement XElementBodyTaxAccountsData = new XElement("BodyTaxAccountsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", slNo),
                                new XAttribute("VATAccountId", bodyData.VATAccountId),
                                new XAttribute("CSTAccountId", bodyData.CSTAccountId),
                                new XAttribute("STAccountId", bodyData.STAccountId),
                                new XAttribute("BEDAccountId", bodyData.BEDAccountId),
                                new XAttribute("EdCessAccountId", bodyData.EdCessAccountId),
                                new XAttribute("SHEdCessAccountId", bodyData.SHEdCessAccountId));

                xNodeBodyTaxAccountsData.Add(XElementBodyTaxAccountsData);
            }

            return xNodeBodyTaxAccountsData;
        }

        public XElement GetMultiCurrencyBodyDataXElementForSalesInvoicesMultiple(List<ProductionFENTAZASalesBodyData> filterList)
        {
            // Only rows whose position is below the count of _bodyDataSource are written. That
            // count comes from the field, not from filterList.
            XElement xNodeMultiCurrencyBodyData = new XElement("MultiCurrencyBody");
            int slNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in filterList)
            {
                slNo++;

                // For example, with three rows in _bodyDataSource and a three-row filterList, rows
                // 1 and 2 are emitted and row 3 is not. If filterList is longer, every row from
                // position _bodyDataSource.Count onwards is left out.
                if (slNo < _bodyDataSource.Count) //excluding the last row
                {
                    XElement XElementMultiCurrencyBodyData = new XElement("MultiCurrencyBodyData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", slNo),
                                    new XAttribute("GrossMinusDiscInCC", bodyData.GMDInCC),
                                    new XAttribute("AssValInCC", bodyData.AssValInCC),
                                    new XAttribute("GrossInCC", bodyData.GrossInCC),
                                    new XAttribute("DiscInCC", bodyData.DiscInCC),
                                    new XAttribute("VATInCC", bodyData.VATInCC),
                                    new XAttribute("NetInCC", bodyData.NetInCC));

                    xNodeMultiCurrencyBodyData.Add(XElementMultiCurrencyBodyData);
                }
            }

            return xNodeMultiCurrencyBodyData;
        }
        #endregion
    }
}
