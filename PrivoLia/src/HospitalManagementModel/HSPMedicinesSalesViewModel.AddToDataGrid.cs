/*
 * Adds items to the sales grid held in _bodyDataSource, either from a scanned barcode element
 * whose attributes carry product, unit, rate and stock data, or from a product already chosen in
 * _headerData. Each method looks for an existing row that matches the item; on a match it raises
 * that row's quantity, otherwise it fills the last row of the grid and then calls
 * AddNewRowToTheDataGridWithHeaderMstValues. Stock balances come from
 * GetBarcodeProductBalanceByBranchAndLocation using the header's branch, location and storage bin,
 * and a repeat scan is refused when it would exceed the limit while
 * LoginUserOptions.DoNotAllowNegativeStock is set. After adding, the methods clear the header's
 * Product, MProduct or SerialNo, so that selection does not carry over to the next call. The two
 * barcode methods catch every exception and show a message, while the two product methods let
 * exceptions reach their caller.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {
        #region AddDatainTheTable
        /// <summary>
        /// Turns one scanned barcode element into a sale line. The last row of _bodyDataSource is
        /// the blank row being filled. A matching existing line is merged instead of adding a new
        /// one. Any exception, including a required attribute that is absent, is caught and the
        /// user is shown a message that the scan could not be added.
        /// </summary>
        public void AddSMMBarcodeDatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // The blank row is the last element; with an empty _bodyDataSource the index is
                // -1, and the exception it raises lands in the catch below.
                HSPMedicinesSalesBodyData bodyData = _bodyDataSource[_bodyDataSource.Count - 1];
                if (bodyData != null)
                {
                    // A true result lets the scan proceed; false shows the expiry message in the
                    // else branch at the end.
                    if (DoNotAllowExpiryStockForSMProducts(xele))
                    {
                        // The lookups below replace these defaults only when their attribute is
                        // present, so the later reads of _mProduct.Id and _mUnit.Id have an object
                        // to read even when ProductId or the unit attributes are absent.
                        CommonMstData _mProduct = new CommonMstData();
                        CommonMstData _mUnit = new CommonMstData();
                        decimal balance = 0;
                        // The barcode is copied onto the blank row before any check, so it stays
                        // there even when the scan is later refused or merged into another row.
                        if (xele.Attribute("Barcode") != null)
                            bodyData.LineInfo = xele.Attribute("Barcode").Value;
                        if (xele.Attribute("ProductId") != null)
                            _mProduct = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                        if (xele.Attribute("UnitId") != null)
                            _mUnit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                        // Runs after the UnitId lookup, so when both Unit and UnitId are given,
                        // the unit found by name is the one kept.
                        if (xele.Attribute("Unit") != null)
                            _mUnit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                        // A Qty attribute on the element is taken as the stock limit for the
                        // repeat-scan check; without it, the limit is the stored balance for the
                        // header's branch, location and storage bin.
                        if (xele.Attribute("Qty") != null)
                            balance = Convert.ToDecimal(xele.Attribute("Qty").Value);
                        else
                            balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _mProduct);

                        decimal schemeQty = 0;
                        decimal schemeDiscRate = 0;
                        if (xele.Attribute("SchemeQty") != null)
                            schemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                        if (xele.Attribute("SchemeDiscRate") != null)
                            schemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);

                        decimal salesRate = 0;
                        // Scaled by the blank row's CF, the result is used only to choose the
                        // matching rule below, so only whether it is above zero matters. For
                        // example, SalesRate "12.5" with CF 10 gives 125, but with CF 0 it gives 0
                        // and the ConversionRate rule is tried instead.
                        if (xele.Attribute("SalesRate") != null)
                            salesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value) * bodyData.CF;

                        decimal conversionRate = 0;
                        if (xele.Attribute("ConversionRate") != null)
                            conversionRate = Convert.ToDecimal(xele.Attribute("ConversionRate").Value);

                        // The blank row's Balance is set here even if the scan later merges into
                        // another row or is refused.
                        bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation( _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,_mProduct);
                        // Without a product Id above zero, nothing is added and no message is
                        // shown; the blank row keeps the LineInfo and Balance just set.
                        if (_mProduct != null && _mProduct.Id > 0)
                        {
                            // mbu supplies both the fallback unit and the IsSerialNoProduct value
                            // used by the limit check below.
                            MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_mProduct.Id);

                            // Falls back to the product's base unit when no unit attribute
                            // resolved to a unit with an Id.
                            if (_mUnit.Id == 0)
                                _mUnit = mbu.BaseUnit;
                            List<HSPMedicinesSalesBodyData> listOfDT = new List<HSPMedicinesSalesBodyData>();

                            // A positive sales rate selects the rule that ignores the row's rate;
                            // otherwise a positive ConversionRate selects the rule that also
                            // compares Rate. With neither, listOfDT stays empty and the scan
                            // becomes a new line.
                            if (salesRate > 0)
                            {
                                // This match reads UnitId and Barcode without null checks. If
                                // either is absent, the exception is caught and the scan is
                                // dropped. A missing ColorId, SizeId or StyleNo matches any row.
                                listOfDT = _bodyDataSource.Where(x => x.Product.Id.Equals(_mProduct.Id) && x.Unit.Id.ToString().Equals(xele.Attribute("UnitId").Value)
                    && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                    && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                            }

                            else if (conversionRate > 0)
                            {
                                // Besides the fields of the rule above, the row's Rate must equal
                                // the ConversionRate attribute as text. "12.5" matches a Rate held
                                // as 12.5 but not one held as 12.50, since decimal ToString keeps
                                // trailing zeros.
                                listOfDT = _bodyDataSource.Where(x => x.Product.Id.Equals(_mProduct.Id) && x.Unit.Id.ToString().Equals(xele.Attribute("UnitId").Value)
                    && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) && x.Rate.ToString().Equals(xele.Attribute("ConversionRate").Value.ToString())
                    && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                            }

                            // Each repeat scan is treated as adding one conversion unit, that is
                            // CF units, when checked against the balance.
                            decimal _looseQty = 1;

                            // listOfDT can hold more than one row; only the first one is checked
                            // and updated.
                            if (listOfDT != null && listOfDT.Count > 0)
                            {
                                // In edit mode, the matched row's PendingRaisedQty is added to the
                                // limit, so quantity already on that row counts as available.
                                if (editMode)
                                    balance = balance + listOfDT[0].PendingRaisedQty;
                                // The scan is refused only when all of these hold: the product's
                                // IsSerialNoProduct value is neither the serial-number nor the
                                // document barcode type, one more conversion unit would exceed the
                                // limit, and negative stock is disallowed. Example: ConversionQty
                                // 2, CF 10 and balance 25 give (2 + 1) times 10 = 30 > 25, so the
                                // message appears and nothing changes.
                                if (!mbu.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcode))  && (!mbu.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.DnrDocumentBarcode)) && (listOfDT[0].ConversionQty + _looseQty) * listOfDT[0].CF > balance) && LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Info, "Already scanned or Qty exceeded.");
                                    messageBox.ShowDialog();
                                }
                                else
                                {
                                    // In both branches Qty is rederived as ConversionQty times CF
                                    // rather than incremented on its own. The blank row's Disc is
                                    // added to the matched row, and its Rate is copied only when
                                    // the matched row's Rate is 0.
                                    if (salesRate > 0)
                                    {
                                        listOfDT[0].ConversionQty = listOfDT[0].ConversionQty + 1;
                                        listOfDT[0].Qty = listOfDT[0].ConversionQty * listOfDT[0].CF;
                                        listOfDT[0].Disc = listOfDT[0].Disc + bodyData.Disc;
                                        if (listOfDT[0].Rate.Equals(0))
                                            listOfDT[0].Rate = bodyData.Rate;
                                    }

                                    else if (conversionRate > 0)
                                    {
                                        // ConversionQty is read without a null check, so a
                                        // ConversionRate scan lacking it throws and is caught.
                                        // Example: a row at 2 plus an attribute of "3" gives 5,
                                        // and with CF 12, Qty becomes 60.
                                        listOfDT[0].ConversionQty = listOfDT[0].ConversionQty + Convert.ToDecimal(xele.Attribute("ConversionQty").Value);
                                        listOfDT[0].Qty = listOfDT[0].ConversionQty * listOfDT[0].CF;
                                        listOfDT[0].Disc = listOfDT[0].Disc + bodyData.Disc;
                                        if (listOfDT[0].Rate.Equals(0))
                                            listOfDT[0].Rate = bodyData.Rate;
                                    }

                                    // Cleared only on the merge path; the refused path above
                                    // leaves the header MProduct set.
                                    _headerData.MProduct = null;
                                }
                            }
                            else
                            {
                                // From here the new line is filled. ConsignmentNo, BrandId,
                                // CategoryId, SubCategoryId, PartNo2 and UnitId are read without
                                // null checks, so any of them missing aborts the scan.
                                bodyData.Product = _mProduct;
                                bodyData.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                bodyData.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                bodyData.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                bodyData.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                if (xele.Attribute("TypeId") != null)
                                    bodyData.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                if (xele.Attribute("SubTypeId") != null)
                                    bodyData.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                if (xele.Attribute("StyleId") != null)
                                    bodyData.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                if (xele.Attribute("VariantId") != null)
                                    bodyData.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                bodyData.PartNo2 = xele.Attribute("PartNo2").Value;
                                if (xele.Attribute("MRP") != null)
                                {
                                    bodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                }

                                if (xele.Attribute("SDiscRate") != null)
                                {
                                    bodyData.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                }
                                // The unit comes from UnitId here, not from the Unit name or the
                                // base-unit fallback resolved earlier.
                                bodyData.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);

                                if (xele.Attribute("Barcode") != null)
                                {
                                    bodyData.LineInfo = xele.Attribute("Barcode").Value;
                                }

                                // The same Qty attribute that set the stock limit above also
                                // becomes the new line's quantity.
                                if (xele.Attribute("Qty") != null)
                                    bodyData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                                if (xele.Attribute("AvailableQty") != null)
                                    bodyData.AvailableQty = Convert.ToDecimal(xele.Attribute("AvailableQty").Value);

                                if (xele.Attribute("ColorId") != null)
                                    bodyData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                if (xele.Attribute("SizeId") != null)
                                    bodyData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                if (xele.Attribute("RackId") != null)
                                    bodyData.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                                // With SalesRate present, the line starts at one conversion unit,
                                // and ConversionRate is the rate times CF. For example, SalesRate
                                // 12.5 with CF 10 gives Rate 12.5 and ConversionRate 125.
                                if (xele.Attribute("SalesRate") != null)
                                {
                                    bodyData.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    bodyData.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    bodyData.ConversionRate = bodyData.CF * bodyData.Rate;
                                    bodyData.ConversionQty = 1;
                                }

                                // Read after the SalesRate block, so an explicit ConversionQty
                                // replaces the default of one.
                                if (xele.Attribute("ConversionQty") != null)
                                {
                                    bodyData.ConversionQty = Convert.ToDecimal(xele.Attribute("ConversionQty").Value);
                                }

                                // The presence of ConversionRate makes the rates come from the
                                // Rate attribute, which is read without a null check. Because this
                                // block runs after the SalesRate block, its values win when both
                                // attributes are present.
                                if (xele.Attribute("ConversionRate") != null)
                                {
                                    bodyData.SalesRate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                    bodyData.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                    bodyData.ConversionRate = bodyData.CF * bodyData.Rate;
                                }

                                if (xele.Attribute("MarginRate") != null)
                                {
                                    bodyData.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                }

                                if (xele.Attribute("ExpiryDate") != null)
                                {
                                    // ExpiryDate is set before ExpiryDateString so that the
                                    // formatted property reads the new date.
                                    bodyData.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                    bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                                }

                                if (xele.Attribute("StyleNo") != null)
                                    bodyData.StyleNo = xele.Attribute("StyleNo").Value;

                                // Called only after every scanned value is on the row; the header
                                // MProduct is cleared afterwards.
                                AddNewRowToTheDataGridWithHeaderMstValues();
                                _headerData.MProduct = null;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the expiry gate returns false; at this point the blank row
                        // has not been changed.
                        DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Info, "Expired products should not be allowed.");
                        messageBox.ShowDialog();
                    }
                }

            }
            catch
            {
                // Covers every failure in the method, including lookups and number or date
                // parsing. Changes made to rows before the exception are kept.
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Info, "The scanned item could not be added.");
                messageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Adds a scanned item by the same path as the barcode method above, with these
        /// differences: DoNotAllowExpiryStock is the expiry gate, the match ignores unit and rate
        /// but adds RackId and UPLUG, and scheme pricing applies. A merge raises the matched row by
        /// one conversion unit and refreshes its Balance. A new line is filled from optional
        /// attributes, priced either by SetRateAndMRPByChangeOfProductOrUnit or from the element,
        /// and then followed by a new row. Any exception is caught and reported with a message.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                HSPMedicinesSalesBodyData bodyData = _bodyDataSource[_bodyDataSource.Count - 1];
                if (bodyData != null)
                {
                    if (DoNotAllowExpiryStock(xele))
                    {
                        CommonMstData product = new CommonMstData();
                        CommonMstData _mUnit = new CommonMstData();
                        decimal balance = 0;
                        // The barcode is written to the blank row before matching and stays there
                        // if the scan merges into another row.
                        if (xele.Attribute("Barcode") != null)
                            bodyData.LineInfo = xele.Attribute("Barcode").Value;
                        if (xele.Attribute("ProductId") != null)
                            product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                        if (xele.Attribute("UnitId") != null)
                            _mUnit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                        if (xele.Attribute("Unit") != null)
                            _mUnit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                        // Qty again sets the limit for the repeat-scan check; unlike the method
                        // above, this method does not copy Qty onto a new line.
                        if (xele.Attribute("Qty") != null)
                            balance = Convert.ToDecimal(xele.Attribute("Qty").Value);
                        else
                            balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product);

                        // Parsed before matching because both the merge and the new-line paths
                        // apply them; an absent attribute leaves 0.
                        decimal schemeQty = 0;
                        decimal schemeDiscRate = 0;
                        if (xele.Attribute("SchemeQty") != null)
                            schemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                        if (xele.Attribute("SchemeDiscRate") != null)
                            schemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);

                        // Unlike the method above, product is not checked for null before its Id
                        // is read; a null from the lookup throws and is caught.
                        if (product.Id > 0)
                        {
                            MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);

                            if (_mUnit.Id == 0)
                                _mUnit = mbu.BaseUnit;
                            List<HSPMedicinesSalesBodyData> listOfDT = new List<HSPMedicinesSalesBodyData>();
                            // This match reads Barcode without a null check. A missing ColorId,
                            // SizeId, RackId, StyleNo or UPLUG matches any row; a present UPLUG
                            // must be an integer.
                            listOfDT = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                     && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                    && (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))).ToList();
                            // One conversion unit is the step used both in the limit check and in
                            // the increment below.
                            decimal looseQty = 1;

                            if (listOfDT != null && listOfDT.Count > 0)
                            {
                                if (editMode)
                                    balance = balance + listOfDT[0].PendingRaisedQty;
                                // Same refusal rule as in the barcode method above. For example,
                                // ConversionQty 4, CF 1 and balance 4 give 5 > 4, so the scan is
                                // refused when negative stock is disallowed.
                                if (!mbu.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcode)) && (!mbu.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.DnrDocumentBarcode)) && (listOfDT[0].ConversionQty + looseQty) * listOfDT[0].CF > balance) && LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Info, "Already scanned or Qty exceeded.");
                                    messageBox.ShowDialog();
                                }
                                else
                                {
                                    listOfDT[0].ConversionQty = listOfDT[0].ConversionQty + 1;
                                    listOfDT[0].Qty = listOfDT[0].ConversionQty * listOfDT[0].CF;
                                    // When the current storage bin is the bin being edited, the
                                    // row's PendingRaisedQty is added to the fresh balance; in
                                    // another bin, the plain stored balance is used.
                                    if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                        listOfDT[0].Balance = listOfDT[0].GetBarcodeProductBalanceByBranchAndLocation( _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, listOfDT[0].Product) + listOfDT[0].PendingRaisedQty;
                                    else
                                        listOfDT[0].Balance = listOfDT[0].GetBarcodeProductBalanceByBranchAndLocation( _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, listOfDT[0].Product);
                                    // The scheme rate replaces the row's Rate once Qty reaches
                                    // SchemeQty. With SchemeQty 10 and SchemeDiscRate 8.5, a row
                                    // going from 9 to 10 units is priced at 8.5. With no SchemeQty
                                    // attribute the threshold is 0, so any positive scheme rate
                                    // applies at once.
                                    if (schemeDiscRate > 0 && listOfDT[0].Qty >= schemeQty)
                                        listOfDT[0].Rate = schemeDiscRate;
                                    // Stored even when zero, so an element without scheme
                                    // attributes resets the row's scheme values.
                                    listOfDT[0].SchemeQty = schemeQty;
                                    listOfDT[0].BSchemeDiscRate = schemeDiscRate;

                                    // Cleared after a merge; a refused scan leaves the header
                                    // SerialNo set.
                                    _headerData.SerialNo = string.Empty;
                                }
                            }
                            else
                            {
                                bodyData.Product = product;
                                if (xele.Attribute("ColorId") != null)
                                    bodyData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                if (xele.Attribute("SizeId") != null)
                                    bodyData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                if (xele.Attribute("BrandId") != null)
                                    bodyData.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                if (xele.Attribute("CategoryId") != null)
                                    bodyData.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                if (xele.Attribute("SubCategoryId") != null)
                                    bodyData.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                if (xele.Attribute("TypeId") != null)
                                    bodyData.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                if (xele.Attribute("SubTypeId") != null)
                                    bodyData.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                if (xele.Attribute("StyleId") != null)
                                    bodyData.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                if (xele.Attribute("VariantId") != null)
                                    bodyData.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                if (xele.Attribute("MarginRate") != null)
                                    bodyData.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                if (xele.Attribute("SDiscRate") != null)
                                    bodyData.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                if (xele.Attribute("ConsignmentNo") != null)
                                    bodyData.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                if (xele.Attribute("PartNo2") != null)
                                    bodyData.PartNo2 = xele.Attribute("PartNo2").Value;
                                if (xele.Attribute("ExpiryDate") != null)
                                {
                                    bodyData.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                    bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                                }
                                // The resolved unit is used only when the row has no unit Id yet;
                                // if the row's Unit is null, reading its Id throws and the scan is
                                // caught.
                                if (bodyData.Unit.Id == 0)
                                    bodyData.Unit = _mUnit;
                                // When SetRateAndMRPByChangeOfProductOrUnit returns false, prices
                                // come from the element; a true result skips this block and keeps
                                // whatever that method set.
                                if (!SetRateAndMRPByChangeOfProductOrUnit(bodyData.Product.Id))
                                {
                                    if (xele.Attribute("SalesRate") != null)
                                    {
                                        bodyData.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                        // ConversionRate is derived from SalesRate here and is not
                                        // recomputed when Rate is replaced further down.
                                        bodyData.ConversionRate = bodyData.CF * bodyData.Rate;
                                    }
                                    if (xele.Attribute("MRP") != null)
                                    {
                                        bodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                    decimal LastMRP = 0;
                                    // MRP becomes the rate only when _headerData.FMIR is 1.
                                    // Example: with FMIR 1, MRP 40, SalesRate 35 and CF 2, Rate is
                                    // 35 and ConversionRate 70 at first, then Rate becomes 40
                                    // while ConversionRate stays 70.
                                    if (_headerData.FMIR.Equals(1))
                                    {
                                        if (xele.Attribute("MRP") != null)
                                            LastMRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                    if (LastMRP > 0)
                                        bodyData.Rate = LastMRP;
                                    else
                                    {
                                        if (xele.Attribute("SalesRate") != null)
                                        {
                                            bodyData.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                        }
                                        else
                                        {
                                            // PRate is read without a null check, so an element
                                            // with neither SalesRate nor PRate throws here, when
                                            // no MRP rate applies, and is caught.
                                            bodyData.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                        }
                                    }
                                }


                                if (xele.Attribute("AddlCommissionRate") != null)
                                    bodyData.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                                if (xele.Attribute("PRate") != null)
                                {
                                    bodyData.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                // SalesRate and SRate are set whether or not the pricing block
                                // above ran.
                                if (xele.Attribute("SalesRate") != null)
                                {
                                    bodyData.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    bodyData.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                }
                                if (xele.Attribute("RatioWithVAT") != null)
                                {
                                    bodyData.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                }
                                if (xele.Attribute("RatioWithoutVAT") != null)
                                {
                                    bodyData.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                }
                                if (xele.Attribute("CurrencyId") != null)
                                {
                                    bodyData.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                }
                                if (xele.Attribute("ExchangeRate") != null)
                                {
                                    bodyData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                }
                                // The header currency is filled in only when CurrencyId is still
                                // 0, negative stock is allowed and EnableSM is on.
                                if (bodyData.CurrencyId == 0 && !LoginUserOptions.DoNotAllowNegativeStock && LoginUserOptions.EnableSM)
                                {
                                    bodyData.CurrencyId = _headerData.Currency.Id;
                                }
                                if (xele.Attribute("RackId") != null)
                                    bodyData.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                                if (xele.Attribute("StyleNo") != null)
                                    bodyData.StyleNo = xele.Attribute("StyleNo").Value;
                                if (xele.Attribute("UPLUG") != null)
                                    bodyData.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                                if (_headerData.FMIR == 1)
                                {
                                    bodyData.RFM = 1;
                                }

                                // Compares against the row's existing Qty, since this path does
                                // not set Qty. Because it is applied after pricing, a qualifying
                                // scheme rate overrides the SalesRate, MRP, PRate or helper-set
                                // rate.
                                if (schemeDiscRate > 0 && bodyData.Qty >= schemeQty)
                                    bodyData.Rate = schemeDiscRate;

                                bodyData.SchemeQty = schemeQty;
                                bodyData.BSchemeDiscRate = schemeDiscRate;
                                // This is the plain stored balance, without the PendingRaisedQty
                                // adjustment used on the merge path.
                                bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                                // A new line starts at one conversion unit, whatever ConversionQty
                                // the row held before.
                                bodyData.ConversionQty = 1;
                                AddNewRowToTheDataGridWithHeaderMstValues();
                                _headerData.SerialNo = string.Empty;

                            }
                        }
                    }
                    else
                    {
                        DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Info, "Expired products should not be allowed.");
                        messageBox.ShowDialog();
                    }
                }

            }
            catch
            {
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Info, "The scanned item could not be added.");
                messageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Adds the product selected in _headerData.Product, merging with a row that has the same
        /// product and the product's base unit. Under the RMA menu the count goes into AcceptedQty;
        /// otherwise it goes into Qty, and Balance is refreshed on both paths. There is no
        /// try/catch, so a failed lookup throws to the caller.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            // The base-unit lookup sits inside the predicate, so it runs for each row whose
            // product matches; rows of the same product in another unit do not match and lead to a
            // new line.
            List<HSPMedicinesSalesBodyData> JobOrderList = _bodyDataSource.Where
                (x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id).BaseUnit.Id)).ToList();
            if (JobOrderList != null && JobOrderList.Count > 0)
            {
                // Example: outside RMA, a matched row with Qty 3 goes to 4; under RMA its
                // AcceptedQty rises by one and Qty is left as it was.
                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.RMA))
)
                    JobOrderList[0].AcceptedQty = JobOrderList[0].AcceptedQty + 1;
                else
                    JobOrderList[0].Qty = JobOrderList[0].Qty + 1;
                // The matched row's Balance is refreshed each time it grows, using that row's own
                // product.
                JobOrderList[0].Balance = JobOrderList[0].GetBarcodeProductBalanceByBranchAndLocation( _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, JobOrderList[0].Product);

            }
            else
            {
                HSPMedicinesSalesBodyData bodyData = _bodyDataSource[_bodyDataSource.Count - 1];
                // The blank row is filled only when its Product is not null; otherwise nothing is
                // added, though the header product is still cleared below.
                if (bodyData.Product != null)
                {
                    bodyData.Product = _headerData.Product;
                    // On a new line outside RMA, Qty is set to 1 rather than increased, while
                    // under RMA AcceptedQty is increased from the blank row's current value.
                    if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.RMA))
    )
                        bodyData.AcceptedQty = bodyData.AcceptedQty + 1;
                    else
                        bodyData.Qty = 1;
                    // RFM is set only when FMIR is 1; otherwise the row's RFM is left as it was.
                    if (_headerData.FMIR == 1)
                    {
                        bodyData.RFM = 1;
                    }
                    bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation( _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);

                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // Cleared after both the merge and the new-line path. A further call without a new
            // selection throws on _headerData.Product.Id while matching, as long as any row
            // exists.
            _headerData.Product = null;
        }

        /// <summary>
        /// Follows the same steps as AddProductDatatoDataGrid but keyed on MProduct. Rows are
        /// matched on their MProduct and the product's base unit, the balance is looked up for
        /// MProduct, and _headerData.MProduct is cleared at the end.
        /// </summary>
        public void AddMProductDatatoDataGrid()
        {
            // Matching reads each row's MProduct.Id, so a row whose MProduct is null throws here,
            // and no handler in this method catches it.
            List<HSPMedicinesSalesBodyData> JobOrderList = _bodyDataSource.Where
                (x => x.MProduct.Id.Equals(_headerData.MProduct.Id) && x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.MProduct.Id).BaseUnit.Id)).ToList();
            if (JobOrderList != null && JobOrderList.Count > 0)
            {
                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.RMA))
)
                    JobOrderList[0].AcceptedQty = JobOrderList[0].AcceptedQty + 1;
                else
                    JobOrderList[0].Qty = JobOrderList[0].Qty + 1;
                JobOrderList[0].Balance = JobOrderList[0].GetBarcodeProductBalanceByBranchAndLocation( _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, JobOrderList[0].MProduct);

            }
            else
            {
                HSPMedicinesSalesBodyData bodyData = _bodyDataSource[_bodyDataSource.Count - 1];
                // As in the method above, a blank row with a null MProduct is left unfilled and no
                // new row is added.
                if (bodyData.MProduct != null)
                {
                    bodyData.MProduct = _headerData.MProduct;
                    if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.RMA))
    )
                        bodyData.AcceptedQty = bodyData.AcceptedQty + 1;
                    else
                        bodyData.Qty = 1;
                    if (_headerData.FMIR == 1)
                    {
                        bodyData.RFM = 1;
                    }
                    bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation( _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.MProduct);

                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // The barcode method above also clears this field after it merges or adds a line.
            _headerData.MProduct = null;
        }

        #endregion AddDatainTheTable
    }
}
