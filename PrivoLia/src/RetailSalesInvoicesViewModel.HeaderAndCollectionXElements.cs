/*
 * Builds the XML fragments that describe a retail sales invoice from this view model's state. The
 * fragments are a sale header, a payment collection record, an alternative header for
 * point-of-sale returns, and a products list with one element per body row. Each builder reads
 * _menuItemId, _transId, _headerData and _summaryData, and the products builder also walks
 * _bodyDataSource. Each returns a new wrapper element holding its data elements. The header and
 * collection builders change no state and can be called in any order. The products builder
 * rewrites each body row's RNo as it runs.
 */
using TalleTor;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;


namespace PrivoLia
{
    public partial class RetailSalesInvoicesViewModel
    {

        #region RetailSalesInvoices_ToGetXml
        /// <summary>
        /// Returns a Header element wrapping a single HeaderData element whose attributes hold the
        /// sale's dates, branch, ledger accounts, payment split, customer details and summary
        /// totals; the attribute set is fixed, so every call yields the same attribute names in the
        /// same order.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The wrapper is created first and the populated HeaderData element is added to it
            // just before returning, so callers always receive exactly one child.
            var update = new XElement("Header");

            // Several attributes are filled from differently named fields, for example
            // DepartmentId from _summaryData.WholeSaleBill, ProjectId from _headerData.Scheme.Id,
            // OrderVNoId from _summaryData.Inclusive, LRDate from MarriageAnniversaryAsString and
            // Broker from Address1. Changing a name or its source moves data into another slot of
            // the output. A null object anywhere along a property path throws
            // NullReferenceException. A null value passed to XAttribute throws
            // ArgumentNullException. Non-string values are written with XML's culture-independent
            // formatting.
            var headerTable = new XElement("HeaderData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("Date", _headerData.DateAsString),
                                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                        new XAttribute("LocationId", _headerData.Location.Id),
                                        new XAttribute("WarehouseId", 0),
                                        new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                                        new XAttribute("ContraAccountId", _headerData.SalesAccount.BaseData.Id),
                                        new XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                        new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                        new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                                        new XAttribute("Cash", _summaryData.Cash),
                                        new XAttribute("Card", _summaryData.Card),
                                        new XAttribute("Roundoff", _summaryData.Roundoff),
                                        new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
                                        new XAttribute("BillDiscount", _summaryData.BillDisc),
                                        new XAttribute("BillValue", _summaryData.BillValue),
                                        new XAttribute("Refund", _summaryData.Refund),
                                        new XAttribute("TaxTypeId", 0),
                                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                                        new XAttribute("AgentId", 0),
                                        new XAttribute("TransporterId", 0),
                                        new XAttribute("VoucherTypeId", 0),
                                        new XAttribute("ExecutiveId", 0),
                                        new XAttribute("DepartmentId", _summaryData.WholeSaleBill),
                                        new XAttribute("DivisionId", 0),
                                        new XAttribute("ProjectId", _headerData.Scheme.Id),
                                        new XAttribute("ProfitCentreId", 0),
                                        new XAttribute("CostCentreId", 0),
                                        new XAttribute("AreaId", 0),
                                        new XAttribute("BeatId", 0),
                                        new XAttribute("RouteId", 0),
                                        new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                                        new XAttribute("MRVNoId", _headerData.MrVNo),
                                        new XAttribute("RefBillNo", _headerData.RefBillNo),
                                        new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                        new XAttribute("LRNo", string.Empty),
                                        new XAttribute("LRDate", _headerData.MarriageAnniversaryAsString),
                                        new XAttribute("Customer", _headerData.Customer),
                                        new XAttribute("MobileNo", _headerData.MobileNo),
                                        new XAttribute("Email", _headerData.Email),
                                        new XAttribute("DOB", _headerData.DOBAsString),
                                        new XAttribute("Remarks", _headerData.Remarks),
                                        new XAttribute("BillNo", string.Empty),
                                        new XAttribute("InstrumentNo", _headerData.InstNo),
                                        new XAttribute("InstrumentDetails", _headerData.InstDetails),
                                        new XAttribute("CSTAccountId", _headerData.CSTAccount.BaseData.Id),
                                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                        new XAttribute("ServiceTaxAccountId", 0),
                                        new XAttribute("BEDAccountId", 0),
                                        new XAttribute("EdCessAccountId", _summaryData.CreditBill),
                                        new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                                        new XAttribute("Broker", _headerData.Address1),
                                        new XAttribute("Waybill", string.Empty),
                                        new XAttribute("Vehicle", string.Empty),
                                        new XAttribute("Driver", string.Empty),
                                        new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),
                                        new XAttribute("RedimValue", _summaryData.RedimValue),
                                        new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
                                        new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
                                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                                        new XAttribute("ExchangeRateTypeId", 0),
                                        new XAttribute("ExchangeRate", 1),
                                        new XAttribute("BinId", _headerData.StorageBin.Id),

                                        new XAttribute("CouponAccId", 0),
                                        new XAttribute("CouponsAmount", 0),
                                        new XAttribute("BRSStatus", string.Empty),
                                        new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                            );
            // Attaching the data element to the wrapper is the only mutation here; neither
            // _headerData nor _summaryData is touched.
            update.Add(headerTable);
            // A new element tree is built on every call, so changing a returned element does not
            // affect later calls.
            return update;
        }

        /// <summary>
        /// Returns a Collection element wrapping one CollectionData element that repeats the
        /// payment-related subset of the header: cash and card accounts and amounts, round-off,
        /// bill totals, customer contact fields and voucher, loyalty and exchange amounts.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            // As with the header, the wrapper holds exactly one data child.
            var update = new XElement("Collection");

            // These attributes come from the same header and summary fields as the matching header
            // attributes, so a change to a source field shows up in both fragments. Coupon account
            // and amount are fixed at 0, and BillNo is always empty. A null contact string such as
            // Customer or Email makes the XAttribute constructor throw.
            var collectionTable = new XElement("CollectionData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                        new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                                        new XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                        new XAttribute("Cash", _summaryData.Cash),
                                        new XAttribute("Card", _summaryData.Card),
                                        new XAttribute("Roundoff", _summaryData.Roundoff),
                                        new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
                                        new XAttribute("BillDiscount", _summaryData.BillDisc),
                                        new XAttribute("BillValue", _summaryData.BillValue),
                                        new XAttribute("Refund", _summaryData.Refund),
                                        new XAttribute("Customer", _headerData.Customer),
                                        new XAttribute("MobileNo", _headerData.MobileNo),
                                        new XAttribute("Email", _headerData.Email),
                                        new XAttribute("DOB", _headerData.DOBAsString),
                                        new XAttribute("Remarks", _headerData.Remarks),
                                        new XAttribute("BillNo", string.Empty),
                                        new XAttribute("InstrumentNo", _headerData.InstNo),
                                        new XAttribute("InstrumentDetails", _headerData.InstDetails),
                                        new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),
                                        new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
                                        new XAttribute("RedimValue", _summaryData.RedimValue),
                                        new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
                                        new XAttribute("CouponsAmount", 0),
                                        new XAttribute("CouponAccId", 0)
                            );
            // The wrapper is filled only after every attribute value has been read, so an
            // exception in any source property leaves no partial element behind.
            update.Add(collectionTable);
            // The result depends only on the current field values, so calling it twice with no
            // changes in between gives equivalent trees.
            return update;
        }

        /// <summary>
        /// Returns a POSReturnHeader element wrapping a POSReturnHeaderData element; its attribute
        /// names largely follow the sale header, but several slots carry different values.
        /// </summary>
        public XElement GetHeaderDataXElementForPOSReturns()
        {
            // The element names differ from the sale header, so this fragment can be told apart
            // from a Header fragment by name alone.
            var update = new XElement("POSReturnHeader");

            // Compared with the sale header, TransporterId repeats CashAccount.Id, AreaId carries
            // _summaryData.AgainstInvNo converted to an integer, and BEDAccountId carries
            // _summaryData.AmountReturn. LRDate is today's date rather than a header field, and
            // Broker is empty. Convert.ToInt32 throws FormatException on a non-numeric string; a
            // null string gives 0. DueDate and LRDate each call DateTime.Now separately, so a call
            // made exactly at midnight can give them different days.
            var posReturnHeaderTable = new XElement("POSReturnHeaderData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("Date", _headerData.DateAsString),
                                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                        new XAttribute("LocationId", _headerData.Location.Id),
                                        new XAttribute("WarehouseId", 0),

                                        new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                                        new XAttribute("ContraAccountId", _headerData.SalesAccount.BaseData.Id),
                                        new XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                        new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                        new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                                        new XAttribute("Cash", _summaryData.Cash),
                                        new XAttribute("Card", _summaryData.Card),
                                        new XAttribute("Roundoff", _summaryData.Roundoff),
                                        new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
                                        new XAttribute("BillDiscount", _summaryData.BillDisc),
                                        new XAttribute("BillValue", _summaryData.BillValue),
                                        new XAttribute("Refund", _summaryData.Refund),
                                        new XAttribute("TaxTypeId", 0),
                                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                                        new XAttribute("AgentId", 0),
                                        new XAttribute("TransporterId", _headerData.CashAccount.Id),
                                        new XAttribute("VoucherTypeId", 0),
                                        new XAttribute("ExecutiveId", 0),
                                        new XAttribute("DepartmentId", 0),
                                        new XAttribute("DivisionId", 0),
                                        new XAttribute("ProjectId", 0),
                                        new XAttribute("ProfitCentreId", 0),
                                        new XAttribute("CostCentreId", 0),
                                        new XAttribute("AreaId", Convert.ToInt32(_summaryData.AgainstInvNo)),
                                        new XAttribute("BeatId", 0),
                                        new XAttribute("RouteId", 0),
                                        new XAttribute("OrderVNoId", 0),
                                        new XAttribute("MRVNoId", 0),
                                        new XAttribute("RefBillNo", _headerData.RefBillNo),
                                        new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                        new XAttribute("LRNo", string.Empty),
                                        new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Customer", _headerData.Customer),
                                        new XAttribute("MobileNo", _headerData.MobileNo),
                                        new XAttribute("Email", _headerData.Email),
                                        new XAttribute("DOB", _headerData.DOBAsString),
                                        new XAttribute("Remarks", _headerData.Remarks),
                                        new XAttribute("BillNo", string.Empty),
                                        new XAttribute("InstrumentNo", _headerData.InstNo),
                                        new XAttribute("InstrumentDetails", _headerData.InstDetails),

                                        new XAttribute("CSTAccountId", _headerData.CSTAccount.BaseData.Id),
                                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                        new XAttribute("ServiceTaxAccountId", 0),
                                        new XAttribute("BEDAccountId", _summaryData.AmountReturn),
                                        new XAttribute("EdCessAccountId", 0),
                                        new XAttribute("SHEdCessAccountId", 0),
                                        new XAttribute("Broker", string.Empty),
                                        new XAttribute("Waybill", string.Empty),
                                        new XAttribute("Vehicle", string.Empty),
                                        new XAttribute("Driver", string.Empty),
                                        new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),
                                        new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
                                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                                        new XAttribute("ExchangeRateTypeId", 0),
                                        new XAttribute("ExchangeRate", 1),
                                        new XAttribute("BinId", _headerData.StorageBin.Id),

                                        new XAttribute("BRSStatus", string.Empty),
                                        new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                                );

            // Like the other header builders, this only attaches the populated child and leaves
            // view model state unchanged.
            update.Add(posReturnHeaderTable);
            // The caller decides whether to send this header or GetHeaderDataXElement's; nothing
            // here checks which kind of transaction is active.
            return update;
        }

        /// <summary>
        /// Returns a Products element with one ProductsData child per item in _bodyDataSource, in
        /// enumeration order, and renumbers each row's RNo to its 1-based position as a side
        /// effect. An empty source yields a Products element with no children.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            // The wrapper exists before the loop, so it is returned even when there are no rows.
            var update = new XElement("Products");
            // i supplies the RNo attribute and advances once per processed row.
            int i = 0;
            // j advances in step with i, so the two hold the same value at each row.
            int j = 0;
            // The loop variable is typed as RetailSalesInvoicesBodyData, so each item is cast to
            // it; an item of another type throws InvalidCastException.
            foreach (RetailSalesInvoicesBodyData data_row in _bodyDataSource)
            {

                // i starts at 0 and grows by one per iteration, so on the k-th row it is k-1
                // before this test. The test therefore holds for every row of a collection whose
                // count does not change during the loop.
                if (i < _bodyDataSource.Count)
                {
                    // The counters are bumped before the row is used, which is what makes
                    // numbering start at 1 rather than 0.
                    i = i + 1;
                    // Because j always equals i after this line, RNo and RefRowNo in the output
                    // end up identical.
                    j = j + 1;
                    // Writing RNo back into the row changes the view model's data, not just the
                    // XML. For example, rows previously numbered 4, 7 and 9 become 1, 2 and 3
                    // after this call. Setting a property on an item does not change the
                    // collection itself, so enumeration is not disturbed.
                    data_row.RNo = j;
                    // RefRowNo reads data_row.RNo after the assignment above, so it always equals
                    // the new position. Several slots carry values from differently named row
                    // fields: AddlDiscRate from Margin, AddlDisc from PurchaseRate, ServiceTax
                    // from AddlComm, BEDRate and BED from STRate and ST, AgentId from
                    // RefProductRNo, TransporterId from Scheme.Id, ProjectId from SchemeType.Id,
                    // and AddlDutyRate and AddlDuty from AddlCommissionRate and BillDiscAfterNet.
                    // Barcode fills both LineInfo and Barcode. A null Size, Color or other lookup
                    // object on any row throws and aborts the whole list.
                    var productDataTable = new XElement("ProductsData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", i),
                                            new XAttribute("PendingId", 0),
                                            new XAttribute("ProductId", data_row.Product.BaseData.Id),
                                            new XAttribute("ContraAccountId", data_row.SalesAccount.BaseData.Id),
                                            new XAttribute("UnitId", data_row.Product.BaseUnit.Id),
                                            new XAttribute("CF", 1),
                                            new XAttribute("Qty", data_row.Qty),
                                            new XAttribute("FreeUnitId", 0),
                                            new XAttribute("FreeCF", 0),
                                            new XAttribute("FreeQty", 0),
                                            new XAttribute("MRP", data_row.MRP),
                                            new XAttribute("MRPAmount", data_row.MRPAmount),
                                            new XAttribute("Rate", data_row.Rate),
                                            new XAttribute("Gross", data_row.Gross),
                                            new XAttribute("DiscRate", data_row.DiscRate),
                                            new XAttribute("Disc", data_row.Disc),
                                            new XAttribute("AddlDiscRate", data_row.Margin),
                                            new XAttribute("AddlDisc", data_row.PurchaseRate),
                                            new XAttribute("GrossMinusDisc", data_row.GMD),
                                            new XAttribute("AssVal", data_row.AssVal),
                                            new XAttribute("ServiceTaxRate", 0.00),
                                            new XAttribute("ServiceTax", data_row.AddlComm),
                                            new XAttribute("BEDRate", data_row.STRate),
                                            new XAttribute("BED", data_row.ST),
                                            new XAttribute("EdCessRate", 0.00),
                                            new XAttribute("EdCess", 0.00),
                                            new XAttribute("SHEdCessRate", 0.00),
                                            new XAttribute("SHEdCess", 0.00),
                                            new XAttribute("CSTRate", data_row.CSTRate),
                                            new XAttribute("CST", data_row.CST),
                                            new XAttribute("VATRate", data_row.VATRate),
                                            new XAttribute("VAT", data_row.VAT),
                                            new XAttribute("Net", data_row.Net),
                                            new XAttribute("LocationId", _headerData.Location.Id),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AgentId", data_row.RefProductRNo),
                                            new XAttribute("TransporterId", data_row.Scheme.Id),
                                            new XAttribute("ExecutiveId", data_row.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", data_row.SchemeType.Id),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", 0),
                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                            new XAttribute("AreaId", 0),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", 0),
                                            new XAttribute("LineInfo", data_row.Barcode),
                                            new XAttribute("Barcode", data_row.Barcode),
                                            new XAttribute("BatchId", 0),
                                            new XAttribute("SizeId", data_row.Size.Id),
                                            new XAttribute("ColorId", data_row.Color.Id),
                                            new XAttribute("BrandId", data_row.ProductBrand.Id),
                                            new XAttribute("CategoryId", data_row.ProductCategory.Id),
                                            new XAttribute("SubCategoryId", data_row.ProductSubCategory.Id),
                                            new XAttribute("TypeId", data_row.ProductType.Id),
                                            new XAttribute("SubTypeId", data_row.ProductSubType.Id),
                                            new XAttribute("StyleId", data_row.ProductStyle.Id),
                                            new XAttribute("VariantId", data_row.ProductVariant.Id),
                                            new XAttribute("RefRowNo", data_row.RNo),

                                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Narration1", string.Empty),
                                            new XAttribute("Narration2", string.Empty),
                                            new XAttribute("Narration3", string.Empty),
                                            new XAttribute("Narration4", string.Empty),
                                            new XAttribute("Narration5", string.Empty),
                                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("CustomsDutyRate", decimal.Zero),
                                            new XAttribute("CustomsDuty", decimal.Zero),
                                            new XAttribute("AddlDutyRate", data_row.AddlCommissionRate),
                                            new XAttribute("AddlDuty", data_row.BillDiscAfterNet),
                                            new XAttribute("PartNo2", string.Empty),
                                            new XAttribute("MarginRate", decimal.Zero),
                                            new XAttribute("SDiscRate", decimal.Zero),
                                            new XAttribute("RackId", 0),
                                            new XAttribute("StyleNo", string.Empty),

                                            new XAttribute("UPLUG", 0)
                                        );
                    // Rows are appended in enumeration order, so the child order matches the body
                    // collection's current order and the RNo sequence.
                    update.Add(productDataTable);
                }
            }

            // If an exception is thrown partway through, no element is returned, but rows already
            // visited keep their new RNo values.
            return update;
        }
        #endregion


    }
}
