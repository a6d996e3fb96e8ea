/*
 * Builds the XML sections that a stock transfer voucher posts: a Products block, a Pending block,
 * StockLedger and StockValuation entries, and AccountingBarcodes. Each builder walks the same list
 * of body rows and numbers them from 1 in list order, so each row's position links its entries
 * across the sections. The ledger, valuation and barcode builders write one entry against the
 * header's storage bin and, when IsTBDisable equals 0, a second entry against the transit bin,
 * with quantity and value in different argument slots. FillingBodyDataValuesForSTB prepares rows
 * before these builders run, and HeaderFillingProcessForPendings copies header fields back from
 * pending XML.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region StockTransfer

        /// <summary>
        /// Writes one ProductsData element per row under a Products root and sets each row's RNo as
        /// a side effect, so later code sees the same 1-based numbering. Some attributes carry
        /// fields other than their names suggest: FreeUnitId gets CurrencyId, BEDRate gets
        /// ExchangeRate, AreaId, BeatId and RouteId get brand, category and subcategory ids, and
        /// the customs and additional duty attributes get the ratio and rate fields. An empty list
        /// returns an empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfers(List<PurchaseVouchersBodyData> finalList)
        {
            XElement rXEle;
            rXEle = new XElement("Products");
            int i = 0;

            foreach (PurchaseVouchersBodyData data in finalList)
            {     
                // Counting starts at 1 and runs across the whole list, so the third row gets RNo 3
                // in both the attribute and data.RNo.
                i++;
                data.RNo = i;

                XElement INRowXEle;
            

                // DueDate, Date2 and Date3 are taken from the clock when this runs, not from the
                // row, so rebuilding on another day changes them.
                INRowXEle = new XElement("ProductsData",
                     new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.STB_Input)),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", i),
                     new XAttribute("PendingId", 0),
                     new XAttribute("ProductId", data.Product.Id),
                     new XAttribute("ContraAccountId", 0),
                     new XAttribute("UnitId", data.Unit.Id),
                     new XAttribute("Qty", data.Qty),
                     new XAttribute("CF", data.CF),
                      new XAttribute("FreeUnitId", data.CurrencyId),
                     new XAttribute("FreeQty", 0),
                     new XAttribute("FreeCF", 0),
                     new XAttribute("MRP", data.MRP),
                     new XAttribute("MRPAmount", 0),
                     new XAttribute("Rate", data.Rate),
                     new XAttribute("Gross", data.Gross),
                     new XAttribute("DiscRate", 0),
                     new XAttribute("Disc", 0),
                     new XAttribute("AddlDiscRate", 0),
                     new XAttribute("AddlDisc", 0),
                     new XAttribute("GrossMinusDisc", 0),
                     new XAttribute("AssVal", 0),
                      new XAttribute("ServiceTaxRate", 0),
                     new XAttribute("ServiceTax", 0),
                     new XAttribute("BEDRate", data.ExchangeRate),
                     new XAttribute("BED", 0),
                     new XAttribute("EdCessRate", 0),
                     new XAttribute("EdCess", 0),
                     new XAttribute("SHEdCessRate", 0),
                     new XAttribute("SHEdCess", 0),
                     new XAttribute("CSTRate", 0),
                     new XAttribute("CST", 0),
                     new XAttribute("VATRate", data.VATRate),
                     new XAttribute("VAT", data.VAT),
                     new XAttribute("Net", data.Net),
                     new XAttribute("ExecutiveId", data.Executive.Id),
                     new XAttribute("DepartmentId", 0),
                     new XAttribute("DivisionId", 0),
                     new XAttribute("ProjectId", 0),
                     new XAttribute("ProfitCentreId", 0),
                     new XAttribute("CostCentreId", 0),
                     new XAttribute("BinId", data.TransitBin.Id),
                     new XAttribute("WarehouseId", 0),
                     new XAttribute("AreaId", data.Brand.Id),
                     new XAttribute("BeatId", data.Category.Id),
                     new XAttribute("RouteId", data.SubCategory.Id),
                     new XAttribute("LocationId", 0),
                     new XAttribute("AgentId", 0),
                     new XAttribute("TransporterId", 0),
                     new XAttribute("LineInfo", data.LineInfo),
                     new XAttribute("SizeId", data.Size.Id),
                     new XAttribute("ColorId", data.Color.Id),
                     new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("Narration1", data.Narration1),
                     new XAttribute("Narration2",data.PartNo2),
                     new XAttribute("Narration3", data.ConsignmentNo),
                     new XAttribute("Narration4", data.Narration4),
                     new XAttribute("Narration5", data.Narration5),
                     new XAttribute("Date1", data.ExpiryDateAsString),
                     new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("CustomsDutyRate", data.RatioWithVAT),
                     new XAttribute("CustomsDuty", data.PRate),
                     new XAttribute("AddlDutyRate", data.RatioWithoutVAT),
                     new XAttribute("AddlDuty", data.SalesRate),
                        new XAttribute("TypeId", data.Type.Id),
                     new XAttribute("SubTypeId", data.SubType.Id),
                     new XAttribute("StyleId", data.Style.Id),
                     new XAttribute("VariantId", data.Variant.Id),
                    new XAttribute("MarginRate", data.MarginPercentage),
                      new XAttribute("SDiscRate", data.SaleDiscPercentage),
                     new XAttribute("RackId", data.Rack.Id),
                      new XAttribute("StyleNo", data.StyleNo),
                     new XAttribute("UPLUG", 0)
                    );
                rXEle.Add(INRowXEle);
            }
            return rXEle;
        }

        /// <summary>
        /// Writes one PendingData element per row, tagged with the pending type passed in. RNo
        /// restarts at 1 on every call, but _pendingId is a shared field that is only incremented
        /// here and never reset. A second call therefore continues the ids: with _pendingId at 10
        /// and three rows, this call uses 11, 12 and 13 and leaves the field at 13.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(PendingType pendingType, List<PurchaseVouchersBodyData> finalList)
        {
            XElement pDataXEle;
            pDataXEle = new XElement("Pending");
            int i = 0;

            foreach (PurchaseVouchersBodyData data in finalList)
            {
                i++;
                _pendingId++;

                XElement DRowXEle;
                // Both PendingBranchId and PendingBaseId take the header branch, while
                // PendingToBranchId takes the row's destination branch, which
                // FillingBodyDataValuesForSTB copies in.
                DRowXEle = new XElement("PendingData",
                     new XAttribute("PendingId", _pendingId),
                     new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.STB_Input)),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", i),
                     new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                     new XAttribute("PendingBranchId", _headerData.Branch.Id),
                     new XAttribute("PendingBaseId", _headerData.Branch.Id),
                     new XAttribute("PendingItemId", data.Product.Id),
                     new XAttribute("PendingValue", data.Qty),
                     new XAttribute("PendingToBranchId", data.ToBranch.Id)
                    );

                pDataXEle.Add(DRowXEle);
            }

            return pDataXEle;
         }

        /// <summary>
        /// Adds ledger entries for each row in base units and assessable value. The storage-bin
        /// entry places QtyInBase and AssVal in the later pair of quantity and value slots. The
        /// transit-bin entry places them in the earlier pair, so the two entries mirror each other.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputSTB(List<PurchaseVouchersBodyData> finalList)
        {
            XElement stockLedger;
            stockLedger = new XElement("StockLedger");
            int i = 0;

            foreach (PurchaseVouchersBodyData data in finalList)
            {
                i++;

                XElement stkXele;

                // Each call builds a new VoucherDataHelper. The date, branch and location come
                // from the header, so every row posts under the same voucher date and place.
                stkXele = new VoucherDataHelper().GetStockLedgerDataXElement(Convert.ToInt32(MenuItemId.STB_Input), _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase, data.AssVal,
                    0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);

                stockLedger.Add(stkXele);

                // Only the value 0 adds the transit entry; any other value skips it. With two rows
                // and transit enabled, the result has four elements with RNos 1, 1, 2, 2.
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement stkXeleTB;

                    stkXeleTB = new VoucherDataHelper().GetStockLedgerDataXElement(Convert.ToInt32(MenuItemId.STB_Input), _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.QtyInBase, data.AssVal, 0, 0,
                     0, 0, _headerData.TransitBin.Id, 0, string.Empty, 0);

                    stockLedger.Add(stkXeleTB);
                }

            }
            return stockLedger;
        }

        /// <summary>
        /// Mirrors the ledger builder for valuation, adding the same pair of storage-bin and
        /// transit-bin entries under the same condition. The converted value is AssVal times the
        /// header exchange rate. For example, AssVal 200 at rate 1.5 gives 300, and the header
        /// currency and rate go with it.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutputSTB(List<PurchaseVouchersBodyData> finalList)
        {
            XElement stockValue;
            stockValue = new XElement("StockValuation");
            int i = 0;

            foreach (PurchaseVouchersBodyData data in finalList)
            {
                i++;
                // The storage-bin entry leaves the first three amount slots at 0 and puts
                // quantity, value and converted value after them.
                XElement stkXele = new VoucherDataHelper().GetStockValuationDataXElement(Convert.ToInt32(MenuItemId.STB_Input), _transId, i, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, 0, 0,
                    0, data.QtyInBase, data.AssVal, data.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                stockValue.Add(stkXele);

                if (_headerData.IsTBDisable.Equals(0))
                {
                    // The transit-bin entry uses the same numbers, moved into the first three
                    // amount slots, with the later ones at 0.
                    XElement stkXeleTB = new VoucherDataHelper().GetStockValuationDataXElement(Convert.ToInt32(MenuItemId.STB_Input), _transId, i, _headerData.DateAsString, _headerData.TransitBin.Id, data.Product.Id, data.QtyInBase,
                         data.AssVal, data.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                       stockValue.Add(stkXeleTB);
                }
            }

            return stockValue;
        }

        /// <summary>
        /// Builds barcode entries only for rows that have a non-empty LineInfo and pass the barcode
        /// validation for the product's serial-number setting. The counter i tracks the row
        /// position in the full list, while j counts only the rows that produce entries. For
        /// example, if row 1 has no LineInfo and row 2 passes, row 2 is written with j 1 and i 2.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForSTB(List<PurchaseVouchersBodyData> finalList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement rXEle = new XElement("AccountingBarcodes");
            int i = 0, j = 0;
            foreach (PurchaseVouchersBodyData data in finalList)
            {
                i++;

                // The base unit data is looked up for every row, including rows the LineInfo check
                // then skips.
                MstBaseUnitData bsd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                if (!string.IsNullOrEmpty(data.LineInfo))
                {
                    // The validation receives only the product's IsSerialNoProduct flag. A row
                    // that fails it adds nothing and does not advance j.
                    if (bvh.ValidationForAllBarcodeTypes(bsd.IsSerialNoProduct))
                    {
                        j++;
                        XElement INRowXEle = vdh.GetAccountingBarcodesXelementData(Convert.ToInt32(MenuItemId.STB_Input), _transId, j, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                            data.LineInfo, data.Product.Id, data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, 0, 0, data.Qty, data.Rate, data.ConsignmentNo, data.PartNo2,
                            data.PRate, data.RatioWithVAT, data.RatioWithoutVAT, data.SalesRate, data.CurrencyId, data.ExchangeRate, data.ExpiryDateAsString,
                            data.MRP, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id, data.MarginPercentage, data.SaleDiscPercentage, data.Rack.Id, data.StyleNo, 0, 0, 0);

                        rXEle.Add(INRowXEle);

                        // The transit-bin copy reuses the same j and i as the storage-bin entry.
                        // It moves data.Qty from the slot after the first 0 into the slot before
                        // it, matching the mirrored slots used in the ledger.
                        if(_headerData.IsTBDisable.Equals(0))
                        {
                            XElement INRowXEleTB = vdh.GetAccountingBarcodesXelementData(Convert.ToInt32(MenuItemId.STB_Input), _transId, j, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.TransitBin.Id,
                           data.LineInfo, data.Product.Id, data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, 0, data.Qty, 0, data.Rate, data.ConsignmentNo, data.PartNo2,
                           data.PRate, data.RatioWithVAT, data.RatioWithoutVAT, data.SalesRate, data.CurrencyId, data.ExchangeRate, data.ExpiryDateAsString,
                           data.MRP, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id, data.MarginPercentage, data.SaleDiscPercentage, data.Rack.Id, data.StyleNo, 0, 0, 0);

                            rXEle.Add(INRowXEleTB);

                        }

                    }          
                }
            }
            return rXEle;
        }

      
        /// <summary>
        /// Copies product, classification, unit, currency, pricing, narration and rack fields from
        /// a source row into bsdDta, then returns that same instance. The transit bin comes from
        /// the header rather than the source row. The destination branch comes from the
        /// distribution entry, which is what the Pending block later writes as PendingToBranchId.
        /// Fields not assigned here keep whatever bsdDta already held. These include Qty,
        /// QtyInBase, AssVal, Gross, Net, VAT, LineInfo and Narration2, and the caller has to set
        /// any of them that the XML builders read.
        /// </summary>
        public PurchaseVouchersBodyData FillingBodyDataValuesForSTB(PurchaseVouchersBodyData bsdDta, PurchaseVouchersBodyData data, BranchStockDistributionData sData)
        {
            bsdDta.Product = data.Product;
            bsdDta.Brand = data.Brand;
            bsdDta.Category = data.Category;           
            bsdDta.SubCategory = data.SubCategory;
            bsdDta.Type = data.Type;
            bsdDta.SubType = data.SubType;
            bsdDta.Style = data.Style;
            bsdDta.Variant = data.Variant;
            bsdDta.Color = data.Color;
            bsdDta.Size = data.Size;
            bsdDta.Unit = data.Unit;
            bsdDta.CF = data.CF;
            bsdDta.CurrencyId = data.CurrencyId;
            bsdDta.ExchangeRate = data.ExchangeRate; 
            bsdDta.TransitBin = _headerData.TransitBin;
            bsdDta.Executive = data.Executive;
            // ExpiryDate is copied, while the Products and barcode builders read
            // ExpiryDateAsString.
            bsdDta.ExpiryDate = data.ExpiryDate; 
            bsdDta.MRP = data.MRP; 
            bsdDta.Rate = data.Rate; 
            bsdDta.PRate = data.PRate; 
            bsdDta.SalesRate = data.SalesRate;
            bsdDta.SaleDiscPercentage = data.SaleDiscPercentage;
            bsdDta.VATRate = data.VATRate; 
            bsdDta.ToBranch = sData.Branch;
            bsdDta.Narration1 = data.Narration1;
            bsdDta.Narration4 = data.Narration4;
            bsdDta.Narration5 = data.Narration5;
            bsdDta.PartNo2 = data.PartNo2;
            bsdDta.ConsignmentNo = data.ConsignmentNo;
            bsdDta.Rack = data.Rack;
            bsdDta.StyleNo = data.StyleNo;            
            
            return bsdDta;
        }

        #endregion

        /// <summary>
        /// Fills header fields from pending XML, but only when exactly one pending list is
        /// selected. With more than one selected, or none, the header is left untouched. Only the
        /// first child element is read. A field is overwritten only when its attribute is present,
        /// so absent attributes keep the current header value.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)
            {
                List<XElement> xEles = dataXElement.Elements().ToList();

                if (xEles != null && xEles.Count > 0)
                {
                    #region PendingHeaderFill

                    // Id attributes are parsed with Convert.ToInt64, and a value of 0 or below is
                    // treated as no selection and leaves the field alone. A non-numeric value
                    // throws before any later field is read, but fields assigned above it stay
                    // changed.
                    if (xEles[0].Attribute("LocationId") != null && Convert.ToInt64(xEles[0].Attribute("LocationId").Value) > 0)
                        _headerData.Location = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("LocationId").Value, LocationList);

                    if (xEles[0].Attribute("BinId") != null && Convert.ToInt64(xEles[0].Attribute("BinId").Value) > 0)
                        _headerData.TransitBin = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("BinId").Value, TransitBinList);

                    if (xEles[0].Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(xEles[0].Attribute("ExchangeRateTypeId").Value) > 0)
                        _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);

                    // Date attributes are parsed with Convert.ToDateTime under the current
                    // culture, so an empty or unparsable value throws instead of being skipped.
                    if (xEles[0].Attribute("DueDate") != null)
                        _headerData.DueDate = Convert.ToDateTime(xEles[0].Attribute("DueDate").Value);

                    // The contra account goes through two calls: it is first fetched by id, and
                    // the result is then checked against ContraAccountList. The other id fields
                    // use a single lookup against their own list.
                    if (xEles[0].Attribute("ContraAccountId") != null && Convert.ToInt64(xEles[0].Attribute("ContraAccountId").Value) > 0)
                    {
                        CommonMstData contraCdata = lh.GetMasterDataFromDataBaseUsingMstId(xEles[0].Attribute("ContraAccountId").Value);
                        _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraCdata, ContraAccountList);
                    }

                    if (xEles[0].Attribute("TaxClassId") != null && Convert.ToInt64(xEles[0].Attribute("TaxClassId").Value) > 0)
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("TaxClassId").Value, TaxClassList);

                    if (xEles[0].Attribute("PriceListId") != null && Convert.ToInt64(xEles[0].Attribute("PriceListId").Value) > 0)
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("PriceListId").Value, PriceListList);

                    if (xEles[0].Attribute("VoucherTypeId") != null && Convert.ToInt64(xEles[0].Attribute("VoucherTypeId").Value) > 0)
                        _headerData.VoucherType = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("VoucherTypeId").Value, VoucherTypeList);

                    if (xEles[0].Attribute("AgentId") != null && Convert.ToInt64(xEles[0].Attribute("AgentId").Value) > 0)
                        _headerData.Agent = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("AgentId").Value, AgentList);

                    if (xEles[0].Attribute("TransporterId") != null && Convert.ToInt64(xEles[0].Attribute("TransporterId").Value) > 0)
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("TransporterId").Value, TransporterList);

                    if (xEles[0].Attribute("ExecutiveId") != null && Convert.ToInt64(xEles[0].Attribute("ExecutiveId").Value) > 0)
                        _headerData.Executive = lh.GetCommonMstDataByGivenList(xEles[0].Attribute("ExecutiveId").Value, ExecutiveList);

                    // Text attributes are copied as they are, including empty strings, which clear
                    // the existing header value.
                    if (xEles[0].Attribute("RefBillNo") != null)
                        _headerData.RefBillNo = xEles[0].Attribute("RefBillNo").Value;

                    if (xEles[0].Attribute("RefBillDate") != null)
                        _headerData.RefBillDate = Convert.ToDateTime(xEles[0].Attribute("RefBillDate").Value);

                    if (xEles[0].Attribute("LRNo") != null)
                        _headerData.LRNo = xEles[0].Attribute("LRNo").Value;

                    if (xEles[0].Attribute("LRDate") != null)
                        _headerData.LRDate = Convert.ToDateTime(xEles[0].Attribute("LRDate").Value);

                    if (xEles[0].Attribute("Broker") != null)
                        _headerData.Broker = xEles[0].Attribute("Broker").Value;

                    if (xEles[0].Attribute("WayBill") != null)
                        _headerData.Waybill = xEles[0].Attribute("WayBill").Value;

                    if (xEles[0].Attribute("Vehicle") != null)
                        _headerData.Vehicle = xEles[0].Attribute("Vehicle").Value;

                    if (xEles[0].Attribute("Driver") != null)
                        _headerData.Driver = xEles[0].Attribute("Driver").Value;

                    if (xEles[0].Attribute("Remarks") != null)
                        _headerData.Remarks = xEles[0].Attribute("Remarks").Value;

                    #endregion
                }
            }
        }
    }
}
