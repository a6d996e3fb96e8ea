/*
 * Turns purchase-voucher rows into XML for the server, and loads a voucher's XML back into this
 * view model. Going out, the barcode builders walk the body rows in order and number them with two
 * counters: one per row and one per barcode entry. Coming in, FillingValuesForServer reads each
 * child element of the received document and sends every named section to a filler. The fillers
 * write into shared state: _headerData, _bodyDataSource, _footerData, _documentAttachmentsData and
 * _transId. Section order matters in two places: AcceptedRejectedInfo must come before Products
 * within the same element, and pending ids can only attach to body rows already in
 * _bodyDataSource.
 */
namespace PrivoLia.TransactionsModel
{
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.FusilEnums;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Builds a BarcodeModification element with one BarcodeModificationData child. The child
        /// carries the current _menuItemId and _transId, the row's RNo and product id, and the
        /// row's Rate, MRP, PRate and SalesRate. Only the given row is read; nothing in the view
        /// model changes.
        /// </summary>
        public XElement GetModifyDataInPurchaseVouchers(PurchaseVouchersBodyData data)
        {
            XElement barcodeModification = new XElement("BarcodeModification");
            XElement barcodeMDataXn = new XElement("BarcodeModificationData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", data.RNo),
                new XAttribute("ProductId", data.Product.Id),

                new XAttribute("Rate", data.Rate),
                new XAttribute("MRP", data.MRP),
                new XAttribute("PRate", data.PRate),
                new XAttribute("SRate", data.SalesRate));

            barcodeModification.Add(barcodeMDataXn);
            return barcodeModification;
        }

        /// <summary>
        /// Gives the quantity used for an RMA entry. When isUnique is 1, the product's base-unit
        /// data is looked up and its serial-number flag is checked by
        /// ValidationForBatchBarcodeTypes. If the check passes, qty comes back unchanged; otherwise
        /// the result is 1. For example, isUnique 1, qty 5 and a failing check return 1. Any other
        /// isUnique value returns qty without a lookup.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                MstBaseUnitData bD = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                if (bvh.ValidationForBatchBarcodeTypes(bD.IsSerialNoProduct))
                    return qty;
                else
                    return decimal.One;
            }
            else
            {
                return qty;
            }
        }

        /// <summary>
        /// Adds one accounting-barcode entry per body row that has a positive Qty, a non-empty
        /// LineInfo and a serial-number flag accepted by ValidationForAllBarcodeTypes. srNo counts
        /// every row with positive quantity, including rows skipped for missing LineInfo, so it
        /// follows the row position among quantity-bearing rows. barcodeSrNo counts only the
        /// entries actually added. Example: rows with Qty 2 (LineInfo set), 0, 3 (no LineInfo) and
        /// 1 (LineInfo set) give two entries, with (barcodeSrNo, srNo) = (1, 1) and (2, 3).
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodes = new XElement("AccountingBarcodes");
            int srNo = 0;
            int barcodeSrNo = 0;
            foreach (PurchaseVouchersBodyData dataItem in _bodyDataSource)
            {
                if (srNo < _bodyDataSource.Count)
                {
                    // Rows with zero or negative quantity do not advance srNo, so later rows keep
                    // contiguous numbers.
                    if (dataItem.Qty > decimal.Zero)
                    {
                        srNo++;
                        // The base-unit lookup runs for every positive-quantity row, even one
                        // whose LineInfo later turns out empty.
                        MstBaseUnitData bD = _mph.GetMstBaseUnitDataByGivenId(dataItem.Product.Id);
                        if (!string.IsNullOrEmpty(dataItem.LineInfo))
                        {
                            if (bvh.ValidationForAllBarcodeTypes(bD.IsSerialNoProduct))
                            {
                                barcodeSrNo++;
                                // LineInfo goes in the slot where the multi-barcode builder passes
                                // each RMA serial number, so here a row yields one entry that
                                // carries the whole row quantity.
                                XElement xn = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeSrNo, srNo,
                                _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                dataItem.LineInfo,
                                dataItem.Product.Id,
                                dataItem.Color.Id,
                                dataItem.Size.Id,
                                dataItem.Brand.Id,
                                dataItem.Category.Id,
                                dataItem.SubCategory.Id,
                                decimal.Zero,
                                decimal.Zero,
                                dataItem.Qty,
                                dataItem.Rate,
                                dataItem.ConsignmentNo,
                                dataItem.PartNo2,
                                dataItem.PRate,
                                dataItem.RatioWithVAT,
                                dataItem.RatioWithoutVAT,
                                dataItem.SalesRate,
                                dataItem.CurrencyId,
                                dataItem.ExchangeRate,
                                dataItem.ExpiryDateAsString,
                                dataItem.MRP,
                                dataItem.Type.Id, dataItem.SubType.Id, dataItem.Style.Id, dataItem.Variant.Id, dataItem.MarginPercentage, dataItem.SaleDiscPercentage, dataItem.Rack.Id, dataItem.StyleNo,
                                dataItem.UPLUG, decimal.Zero, decimal.Zero);
                                accountingBarcodes.Add(xn);
                            }
                        }
                    }
                }
            }
            return accountingBarcodes;
        }

        /// <summary>
        /// Adds one accounting-barcode entry per RMA item attached to a row, instead of one per
        /// row. srNo advances for every row, whatever its quantity or barcode type, so it equals
        /// the row's position in _bodyDataSource. barcodeSrNo runs across all rows. Example: a
        /// first row with IsUnique 1 and three serials gives three entries, each with quantity 1
        /// and srNo 1, numbered barcodeSrNo 1 to 3.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodes = new XElement("AccountingBarcodes");
            int srNo = 0;
            int barcodeSrNo = 0;
            foreach (PurchaseVouchersBodyData dataItem in _bodyDataSource)
            {
                if (srNo < _bodyDataSource.Count)
                {
                    srNo++;
                    // A new MasterPropertiesHelper is created for each row here, unlike the other
                    // builders, which use the shared _mph.
                    MstBaseUnitData bD = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dataItem.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(bD.IsSerialNoProduct))
                    {
                        // A row with a null or empty RMA list adds nothing, but it has already
                        // used up its srNo.
                        if (dataItem.RMADataSource != null)
                        {
                            if (dataItem.RMADataSource.Count > 0)
                            {
                                decimal qty;
                                qty = default(decimal);
                                // Unique rows count each serial as 1. Other rows repeat the full
                                // row Qty on every RMA entry, so a non-unique row of Qty 4 with
                                // two entries sends 4 twice.
                                if (dataItem.IsUnique.Equals(1))
                                {
                                    qty = decimal.One;
                                }
                                else
                                    qty = dataItem.Qty;

                                foreach (RMAData rmaDataItem in dataItem.RMADataSource)
                                {
                                    barcodeSrNo++;
                                    // Each RMA item's SerialNo becomes the entry's barcode text.
                                    // All other fields come from the parent row, so every entry of
                                    // one row differs only in serial and barcodeSrNo.
                                    XElement xn = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeSrNo, srNo,
                                    _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                    rmaDataItem.SerialNo,
                                    dataItem.Product.Id,
                                    dataItem.Color.Id,
                                    dataItem.Size.Id,
                                    dataItem.Brand.Id,
                                    dataItem.Category.Id,
                                    dataItem.SubCategory.Id,
                                    decimal.Zero,
                                    decimal.Zero,
                                    qty,
                                    dataItem.Rate,
                                    dataItem.ConsignmentNo,
                                    dataItem.PartNo2,
                                    dataItem.PRate,
                                    dataItem.RatioWithVAT,
                                    dataItem.RatioWithoutVAT,
                                    dataItem.SalesRate,
                                    dataItem.CurrencyId,
                                    dataItem.ExchangeRate,
                                    dataItem.ExpiryDateAsString,
                                    dataItem.MRP,
                                    dataItem.Type.Id, dataItem.SubType.Id, dataItem.Style.Id, dataItem.Variant.Id, dataItem.MarginPercentage, dataItem.SaleDiscPercentage, dataItem.Rack.Id, dataItem.StyleNo,
                                    dataItem.UPLUG, decimal.Zero, decimal.Zero);
                                    accountingBarcodes.Add(xn);
                                }
                            }
                        }
                    }
                }
            }
            return accountingBarcodes;
        }

        /// <summary>
        /// Works like the row-wise builder, but walks the caller's filtered list instead of
        /// _bodyDataSource. srNo counts positions within that list, not within the whole voucher.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForImportMReturns(List<PurchaseVouchersBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodes = new XElement("AccountingBarcodes");
            int srNo = 0;
            int barcodeSrNo = 0;
            foreach (PurchaseVouchersBodyData dataItem in filterList)
            {
                if (dataItem.Qty > decimal.Zero)
                {
                    srNo++;
                    MstBaseUnitData bD = _mph.GetMstBaseUnitDataByGivenId(dataItem.Product.Id);
                    if (!string.IsNullOrEmpty(dataItem.LineInfo))
                    {
                        if (bvh.ValidationForAllBarcodeTypes(bD.IsSerialNoProduct))
                        {
                            barcodeSrNo++;
                            // Compared with the row-wise builder, the type, sub-type, style,
                            // variant, margin percentage, sale discount percentage and UPLUG
                            // arguments are sent as 0. Rack and style number still come from the
                            // row.
                            XElement xn = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeSrNo, srNo,
                            _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                            dataItem.LineInfo,
                            dataItem.Product.Id,
                            dataItem.Color.Id,
                            dataItem.Size.Id,
                            dataItem.Brand.Id,
                            dataItem.Category.Id,
                            dataItem.SubCategory.Id,
                            decimal.Zero,
                            decimal.Zero,
                            dataItem.Qty,
                            dataItem.Rate,
                            dataItem.ConsignmentNo,
                            dataItem.PartNo2,
                            dataItem.PRate,
                            dataItem.RatioWithVAT,
                            dataItem.RatioWithoutVAT,
                            dataItem.SalesRate,
                            dataItem.CurrencyId,
                            dataItem.ExchangeRate,
                            dataItem.ExpiryDateAsString,
                            dataItem.MRP,
                            0, 0, 0, 0, 0, 0, dataItem.Rack.Id, dataItem.StyleNo,
                            0, decimal.Zero, decimal.Zero);
                            accountingBarcodes.Add(xn);
                        }
                    }
                }
            }
            return accountingBarcodes;
        }

        /// <summary>
        /// Passes straight through to FillingValuesForServer with the same arguments.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks every child of the received document, then every section inside each child, and
        /// sends each section to its filler by element name. requiredClear gates only the Header,
        /// AcceptedRejectedInfo, AddToCostValues and ToLocationHeader sections; all other sections
        /// are always processed. editMode is used only for the header and to-location fillers and
        /// for Pending.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement dataXEle in editedDataXEle.Elements())
            {
                // Starts as an empty Data element for each child. If Products comes before
                // AcceptedRejectedInfo, or requiredClear is false, the body filler receives this
                // empty element instead of the real info.
                XElement acceptedRejectedInfoDataXEle = new XElement("Data");
                foreach (XElement xEle in dataXEle.Elements())
                {
                    // The first three name checks are separate ifs. The chain of else-ifs starts
                    // at ToLocationHeader, so Header, AcceptedRejectedInfo and AddToCostValues
                    // also reach the final else, where none of its names match and nothing else
                    // happens.
                    if (xEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(xEle, editMode);
                        }
                    }
                    if (xEle.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear)
                        {
                            AcceptedRejectedInfoFillingValues(xEle, editMode);
                            acceptedRejectedInfoDataXEle = xEle;
                        }
                    }
                    if (xEle.Name.ToString() == "AddToCostValues")
                    {
                        if (requiredClear)
                        {
                            AddToCostValuesFilling(xEle);
                        }
                    }
                    if (xEle.Name.ToString() == "ToLocationHeader")
                    {
                        if (requiredClear)
                        {
                            ToLocationHeaderFillingValues(xEle, editMode);
                        }
                    }
                    else if (xEle.Name.ToString() == "AutoFinanceGuarantor2Info")
                    {
                        InfoHeaderFillingValues(xEle);
                    }
                    else if (xEle.Name.ToString() == "Products")
                    {
                        // The PR menu uses its own body filler and skips UpdateFooterData. Every
                        // other menu recomputes footer totals right after the rows load. A base
                        // menu of Sales loads the rows as material returns.
                        if (_menuItemId == Convert.ToInt32(MenuItemId.PR))
                        {
                            BodyFillingValuesForPR(xEle, acceptedRejectedInfoDataXEle, requiredClear, PendingType.Auth);
                        }
                        else
                        {
                            if (_basemenuItemId == Convert.ToInt32(MenuItemId.Sales))
                            {
                                BodyFillingValuesForMaterialReturns(xEle, acceptedRejectedInfoDataXEle, requiredClear, PendingType.Auth);
                                UpdateFooterData();
                            }
                            else
                            {
                                BodyFillingValues(xEle, acceptedRejectedInfoDataXEle, requiredClear, PendingType.Auth);
                                UpdateFooterData();
                            }
                        }
                    }
                    else if (xEle.Name.ToString() == "ChargesDeductions")
                    {
                        // Charges and deductions are loaded first, then summarised, then used to
                        // fill landed cost. Running them out of order would work from stale
                        // totals.
                        ChargesDeductionsFillingValues(xEle);
                        UpdateChargedDeductionsSummary();
                        FillingValuesOfLandedCost();
                    }
                    else if (xEle.Name.ToString() == "OtherCosts")
                    {
                        OtherCostsFillingValues(xEle);
                        UpdateOtherCostsSummary();
                    }
                    else if (xEle.Name.ToString() == "AllocatedCosts")
                    {
                        // Allocated costs refresh two summaries after loading: first the per-row
                        // summary data, then the overall summary.
                        AllocatedCostsFillingValues(xEle);
                        UpdateAllocatedCostsSummaryData();
                        UpdateAllocatedCostsSummary();
                    }
                    else if (xEle.Name.ToString() == "ImportCosts")
                    {
                        ImportCostsFillingValues(xEle);
                        UpdateImportCostsSummary();
                    }
                    else if (xEle.Name.ToString() == "ProductMarginDetails")
                    {
                        // Here the allocated-cost summary is refreshed before the margin details
                        // are filled, not after.
                        UpdateAllocatedCostsSummary();
                        BodyFillingMarginDetailsValues(xEle);
                    }
                    else if (xEle.Name.ToString() == "TCS")
                    {
                        TCSFillingValues(xEle);
                    }
                    else if (xEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingProcess(xEle);
                    }
                    else if (xEle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(xEle);
                        UpdatePaymentsSummary();
                    }
                    else if (xEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(xEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (xEle.Name.ToString() == "MultiCurrencyHeader")
                    {
                        FillingMultiCurrencyHeaderValues(xEle);
                    }
                    else if (xEle.Name.ToString() == "Vendor")
                    {
                        FillingVendorValues(xEle);
                    }
                    else
                    {
                        if (xEle.Name.ToString() == "MultiCurrencyBody")
                        {
                            // MultiCurrencyBody is skipped on purpose; continue moves on to the
                            // next section of the same child.
                            continue;
                        }
                        else if (xEle.Name.ToString() == "InventoryLevels")
                        {
                            FillingInventoryLevelBodyValues(xEle);
                        }
                        else if (xEle.Name.ToString() == "DefineInventoryLevelsHeader")
                        {
                            FillingInventoryLevelHeaderValues(xEle);
                        }
                        else if (xEle.Name.ToString() == "StockTransfer")
                        {
                            HeaderFillingValuesForToLocation(xEle, editMode);
                        }
                        else if (xEle.Name.ToString() == "VoucherDocuments")
                        {
                            // Clearing first keeps paths from an earlier voucher from surviving
                            // when the new data leaves one of the three document slots empty.
                            DocumentAttachmentClearProcess();
                            DocumentAttachmentFillingProcess(xEle);
                        }
                        else if (xEle.Name.ToString() == "Pending")
                        {
                            // Pending ids are applied only in edit mode; a new voucher ignores
                            // this section.
                            if (editMode)
                            {
                                FillingPendingIdForEdit(xEle);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each pending entry, the first body row whose product id equals PendingItemId and
        /// whose RNo matches gets BodyPendingId. With no matching row, the entry is treated as
        /// footer-level and routed by PendingTypeId. MasterProduct sets FooterPendingIdforCForm;
        /// ProductsCharges, ProductsDeductions and GrandDiscount all set FooterPendingId, so the
        /// last of them wins; TotalCharges sets FooterPendingIdForAuth. Any other type is ignored.
        /// A missing attribute throws through .Value, and a non-numeric value makes Convert throw
        /// FormatException.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null)
            {
                if (pendingsXEle.HasElements)
                {
                    foreach (XElement dataXEle in pendingsXEle.Elements())
                    {
                        // Matching reads _bodyDataSource as it stands now, so rows from a Products
                        // section that comes later in the document cannot receive their pending
                        // ids.
                        var bodyDataSourceList = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(dataXEle.Attribute("PendingItemId").Value)) &&
                        x.RNo.Equals(Convert.ToInt32(dataXEle.Attribute("RNo").Value))).ToList();
                        if (bodyDataSourceList != null)
                        {
                            if (bodyDataSourceList.Count > 0)
                            {
                                bodyDataSourceList[0].BodyPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                            }
                            else
                            {
                                if (Convert.ToInt32(PendingType.MasterProduct).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                                    _footerData.FooterPendingIdforCForm = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                                else if (Convert.ToInt32(PendingType.ProductsCharges).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                                    _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                                else if (Convert.ToInt32(PendingType.ProductsDeductions).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                                    _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                                else if (Convert.ToInt32(PendingType.GrandDiscount).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                                    _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                                else if (Convert.ToInt32(PendingType.TotalCharges).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                                {
                                    _footerData.FooterPendingIdForAuth = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets all twelve document, destination, image and doc path fields to empty strings, so
        /// slots the next fill leaves alone stay blank.
        /// </summary>
        private void DocumentAttachmentClearProcess()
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
        /// For each attachment element and each of its three slots, a non-empty DocumentPathN sets
        /// two fields. DocPathN is the server value, with its first ten characters (the length of
        /// "Documents\") removed whenever that text appears anywhere in it; for example,
        /// "Documents\inv.pdf" becomes "inv.pdf". DocumentPathN is the application base directory
        /// joined to the untouched server value. An empty attribute leaves the slot as cleared. If
        /// several attachment elements exist, later ones overwrite earlier ones.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                // The base directory is read, checked and created if missing on every pass of the
                // loop.
                string curPath = AppDomain.CurrentDomain.BaseDirectory;

                DirectoryInfo directory = new DirectoryInfo(curPath);
                if (!directory.Exists)
                    directory.Create();

                // Each DocumentPathN attribute must exist; only its value may be empty. A missing
                // attribute throws when .Value is read.
                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = xEle.Attribute("DocumentPath1").Value;

                    if (_documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath1 = curPath + xEle.Attribute("DocumentPath1").Value;
                }

                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = xEle.Attribute("DocumentPath2").Value;

                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath2 = curPath + xEle.Attribute("DocumentPath2").Value;
                }

                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = xEle.Attribute("DocumentPath3").Value;

                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath3 = curPath + xEle.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Reads AcceptedRejectedInfoData children only. AcceptedBin and RejectedBin are set only
        /// when their id attribute exists, so a missing attribute keeps the bin already in
        /// _headerData.
        /// </summary>
        private void AcceptedRejectedInfoFillingValues(XElement XEle, bool editMode)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                if (xEle.Name.ToString() == "AcceptedRejectedInfoData")
                {
                    if (xEle.Attribute("AcceptedBinId") != null)
                        _headerData.AcceptedBin = lh.GetCommonMstData(xEle.Attribute("AcceptedBinId").Value);

                    if (xEle.Attribute("RejectedBinId") != null)
                        _headerData.RejectedBin = lh.GetCommonMstData(xEle.Attribute("RejectedBinId").Value);
                }
            }
        }
        /// <summary>
        /// Every child overwrites the same header fields, so only the last child counts. The
        /// SaleDays attribute fills SalesDays, and every attribute must exist.
        /// </summary>
        private void FillingInventoryLevelHeaderValues(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                _headerData.SalesDays = Convert.ToInt32(xEle.Attribute("SaleDays").Value);
                _headerData.StockDays = Convert.ToInt32(xEle.Attribute("StockDays").Value);
                _headerData.ProductCategory = lh.GetCommonMstData(xEle.Attribute("ProductCategoryId").Value);
            }
        }
        /// <summary>
        /// Each InventoryLevelsData child appends a new body row; existing rows are not removed
        /// first. Branch and Date live on the shared header and are rewritten for every child, so
        /// the last child's branch and effective date remain. The branch is looked up from the
        /// database and then passed through ValidateWithGivenIdAndList against BranchList.
        /// </summary>
        private void FillingInventoryLevelBodyValues(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                if (xEle.Name.ToString() == "InventoryLevelsData")
                {
                    PurchaseVouchersBodyData item = new PurchaseVouchersBodyData(this);
                    CommonMstData temp = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(temp, BranchList);
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("EffectiveDate").Value);
                    item.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);
                    item.MinLevel = Convert.ToDecimal(xEle.Attribute("MinLevel").Value);
                    item.MaxLevel = Convert.ToDecimal(xEle.Attribute("MaxLevel").Value);
                    item.AvgSalesPerDay = Convert.ToDecimal(xEle.Attribute("AvgSalesPerDay").Value);
                    item.ComputerReOrderLevel = Convert.ToDecimal(xEle.Attribute("ComputerReOrderLevel").Value);
                    item.ReOrderLevel = Convert.ToDecimal(xEle.Attribute("ReOrderLevel").Value);
                    item.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                    item.LineInfo = xEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(item);
                }
            }
        }

        /// <summary>
        /// For each child, _transId is read from TransId in edit mode and reset to 0 otherwise.
        /// ToBranch is resolved from the database and passed through ValidateWithGivenIdAndList
        /// with ToBranchList; ToLocation comes from ToLocationId. With several children, the last
        /// one sets all three values.
        /// </summary>
        private void HeaderFillingValuesForToLocation(XElement headerXEle, bool editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                CommonMstData temp = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ToBranchId").Value);
                _headerData.ToBranch = lh.ValidateWithGivenIdAndList(temp, ToBranchList);
                _headerData.ToLocation = lh.GetCommonMstData(xEle.Attribute("ToLocationId").Value);
            }
        }

        /// <summary>
        /// Sets _transId the same way as HeaderFillingValuesForToLocation. The ToBranchId attribute
        /// fills FromBranch here, checked against BranchList instead of ToBranchList.
        /// </summary>
        private void ToLocationHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                CommonMstData temp = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ToBranchId").Value);
                _headerData.FromBranch = lh.ValidateWithGivenIdAndList(temp, BranchList);
            }
        }

        /// <summary>
        /// Pairs every body row with every vendor entry whose ProductId matches the row's product.
        /// Each match adds a new header item with the validated vendor and LeadDays to that row's
        /// _vendorDataSource. Rows that share a product each get their own copy. The lists are
        /// appended to, not cleared, so calling this twice doubles the entries. Each match costs
        /// one database lookup, with rows times entries comparisons in total.
        /// </summary>
        private void FillingVendorValues(XElement XEle)
        {
            foreach (PurchaseVouchersBodyData lvd in _bodyDataSource)
            {
                foreach (XElement xEle in XEle.Elements())
                {
                    if (lvd.Product.Id.Equals(Convert.ToInt64(xEle.Attribute("ProductId").Value)))
                    {
                        PurchaseVouchersHeaderData item = new PurchaseVouchersHeaderData(this);
                        CommonMstData temp = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("VendorId").Value);
                        item.Party = lh.ValidateWithGivenIdAndList(temp, PartyList);
                        item.LeadTime = Convert.ToInt32(xEle.Attribute("LeadDays").Value);
                        lvd._vendorDataSource.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the header currency, exchange-rate type and exchange rate from each child in turn,
        /// so the last child's values remain. A missing attribute throws, as does a non-numeric
        /// ExchangeRate.
        /// </summary>
        private void FillingMultiCurrencyHeaderValues(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                _headerData.Currency = lh.GetCommonMstData(xEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(xEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(xEle.Attribute("ExchangeRate").Value);
            }
        }
    }
}
