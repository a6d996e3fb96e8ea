/*
 * Builds the XML fragments for one sales transaction made from several production sales rows: a
 * summary of totals, per-row tax accounts, a header, product lines, pending balances and a
 * collection record with no amounts. Each builder wraps its data elements in a named root element
 * and stamps them with the shared _menuItemId and _transId, so both fields must be set before any
 * builder runs. Header-level ids come from _headerData and _footerData, while row values come from
 * the ProductionSalesBodyData items. The product builder renumbers the rows it is given, and the
 * pending builder advances the shared _pendingId counter, so each call changes state.
 */
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        #region Multiple Sales Order

        /// <summary>
        /// Sums each numeric column of filterList into a single SummaryData element inside Summary.
        /// An empty list sums to zero, so every total, the bill value and the roundoff come out as
        /// 0.
        /// </summary>
        public XElement GetSummaryDataXElementForSalesInvoicesMultiple(List<ProductionSalesBodyData> filterList)
        {
            // Rounds the net total to a whole amount, with halves going up in size. For example,
            // nets of 100.40 and 200.25 sum to 300.65, which becomes 301, and a total of 300.50
            // becomes 301 rather than 300.
            decimal _bill_Value = decimal.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            // The roundoff is signed and is taken against a fresh sum of Net. With the 300.65
            // example it is 0.35; a total of 300.40 rounds to 300 and gives -0.40. This keeps Net
            // plus Roundoff equal to BillValue in the output.
            decimal _roundoff_Value = _bill_Value - filterList.Sum(x => x.Net);
            XElement _summaryData = new XElement("Summary");
            // Payment is written as 0 and Balance as the full bill value, so the whole bill is
            // left outstanding. ServiceTax, AddlVAT, Charges, Deductions and the bill-level
            // discount fields are fixed at zero rather than summed.
            XElement _summary = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                new XAttribute("AddlDisc", filterList.Sum(x => x.AddlDisc)),
                new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc)),
                new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                new XAttribute("ServiceTax", 0),
                new XAttribute("BED", filterList.Sum(x => x.BED)),
                new XAttribute("EdCess", filterList.Sum(x => x.EdCess)),
                new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                new XAttribute("CST", filterList.Sum(x => x.CST)),
                new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                new XAttribute("AddlVAT", 0),
                new XAttribute("Net", filterList.Sum(x => x.Net)),
                new XAttribute("Charges", 0),
                new XAttribute("Deductions", 0),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _roundoff_Value),
                new XAttribute("BillValue", _bill_Value),
                new XAttribute("Adjusted", 0),
                //Credit Sales
                new XAttribute("Payment", 0),
                new XAttribute("Balance", _bill_Value),
                new XAttribute("BillDiscRate", 0),
                new XAttribute("BillDisc", 0),
                new XAttribute("TDS", 0),
                new XAttribute("OtherCosts", 0));
            _summaryData.Add(_summary);
            return _summaryData;
        }

        /// <summary>
        /// Writes one BodyTaxAccountsData element per accepted row, carrying the VAT, CST, BED,
        /// EdCess and SHEdCess account ids of that row. The service tax account is always 0.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(List<ProductionSalesBodyData> filterList)
        {
            XElement _bodyTaxAccountsData = new XElement("BodyTaxAccounts");
            // Row numbers are 1-based and rise once per item in filterList, whether or not the row
            // is written.
            int _rowIndex = 0;
            foreach (var item in filterList)
            {
                _rowIndex += 1;
                // The bound is _bodyDataSource.Count, not the size of filterList, and the test is
                // strictly less-than. With a count of 3, rows 1 and 2 are written, and row 3 and
                // any later rows are left out.
                if (_rowIndex < _bodyDataSource.Count)
                {
                    XElement _btaData = new XElement("BodyTaxAccountsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", _rowIndex),
                           new XAttribute("VATAccountId", item.VATAccountId),
                           new XAttribute("CSTAccountId", item.CSTAccountId),
                           new XAttribute("STAccountId", 0),
                           new XAttribute("BEDAccountId", item.BEDAccountId),
                           new XAttribute("EdCessAccountId", item.EdCessAccountId),
                           new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId));
                    _bodyTaxAccountsData.Add(_btaData);
                }
            }
            return _bodyTaxAccountsData;
        }

        #endregion Multiple Sales Order

        #region Header

        /// <summary>
        /// Builds the single HeaderData element. Dates, party, agent, transporter, voucher type,
        /// executive and the reference, LR and transport text come from the given row. Branch,
        /// location, accounts, tax settings, currency and storage bin come from _headerData.
        /// </summary>
        public XElement GetHeaderDataXElementForSaleOrderImport(ProductionSalesBodyData data)
        {
            XElement _header = new XElement("Header");
            // OrderVNoId carries _headerData.Inclusive converted with Convert.ToInt32 instead of a
            // voucher number. BRSStatus is empty, and BRSClearDate takes the default date held on
            // the login session. Warehouse, department, division, project, cost and area ids are
            // fixed at 0.
            XElement _headerData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("Date", data.DateAsyyyyMMdd),
                new XAttribute("DueDate", data.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", this._headerData.Branch.Id), new XAttribute("LocationId", this._headerData.Location.Id),
                new XAttribute("WarehouseId", 0), new XAttribute("AccountId", data.Party.Id),
                new XAttribute("ContraAccountId", this._headerData.ContraAccount.Id), new XAttribute("VATAccountId", this._headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id), new XAttribute("TaxTypeId", this._headerData.TaxType.Id),
                new XAttribute("PriceListId", this._headerData.PriceList.Id),
                new XAttribute("AgentId", data.Agent.Id),
                new XAttribute("TransporterId", data.Transporter.Id),
                new XAttribute("VoucherTypeId", data.VoucherType.Id), new XAttribute("ExecutiveId", data.Executive.Id),
                new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0), new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(this._headerData.Inclusive)), new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", data.RefBillNo), new XAttribute("RefBillDate", data.RefBillDateAsString),
                new XAttribute("LRNo", data.LRNo), new XAttribute("LRDate", data.LRDateAsString), new XAttribute("Remarks", data.Remarks),
                new XAttribute("CSTAccountId", this._headerData.CSTAccount.Id), new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0), new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", data.Broker), new XAttribute("Waybill", data.Waybill), new XAttribute("Vehicle", data.Vehicle), new XAttribute("Driver", data.Driver),
                new XAttribute("CurrencyId", this._headerData.Currency.Id), new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                new XAttribute("BinId", this._headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate));
            _header.Add(_headerData);
            return _header;
        }

        #endregion Header

        #region Products

        /// <summary>
        /// Emits one ProductsData element per row, in list order, with quantities, rates,
        /// discounts, taxes and dimension ids taken from the row. Location and bin come from
        /// _headerData for every row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSaleOrderMultiple(List<ProductionSalesBodyData> filterList)
        {
            XElement _products = new XElement("Products");
            // The 1-based counter drives both the RNo attribute and the RNo stored back on the
            // item.
            int _rowIndex = 0;
            foreach (var item in filterList)
            {
                _rowIndex += 1;
                // This writes to the caller's objects, so after the call each item's RNo matches
                // its XML row. Calling the method again on a reordered or filtered list renumbers
                // the rows.
                item.RNo = _rowIndex;
                // ServiceTaxRate and ServiceTax are filled from EDMRate and EDM. DueDate and Date1
                // to Date3 are today's local date as yyyy-MM-dd at build time, not dates from the
                // row, and the narrations are empty.
                XElement _productsData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", _rowIndex),
                     new XAttribute("PendingId", item.PendingId),
                    new XAttribute("ProductId", item.Product.Id), new XAttribute("ContraAccountId", item.ContraAccount.Id), new XAttribute("UnitId", item.Unit.Id),
                    new XAttribute("Qty", item.Qty), new XAttribute("CF", item.CF), new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", item.MRP) /*MRP IS ItemCode In Sql Table*/, new XAttribute("MRPAmount", item.MRPAmount),
                    new XAttribute("Rate", item.Rate), new XAttribute("Gross", item.Gross),
                    new XAttribute("DiscRate", item.DiscRate), new XAttribute("Disc", item.Disc), new XAttribute("AddlDiscRate", item.AddlDiscRate), new XAttribute("AddlDisc", item.AddlDisc),
                    new XAttribute("GrossMinusDisc", item.GrossMinusDisc), new XAttribute("AssVal", item.AssVal),
                    new XAttribute("ServiceTaxRate", item.EDMRate), new XAttribute("ServiceTax", item.EDM), new XAttribute("BEDRate", item.BEDRate), new XAttribute("BED", item.BED),
                    new XAttribute("EdCessRate", item.EdCessRate), new XAttribute("EdCess", item.EdCess),
                    new XAttribute("SHEdCessRate", item.SHEdCessRate), new XAttribute("SHEdCess", item.SHEdCess), new XAttribute("CSTRate", item.CSTRate), new XAttribute("CST", item.CST),
                    new XAttribute("VATRate", item.VATRate), new XAttribute("VAT", item.VAT), new XAttribute("Net", item.Net),
                    new XAttribute("LocationId", _headerData.Location.Id), new XAttribute("WarehouseId", 0), new XAttribute("AgentId", item.Agent.Id), new XAttribute("TransporterId", item.Transporter.Id),
                    new XAttribute("ExecutiveId", item.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", _headerData.StorageBin.Id), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo", item.LineInfo),
                    new XAttribute("SizeId", item.Size.Id), new XAttribute("ColorId", item.Color.Id),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Narration1", string.Empty), new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3", string.Empty), new XAttribute("Narration4", string.Empty), new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", item.CustomsDutyRate), new XAttribute("CustomsDuty", item.CustomsDuty), new XAttribute("AddlDutyRate", item.AddlDutyRate), new XAttribute("AddlDuty", item.AddlDuty),
                    new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", 0), new XAttribute("SDiscRate", 0), new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));
                _products.Add(_productsData);
            }
            return _products;
        }

        #endregion Products

        #region Pending Balance

        /// <summary>
        /// Emits one PendingData element per row, recording QtyInBase of each product as the
        /// pending value under the given pending type, whose enum value is written as an int. An
        /// empty list gives an empty Pending element, and _pendingId is not touched.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSaleOrderMultiple(List<ProductionSalesBodyData> filterList, TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement _pending = new XElement("Pending");
            int _rowIndex = 0;
            foreach (var item in filterList)
            {
                _rowIndex += 1;
                // _pendingId is a class field that is incremented before use, so ids continue from
                // its last value across calls. If it stands at 10, three rows get 11, 12 and 13
                // and the field is left at 13.
                _pendingId += 1;
                // Every row uses the party of the first row as PendingBaseId, even if later rows
                // have a different party. The branch comes from _headerData.
                XElement _pendingData = new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", _pendingId), new XAttribute("RNo", _rowIndex),
                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)), new XAttribute("PendingBranchId", _headerData.Branch.Id), new XAttribute("PendingBaseId", filterList[0].Party.Id),
                    new XAttribute("PendingItemId", item.Product.Id), new XAttribute("PendingValue", item.QtyInBase), new XAttribute("PendingToBranchId", 0));
                _pending.Add(_pendingData);
            }
            return _pending;
        }

        #endregion Pending Balance

        #region Collection

        /// <summary>
        /// Builds one CollectionData element in which every amount and account id is 0 and every
        /// text field is empty, except for two fields.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement _collection = new XElement("Collection");
            // MobileNo is filled from _headerData.RemovelTime. DOB is the current local time,
            // which XAttribute writes as an XML dateTime string.
            XElement _collectionData = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", 0), new XAttribute("CardAccountId", 0), new XAttribute("VATAccountId", 0), new XAttribute("RoundoffAccountId", 0),
                new XAttribute("Cash", 0), new XAttribute("Card", 0), new XAttribute("Roundoff", 0), new XAttribute("AfterRoundoff", 0),
                new XAttribute("BillDiscount", 0), new XAttribute("BillValue", 0),
                new XAttribute("Refund", 0),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("InstrumentDetails", string.Empty),
                new XAttribute("Customer", string.Empty), new XAttribute("MobileNo", _headerData.RemovelTime), new XAttribute("Email", string.Empty), new XAttribute("DOB", DateTime.Now),
                new XAttribute("CreditVoucherAmount", 0), new XAttribute("ExchangeAmount", 0), new XAttribute("RedimValue", 0),
                new XAttribute("LoyalityAccId", 0), new XAttribute("CouponAccId", 0), new XAttribute("CouponsAmount", 0));
            _collection.Add(_collectionData);
            return _collection;
        }

        #endregion Collection
    }
}
