/*
 * Turns the sales invoice view model's rows and header settings into XElement trees. Two builders
 * produce a "Products" element with one "ProductsData" child per row: one works from the screen's
 * body rows and exports only selected ones, the other exports every row of a list it is given. A
 * "Header" element mixes one body row's party, dates and transport details with the shared header
 * settings, and a "PrimaryKey" element refers to the current transaction. A "PendingSetoff"
 * element totals the multiple-invoice summary rows per pending entry. All builders read the shared
 * _menuItemId, _transId and _headerData fields, and both product builders also write the running
 * row number back into each exported row's RNo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using System.Data.SqlClient;

using TalleTor;
using BrivaVio;
using System.Drawing;
using System.Drawing.Imaging;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        #region Get Detail Row Types
        /// <summary>
        /// Method for converting Obseravable collection to XML for loading purpose
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForLoadSheet()
        {
            // The "Products" root is returned even when nothing qualifies, so callers always get
            // an element, possibly with no children.
            var xmlDataForDetails = new XElement("Products");
            // count tracks how many rows have been visited, while rNo counts only the rows
            // actually exported.
            int count = 0; int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                // Because count is compared against Count - 1 before it is incremented, the last
                // row of _bodyDataSource is never exported. With 4 rows, count is 0, 1 and 2 for
                // the first three (all below 3), and is 3 on the fourth, so the fourth is skipped.
                // An empty source exports nothing.
                if (count < _bodyDataSource.Count - 1)
                {
                    count += 1;
                    // Only rows with Select equal to 1 are written, and skipped rows use no
                    // number, so numbering stays consecutive. If rows 1 and 3 are selected, they
                    // get RNo 1 and 2, and that number is also stored back on the row.
                    if (item.Select == 1)
                    {
                        rNo += 1; item.RNo = rNo;
                        decimal taxValue = 0; decimal taxRate = 0;
                        // For the two CENVAT tax types, the row's Cess rate and amount go into the
                        // EdCessRate and EdCess attributes. For any other tax type, the row's own
                        // EdCess values are used, so that single attribute pair carries one or the
                        // other.
                        if (item.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.CST_CENVAT)) || item.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Cess_CENVAT)))
                        {
                            taxRate = item.CessRate; taxValue = item.Cess;
                        }
                        else
                        {
                            taxRate = item.EdCessRate; taxValue = item.EdCess;
                        }
                        // Location, agent, transporter, division and storage bin come from
                        // _headerData, so every exported row shares them. Several attributes hold
                        // values unlike their names: BeatId holds Sequence, RouteId holds the
                        // party id, and Narration2 to Narration4 hold the pending quantity,
                        // pending balance quantity and PendingId. The due date and Date1 to Date3
                        // are today's local date as yyyy-MM-dd. Product, Unit, Executive, Size and
                        // the other nested objects are dereferenced directly, so each selected row
                        // needs them set.
                        var xmldetail = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingId", item.PendingId), new XAttribute("ProductId", item.Product.Id)
                        , new XAttribute("ContraAccountId", item.ContraAccount.Id), new XAttribute("UnitId", item.Unit.Id), new XAttribute("Qty", item.Qty)
                        , new XAttribute("CF", item.CF), new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0)
                        , new XAttribute("MRP", item.MRP), new XAttribute("MRPAmount", item.MRPAmount), new XAttribute("Rate", item.Rate), new XAttribute("Gross", item.Gross), new XAttribute("DiscRate", item.DiscRate), new XAttribute("Disc", item.Disc)
                        , new XAttribute("AddlDiscRate", item.AddlDiscRate), new XAttribute("AddlDisc", item.AddlDisc), new XAttribute("GrossMinusDisc", item.GrossMinusDisc), new XAttribute("AssVal", item.AssVal)
                        , new XAttribute("ServiceTaxRate", item.STRate), new XAttribute("ServiceTax", item.ST), new XAttribute("BEDRate", 0), new XAttribute("BED", 0)
                        , new XAttribute("EdCessRate", taxRate), new XAttribute("EdCess", taxValue), new XAttribute("SHEdCessRate", item.SHEdCessRate)
                        , new XAttribute("SHEdCess", item.SHEdCess), new XAttribute("CSTRate", item.CSTRate), new XAttribute("CST", item.CST), new XAttribute("VATRate", item.VATRate)
                        , new XAttribute("VAT", item.VAT), new XAttribute("Net", item.Net)
                        , new XAttribute("LocationId", this._headerData.Location.Id), new XAttribute("WarehouseId", 0), new XAttribute("AgentId", this._headerData.Agent.Id), new XAttribute("TransporterId", this._headerData.Transporter.Id)
                        , new XAttribute("ExecutiveId", item.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", this._headerData.Division.Id), new XAttribute("ProjectId", 0)
                        , new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", this._headerData.StorageBin.Id), new XAttribute("AreaId", 0), new XAttribute("BeatId", item.Sequence)
                        , new XAttribute("RouteId", item.Party.Id), new XAttribute("LineInfo", item.LineInfo), new XAttribute("SizeId", item.Size.Id), new XAttribute("ColorId", item.Color.Id)
                        , new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Narration1", item.Narration1)
                        , new XAttribute("Narration2", item.PendingQty), new XAttribute("Narration3", item.PendingBalanceQty), new XAttribute("Narration4", item.PendingId), new XAttribute("Narration5", string.Empty)
                        , new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd"))
                        , new XAttribute("CustomsDutyRate", 0.00), new XAttribute("CustomsDuty", 0.00), new XAttribute("AddlDutyRate", 0.00), new XAttribute("AddlDuty", 0.00)
                        , new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0)
                        , new XAttribute("MarginRate", 0.00), new XAttribute("SDiscRate", 0.00), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));
                        // Children are appended in source order, matching the RNo sequence.
                        xmlDataForDetails.Add(xmldetail);
                    }
                }
            }
            return xmlDataForDetails;
        }

        /// <summary>
        /// Builds a single PrimaryKeyData entry whose TransId is fixed at 0, while the current
        /// _transId is carried in ReferenceNo instead.
        /// </summary>
        public XElement GetPrimaryKeyVialationDataXElementForLoadSheet()
        {
            var xmlDataFroHeader = new XElement("PrimaryKey",
                          new XElement("PrimaryKeyData", new XAttribute("MenuItemId", this._menuItemId), new XAttribute("TransId", 0), new XAttribute("ReferenceNo", _transId)));
            return xmlDataFroHeader;
        }

        /// <summary>
        /// Party, dates, agent, transporter, voucher type, executive, division and the reference,
        /// LR and transport text come from the given row. Accounts, branch, location, tax, price
        /// list, currency and bins come from _headerData. The result is a "Header" root holding
        /// exactly one "HeaderData" child.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(SalesInvoicesBodyData data)
        {
            var headerData = new XElement("Header");
            // Some attributes reuse fields: BeatId and RouteId carry the damaged and transit bin
            // ids, OrderVNoId carries Inclusive converted to an integer, and MRVNoId carries CRS.
            // BRSClearDate is taken from the login session's default date.
            var xmlDataFroHeader = new XElement("HeaderData",
               new XAttribute("MenuItemId", this._menuItemId),
                                new XAttribute("TransId", this._transId), new XAttribute("Date", data.DateAsyyyyMMdd), new XAttribute("DueDate", data.DueDateAsyyyyMMdd)
                                , new XAttribute("BranchId", this._headerData.Branch.Id), new XAttribute("LocationId", this._headerData.Location.Id), new XAttribute("WarehouseId", 0)
                                , new XAttribute("AccountId", data.Party.Id), new XAttribute("ContraAccountId", this._headerData.ContraAccount.Id)
                                , new XAttribute("VATAccountId", this._headerData.VATAccount.Id), new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id), new XAttribute("TaxTypeId", this._headerData.TaxType.Id)
                                , new XAttribute("PriceListId", this._headerData.PriceList.Id), new XAttribute("AgentId", data.Agent.Id), new XAttribute("TransporterId", data.Transporter.Id)
                                , new XAttribute("VoucherTypeId", data.VoucherType.Id), new XAttribute("ExecutiveId", data.Executive.Id), new XAttribute("DepartmentId", 0)
                                , new XAttribute("DivisionId", data.Division.Id), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0)
                                , new XAttribute("AreaId", 0), new XAttribute("BeatId", this._headerData.DamagedBin.Id), new XAttribute("RouteId", this._headerData.TransitBin.Id)
                                , new XAttribute("OrderVNoId", Convert.ToInt32(this._headerData.Inclusive)), new XAttribute("MRVNoId", this._headerData.CRS), new XAttribute("RefBillNo", data.RefBillNo)
                                , new XAttribute("RefBillDate", data.RefBillDateAsString), new XAttribute("LRNo", data.LRNo), new XAttribute("LRDate", data.LRDateAsString), new XAttribute("Remarks", data.Remarks)
                                , new XAttribute("CSTAccountId", this._headerData.CSTAccount.Id)
                                , new XAttribute("TaxClassId", this._headerData.TaxClass.Id), new XAttribute("ServiceTaxAccountId", this._headerData.STAccount.Id), new XAttribute("BEDAccountId", 0)
                                , new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", data.Broker), new XAttribute("Waybill", data.Waybill), new XAttribute("Vehicle", data.Vehicle), new XAttribute("Driver", data.Driver)
                                , new XAttribute("CurrencyId", this._headerData.Currency.Id)
                                , new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id), new XAttribute("ExchangeRate", this._headerData.ExchangeRate), new XAttribute("BinId", this._headerData.StorageBin.Id)
                                , new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate));
            headerData.Add(xmlDataFroHeader);
            return headerData;
        }


        /// <summary>
        /// Unlike the load-sheet builder, this one exports every item of filterList, with no Select
        /// check and no skipped last row. Numbering starts at 1, and an empty list yields an empty
        /// "Products" element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultiple(List<SalesInvoicesBodyData> filterList)
        {
            var xmlDataForDetails = new XElement("Products");
            int rNo = 0;
            foreach (var item in filterList)
            {
                // The running number is written back into each list item as well as into the RNo
                // attribute.
                rNo += 1; item.RNo = rNo;
                decimal taxValue = 0; decimal taxRate = 0;
                // The Cess or EdCess pair is chosen by the same rule as in the load-sheet builder.
                if (item.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.CST_CENVAT)) || item.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Cess_CENVAT)))
                {
                    taxRate = item.CessRate; taxValue = item.Cess;
                }
                else
                {
                    taxRate = item.EdCessRate; taxValue = item.EdCess;
                }
                // This row layout fills attributes that the load-sheet builder leaves at 0 or
                // today's date. AreaId, BeatId and RouteId take the brand, category and
                // sub-category ids. Narration2 to Narration5 take the part number, consignment
                // number and the row's own narrations. Date1 and Date2 take the expiry and
                // delivery dates. RackId, StyleNo and UPLUG come from the row.
                var xmldetail = new XElement("ProductsData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingId", item.PendingId), new XAttribute("ProductId", item.Product.Id)
                , new XAttribute("ContraAccountId", item.ContraAccount.Id), new XAttribute("UnitId", item.Unit.Id), new XAttribute("Qty", item.Qty)
                , new XAttribute("CF", item.CF), new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0)
                , new XAttribute("MRP", item.MRP), new XAttribute("MRPAmount", item.MRPAmount), new XAttribute("Rate", item.Rate), new XAttribute("Gross", item.Gross), new XAttribute("DiscRate", item.DiscRate), new XAttribute("Disc", item.Disc)
                , new XAttribute("AddlDiscRate", item.AddlDiscRate), new XAttribute("AddlDisc", item.AddlDisc), new XAttribute("GrossMinusDisc", item.GrossMinusDisc), new XAttribute("AssVal", item.AssVal)
                , new XAttribute("ServiceTaxRate", item.STRate), new XAttribute("ServiceTax", item.ST), new XAttribute("BEDRate", 0), new XAttribute("BED", 0)
                , new XAttribute("EdCessRate", taxRate), new XAttribute("EdCess", taxValue), new XAttribute("SHEdCessRate", item.SHEdCessRate)
                , new XAttribute("SHEdCess", item.SHEdCess), new XAttribute("CSTRate", item.CSTRate), new XAttribute("CST", item.CST), new XAttribute("VATRate", item.VATRate)
                , new XAttribute("VAT", item.VAT), new XAttribute("Net", item.Net)
                , new XAttribute("LocationId", this._headerData.Location.Id), new XAttribute("WarehouseId", 0), new XAttribute("AgentId", this._headerData.Agent.Id), new XAttribute("TransporterId", this._headerData.Transporter.Id)
                , new XAttribute("ExecutiveId", item.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", this._headerData.Division.Id), new XAttribute("ProjectId", 0)
                , new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", this._headerData.StorageBin.Id), new XAttribute("AreaId", item.Brand.Id), new XAttribute("BeatId", item.Category.Id)
                , new XAttribute("RouteId", item.SubCategory.Id), new XAttribute("LineInfo", item.LineInfo), new XAttribute("SizeId", item.Size.Id), new XAttribute("ColorId", item.Color.Id)
                , new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Narration1", item.Narration1)
                , new XAttribute("Narration2", item.PartNo2), new XAttribute("Narration3", item.ConsignmentNo), new XAttribute("Narration4", item.Narration4), new XAttribute("Narration5", item.Narration5)
                , new XAttribute("Date1", item.ExpiryDateAsString), new XAttribute("Date2", item.DeliveryDateAsyyyyMMdd), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd"))
                , new XAttribute("CustomsDutyRate", 0.00), new XAttribute("CustomsDuty", 0.00), new XAttribute("AddlDutyRate", 0.00), new XAttribute("AddlDuty", 0.00)
                , new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0)
                , new XAttribute("MarginRate", 0.00), new XAttribute("SDiscRate", 0.00), new XAttribute("RackId", item.Rack.Id), new XAttribute("StyleNo", item.StyleNo), new XAttribute("UPLUG", item.UPLUG));
                xmlDataForDetails.Add(xmldetail);
            }
            return xmlDataForDetails;
        }

        /// <summary>
        /// Produces one PendingSetoffData entry per distinct PendingId found in
        /// _salesInvoiceMultipleSummaryBodyDataSource.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForSaleInvoicesMultiple()
        {
            var xmlDataFroPSetoff = new XElement("PendingSetoff");
            // An empty summary source returns the bare "PendingSetoff" element.
            if (_salesInvoiceMultipleSummaryBodyDataSource.Count > 0)
            {
                // PendingIds are compared as strings, and Distinct keeps them in first-seen order,
                // which sets the order of the output entries.
                var xxmlList = _salesInvoiceMultipleSummaryBodyDataSource.Select(x => x.PendingId.ToString()).Distinct().ToList();
                if (xxmlList != null && xxmlList.Count > 0)
                {
                    foreach (var xxml in xxmlList)
                    {
                        // The rows sharing this PendingId are summed on QtyInBase. Three rows with
                        // PendingId 7 and QtyInBase 2, 3 and 5 give one entry with
                        // PendingSetoffValue 10. RNo is fixed at 1 for every entry.
                        var xmlDataFroPSetoffData = _salesInvoiceMultipleSummaryBodyDataSource.Where(x => x.PendingId.ToString().Equals(xxml)).ToList();
                        var xmldetail = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", xxml),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId), new XAttribute("RNo", 1), new XAttribute("PendingSetoffValue", xmlDataFroPSetoffData.Sum(x => x.QtyInBase)));
                        xmlDataFroPSetoff.Add(xmldetail);
                    }
                }
            }
            return xmlDataFroPSetoff;
        }
        #endregion Get Detail Row Types
    }
}
