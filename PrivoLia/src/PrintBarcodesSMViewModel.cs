/*
 * Builds the list of barcode labels to print from entered barcode data. Each XElement given to
 * FillingValuesOfTheEnteredBarcode is resolved to a product and unit through ListHelper and
 * MasterPropertiesHelper, and its attributes are copied into a new row. That row is then either
 * merged into a matching existing row by adding one to its Qty, or appended with Qty 1. The header
 * data supplies the date and barcode that every new row inherits; when EnableSM is on, the header
 * barcode is first overwritten from the element. WSProductList is not used here.
 */
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia
{
    public class PrintBarcodesSMViewModel
    {
        /// <summary>
        /// A single ListHelper is reused for every master-data lookup this view model makes.
        /// </summary>
        ListHelper lh;
        public PrintBarcodesSMData _headerData;
        /// <summary>
        /// Because this is an ObservableCollection, appending a row notifies bound views, but
        /// raising Qty on an existing row does not change the collection itself.
        /// </summary>
        public ObservableCollection<PrintBarcodesSMData> _bodyDataSource;
        public List<CommonMstData> WSProductList = new List<CommonMstData>();

        public PrintBarcodesSMViewModel()
        {
            lh = new ListHelper();
            _headerData = new PrintBarcodesSMData();
            _bodyDataSource = new ObservableCollection<PrintBarcodesSMData>();
        }

        /// <summary>
        /// Does nothing for a null element, or when no product is found or the product Id is not
        /// positive. Attributes absent from the element leave the row's fields at the
        /// PrintBarcodesSMData defaults. The Convert calls throw on text they cannot parse, which
        /// ends the call before any row is added.
        /// </summary>
        public void FillingValuesOfTheEnteredBarcode(XElement dataXEle)
        {
            if (dataXEle != null)
            {
                if (LoginUserOptions.EnableSM)
                {
                    if (dataXEle.Attribute("Barcode") != null)
                    {
                        _headerData.BarcodeNumber = dataXEle.Attribute("Barcode").Value;
                    }
                }

                CommonMstData CMataData = new CommonMstData();
                // When both ProductId and Product are present, the name lookup runs second and its
                // result replaces the id lookup.
                if (dataXEle.Attribute("ProductId") != null)
                {
                    CMataData = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                }
                if (dataXEle.Attribute("Product") != null)
                {
                    CMataData = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value,
                    Convert.ToInt32(MstTypeId.Products));
                }
                if (CMataData != null)
                {
                    if (CMataData.Id > 0)
                    {
                        CommonMstData unit = new CommonMstData();
                        // The same order applies to units: a Unit name overrides UnitId. If
                        // neither is given, or the lookup yields Id 0, the product's base unit is
                        // used instead.
                        if (dataXEle.Attribute("UnitId") != null)
                            unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                        if (dataXEle.Attribute("Unit") != null)
                            unit = lh.GetCommonMstDataByMstName(dataXEle.Attribute("Unit").Value);

                        // The base unit data is fetched for every product, even when an explicit
                        // unit was found, but it is only used as the fallback below.
                        MstBaseUnitData obj = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(CMataData.Id);

                        if (unit.Id == 0)
                        {
                            unit = obj.BaseUnit;
                        }


                        PrintBarcodesSMData bodyData = new PrintBarcodesSMData();
                        bodyData.Date = _headerData.Date;
                        bodyData.Product = CMataData;
                        bodyData.Unit = unit;
                        bodyData.BarcodeNumber = _headerData.BarcodeNumber;

                        if (dataXEle.Attribute("ColorId") != null) bodyData.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                        if (dataXEle.Attribute("SizeId") != null) bodyData.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                        if (dataXEle.Attribute("BrandId") != null) bodyData.Brand = lh.GetCommonMstData(dataXEle.Attribute("BrandId").Value);
                        if (dataXEle.Attribute("CategoryId") != null) bodyData.Category = lh.GetCommonMstData(dataXEle.Attribute("CategoryId").Value);
                        if (dataXEle.Attribute("SubCategoryId") != null) bodyData.SubCategory = lh.GetCommonMstData(dataXEle.Attribute("SubCategoryId").Value);
                        if (dataXEle.Attribute("TypeId") != null) bodyData.Type = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);
                        if (dataXEle.Attribute("SubTypeId") != null) bodyData.SubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);
                        if (dataXEle.Attribute("StyleId") != null) bodyData.Style = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);
                        if (dataXEle.Attribute("VariantId") != null) bodyData.Variant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);

                        if (dataXEle.Attribute("ConsignmentNo") != null) bodyData.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;
                        if (dataXEle.Attribute("PartNo2") != null) bodyData.PartNo2 = dataXEle.Attribute("PartNo2").Value;
                        if (dataXEle.Attribute("RatioWithVAT") != null) bodyData.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                        if (dataXEle.Attribute("RatioWithoutVAT") != null) bodyData.RatioWithOutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);
                        if (dataXEle.Attribute("SalesRate") != null) bodyData.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                        if (dataXEle.Attribute("MRP") != null) bodyData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                        if (dataXEle.Attribute("PRate") != null) bodyData.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                        if (dataXEle.Attribute("MarginRate") != null) bodyData.MarginRate = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                        if (dataXEle.Attribute("SDiscRate") != null) bodyData.SDiscRate = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                        if (dataXEle.Attribute("ExpiryDate") != null) bodyData.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                        if (dataXEle.Attribute("RackId") != null) bodyData.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);
                        if (dataXEle.Attribute("StyleNo") != null) bodyData.StyleNo = dataXEle.Attribute("StyleNo").Value;

                        if (dataXEle.Attribute("UPLUG") != null) bodyData.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);

                        // Rows match when BarcodeNumber and StyleNo are equal ignoring case, and
                        // the product, color, size and rack ids and UPLUG are all equal. Under the
                        // SM, garments or footwear options, the rates, MRP, discount, margin and
                        // expiry day must also match. For example, with none of these options on,
                        // entering the same barcode twice at different sales rates gives one row
                        // with Qty 2; with SM on, it gives two rows with Qty 1 each.
                        List<PrintBarcodesSMData> dblist = new List<PrintBarcodesSMData>();

                        if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            dblist = _bodyDataSource.Where(x => x.BarcodeNumber.ToLower().Equals(bodyData.BarcodeNumber.ToLower())
                                && x.Product.Id.Equals(bodyData.Product.Id) && x.Color.Id.Equals(bodyData.Color.Id) && x.Size.Id.Equals(bodyData.Size.Id)
                                && x.PRate.Equals(bodyData.PRate) && x.SalesRate.Equals(bodyData.SalesRate) && x.MRP.Equals(bodyData.MRP)
                                && x.ExpiryDate.Date.Equals(bodyData.ExpiryDate.Date) && x.SDiscRate.Equals(bodyData.SDiscRate)
                                && x.MarginRate.Equals(bodyData.MarginRate) && x.Rack.Id.Equals(bodyData.Rack.Id) && x.StyleNo.ToLower().Equals(bodyData.StyleNo.ToLower())
                                && x.UPLUG.Equals(bodyData.UPLUG)).ToList();
                        }
                        else
                        {
                            dblist = _bodyDataSource.Where(x => x.BarcodeNumber.ToLower().Equals(bodyData.BarcodeNumber.ToLower())
                                && x.Product.Id.Equals(bodyData.Product.Id) && x.Color.Id.Equals(bodyData.Color.Id) && x.Size.Id.Equals(bodyData.Size.Id)
                                && x.Rack.Id.Equals(bodyData.Rack.Id) && x.StyleNo.ToLower().Equals(bodyData.StyleNo.ToLower())
                                && x.UPLUG.Equals(bodyData.UPLUG)).ToList();
                        }

                        // ToList never returns null, so Count alone decides the branch. Only the
                        // first matching row receives the extra unit.
                        if (dblist != null && dblist.Count > 0)
                        {
                            dblist[0].Qty = dblist[0].Qty + 1;
                        }
                        else
                        {
                            bodyData.Qty = 1;
                            _bodyDataSource.Add(bodyData);
                        }
                    }
                }
            }
        }
    }
}
