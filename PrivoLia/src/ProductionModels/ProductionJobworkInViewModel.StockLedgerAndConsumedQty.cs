/*
 * Loads a job-work-in transaction from XML into the view model's header, attachment, charges and
 * BOM state, builds StockLedger XML elements from the body rows, and computes per-row consumption,
 * scrap and electricity figures. Rows in _bodyDataSource hold the finished products. BOM, adhoc
 * and scrap rows sit in their own collections and belong to a body row when FinishedProduct equals
 * its Product.Name and AgainestRNo equals its RNo. Most loops over _bodyDataSource leave out its
 * final row, while GetTotalValuesOfTotalCostsAndLCostPerUnit and GetConsumedElectricityUnits cover
 * every row. The material receipt ledger posts the ConsumedQty and ConsumedWeight values that the
 * consumption methods last wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkInViewModel
    {
        /// <summary>
        /// Resets all twelve attachment path fields to empty. DocumentAttachmentFillingProcess
        /// writes only the paths whose attribute is non-empty and never touches the Destination or
        /// Image paths. Calling this first keeps paths from a previously loaded transaction from
        /// surviving.
        /// </summary>
        void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
            _documentAttachmentsData.DestinationPath1 = string.Empty;
            _documentAttachmentsData.DestinationPath2 = string.Empty;
            _documentAttachmentsData.DestinationPath3 = string.Empty;
            _documentAttachmentsData.ImagePath1 = string.Empty;
            _documentAttachmentsData.ImagePath2 = string.Empty;
            _documentAttachmentsData.ImagePath3 = string.Empty;
            _documentAttachmentsData.DocPath1 = string.Empty;
            _documentAttachmentsData.DocPath2 = string.Empty;
            _documentAttachmentsData.DocPath3 = string.Empty;
        }

        /// <summary>
        /// Reads attachment paths from every child of XEle, and a later child's non-empty value
        /// overwrites an earlier one. Each child must carry DocumentPath1 to DocumentPath3, because
        /// .Value on a missing attribute throws NullReferenceException. An empty value leaves the
        /// matching fields as they were.
        /// </summary>
        void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement chld in XEle.Elements())
            {
                // The application base directory is put in front of each stored relative path to
                // form DocumentPath1 to DocumentPath3.
                string bDirectory = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo dInfo = new DirectoryInfo(bDirectory);
                if (!dInfo.Exists)
                    dInfo.Create();

                if (!string.IsNullOrEmpty(chld.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = chld.Attribute("DocumentPath1").Value;
                    // Remove(0, 10) drops the first ten characters, the length of "Documents\", so
                    // "Documents\a.pdf" is kept in DocPath1 as "a.pdf".
                    if (_documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                    // DocumentPath1 keeps the unstripped value, so for "Documents\a.pdf" it
                    // becomes the base directory followed by "Documents\a.pdf", while DocPath1
                    // holds only "a.pdf".
                    _documentAttachmentsData.DocumentPath1 = bDirectory + chld.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(chld.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = chld.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = bDirectory + chld.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(chld.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = chld.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 = bDirectory + chld.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Walks two levels below the root and hands each element named Products to
        /// BOMBodyFillingValues, then recomputes the footer through UpdateFooterData. Elements with
        /// any other name are ignored.
        /// </summary>
        public void FillingValuesOfBOMProducts(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement processXEle in editedDataXEle.Elements())
            {
                foreach (XElement headerXEle in processXEle.Elements())
                {
                    switch (headerXEle.Name.ToString())
                    {
                        case "Products":
                            BOMBodyFillingValues(headerXEle);
                            UpdateFooterData();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Same two-level walk as FillingValuesOfBOMProducts, but each Products element goes to
        /// BOMBodyFillingValuesForJWIn, and the footer is recomputed after each one.
        /// </summary>
        public void FillingValuesOfBOMProductsForJWIn(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement processXEle in editedDataXEle.Elements())
            {
                foreach (XElement headerXEle in processXEle.Elements())
                {
                    switch (headerXEle.Name.ToString())
                    {
                        case "Products":
                            BOMBodyFillingValuesForJWIn(headerXEle);
                            UpdateFooterData();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Updates rows already in _bodyDataSourceForBOMProducts from ProductsData elements and
        /// never adds rows, and child elements with other names are skipped. An element changes
        /// only the BOM rows whose Product.Id equals its ProductId, and only when its RouteId is 1.
        /// Every such row is updated, not just the first.
        /// </summary>
        public void BOMBodyFillingValuesForJWIn(XElement productsXEle)
        {
            if (productsXEle != null)
            {
                foreach (XElement prodData in productsXEle.Elements())
                {
                    if (prodData.Name.ToString() == "ProductsData")
                    {
                        // routeId starts at 0 for each element, so an element without a RouteId
                        // attribute never matches any row.
                        int routeId = 0;
                        foreach (var item in _bodyDataSourceForBOMProducts)
                        {
                            if (prodData.Attribute("ProductId") != null)
                            {
                                if (prodData.Attribute("RouteId") != null)
                                    routeId = Convert.ToInt32(prodData.Attribute("RouteId").Value);

                                // Example: ProductId 42, RouteId 1 and SizeId 7 set Grade from id
                                // 7 on each BOM row for product 42. With RouteId 2 nothing
                                // changes.
                                if (routeId == 1 && item.Product.Id == Convert.ToInt64(prodData.Attribute("ProductId").Value))
                                {
                                    if (prodData.Attribute("SizeId") != null)
                                        item.Grade = lh.GetCommonMstData(prodData.Attribute("SizeId").Value);
                                    // A ProjectId of 0 or less keeps the row's existing
                                    // AgainestTransId.
                                    if (prodData.Attribute("ProjectId") != null && Convert.ToInt64(prodData.Attribute("ProjectId").Value) > 0)
                                    {
                                        item.AgainestTransId = Convert.ToInt64(prodData.Attribute("ProjectId").Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the header attributes of each child into _headerData, so with several children
        /// the last one wins. ExchangeRate, RefBillNo, RefBillDate, Remarks and LRNo are read
        /// without a null check, so each child must carry them or .Value throws
        /// NullReferenceException. The other lookups are skipped when their attribute is absent and
        /// leave the field unchanged.
        /// </summary>
        void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are restored. Otherwise _transId is
                // reset to 0 and the date to the current time, while every other attribute is
                // still copied from the XML.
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
                    // Branch, Party and ContraAccount are fetched from the database by id and then
                    // passed through ValidateWithGivenIdAndList with their selection list, unlike
                    // the fields read with GetCommonMstData.
                    CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(cmd, BranchList);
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
                // ExchangeRate is parsed as a decimal, and ChargesDeductionsFillingValues later
                // copies it into each charge entry it builds.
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
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                }
                // From here on, several attributes fill fields with different names:
                // ServiceTaxAccountId to ToStorageBin, BeatId to DamagedBin, RouteId to ScrapBin,
                // AreaId to AdhocBin, WarehouseId to ElecUnits, LRDate to EffectiveFrom,
                // VATAccountId to FinishedProduct and LRNo to FinishedProductQty. Code that reads
                // or writes this XML has to use the same pairing.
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
                if (headerDataXEle.Attribute("WarehouseId") != null)
                {
                    // ElecUnits is the total that GetConsumedElectricityUnits shares out across
                    // the body rows.
                    _headerData.ElecUnits = Convert.ToInt32(headerDataXEle.Attribute("WarehouseId").Value);
                }
                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.EffectiveFrom = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    // If the finished product's id is not yet in ProductList, it is added first.
                    // That way the list holds the entry before ValidateWithGivenIdAndList is
                    // called against it.
                    List<CommonMstData> filterCommonData = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("VATAccountId").Value))).ToList();
                    if (filterCommonData.Count == 0)
                    {
                        ProductList.Add(lh.GetCommonMstData(headerDataXEle.Attribute("VATAccountId").Value));
                    }
                    CommonMstData finishedProduct = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                    _headerData.FinishedProduct = lh.ValidateWithGivenIdAndList(finishedProduct, ProductList);
                }
                // The LRNo attribute must exist, but an empty value is allowed and keeps the
                // previous FinishedProductQty.
                if (!string.IsNullOrEmpty(headerDataXEle.Attribute("LRNo").Value))
                {
                    _headerData.FinishedProductQty = Convert.ToDecimal(headerDataXEle.Attribute("LRNo").Value);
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
        /// Sets ByValue and ByQty as integers from the CDByValue and CDByQty attributes. Both
        /// attributes are required, and the last child's values are the ones kept.
        /// </summary>
        public void AddToCostValuesFilling(XElement headerXEle)
        {
            foreach (var headerDataXEle in headerXEle.Elements())
            {
                _chargesDeductionHeaderData.ByValue = Convert.ToInt32(headerDataXEle.Attribute("CDByValue").Value);
                _chargesDeductionHeaderData.ByQty = Convert.ToInt32(headerDataXEle.Attribute("CDByQty").Value);
            }
        }
        /// <summary>
        /// Appends one ProductionJobworkInBodyData per ProductsData element to sampleList, carrying
        /// only PendingId and PendingBalanceQty. sampleList is not cleared here, so a second call
        /// adds the rows again. A row object is also built for elements with other names, but it is
        /// not added.
        /// </summary>
        public void BodyFillingValuesForMIofPO(XElement productsXEle)
        {
            if (productsXEle != null)
            {
                foreach (XElement prodData in productsXEle.Elements())
                {
                    ProductionJobworkInBodyData data = new ProductionJobworkInBodyData(this);
                    if (prodData.Name.ToString() == "ProductsData")
                    {
                        if (prodData.Attribute("PendingId") != null)
                        {
                            data.PendingId = Convert.ToInt64(prodData.Attribute("PendingId").Value);
                        }
                        if (prodData.Attribute("PendingBalanceQty") != null)
                        {
                            data.PendingBalanceQty = Convert.ToDecimal(prodData.Attribute("PendingBalanceQty").Value);
                        }
                        sampleList.Add(data);
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes TotalCost and CostPerUnit for every body row, including the last, then
        /// refreshes the footer. Example: AssVal 100, AllocatedCharges 10, AllocatedDeduction 5 and
        /// Qty 5 give TotalCost 105 and CostPerUnit 21.
        /// </summary>
        public void GetTotalValuesOfTotalCostsAndLCostPerUnit()
        {
            foreach (ProductionJobworkInBodyData data in _bodyDataSource)
            {
                data.TotalCost = data.AssVal + data.AllocatedCharges - data.AllocatedDeduction;
                // A Qty of 0 or less gives CostPerUnit 0, which also keeps the decimal division
                // from throwing DivideByZeroException.
                if (data.Qty > 0)
                {
                    data.CostPerUnit = data.TotalCost / data.Qty;
                }
                else
                {
                    data.CostPerUnit = 0;
                }
            }
            UpdateFooterData();
        }
        /// <summary>
        /// Rebuilds _chargesDeductionDataSource from ChargesDeductionsData elements. Each entry
        /// takes the header date and exchange rate when it is built, so HeaderFillingValues has to
        /// set them before this runs.
        /// </summary>
        void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData data = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, new CommonMstData(), "3");
                    // AccountId, Charges, Deductions, ExecutiveId and LineInfo are all required,
                    // and a missing one throws.
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    data.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                    data.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);
                    // When no executive in ExecutiveList has the given id, Executive keeps
                    // whatever the constructor gave it.
                    List<CommonMstData> filterExecutives = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (filterExecutives != null && filterExecutives.Count > 0)
                    {
                        data.Executive = filterExecutives[0];
                    }
                    data.LineInfo = dataXele.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(data);
                }
            }
            // One empty entry is always appended after the loaded rows, so the collection holds at
            // least one row even when the XML has none.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, new CommonMstData(), "3"));
        }

        #region StockLedger Entry RowWise
        /// <summary>
        /// Builds one StockLedger entry per body row except the last, numbering rows 1 to Count -
        /// 1. QtyInBase and Gross go in the 10th and 11th arguments, with zeros in the 8th and 9th,
        /// posted against the header StorageBin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialIssueForPO()
        {

            XElement sLedgerXEle = new XElement("StockLedger");
            int rowNo = 0;
            foreach (ProductionJobworkInBodyData data in _bodyDataSource)
            {
                // rowNo counts the rows already written, so the test fails only on the final row.
                // Example: with 3 rows, the first two get rowNo 1 and 2 and the third is skipped.
                // With 0 or 1 rows the result is an empty StockLedger element.
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo++;
                    XElement ledgerXEle = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase,
                                data.Gross, data.Grade.Id, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    sLedgerXEle.Add(ledgerXEle);
                }
            }
            return sLedgerXEle;
        }
        /// <summary>
        /// Writes two entries per body row except the last, and both share one rowNo.
        /// ledgerXEleFrom puts QtyInBase and Gross in the 10th and 11th arguments against
        /// StorageBin. ledgerXEleTo puts them in the 8th and 9th against ToStorageBin, so the two
        /// mirror each other in slots and bins.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement sLedgerXEle = new XElement("StockLedger");
            int rowNo = 0;
            foreach (ProductionJobworkInBodyData data in _bodyDataSource)
            {

                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo++;
                    XElement ledgerXEleFrom = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase,
                                data.Gross, data.Grade.Id, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    XElement ledgerXEleTo = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, data.Product.Id, data.QtyInBase, data.Gross, 0,
                                0, data.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, string.Empty, 0);
                    sLedgerXEle.Add(ledgerXEleFrom, ledgerXEleTo);
                }

            }
            return sLedgerXEle;
        }
        /// <summary>
        /// Produces the same entries as
        /// GetStockLedgerDataXElementRowWiseForInputForMaterialIssueForPO: QtyInBase and Gross in
        /// the 10th and 11th arguments against StorageBin, with the last row left out.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForDeliveryNote()
        {

            XElement sLedgerXEle = new XElement("StockLedger");
            int rowNo = 0;
            foreach (ProductionJobworkInBodyData data in _bodyDataSource)
            {
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo++;
                    XElement ledgerXEle = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase,
                                data.Gross, data.Grade.Id, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    sLedgerXEle.Add(ledgerXEle);
                }
            }
            return sLedgerXEle;
        }
        /// <summary>
        /// The reverse of the delivery-note entries: QtyInBase and Gross go in the 8th and 9th
        /// arguments, still against StorageBin, and the last body row is left out.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForRMReceived()
        {

            XElement sLedgerXEle = new XElement("StockLedger");
            int rowNo = 0;
            foreach (ProductionJobworkInBodyData data in _bodyDataSource)
            {
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo++;
                    XElement ledgerXEle = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, data.Product.Id, data.QtyInBase, data.Gross, 0,
                                0, data.Grade.Id, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    sLedgerXEle.Add(ledgerXEle);
                }
            }
            return sLedgerXEle;
        }
        /// <summary>
        /// For each body row except the last, writes the product entry against ToStorageBin, then
        /// an optional scrap entry, then one entry per matching BOM row and adhoc row. All of these
        /// share that body row's rowNo.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptAgainestPO()
        {

            XElement sLedgerXEle = new XElement("StockLedger");
            int rowNo = 0;
            foreach (ProductionJobworkInBodyData data in _bodyDataSource)
            {
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo++;
                    XElement ledgerXEle = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, data.Product.Id, data.QtyInBase, data.Gross, 0,
                                0, data.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, string.Empty, 0);
                    sLedgerXEle.Add(ledgerXEle);

                    // The scrap entry needs a scrap product on the row and a positive total.
                    // scrapQty adds the damaged units, converted by the base-unit weight, to the
                    // scrap weight. Example: ScrapQty 3, Weight 2 and DamagedQty 1 give 3 + 2 × 1
                    // = 5, posted to ScrapBin.
                    if (data.Scrap.Id > 0)
                    {
                        MstBaseUnitData mBUtmp = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        decimal scrapQty = data.ScrapQty + mBUtmp.Weight * data.DamagedQty;
                        if (scrapQty > 0)
                        {
                            XElement scrapLedgerXEle = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, data.Scrap.Id, scrapQty, data.Gross, 0, 0, data.Grade.Id, 0,
                                _headerData.ScrapBin.Id, 0, string.Empty, 0);
                            sLedgerXEle.Add(scrapLedgerXEle);
                        }

                    }

                    foreach (ProductionJobworkInBodyData bom in _bodyDataSourceForBOMProducts)
                    {
                        // BOM consumption goes in the 10th argument from ConsumedQty, which
                        // GetConsumedQtyOfRamaterials sets in this file. The entry carries the
                        // body row's Gross and the BOM row's own grade and posts against
                        // StorageBin. Rows with Product.Id 0 are skipped.
                        if (bom.Product.Id > 0 && bom.FinishedProduct == data.Product.Name && bom.AgainestRNo == data.RNo)
                        {
                            XElement bomLedgerXEle = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, bom.Product.Id, 0, 0, bom.ConsumedQty,
                                data.Gross, bom.Grade.Id, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                            sLedgerXEle.Add(bomLedgerXEle);
                        }
                    }
                    foreach (ProductionJobworkInBodyData adhoc in _bodyDataSourceForAdhocProducts)
                    {
                        // Adhoc entries use ConsumedWeight, which GetConsumedWeightOfAdhoc sets.
                        // They take the body row's grade rather than the adhoc row's and post
                        // against AdhocBin. Rows with Component.Id 0 are skipped.
                        if (adhoc.Component.Id > 0 && adhoc.FinishedProduct == data.Product.Name && adhoc.AgainestRNo == data.RNo)
                        {
                            XElement adhocLedgerXEle = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Location.Id, adhoc.Component.Id, 0, 0, adhoc.ConsumedWeight,
                                data.Gross, data.Grade.Id, 0, _headerData.AdhocBin.Id, 0, string.Empty, 0);
                            sLedgerXEle.Add(adhocLedgerXEle);
                        }
                    }

                }
            }
            return sLedgerXEle;
        }
        /// <summary>
        /// Writes one entry per BOM row that has a product and a positive NewQty + Lost, in the
        /// 10th argument against StorageBin with zero Gross. There is no loop over the body here:
        /// the block runs only when the body has at least two rows, and every entry gets rowNo 1.
        /// Example: NewQty 4 and Lost 1 post 5, while NewQty 0 and Lost 0 post nothing.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForMaterialReturnToJobwork()
        {

            XElement sLedgerXEle = new XElement("StockLedger");
            int rowNo = 0;
            if (rowNo < _bodyDataSource.Count - 1)
            {
                rowNo++;
                foreach (ProductionJobworkInBodyData bom in _bodyDataSourceForBOMProducts)
                {
                    if (bom.Product.Id > 0 && (bom.NewQty + bom.Lost) > 0)
                    {
                        XElement bomLedgerXEle = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                            _headerData.Location.Id, bom.Product.Id, 0, 0, bom.NewQty + bom.Lost,
                            0, bom.Grade.Id, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        sLedgerXEle.Add(bomLedgerXEle);
                    }

                }
            }
            return sLedgerXEle;
        }
        #endregion


        /// <summary>
        /// Sets ConsumedQty on each BOM row matched to a body row, covering every body row but the
        /// last and only those with a product. The formula reduces to (Qty + DamagedQty) ×
        /// EffectiveQty + ScrapQty × EffectiveQty / Weight, for example (10 + 1) × 0.5 + 3 × 0.5 /
        /// 2 = 6.25.
        /// </summary>
        public void GetConsumedQtyOfRamaterials()
        {
            int cnt = 0;
            decimal consumedQty = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkInBodyData data in _bodyDataSource)
                {
                    cnt++;
                    if (cnt < _bodyDataSource.Count)
                    {
                        if (data.Product.Id > 0)
                        {
                            foreach (ProductionJobworkInBodyData bom in _bodyDataSourceForBOMProducts)
                            {
                                if (data.Product.Name == bom.FinishedProduct && data.RNo == bom.AgainestRNo)
                                {
                                    // The unit weight comes from the finished product's base unit
                                    // data and is looked up again for each matching BOM row.
                                    MstBaseUnitData mBUtmp = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                                    // The formula is the total weight (good + damaged + scrap) ×
                                    // EffectiveQty, converted back to units by dividing by the
                                    // unit weight. For example, (10×2 + 1×2 + 3) × 0.5 / 2 = 6.25.
                                    // When the weight is 0, consumedQty is 0.
                                    consumedQty = 0;
                                    if (mBUtmp.Weight > 0)
                                        consumedQty = (data.Qty * mBUtmp.Weight + data.DamagedQty * mBUtmp.Weight + data.ScrapQty) * bom.EffectiveQty / mBUtmp.Weight;
                                    // Formatting and parsing back rounds the value to six
                                    // decimals, so for example 1/3 becomes 0.333333. Both steps
                                    // use the current culture, so the separator they produce and
                                    // read agrees.
                                    consumedQty = Convert.ToDecimal(consumedQty.ToString("0.000000"));
                                    // The result is computed for every matching row, but only rows
                                    // with a product keep it.
                                    if (bom.Product.Id > 0)
                                    {
                                        bom.ConsumedQty = consumedQty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies scrap figures from each body row except the last onto scrap rows with the same
        /// FinishedProduct, AgainestRNo and scrap id. It uses the body row's own Weight rather than
        /// the base unit lookup. Example: Weight 2, DamagedQty 1 and ScrapQty 3 give SScrapQty 3,
        /// SDamagedQty 2 and ScrapProductQty 5.
        /// </summary>
        public void FillScrapQty()
        {
            int cnt = 0;
            foreach (ProductionJobworkInBodyData data in _bodyDataSource)
            {
                cnt++;
                if (cnt < _bodyDataSource.Count)
                {
                    foreach (var item in _bodyDataSourceForScrapProducts)
                    {
                        if (data.Product.Name == item.FinishedProduct && data.RNo == item.AgainestRNo)
                        {
                            if (data.Scrap.Id == item.Scrap.Id)
                            {
                                item.SScrapQty = data.ScrapQty;
                                item.SDamagedQty = data.Weight * data.DamagedQty;
                                item.ScrapProductQty = data.Weight * data.DamagedQty + data.ScrapQty;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shares the header's ElecUnits across all body rows, including the last, in proportion to
        /// each row's weight, (Qty + DamagedQty) × Weight. Example: row weights 20 and 30 with
        /// ElecUnits 100 give 40 and 60.
        /// </summary>
        public void GetConsumedElectricityUnits()
        {
            decimal totalQty = 0;
            totalQty = _bodyDataSource.Sum(x => (x.Qty * x.Weight) + (x.DamagedQty * x.Weight));
            // The positive total also guards the division. The shares add up to ElecUnits apart
            // from decimal rounding.
            if (totalQty > 0)
            {
                foreach (ProductionJobworkInBodyData data in _bodyDataSource)
                {
                    data.ConsumedElUnits = ((data.Qty * data.Weight) + (data.DamagedQty * data.Weight)) * _headerData.ElecUnits / totalQty;
                }
            }
            else
            {
                // With a zero total, only rows whose Qty and DamagedQty are both 0 are reset to 0,
                // and rows with quantity but zero weight keep their old value. The assignment
                // inside Select runs only because ToList forces the query to run.
                var selectedProducts = _bodyDataSource.Where(x => x.Qty == 0 && x.DamagedQty == 0).Select(x =>
                {
                    x.ConsumedElUnits = 0;
                    return x;
                }).ToList();
            }
        }
        /// <summary>
        /// Adhoc consumption works out to Qty × WeightLoss, because the unit weight cancels out. A
        /// WeightLoss or unit weight of 0 gives a consumedQty of 0.
        /// </summary>
        public void GetConsumedWeightOfAdhoc()
        {
            int cnt = 0;
            decimal consumedQty = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkInBodyData data in _bodyDataSource)
                {
                    cnt++;
                    if (cnt < _bodyDataSource.Count)
                    {
                        if (data.Product.Id > 0)
                        {
                            foreach (ProductionJobworkInBodyData bom in _bodyDataSourceForAdhocProducts)
                            {
                                // Adhoc rows are matched to the body row by product name and RNo,
                                // as in GetConsumedQtyOfRamaterials. Example: Qty 10 and
                                // WeightLoss 0.2 give 2, whatever the unit weight. Unlike that
                                // method, this result is not rounded.
                                if (data.Product.Name == bom.FinishedProduct && data.RNo == bom.AgainestRNo)
                                {
                                    consumedQty = 0;
                                    // The base unit lookup happens only when WeightLoss is
                                    // non-zero.
                                    if (bom.WeightLoss != 0)
                                    {
                                        MstBaseUnitData mBUtmp = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                        if (mBUtmp.Weight > 0)
                                        {
                                            consumedQty = (data.Qty * mBUtmp.Weight) * bom.WeightLoss / mBUtmp.Weight;
                                        }
                                    }
                                    // Only rows with a component store the result, and the others
                                    // keep their previous ConsumedWeight.
                                    if (bom.Component.Id > 0)
                                    {
                                        bom.ConsumedWeight = consumedQty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Splits each matched BOM row's consumption into FGRMQty for good units, DRMQty for
        /// damaged units and SRMQty for scrap, for every body row but the last. Example: Qty 10,
        /// DamagedQty 1, ScrapQty 3, Weight 2 and EffectiveQty 0.5 give 5, 0.5 and 0.75. These add
        /// up to the 6.25 that GetConsumedQtyOfRamaterials stores as ConsumedQty, and no rounding
        /// is applied here.
        /// </summary>
        public void GetConsumedQtyOfFinishedGoodAndScrapRamaterials()
        {
            int cnt = 0;
            decimal consumedQty = 0;
            decimal consumedQtyDamaged = 0;
            decimal scrapQty = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkInBodyData data in _bodyDataSource)
                {
                    cnt++;
                    if (cnt < _bodyDataSource.Count)
                    {
                        if (data.Product.Id > 0)
                        {
                            foreach (ProductionJobworkInBodyData bom in _bodyDataSourceForBOMProducts)
                            {
                                if (data.Product.Name == bom.FinishedProduct && data.RNo == bom.AgainestRNo)
                                {
                                    MstBaseUnitData mBUtmp = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                    consumedQty = 0;
                                    consumedQtyDamaged = 0;
                                    scrapQty = 0;
                                    if (mBUtmp.Weight > 0)
                                    {
                                        consumedQty = data.Qty * mBUtmp.Weight * bom.EffectiveQty / mBUtmp.Weight;
                                        consumedQtyDamaged = data.DamagedQty * mBUtmp.Weight * bom.EffectiveQty / mBUtmp.Weight;
                                        // The scrap part is a weight, so dividing by the unit
                                        // weight turns it into units. For example, 3 × 0.5 / 2 =
                                        // 0.75. With a zero weight, all three values are 0.
                                        scrapQty = data.ScrapQty * bom.EffectiveQty / mBUtmp.Weight;
                                    }

                                    // Rows without a product keep their previous FGRMQty, DRMQty
                                    // and SRMQty.
                                    if (bom.Product.Id > 0)
                                    {
                                        bom.FGRMQty = consumedQty;
                                        bom.DRMQty = consumedQtyDamaged;
                                        bom.SRMQty = scrapQty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
