/*
 * Adds scanned or selected products to the sales invoice grid held in _bodyDataSource, either by
 * adding to a line that already matches or by filling the grid's last row and then calling
 * AddNewRowToTheDataGridWithHeaderMstValues. The two RMA methods read product, unit, rate, expiry
 * and attribute data from one XElement, search for a matching line, and check the quantity against
 * a ceiling taken from the XML or from stock. AddProductDatatoDataGrid does the same for the
 * product chosen in _headerData and clears that choice afterwards.
 * SetRateAndMRPByChangeOfProductOrUnit decides whether the scanned SalesRate and MRP are copied
 * onto a new row. All of them share _headerData, _bodyDataSource, _menuItemId and the lh and bvh
 * helpers.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// Handles one scanned item. A matching line gets one more unit, within the quantity
        /// ceiling, and a new item is written into the last row of the grid. The Qty attribute, or
        /// stock balance when it is absent, is the ceiling an existing line may reach.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            // Any exception, whether a missing attribute, bad number or date text, or an empty
            // grid, is shown in an error message, and the scan then adds nothing more.
            try
            {

                // The last row is the one filled when no existing line matches. On an empty grid
                // this index is -1, and the existing comment covers how that failure is reported.
                var transactionsBody = _bodyDataSource[_bodyDataSource.Count - 1];
                if (transactionsBody != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    Decimal qty = new Decimal();


                    // The barcode is written to the last row before the product is checked. If the
                    // product turns out to have Id 0, the row still keeps this LineInfo and
                    // nothing else changes.
                    if (xele.Attribute("Barcode") != null) { transactionsBody.LineInfo = xele.Attribute("Barcode").Value; }
                    if (xele.Attribute("ProductId") != null) { product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value); }
                    if (xele.Attribute("UnitId") != null) { unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value); }
                    // When both UnitId and Unit are present, the lookup by name runs last, so its
                    // result replaces the one found by id.
                    if (xele.Attribute("Unit") != null) { unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value); }
                    // The Qty text is parsed with Convert.ToDecimal under the current culture.
                    // Without a Qty attribute, the ceiling is the stock balance of this product at
                    // the header's branch, location and storage bin. That balance is read before
                    // the product Id is checked.
                    if (xele.Attribute("Qty") != null) { qty = Convert.ToDecimal(xele.Attribute("Qty").Value); }
                    else { qty = transactionsBody.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product); }

                    // A product with Id 0, for example when there is no ProductId attribute, ends
                    // the method with no message and no new line.
                    if (product.Id > 0)
                    {
                        // The base unit data supplies the default unit, the barcode type code in
                        // IsSerialNoProduct, and the weight used by the proforma variant.
                        MstBaseUnitData baseUnitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        // With no unit attributes the product's base unit is used, and that base
                        // unit is also what the search below compares against each line's Unit.Id.
                        if (unit.Id == 0) { unit = baseUnitdata.BaseUnit; }

                        List<SalesInvoicesBodyData> list = new List<SalesInvoicesBodyData>();
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(baseUnitdata.IsSerialNoProduct))
                        {
                            // The strict match applies when a garment, footwear or SM option is on
                            // and the product's barcode type passes the validator. The price,
                            // expiry, margin and discount attributes must then be present. A missing
                            // one makes .Value or Convert throw inside the lambda, and the catch
                            // reports it and drops the whole scan. A missing ColorId, SizeId,
                            // RackId, StyleNo or UPLUG matches any line.
                            list = _bodyDataSource.Where(x =>
                                x.Product.Id.Equals(product.Id) &&
                                x.Unit.Id.Equals(unit.Id) &&
                                x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
                                x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) &&
                                x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) &&
                                x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) &&
                                x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) &&
                                x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value)) &&
                                (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                      (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                           (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))
                                ).ToList();
                        }
                        else
                        {
                            // The loose match still reads Barcode without a null check; a missing
                            // ColorId, SizeId, RackId, StyleNo or UPLUG matches any line. Ids are
                            // compared as strings, so "05" in the XML never matches Id 5.
                            list = _bodyDataSource.Where(x =>
                                x.Product.Id.Equals(product.Id) &&
                                x.Unit.Id.Equals(unit.Id) &&
                                x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                      (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                           (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))
                                ).ToList();
                        }


                        // ToList never yields null, so the count alone decides between adding to
                        // the first matching line and filling a new row.
                        if (list != null && list.Count > 0)
                        {
                            // In edit mode the quantity already raised on the line is added to the
                            // ceiling. For example, Qty "2" with PendingRaisedQty 3 allows the
                            // line to reach 5.
                            if (editMode) qty = qty + list[0].PendingRaisedQty;

                            // The ceiling applies only to products whose barcode type is neither
                            // IMEI nor serial number; those two types always add one more. For
                            // example, with a ceiling of 3, a line at Qty 3 is rejected, and a
                            // line at Qty 2 becomes 3.
                            if (!baseUnitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.IMEIBarcode)) &&
                                         !baseUnitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcode)) &&
                                         list[0].Qty >= qty)
                            {
                                // A rejected scan changes nothing: Qty, Balance and the header
                                // SerialNo all stay as they were.
                                DataLibCustomMessageBox cmb = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, "Already scanned or Qty exceeded.");
                                cmb.ShowDialog();

                            }
                            else
                            {
                                // Only the first matching line is changed, by exactly one,
                                // whatever the Qty attribute says. Other matching lines are left
                                // as they are.
                                list[0].Qty = list[0].Qty + 1;
                                // On the GRN menu both Qty and AcceptedQty rise by one.
                                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.GRN)))
                                {
                                    list[0].AcceptedQty = list[0].AcceptedQty + 1;
                                }
                                // When the header bin is the bin being edited, the pending raised
                                // quantity is added back onto the stock balance, so the line's own
                                // earlier quantity still counts as available. In any other bin the
                                // plain balance is used.
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                    list[0].Balance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                        list[0].Product) + list[0].PendingRaisedQty;
                                else
                                    list[0].Balance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, list[0].Product);
                                // The header serial number is cleared only after a line is
                                // accepted. A rejected scan leaves it in place.
                                _headerData.SerialNo = String.Empty;
                            }

                        }
                        else
                        {
                            // From here the last row is filled from the XML. Each attribute that
                            // is absent leaves the field as the row already had it, and each
                            // present numeric or date attribute that fails to parse throws to the
                            // catch.
                            transactionsBody.Product = product; //MRP/Rate Setting

                            // Color, Size, Rack and the other attribute ids are resolved through
                            // lh.GetCommonMstData, so the row stores the looked-up record, not the
                            // raw id text.
                            if (xele.Attribute("ColorId") != null) transactionsBody.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) transactionsBody.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                            if (xele.Attribute("BrandId") != null) transactionsBody.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) transactionsBody.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) transactionsBody.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null) transactionsBody.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null) transactionsBody.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null) transactionsBody.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null) transactionsBody.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                            if (xele.Attribute("MarginRate") != null) transactionsBody.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if (xele.Attribute("SDiscRate") != null) transactionsBody.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            if (xele.Attribute("ConsignmentNo") != null) transactionsBody.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null) transactionsBody.PartNo2 = xele.Attribute("PartNo2").Value;
                            // ExpiryDateString is copied from ExpiryDateAsddMMyyyy right after
                            // ExpiryDate is set, so the two stay in step for this row.
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                transactionsBody.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                transactionsBody.ExpiryDateString = transactionsBody.ExpiryDateAsddMMyyyy;
                            }
                            // The unit was already replaced by the base unit when its Id was 0.
                            // The row's Unit is left unchanged only if the base unit's Id is also
                            // 0.
                            if (unit.Id > 0) transactionsBody.Unit = unit;


                            // On the GRN menu a new line starts with AcceptedQty 1 as well as Qty
                            // 1.
                            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.GRN) ))
                            {
                                transactionsBody.AcceptedQty = 1;
                            }
                            // A new line always starts at Qty 1. The ceiling in qty is not
                            // compared here, so even Qty "0" in the XML adds the row.
                            transactionsBody.Qty = 1;
                            // The scanned SalesRate and MRP go onto Rate and MRP only when the
                            // helper returns false, that is, when barcode-wise rates are on and
                            // the product's barcode type passes the validator. Otherwise Rate and
                            // MRP are left as the row holds them.
                            if (!SetRateAndMRPByChangeOfProductOrUnit(transactionsBody.Product.Id))
                            {
                                if (xele.Attribute("SalesRate") != null) { transactionsBody.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value); }
                                if (xele.Attribute("MRP") != null) { transactionsBody.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value); }
                            }
                            // AddlCommissionRate, PRate, SalesRate, SRate, the VAT ratios,
                            // currency and exchange rate are copied whenever present, whatever the
                            // helper above returned.
                            if (xele.Attribute("AddlCommissionRate") != null) transactionsBody.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            if (xele.Attribute("PRate") != null) { transactionsBody.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value); }
                            // One SalesRate attribute feeds both SalesRate and SRate, so the two
                            // start equal on a new line.
                            if (xele.Attribute("SalesRate") != null)
                            {
                                transactionsBody.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                transactionsBody.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null) { transactionsBody.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value); }
                            if (xele.Attribute("RatioWithoutVAT") != null) { transactionsBody.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value); }
                            if (xele.Attribute("CurrencyId") != null) { transactionsBody.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value); }
                            if (xele.Attribute("ExchangeRate") != null) { transactionsBody.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value); }
                            if (xele.Attribute("RackId") != null) transactionsBody.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                            if (xele.Attribute("StyleNo") != null) transactionsBody.StyleNo = xele.Attribute("StyleNo").Value;
                            if (xele.Attribute("UPLUG") != null) transactionsBody.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                            // Only this method copies the header sales executive onto the new
                            // line, and only when one with a positive Id is set. The proforma
                            // variant does not copy it.
                            if (_headerData.SExecutive != null && _headerData.SExecutive.Id > 0)
                            {
                                transactionsBody.Executive = _headerData.SExecutive;
                            }
                            // Unlike the existing-line path, the new line's balance never adds
                            // PendingRaisedQty, even in the bin being edited.
                            transactionsBody.Balance = transactionsBody.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, transactionsBody.Product);

                            // AddNewRowToTheDataGridWithHeaderMstValues is called only after the
                            // last row is fully filled. The next scan then reads whatever row that
                            // call leaves last.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = String.Empty;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown. Changes made to the row before the failure,
                // such as LineInfo, are not undone.
                DataLibCustomMessageBox cmb = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                cmb.ShowDialog();
            }
        }

        /// <summary>
        /// Works like AddRMADatatoDataGrid with three differences: the step added per scan can be
        /// the product's weight, the ceiling check counts that step, and no sales executive is
        /// copied onto a new line. The existing comments on the other method's matching and error
        /// handling apply here too.
        /// </summary>
        public void AddRMADatatoDataGridProformaSales(XElement xele, bool editMode)
        {
            try
            {

                var transactionsBody = _bodyDataSource[_bodyDataSource.Count - 1];
                if (transactionsBody != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    Decimal qty = new Decimal();


                    if (xele.Attribute("Barcode") != null) { transactionsBody.LineInfo = xele.Attribute("Barcode").Value; }
                    if (xele.Attribute("ProductId") != null) { product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value); }
                    if (xele.Attribute("UnitId") != null) { unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value); }
                    if (xele.Attribute("Unit") != null) { unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value); }

                    // As in the other method, the Qty attribute is the ceiling, and without it the
                    // ceiling is the stock balance at the header's branch, location and bin.
                    if (xele.Attribute("Qty") != null) { qty = Convert.ToDecimal(xele.Attribute("Qty").Value); }
                    else { qty = transactionsBody.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product); }


                    if (product.Id > 0)
                    {
                        MstBaseUnitData baseUnitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        if (unit.Id == 0) { unit = baseUnitdata.BaseUnit; }

                        List<SalesInvoicesBodyData> list = new List<SalesInvoicesBodyData>();
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(baseUnitdata.IsSerialNoProduct))
                        {
                            list = _bodyDataSource.Where(x =>
                                x.Product.Id.Equals(product.Id) &&
                                x.Unit.Id.Equals(unit.Id) &&
                                x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
                                x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) &&
                                x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) &&
                                x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) &&
                                x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) &&
                                x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value)) &&
                                (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                      (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                           (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))
                                ).ToList();

                        }
                        else
                        {
                            list = _bodyDataSource.Where(x =>
                                x.Product.Id.Equals(product.Id) &&
                                x.Unit.Id.Equals(unit.Id) &&
                                x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                      (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                           (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))
                                ).ToList();
                        }
                        // The step added per scan is 1 unless weight filling is on and the product
                        // has a positive weight. With a weight of 0.25 and that option on, each
                        // scan adds 0.25.
                        Decimal qtyToBeAdded = 1;

                        if (LoginUserOptions.FillProductWeightAsQtyOnBarcodeScanning && baseUnitdata.Weight > 0)
                        {
                            qtyToBeAdded = baseUnitdata.Weight;
                        }
                        // A match adds the step to the first matching line, and no match fills the
                        // last row. ToList never yields null, so only the count matters.
                        if (list != null && list.Count > 0)
                        {
                            // In edit mode the line's pending raised quantity widens the ceiling,
                            // as in the other method.
                            if (editMode) qty = qty + list[0].PendingRaisedQty;

                            // The check is made against the quantity after the step is added. For
                            // example, with a ceiling of 3 and a step of 0.5, a line at 2.5
                            // becomes 3.0, and a line at 3.0 is rejected because 3.5 > 3. IMEI and
                            // serial-number products skip the check.
                            if (!baseUnitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.IMEIBarcode)) &&
                                         !baseUnitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcode)) &&
                                         list[0].Qty + qtyToBeAdded > qty)
                            {
                                DataLibCustomMessageBox cmb = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, "Already scanned or Qty exceeded.");
                                cmb.ShowDialog();

                            }
                            else
                            {
                                // Qty grows by the step, while AcceptedQty on the GRN menu grows
                                // by one.
                                list[0].Qty = list[0].Qty + qtyToBeAdded;
                                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.GRN)))
                                {
                                    list[0].AcceptedQty = list[0].AcceptedQty + 1;
                                }
                                // The pending raised quantity is added back to the balance only
                                // when the header bin equals EditBinId.
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                    list[0].Balance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, list[0].Product) + list[0].PendingRaisedQty;
                                else
                                    list[0].Balance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, list[0].Product);
                                // The header serial number is cleared only on an accepted scan.
                                _headerData.SerialNo = String.Empty;
                            }

                        }
                        else
                        {
                            // This new-row path matches the other method field for field, except
                            // that the starting Qty follows the weight option and no executive is
                            // set.
                            transactionsBody.Product = product; //MRP/Rate Setting

                            if (xele.Attribute("ColorId") != null) transactionsBody.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) transactionsBody.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                            if (xele.Attribute("BrandId") != null) transactionsBody.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) transactionsBody.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) transactionsBody.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null) transactionsBody.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null) transactionsBody.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null) transactionsBody.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null) transactionsBody.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                            if (xele.Attribute("MarginRate") != null) transactionsBody.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if (xele.Attribute("SDiscRate") != null) transactionsBody.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            if (xele.Attribute("ConsignmentNo") != null) transactionsBody.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null) transactionsBody.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                transactionsBody.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                transactionsBody.ExpiryDateString = transactionsBody.ExpiryDateAsddMMyyyy;
                            }
                            if (unit.Id > 0) transactionsBody.Unit = unit;


                            // On the GRN menu a new line's AcceptedQty is set to 1, while its Qty
                            // follows the weight rule below.
                            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.GRN)))
                            {
                                transactionsBody.AcceptedQty = 1;
                            }

                            // The same condition as the step above, so a new line starts at the
                            // product weight, for example 0.25, or at 1.
                            if (LoginUserOptions.FillProductWeightAsQtyOnBarcodeScanning && baseUnitdata.Weight > 0)
                            {
                                transactionsBody.Qty = baseUnitdata.Weight;
                            }
                            else
                            {
                                transactionsBody.Qty = 1;
                            }
                            // Scanned SalesRate and MRP are used only when the helper returns
                            // false, as in the other method.
                            if (!SetRateAndMRPByChangeOfProductOrUnit(transactionsBody.Product.Id))
                            {
                                if (xele.Attribute("SalesRate") != null) { transactionsBody.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value); }
                                if (xele.Attribute("MRP") != null) { transactionsBody.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value); }
                            }
                            if (xele.Attribute("AddlCommissionRate") != null) transactionsBody.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            if (xele.Attribute("PRate") != null) { transactionsBody.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value); }
                            if (xele.Attribute("SalesRate") != null)
                            {
                                transactionsBody.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                transactionsBody.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null) { transactionsBody.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value); }
                            if (xele.Attribute("RatioWithoutVAT") != null) { transactionsBody.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value); }
                            if (xele.Attribute("CurrencyId") != null) { transactionsBody.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value); }
                            if (xele.Attribute("ExchangeRate") != null) { transactionsBody.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value); }
                            if (xele.Attribute("RackId") != null) transactionsBody.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                            if (xele.Attribute("StyleNo") != null) transactionsBody.StyleNo = xele.Attribute("StyleNo").Value;
                            if (xele.Attribute("UPLUG") != null) transactionsBody.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                            // The balance here is the plain stock balance, with no pending raised
                            // quantity added.
                            transactionsBody.Balance = transactionsBody.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, transactionsBody.Product);
                            

                            // The trailing row is added only after the last row is complete.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = String.Empty;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The error text is shown, and any fields written before the failure stay on the
                // row.
                DataLibCustomMessageBox cmb = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                cmb.ShowDialog();
            }
        }

        /// <summary>
        /// Adds the product selected in _headerData.Product, in its base unit, without any XML.
        /// There is no try/catch here, so any exception goes to the caller, and _headerData.Product
        /// must be set before the call.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            // The base unit is looked up again for each row the filter checks. Only rows in the
            // product's base unit match, so a row for the same product in another unit is not
            // increased, and the product goes to the last row instead.
            List<SalesInvoicesBodyData> list = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id).BaseUnit.Id)).ToList();

            if (list != null && list.Count > 0)
            {
                // On an existing line the header executive, when set with a positive Id, replaces
                // the line's executive.
                if (_headerData.SExecutive != null && _headerData.SExecutive.Id > 0)
                {
                    list[0].Executive = _headerData.SExecutive;
                }
                // On the GRN menu only AcceptedQty grows and Qty is untouched. Elsewhere Qty grows
                // by one. There is no quantity ceiling on this path.
                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.GRN)))
                    list[0].AcceptedQty = list[0].AcceptedQty + 1;
                else
                    list[0].Qty = list[0].Qty + 1;

                // ReturnBalance is refreshed only by this method and depends only on the storage
                // bin and the product.
                list[0].ReturnBalance = list[0].GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, list[0].Product);
                // Here the pending raised quantity is always added to the balance, with no
                // EditBinId check.
                list[0].Balance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, list[0].Product) + list[0].PendingRaisedQty;
            }
            else
            {
                SalesInvoicesBodyData readyToSalesTransaction = _bodyDataSource[_bodyDataSource.Count - 1];
                // If the last row's Product is null, nothing is added, but the header product is
                // still cleared below.
                if (readyToSalesTransaction.Product != null)
                {
                    readyToSalesTransaction.Product = _headerData.Product;
                    if (_headerData.SExecutive != null && _headerData.SExecutive.Id > 0)
                    {
                        readyToSalesTransaction.Executive = _headerData.SExecutive;
                    }
                    // On the GRN menu the last row's AcceptedQty is increased from whatever it
                    // held. Elsewhere its Qty is set to 1.
                    if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.GRN)))
                        readyToSalesTransaction.AcceptedQty = readyToSalesTransaction.AcceptedQty + 1;
                    else
                        readyToSalesTransaction.Qty = 1;
                    readyToSalesTransaction.ReturnBalance = readyToSalesTransaction.GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, readyToSalesTransaction.Product);
                    // The new line's balance has no pending raised quantity added.
                    readyToSalesTransaction.Balance = readyToSalesTransaction.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, readyToSalesTransaction.Product);
                    

                    // A new trailing row is added only when the last row was filled.
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // The header product is cleared on every path, whether a line was changed, a row was
            // filled, or nothing happened.
            _headerData.Product = null;
        }

        /// <summary>
        /// Sets no field itself. It only tells callers whether to leave Rate and MRP as they are
        /// (true) or copy them from the scan (false).
        /// </summary>
        public Boolean SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            // With barcode-wise rates off the answer is true, and the product is not looked up at
            // all.
            if (!LoginUserOptions.EnableBarcodeWiseRates)
            {
                return true;
            }
            else
            {
                // The product's base unit data supplies the barcode type code that the validator
                // checks.
                MstBaseUnitData baseData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                // Returns false only when barcode-wise rates are on and the product's barcode type
                // passes bvh.ValidationForAllBarcodeTypes. Every other case returns true.
                if (bvh.ValidationForAllBarcodeTypes(baseData.IsSerialNoProduct))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
    
}
