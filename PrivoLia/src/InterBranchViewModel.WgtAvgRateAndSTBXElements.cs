/*
 * Supplies the inter-branch stock transfer view model with weighted average rates, a
 * negative-stock check, a way to split a row per destination branch, and the XML sections sent to
 * the database. Rate lookups send an "Mst" list of product ids through
 * DataConnHelper.GetResultFromDataBase and read InputQty and InputValue back from the reply. The
 * rate and stock loops over _bodyDataSource skip its last row. The XML builders read _headerData,
 * _menuItemId and _transId, and GetPendingDataXElementForSTB also advances the shared _pendingId
 * counter, so each call hands out new pending ids.
 */
using TalleTor;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        /// <summary>
        /// Sets Rate on every body row except the last to the weighted average rate stored in the
        /// database, using one round trip for all products. Rows with no matching reply element, or
        /// with a zero InputQty, keep their current Rate.
        /// </summary>
        public void GetWgtAvgRate()
        {
            int index = 0;
            XElement xElement = new XElement("Mst");
            foreach (var item in this._bodyDataSource)
            {
                index++;
                // index is raised before the test, so with Count 3 rows one and two pass (1 < 3, 2
                // < 3) and the third is skipped.
                if (index < _bodyDataSource.Count)
                {
                    XElement xElementData = new XElement("MstData",
                        new XAttribute("ProductId", item.Product.Id));

                    xElement.Add(xElementData);
                }
            }

            if (xElement.HasElements)
            {
                // Runs only when at least one row was added, so a grid with one row or none never
                // calls the database.
                var fromResult = (new DataConnHelper()).GetResultFromDataBase(SPName.GetWgtAvgRate.ToString(), xElement, TransType.StockSummary.ToString());

                if (!string.IsNullOrEmpty(fromResult))
                {
                    // XElement.Parse throws if the reply is not well-formed XML; an empty or null
                    // reply is screened out just above.
                    XElement newXMLValidTypes = XElement.Parse(fromResult);

                    if (newXMLValidTypes != null && newXMLValidTypes.HasElements)
                    {
                        index = 0;
                        foreach (var item in this._bodyDataSource)
                        {
                            index++;
                            if (index < _bodyDataSource.Count)
                            {
                                // Matching compares the ProductId attribute as text with the
                                // product id's ToString form. When the same product sits on
                                // several rows, each of them gets the same first matching element.
                                List<XElement> ValidTypeData = newXMLValidTypes.Elements().Where(x => x.Attribute("ProductId").Value.Equals(item.Product.Id.ToString())).ToList();

                                if (ValidTypeData != null && ValidTypeData.Count > 0)
                                {
                                    decimal InputQty = Convert.ToDecimal(ValidTypeData[0].Attribute("InputQty").Value);
                                    decimal Balance = Convert.ToDecimal(ValidTypeData[0].Attribute("Balance").Value);
                                    decimal InputValue = Convert.ToDecimal(ValidTypeData[0].Attribute("InputValue").Value);

                                    // The rate is value divided by quantity, e.g. InputValue 1500
                                    // and InputQty 60 give 25. The zero test avoids a
                                    // DivideByZeroException from decimal division.
                                    if (InputQty != 0)
                                    {
                                        item.Rate = InputValue / InputQty;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Single-product form of the same lookup: it sends one MstData element and returns the
        /// computed rate instead of writing it to a row. It returns 0 when the reply is empty,
        /// holds no element for the product, or reports zero InputQty, so callers cannot tell "no
        /// data" from a zero rate.
        /// </summary>
        public decimal GetWgtAvgRateByProduct(long productId)
        {
            decimal Rate = 0;

            XElement xElement = new XElement("Mst");

            XElement xElementData = new XElement("MstData",
                        new XAttribute("ProductId", productId));

            xElement.Add(xElementData);


            if (xElement.HasElements)
            {
                var fromResult = (new DataConnHelper()).GetResultFromDataBase(SPName.GetWgtAvgRate.ToString(), xElement, TransType.StockSummary.ToString());

                if (!string.IsNullOrEmpty(fromResult))
                {
                    XElement newXMLValidTypes = XElement.Parse(fromResult);

                    if (newXMLValidTypes != null && newXMLValidTypes.HasElements)
                    {
                        // Only the first reply element whose ProductId text equals the requested
                        // id is used; any later duplicates are ignored.
                        List<XElement> ValidTypeData = newXMLValidTypes.Elements().Where(x => x.Attribute("ProductId").Value.Equals(productId.ToString())).ToList();

                        if (ValidTypeData != null && ValidTypeData.Count > 0)
                        {
                            decimal InputQty = Convert.ToDecimal(ValidTypeData[0].Attribute("InputQty").Value);
                            decimal Balance = Convert.ToDecimal(ValidTypeData[0].Attribute("Balance").Value);
                            decimal InputValue = Convert.ToDecimal(ValidTypeData[0].Attribute("InputValue").Value);

                            if (InputQty != 0)
                            {
                                Rate = InputValue / InputQty;
                            }

                        }
                    }
                }
            }

            // Convert.ToDecimal parses the attribute text with the current culture, so the reply's
            // number format has to suit it.
            return Rate;
        }

        /// <summary>
        /// Returns one entry per product name whose stock on some row would fall below zero or
        /// below the quantity the grid moves out of that bin. When neither negative-stock option is
        /// on, the list comes back empty and no row Balance is refreshed.
        /// </summary>
        public List<TransactionsModel.NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<TransactionsModel.NegativeBalancesData> _NegativeBalancesData = new List<TransactionsModel.NegativeBalancesData>();

            // Either option alone turns the check on; the method only builds the list, and what is
            // done with it is left to the caller.
            if (LoginUserOptions.EnableNegativeStockWarnings
                    || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int total_no_of_products_count = 0;
                foreach (InterBranchBodyData data in this._bodyDataSource)
                {
                    total_no_of_products_count++;
                    // Same last-row skip as in GetWgtAvgRate; the sums below still read every row,
                    // the last one included.
                    if (total_no_of_products_count < this._bodyDataSource.Count)
                    {
                        // Stock comes from the header branch together with the row's own
                        // from-location, storage bin and product.
                        decimal Balance = data.GetBalanceByBranchAndLocation(this._headerData.Branch.Id, data.FromLocation.Id, data.StorageBin.Id, data.Product);

                        decimal DueBalOfProduct = 0, SumOfProduct = 0;
                        // Quantities of all rows with the same product and bin are totalled, so
                        // two rows of 6 and 7 against a balance of 10 give 13 and the product is
                        // flagged even though each row alone would fit.
                        SumOfProduct = this._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
                            && x.StorageBin.Id.Equals(data.StorageBin.Id)).Sum(x => x.Qty);

                        DueBalOfProduct = this._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
                            && x.StorageBin.Id.Equals(data.StorageBin.Id)).Sum(x => x.PendingRaisedQty);

                        // The first row of this product and bin with a positive EditBodyBinId
                        // names the bin whose earlier pending quantity should count as still
                        // available.
                        List<InterBranchBodyData> dataList = this._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
                            && x.StorageBin.Id.Equals(data.StorageBin.Id)
                            && x.EditBodyBinId > 0).ToList();

                        long EditBodyBinId = 0;
                        if (dataList != null && dataList.Count > 0)
                            EditBodyBinId = dataList[0].EditBodyBinId;

                        data.Balance = Balance;
                        // When the row sits in that edited bin, the pending quantity is added
                        // back: the row's Balance gets its own PendingRaisedQty, while the local
                        // Balance used for the test gets the total for product and bin. With
                        // balance 10, pending 5 and rows totalling 13, the check sees 15 and does
                        // not flag.
                        if (data.StorageBin != null && data.StorageBin.Id == EditBodyBinId)
                        {
                            data.Balance += data.PendingRaisedQty;
                            Balance += DueBalOfProduct;
                        }

                        // Non-inventory rows are never flagged. A balance below zero is flagged
                        // even when no quantity is being moved.
                        if (!data.IsNonInventory && (Balance < 0 || Balance < SumOfProduct))
                        {

                            // Entries are keyed by product name, so a product short in several
                            // bins is reported once, with the description of the first row that
                            // failed.
                            if (_NegativeBalancesData != null && _NegativeBalancesData.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                            {
                                TransactionsModel.NegativeBalancesData _data = new TransactionsModel.NegativeBalancesData();
                                _data.Product = data.Product.Name;
                                _data.Description = data.Product.Description;
                                _NegativeBalancesData.Add(_data);
                            }
                        }
                    }
                }
            }




            return _NegativeBalancesData;
        }
        #region Grid Events

        #region Fill Child Tables Data
        /// <summary>
        /// Builds a new row bound to this view model from a source grid row and one branch share of
        /// a stock distribution. Product, classification, unit, pricing, narration and cost centre
        /// values come from the source row. Fields not set here stay as the InterBranchBodyData
        /// constructor leaves them.
        /// </summary>
        public InterBranchBodyData FillingBodyDataValuesForSTB(InterBranchBodyData data,
            BranchStockDistributionData sData)
        {
            InterBranchBodyData _data = new InterBranchBodyData(this);

            _data.Product = data.Product;
            _data.LineInfo = data.LineInfo;
            _data.Brand = data.Brand;
            _data.Category = data.Category;
            _data.SubCategory = data.SubCategory;
            _data.Type = data.Type;
            _data.SubType = data.SubType;
            _data.Style = data.Style;
            _data.Variant = data.Variant;
            _data.Color = data.Color;
            _data.Size = data.Size;
            _data.Unit = data.Unit;
            _data.CF = data.CF;
            _data.CurrencyId = data.CurrencyId;
            _data.ExchangeRate = data.ExchangeRate;

            // The transit bin is taken from the header, not from the source row, so every split
            // row points at the same transit bin.
            _data.TransitBin = _headerData.TransitBin;
            _data.Executive = data.Executive;
            _data.ExpiryDate = data.ExpiryDate;

            // Quantity and destination branch come from the distribution entry; everything else is
            // shared with the source row.
            _data.Qty = sData.Qty;
            _data.MRP = data.MRP;
            _data.Rate = data.Rate;
            _data.PRate = data.PRate;
            _data.SalesRate = data.SalesRate;
            _data.SaleDiscPercentage = data.SaleDiscPercentage;
            _data.VATRate = data.VATRate;

            _data.ToBranch = sData.Branch;

            _data.Narration1 = data.Narration1;
            _data.Narration4 = data.Narration4;
            _data.Narration5 = data.Narration5;

            _data.PartNo2 = data.PartNo2;
            _data.ConsignmentNo = data.ConsignmentNo;
            _data.Rack = data.Rack;
            _data.StyleNo = data.StyleNo;
            _data.UPLUG = data.UPLUG;

            _data.CostCentre = data.CostCentre;




            return _data;
        }


        #endregion

        #region XElementGeneration

        /// <summary>
        /// Wraps one HeaderData element in a Header element for saving a transfer. finalList must
        /// hold at least one row, because finalList[0] is read and an empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransferToBranch(List<InterBranchBodyData> finalList)
        {
            XElement xElement = new XElement("Header");


            // Several attributes hold values other than their names: DepartmentId the to-location,
            // ProjectId pvTransId, BeatId IsBSD and OrderVNoId Inclusive as integers, RouteId the
            // transit bin, TaxTypeId the first row's destination branch, TransporterId _copyVNoNo
            // and MRVNoId IsTBDisable. DueDate is today's local date.
            XElement xElementData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                 new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.ToLocation.Id),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", pvTransId),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", Convert.ToInt32(_headerData.IsBSD)),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("TaxTypeId", finalList[0].ToBranch.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", _copyVNoNo),
                 new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                 new XAttribute("MRVNoId", _headerData.IsTBDisable),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            xElement.Add(xElementData);




            return xElement;
        }

        /// <summary>
        /// Emits one ProductsData element per row of finalList, in list order. Some attributes
        /// carry other fields: FreeUnitId the currency, BEDRate the exchange rate, AreaId, BeatId
        /// and RouteId the brand, category and subcategory, Narration2 and Narration3 the part
        /// number and consignment number, and the customs and additional duty attributes the two
        /// VAT ratios, PRate and SalesRate.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfers(List<InterBranchBodyData> finalList)
        {
            XElement xElement = new XElement("Products");
            int index = 0;
            foreach (InterBranchBodyData item in finalList)
            {
                index++;
                // The row's RNo is overwritten with its 1-based position, so the rows are
                // renumbered as a side effect and match the RNo written into the XML.
                item.RNo = index;
                XElement xElementData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", index),
                    new XAttribute("PendingId", item.ReqPendingId),
                    new XAttribute("ProductId", item.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", item.Unit.Id),
                    new XAttribute("Qty", item.Qty),
                    new XAttribute("CF", item.CF),
                    new XAttribute("FreeUnitId", item.CurrencyId),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("MRP", item.MRP),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", item.Rate),
                    new XAttribute("Gross", item.Gross),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", 0),
                    new XAttribute("ServiceTaxRate", 0),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BEDRate", item.ExchangeRate),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCessRate", 0),
                    new XAttribute("EdCess", 0),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", 0),
                    new XAttribute("CSTRate", 0),
                    new XAttribute("CST", 0),
                    new XAttribute("VATRate", item.VATRate),
                    new XAttribute("VAT", item.VAT),
                    new XAttribute("Net", item.Net),
                    new XAttribute("ExecutiveId", item.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", item.CostCentre.Id),
                    new XAttribute("BinId", item.TransitBin.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AreaId", item.Brand.Id),
                    new XAttribute("BeatId", item.Category.Id),
                    new XAttribute("RouteId", item.SubCategory.Id),
                    new XAttribute("LocationId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("LineInfo", item.LineInfo),
                    new XAttribute("SizeId", item.Size.Id),
                    new XAttribute("ColorId", item.Color.Id),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", item.Narration1),
                    new XAttribute("Narration2", item.PartNo2),
                    new XAttribute("Narration3", item.ConsignmentNo),
                    new XAttribute("Narration4", item.Narration4),
                    new XAttribute("Narration5", item.Narration5),
                    new XAttribute("Date1", item.ExpiryDateAsString),
                    new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", item.RatioWithVAT),
                    new XAttribute("CustomsDuty", item.PRate),
                    new XAttribute("AddlDutyRate", item.RatioWithoutVAT),
                    new XAttribute("AddlDuty", item.SalesRate),
                    new XAttribute("TypeId", item.Type.Id),
                    new XAttribute("SubTypeId", item.SubType.Id),
                    new XAttribute("StyleId", item.Style.Id),
                    new XAttribute("VariantId", item.Variant.Id),
                    new XAttribute("MarginRate", item.MarginPercentage),
                    new XAttribute("SDiscRate", item.SaleDiscPercentage),
                    new XAttribute("RackId", item.Rack.Id),
                    new XAttribute("StyleNo", item.StyleNo),
                    new XAttribute("UPLUG", item.UPLUG)

                    );

                xElement.Add(xElementData);

            }

            return xElement;

        }

        /// <summary>
        /// Writes one PendingData element per row, recording the product, its quantity as
        /// PendingValue and the destination branch. RNo follows list order, so it lines up with the
        /// products section only when both are built from the same list in the same order.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(PendingType pendingType, List<InterBranchBodyData> finalList)
        {
            XElement xElement = new XElement("Pending");
            int index = 0;
            foreach (InterBranchBodyData item in finalList)
            {

                index++;
                // The counter is raised before use: with _pendingId at 40 and three rows the ids
                // are 41, 42 and 43, and the field ends at 43. A second call continues from there
                // and never reuses an id.
                this._pendingId++;


                XElement xElementData = new XElement("PendingData",
                    new XAttribute("PendingId", this._pendingId),
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", index),
                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Branch.Id),
                    new XAttribute("PendingItemId", item.Product.Id),
                    new XAttribute("PendingValue", item.Qty),
                    new XAttribute("PendingToBranchId", item.ToBranch.Id)
                    );

                xElement.Add(xElementData);

            }

            return xElement;
        }



        /// <summary>
        /// Adds a stock ledger entry for each row against the header storage bin and, when
        /// IsTBDisable is 0, a second entry against the transit bin. Both entries carry the same
        /// row index.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputSTB(List<InterBranchBodyData> finalList)
        {
            XElement xElement = new XElement("StockLedger");
            int index = 0;
            foreach (InterBranchBodyData item in finalList)
            {
                index++;
                // Base-unit quantity and assessable value go in the later pair of quantity and
                // value slots; the transit-bin entry below uses the earlier pair, so the two
                // entries record the movement on opposite sides.
                XElement xElementData = (new VoucherDataHelper()).GetStockLedgerDataXElement(_menuItemId, _transId, index,
                    this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, item.Product.Id,
                    0, 0, item.QtyInBase, item.AssVal, 0, 0,
                    this._headerData.StorageBin.Id, item.CostCentre.Id, string.Empty, 0);

                xElement.Add(xElementData);

                // Any non-zero IsTBDisable leaves out the transit-bin entries, so then only the
                // storage-bin side is written.
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement xElementDataTransitBin = (new VoucherDataHelper()).GetStockLedgerDataXElement(_menuItemId, _transId, index,
                        this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, item.Product.Id,
                        item.QtyInBase, item.AssVal, 0, 0, 0, 0,
                        this._headerData.TransitBin.Id, item.CostCentre.Id, string.Empty, 0);

                    xElement.Add(xElementDataTransitBin);
                }
            }
            return xElement;
        }

        /// <summary>
        /// Builds stock valuation entries in the same pattern as the ledger: one for the header
        /// storage bin and, when IsTBDisable is 0, one for the transit bin, both sharing the row
        /// index.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutputSTB(List<InterBranchBodyData> finalList)
        {
            XElement xElement = new XElement("StockValuation");
            int index = 0;
            foreach (InterBranchBodyData item in finalList)
            {
                index++;
                // The third amount is the assessable value times the header exchange rate, e.g.
                // 200 at a rate of 3.5 gives 700. For the storage bin, quantity, value and
                // converted value fill the second group of three slots.
                XElement xElementData = (new VoucherDataHelper()).GetStockValuationDataXElement(_menuItemId, _transId, index, this._headerData.DateAsString,
                    this._headerData.StorageBin.Id, item.Product.Id, 0, 0,
                    0, item.QtyInBase, item.AssVal, item.AssVal * this._headerData.ExchangeRate,
                    this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);

                xElement.Add(xElementData);

                // The transit-bin entry moves the same three figures into the first group of slots
                // and zeroes the second.
                if (_headerData.IsTBDisable == 0)
                {
                    XElement xElementDataTransitBin = (new VoucherDataHelper()).GetStockValuationDataXElement(_menuItemId, _transId, index, this._headerData.DateAsString,
                        this._headerData.TransitBin.Id, item.Product.Id, item.QtyInBase, item.AssVal,
                        item.AssVal * this._headerData.ExchangeRate, 0, 0, 0,
                     this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);

                    xElement.Add(xElementDataTransitBin);
                }
            }
            return xElement;
        }
        #endregion
        #endregion
    }
}
