/*
 * Turns one XML element describing an entered barcode into a row of a barcode-printing list.
 * FillingValuesOfTheEnteredBarcode reads the element's attributes and resolves ids or names to
 * master records through ListHelper and MasterPropertiesHelper. It builds a PrintBarcodesSMData
 * row that takes its date and barcode from _headerData. It then either raises Qty on a matching
 * row in _bodyDataSource or appends the new row with Qty 1. The caller sets _headerData.Date
 * before each call, and LoginUserOptions flags decide both the barcode source and how strictly
 * rows are matched.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.FusilEnums;

namespace ZendaVan.DataModel
{
    /// <summary>
    /// Holds the header values and the accumulated rows between calls, so repeated calls build up
    /// quantities rather than replacing data.
    /// </summary>
    public class PrintBarcodesSMViewModel
    {
        /// <summary>
        /// Every master-data lookup in the method goes through this single helper.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Its Date and BarcodeNumber are stamped onto every new row; when EnableSM is off,
        /// BarcodeNumber keeps whatever value the caller last gave it.
        /// </summary>
        public PrintBarcodesSMData _headerData;
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        /// <summary>
        /// Holds one row per distinct match key, and Qty counts how many times that key was
        /// entered.
        /// </summary>
        public ObservableCollection<PrintBarcodesSMData> _bodyDataSource;

        /// <summary>
        /// Creates the helper, header and list up front, so the method can use them without null
        /// checks.
        /// </summary>
        public PrintBarcodesSMViewModel()
        {
            lh = new ListHelper();
            _headerData = new PrintBarcodesSMData();
            _bodyDataSource = new ObservableCollection<PrintBarcodesSMData>();
        }

        /// <summary>
        /// A null element is ignored, and nothing is added when no product resolves.
        /// </summary>
        public void FillingValuesOfTheEnteredBarcode(XElement dataXEle)
        {
            if (dataXEle != null)
            {
                if (LoginUserOptions.EnableSM)
                {
                    // The header is changed before any parsing, so if a later conversion throws,
                    // the header keeps the new barcode but no row is added.
                    if (dataXEle.Attribute("Barcode") != null) { _headerData.BarcodeNumber = dataXEle.Attribute("Barcode").Value; }
                }

                CommonMstData prod = new CommonMstData();
                if (dataXEle.Attribute("ProductId") != null) { prod = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value); }
                // Runs after the ProductId lookup, so when both attributes are present the name
                // lookup wins.
                if (dataXEle.Attribute("Product") != null) { prod = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Product)); }

                // A null result or an Id of 0 counts as not found.
                if (prod != null && prod.Id > 0)
                {
                    CommonMstData unitd = new CommonMstData();

                    if (dataXEle.Attribute("UnitId") != null) unitd = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                    // The Unit name likewise overrides UnitId when both are present.
                    if (dataXEle.Attribute("Unit") != null) unitd = lh.GetCommonMstDataByMstName(dataXEle.Attribute("Unit").Value);

                    var prodBaseUnitList = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(prod.Id);
                    // An Id of 0 means no unit attribute was given or the lookup found nothing, so
                    // the product's base unit is used.
                    if (unitd.Id == 0)
                    {
                        unitd = prodBaseUnitList.BaseUnit;
                    }


                    PrintBarcodesSMData bodyData = new PrintBarcodesSMData();

                    bodyData.Date = _headerData.Date;
                    bodyData.Product = prod;
                    bodyData.Unit = unitd;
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

                    // Convert.ToDecimal parses with the current culture and throws on malformed
                    // text; the exception leaves _bodyDataSource unchanged because the row has not
                    // yet been added.
                    if (dataXEle.Attribute("RatioWithVAT") != null) bodyData.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                    if (dataXEle.Attribute("RatioWithoutVAT") != null) bodyData.RatioWithOutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);

                    if (dataXEle.Attribute("SalesRate") != null) bodyData.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                    if (dataXEle.Attribute("MRP") != null) bodyData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                    if (dataXEle.Attribute("PRate") != null) bodyData.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                    if (dataXEle.Attribute("MarginRate") != null) bodyData.MarginRate = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                    if (dataXEle.Attribute("SDiscRate") != null) bodyData.SDiscRate = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);

                    // Only the date part of this value is compared when matching rows below.
                    if (dataXEle.Attribute("ExpiryDate") != null) bodyData.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                    if (dataXEle.Attribute("RackId") != null) bodyData.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);
                    if (dataXEle.Attribute("StyleNo") != null) bodyData.StyleNo = dataXEle.Attribute("StyleNo").Value;
                    if (dataXEle.Attribute("UPLUG") != null) bodyData.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);

                    // Unit, Brand, Category, SubCategory, Type, SubType, Style, Variant,
                    // ConsignmentNo, PartNo2 and both VAT ratios belong to neither match key. A
                    // new entry that differs only in these fields increments the earlier row, and
                    // its own values are dropped.
                    List<PrintBarcodesSMData> entryToUpdate = new List<PrintBarcodesSMData>();
                    // The condition reduces to EnableSM or EnableGarments or EnableFootwear. With
                    // any of these on, prices, expiry date, discount and margin also have to
                    // match. For example, the same barcode entered with SalesRate 100 and then 120
                    // gives two rows here, but one row with Qty 2 at rate 100 in the else branch.
                    if (!(!LoginUserOptions.EnableSM && !LoginUserOptions.EnableGarments) || LoginUserOptions.EnableFootwear)
                    {
                        entryToUpdate = _bodyDataSource.Where(x => x.BarcodeNumber.ToLower().Equals(bodyData.BarcodeNumber.ToLower()) &&
                                                                  x.Product.Id.Equals(bodyData.Product.Id) &&
                                                                  x.Color.Id.Equals(bodyData.Color.Id) &&
                                                                  x.Size.Id.Equals(bodyData.Size.Id) &&
                                                                  x.PRate.Equals(bodyData.PRate) &&
                                                                  x.SalesRate.Equals(bodyData.SalesRate) &&
                                                                  x.MRP.Equals(bodyData.MRP) &&
                                                                  x.ExpiryDate.Date.Equals(bodyData.ExpiryDate.Date) &&
                                                                  x.SDiscRate.Equals(bodyData.SDiscRate) &&
                                                                  x.MarginRate.Equals(bodyData.MarginRate) &&
                                                                  x.Rack.Id.Equals(bodyData.Rack.Id) &&
                                                                  x.StyleNo.ToLower().Equals(bodyData.StyleNo.ToLower()) &&
                                                                  x.UPLUG.Equals(bodyData.UPLUG)).ToList();
                    }
                    else
                    {
                        // The looser key uses barcode, product, colour, size, rack, style number
                        // and UPLUG only; barcode and style number are compared
                        // case-insensitively.
                        entryToUpdate = _bodyDataSource.Where(x => x.BarcodeNumber.ToLower().Equals(bodyData.BarcodeNumber.ToLower()) &&
                                                                      x.Product.Id.Equals(bodyData.Product.Id) &&
                                                                      x.Color.Id.Equals(bodyData.Color.Id) &&
                                                                      x.Size.Id.Equals(bodyData.Size.Id) &&
                                                                      x.Rack.Id.Equals(bodyData.Rack.Id) &&
                                                                      x.StyleNo.ToLower().Equals(bodyData.StyleNo.ToLower()) &&
                                                                      x.UPLUG.Equals(bodyData.UPLUG)).ToList();
                    }
                    // ToList never returns null, so the count decides the branch; if several rows
                    // match, only the first is incremented.
                    if (entryToUpdate != null && entryToUpdate.Count > 0)
                    {
                        entryToUpdate[0].Qty = entryToUpdate[0].Qty + 1;
                    }
                    else
                    {
                        // A new row starts at 1, so each entry, whether merged or new, counts as
                        // one label.
                        bodyData.Qty = 1;
                        _bodyDataSource.Add(bodyData);
                    }
                }
            }
        }
    }
}
