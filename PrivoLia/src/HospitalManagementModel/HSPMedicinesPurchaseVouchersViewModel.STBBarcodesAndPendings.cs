/*
 * Builds transfer-receipt barcode XML, copies master data between body rows, and fills the voucher
 * header from a pending document for the STB flow of the medicines purchase voucher view model.
 * All three methods share _headerData. The barcode builder reads branch, location and bins from
 * it, the body filler copies its transit bin into each row, and the pending-header filler
 * overwrites its fields. The other two methods see values set by HeaderFillingProcessForPendings
 * only if it runs before them.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using TalleTor.LandevelEnums;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Returns an "AccountingBarcodes" element with one child per qualifying row for the
        /// storage bin, and a second child for the transit bin when IsTBDisable is 0. An empty
        /// list, or one with no qualifying rows, yields the element with no children.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForSTB(List<MedicinesPurchaseVouchersBodyData> finalList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement xelm = new XElement("AccountingBarcodes");
            // i is the 1-based position of the row in finalList, and j is the running count of
            // rows that produce barcodes. Both go into each element, so skipped rows leave gaps in
            // i but not in j. Example: in three rows where row 2 has empty LineInfo, the elements
            // get (j=1, i=1) and (j=2, i=3).
            int i = 0;
            int j = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in finalList)
            {
                i++;
                // Product master data is looked up once per row, so the barcode-type check uses
                // that product's serial-number flag.
                MstBaseUnitData mbud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                // Rows with no LineInfo, or that fail the barcode-type check, add nothing and do
                // not advance j.
                if (!string.IsNullOrEmpty(item.LineInfo) && bvh.ValidationForAllBarcodeTypes(mbud.IsSerialNoProduct))
                {
                    j++;
                    // The storage-bin element passes the quantity as the third of the numeric
                    // arguments after SubCategory (0, 0, Qty).
                    XElement sbarcode = vdh.GetAccountingBarcodesXelementData(
                    Convert.ToInt32(MenuItemId.Goods_Transfer_Receipt), _transId, j, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                    item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, 0, item.Qty, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate,
                    item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id,
                    item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, 0, 0, 0);
                    xelm.Add(sbarcode);

                    // When IsTBDisable is 0, a matching element for TransitBin is added with the
                    // same j and i. Any other value leaves only the storage-bin entry for this
                    // row.
                    if (_headerData.IsTBDisable.Equals(0))
                    {
                        // Compared with the storage-bin element, only the bin and the position of
                        // the quantity differ: here Qty is the second of those numeric arguments
                        // (0, Qty, 0).
                        XElement transitbarcode = vdh.GetAccountingBarcodesXelementData(
                                        Convert.ToInt32(MenuItemId.Goods_Transfer_Receipt), _transId, j, i, _headerData.Branch.Id, _headerData.Location.Id,
                                        _headerData.TransitBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0,
                                        item.Qty, 0, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate,
                                        item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP,
                                        item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage,
                                        item.Rack.Id, item.StyleNo, 0, 0, 0
                                        );
                        xelm.Add(transitbarcode);
                    }
                }
            }
            return xelm;
        }

        /// <summary>
        /// Copies product identity, pricing, currency, narrations and rack details from data onto
        /// bsdDta and returns that same object, so the caller's reference is already updated.
        /// TransitBin comes from the current header and ToBranch from sData.Branch, not from data.
        /// Qty, LineInfo and any property not assigned here keep bsdDta's existing values.
        /// </summary>
        public MedicinesPurchaseVouchersBodyData FillingBodyDataValuesForSTB(MedicinesPurchaseVouchersBodyData bsdDta, MedicinesPurchaseVouchersBodyData data, BranchStockDistributionData sData)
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
            // The header value is read at call time, so a later header change does not update rows
            // already filled.
            bsdDta.TransitBin = _headerData.TransitBin;
            bsdDta.Executive = data.Executive;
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

        /// <summary>
        /// Copies header values from the first child of dataXElement into _headerData, and only
        /// when exactly one pending list is selected. With any other count, or with no child
        /// elements, the header is left untouched, and children after the first are ignored.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement,int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)
            {
                List<XElement> headerelmlist = dataXElement.Elements().ToList();
                if (headerelmlist != null && headerelmlist.Count > 0)
                {
                    // An id attribute is resolved against its matching list only when it is
                    // present and greater than zero. A missing or "0" attribute keeps the current
                    // header value, and a non-numeric value makes Convert.ToInt64 throw
                    // FormatException.
                    if (headerelmlist[0].Attribute("LocationId") != null && Convert.ToInt64(headerelmlist[0].Attribute("LocationId").Value) > 0)
                        _headerData.Location = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("LocationId").Value, LocationList);

                    // BinId fills TransitBin, which the barcode builder and the body filler later
                    // read.
                    if (headerelmlist[0].Attribute("BinId") != null && Convert.ToInt64(headerelmlist[0].Attribute("BinId").Value) > 0)
                        _headerData.TransitBin = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("BinId").Value, TransitBinList);

                    if (headerelmlist[0].Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(headerelmlist[0].Attribute("ExchangeRateTypeId").Value) > 0)
                        _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);

                    // Date attributes are parsed with Convert.ToDateTime, which throws
                    // FormatException on text it cannot parse, including an empty value.
                    if (headerelmlist[0].Attribute("DueDate") != null)
                        _headerData.DueDate = Convert.ToDateTime(headerelmlist[0].Attribute("DueDate").Value);
                    
                    if (headerelmlist[0].Attribute("ContraAccountId") != null && Convert.ToInt64(headerelmlist[0].Attribute("ContraAccountId").Value) > 0)
                    {
                        //ContraAccountList
                        CommonMstData cmdfromdabacase = lh.GetMasterDataFromDataBaseUsingMstId(headerelmlist[0].Attribute("ContraAccountId").Value);
                        // Unlike the other ids, the contra account is first fetched from the
                        // database and then checked against ContraAccountList.
                        _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(cmdfromdabacase, ContraAccountList);
                    }
                    
                    if (headerelmlist[0].Attribute("TaxClassId") != null && Convert.ToInt64(headerelmlist[0].Attribute("TaxClassId").Value) > 0)
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("TaxClassId").Value, TaxClassList);
                    
                    if (headerelmlist[0].Attribute("PriceListId") != null && Convert.ToInt64(headerelmlist[0].Attribute("PriceListId").Value) > 0)
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("PriceListId").Value, PriceListList);
                    
                    if (headerelmlist[0].Attribute("VoucherTypeId") != null && Convert.ToInt64(headerelmlist[0].Attribute("VoucherTypeId").Value) > 0)
                        _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("VoucherTypeId").Value, VoucherTypeList);
                    
                    if (headerelmlist[0].Attribute("AgentId") != null && Convert.ToInt64(headerelmlist[0].Attribute("AgentId").Value) > 0)
                        _headerData.Agent = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("AgentId").Value, AgentList);
                    
                    if (headerelmlist[0].Attribute("TransporterId") != null && Convert.ToInt64(headerelmlist[0].Attribute("TransporterId").Value) > 0)
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("TransporterId").Value, TransporterList);
                    
                    if (headerelmlist[0].Attribute("ExecutiveId") != null && Convert.ToInt64(headerelmlist[0].Attribute("ExecutiveId").Value) > 0)
                        _headerData.Executive = lh.GetCommonMstDataByGivenList(headerelmlist[0].Attribute("ExecutiveId").Value, ExecutiveList);
                    
                    // Text attributes are copied as they are, so a present but empty attribute
                    // sets the header field to an empty string.
                    if (headerelmlist[0].Attribute("RefBillNo") != null)
                        _headerData.RefBillNo = headerelmlist[0].Attribute("RefBillNo").Value;

                    if (headerelmlist[0].Attribute("RefBillDate") != null)
                        _headerData.RefBillDate = Convert.ToDateTime(headerelmlist[0].Attribute("RefBillDate").Value);

                    if (headerelmlist[0].Attribute("LRNo") != null)
                        _headerData.LRNo = headerelmlist[0].Attribute("LRNo").Value;

                    if (headerelmlist[0].Attribute("LRDate") != null)
                        _headerData.LRDate = Convert.ToDateTime(headerelmlist[0].Attribute("LRDate").Value);

                    if (headerelmlist[0].Attribute("Broker") != null)
                        _headerData.Broker = headerelmlist[0].Attribute("Broker").Value;

                    if (headerelmlist[0].Attribute("WayBill") != null)
                        _headerData.Waybill = headerelmlist[0].Attribute("WayBill").Value;

                    if (headerelmlist[0].Attribute("Vehicle") != null)
                        _headerData.Vehicle = headerelmlist[0].Attribute("Vehicle").Value;

                    if (headerelmlist[0].Attribute("Driver") != null)
                        _headerData.Driver = headerelmlist[0].Attribute("Driver").Value;

                    if (headerelmlist[0].Attribute("Remarks") != null)
                        _headerData.Remarks = headerelmlist[0].Attribute("Remarks").Value;
                }
            }

        }

    }
}
