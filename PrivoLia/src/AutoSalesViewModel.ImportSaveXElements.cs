/*
 * Builds the LINQ to XML fragments used to save imported auto-sales rows: a Header element, a
 * Products element with one row per item, Pending and PendingSetoff elements, a Summary with
 * totals and roundoff, and a balance Pending element. Every builder stamps its rows with the
 * shared _menuItemId and _transId fields, and most pull branch, location, bin or account ids from
 * _headerData. Row builders number rows from 1 in list order, and the products builder writes that
 * number back into each item's RNo. The two pending builders advance the shared _pendingId
 * counter, so the order in which they are called decides which ids their rows receive.
 */
using TalleTor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AutoSalesViewModel
    {
        /// <summary>
        /// Returns a Header element holding exactly one HeaderData child. Per-document values such
        /// as dates, party, agent, transporter, voucher type and reference fields come from the
        /// data argument. Branch, location, contra and roundoff accounts, price list, tax class,
        /// currency and bin come from _headerData. Attributes this import does not capture are
        /// written as a fixed 0 or an empty string.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(AutoSalesBodyData data)
        {
            XElement _header = new XElement("Header");
            // Dates are written from the item's preformatted string properties, not from DateTime
            // values. ProjectId is taken from data.Reason.Id. OrderVNoId holds
            // _headerData.Inclusive passed through Convert.ToInt32. BRSClearDate is filled from
            // the session default date in TalleTor.Constants.LoginUserSession.
            XElement _data = new XElement("HeaderData"
                                            , new XAttribute("MenuItemId", _menuItemId)
                                            , new XAttribute("TransId", _transId)
                                            , new XAttribute("Date", data.DateAsString)
                                            , new XAttribute("DueDate", data.DueDateAsString)
                                            , new XAttribute("BranchId", _headerData.Branch.BaseData.Id)
                                            , new XAttribute("LocationId", _headerData.Location.Id)
                                            , new XAttribute("WarehouseId", 0)
                                            , new XAttribute("AccountId", data.Party.BaseData.Id)
                                            , new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id)
                                            , new XAttribute("VATAccountId", 0)
                                            , new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id)
                                            , new XAttribute("TaxTypeId", 0)
                                            , new XAttribute("PriceListId", _headerData.PriceList.Id)
                                            , new XAttribute("AgentId", data.Agent.Id)
                                            , new XAttribute("TransporterId", data.Transporter.Id)
                                            , new XAttribute("VoucherTypeId", data.VoucherType.Id)
                                            , new XAttribute("ExecutiveId", data.Executive.Id)
                                            , new XAttribute("DepartmentId", 0)
                                            , new XAttribute("DivisionId", data.Division.Id)
                                            , new XAttribute("ProjectId", data.Reason.Id)
                                            , new XAttribute("ProfitCentreId", 0)
                                            , new XAttribute("CostCentreId", data.CostCentre.Id)
                                            , new XAttribute("AreaId", 0)
                                            , new XAttribute("BeatId", 0)
                                            , new XAttribute("RouteId", 0)
                                            , new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive))
                                            , new XAttribute("MRVNoId", 0)
                                            , new XAttribute("RefBillNo", data.RefBillNo)
                                            , new XAttribute("RefBillDate", data.RefBillDateAsString)
                                            , new XAttribute("LRNo", data.LRNo)
                                            , new XAttribute("LRDate", data.LRDateAsString)
                                            , new XAttribute("Remarks", data.Remarks)
                                            , new XAttribute("CSTAccountId", 0)
                                            , new XAttribute("TaxClassId", _headerData.TaxClass.Id)
                                            , new XAttribute("ServiceTaxAccountId", 0)
                                            , new XAttribute("BEDAccountId", 0)
                                            , new XAttribute("EdCessAccountId", 0)
                                            , new XAttribute("SHEdCessAccountId", 0)
                                            , new XAttribute("Broker", data.Broker)
                                            , new XAttribute("Waybill", data.Waybill)
                                            , new XAttribute("Vehicle", data.Vehicle)
                                            , new XAttribute("Driver", data.Driver)
                                            , new XAttribute("CurrencyId", _headerData.Currency.Id)
                                            , new XAttribute("ExchangeRateTypeId", 0)
                                            , new XAttribute("ExchangeRate", 0)
                                            , new XAttribute("BinId", _headerData.StorageBin.Id)
                                            , new XAttribute("BRSStatus", string.Empty)
                                            , new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                                            );
            // The header carries only this single HeaderData child, whatever the number of body
            // rows.
            _header.Add(_data);

            return _header;
        }

        /// <summary>
        /// Emits one ProductsData row per item, in list order. A null or empty list is not an
        /// error: it returns an empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<AutoSalesBodyData> filterList)
        {
            XElement _products = new XElement("Products");
            // The row counter is local, so every call restarts numbering at 1.
            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (AutoSalesBodyData bodyData in filterList)
                {
                    // Incremented before use, so three items get RNo 1, 2 and 3.
                    rno = rno + 1;
                    // This mutates the caller's item. After this call each item's RNo matches the
                    // RNo written into its ProductsData row.
                    bodyData.RNo = rno;
                    // ProductId comes from VehicleModel.Id, AreaId from VehicleType.Id, and
                    // EdCessRate/EdCess from CessRate/Cess. LocationId and BinId come from
                    // _headerData, so every row shares them. DueDate and Date1 to Date3 are
                    // today's date from the local clock, formatted as yyyy-MM-dd. The customs,
                    // additional duty, margin and SDisc fields are written as the string form of
                    // 0.0.
                    XElement _productsData = new XElement("ProductsData"
                                                        , new XAttribute("MenuItemId", _menuItemId)
                                                        , new XAttribute("TransId", _transId)
                                                        , new XAttribute("RNo", rno)
                                                        , new XAttribute("PendingId", bodyData.PendingId)
                                                        , new XAttribute("ProductId", bodyData.VehicleModel.Id)
                                                        , new XAttribute("ContraAccountId", bodyData.ContraAccount.BaseData.Id)
                                                        , new XAttribute("UnitId", bodyData.Unit.Id)
                                                        , new XAttribute("Qty", bodyData.Qty)
                                                        , new XAttribute("CF", bodyData.CF)
                                                        , new XAttribute("FreeUnitId", 0)
                                                        , new XAttribute("FreeCF", 0)
                                                        , new XAttribute("FreeQty", 0)
                                                        , new XAttribute("MRP", bodyData.MRP)
                                                        , new XAttribute("MRPAmount", 0)
                                                        , new XAttribute("Rate", bodyData.Rate)
                                                        , new XAttribute("Gross", bodyData.Gross)
                                                        , new XAttribute("DiscRate", bodyData.DiscRate)
                                                        , new XAttribute("Disc", bodyData.Disc)
                                                        , new XAttribute("AddlDiscRate", 0)
                                                        , new XAttribute("AddlDisc", 0)
                                                        , new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc)
                                                        , new XAttribute("AssVal", bodyData.AssVal)
                                                        , new XAttribute("ServiceTaxRate", 0)
                                                        , new XAttribute("ServiceTax", 0)
                                                        , new XAttribute("BEDRate", 0.00)
                                                        , new XAttribute("BED", 0.00)
                                                        , new XAttribute("EdCessRate", bodyData.CessRate)
                                                        , new XAttribute("EdCess", bodyData.Cess)
                                                        , new XAttribute("SHEdCessRate", 0)
                                                        , new XAttribute("SHEdCess", 0)
                                                        , new XAttribute("CSTRate", bodyData.CSTRate)
                                                        , new XAttribute("CST", bodyData.CST)
                                                        , new XAttribute("VATRate", bodyData.VATRate)
                                                        , new XAttribute("VAT", bodyData.VAT)
                                                        , new XAttribute("Net", bodyData.Net)
                                                        , new XAttribute("LocationId", _headerData.Location.Id)
                                                        , new XAttribute("WarehouseId", 0)
                                                        , new XAttribute("AgentId", bodyData.Agent.Id)
                                                        , new XAttribute("TransporterId", bodyData.Transporter.Id)
                                                        , new XAttribute("ExecutiveId", bodyData.Executive.Id)
                                                        , new XAttribute("DepartmentId", 0)
                                                        , new XAttribute("DivisionId", 0)
                                                        , new XAttribute("ProjectId", 0)
                                                        , new XAttribute("ProfitCentreId", 0)
                                                        , new XAttribute("CostCentreId", 0)
                                                        , new XAttribute("BinId", _headerData.StorageBin.Id)
                                                        , new XAttribute("AreaId", bodyData.VehicleType.Id)
                                                        , new XAttribute("BeatId", 0)
                                                        , new XAttribute("RouteId", 0)
                                                        , new XAttribute("LineInfo", bodyData.LineInfo)
                                                        , new XAttribute("SizeId", bodyData.Size.Id)
                                                        , new XAttribute("ColorId", bodyData.Color.Id)
                                                        , new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                                        , new XAttribute("Narration1", bodyData.Narration)
                                                        , new XAttribute("Narration2", bodyData.Narration2)
                                                        , new XAttribute("Narration3", bodyData.Narration3)
                                                        , new XAttribute("Narration4", string.Empty)
                                                        , new XAttribute("Narration5", string.Empty)
                                                        , new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd"))
                                                        , new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd"))
                                                        , new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd"))
                                                        , new XAttribute("CustomsDutyRate", 0.0.ToString())
                                                        , new XAttribute("CustomsDuty", 0.0.ToString())
                                                        , new XAttribute("AddlDutyRate", 0.0.ToString())
                                                        , new XAttribute("AddlDuty", 0.0.ToString())
                                                        , new XAttribute("TypeId", 0)
                                                        , new XAttribute("SubTypeId", 0)
                                                        , new XAttribute("StyleId", 0)
                                                        , new XAttribute("VariantId", 0)
                                                        , new XAttribute("MarginRate", 0.0.ToString())
                                                        , new XAttribute("SDiscRate", 0.0.ToString())
                                                        , new XAttribute("RackId", 0)
                                                        , new XAttribute("StyleNo", string.Empty)
                                                        , new XAttribute("UPLUG", 0)
                                                        );
                    // Rows are appended in iteration order, so document order matches RNo order.
                    _products.Add(_productsData);
                }
            }
            return _products;
        }

        /// <summary>
        /// Emits one PendingData row per item with the given pending type, converted to its integer
        /// value. There is no null check here: foreach over a null list throws, whereas the
        /// products builder tolerates null. PendingItemId comes from bodyData.Product.Id, while the
        /// products builder uses VehicleModel.Id. PendingValue is the item's QtyInBase.
        /// </summary>
        public XElement GetPendingDataXElementForImportSave(TalleTor.LandevelEnums.PendingType pendingType
                                                            , List<AutoSalesBodyData> filterList
                                                            )
        {
            XElement _pending = new XElement("Pending");
            // RNo restarts at 1 for each call and counts every item, because no items are skipped.
            int rno = 0;
            foreach (AutoSalesBodyData bodyData in filterList)
            {
                rno = rno + 1;
                // The shared counter is advanced before use, so ids continue from its current
                // value. For example, with _pendingId at 10 and two items, the rows get 11 and 12
                // and the field is left at 12 for later builders.
                _pendingId = _pendingId + 1;
                XElement _pendingData = new XElement("PendingData"
                                                    , new XAttribute("MenuItemId", _menuItemId)
                                                    , new XAttribute("TransId", _transId)
                                                    , new XAttribute("PendingId", _pendingId)
                                                    , new XAttribute("RNo", rno)
                                                    , new XAttribute("PendingTypeId", Convert.ToInt32(pendingType))
                                                    , new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id)
                                                    , new XAttribute("PendingBaseId", bodyData.Party.BaseData.Id)
                                                    , new XAttribute("PendingItemId", bodyData.Product.Id)
                                                    , new XAttribute("PendingValue", bodyData.QtyInBase)
                                                    , new XAttribute("PendingToBranchId", 0)
                                                    );
                // Each row's PendingId is unique within the run only as long as every pending
                // builder draws from this same field.
                _pending.Add(_pendingData);
            }
            return _pending;
        }

        /// <summary>
        /// Emits setoff rows that consume previously recorded pending entries, one per qualifying
        /// item. Unlike the pending builders, it does not touch _pendingId: it reuses each item's
        /// own PendingId. A null list throws in the foreach.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<AutoSalesBodyData> filterList)
        {
            XElement _pendingSetOff = new XElement("PendingSetoff");
            // This RNo counts only emitted rows, so it can differ from the item's product RNo.
            int rno = 0;
            foreach (AutoSalesBodyData bodyData in filterList)
            {
                // Items with no pending link or a non-positive base quantity produce no row. For
                // example, items with PendingId 0, 5 and 7 (all with positive QtyInBase) yield two
                // rows: PendingId 5 with RNo 1, and PendingId 7 with RNo 2.
                if (bodyData.PendingId > 0 && bodyData.QtyInBase > 0)
                {
                    rno = rno + 1;
                    XElement _pendingSetOffData = new XElement("PendingSetoffData"
                                                                , new XAttribute("PendingId", bodyData.PendingId)
                                                                , new XAttribute("MenuItemId", _menuItemId)
                                                                , new XAttribute("TransId", _transId)
                                                                , new XAttribute("RNo", rno)
                                                                , new XAttribute("PendingSetoffValue", bodyData.QtyInBase)
                                                                );
                    // An empty PendingSetoff element is returned when no item qualifies.
                    _pendingSetOff.Add(_pendingSetOffData);
                }
            }
            return _pendingSetOff;
        }

        /// <summary>
        /// Produces a single SummaryData row whose amounts are sums over the items. For an empty
        /// list, every sum is 0, so total and roundoff are also 0. A null list throws from Sum
        /// before any XML is built.
        /// </summary>
        public XElement GetSummaryDataXElementForImportSave(List<AutoSalesBodyData> filterList)
        {
            // Rounds the net total to a whole number, with midpoints rounded away from zero. For
            // example, nets of 100.40 and 50.35 sum to 150.75 and round to 151. A sum of 150.50
            // rounds to 151, and -150.50 rounds to -151.
            decimal total = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            // Roundoff is the signed adjustment from the exact sum to the rounded total. In the
            // example above it is 151 - 150.75 = 0.25, and a sum of 150.20 would give -0.20. It is
            // computed the same way whatever _footerData.RoundoffType holds.
            decimal roundoff = total - filterList.Sum(x => x.Net);

            XElement _summary = new XElement("Summary");
            // Net carries the unrounded sum, while BillValue and Balance both carry the rounded
            // total. Balance equals BillValue here because Adjusted and Payment are fixed at 0.
            XElement _summaryData = new XElement("SummaryData"
                                                , new XAttribute("MenuItemId", _menuItemId)
                                                , new XAttribute("TransId", _transId)
                                                , new XAttribute("Qty", filterList.Sum(x => x.Qty))
                                                , new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase))
                                                , new XAttribute("Gross", filterList.Sum(x => x.Gross))
                                                , new XAttribute("Disc", filterList.Sum(x => x.Disc))
                                                , new XAttribute("AddlDisc", 0)
                                                , new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc))
                                                , new XAttribute("AssVal", filterList.Sum(x => x.AssVal))
                                                , new XAttribute("ServiceTax", 0)
                                                , new XAttribute("BED", 0.0)
                                                , new XAttribute("EdCess", 0.0)
                                                , new XAttribute("SHEdCess", 0.0)
                                                , new XAttribute("CST", filterList.Sum(x => x.CST))
                                                , new XAttribute("VAT", filterList.Sum(x => x.VAT))
                                                , new XAttribute("AddlVAT", 0.0)
                                                , new XAttribute("Net", filterList.Sum(x => x.Net))
                                                , new XAttribute("Charges", 0.0)
                                                , new XAttribute("Deductions", 0.0)
                                                , new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id)
                                                , new XAttribute("Roundoff", roundoff)
                                                , new XAttribute("BillValue", total)
                                                , new XAttribute("Adjusted", 0.0)
                                                , new XAttribute("Payment", 0.0)
                                                , new XAttribute("Balance", total)
                                                , new XAttribute("BillDiscRate", 0.0)
                                                , new XAttribute("BillDisc", 0.0)
                                                , new XAttribute("TDS", 0.0)
                                                , new XAttribute("OtherCosts", 0.0)
                                                );
            _summary.Add(_summaryData);
            // The Summary wrapper always holds exactly one SummaryData child.
            return _summary;
        }

        /// <summary>
        /// Adds one outstanding-invoice pending entry for the whole document, keyed to the header
        /// party rather than each row's party. It returns an empty Pending element, and leaves
        /// _pendingId unchanged, when the header party's TypeId equals the Supplier or Weaver type.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<AutoSalesBodyData> filterList)
        {
            // Uses the same element name, Pending, as the per-row pending builder.
            XElement _pending = new XElement("Pending");
            // Both enum values are converted to int before comparison because TypeId is compared
            // against their integer forms through Equals.
            if (_headerData.Party.BaseData.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Supplier)) == false
                && _headerData.Party.BaseData.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Weaver)) == false
                )
            {
                // The pending value is the unrounded net sum, not the summary's rounded BillValue.
                // With nets summing to 150.75, this writes 150.75 while BillValue is 151.
                decimal total = filterList.Sum(x => x.Net);

                // Draws the next id from the shared counter. For example, if the per-row pending
                // builder has just left _pendingId at 12, this entry gets 13.
                _pendingId = _pendingId + 1;
                // RNo is fixed at 1 because there is only ever one balance row. PendingItemId is 0
                // because the entry is not tied to a product.
                XElement _pendingData = new XElement("PendingData"
                                                    , new XAttribute("PendingId", _pendingId)
                                                    , new XAttribute("MenuItemId", _menuItemId)
                                                    , new XAttribute("TransId", _transId)
                                                    , new XAttribute("RNo", 1)
                                                    , new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.OutstandingInvoices))
                                                    , new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id)
                                                    , new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id)
                                                    , new XAttribute("PendingItemId", 0)
                                                    , new XAttribute("PendingValue", total)
                                                    , new XAttribute("PendingToBranchId", 0)
                                                    );
                _pending.Add(_pendingData);
            }
            // Callers receive an element in both branches, so they never need to handle a null
            // return.
            return _pending;
        }
    }
}
