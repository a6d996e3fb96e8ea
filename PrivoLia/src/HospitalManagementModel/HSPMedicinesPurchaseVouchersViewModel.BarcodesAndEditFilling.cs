/*
 * Builds accounting-barcode XML from the purchase body rows and reloads the view model from a
 * saved voucher's XML. The two barcode builders walk body rows and look up each product's base
 * unit data. Rows that pass bvh.ValidationForAllBarcodeTypes add elements under one
 * AccountingBarcodes root. FillingValuesForServer walks every section of every data block and
 * sends each one by element name to a filler. The fillers write into _headerData, _bodyDataSource,
 * _footerData and _documentAttachmentsData, and most sections then refresh their summary.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using System.Windows;
using System.IO;
using TalleTor;
using System.Drawing.Printing;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Emits one barcode element per RMA serial of each qualifying row. rowNo is the 1-based
        /// position in _bodyDataSource, counted even for rows that produce nothing. sNo runs across
        /// the whole voucher. Example: row 1 has two serials, row 2 none, row 3 three; the elements
        /// get (rowNo, sNo) of (1,1), (1,2), (3,3), (3,4), (3,5).
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes()
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement accountingBarcodesXele = new XElement("AccountingBarcodes");
            Int32 rowNo = 0;
            Int32 sNo = 0;
            foreach (MedicinesPurchaseVouchersBodyData bodyData in _bodyDataSource)
            {
                if (rowNo < _bodyDataSource.Count)
                {
                    rowNo++;
                    // A fresh MasterPropertiesHelper is created per row; IsSerialNoProduct from
                    // the product's base unit data is what decides whether the row takes part.
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        // Rows with no RMA entries produce no elements even when the product
                        // passes validation.
                        if (bodyData.RMADataSource != null && bodyData.RMADataSource.Count > 0)
                        {
                            decimal _qty = 0;
                            // With IsUnique equal to 1 each serial element carries quantity 1.
                            // Otherwise every serial element of the row repeats the full row
                            // quantity. Example: Qty 4 with three serials gives three elements of
                            // 4 each.
                            if (bodyData.IsUnique == 1)
                                _qty = 1;
                            else
                                _qty = bodyData.Qty;

                            foreach (RMAData  rmaData in bodyData.RMADataSource)
                            {
                                sNo++;
                                // Besides the RMA serial number, every value comes from the row or
                                // the header; the four literal zeros are passed unchanged for
                                // every element.
                                XElement accountindBarcodesXele = voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, sNo,
                                      rowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                      rmaData.SerialNo, bodyData.Product.Id, bodyData.Color.Id, bodyData.Size.Id, bodyData.Brand.Id,
                                      bodyData.Category.Id, bodyData.SubCategory.Id, 0, 0, _qty, bodyData.Rate, bodyData.ConsignmentNo,
                                      bodyData.PartNo2, bodyData.PRate, bodyData.RatioWithVAT, bodyData.RatioWithoutVAT, bodyData.SalesRate,
                                      bodyData.CurrencyId, bodyData.ExchangeRate, bodyData.ExpiryDateAsString, bodyData.MRP, bodyData.Type.Id, bodyData.SubType.Id,
                                      bodyData.Style.Id, bodyData.Variant.Id, bodyData.MarginPercentage, bodyData.SaleDiscPercentage,
                                      bodyData.Rack.Id, bodyData.StyleNo, bodyData.UPLUG, 0, 0);

                                // Elements are appended in row order and then serial order,
                                // matching the sNo sequence.
                                accountingBarcodesXele.Add(accountindBarcodesXele);
                            
                            }
                        }
                    }
                }
            }
            // Returns an empty AccountingBarcodes root when no row qualifies.
            return accountingBarcodesXele;
        }
        
        /// <summary>
        /// Builds one barcode element per qualifying row of the supplied list, using the row's
        /// LineInfo as the serial value and the row's own quantity. rowNo counts only rows with
        /// positive quantity. Example: quantities [0, 3, 2] give rowNo 1 for the 3-row and 2 for
        /// the 2-row. sNo counts only emitted elements, so it can fall behind rowNo.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForImportMReturns(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement accountingBarcodesXele = new XElement("AccountingBarcodes");
            Int32 rowNo = 0;
            Int32 sNo = 0;
            foreach (MedicinesPurchaseVouchersBodyData bodyData in filterList)
            {
                if (bodyData.Qty > 0)
                {
                    rowNo++;;
                    // The base unit lookup runs for every positive-quantity row, even those later
                    // skipped for empty LineInfo.
                    MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                    // The && short-circuits, so the barcode validation runs only for rows that
                    // have LineInfo.
                    if (!string.IsNullOrEmpty(bodyData.LineInfo) && (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct)))
                    {
                        sNo++;
                        // Unlike the multi-barcode builder, type, subtype, style, variant, margin
                        // and sale-discount slots are sent as 0, and no UPLUG value is passed.
                        XElement accountindBarcodesXele = voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, sNo,
                              rowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                              bodyData.LineInfo, bodyData.Product.Id, bodyData.Color.Id, bodyData.Size.Id, bodyData.Brand.Id,
                              bodyData.Category.Id, bodyData.SubCategory.Id, 0, 0, bodyData.Qty, bodyData.Rate, bodyData.ConsignmentNo,
                              bodyData.PartNo2, bodyData.PRate, bodyData.RatioWithVAT, bodyData.RatioWithoutVAT, bodyData.SalesRate,
                              bodyData.CurrencyId, bodyData.ExchangeRate, bodyData.ExpiryDateAsString, bodyData.MRP, 0, 0, 0, 0, 0, 0,
                              bodyData.Rack.Id,bodyData.StyleNo,0, 0, 0);
                        accountingBarcodesXele.Add(accountindBarcodesXele);
                    }
                }
            }
            return accountingBarcodesXele;
        }

        /// <summary>
        /// Passes all three arguments straight through to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        public void FillingValuesForServer(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            // Each child of the root is one data block. ptXel restarts as an empty Data element
            // per block and is replaced only by an AcceptedRejectedInfo section read while
            // requiredClear is true. The Products branch receives whatever ptXel holds at that
            // moment, so AcceptedRejectedInfo must come before Products in the block to be passed
            // along.
            foreach (XElement dataXEle in editedDataXEle.Elements())
            {
                XElement ptXel = new XElement("Data");
                foreach (XElement xEle in dataXEle.Elements())
                {
                    // Header, AcceptedRejectedInfo, AddToCostValues and ToLocationHeader are
                    // separate checks and act only when requiredClear is true; every section in
                    // the else-if chain below is handled regardless of requiredClear.
                    if ((xEle.Name.ToString() == "Header"))
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(xEle, editMode);
                        }
                    }
                    if ((xEle.Name.ToString() == "AcceptedRejectedInfo"))
                    {
                        if (requiredClear)
                        {
                            AcceptedRejectedInfoFillingValues(xEle,editMode);
                            ptXel = xEle;
                        }
                    }
                    if ((xEle.Name.ToString() == "AddToCostValues"))
                    {
                        if (requiredClear)
                        {
                            AddToCostValuesFilling(xEle);
                        }
                    }
                    if ((xEle.Name.ToString() == "ToLocationHeader"))
                    {
                        if (requiredClear)
                        {
                            ToLocationHeaderFillingValues(xEle, editMode);
                        }
                    }
                    
                    else if ((xEle.Name.ToString() == "AutoFinanceGuarantor2Info"))
                    {
                        InfoHeaderFillingValues(xEle);
                    }
                    else if ((xEle.Name.ToString() == "Products"))
                    {
                        // The medicines purchase return menu uses its own body filler; both
                        // branches pass PendingType.PO, and the footer is recomputed once the body
                        // section has been applied.
                        if(_menuItemId == Convert.ToInt32(MenuItemId.MEDICINES_PURCHASE_RETURN))
                        {
                            BodyFillingValuesForPR(xEle,ptXel, requiredClear, LandevelEnums.PendingType.PO);
                        }
                        else
                        {
                            BodyFillingValues(xEle, ptXel, requiredClear, PendingType.PO);
                        }
                        
                        UpdateFooterData();
                    }
                    else if ((xEle.Name.ToString() == "ChargesDeductions"))
                    {
                        ChargesDeductionsFillingValues(xEle);
                        // Each costing or accounting section is loaded first and its summary
                        // refreshed straight after, so the summaries reflect the section just
                        // read.
                        UpdateChargedDeductionsSummary();
                    }
                    else if ((xEle.Name.ToString() == "OtherCosts"))
                    {
                        OtherCostsFillingValues(xEle);
                        UpdateOtherCostsSummary();
                    }
                    else if ((xEle.Name.ToString() == "AllocatedCosts"))
                    {
                        AllocatedCostsFillingValues(xEle);
                        UpdateAllocatedCostsSummaryData();
                        UpdateAllocatedCostsSummary();
                    }
                    else if ((xEle.Name.ToString() == "ImportCosts"))
                    {
                        ImportCostsFillingValues(xEle);
                        UpdateImportCostsSummary();
                    }
                    else if ((xEle.Name.ToString() == "ProductMarginDetails"))
                    {
                        // Here the allocated-cost summary refresh runs before the margin details
                        // are applied, not after.
                        UpdateAllocatedCostsSummary();
                        BodyFillingMarginDetailsValues(xEle);
                    }
                    else if ((xEle.Name.ToString() == "Summary"))
                    {
                        SummaryFillingProcess(xEle);
                    }
                    else if ((xEle.Name.ToString() == "Accounts"))
                    {
                        PaymentsDataFillingProcess(xEle);
                        UpdatePaymentsSummary();
                    }
                    else if ((xEle.Name.ToString() == "BillsAdjusment"))
                    {
                        BillsAdjustmentFillingValues(xEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if ((xEle.Name.ToString() == "MultiCurrencyHeader"))
                    {
                        FillingMultiCurrencyHeaderValues(xEle);
                    }
                    else if ((xEle.Name.ToString() == "Vendor"))
                    {
                        FillingVendorValues(xEle);
                    }
                    else if ((xEle.Name.ToString() == "MultiCurrencyBody"))
                    {
                    }
                    else if ((xEle.Name.ToString() == "InventoryLevels"))
                    {
                        FillingInventoryLevelBodyValues(xEle);
                    } 
                    else if ((xEle.Name.ToString() == "DefineInventoryLevelsHeader"))
                    {
                        FillingInventoryLevelHeaderValues(xEle);
                    }
                    else if ((xEle.Name.ToString() == "StockTransfer"))
                    {
                        // A StockTransfer section is read by the to-location header filler, which
                        // sets ToBranch and ToLocation.
                        HeaderFillingValuesForToLocation(xEle, editMode);
                    }
                    else if (xEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Clearing first ensures attachment slots absent from this voucher do not
                        // keep paths from a previously loaded one.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(xEle);
                    }
                    else if (xEle.Name.ToString() == "Pending")
                    {
                        // Pending ids are restored only in edit mode; outside it the Pending
                        // section is read past and ignored.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(xEle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each pending entry, looks for body rows whose product id equals PendingItemId and
        /// whose RNo equals RNo. A match stores PendingId on the first such row. Otherwise the
        /// entry is routed to a footer field by PendingTypeId: C-form pending, authorization
        /// pending, or the shared FooterPendingId. Other types are ignored. PendingItemId, RNo and
        /// PendingId must be present, since .Value is read directly.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if(pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement dataXEle in pendingsXEle.Elements())
                {
                    List<MedicinesPurchaseVouchersBodyData> bodyDatas = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(dataXEle.Attribute("PendingItemId").Value))
                    && x.RNo.Equals(Convert.ToInt32(dataXEle.Attribute("RNo").Value))).ToList();
                    if (bodyDatas != null && bodyDatas.Count > 0)
                    {
                        // When several rows share the same product and RNo, only the first
                        // matching row receives the pending id.
                        bodyDatas[0].BodyPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    else
                    {
                        // PO, DCC and purchase-return pendings all write FooterPendingId, so if
                        // more than one is present the last one read wins.
                        if (Convert.ToInt32(PendingType.MEDICINE_PENDING_FOR_C_FORM).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                            this._footerData.FooterPendingIdforCForm = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                        else if (Convert.ToInt32(PendingType.PO).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                            this._footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                        else if (Convert.ToInt32(PendingType.DCC).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                            this._footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                        else if (Convert.ToInt32(PendingType.MEDICINES_PURCHASE_RETURN).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                            this._footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                        else if (Convert.ToInt32(PendingType.EDL_AUTH_ON_PO).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                            _footerData.FooterPendingIdForAuth = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }
        /// <summary>
        /// Resets all twelve path fields across the three attachment slots so the filler below
        /// starts from empty values.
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
        /// For each attachment child, every non-empty DocumentPath attribute fills two fields.
        /// DocPath holds the stored value, and DocumentPath holds the application base directory
        /// joined to it. Example: "Documents\scan.pdf" gives DocPath "scan.pdf" and DocumentPath of
        /// base directory plus "Documents\scan.pdf". All three attributes must exist, and a later
        /// child overwrites an earlier one.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                string binfolderPath = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo directoryInfo = new DirectoryInfo(binfolderPath);
                // The base directory is checked, and created if missing, once per child element.
                if (!directoryInfo.Exists)
                    directoryInfo.Create();

                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = xEle.Attribute("DocumentPath1").Value;
                    // "Documents\" is ten characters, so Remove(0, 10) strips it when it is the
                    // leading prefix. The removal is positional, so the first ten characters are
                    // cut wherever the substring occurs.
                    if (_documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath1 =  binfolderPath + xEle.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = xEle.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 =  binfolderPath + xEle.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = xEle.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 =  binfolderPath + xEle.Attribute("DocumentPath3").Value;
                }
            }
        }
        /// <summary>
        /// Reads only AcceptedRejectedInfoData children; each bin is replaced only when its
        /// attribute exists, otherwise the current header value is kept.
        /// </summary>
        private void AcceptedRejectedInfoFillingValues(XElement XEle,Boolean editMode)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                if ((xEle.Name.ToString() == "AcceptedRejectedInfoData"))
                {
                    if (xEle.Attribute("AcceptedBinId") != null)
                        _headerData.AcceptedBin = lh.GetCommonMstData(xEle.Attribute("AcceptedBinId").Value);
                    if (xEle.Attribute("RejectedBinId") != null)
                        _headerData.RejectedBin = lh.GetCommonMstData(xEle.Attribute("RejectedBinId").Value);
                }
            }
        }
     

        /*
         Inventory Levels Defination Fill Logics Starts From Here
         */
        private void FillingInventoryLevelHeaderValues(XElement XEle)
        {
            // Every child is read without a name check, so with several children the last one's
            // sale days, stock days and category remain.
            foreach (XElement xEle in XEle.Elements())
            {
                _headerData.SalesDays = Convert.ToInt32(xEle.Attribute("SaleDays").Value);
                _headerData.StockDays = Convert.ToInt32(xEle.Attribute("StockDays").Value);
                _headerData.ProductCategory = lh.GetCommonMstData(xEle.Attribute("ProductCategoryId").Value);
            }
        }

        /// <summary>
        /// Each InventoryLevelsData child appends a new row without clearing existing rows. Branch
        /// and effective date are written to the shared header on every child, so the last child's
        /// values remain. All listed attributes must be present, since each .Value is read
        /// directly.
        /// </summary>
        private void FillingInventoryLevelBodyValues(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {
                if ((xEle.Name.ToString() == "InventoryLevelsData"))
                {
                    MedicinesPurchaseVouchersBodyData _bodyData = new MedicinesPurchaseVouchersBodyData(this);
                    CommonMstData cmdx = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(cmdx, BranchList);
                    // Convert.ToDateTime parses with the current culture, so the stored date text
                    // must match it.
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("EffectiveDate").Value);
                    _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);
                    _bodyData.MinLevel = Convert.ToDecimal(xEle.Attribute("MinLevel").Value); 
                    _bodyData.MaxLevel = Convert.ToDecimal(xEle.Attribute("MaxLevel").Value);
                    _bodyData.AvgSalesPerDay = Convert.ToDecimal(xEle.Attribute("AvgSalesPerDay").Value);
                    _bodyData.ComputerReOrderLevel = Convert.ToDecimal(xEle.Attribute("ComputerReOrderLevel").Value);
                    _bodyData.ReOrderLevel = Convert.ToDecimal(xEle.Attribute("ReOrderLevel").Value);
                    _bodyData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                    _bodyData.LineInfo = xEle.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(_bodyData);
                }
            }
        }

        /// <summary>
        /// Outside edit mode _transId is reset to 0, otherwise taken from TransId. ToBranch is
        /// resolved from ToBranchId and checked against ToBranchList. ToLocation is set from
        /// ToLocationId.
        /// </summary>
        private void HeaderFillingValuesForToLocation(XElement headerXEle,Boolean editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    this._transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                
                CommonMstData cmdx = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ToBranchId").Value);
                _headerData.ToBranch = lh.ValidateWithGivenIdAndList(cmdx, ToBranchList);
                _headerData.ToLocation = lh.GetCommonMstData(xEle.Attribute("ToLocationId").Value);
            }
        }

        /// <summary>
        /// Same TransId handling as the stock transfer header; here the ToBranchId attribute
        /// supplies _headerData.FromBranch, checked against BranchList.
        /// </summary>
        private void ToLocationHeaderFillingValues(XElement headerXEle, Boolean editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    this._transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ToBranchId").Value);
                _headerData.FromBranch = lh.ValidateWithGivenIdAndList(cmd,BranchList);
            }
        }
       
        /// <summary>
        /// For every body row, each vendor child whose ProductId matches adds a new vendor entry
        /// with party and lead days to that row's _vendorDataSource. Rows sharing a product each
        /// get their own entry. Existing entries are not cleared, so loading twice duplicates them.
        /// </summary>
        private void FillingVendorValues(XElement XEle)
        {
            foreach (MedicinesPurchaseVouchersBodyData bodyData in this._bodyDataSource)
            {
                foreach (XElement xEle in XEle.Elements())
                {
                    if (bodyData.Product.Id.Equals(Convert.ToInt64(xEle.Attribute("ProductId").Value)))
                    {
                        MedicinesPurchaseVouchersHeaderData _vendorData = new MedicinesPurchaseVouchersHeaderData(this);
                        CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("VendorId").Value);
                        _vendorData.Party = lh.ValidateWithGivenIdAndList(cmd, PartyList);
                        _vendorData.LeadTime = Convert.ToInt32(xEle.Attribute("LeadDays").Value);
                        bodyData._vendorDataSource.Add(_vendorData);
                    }
                }
            }
        }
        /// <summary>
        /// Sets currency, exchange-rate type and exchange rate on the header; with several children
        /// the last one's values remain.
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
