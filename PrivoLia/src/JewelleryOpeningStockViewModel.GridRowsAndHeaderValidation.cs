/*
 * Turns scanned barcode XML into grid lines, merges repeat scans into an existing line, loads
 * stone details for purchase returns, and checks header and body before saving. Both scan handlers
 * read attributes from the XElement, resolve master records through lh and base-unit data through
 * MasterPropertiesHelper, then either raise the quantity of a matching line or fill the trailing
 * blank row and append a fresh blank row. The grid source _bodyDataSource and the header object
 * _headerData are shared by every method here. The scan and product-add methods write into the
 * last row, and the body validators require that same last row to stay empty. Errors thrown during
 * a scan are caught and shown in a message box, not rethrown.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace PrivoLia
{
    public partial class JewelleryOpeningStockViewModel
    {
        /// <summary>
        /// Handles one scanned barcode element for the purchase-voucher grid. It either bumps the
        /// quantity of a line that already matches the scan or fills the blank last row, and then
        /// appends a new blank row so that the last row stays empty.
        /// </summary>
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            try
            {
                // The last row of the grid is always the blank entry row, and the scan fills it.
                // If the grid has no rows, the index throws, the catch below shows the error and
                // nothing is added.
                JewelleryOpeningStockBodyData currentLine = _bodyDataSource[_bodyDataSource.Count - 1];

                if (currentLine != null)
                {

                    // When ProductId is absent, product stays this freshly built object, and the
                    // product.Id > 0 check below decides whether anything further happens.
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal balance = new decimal();
                    // LineInfo is written to the blank row before any check, so the barcode stays
                    // on that row even when the scan is later merged, rejected or the product does
                    // not resolve.
                    if (xele.Attribute("Barcode") != null)
                        currentLine.LineInfo = xele.Attribute("Barcode").Value;
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // Unit is read after UnitId, so a name lookup overrides an id lookup when the
                    // element carries both.
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // A Qty attribute is used only as the cap for repeat scans, never as the new
                    // line's quantity. Without it, the cap is the stock balance for the header's
                    // branch, location and storage bin, so those three header values must be set
                    // or the lookup throws into the catch.
                    if (xele.Attribute("Qty") != null)
                        balance = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    else
                        balance = currentLine.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product);

                    // An unresolved product ends the method silently, with no message and no new
                    // row.
                    if (product.Id > 0)
                    {
                        MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        // When neither UnitId nor Unit produced a unit, the product's base unit is
                        // used, so the duplicate match below always compares against a concrete
                        // unit.
                        if (unit.Id == 0)
                            unit = mbu.BaseUnit;

                        List<JewelleryOpeningStockBodyData> thisIsAlreadyInDatagrid = new List<JewelleryOpeningStockBodyData>();

                        // A scan counts as a repeat only if product, unit, barcode (ignoring
                        // case), colour and size all match, and the barcode data has RackId "0",
                        // an empty StyleNo and UPLUG 0. If ColorId, SizeId, RackId, StyleNo or
                        // UPLUG is missing, this throws, the catch shows the error and the scan is
                        // dropped.
                        thisIsAlreadyInDatagrid = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) && x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value) && x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value) && 0.ToString().Equals(xele.Attribute("RackId").Value) && string.Empty.Equals(xele.Attribute("StyleNo").Value.ToLower()) && 0.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value))).ToList();

                        // A match means this scan repeats an existing line; only the first match
                        // is updated.
                        if (thisIsAlreadyInDatagrid != null && thisIsAlreadyInDatagrid.Count > 0)
                        {
                            // The cap applies only to products whose barcode type is neither
                            // SerialNo nor PurityTag; those two types always increment. Example:
                            // with balance 3, a line at Qty 3 is rejected with the message, and a
                            // line at Qty 2 becomes 3.
                            if (!mbu.IsSerialNoProduct.Equals((long)Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNo)) && !mbu.IsSerialNoProduct.Equals((long)Convert.ToInt32(PrivoLia.BarcodeTypeId.PurityTag)) && thisIsAlreadyInDatagrid[0].Qty >= balance)
                            {
                                DataLibCustomMessageBox _dlcmb = new DataLibCustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.");
                                _dlcmb.ShowDialog();
                            }
                            else
                            {
                                // The merged line's Balance is refreshed from stock after the
                                // increment. The header SerialNo is cleared only on success, so a
                                // rejected scan leaves it in place.
                                thisIsAlreadyInDatagrid[0].Qty = thisIsAlreadyInDatagrid[0].Qty + 1;
                                thisIsAlreadyInDatagrid[0].Balance = thisIsAlreadyInDatagrid[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, thisIsAlreadyInDatagrid[0].Product);
                                _headerData.SerialNo = string.Empty;
                            }
                        }
                        else
                        {
                            // This is the new-line path: the blank last row receives the scanned
                            // product and attributes.
                            currentLine.Product = product;
                            // The unit is written only when it resolved to a positive Id, so the
                            // row keeps its existing unit otherwise.
                            if (unit.Id > 0) currentLine.Unit = unit;
                            if (xele.Attribute("ColorId") != null) currentLine.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) currentLine.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null) currentLine.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) currentLine.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) currentLine.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null) currentLine.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null) currentLine.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null) currentLine.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null) currentLine.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                            // The attribute names do not match the field names: MarginRate is
                            // stored in StonesCharges and SDiscRate in StonesWeight. Keep this
                            // mapping when editing the attribute list.
                            if (xele.Attribute("MarginRate") != null) currentLine.StonesCharges = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if (xele.Attribute("SDiscRate") != null) currentLine.StonesWeight = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                            if (xele.Attribute("ConsignmentNo") != null) currentLine.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null) currentLine.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                // ExpiryDateString must be set after ExpiryDate because it copies
                                // the formatted form derived from it. Convert.ToDateTime parses
                                // with the current culture.
                                currentLine.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                currentLine.ExpiryDateString = currentLine.ExpiryDateAsddMMyyyy;
                            }
                            // A new line always starts at quantity 1 whatever the scan's Qty says;
                            // later scans of the same item add 1 each.
                            currentLine.Qty = 1;

                            // For barcode types that ValidationForAllBarcodeTypes accepts, the
                            // line is marked manual with IsUnique 0. This sends it to the
                            // exactly-one-RMA-record branch of DoBodyTransactionValidation.
                            if (bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct))
                            {
                                currentLine.ManualBarcode = 1;
                                currentLine.IsUnique = 0;
                            }


                            // Rate is applied to Gold only when this view is the jewellery
                            // purchase voucher menu; the purchase-return handler applies it
                            // unconditionally.
                            if (xele.Attribute("Rate") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewelleryPurchaseVoucher))
                            {
                                currentLine.Gold = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            }
                            if (xele.Attribute("PRate") != null)
                            {
                                // PRate goes to RawWeight, RatioWithoutVAT to WastagePercentage,
                                // RatioWithVAT to WastageGrams and MRP to MakingCharges, as in the
                                // purchase-return handler.
                                currentLine.RawWeight = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            if (xele.Attribute("SalesRate") != null)
                            {
                                // The sales rate is copied into both SalesRate and SRate.
                                currentLine.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                currentLine.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                currentLine.WastagePercentage = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }

                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                currentLine.WastageGrams = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if (xele.Attribute("MRP") != null)
                            {
                                currentLine.MakingCharges = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("CurrencyId") != null)
                            {
                                // CurrencyId is parsed as a 64-bit id; non-numeric text throws
                                // into the catch.
                                currentLine.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }
                            if (xele.Attribute("ExchangeRate") != null)
                            {
                                currentLine.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }

                            // Rack is resolved from RackId, although the duplicate match above
                            // only treats a scan as a repeat when RackId is "0".
                            if (xele.Attribute("RackId") != null) currentLine.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);



                            //Adding RMA Serials Data to DataGrid
                            RMAData rd = new RMAData();
                            // The scanned barcode becomes the single RMA serial record for this
                            // line. Merged repeat scans add no further records, which suits the
                            // one-record rule applied to IsUnique 0 lines.
                            rd.SerialNo = xele.Attribute("Barcode").Value;
                            currentLine.RMADataSource.Add(rd);

                            // Balance is taken from stock for the header location after the
                            // product is set. Appending the blank row afterwards restores the rule
                            // that the last row is empty.
                            currentLine.Balance = currentLine.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, currentLine.Product);
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Field writes made on currentLine before the exception are not rolled back; only
                // the message is shown.
                DataLibCustomMessageBox _dlcmb = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                _dlcmb.ShowDialog();
            }
        }
        /// <summary>
        /// Purchase-return version of the scan handler. Rate is always applied, SchemeDiscRate
        /// fills GivenPercentage, stone details are loaded for a new line, and the repeat-scan cap
        /// counts the pending increment and applies only when negative stock is disallowed.
        /// </summary>
        public void AddRMADatatoDataGridPurchaseReturns(XElement xele)
        {
            try
            {
                // The same blank-last-row assumption applies: an empty grid throws here and the
                // catch reports it.
                JewelleryOpeningStockBodyData currentLine = _bodyDataSource[_bodyDataSource.Count - 1];

                if (currentLine != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal balance = new decimal();
                    if (xele.Attribute("Barcode") != null)
                        currentLine.LineInfo = xele.Attribute("Barcode").Value;
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // Qty, when present, replaces the stock balance as the cap, exactly as in the
                    // voucher handler.
                    if (xele.Attribute("Qty") != null)
                        balance = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    else
                        balance = currentLine.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product);

                    if (product.Id > 0)
                    {
                        MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);

                        
                            // With no unit from the element, the product's base unit is used for
                            // matching and for the new line.
                            if (unit.Id == 0)
                            unit = mbu.BaseUnit;
                        List<JewelleryOpeningStockBodyData> thisIsAlreadyInDatagrid = new List<JewelleryOpeningStockBodyData>();

                            // The repeat-scan match has the same strict rules as the voucher
                            // handler, and missing ColorId, SizeId, RackId, StyleNo or UPLUG
                            // attributes throw into the catch.
                            thisIsAlreadyInDatagrid = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) && x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value) && x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value) && 0.ToString().Equals(xele.Attribute("RackId").Value) && string.Empty.Equals(xele.Attribute("StyleNo").Value.ToLower()) && 0.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value))).ToList();

                            if (thisIsAlreadyInDatagrid != null && thisIsAlreadyInDatagrid.Count > 0)
                            {
                                // The increment is added before comparing, so the check asks
                                // whether the line would reach the balance after this scan.
                                decimal inc = 1;


                                // Example with DoNotAllowNegativeStock on and balance 3: Qty 1
                                // plus 1 gives 2, so the line becomes 2; Qty 2 plus 1 gives 3,
                                // which is at least 3, so the scan is rejected. With the option
                                // off, or for SerialNo and PurityTag types, the line always
                                // increments.
                                if (!mbu.IsSerialNoProduct.Equals((long)Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNo)) && !mbu.IsSerialNoProduct.Equals((long)Convert.ToInt32(PrivoLia.BarcodeTypeId.PurityTag)) && (thisIsAlreadyInDatagrid[0].Qty + inc) >= balance && LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    DataLibCustomMessageBox _dlcmb = new DataLibCustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.");
                                    _dlcmb.ShowDialog();
                                }
                                else
                                {
                                    // On a merge, only Qty and Balance change; stone details are
                                    // not reloaded.
                                    thisIsAlreadyInDatagrid[0].Qty = thisIsAlreadyInDatagrid[0].Qty + 1;
                                    thisIsAlreadyInDatagrid[0].Balance = thisIsAlreadyInDatagrid[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, thisIsAlreadyInDatagrid[0].Product);
                                    _headerData.SerialNo = string.Empty;
                                }
                            }
                            else
                            {
                                // A new line is built in the blank last row, field by field, as in
                                // the voucher handler.
                                currentLine.Product = product;
                                if (unit.Id > 0) currentLine.Unit = unit;
                                if (xele.Attribute("ColorId") != null) currentLine.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                if (xele.Attribute("SizeId") != null) currentLine.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                if (xele.Attribute("BrandId") != null) currentLine.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                if (xele.Attribute("CategoryId") != null) currentLine.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                if (xele.Attribute("SubCategoryId") != null) currentLine.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                if (xele.Attribute("TypeId") != null) currentLine.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                if (xele.Attribute("SubTypeId") != null) currentLine.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                if (xele.Attribute("StyleId") != null) currentLine.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                if (xele.Attribute("VariantId") != null) currentLine.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                if (xele.Attribute("MarginRate") != null) currentLine.StonesCharges = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                if (xele.Attribute("SDiscRate") != null) currentLine.StonesWeight = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                                if (xele.Attribute("ConsignmentNo") != null) currentLine.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                if (xele.Attribute("PartNo2") != null) currentLine.PartNo2 = xele.Attribute("PartNo2").Value;
                                if (xele.Attribute("ExpiryDate") != null)
                                {
                                    currentLine.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                    currentLine.ExpiryDateString = currentLine.ExpiryDateAsddMMyyyy;
                                }
                                // The new line starts at 1; the Qty attribute served only as the
                                // cap.
                                currentLine.Qty = 1;

                                // Types accepted by ValidationForAllBarcodeTypes get ManualBarcode
                                // 1 and IsUnique 0, the same flags the voucher handler sets.
                                if (bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct))
                                {
                                    currentLine.ManualBarcode = 1;
                                    currentLine.IsUnique = 0;
                                }


                                // Unlike the voucher handler, Rate is written to Gold regardless
                                // of the menu.
                                if (xele.Attribute("Rate") != null )
                                {
                                    currentLine.Gold = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                }
                                if (xele.Attribute("SchemeDiscRate") != null)
                                {
                                    // SchemeDiscRate fills GivenPercentage; only this handler
                                    // reads it.
                                    currentLine.GivenPercentage = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);
                                }
                                if (xele.Attribute("PRate") != null)
                                {
                                    currentLine.RawWeight = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                if (xele.Attribute("SalesRate") != null)
                                {
                                    currentLine.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    currentLine.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                }
                                if (xele.Attribute("RatioWithoutVAT") != null)
                                {
                                    currentLine.WastagePercentage = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                }

                                if (xele.Attribute("RatioWithVAT") != null)
                                {
                                    currentLine.WastageGrams = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                }
                                if (xele.Attribute("MRP") != null)
                                {
                                    currentLine.MakingCharges = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                }
                                if (xele.Attribute("CurrencyId") != null)
                                {
                                    currentLine.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                }
                                if (xele.Attribute("ExchangeRate") != null)
                                {
                                    currentLine.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                }

                            if (xele.Attribute("RackId") != null) currentLine.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);



                            //Adding RMA Serials Data to DataGrid
                            RMAData rd = new RMAData();
                                rd.SerialNo = xele.Attribute("Barcode").Value;
                                // One RMA record per new line holds the scanned barcode as its
                                // serial number.
                                currentLine.RMADataSource.Add(rd);

                            currentLine.Balance = currentLine.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, currentLine.Product);

                                // Order matters: the header SerialNo is still set when
                                // GetStoneDetails runs, so that value is looked up in preference
                                // to LineInfo, and it is cleared only afterwards.
                                AddNewRowToTheDataGridWithHeaderMstValues();
                                GetStoneDetails(currentLine);
                                _headerData.SerialNo = string.Empty;
                            }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox _dlcmb = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                _dlcmb.ShowDialog();
            }
        }
        /// <summary>
        /// Loads a line's stone rows from the database for a barcode. The header SerialNo is
        /// preferred, then the line's LineInfo, and nothing happens when both are empty.
        /// </summary>
        public void GetStoneDetails(JewelleryOpeningStockBodyData data)
        {
            if (!string.IsNullOrEmpty(_headerData.SerialNo) || !string.IsNullOrEmpty(data.LineInfo))
            {
                string no = string.Empty;
                if (!string.IsNullOrEmpty(_headerData.SerialNo))
                {
                    no = _headerData.SerialNo;
                }
                else
                {
                    no = data.LineInfo;
                }
                
                // The request carries the barcode and two menu item ids, purchase invoice and
                // opening stock, and is sent to the GetStoneDetails procedure with the Save
                // transaction type.
                XElement xele = new XElement("StoneDetails",
                new XElement("StoneDetailsData", new XAttribute("BarcodeString", no)));
                xele.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewelleryPurchaseInvoice))));
                xele.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewelleryOpeningStock))));
                string barcodexml = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetStoneDetails.ToString(), xele, TalleTor.LandevelEnums.TransType.Save.ToString());
                // An empty reply leaves the line's existing stones and StoneCarat untouched.
                if (!string.IsNullOrEmpty(barcodexml))
                {
                    XElement xe1 = XElement.Parse(barcodexml);
                    // Existing stone rows are cleared first so that repeated lookups replace the
                    // rows rather than add to them.
                    data.StonesDataSource.Clear();
                    foreach (var item in xe1.Elements())
                    {
                        // Only StoneData children become stone rows; other elements in the reply
                        // are ignored. A StoneData without any of the six read attributes throws
                        // out of this method.
                        if (item.Name.ToString() == "StoneData")
                        {
                            StoneDeatilsData stonesdata = new StoneDeatilsData();
                            // The reply's attribute names map onto different fields: NetWeight is
                            // stored as carat, CurrentRate as StoneCF, EligibleAmount as charge
                            // and AmountGiven as total value.
                            stonesdata.Stone = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("Item").Value);
                            stonesdata.StoneCarat = Convert.ToDecimal(item.Attribute("NetWeight").Value);
                            stonesdata.StoneCF = Convert.ToDecimal(item.Attribute("CurrentRate").Value);
                            stonesdata.StoneWeight = Convert.ToDecimal(item.Attribute("Weight").Value);
                            stonesdata.StoneCharge = Convert.ToDecimal(item.Attribute("EligibleAmount").Value);
                            stonesdata.TotalValue = Convert.ToDecimal(item.Attribute("AmountGiven").Value);
                            data.StonesDataSource.Add(stonesdata);
                        }
                    }
                    // A blank stone row is appended only when at least one stone was loaded, the
                    // same trailing-blank-row pattern the main grid uses.
                    if (data.StonesDataSource != null && data.StonesDataSource.Count > 0)
                    {
                        data.StonesDataSource.Add(new StoneDeatilsData());
                    }
                    // The carat total sums every stone row, including the appended blank one.
                    // Example: stones of 0.5 and 0.25 carat give 0.75 plus the blank row's own
                    // StoneCarat.
                    data.StoneCarat = data.StonesDataSource.Sum(x => x.StoneCarat);
                }
            }
        }
        /// <summary>
        /// Adds the product selected in the header, matching existing lines only on product and
        /// base unit, not on barcode, colour or size. A match gains 1 in Qty; otherwise the blank
        /// last row is filled and a new blank row is appended.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            // The base-unit lookup sits inside the predicate, so it runs once per grid row.
            List<JewelleryOpeningStockBodyData> thisIsAlreadyInDatagrid = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id).BaseUnit.Id)).ToList();
            if (thisIsAlreadyInDatagrid != null && thisIsAlreadyInDatagrid.Count > 0)
            {
                // The increment has no balance cap here, unlike the scan handlers.
                thisIsAlreadyInDatagrid[0].Qty = thisIsAlreadyInDatagrid[0].Qty + 1;
                thisIsAlreadyInDatagrid[0].Balance = thisIsAlreadyInDatagrid[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, thisIsAlreadyInDatagrid[0].Product);
            }
            else
            {
                JewelleryOpeningStockBodyData currentLine = _bodyDataSource[_bodyDataSource.Count - 1];
                // If the blank row's Product is null, nothing is added, yet the header product is
                // still cleared below.
                if (currentLine.Product != null)
                {
                    currentLine.Product = _headerData.Product;
                    currentLine.Qty = 1;
                    currentLine.Balance = currentLine.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, currentLine.Product);
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // The header product is cleared on every path, whether the product was merged, added
            // or skipped.
            _headerData.Product = null;
        }
        /// <summary>
        /// Creates the next blank entry row with a reference to this view model and copies the
        /// header's ContraAccount and Executive onto it, so new lines start with those header
        /// values.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            JewelleryOpeningStockBodyData tsbd = new JewelleryOpeningStockBodyData(this);
            tsbd.ContraAccount = _headerData.ContraAccount;
            tsbd.Executive = _headerData.Executive;
            _bodyDataSource.Add(tsbd);
        }
        //Validations
        public bool DoHeaderTransactionValidation()
        {
            // Passes only when the date text is non-empty and Branch, Location, StorageBin and
            // Account are each non-null with a positive Id. Any one missing gives false.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && (_headerData.Branch != null && _headerData.Branch.Id > 0) && (_headerData.Location != null && _headerData.Location.Id > 0) && (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                && (_headerData.Account != null && _headerData.Account.Id > 0))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Same as the general header check but requires Party instead of Account.
        /// </summary>
        public bool DoHeaderTransactionValidationForPV()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && (_headerData.Branch != null && _headerData.Branch.Id > 0) && (_headerData.Location != null && _headerData.Location.Id > 0) && (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                && (_headerData.Party != null && _headerData.Party.Id > 0))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Same date, branch, location and bin checks with no account or party requirement.
        /// </summary>
        public bool DoHeaderTransactionValidationForShortages()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && (_headerData.Branch != null && _headerData.Branch.Id > 0) && (_headerData.Location != null && _headerData.Location.Id > 0) && (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Walks the rows with a 1-based counter. Every row before the last must be complete, and
        /// the last row, the blank entry row, must be empty. It returns false at the first failure.
        /// A grid with zero or one row returns false because no branch sets the result.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool valueChanged = false;
            if (_bodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (JewelleryOpeningStockBodyData line in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        // Each filled row needs a positive product Id, Qty and Gold; Product
                        // itself must be non-null here because its Id is read directly.
                        if (line.Product.Id > 0 && line.Qty > 0 && line.Gold > 0)
                        {
                            MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(line.Product.Id);
                            // RMA serial checks run only when RMA is enabled and the product's
                            // barcode type is tracked. Serial or batch types with IsUnique 1 need
                            // one RMA record per unit: Qty 3 needs 3 records. All other tracked
                            // rows, including the scanned ones with IsUnique 0, need exactly one
                            // record.
                            if (LoginUserOptions.EnableRMA == true && bvh.ValidationForAllBarcodeTypes(mbu.IsSerialNoProduct))
                            {
                                if(bvh.ValidationForSerialAndBatchBarcodeTypes(mbu.IsSerialNoProduct) && line.IsUnique.Equals(1))
                                {
                                    if (line.Qty == line.RMADataSource.Count)
                                        valueChanged = true;
                                    else
                                        return false;
                                }
                                else
                                {
                                    if (line.RMADataSource.Count == 1)
                                        valueChanged = true;
                                    else
                                        return false;
                                }
                            }
                            else
                                valueChanged = true;
                        }
                        else
                            return false;
                    }
                    else if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                    {
                        // Because && binds tighter than ||, the last row fails when it has a
                        // positive product Id, or any Qty, or any Gold.
                        if (line.Product != null && line.Product.Id > 0 || line.Qty > 0 || line.Gold > 0)
                            return false;
                        else
                            valueChanged = true;
                    }
                }
            }
            return valueChanged;
        }
        /// <summary>
        /// Purchase-return body check. Rows before the last with a null Product or ContraAccount
        /// are skipped, neither failing nor passing. Qty may be negative but not zero. Rows over
        /// their pending balance are flagged and checking continues, so every such row is marked in
        /// one pass.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseReturn()
        {
            bool valueChanged = false;
            if (_bodyDataSource.Count > 0)
            {
                int i = 0;
                // Holds the 1-based index of the last row flagged for exceeding its pending
                // balance; only whether it is non-zero is used.
                int errorLine = 0;
                foreach (JewelleryOpeningStockBodyData line in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (line.Product != null && line.ContraAccount != null)
                        {
                            if (line.Product.Id > 0 && line.ContraAccount.Id > 0 && line.Qty != 0)
                            {
                                if (RMABodyValidation(line))
                                {
                                    // Example: PendingId 5, PendingBalanceQty 2 and Qty 3 marks
                                    // the row with "*" and the tooltip. Labels set here are not
                                    // cleared by this method when a later pass succeeds.
                                    if (line.PendingId > 0 && line.PendingBalanceQty < line.Qty)
                                    {
                                        line.ErrorLabel = "*";
                                        line.ToolTip = "Qty should not be Greater than the Pending Balance Qty";
                                        errorLine = i;
                                    }
                                    else
                                        valueChanged = true;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                    {
                        // The blank last row fails if it has a positive product Id or a non-zero
                        // Qty; Gold is not checked here.
                        if (line.Product != null && line.Product.Id > 0 || line.Qty != 0)
                            return false;
                        else
                            valueChanged = true;
                    }
                }
                // Any flagged pending-balance row forces failure even when all other rows passed.
                if (errorLine > 0)
                    valueChanged = false;
            }
            return valueChanged;
        }
    }
}
