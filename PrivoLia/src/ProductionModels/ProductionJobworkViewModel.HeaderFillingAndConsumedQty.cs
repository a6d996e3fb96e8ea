/*
 * Loads a production jobwork entry's header, charge rows and body rows from XML. It derives costs,
 * consumed materials, scrap and electricity shares across its body, BOM, scrap and adhoc row
 * collections, and turns those rows into StockLedger and Pending XML elements. HeaderFillingValues
 * sets _transId and the header fields the rest reads: Date and ExchangeRate seed each charge row,
 * the bins decide where ledger entries post, RT chooses the delivery posting, and ElecUnits is the
 * total that GetConsumedElectricityUnits splits. Body rows link to BOM, scrap and adhoc rows by
 * product name and an RNo that GetPendingBalanceDataXElementForJobworkPlanning assigns. The
 * consumed quantities stored on those rows are what the material receipt ledger posts, and most
 * body loops leave out the final row.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.Constants;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkViewModel
    {
        #region Helper

        /// <summary>
        /// Copies header attributes from each child of headerXEle into _transId and _headerData.
        /// With several children the last one's values stay, and with none nothing changes.
        /// Attributes behind a null check are optional and leave their field untouched when absent.
        /// ExchangeRate, LRNo, RefBillNo, RefBillDate and Remarks are read directly, so a child
        /// missing any of them throws NullReferenceException. Dates go through Convert.ToDateTime
        /// and so follow the current culture.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {

            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode TransId and Date come from the XML; otherwise _transId becomes 0
                // and the date the current time, so XML built later from _transId carries 0.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    // Branch, party, contra account and finished product are resolved and then
                    // passed with BranchList, PartyList, ContraAccountList or ProductList to
                    // ValidateWithGivenIdAndList; the other id attributes are assigned straight
                    // from a single GetCommonMstData call.
                    CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                }

                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                }

                if (headerDataXEle.Attribute("AccountId") != null)
                {
                    CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(party, PartyList);
                }

                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                {
                    _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                }

                // This ExchangeRate and the Date set above are what ChargesDeductionsFillingValues
                // passes into each charge row, so the header has to be filled before the charges
                // are.
                _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);

                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                }

                if (headerDataXEle.Attribute("ContraAccountId") != null)
                {
                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);
                }

                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                }

                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(headerDataXEle.Attribute("TransporterId").Value);
                }

                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }

                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                }

                // Several attributes fill fields of other names: ServiceTaxAccountId sets
                // ToStorageBin, BeatId DamagedBin, RouteId ScrapBin and AreaId AdhocBin. The stock
                // ledger builders read these bins, so changing this mapping changes where stock is
                // posted.
                if (headerDataXEle.Attribute("ServiceTaxAccountId") != null)
                {
                    _headerData.ToStorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("ServiceTaxAccountId").Value);
                }

                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    _headerData.DamagedBin = lh.GetCommonMstData(headerDataXEle.Attribute("BeatId").Value);
                }

                if (headerDataXEle.Attribute("RouteId") != null)
                {
                    _headerData.ScrapBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);
                }

                if (headerDataXEle.Attribute("AreaId") != null)
                {
                    _headerData.AdhocBin = lh.GetCommonMstData(headerDataXEle.Attribute("AreaId").Value);
                }

                // WarehouseId is parsed as the ElecUnits total that GetConsumedElectricityUnits
                // splits across rows, and ProjectId as RT, which the deliveries ledger compares
                // with 1. Both use Convert.ToInt32, so non-numeric text throws FormatException.
                if (headerDataXEle.Attribute("WarehouseId") != null)
                {
                    _headerData.ElecUnits = Convert.ToInt32(headerDataXEle.Attribute("WarehouseId").Value);
                }

                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.RT = Convert.ToInt32(headerDataXEle.Attribute("ProjectId").Value);
                }

                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }

                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    // If ProductList has no entry with the VATAccountId id, one is fetched and
                    // added first, so the validation below has an entry to match; when an entry
                    // exists the list is left as is and no duplicate is added.
                    List<CommonMstData> dt = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("VATAccountId").Value))).ToList();
                    if (dt.Count == 0)
                    {
                        ProductList.Add(lh.GetCommonMstData(headerDataXEle.Attribute("VATAccountId").Value));
                    }

                    CommonMstData finishedProduct = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                    _headerData.FinishedProduct = lh.ValidateWithGivenIdAndList(finishedProduct, ProductList);
                }

                // The LRNo attribute must exist; an empty value keeps the previous LRNo instead of
                // blanking it.
                if (!string.IsNullOrEmpty(headerDataXEle.Attribute("LRNo").Value))
                {
                    _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                }

                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                }

                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                }

                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                }

                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Reads CDByValue and CDByQty as integers from each child into
        /// _chargesDeductionHeaderData; the last child wins, and a missing attribute throws
        /// NullReferenceException.
        /// </summary>
        public void AddToCostValuesFilling(XElement headerXEle)
        {
            foreach (XElement dataXele in headerXEle.Elements())
            {
                _chargesDeductionHeaderData.ByValue = Convert.ToInt32(dataXele.Attribute("CDByValue").Value);
                _chargesDeductionHeaderData.ByQty = Convert.ToInt32(dataXele.Attribute("CDByQty").Value);
            }
        }

        /// <summary>
        /// Appends one body row to sampleList for each child named ProductsData, carrying its
        /// optional PendingId and PendingBalanceQty. A null element adds nothing, and sampleList is
        /// not cleared here, so repeated calls keep appending.
        /// </summary>
        public void BodyFillingValuesForMIofPO(XElement productsXEle)
        {
            if (productsXEle != null)
            {
                foreach (XElement dataXele in productsXEle.Elements())
                {
                    ProductionJobworkBodyData _bodyData = new ProductionJobworkBodyData(this);

                    if (dataXele.Name.ToString() == "ProductsData")
                    {
                        if (dataXele.Attribute("PendingId") != null)
                        {
                            _bodyData.PendingId = Convert.ToInt64(dataXele.Attribute("PendingId").Value);
                        }

                        if (dataXele.Attribute("PendingBalanceQty") != null)
                        {
                            _bodyData.PendingBalanceQty = Convert.ToDecimal(dataXele.Attribute("PendingBalanceQty").Value);
                        }

                        sampleList.Add(_bodyData);
                    }
                }
            }
        }

        /// <summary>
        /// For every body row, including the last, TotalCost is AssVal plus AllocatedCharges minus
        /// AllocatedDeduction, and CostPerUnit is TotalCost over Qty. Example: AssVal 100, charges
        /// 20, deduction 5 and Qty 4 give TotalCost 115 and CostPerUnit 28.75.
        /// </summary>
        public void GetTotalValuesOfTotalCostsAndLCostPerUnit()
        {
            foreach (var data in _bodyDataSource)
            {
                data.TotalCost = data.AssVal + data.AllocatedCharges - data.AllocatedDeduction;

                // The Qty guard keeps the decimal division from throwing DivideByZeroException; a
                // zero or negative quantity gives a cost per unit of 0.
                if (data.Qty > 0)
                {
                    data.CostPerUnit = data.TotalCost / data.Qty;
                }
                else
                {
                    data.CostPerUnit = 0;
                }
            }

            // The footer is refreshed only after every row has its new TotalCost, so its totals
            // reflect the values just computed.
            UpdateFooterData();
        }
        #endregion

        /// <summary>
        /// Rebuilds the charges and deductions collection from children named
        /// ChargesDeductionsData, seeding each row with the header Date and ExchangeRate current at
        /// the time of the call. AccountId, Charges, Deductions, ExecutiveId and LineInfo must all
        /// be present.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // Clearing first means a repeat call replaces the rows instead of appending to them.
            _chargesDeductionDataSource.Clear();

            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData _chargesDeductionData = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, new CommonMstData(), "3");

                    _chargesDeductionData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);

                    _chargesDeductionData.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);

                    _chargesDeductionData.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);

                    // The executive is the first ExecutiveList entry with the given id; with no
                    // match the row keeps whatever Executive its constructor set.
                    List<CommonMstData> executiveList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();

                    if (executiveList != null && executiveList.Count > 0)
                    {
                        _chargesDeductionData.Executive = executiveList[0];
                    }

                    _chargesDeductionData.LineInfo = dataXele.Attribute("LineInfo").Value;

                    _chargesDeductionDataSource.Add(_chargesDeductionData);
                }
            }

            // A blank row is appended after the parsed rows, so the collection ends with one empty
            // row even when no child matched.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, new CommonMstData(), "3"));
        }

        /// <summary>
        /// Builds one entry per body row except the last, with QtyInBase and Gross in the second
        /// quantity/value pair of the helper call, the first pair zero, and the header StorageBin
        /// as the bin. rNo is both the loop bound and the 1-based row number. With four rows, rows
        /// 1 to 3 are written and the fourth is skipped; with zero or one row the element stays
        /// empty.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialIssueForPO()
        {
            XElement sourceLedgerData = new XElement("StockLedger");

            int rNo = 0;

            foreach (ProductionJobworkBodyData item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    XElement sourceData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0);
                    sourceLedgerData.Add(sourceData);
                }
            }

            return sourceLedgerData;
        }

        /// <summary>
        /// Writes a pair of entries per body row except the last, both under the same rNo. The
        /// source has QtyInBase and Gross in the second pair against StorageBin, and the
        /// destination has them in the first pair against ToStorageBin. XElement.Add with two
        /// arguments appends them in that order.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement sourceLedgerData = new XElement("StockLedger");

            int rNo = 0;

            foreach (ProductionJobworkBodyData item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    XElement sourceData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0);
                    XElement destinatonData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.QtyInBase, item.Gross, 0, 0, item.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, "", 0);
                    sourceLedgerData.Add(sourceData, destinatonData);
                }
            }

            return sourceLedgerData;
        }

        /// <summary>
        /// Posts the same pair as GetStockLedgerDataXElementRowWise when the header RT is 1; for
        /// any other RT only the source entry against StorageBin is written.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForDeliveries()
        {
            XElement sourceLedgerData = new XElement("StockLedger");

            int rNo = 0;

            foreach (ProductionJobworkBodyData item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;

                    if (_headerData.RT == 1)
                    {
                        XElement sourceData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0);
                        XElement destinatonData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.QtyInBase, item.Gross, 0, 0, item.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, "", 0);
                        sourceLedgerData.Add(sourceData, destinatonData);
                    }
                    else
                    {
                        XElement sourceData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0);
                        sourceLedgerData.Add(sourceData);
                    }
                }
            }
            return sourceLedgerData;
        }

        /// <summary>
        /// For each body row except the last, posts under that row's rNo the finished product, its
        /// scrap, and the BOM materials and adhoc components matched to it. A row with no product
        /// or no positive QtyInBase still has its scrap, BOM and adhoc entries checked.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptAgainestPO()
        {
            XElement sourceLedgerData = new XElement("StockLedger");

            int rNo = 0;

            foreach (ProductionJobworkBodyData item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;

                    if (item.Product.Id > 0 && item.QtyInBase > 0)
                    {
                        XElement destinatonData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.QtyInBase, item.Gross, 0, 0, item.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, "", 0);
                        sourceLedgerData.Add(destinatonData);
                    }

                    // Scrap weight is ScrapQty plus the base unit weight times DamagedQty, with
                    // the base unit looked up by the finished product's id. Example: ScrapQty 1,
                    // DamagedQty 4 and weight 0.5 give 3, posted for the scrap item in the first
                    // pair against ScrapBin; a total of 0 or less posts nothing.
                    if (item.Scrap.Id > 0)
                    {
                        MstBaseUnitData baseunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                        decimal scrapValue = item.ScrapQty + (baseunit.Weight * item.DamagedQty);

                        if (scrapValue > 0)
                        {
                            XElement destinationData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                       _headerData.Location.Id, item.Scrap.Id, scrapValue, item.Gross, 0, 0, item.Grade.Id, 0, _headerData.ScrapBin.Id, 0, "", 0);
                            sourceLedgerData.Add(destinationData);
                        }
                    }
                    // A BOM row matches when FinishedProduct equals the body product's name and
                    // AgainestRNo equals the body row's RNo. ConsumedQty is the value
                    // GetConsumedQtyOfRamaterials stored, so that method should run first after
                    // body changes; rows with 0 are skipped. Each entry goes in the second pair
                    // against StorageBin, with the BOM row's grade but the body row's Gross.
                    foreach (ProductionJobworkBodyData bomProduct in _bodyDataSourceForBOMProducts)
                    {
                        if (bomProduct.Product.Id > 0 && bomProduct.FinishedProduct == item.Product.Name && item.RNo == bomProduct.AgainestRNo && bomProduct.ConsumedQty > 0)
                        {
                            XElement sourceData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                bomProduct.Product.Id, 0, 0, bomProduct.ConsumedQty, item.Gross, bomProduct.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0);
                            sourceLedgerData.Add(sourceData);
                        }
                    }

                    // Adhoc components match the same way and post the ConsumedWeight stored by
                    // GetConsumedWeightOfAdhoc in the second pair against AdhocBin; unlike BOM
                    // entries, they carry the body row's grade.
                    foreach (ProductionJobworkBodyData adhocProduct in _bodyDataSourceForAdhocProducts)
                    {
                        if (adhocProduct.Component.Id > 0 && adhocProduct.FinishedProduct == item.Product.Name && item.RNo == adhocProduct.AgainestRNo && adhocProduct.ConsumedWeight > 0)
                        {
                            XElement destinationData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                                       adhocProduct.Component.Id, 0, 0, adhocProduct.ConsumedWeight, item.Gross, item.Grade.Id, 0, _headerData.AdhocBin.Id, 0, "", 0);
                            sourceLedgerData.Add(destinationData);
                        }
                    }
                }
            }

            return sourceLedgerData;
        }

        /// <summary>
        /// Writes a source and destination pair per BOM row that has a product id, using
        /// GetStockLedgerDataXElement and DateAsString instead of the production variants. The
        /// source takes NewQty plus Lost out of StorageBin, and the destination puts only NewQty
        /// into ToStorageBin. For example, NewQty 8 and Lost 2 post 10 out and 8 in.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForMaterialReturnFromJobwork()
        {
            XElement sourceLedgerData = new XElement("StockLedger");

            int rNo = 0;

            foreach (ProductionJobworkBodyData item in _bodyDataSourceForBOMProducts)
            {
                // rNo advances only for written rows, so the bound counts written rows, not
                // positions. With four BOM rows where the second has product id 0, rows 1, 3 and 4
                // are written as rNo 1, 2 and 3.
                if (rNo < _bodyDataSourceForBOMProducts.Count - 1)
                {
                    if (item.Product.Id > 0)
                    {
                        rNo += 1;
                        XElement sourceData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                                            item.Product.Id, 0, 0, (item.NewQty + item.Lost), item.Gross, item.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0);
                        XElement destinatonData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                                              item.Product.Id, item.NewQty, item.Gross, 0, 0, item.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, "", 0);
                        sourceLedgerData.Add(sourceData, destinatonData);
                    }
                }
            }

            return sourceLedgerData;
        }

        /// <summary>
        /// For each body row except the last that has a product, posts Qty in the first pair
        /// against ToStorageBin. When Qty is positive, it then posts the same Qty in the second
        /// pair against StorageBin under the next rNo.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForMaterialReturnFromDelivery()
        {
            XElement sourceLedgerData = new XElement("StockLedger");

            int rNo = 0;

            // rowIndex tracks position for the last-row bound, while rNo numbers entries, rising
            // once per row and once more per second entry. Example: two rows with Qty 5 and 3 give
            // rNo 1 and 2 for the first and 3 and 4 for the second; a row without a product still
            // uses up one rNo.
            int rowIndex = 0;
            foreach (ProductionJobworkBodyData item in _bodyDataSource)
            {
                if (rowIndex++ < _bodyDataSource.Count - 1)
                {
                    rNo += 1;

                    if (item.Product.Id > 0)
                    {
                        XElement destinationData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.Qty, item.Gross, 0, 0, item.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, "", 0);
                        sourceLedgerData.Add(destinationData);

                        // A row with Qty of 0 or less still gets the first entry but no second
                        // one.
                        if (item.Qty > 0)
                        {
                            rNo += 1;
                            destinationData = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.Qty, item.Gross, item.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0);
                            sourceLedgerData.Add(destinationData);
                        }
                    }
                }
            }

            return sourceLedgerData;
        }

        /// <summary>
        /// For each body row except the last that has a product, sets ConsumedQty on every BOM row
        /// matching it by finished product name and AgainestRNo. A matched BOM row without a
        /// product id is left unchanged, and unmatched BOM rows keep their previous ConsumedQty.
        /// </summary>
        public void GetConsumedQtyOfRamaterials()
        {
            int rNo = 0;
            decimal ConsumedQty = 0;

            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkBodyData item in _bodyDataSource)
                {
                    rNo += 1;
                    if (rNo < _bodyDataSource.Count)
                    {
                        if (item.Product.Id > 0)
                        {
                            foreach (ProductionJobworkBodyData bomProduct in _bodyDataSourceForBOMProducts)
                            {
                                if (item.Product.Name == bomProduct.FinishedProduct && item.RNo == bomProduct.AgainestRNo)
                                {
                                    // The base unit is looked up again for each matching BOM row
                                    // and is keyed by the finished product's id, not the BOM
                                    // material's.
                                    MstBaseUnitData baseunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                                    // Consumed = (Qty×W + Damaged×W + Scrap) × EffectiveQty / W,
                                    // where W is the base unit weight. Example: Qty 10, Damaged 2,
                                    // W 0.5, Scrap 1 and Effective 3 give (5 + 1 + 1) × 3 / 0.5 =
                                    // 42. With W of zero or less ConsumedQty is 0.
                                    ConsumedQty = 0;
                                    if (baseunit.Weight > 0)
                                        ConsumedQty = ((item.Qty * baseunit.Weight) + (item.DamagedQty * baseunit.Weight) + item.ScrapQty) * bomProduct.EffectiveQty / baseunit.Weight;

                                    // Rounds to six decimal places through a string round trip;
                                    // the format and Convert.ToDecimal both use the current
                                    // culture, so the text parses back.
                                    ConsumedQty = Convert.ToDecimal(ConsumedQty.ToString("0.000000"));

                                    if (bomProduct.Product.Id > 0)
                                    {
                                        bomProduct.ConsumedQty = ConsumedQty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies scrap figures from each body row except the last onto the scrap rows that match
        /// it by finished product name, AgainestRNo and scrap id. It uses the body row's own
        /// Weight, not a base unit lookup. Example: ScrapQty 1, DamagedQty 4 and Weight 0.5 give
        /// SScrapQty 1, SDamagedQty 2 and ScrapProductQty 3.
        /// </summary>
        public void FillScrapQty()
        {
            int rNo = 0;

            foreach (ProductionJobworkBodyData item in _bodyDataSource)
            {
                rNo += 1;
                if (rNo < _bodyDataSource.Count)
                {
                    foreach (ProductionJobworkBodyData bomProduct in _bodyDataSourceForScrapProducts)
                    {
                        if (item.Product.Name == bomProduct.FinishedProduct && item.RNo == bomProduct.AgainestRNo)
                            if (item.Scrap.Id == bomProduct.Scrap.Id)
                            {
                                bomProduct.SScrapQty = item.ScrapQty;
                                bomProduct.SDamagedQty = item.Weight * item.DamagedQty;
                                bomProduct.ScrapProductQty = (item.Weight * item.DamagedQty) + item.ScrapQty;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the header ElecUnits across all body rows, including the last, in proportion to
        /// each row's Qty plus DamagedQty times Weight. Example: rows weighing 10 and 30 with
        /// ElecUnits 200 get 50 and 150. The sum is taken first, so every share uses the same
        /// divisor.
        /// </summary>
        public void GetConsumedElectricityUnits()
        {
            decimal SumQty = 0;
            SumQty = _bodyDataSource.Sum(x => (x.Qty * x.Weight) + (x.DamagedQty * x.Weight));

            if (SumQty > 0)
            {
                foreach (ProductionJobworkBodyData item in _bodyDataSource)
                {
                    item.ConsumedElUnits = ((item.Qty * item.Weight) + (item.DamagedQty * item.Weight)) * _headerData.ElecUnits / SumQty;
                }
            }
            else
            {
                // When the total is zero or less, only rows whose Qty and DamagedQty are both 0
                // are reset to 0, and other rows keep their earlier value. ToList forces the lazy
                // Select to run, because its side effect is what matters here.
                _bodyDataSource.Where(x => x.Qty == 0 && x.DamagedQty == 0).Select(x => { x.ConsumedElUnits = 0; return x; }).ToList();
            }
        }

        /// <summary>
        /// Consumed adhoc weight = Qty × WeightLoss. The multiply and divide by W cancel, but a W
        /// of zero or less gives 0.
        /// </summary>
        public void GetConsumedWeightOfAdhoc()
        {
            // rNo counts positions, so the last body row is skipped, as in
            // GetConsumedQtyOfRamaterials.
            int rNo = 0;
            decimal ConsumedWeight = 0;

            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkBodyData item in _bodyDataSource)
                {
                    rNo += 1;
                    if (rNo < _bodyDataSource.Count)
                    {
                        if (item.Product.Id > 0)
                        {
                            foreach (ProductionJobworkBodyData adhocProduct in _bodyDataSourceForAdhocProducts)
                            {
                                if (item.Product.Name == adhocProduct.FinishedProduct && item.RNo == adhocProduct.AgainestRNo)
                                {
                                    // A zero WeightLoss or W gives a ConsumedWeight of 0.
                                    ConsumedWeight = 0;
                                    if (adhocProduct.WeightLoss != 0)
                                    {
                                        // The base unit is looked up only when WeightLoss is
                                        // non-zero. Example: Qty 10, WeightLoss 0.2 and W 0.5 give
                                        // 5 × 0.2 / 0.5 = 2.
                                        MstBaseUnitData baseunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                                        if (baseunit.Weight > 0)
                                        {
                                            ConsumedWeight = (item.Qty * baseunit.Weight) * adhocProduct.WeightLoss / baseunit.Weight;
                                        }
                                    }

                                    // Adhoc rows without a component id are matched but keep their
                                    // old ConsumedWeight.
                                    if (adhocProduct.Component.Id > 0)
                                    {
                                        adhocProduct.ConsumedWeight = ConsumedWeight;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the BOM consumption of each body row except the last into finished, damaged and
        /// scrap parts on the matched BOM rows, without rounding. Example: Qty 10, DamagedQty 2,
        /// ScrapQty 1, EffectiveQty 3 and W 0.5 give FGRMQty 30, DRMQty 6 and SRMQty 6. These add
        /// up to the 42 that GetConsumedQtyOfRamaterials stores for the same row.
        /// </summary>
        public void GetConsumedQtyOfFinishedGoodAndScrapRamaterials()
        {
            int rNo = 0;
            decimal ConsumedQty = 0;
            decimal ConsumedDamagedQty = 0;
            decimal ConsumedScrapQty = 0;

            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkBodyData item in _bodyDataSource)
                {
                    rNo += 1;
                    if (rNo < _bodyDataSource.Count)
                    {
                        if (item.Product.Id > 0)
                        {
                            foreach (ProductionJobworkBodyData bomProduct in _bodyDataSourceForBOMProducts)
                            {
                                if (item.Product.Name == bomProduct.FinishedProduct && item.RNo == bomProduct.AgainestRNo)
                                {
                                    MstBaseUnitData baseunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                                    ConsumedQty = 0;
                                    ConsumedDamagedQty = 0;
                                    ConsumedScrapQty = 0;
                                    // With W of zero or less, all three parts stay 0. SRMQty alone
                                    // is divided by W, because ScrapQty is not first multiplied by
                                    // it.
                                    if (baseunit.Weight > 0)
                                    {
                                        ConsumedQty = ((item.Qty * baseunit.Weight) * bomProduct.EffectiveQty) / baseunit.Weight;
                                        ConsumedDamagedQty = ((item.DamagedQty * baseunit.Weight) * bomProduct.EffectiveQty) / baseunit.Weight;
                                        ConsumedScrapQty = ((item.ScrapQty) * bomProduct.EffectiveQty) / baseunit.Weight;
                                    }
                                    if (bomProduct.Product.Id > 0)
                                    {
                                        bomProduct.FGRMQty = ConsumedQty;
                                        bomProduct.DRMQty = ConsumedDamagedQty;
                                        bomProduct.SRMQty = ConsumedScrapQty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one PendingData entry per body row except the last, with the row's Qty as
        /// PendingValue, the header branch and party, and pendingType as its integer value;
        /// PendingToBranchId is always 0.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForJobworkPlanning(TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement Products = new XElement("Pending");

            int rNo = 0;
            foreach (ProductionJobworkBodyData bodyData in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {

                    rNo += 1;
                    // Writes the 1-based position back to each body row's RNo, which the BOM,
                    // scrap and adhoc matching above compares with AgainestRNo.
                    bodyData.RNo = rNo;
                    // _pendingId is a field that is not reset here, so each call keeps numbering
                    // on from the last id used; starting at 5, three rows get 6, 7 and 8.
                    _pendingId += 1;

                    XElement product = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                    new XAttribute("PendingId", _pendingId),                               
                                    new XAttribute("RNo", rNo),
                                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                    new XAttribute("PendingBaseId", _headerData.Party.Id),
                                    new XAttribute("PendingItemId", bodyData.Product.Id),                                   
                                    new XAttribute("PendingValue", bodyData.Qty),
                                    new XAttribute("PendingToBranchId", 0)
                                  );
                    Products.Add(product);
                }
            }

            return Products;
        }
    }
}
