/*
 * Handles barcode scans and product picks for an inter-branch production grid: it either bumps the
 * quantity on a matching row or fills the grid's last row and appends a fresh one, then re-totals
 * the footer. The rate on a line comes from one of three sources, picked by header flags in this
 * order: a purchase rate sent with the barcode, a weighted average rate from stock value data, or
 * the newest price-list rate. The bulk rate methods treat the last grid row as the entry row and
 * skip it when building database requests and applying answers. Database calls go through XML
 * requests to named stored procedures.
 */
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.ProductionFENTAZAModel
{
    public partial class ProductionFENTAZAInterBranchViewModel
    {
        /// <summary>
        /// Rebuilds every footer total from scratch by summing the column over all body rows,
        /// including the last entry row, so it must be called after any change to quantities or
        /// rates.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);
            _footerData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _footerData.Balance = _bodyDataSource.Sum(x => x.Balance);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Applies one scanned XML element to the grid: a matching existing row gets one more unit,
        /// otherwise the last row is filled from the element and a new row is added.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele)
        {
            try
            {
                // The last row is the one that is filled when the scan does not match an existing
                // line.
                var lineObj = _bodyDataSource[_bodyDataSource.Count - 1];
                if (lineObj != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal qty = 0;
                    // Name attributes are checked after their Id counterparts, so when both are
                    // present the lookup by name overwrites the lookup by Id.
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("Product") != null)
                        product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, System.Convert.ToInt32(MstTypeId.Item));
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // Without a Qty attribute qty stays 0, which makes the quantity check below
                    // stop every repeat scan of a non-serial product.
                    if (xele.Attribute("Qty") != null)
                        qty = System.Convert.ToDecimal(xele.Attribute("Qty").Value);

                    // Unless the product lookups give a positive Id, the scan changes nothing.
                    if (product.Id > 0)
                    {
                        // With no unit found, the product's base unit is used, so matching and
                        // rate lookups below use that unit.
                        if (unit.Id == 0)
                        {
                            MstBaseUnitData mstUnits = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                            unit = mstUnits.BaseUnit;
                        }
                        // A row matches on product, unit and barcode, with the barcode compared
                        // ignoring case; the cast gives null when Barcode is absent, which then
                        // matches rows whose LineInfo is also null.
                        var lineObj2 = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && string.Equals(x.LineInfo, (string)xele.Attribute("Barcode"), StringComparison.OrdinalIgnoreCase)).ToList();

                        if (lineObj2 != null && lineObj2.Count > 0)
                        {
                            MstBaseUnitData mstUnits = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(lineObj2[0].Product.Id);
                            // Serial-number products always take the increment branch; for others
                            // the row's current Qty is compared with the scanned qty, e.g. scanned
                            // Qty 5 with the row at 5 shows the message, while the row at 3
                            // becomes 4.
                            if (!mstUnits.IsSerialNoProduct.Equals(System.Convert.ToInt32(BarcodeTypeId.SerialNo)) && lineObj2[0].Qty >= qty)
                            {
                                DataLibCustomMessageBox mb = new DataLibCustomMessageBox(MessageType.Information, "Already scanned or Qty exceeded.");
                                mb.ShowDialog();
                            }
                            else
                            {
                                lineObj2[0].Qty = lineObj2[0].Qty + 1;
                                // The barcode purchase-rate flag wins over the weighted average
                                // flag; the price list is the fallback when neither is 1.
                                if (_headerData.GetBarcodePurchaseRate == 1)
                                {
                                    if (xele.Attribute("PRate") != null)
                                        lineObj2[0].Rate = System.Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                else
                                if(_headerData.GetWGTAvgRate == 1)
                                {
                                    lineObj2[0].Rate = GetWgtAvgRateByProduct(lineObj2[0].Product.Id);
                                }
                                else
                                {
                                    List<ItemRatesData> mstPricedata = new MasterPropertiesHelper().GetMstRatesDataByGivenId(lineObj2[0].Product.Id);
                                    if (mstPricedata.Count > 0)
                                    {
                                        // Keeps rates effective on or before the header date for
                                        // the header price list and this unit, newest first, so
                                        // the first item is the rate in force. E.g. rates from the
                                        // 1st and 10th with a header date of the 15th give the
                                        // 10th's rate; a rate from the 20th is dropped.
                                        var orderedMstPricedata = from rd in mstPricedata
                                                       orderby rd.EffectiveFrom descending
                                                       where rd.EffectiveFrom <= _headerData.Date
                                                       where rd.PriceList.Id.Equals(_headerData.PriceList.Id)
                                                       where rd.Unit.Id.Equals(unit.Id)
                                                       select rd;
                                        var matchingMstPricedata = orderedMstPricedata.ToList();

                                        // With no matching price the row keeps its current rate.
                                        if (matchingMstPricedata.Count > 0)
                                        {
                                            lineObj2[0].Rate = matchingMstPricedata[0].Rate;
                                        }
                                    }
                                }

                                UpdateFooterData();
                                // Clears the header serial number so the next scan starts empty.
                                _headerData.SerialNo = string.Empty;
                            }
                        }
                        else
                        {
                            // The unit is only replaced when one was found; otherwise the row
                            // keeps the unit it already had.
                            lineObj.Product = product;
                            if (unit.Id > 0)
                                lineObj.Unit = unit;
                            lineObj.Qty = 1;
                            if (xele.Attribute("Barcode") != null)
                                lineObj.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("ColorId") != null)
                                lineObj.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                lineObj.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                lineObj.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                lineObj.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                lineObj.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                lineObj.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                lineObj.PartNo2 = xele.Attribute("PartNo2").Value;
                            // Same rate source order as for an existing row, applied to the newly
                            // filled row.
                            if (_headerData.GetBarcodePurchaseRate == 1)
                            {
                                if (xele.Attribute("PRate") != null)
                                    lineObj.Rate = System.Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            else 
                            if (_headerData.GetWGTAvgRate == 1)
                            {
                                lineObj.Rate = GetWgtAvgRateByProduct(lineObj.Product.Id);
                            }
                            else
                            {
                                List<ItemRatesData> mstPricedata = new MasterPropertiesHelper().GetMstRatesDataByGivenId(lineObj.Product.Id);
                                if (mstPricedata.Count > 0)
                                {
                                    var orderedMstPricedata = from rd in mstPricedata
                                                              orderby rd.EffectiveFrom descending
                                                              where rd.EffectiveFrom <= _headerData.Date
                                                              where rd.PriceList.Id.Equals(_headerData.PriceList.Id)
                                                              where rd.Unit.Id.Equals(unit.Id)
                                                              select rd;
                                    var matchingMstPricedata = orderedMstPricedata.ToList();

                                    if (matchingMstPricedata.Count > 0)
                                    {
                                        lineObj.Rate = matchingMstPricedata[0].Rate;
                                    }
                                }
                            }

                            // PRate is copied from whichever rate was just chosen, so it is 0 or
                            // the row's old rate when no source gave one.
                            lineObj.PRate = lineObj.Rate;
                            if (xele.Attribute("RatioWithVAT") != null)
                                lineObj.RatioWithVAT = System.Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            if (xele.Attribute("SalesRate") != null)
                                lineObj.SalesRate = System.Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            if (xele.Attribute("RatioWithoutVAT") != null)
                                lineObj.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);

                            // A new row is appended only after the last row is filled, so the
                            // footer totals that follow include the filled line.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            UpdateFooterData();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as attribute text that Convert.ToDecimal cannot parse, is
                // shown as an error box; changes already made to the row stay in place.
                DataLibCustomMessageBox mb = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                mb.ShowDialog();
            }
        }

        /// <summary>
        /// Adds the header's selected product to the grid: one more unit on a row with that product
        /// in its base unit, or the last row is filled with Qty 1 and a new row is appended.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);
            // Matching uses the product's base unit only, so a row of the same product in another
            // unit is not counted as a match.
            var lineObj2 = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)).ToList();
            if (lineObj2 != null && lineObj2.Count > 0)
            {
                lineObj2[0].Qty = lineObj2[0].Qty + 1;
            }
            else
            {
                var lineObj = _bodyDataSource[_bodyDataSource.Count - 1];
                // The last row is only filled when its Product is not null; otherwise nothing is
                // added.
                if (lineObj.Product != null)
                {
                    lineObj.Product = _headerData.Product;
                    lineObj.Qty = 1;
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // The header product is cleared whether or not a row changed, ready for the next pick.
            _headerData.Product = null;
        }

        /// <summary>
        /// Fetches purchase rates for barcoded rows in the header storage bin and writes each
        /// returned PRate onto the row whose barcode and product match.
        /// </summary>
        public void GetBarcodePurchaseRate()
        {
            int i = 0;

            XElement xReq = new XElement("Barcode", new XAttribute("StorageBin", _headerData.StorageBin.Id));
            foreach (var data in _bodyDataSource)
            {
                // The counter skips the last row: with 4 rows only rows 1 to 3 pass i < Count.
                i = i + 1;
                if (i < _bodyDataSource.Count)
                {
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    // Only rows with a barcode whose product uses the product barcode, plain
                    // barcode or QR type are sent; serial-number products are left out.
                    if (!string.IsNullOrEmpty(data.LineInfo) && (mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductBarcode))
                    || mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Barcode)) || mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.QR)))
                    )
                    {
                        XElement xele = new XElement("BarcodeData",
                            new XAttribute("Barcode", data.LineInfo),
                            new XAttribute("ProductId", data.Product.Id));
                        xReq.Add(xele);
                    }
                }
            }
            if (xReq.HasElements)
            {
                DataConnHelper dh = new DataConnHelper();
                string strResult = dh.GetResultFromDataBase(SPName.ProductionFENTAZA_BarcodeDataGet.ToString(), xReq, TransType.ProductionFENTAZA.ToString());
                if (!string.IsNullOrEmpty(strResult))
                {
                    // Nothing changes when the database returns no text or an empty root element.
                    XElement xParseResult = XElement.Parse(strResult);
                    if (xParseResult != null && xParseResult.HasElements)
                    {
                        i = 0;
                        foreach (var data in _bodyDataSource)
                        {
                            i = i + 1;
                            // The second pass repeats the same row and barcode-type filter so only
                            // rows that were sent look for an answer.
                            if (i < _bodyDataSource.Count)
                            {
                                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                if (!string.IsNullOrEmpty(data.LineInfo) && (mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductBarcode))
                                    || mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Barcode)) || mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.QR)))
                                    )
                                {
                                    // Barcodes are compared exactly here, case included, unlike
                                    // the case-insensitive match used when scanning.
                                    List<XElement> xBarcodeData = xParseResult.Elements().Where(x => x.Attribute("Barcode").Value.Equals(data.LineInfo)).ToList();
                                    if (xBarcodeData != null && xBarcodeData.Count > 0)
                                    {
                                        foreach (XElement xDataEle in xBarcodeData)
                                        {
                                            if (xDataEle.Attribute("ProductId") != null)
                                            {
                                                // When several answer elements share the barcode and
                                                // product, each overwrites the rate, so the last one
                                                // in the answer is kept.
                                                if (xDataEle.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()))
                                                {
                                                    data.Rate = System.Convert.ToDecimal(xDataEle.Attribute("PRate").Value);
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
        }

        /// <summary>
        /// Sets each row's rate, except the last row's, to its weighted average as value over
        /// quantity from the stock value data.
        /// </summary>
        public void GetWgtAvgRate()
        {
            int i = 0;

            XElement xReq = new XElement("Mst");
            foreach (var data in _bodyDataSource)
            {
                i = i + 1;
                if (i < _bodyDataSource.Count)
                {
                    // One request element per row, so a product on two rows is sent twice.
                    XElement xele = new XElement("MstData",
                        new XAttribute("ProductId", data.Product.Id));
                    xReq.Add(xele);
                }
            }
            if (xReq.HasElements)
            {
                DataConnHelper dh = new DataConnHelper();
                string strResult = dh.GetResultFromDataBase(SPName.GetAvgRateAsOnDate.ToString(), xReq, TransType.StockValue.ToString());
                if (!string.IsNullOrEmpty(strResult))
                {
                    XElement xParseResult = XElement.Parse(strResult);
                    if (xParseResult != null && xParseResult.HasElements)
                    {
                        i = 0;
                        foreach (var data in _bodyDataSource)
                        {
                            i = i + 1;
                            if (i < _bodyDataSource.Count)
                            {

                                // Only the first answer element for the product is used.
                                List<XElement> xBarcodeData = xParseResult.Elements().Where(x => x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString())).ToList();
                                if (xBarcodeData != null && xBarcodeData.Count > 0)
                                {
                                    decimal InputQty = Convert.ToDecimal(xBarcodeData[0].Attribute("InputQty").Value);
                                    decimal Balance = Convert.ToDecimal(xBarcodeData[0].Attribute("Balance").Value);
                                    decimal InputValue = Convert.ToDecimal(xBarcodeData[0].Attribute("InputValue").Value);
                                    // A zero InputQty leaves the row's rate unchanged, avoiding a
                                    // division by zero. E.g. InputValue 1500 over InputQty 60
                                    // gives a rate of 25.
                                    if (InputQty != 0)
                                    {
                                        data.Rate = InputValue / InputQty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the weighted average rate for one product as InputValue divided by InputQty,
        /// used by scans when the weighted average flag is set.
        /// </summary>
        public decimal GetWgtAvgRateByProduct(long productId)
        {
            decimal wgtAvgRate = 0;
            XElement xReq = new XElement("Mst");
            XElement xele = new XElement("MstData",
                new XAttribute("ProductId", productId));
            xReq.Add(xele);
            if (xReq.HasElements)
            {
                DataConnHelper dh = new DataConnHelper();
                // Uses the same stored procedure and transaction type as the bulk method, with a
                // one-product request.
                string strResult = dh.GetResultFromDataBase(SPName.GetAvgRateAsOnDate.ToString(), xReq, TransType.StockValue.ToString());
                if (!string.IsNullOrEmpty(strResult))
                {
                    XElement xParseResult = XElement.Parse(strResult);
                    if (xParseResult != null && xParseResult.HasElements)
                    {
                            List<XElement> xBarcodeData = xParseResult.Elements().Where(x => x.Attribute("ProductId").Value.Equals(productId.ToString())).ToList();
                            if (xBarcodeData != null && xBarcodeData.Count > 0)
                            {
                                decimal InputQty = Convert.ToDecimal(xBarcodeData[0].Attribute("InputQty").Value);
                                decimal Balance = Convert.ToDecimal(xBarcodeData[0].Attribute("Balance").Value);
                                decimal InputValue = Convert.ToDecimal(xBarcodeData[0].Attribute("InputValue").Value);
                                // The result stays 0 when there is no answer, no element for the
                                // product, or InputQty is 0; callers write that 0 onto the row.
                                if (InputQty != 0)
                                {
                                    wgtAvgRate =InputValue / InputQty;
                                }
                            }
                    }
                }
            }

            return wgtAvgRate;
        }


    }
}
