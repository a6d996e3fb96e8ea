/*
 * Rebuilds the stock-transfer-between-bins form of InterBranchViewModel from XML: attachment
 * paths, header fields and the product grid rows. The header method copies one header element's
 * attributes into _headerData and the shared fields _transId, _copyVNoNo, _copyVoucherMenu and
 * _pickListBinId. The two body methods rebuild _bodyDataSource from ProductsData elements, join
 * each one to the transfer element with the same RNo to get its locations and bins, and end by
 * calling AddNewRowToTheDataGridWithHeaderMstValues. The header should be filled before the body,
 * because body rows fall back to _headerData.Executive and the copy path reads _headerData.Branch,
 * Location, StorageBin and GetBarcodePurchaseRate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;


using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        /// <summary>
        /// Copies up to three attachment paths from each child element into
        /// _documentAttachmentsData. DocPathN keeps the stored relative value, and DocumentPathN
        /// gets the application base directory joined to it. If there are several children, later
        /// ones overwrite earlier ones. An empty attribute leaves the earlier value in place. A
        /// missing attribute makes .Value throw a NullReferenceException.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (var xele in XEle.Elements())
            {
                // DocumentPathN is built by plain string concatenation onto this value, so no
                // separator is inserted here and the stored path has to join directly onto the
                // base directory.
                string exePath = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo docDirectory = new DirectoryInfo(exePath);
                if (!docDirectory.Exists)
                    docDirectory.Create(); //Creating Directory if it not exists. Will not create the child folders   

                // Slot 1 of 3. The same steps repeat below for DocumentPath2 and DocumentPath3,
                // each one independent of the others.
                if (!String.IsNullOrEmpty(xele.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = xele.Attribute("DocumentPath1").Value;
                    // Ten is the length of "Documents\", so a stored value of "Documents\inv.pdf"
                    // becomes "inv.pdf" in DocPath1.
                    if (_documentAttachmentsData.DocPath1.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                    // This uses the untrimmed attribute, so for "Documents\inv.pdf" the full path
                    // keeps the Documents\ segment while DocPath1 does not.
                    _documentAttachmentsData.DocumentPath1 = exePath + xele.Attribute("DocumentPath1").Value;
                }
                // Slot 2 follows the same trim rule and full-path rule as slot 1.
                if (!String.IsNullOrEmpty(xele.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = xele.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = exePath + xele.Attribute("DocumentPath2").Value;
                }
                // Slot 3 follows the same trim rule and full-path rule as slot 1.
                if (!String.IsNullOrEmpty(xele.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = xele.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 = exePath + xele.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Resets only the full DocumentPathN values. DocPath1 to DocPath3 keep whatever the last
        /// fill stored.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
        }
        // --------------------STOCK TRANSFER BETWEEN BINS HEADER FILLING BEGINS--------------------------------

        public void HeaderFillingValuesAtEditModeForSTBB(XElement headerXEle, bool editMode)
        {

            // Each child element overwrites the same header fields, so with several children the
            // last one wins. Every attribute read without a null check is required, and a missing
            // one makes .Value throw.
            foreach (var xele in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept, and _copyVNoNo is read from
                // the TransporterId attribute. Otherwise _transId is reset to 0, _copyVNoNo takes
                // the source TransId, and the date becomes the current time.
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                    _copyVNoNo = Convert.ToInt64(xele.Attribute("TransporterId").Value);
                    _headerData.Date = Convert.ToDateTime(xele.Attribute("Date").Value);

                }
                else
                {
                    _transId = 0;
                    _copyVNoNo = Convert.ToInt64(xele.Attribute("TransId").Value);
                    _headerData.Date = DateTime.Now;
                }

                // MenuItemId and TransactedUser are the only optional header attributes. When they
                // are absent, _copyVoucherMenu and TransactedUser keep their earlier values.
                if (xele.Attribute("MenuItemId") != null)
                    _copyVoucherMenu = Convert.ToInt32(xele.Attribute("MenuItemId").Value);

                if (xele.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = xele.Attribute("TransactedUser").Value;
                }

                // The branch record found from BranchId is passed through
                // ValidateWithGivenIdAndList against BranchList. The copy body fill later reads
                // Branch.Id, so this must resolve to a non-null object.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BranchId").Value), BranchList);

                _headerData.Location = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("LocationId").Value);
                // StorageBin must not be null, because its Id is read on the next line and again
                // when the copy body fill computes balances.
                _headerData.StorageBin = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BinId").Value);
                _headerData.EditBinId = _headerData.StorageBin.Id;
                // _pickListBinId receives the same bin id as EditBinId, from a second lookup of
                // BinId.
                _pickListBinId = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BinId").Value).Id;

                //Filling Currency and Exchange Rate at Edit Mode.
                _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal parses with the current culture. A non-numeric or empty
                // ExchangeRate throws a FormatException.
                _headerData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);

                _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExecutiveId").Value);

                _headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
                // RefBillDate is required. An empty string makes Convert.ToDateTime throw a
                // FormatException.
                _headerData.RefBillDate = Convert.ToDateTime(xele.Attribute("RefBillDate").Value);
                _headerData.Remarks = xele.Attribute("Remarks").Value;
            }
        }
        //---------------------STOCK TRANSFER BETWEEN BINS HEADER FILLING ENDS--------------------------------------

        //----------------------STOCK TRANSFER BETWEEN BINS BODY FILLING BEGINS--------------------------------
        public void BodyFillingValuesForStockTransferBetweenBins(XElement productsXEle, XElement stockTransferBetweenBinsXEle, bool clearingRequired)
        {
            // When clearing is not required, the last row is removed, so at least one row must
            // exist; an empty list makes RemoveAt(-1) throw. The row appended at the end of the
            // previous fill is the one dropped here, and a new one is appended again at the end.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Only elements named ProductsData become rows. Sibling elements with other names are
            // skipped.
            foreach (var xele in productsXEle.Elements())
            {
                if (xele.Name.ToString() == "ProductsData")
                {
                    InterBranchBodyData data = new InterBranchBodyData(this);

                    // The Product must resolve to an object with an Id, because the base-unit
                    // lookup below reads data.Product.Id.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    data.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);

                    // The transfer element is optional. Without it, the row keeps the default
                    // locations and bins from the InterBranchBodyData constructor.
                    if (stockTransferBetweenBinsXEle != null && stockTransferBetweenBinsXEle.HasElements)
                    {
                        // Every transfer element's RNo is converted during the filter, so an
                        // element without RNo throws even when it would not match. If two elements
                        // share an RNo, for example RNo 3, the loop below assigns both in turn and
                        // the second one's locations and bins win.
                        List<XElement> list = stockTransferBetweenBinsXEle.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();

                        if (list != null && list.Count > 0)
                        {
                            foreach (var xeleList in list)
                            {
                                data.ToLocation = lh.GetMstNamefromDBifnotexistinLogsession(xeleList.Attribute("ToLocationId").Value);
                                data.FromLocation = lh.GetMstNamefromDBifnotexistinLogsession(xeleList.Attribute("FromLocationId").Value);
                                data.StorageBin = lh.GetMstNamefromDBifnotexistinLogsession(xeleList.Attribute("FromStorageBinId").Value);
                                // EditBodyBinId records the from-bin id as loaded, separate from
                                // StorageBin, which the user may later change.
                                data.EditBodyBinId = data.StorageBin.Id;
                                data.ToStorageBin = lh.GetMstNamefromDBifnotexistinLogsession(xeleList.Attribute("ToStorageBinId").Value);
                            }
                        }
                    }
                    // Qty, UnitId, CF and ExecutiveId are required attributes. PendingRaisedQty
                    // starts equal to Qty, and QtyInBase is Qty times CF; for example, Qty 4 with
                    // CF 12 gives 48.
                    data.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    data.PendingRaisedQty = data.Qty;
                    data.Unit = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
                    data.QtyInBase = data.Qty * data.CF;

                    // Each optional attribute is applied only when present, so absent ones leave
                    // the constructor defaults. Several XML names map to different properties:
                    // Narration3 to ConsignmentNo, AreaId to Brand, BeatId to Category, RouteId to
                    // SubCategory and Narration2 to PartNo2.
                    if (xele.Attribute("Rate") != null)
                        data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);

                    if (xele.Attribute("Narration3") != null)
                        data.ConsignmentNo = xele.Attribute("Narration3").Value;
                    if (xele.Attribute("AreaId") != null)
                        data.Brand = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("AreaId").Value);
                    if (xele.Attribute("BeatId") != null)
                        data.Category = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BeatId").Value);
                    if (xele.Attribute("RouteId") != null)
                        data.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("RouteId").Value);
                    if (xele.Attribute("TypeId") != null)
                        data.Type = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("TypeId").Value);
                    if (xele.Attribute("SubTypeId") != null)
                        data.SubType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubTypeId").Value);
                    if (xele.Attribute("StyleId") != null)
                        data.Style = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("StyleId").Value);
                    if (xele.Attribute("VariantId") != null)
                        data.Variant = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("VariantId").Value);
                    if (xele.Attribute("Narration2") != null)
                        data.PartNo2 = xele.Attribute("Narration2").Value;
                    if (xele.Attribute("ColorId") != null)
                        data.Color = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ColorId").Value);
                    if (xele.Attribute("LineInfo") != null)
                        data.LineInfo = xele.Attribute("LineInfo").Value;
                    if (xele.Attribute("SizeId") != null)
                        data.Size = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SizeId").Value);
                    if (xele.Attribute("RackId") != null)
                        data.Rack = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("RackId").Value);
                    if (xele.Attribute("StyleNo") != null)
                        data.StyleNo = xele.Attribute("StyleNo").Value;
                    // The base unit is looked up once per row using the product id, through a new
                    // MasterPropertiesHelper each time.
                    MstBaseUnitData bs = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = bs.BaseUnit;
                    data.Executive = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExecutiveId").Value);
                    // A row executive with Id 0 falls back to the header executive, so
                    // HeaderFillingValuesAtEditModeForSTBB must have run first for the fallback to
                    // carry a value.
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _headerData.Executive;
                    }

                    // CostCentreId is stored as a master record here. The copy method instead
                    // reads the same attribute as a numeric flag.
                    if (xele.Attribute("CostCentreId") != null)
                        data.CostCentre = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CostCentreId").Value);

                    //Filling Margin at edit mode.
                    if (xele.Attribute("MarginRate") != null)
                    {
                        data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                    }
                    //End Filling Margin at edit mode.

                    //Filling Sale Discount Percentage at Edit Mode.
                    if (xele.Attribute("SDiscRate") != null)
                    {
                        data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                    }
                    //End Sale Discount Percentage at Edit Mode.

                    //Filling MRP at edit mode.
                    if (xele.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                    }
                    //End Filling MRP at edit mode.

                    //Filling PRate, Sales Rate, VAT ratios, Currency and Exchange Rate at Edit Mode.
                    if (xele.Attribute("CustomsDuty") != null)
                    {
                        // The stored attributes map onto the row as follows: CustomsDuty to PRate,
                        // CustomsDutyRate to RatioWithVAT, AddlDutyRate to RatioWithoutVAT,
                        // AddlDuty to SalesRate, FreeUnitId to CurrencyId and BEDRate to
                        // ExchangeRate. In this method they are taken unconditionally whenever
                        // present.
                        data.PRate = Convert.ToDecimal(xele.Attribute("CustomsDuty").Value);
                    }
                    if (xele.Attribute("CustomsDutyRate") != null)
                    {
                        data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                    }
                    if (xele.Attribute("AddlDutyRate") != null)
                    {
                        data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("AddlDutyRate").Value);
                    }
                    if (xele.Attribute("AddlDuty") != null)
                    {
                        data.SalesRate = Convert.ToDecimal(xele.Attribute("AddlDuty").Value);
                    }
                    if (xele.Attribute("FreeUnitId") != null)
                    {
                        data.CurrencyId = Convert.ToInt64(xele.Attribute("FreeUnitId").Value);
                    }
                    if (xele.Attribute("BEDRate") != null)
                    {
                        data.ExchangeRate = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                    }
                    //End Filling PRate, Sales Rate, VAT ratios, Currency and Exchange Rate at Edit Mode.

                    //Filling Expiry Date at Edit Mode.
                    if (xele.Attribute("Date1") != null)
                    {
                        // Date1 holds the expiry date. A present but empty value throws a
                        // FormatException.
                        data.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);
                    }
                    //End Filling Expiry Date at Edit Mode.

                    if (xele.Attribute("LineInfo") != null)
                        data.LineInfo = xele.Attribute("LineInfo").Value;
                    // Rows are appended in XML element order. Nothing here sorts them by RNo.
                    _bodyDataSource.Add(data);
                }
            }
            // Appends the trailing row that the next non-clearing fill will remove.
            AddNewRowToTheDataGridWithHeaderMstValues();

        }

        /// <summary>
        /// Fills the grid from another voucher's products. It follows the same pattern as the edit
        /// fill, but adds menu-item conditions on PRate and currency, discount fields gated by the
        /// header barcode flag, and overrides from nested rate elements. When CostCentreId is 1, it
        /// splits each nested barcode into its own row of quantity 1; otherwise it computes a stock
        /// balance for the single row.
        /// </summary>
        public void BodyFillingValuesForStockTransferBetweenBinsCopyVNo(XElement productsXEle, XElement stockTransferBetweenBinsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (var xele in productsXEle.Elements())
            {
                // This is reset to 0 for every element, so a CostCentreId flag from one product
                // never carries over to the next.
                long _costCentre = 0;
                if (xele.Name.ToString() == "ProductsData")
                {
                    InterBranchBodyData data = new InterBranchBodyData(this);
                    // When MenuItemId is absent this stays 0, and the menu lookup below then
                    // matches only an entry whose MenuItemId is 0.
                    int _copyVNoMenuItemId = 0;
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    data.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);

                    if (xele.Attribute("CostCentreId") != null)
                        _costCentre = Convert.ToInt64(xele.Attribute("CostCentreId").Value);
                    if (xele.Attribute("MenuItemId") != null)
                        _copyVNoMenuItemId = Convert.ToInt32(xele.Attribute("MenuItemId").Value);


                    // The location and bin join works the same as in the edit fill: it matches on
                    // RNo, and the last matching element wins.
                    if (stockTransferBetweenBinsXEle != null && stockTransferBetweenBinsXEle.HasElements)
                    {
                        List<XElement> list = stockTransferBetweenBinsXEle.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();

                        if (list != null && list.Count > 0)
                        {
                            foreach (var xeleList in list)
                            {
                                data.ToLocation = lh.GetMstNamefromDBifnotexistinLogsession(xeleList.Attribute("ToLocationId").Value);
                                data.FromLocation = lh.GetMstNamefromDBifnotexistinLogsession(xeleList.Attribute("FromLocationId").Value);
                                data.StorageBin = lh.GetMstNamefromDBifnotexistinLogsession(xeleList.Attribute("FromStorageBinId").Value);
                                data.EditBodyBinId = data.StorageBin.Id;
                                data.ToStorageBin = lh.GetMstNamefromDBifnotexistinLogsession(xeleList.Attribute("ToStorageBinId").Value);
                            }
                        }
                    }
                    // Quantity handling matches the edit fill: PendingRaisedQty equals Qty, and
                    // QtyInBase is Qty times CF.
                    data.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    data.PendingRaisedQty = data.Qty;
                    data.Unit = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
                    data.QtyInBase = data.Qty * data.CF;

                    if (xele.Attribute("Rate") != null)
                        data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);

                    if (xele.Attribute("Narration3") != null)
                        data.ConsignmentNo = xele.Attribute("Narration3").Value;
                    if (xele.Attribute("AreaId") != null)
                        data.Brand = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("AreaId").Value);
                    if (xele.Attribute("BeatId") != null)
                        data.Category = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BeatId").Value);
                    if (xele.Attribute("RouteId") != null)
                        data.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("RouteId").Value);
                    if (xele.Attribute("TypeId") != null)
                        data.Type = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("TypeId").Value);
                    if (xele.Attribute("SubTypeId") != null)
                        data.SubType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubTypeId").Value);
                    if (xele.Attribute("StyleId") != null)
                        data.Style = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("StyleId").Value);
                    if (xele.Attribute("VariantId") != null)
                        data.Variant = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("VariantId").Value);
                    if (xele.Attribute("Narration2") != null)
                        data.PartNo2 = xele.Attribute("Narration2").Value;
                    if (xele.Attribute("ColorId") != null)
                        data.Color = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ColorId").Value);
                    if (xele.Attribute("SizeId") != null)
                        data.Size = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SizeId").Value);
                    if (xele.Attribute("RackId") != null)
                        data.Rack = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("RackId").Value);
                    if (xele.Attribute("StyleNo") != null)
                        data.StyleNo = xele.Attribute("StyleNo").Value;
                    MstBaseUnitData bs = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = bs.BaseUnit;

                    // ExecutiveId is required here too, and an Id of 0 falls back to the header
                    // executive.
                    data.Executive = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ExecutiveId").Value);

                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _headerData.Executive;
                    }

                    //Filling Margin.
                    if (xele.Attribute("MarginRate") != null)
                    {
                        data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                    }
                    //End Filling Margin.

                    //Filling Sale Discount Percentage.
                    if (xele.Attribute("SDiscRate") != null)
                    {
                        data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                    }
                    //End Sale Discount Percentage.

                    //Filling MRP.
                    if (xele.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                    }

                    // DiscRate and Disc are copied only when the header's GetBarcodePurchaseRate
                    // equals 1. For any other value they keep their defaults.
                    if (_headerData.GetBarcodePurchaseRate == 1)    //When Barcode Product are Selected
                    {
                        if (xele.Attribute("DiscRate") != null)
                            data.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                        if (xele.Attribute("Disc") != null)
                            data.Disc = Convert.ToDecimal(xele.Attribute("Disc").Value);
                    }
                    //End Filling MRP.

                    //Filling PRate, Sales Rate, VAT ratios, Currency and Exchange Rate.
                    List<LandevelMenuItemData> objDataList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(_copyVNoMenuItemId)).ToList();

                    if (xele.Attribute("CustomsDuty") != null)
                    {
                        // CustomsDuty becomes PRate only when a source menu item was found and
                        // neither its id nor its base id is
                        // PurchaseAndPurchaseOrdersLinkedDCSCAndSC. With no match, PRate can still
                        // come from the nested PRate attribute below.
                        if (objDataList != null && objDataList.Count > 0)
                        {
                            if (objDataList[0].MenuItemId != (int)MenuItemId.PurchaseAndPurchaseOrdersLinkedDCSCAndSC && objDataList[0].BaseMenuItemId != (int)MenuItemId.PurchaseAndPurchaseOrdersLinkedDCSCAndSC)
                            {
                                data.PRate = Convert.ToDecimal(xele.Attribute("CustomsDuty").Value);
                            }
                        }
                    }
                    if (xele.Attribute("CustomsDutyRate") != null)
                    {
                        data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                    }
                    if (xele.Attribute("AddlDutyRate") != null)
                    {
                        data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("AddlDutyRate").Value);
                    }
                    if (xele.Attribute("AddlDuty") != null)
                    {
                        data.SalesRate = Convert.ToDecimal(xele.Attribute("AddlDuty").Value);
                    }

                    if (objDataList != null && objDataList.Count > 0)
                    {
                        // FreeUnitId and BEDRate are copied only when the source menu item or its
                        // base is CES. Nested CurrencyId and ExchangeRate values below can still
                        // override them.
                        if (objDataList[0].MenuItemId == (int)MenuItemId.CES || objDataList[0].BaseMenuItemId == (int)MenuItemId.CES)
                        {
                            if (xele.Attribute("FreeUnitId") != null)
                            {
                                data.CurrencyId = Convert.ToInt64(xele.Attribute("FreeUnitId").Value);
                            }
                            if (xele.Attribute("BEDRate") != null)
                            {
                                data.ExchangeRate = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                            }
                        }
                    }
                    //End Filling PRate, Sales Rate, VAT ratios, Currency and Exchange Rate.

                    //Filling Expiry Date.
                    if (xele.Attribute("Date1") != null)
                    {
                        data.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);
                    }
                    //End Filling Expiry Date.

                    if (xele.HasElements)
                    {
                        // Nested values sit two levels down, in the children of the product's
                        // children. Each grandchild's attributes overwrite the row values set from
                        // the top-level attributes, so the last one read wins.
                        foreach (var xele2 in xele.Elements())
                        {
                            foreach (var xele3 in xele2.Elements())
                            {
                                if (xele3.Attribute("PRate") != null)
                                {
                                    data.PRate = Convert.ToDecimal(xele3.Attribute("PRate").Value);
                                }

                                if (xele3.Attribute("SalesRate") != null)
                                {
                                    data.SalesRate = Convert.ToDecimal(xele3.Attribute("SalesRate").Value);
                                }

                                if (xele3.Attribute("SDiscRate") != null)
                                {
                                    data.SaleDiscPercentage = Convert.ToDecimal(xele3.Attribute("SDiscRate").Value);
                                }
                                if (xele3.Attribute("CurrencyId") != null)
                                {
                                    data.CurrencyId = Convert.ToInt64(xele3.Attribute("CurrencyId").Value);
                                }
                                if (xele3.Attribute("ExchangeRate") != null)
                                {
                                    data.ExchangeRate = Convert.ToDecimal(xele3.Attribute("ExchangeRate").Value);
                                }
                                if (xele3.Attribute("RatioWithVAT") != null)
                                {
                                    data.RatioWithVAT = Convert.ToDecimal(xele3.Attribute("RatioWithVAT").Value);
                                }
                                if (xele3.Attribute("RatioWithoutVAT") != null)
                                {
                                    data.RatioWithoutVAT = Convert.ToDecimal(xele3.Attribute("RatioWithoutVAT").Value);
                                }
                                if (xele3.Attribute("SchemeQty") != null)
                                    data.SchemeQty = Convert.ToDecimal(xele3.Attribute("SchemeQty").Value);
                                if (xele3.Attribute("SchemeDiscRate") != null)
                                    data.SchemeDiscRate = Convert.ToDecimal(xele3.Attribute("SchemeDiscRate").Value);

                                // A flag of 1 produces one row per grandchild, each built from the
                                // row values at that moment, including this grandchild's rates,
                                // with LineInfo set from its Barcode. For example, three
                                // grandchildren give three rows of Qty 1.
                                if (_costCentre == 1)
                                {
                                    InterBranchBodyData newData = new InterBranchBodyData(this);
                                    FillingUniqueBarcodeProductsData(newData, data);
                                    if (xele3.Attribute("Barcode") != null)
                                        newData.LineInfo = xele3.Attribute("Barcode").Value;
                                    _bodyDataSource.Add(newData);
                                }
                                else
                                {
                                    // Without the flag, only the first grandchild of each child is
                                    // applied, because its attributes were assigned before this
                                    // break. The outer loop still moves on to the next child.
                                    break;
                                }
                            }
                        }
                    }

                    // The original row is added only in the non-split case. With a flag of 1 and
                    // no nested elements, the product adds no row at all.
                    if (_costCentre != 1)
                    {
                        if (xele.Attribute("LineInfo") != null)
                            data.LineInfo = xele.Attribute("LineInfo").Value;

                        // Balance is computed for the header's branch, location and bin ids, so
                        // those three header objects must already be set. Split rows get no
                        // balance here.
                        data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                        _bodyDataSource.Add(data);
                    }
                }
            }
            // Appends the trailing row that the next non-clearing fill will remove.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Builds one split barcode row from the row being read. Qty is fixed at 1, so QtyInBase
        /// equals CF; for example, CF 12 gives 12. Fields not assigned here, such as RNo,
        /// PendingRaisedQty, DiscRate, Disc, SchemeQty, SchemeDiscRate, LineInfo and Balance, keep
        /// whatever the InterBranchBodyData constructor sets, and the caller sets LineInfo
        /// afterwards.
        /// </summary>
        private void FillingUniqueBarcodeProductsData(InterBranchBodyData newData, InterBranchBodyData data)
        {
            newData.Product = data.Product;
            newData.Unit = data.Unit;
            newData.CF = data.CF;
            newData.ToLocation = data.ToLocation;
            newData.FromLocation = data.FromLocation;
            newData.StorageBin = data.StorageBin;
            // data.StorageBin must not be null here, because its Id is read directly.
            newData.EditBodyBinId = data.StorageBin.Id;
            newData.ToStorageBin = data.ToStorageBin;
            newData.Qty = 1;
            newData.QtyInBase = newData.Qty * newData.CF;
            newData.Rate = data.Rate;
            newData.Brand = data.Brand;
            newData.Category = data.Category;
            newData.SubCategory = data.SubCategory;
            newData.Type = data.Type;
            newData.SubType = data.SubType;
            newData.Style = data.Style;
            newData.Variant = data.Variant;
            newData.ConsignmentNo = data.ConsignmentNo;
            newData.PartNo2 = data.PartNo2;
            newData.Color = data.Color;
            newData.Size = data.Size;
            newData.Rack = data.Rack;
            newData.StyleNo = data.StyleNo;
            newData.BaseUnit = data.BaseUnit;
            newData.Executive = data.Executive;
            newData.MarginPercentage = data.MarginPercentage;
            newData.SaleDiscPercentage = data.SaleDiscPercentage;
            newData.MRP = data.MRP;
            newData.PRate = data.PRate;
            newData.RatioWithVAT = data.RatioWithVAT;
            newData.RatioWithoutVAT = data.RatioWithoutVAT;
            newData.SalesRate = data.SalesRate;
            newData.CurrencyId = data.CurrencyId;
            newData.ExchangeRate = data.ExchangeRate;
            newData.ExpiryDate = data.ExpiryDate;
            newData.PRate = data.PRate;
            newData.SalesRate = data.SalesRate;
            newData.SaleDiscPercentage = data.SaleDiscPercentage;
        }
    }
}
