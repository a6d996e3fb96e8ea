/*
 * Turns barcode scans and product picks into rows of the returns grid in _bodyDataSource, and
 * checks those rows for stock shortfalls and repeated products. The last row of _bodyDataSource is
 * treated as the blank entry row. The two scan methods and AddProductDatatoDataGrid either raise
 * the quantity of a matching row, or fill that last row and call
 * AddNewRowToTheDataGridWithHeaderMstValues so that a new last row follows. They share _headerData
 * (branch, location, bin, serial number, picked product, executive), _menuItemId (ReturnToSupplier
 * also drives AcceptedQty) and LoginUserOptions flags. SetRateAndMRPByChangeOfProductOrUnit
 * decides whether scanned Rate and MRP are copied, and the two check methods also rewrite row
 * fields (Balance, ResQty, RNo, error marks) as they run.
 */
using System;
using System.Collections.Generic;
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// Applies one scanned barcode. It raises a matching line by one, or fills the blank entry
        /// row and appends a new blank row. Any exception is shown in an error message, leaving the
        /// grid as it was at that point.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // The last row of _bodyDataSource is the blank entry row, and the scan fills it.
                // An empty source throws here, the catch below reports it, and nothing is added.
                HSPMedicinesReturnsNewBodyData currentbdata = _bodyDataSource[_bodyDataSource.Count - 1];
                // A null last row ends the scan quietly, with no message.
                if (currentbdata != null)
                {
                    // These fresh objects give the Id tests below something to read when the scan
                    // has no ProductId or unit attribute.
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal Qty = 0;
                    // LineInfo is set before the match below, so the blank row holds this barcode
                    // in every branch, including when an existing row is raised instead.
                    if ((xele.Attribute("Barcode") != null))
                        currentbdata.LineInfo = xele.Attribute("Barcode").Value;
                    // Without ProductId, product stays the fresh object, and the product.Id > 0
                    // test below decides whether anything more happens.
                    if ((xele.Attribute("ProductId") != null))
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if ((xele.Attribute("UnitId") != null))
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // When both UnitId and Unit are present, the name lookup runs second and wins.
                    // With neither, unit stays the fresh object and is replaced by the product's
                    // base unit if its Id is 0.
                    if ((xele.Attribute("Unit") != null))
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // Qty is the ceiling, and it is used only when a matching row is found.
                    // Without a Qty attribute it falls back to the stock balance at the header's
                    // branch, location and bin. Convert.ToDecimal uses the current culture and
                    // throws on text that is not a number, which the catch reports.
                    if ((xele.Attribute("Qty") != null))
                        Qty = (Convert.ToDecimal(xele.Attribute("Qty").Value));
                    else
                        Qty = currentbdata.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product);

                    // A scan whose product Id is 0 or less changes nothing more and shows no
                    // message. Only LineInfo has been set.
                    if (product.Id > 0)
                    {
                        // The base unit data supplies both the default unit and the barcode type,
                        // IsSerialNoProduct, tested below.
                        MstBaseUnitData mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        // The unit chosen here takes part in the match and becomes the unit of a
                        // new row.
                        if (unit.Id == 0)
                            unit = mstBaseUnit.BaseUnit;
                        List<HSPMedicinesReturnsNewBodyData> bodydata = new List<HSPMedicinesReturnsNewBodyData>();
                        // This lambda reads Barcode without a null check. If it is missing from
                        // the scan, the exception lands in the catch, which reports it, and the
                        // scan is dropped, even when the line would be new. A missing ColorId,
                        // SizeId, RackId, StyleNo or UPLUG matches any row.
                        bodydata = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id)
                                                               && x.Unit.Id.Equals(unit.Id)
                                                               && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                                               && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                                               && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                                               && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                                                               && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                                               && (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value))))
                                                    .ToList();

                        // Only the first match, bodydata[0], is changed, even when several rows
                        // match.
                        if ((bodydata != null) && (bodydata.Count > 0))//  if product exists
                        {
                            //Validation 
                            decimal qty = 0;
                            // In edit mode the ceiling also counts the matched row's
                            // PendingRaisedQty. Example: Qty 5 and PendingRaisedQty 2 give a
                            // ceiling of 7, so a row already at 7 is refused and a row at 6 goes
                            // to 7.
                            if (editMode)
                                qty = Qty + bodydata[0].PendingRaisedQty;
                            else
                                qty = Qty;

                            // The ceiling applies only to products whose barcode type is neither
                            // CommonBarcode nor SerialNoWiseBarcode. Rows of those two types rise
                            // by one on every scan, with no limit.
                            if (!mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.CommonBarcode)) &&
                                !mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoWiseBarcode)) &&
                                bodydata[0].Qty >= qty)
                            {
                                // When a scan is refused, the row is left as it was and SerialNo
                                // is not cleared.
                                DataLibCustomMessageBox dataMessage = new DataLibCustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.");
                                dataMessage.ShowDialog();
                            }
                            else
                            {
                                //Update the already existing product row
                                bodydata[0].Qty = bodydata[0].Qty + 1;
                                // In a ReturnToSupplier menu, AcceptedQty rises by one together
                                // with Qty.
                                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ReturnToSupplier)))
                                    bodydata[0].AcceptedQty = bodydata[0].AcceptedQty + 1;


                                //If editing and user changes the storage location then, display the same balance what is shown at the time of entry and when storage location changed
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                {
                                    // While the current bin equals EditBinId, the balance adds
                                    // back this row's PendingRaisedQty. After a bin change, the
                                    // plain balance of the new bin is shown.
                                    bodydata[0].Balance = bodydata[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                                                                                    _headerData.Location.Id,
                                                                                                                    _headerData.StorageBin.Id,
                                                                                                                    bodydata[0].Product) + bodydata[0].PendingRaisedQty;//Add PendingRaisedQty 
                                }
                                else
                                {
                                    bodydata[0].Balance = bodydata[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                                                                                    _headerData.Location.Id,
                                                                                                                    _headerData.StorageBin.Id,
                                                                                                                    bodydata[0].Product);
                                }

                                // SerialNo is cleared only after a scan has changed a row, in
                                // either branch.
                                _headerData.SerialNo = string.Empty;
                            }
                        }

                        else if ((bodydata == null) || (bodydata.Count == 0))//  if product not exists
                        {
                            //Add product to product
                            currentbdata.Product = product;
                            // Each optional attribute is copied only when present, so values
                            // already on the blank row are kept when the scan omits them.
                            if ((xele.Attribute("ColorId") != null))
                                currentbdata.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if ((xele.Attribute("SizeId") != null))
                                currentbdata.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                            if ((xele.Attribute("BrandId") != null))
                                currentbdata.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if ((xele.Attribute("CategoryId") != null))
                                currentbdata.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if ((xele.Attribute("SubCategoryId") != null))
                                currentbdata.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if ((xele.Attribute("TypeId") != null))
                                currentbdata.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if ((xele.Attribute("SubTypeId") != null))
                                currentbdata.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if ((xele.Attribute("StyleId") != null))
                                currentbdata.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if ((xele.Attribute("VariantId") != null))
                                currentbdata.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                            // MarginRate and SDiscRate are stored as percentages directly, with no
                            // scaling.
                            if ((xele.Attribute("MarginRate") != null))
                                currentbdata.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if ((xele.Attribute("SDiscRate") != null))
                                currentbdata.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                            if ((xele.Attribute("ConsignmentNo") != null))
                                currentbdata.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if ((xele.Attribute("PartNo2") != null))
                                currentbdata.PartNo2 = xele.Attribute("PartNo2").Value;
                            // ExpiryDate is parsed with the current culture. ExpiryDateString is
                            // then filled from the row's ExpiryDateAsddMMyyyy, so the two are set
                            // together.
                            if ((xele.Attribute("ExpiryDate") != null))
                            {
                                currentbdata.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                currentbdata.ExpiryDateString = currentbdata.ExpiryDateAsddMMyyyy;
                            }
                            // A unit Id of 0 or less leaves the row's unit unchanged.
                            if (unit.Id > 0)
                                currentbdata.Unit = unit;

                            // A new row starts at Qty 1, and at AcceptedQty 1 in ReturnToSupplier
                            // menus. The scan's Qty attribute is not used as the starting
                            // quantity.
                            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ReturnToSupplier)))
                                currentbdata.AcceptedQty = 1;
                            currentbdata.Qty = 1;

                            // Rate and MRP come from the scan only when
                            // SetRateAndMRPByChangeOfProductOrUnit returns false. Otherwise they
                            // stay as the row had them.
                            if (!SetRateAndMRPByChangeOfProductOrUnit(currentbdata.Product.Id))
                            {
                                // SalesRate fills Rate and MRP fills MRP, each only when its
                                // attribute is present.
                                if ((xele.Attribute("SalesRate") != null))
                                    currentbdata.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                if ((xele.Attribute("MRP") != null))
                                    currentbdata.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                          

                            // AddlCommissionRate, PRate, both VAT ratios, CurrencyId and
                            // ExchangeRate are copied whenever present, whatever the rate rule
                            // above returned.
                            if ((xele.Attribute("AddlCommissionRate")) != null)
                                currentbdata.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                            if ((xele.Attribute("PRate")) != null)
                            {
                                currentbdata.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            // SalesRate and SRate are both filled from SalesRate regardless of
                            // SetRateAndMRPByChangeOfProductOrUnit, unlike Rate and MRP above.
                            if ((xele.Attribute("SalesRate")) != null)
                            {
                                currentbdata.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                currentbdata.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }

                            if ((xele.Attribute("RatioWithVAT")) != null)
                            {
                                currentbdata.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if ((xele.Attribute("RatioWithoutVAT")) != null)
                            {
                                currentbdata.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }
                            if ((xele.Attribute("CurrencyId")) != null)
                            {
                                // CurrencyId is parsed as a 64-bit integer. The other numeric
                                // attributes here are decimals.
                                currentbdata.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }
                            if ((xele.Attribute("ExchangeRate")) != null)
                            {
                                currentbdata.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }

                            // Rack, StyleNo and UPLUG are fields the match above compares. Storing
                            // them, together with product, unit and barcode, lets a later scan
                            // with the same values raise this row.
                            if ((xele.Attribute("RackId") != null))
                                currentbdata.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if ((xele.Attribute("StyleNo") != null))
                                currentbdata.StyleNo = xele.Attribute("StyleNo").Value;
                            if ((xele.Attribute("UPLUG") != null))
                                currentbdata.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                            //set Executive from approved return to no 
                            if ((_headerData.SExecutive != null) && (_headerData.SExecutive.Id > 0))
                            {
                                // The Executive is copied only when the header has one with a
                                // positive Id. Otherwise the row keeps its own.
                                currentbdata.Executive = _headerData.SExecutive;
                            }

                            // Balance is read once the product is in place, and without adding
                            // PendingRaisedQty, unlike the matched-row path inside EditBinId.
                            currentbdata.Balance = currentbdata.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                                                                            _headerData.Location.Id,
                                                                                                            _headerData.StorageBin.Id,
                                                                                                            currentbdata.Product);
                            //Add row
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is shown. The exception is not rethrown, and field changes made
                // before the failure stay on the row.
                DataLibCustomMessageBox dataMessage = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                dataMessage.ShowDialog();
            }
        }

        /// <summary>
        /// Works like AddRMADatatoDataGrid, but steps by product weight. When
        /// FillProductWeightAsQtyOnBarcodeScanning is on and the base unit has a positive Weight,
        /// each scan adds that weight to Qty instead of 1. The ceiling test also differs: it
        /// refuses when the row plus one step would go above the ceiling. This version copies no
        /// Executive from the header. Refused and failed scans are reported in the same way.
        /// </summary>
        public void AddRMADatatoDataGridProformaSales(XElement xele, bool editMode)
        {
            try
            {
                // As in the method above, the last row is the one filled, and an empty source
                // throws into the catch.
                HSPMedicinesReturnsNewBodyData currentbdata = _bodyDataSource[_bodyDataSource.Count - 1];
                if (currentbdata != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal Qty = 0;
                    if ((xele.Attribute("Barcode") != null))
                        currentbdata.LineInfo = xele.Attribute("Barcode").Value;
                    if ((xele.Attribute("ProductId") != null))
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if ((xele.Attribute("UnitId") != null))
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if ((xele.Attribute("Unit") != null))
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // Qty sets the ceiling that the stepped quantity is compared with below.
                    // Without the attribute it is the stock balance at the header's bin.
                    if ((xele.Attribute("Qty") != null))
                        Qty = (Convert.ToDecimal(xele.Attribute("Qty").Value));
                    else
                        Qty = currentbdata.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product);

                    if (product.Id > 0)
                    {
                        MstBaseUnitData mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        if (unit.Id == 0)
                            unit = mstBaseUnit.BaseUnit;
                        List<HSPMedicinesReturnsNewBodyData> bodydata = new List<HSPMedicinesReturnsNewBodyData>();
                        // Same match rule as AddRMADatatoDataGrid, with the same dependence on a
                        // Barcode attribute being present.
                        bodydata = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id)
                                                               && x.Unit.Id.Equals(unit.Id)
                                                               && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                                               && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                                               && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                                               && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                                                               && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                                               && (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value))))
                                                    .ToList();

                        // The step defaults to 1. A Weight of zero or less keeps it at 1 even with
                        // the option on. Example: a Weight of 0.25 makes each scan add 0.25.
                        decimal fillProductWeightAsQty = 1;
                        if (LoginUserOptions.FillProductWeightAsQtyOnBarcodeScanning)//FillProductWeightAsQtyOnBarcodeScanning
                        {
                            if(mstBaseUnit.Weight > 0)
                            {
                                fillProductWeightAsQty = mstBaseUnit.Weight;
                            }
                        }

                        if ((bodydata != null) && (bodydata.Count > 0))//  if product exists
                        {
                            //Validation 
                            decimal qty = 0;
                            if (editMode)
                                qty = Qty + bodydata[0].PendingRaisedQty;
                            else
                                qty = Qty;

                            // The test is strict and looks one step ahead. With step 0.5, ceiling
                            // 2 and a row at 1.5, the result 2.0 is not above 2, so the row goes
                            // to 2.0. At 2.0 the next scan would reach 2.5 and is refused. With
                            // step 1 and whole numbers, this gives the same result as the Qty >=
                            // ceiling test in AddRMADatatoDataGrid.
                            if (!mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.CommonBarcode)) &&
                                !mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoWiseBarcode)) &&
                                bodydata[0].Qty + fillProductWeightAsQty > qty)
                            {
                                DataLibCustomMessageBox dataMessage = new DataLibCustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.");
                                dataMessage.ShowDialog();
                            }
                            else
                            {
                                //Update the already existing product row
                                bodydata[0].Qty = bodydata[0].Qty + fillProductWeightAsQty;
                                // AcceptedQty still rises by 1 per scan, not by the weight step,
                                // so for weighted products it can differ from Qty.
                                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ReturnToSupplier)))
                                    bodydata[0].AcceptedQty = bodydata[0].AcceptedQty + 1;


                                //If editing and user changes the storage location then, display the same balance what is shown at the time of entry and when storage location changed
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                {
                                    // Balance follows the same rule as in the method above:
                                    // PendingRaisedQty is added back only while the bin equals
                                    // EditBinId.
                                    bodydata[0].Balance = bodydata[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                                                                                    _headerData.Location.Id,
                                                                                                                    _headerData.StorageBin.Id,
                                                                                                                    bodydata[0].Product) + bodydata[0].PendingRaisedQty;//Add PendingRaisedQty 
                                }
                                else
                                {
                                    bodydata[0].Balance = bodydata[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                                                                                    _headerData.Location.Id,
                                                                                                                    _headerData.StorageBin.Id,
                                                                                                                    bodydata[0].Product);
                                }

                                _headerData.SerialNo = string.Empty;
                            }
                        }

                        else if ((bodydata == null) || (bodydata.Count == 0))//  if product not exists
                        {
                            //Add product to product
                            currentbdata.Product = product;
                            if ((xele.Attribute("ColorId") != null))
                                currentbdata.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if ((xele.Attribute("SizeId") != null))
                                currentbdata.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                            if ((xele.Attribute("BrandId") != null))
                                currentbdata.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if ((xele.Attribute("CategoryId") != null))
                                currentbdata.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if ((xele.Attribute("SubCategoryId") != null))
                                currentbdata.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if ((xele.Attribute("TypeId") != null))
                                currentbdata.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if ((xele.Attribute("SubTypeId") != null))
                                currentbdata.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if ((xele.Attribute("StyleId") != null))
                                currentbdata.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if ((xele.Attribute("VariantId") != null))
                                currentbdata.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                            if ((xele.Attribute("MarginRate") != null))
                                currentbdata.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if ((xele.Attribute("SDiscRate") != null))
                                currentbdata.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                            if ((xele.Attribute("ConsignmentNo") != null))
                                currentbdata.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if ((xele.Attribute("PartNo2") != null))
                                currentbdata.PartNo2 = xele.Attribute("PartNo2").Value;
                            if ((xele.Attribute("ExpiryDate") != null))
                            {
                                currentbdata.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                currentbdata.ExpiryDateString = currentbdata.ExpiryDateAsddMMyyyy;
                            }
                            if (unit.Id > 0)
                                currentbdata.Unit = unit;

                            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ReturnToSupplier)))
                                currentbdata.AcceptedQty = 1;
                            // A new row starts at one step (for example 0.25 for a product
                            // weighing 0.25), while AcceptedQty in ReturnToSupplier menus starts
                            // at 1.
                            currentbdata.Qty = fillProductWeightAsQty;

                            // Rate and MRP follow the same rule as in the method above: they are
                            // copied from the scan only when this returns false.
                            if (!SetRateAndMRPByChangeOfProductOrUnit(currentbdata.Product.Id))
                            {

                                if ((xele.Attribute("SalesRate") != null))
                                    currentbdata.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                if ((xele.Attribute("MRP") != null))
                                    currentbdata.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                           

                            if ((xele.Attribute("AddlCommissionRate")) != null)
                                currentbdata.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                            if ((xele.Attribute("PRate")) != null)
                            {
                                currentbdata.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            if ((xele.Attribute("SalesRate")) != null)
                            {
                                currentbdata.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                currentbdata.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }

                            if ((xele.Attribute("RatioWithVAT")) != null)
                            {
                                currentbdata.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if ((xele.Attribute("RatioWithoutVAT")) != null)
                            {
                                currentbdata.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }
                            if ((xele.Attribute("CurrencyId")) != null)
                            {
                                currentbdata.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }
                            if ((xele.Attribute("ExchangeRate")) != null)
                            {
                                currentbdata.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }

                            if ((xele.Attribute("RackId") != null))
                                currentbdata.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if ((xele.Attribute("StyleNo") != null))
                                currentbdata.StyleNo = xele.Attribute("StyleNo").Value;
                            if ((xele.Attribute("UPLUG") != null))
                                currentbdata.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                            // No Executive is copied from the header before this, unlike
                            // AddRMADatatoDataGrid.
                            currentbdata.Balance = currentbdata.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                                                                            _headerData.Location.Id,
                                                                                                            _headerData.StorageBin.Id,
                                                                                                            currentbdata.Product);
                            //Add row
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is shown, and field changes made before the failure stay on the
                // row.
                DataLibCustomMessageBox dataMessage = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                dataMessage.ShowDialog();
            }
        }

        /// <summary>
        /// Adds the product picked in _headerData.Product to the grid in its base unit. It raises a
        /// row that already has that product and base unit, or else fills the last row and appends
        /// a new one. It reads _headerData.Product at the start and sets it to null at the end of
        /// every run that finishes without throwing. No quantity ceiling is checked on either path.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            List<HSPMedicinesReturnsNewBodyData> newbodydata = new List<HSPMedicinesReturnsNewBodyData>();
            // The base unit is looked up inside the lambda, so the lookup repeats for each row
            // whose product matches. Rows holding the same product in another unit are not
            // matched.
            newbodydata = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id)
                                                        && x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id).BaseUnit.Id)).ToList();
            if ((newbodydata != null) && (newbodydata.Count > 0))
            {
                //set Executive from approved return to no  or MenuItem2129
                if ((_headerData.SExecutive != null) && (_headerData.SExecutive.Id > 0))
                {
                    newbodydata[0].Executive = _headerData.SExecutive;
                }

                // ReturnToSupplier raises only AcceptedQty. Other menus raise only Qty.
                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ReturnToSupplier)))
                    newbodydata[0].AcceptedQty = newbodydata[0].AcceptedQty + 1;
                else
                    newbodydata[0].Qty = newbodydata[0].Qty + 1;


                // ReturnBalance is read from the bin alone. Balance uses branch, location and bin,
                // and here it always adds PendingRaisedQty, whatever EditBinId holds.
                newbodydata[0].ReturnBalance = newbodydata[0].GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, newbodydata[0].Product);
                newbodydata[0].Balance = newbodydata[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, newbodydata[0].Product) + newbodydata[0].PendingRaisedQty;//Add PendingRaisedQty 
            }
            else
            {
                HSPMedicinesReturnsNewBodyData currentbdata = _bodyDataSource[_bodyDataSource.Count - 1];
                // If the last row has no Product object, nothing is filled or added, but the
                // header product is still cleared below.
                if (currentbdata.Product != null)
                {
                    currentbdata.Product = _headerData.Product;
                    //set Executive from approved return to no  or MenuItem2129
                    if ((_headerData.SExecutive != null) && (_headerData.SExecutive.Id > 0))
                    {
                        currentbdata.Executive = _headerData.SExecutive;
                    }
                    // In a ReturnToSupplier menu the new row's Qty is left as it was and only
                    // AcceptedQty is raised by one. Other menus set Qty to 1.
                    if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ReturnToSupplier)))
                        currentbdata.AcceptedQty = currentbdata.AcceptedQty + 1;
                    else
                        currentbdata.Qty = 1;


                    currentbdata.ReturnBalance = currentbdata.GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, currentbdata.Product);
                    // The new row's Balance does not add PendingRaisedQty, unlike the matched-row
                    // path above.
                    currentbdata.Balance = currentbdata.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, currentbdata.Product);
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // Cleared in both branches, including when nothing was added.
            _headerData.Product = null;
        }

        /// <summary>
        /// Sets no rate itself. Its result tells the scan methods whether to copy the scan's
        /// SalesRate and MRP into Rate and MRP, which they do only on false. It returns false only
        /// when EnableBarcodeWiseRates is on and bvh.ValidationForAllBarcodeTypes returns true for
        /// the product's IsSerialNoProduct value. With the option off it returns true.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            if(LoginUserOptions.EnableBarcodeWiseRates)
            {
                MstBaseUnitData mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(mstBaseUnit.IsSerialNoProduct))
                    return false;
                else
                    return true;
            }
            return true;
        }

        /// <summary>
        /// Lists rows whose stock would fall short, but only on Return documents with
        /// negative-stock warnings or blocking enabled; otherwise it returns an empty list. It
        /// refreshes Balance and ResQty on every row it checks. It only reports and blocks nothing
        /// itself.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeBalanceandResQtyStockValidation()
        {
            List<NegativeBalancesData> data = new List<NegativeBalancesData>();
            // Either option turns the check on, and both produce the same list.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                // Only Return documents are checked. Any other CRS value returns the empty list.
                if (_headerData.CRS == (int)(CRS.Return))
                {
                    int i = 0;
                    // i counts rows from 1, so i < Count skips the last row, the blank entry row.
                    foreach (HSPMedicinesReturnsNewBodyData values in _bodyDataSource)
                    {
                        i = i + 1;
                        if (i < _bodyDataSource.Count)
                        {
                            // Balance comes from GetBalanceByBranchAndLocation, not the barcode
                            // variant used while scanning, and PendingRaisedQty is not added. The
                            // grid value is overwritten with it.
                            values.Balance = values.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, values.Product);
                            values.ResQty = values.GetResQtyByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, values.Product);
                            // Available stock is Balance minus ResQty. Example: Balance 10, ResQty
                            // 4 and Qty 7 give 6, which is below 7, so the row is listed; Qty 6
                            // would pass. Rows marked non-inventory are never listed.
                            if ((values.IsNonInventory == false) && ((values.Balance - values.ResQty < 0) || ((values.Balance - values.ResQty < values.Qty))))//Add AvailableQty 
                            {
                                // Each short row gives its own entry, so a product on two short
                                // rows appears twice.
                                NegativeBalancesData negativeData = new NegativeBalancesData();
                                negativeData.Product = values.Product.Name;
                                negativeData.Description = values.Product.Description;
                                data.Add(negativeData);
                            }
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// With DoNotAllowDuplicateProductsInSales on, it returns false when two or more rows share
        /// a product Id. Each repeat gets an asterisk and a tooltip naming the first row. It
        /// returns true when no duplicate is found or the option is off. With the option off, RNo
        /// and the marks are left untouched.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool istrue = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int i = 0;
                foreach (HSPMedicinesReturnsNewBodyData data in _bodyDataSource)
                {
                    // RNo is numbered from 1 as the loop goes. The first row of any duplicate
                    // group is at or before the current row, so its RNo is already set when the
                    // tooltip reads it.
                    i = i + 1;
                    data.RNo = i;
                    // Only product Id is compared, so the same product in a different unit or
                    // barcode still counts as a duplicate. Every row is tested, the last blank row
                    // included.
                    List<HSPMedicinesReturnsNewBodyData> list = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id))
                                                          .ToList();
                    if ((list != null) && (list.Count() > 1))
                    {
                        // Example: for rows A, B, A, the first row gives a list of row 1 and row
                        // 3. Row 1 is cleared, and row 3 gets * and "This Product already given in
                        // rowNo 1". The same group is rewritten again when row 3 is reached.
                        for (int j = 0; (j < list.Count()); j++)
                        {
                            if (j == 0)
                            {
                                list[j].ErrorLabel = string.Empty;
                                list[j].ToolTip = string.Empty;
                            }
                            else
                            {
                                list[j].ErrorLabel = "*";
                                list[j].ToolTip = "This Product already given in rowNo " + list[0].RNo;
                            }
                        }
                        // One duplicate group is enough to return false, but the loop keeps going
                        // so every row's mark is refreshed.
                        istrue = false;
                    }
                    else
                    {
                        // A row with a unique product has any earlier mark removed.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
            }

            return istrue;
        }
    }
}
