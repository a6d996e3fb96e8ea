/*
 * Loads a voucher's header and product rows from XML into the view model, merges barcode scans
 * into the rows, checks header and body before use, and sums row columns into footer totals. The
 * grid collection _bodyDataSource is kept with one blank row at its end. Each XML fill method
 * first clears all rows or drops just that last row, then appends the parsed rows, then adds a
 * fresh blank row through AddNewRowToTheDataGridWithHeaderMstValues. The scan method looks at the
 * last row to decide whether that blank row must be removed first. EditBinId, set while loading
 * the header, is later compared with the current bin to add each row's PendingRaisedQty back into
 * its balance. The validation and total methods work on _debodyDataSource and
 * _retailPurchaseVouchersProductsBodyDataSource, not on _bodyDataSource.
 */
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {
        #region InsertedFunctions
        /// <summary>
        /// Copies header attributes from each child element of headerXEle into _headerData. With
        /// several children the last one's values win. Every attribute read through .Value other
        /// than BinId must be present, because XElement.Attribute returns null for a missing name
        /// and reading .Value on it throws.
        /// </summary>
        public void HeaderFillingValuesAtEditModeForSTB(XElement headerXEle, Boolean editMode)
        {
            foreach (var item in headerXEle.Elements())
            {
                // In edit mode the saved TransId and Date are kept. Otherwise _transId is reset to
                // 0 and the date becomes the current time, so only the remaining fields come from
                // the XML.
                if (editMode)
                {
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                    // Convert.ToDateTime throws FormatException when the attribute text does not
                    // parse as a date; the same holds for RefBillDate below.
                    _headerData.Date = Convert.ToDateTime(item.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                _headerData.Branch = lh.GetPartyMstDataByGivenList(item.Attribute("BranchId").Value, BranchList);
                // ToBranch and FromBranch are both resolved from the TaxTypeId attribute against
                // TBranchList, so the two end up holding the same entry.
                _headerData.ToBranch = lh.GetPartyMstDataByGivenList(item.Attribute("TaxTypeId").Value, TBranchList);
                _headerData.FromBranch = lh.GetPartyMstDataByGivenList(item.Attribute("TaxTypeId").Value, TBranchList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(item.Attribute("LocationId").Value, LocationList);
                // BinId is optional. When it is present, EditBinId records the bin the loaded
                // voucher used, and AddingProductsToBodyByBarcodeScaning compares the current bin
                // with it. When it is absent, StorageBin and EditBinId keep whatever values they
                // held before.
                if (item.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(item.Attribute("BinId").Value, StorageBinList);
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                // The contra account is matched within ContraAccountList, while tax class, price
                // list and executive are looked up by the raw id string alone, without a given
                // list.
                _headerData.ContraAccount = lh.GetPartyMstDataByGivenList(item.Attribute("ContraAccountId").Value, ContraAccountList);
                _headerData.TaxClass = lh.GetCommonMstData(item.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(item.Attribute("PriceListId").Value);
                _headerData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = item.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(item.Attribute("RefBillDate").Value);
                _headerData.Remarks = item.Attribute("Remarks").Value;
            }

        }
        /// <summary>
        /// Rebuilds grid rows from the ProductsData children of productsXEle. With clearingRequired
        /// false only the last row, the trailing blank row, is dropped, so earlier rows stay and
        /// the new ones follow them. The collection must then hold at least one row, since the
        /// index removed is Count - 1.
        /// </summary>
        public void BodyFillingValuesForStockTransfer(XElement productsXEle, Boolean clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (var xbdy in productsXEle.Elements())
            {
                // Children with any other name are skipped.
                if (xbdy.Name.ToString() == "ProductsData")
                {
                    RetailPurchaseVouchersABBodyData newItem = new RetailPurchaseVouchersABBodyData(this);

                    newItem.Product = lh.GetProductMstItemMstDataById(xbdy.Attribute("ProductId").Value);
                    newItem.PendingId = Convert.ToInt64(xbdy.Attribute("PendingId").Value);
                    newItem.Unit = lh.GetCommonMstData(xbdy.Attribute("UnitId").Value);
                    newItem.RNo = Convert.ToInt32(xbdy.Attribute("RNo").Value);
                    newItem.Qty = Convert.ToDecimal(xbdy.Attribute("Qty").Value);
                    // PendingRaisedQty remembers the quantity as loaded; the scan method adds it
                    // back to the stock balance when the bin equals EditBinId.
                    newItem.PendingRaisedQty = newItem.Qty;
                    newItem.CF = Convert.ToDecimal(xbdy.Attribute("CF").Value);
                    // Quantity in base units: CF 12 and Qty 3 give QtyInBase 36.
                    newItem.QtyInBase = newItem.CF * newItem.Qty;
                    newItem.BaseUnit = newItem.Product.BaseUnit;
                    newItem.Rate = Convert.ToDecimal(xbdy.Attribute("Rate").Value);
                    newItem.Gross = Convert.ToDecimal(xbdy.Attribute("Gross").Value);
                    newItem.DiscRate = Convert.ToDecimal(xbdy.Attribute("DiscRate").Value);
                    newItem.Disc = Convert.ToDecimal(xbdy.Attribute("Disc").Value);
                    newItem.VATRate = Convert.ToDecimal(xbdy.Attribute("VATRate").Value);
                    newItem.VAT = Convert.ToDecimal(xbdy.Attribute("VAT").Value);
                    // BEDRate is optional and fills STRate only when present; otherwise STRate
                    // keeps the value the new row was built with.
                    if (xbdy.Attribute("BEDRate") != null) newItem.STRate = Convert.ToDecimal(xbdy.Attribute("BEDRate").Value);
                    newItem.Net = Convert.ToDecimal(xbdy.Attribute("Net").Value);
                    // Margin and SalesRate are read from the AddlDiscRate and AddlDisc attributes,
                    // and Barcode from LineInfo, so the XML must carry those names for these
                    // fields.
                    newItem.Margin = Convert.ToDecimal(xbdy.Attribute("AddlDiscRate").Value);
                    newItem.SalesRate = Convert.ToDecimal(xbdy.Attribute("AddlDisc").Value);
                    newItem.Barcode = xbdy.Attribute("LineInfo").Value;
                    // Color and size ids are converted to Int64 before the lookup, while product
                    // and unit are looked up by the raw string.
                    newItem.Color = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("ColorId").Value));
                    newItem.BaseSize.BaseData = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("SizeId").Value));

                    // Searches two levels below the product element for grandchildren named
                    // AttributesData. Each match overwrites the same fields, so the last one wins,
                    // and a row with no match keeps these fields as the new row had them.
                    foreach (var xatt in xbdy.Elements().Elements())
                    {
                        if (xatt.Name.ToString() == "AttributesData")
                        {
                            newItem.Brand = lh.GetCommonMstData(Convert.ToInt64(xatt.Attribute("BrandId").Value));
                            // BatchId is optional; when present it becomes the row's RefTransId.
                            if (xatt.Attribute("BatchId") != null) newItem.RefTransId = Convert.ToInt64(xatt.Attribute("BatchId").Value);
                            newItem.Category = lh.GetCommonMstData(Convert.ToInt64(xatt.Attribute("CategoryId").Value));
                            newItem.SubCategory = lh.GetCommonMstData(Convert.ToInt64(xatt.Attribute("SubCategoryId").Value));
                            newItem.Type = lh.GetCommonMstData(Convert.ToInt64(xatt.Attribute("TypeId").Value));
                            newItem.SubType = lh.GetCommonMstData(Convert.ToInt64(xatt.Attribute("SubTypeId").Value));
                            newItem.Style = lh.GetCommonMstData(Convert.ToInt64(xatt.Attribute("StyleId").Value));
                            newItem.Variant = lh.GetCommonMstData(Convert.ToInt64(xatt.Attribute("VariantId").Value));
                            newItem.StyleNo = xatt.Attribute("StyleNo").Value;
                            newItem.SDiscRate = Convert.ToDecimal(xatt.Attribute("SDiscRate").Value);
                        }


                    }

                    _bodyDataSource.Add(newItem);
                }
            }

            // Restores the trailing blank row after the loaded rows.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Loads outstanding pending lines. Unlike the stock transfer fill, the attributes sit
        /// directly on each ProductsData element, and no gross, tax or net values are read. The
        /// clear-or-drop-last-row rule and the final blank row are the same.
        /// </summary>
        public void BodyFillingValuesForPendingsFilling(XElement productsXEle, Boolean clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (var xbdy in productsXEle.Elements())
            {
                if (xbdy.Name.ToString() == "ProductsData")
                {
                    RetailPurchaseVouchersABBodyData newItem = new RetailPurchaseVouchersABBodyData(this);

                    newItem.Product = lh.GetProductMstItemMstDataById(xbdy.Attribute("ProductId").Value);
                    newItem.RNo = Convert.ToInt32(xbdy.Attribute("RNo").Value);
                    newItem.PendingId = Convert.ToInt64(xbdy.Attribute("PendingId").Value);
                    newItem.PendingVNo = xbdy.Attribute("PendingVNo").Value;
                    newItem.PendingQty = Convert.ToDecimal(xbdy.Attribute("PendingQty").Value);
                    newItem.PendingBalanceQty = Convert.ToDecimal(xbdy.Attribute("PendingBalanceQty").Value);
                    newItem.Unit = lh.GetCommonMstData(xbdy.Attribute("UnitId").Value);
                    // Qty starts at the remaining balance, not at the original pending quantity:
                    // PendingQty 10 with PendingBalanceQty 4 gives Qty 4.
                    newItem.Qty = newItem.PendingBalanceQty;
                    newItem.Barcode = xbdy.Attribute("LineInfo").Value;
                    newItem.Brand = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("BrandId").Value));
                    newItem.Category = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("CategoryId").Value));
                    newItem.SubCategory = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("SubCategoryId").Value));
                    newItem.Type = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("TypeId").Value));
                    newItem.SubType = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("SubTypeId").Value));
                    newItem.Style = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("StyleId").Value));
                    newItem.Variant = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("VariantId").Value));
                    newItem.Color = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("ColorId").Value));
                    newItem.BaseSize.BaseData = lh.GetCommonMstData(Convert.ToInt64(xbdy.Attribute("SizeId").Value));
                    newItem.StyleNo = xbdy.Attribute("StyleNo").Value;
                    // BaseUnit always comes from the product record, not from the XML.
                    newItem.BaseUnit = newItem.Product.BaseUnit;
                    newItem.Rate = Convert.ToDecimal(xbdy.Attribute("Rate").Value);
                    newItem.DiscRate = Convert.ToDecimal(xbdy.Attribute("DiscRate").Value);
                    newItem.Disc = Convert.ToDecimal(xbdy.Attribute("Disc").Value);
                    newItem.Margin = Convert.ToDecimal(xbdy.Attribute("Margin").Value);
                    newItem.SalesRate = Convert.ToDecimal(xbdy.Attribute("SalesRate").Value);
                    newItem.SDiscRate = Convert.ToDecimal(xbdy.Attribute("SDiscRate").Value);
                    _bodyDataSource.Add(newItem);
                }
            }

            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Merges one scanned product into the grid rows. When the last row already holds a
        /// product, the scan is merged into a matching row or appended after the last row.
        /// Otherwise, including an empty collection, the last row is removed first, which needs at
        /// least one row to exist. Neither branch adds a blank row back afterwards.
        /// </summary>
        public void AddingProductsToBodyByBarcodeScaning(RetailPurchaseVouchersABBodyData scanData)
        {
            if (_bodyDataSource.Count > 0 && _bodyDataSource[_bodyDataSource.Count - 1].Product.BaseData.Id > 0)
            {
                RetailPurchaseVouchersABBodyData item = new RetailPurchaseVouchersABBodyData(this);

                item.Barcode = scanData.Barcode;
                item.Product = scanData.Product;
                // A scan whose product is null or has id 0 changes nothing in this branch.
                if (item.Product != null && item.Product.BaseData.Id > 0)
                {
                    // A row matches when product, unit, rate and discount rate are equal and the
                    // barcode is equal ignoring case; only the first match is updated.
                    List<RetailPurchaseVouchersABBodyData> existItems = _bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) &&
                    x.Unit.Id.Equals(item.Unit.Id) && x.Barcode.ToLower().Equals(scanData.Barcode.ToLower()) &&
                    x.Rate.Equals(scanData.Rate) && x.DiscRate.Equals(scanData.DiscRate)).ToList();                    

                    // A nonzero IsSerialNoProduct marks a serial-numbered product. For those, the
                    // scan is refused with a message when the matching row's Qty is already at or
                    // above item.Balance, and the rows stay unchanged.
                    MstBaseUnitData IMD = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.BaseData.Id);
                    if (existItems != null && existItems.Count > 0)
                    {
                        if (!IMD.IsSerialNoProduct.Equals(0) && existItems[0].Qty >= item.Balance)
                        {
                            DataLibCustomMessageBox cMessageBox = new DataLibCustomMessageBox(MessageType.Error, "Already Scanned or Qty exceeded.");
                            cMessageBox.ShowDialog();
                        }
                        else
                        {
                            // Adds the scanned Qty to the matching row and recomputes its Balance
                            // from stock at the header's branch, location and bin. When the bin
                            // equals EditBinId, the row's PendingRaisedQty is added on: a stock
                            // balance of 5 with PendingRaisedQty 3 gives a Balance of 8.
                            existItems[0].Qty = existItems[0].Qty + scanData.Qty;
                            existItems[0].Balance = existItems[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id, _headerData.Location.Id,
                                _headerData.StorageBin.Id, existItems[0].Product);
                            if (_headerData.StorageBin.Id.Equals(_headerData.EditBinId))
                                existItems[0].Balance = existItems[0].Balance + existItems[0].PendingRaisedQty;
                        }
                    }
                    else
                    {
                        // With no match, the new row copies the scan's attributes and amounts. Qty
                        // is set to 1 whatever scanData.Qty holds, and the Balance copied here is
                        // then replaced by a stock lookup for the header's branch, location and
                        // bin.
                        item.Brand = scanData.Brand;
                        item.Balance = scanData.Balance;
                        item.Category = scanData.Category;
                        item.SubCategory = scanData.SubCategory;
                        item.Type = scanData.Type;
                        item.SubType = scanData.SubType;
                        item.Style = scanData.Style;
                        item.Variant = scanData.Variant;
                        item.StyleNo = scanData.StyleNo;
                        item.Color = scanData.Color;
                        item.BaseSize.BaseData = scanData.BaseSize.BaseData;
                        item.Qty = 1;
                        item.Rate = scanData.Rate;
                        item.SalesRate = scanData.SalesRate;
                        item.SDiscRate = scanData.SDiscRate;
                        item.Gross = scanData.Gross;
                        item.DiscRate = scanData.DiscRate;
                        item.Disc = scanData.Disc;
                        item.VATRate = scanData.VATRate;
                        item.VAT = scanData.VAT;
                        item.Net = scanData.Net;
                        item.Margin = scanData.Margin;
                        item.Balance = item.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id, _headerData.Location.Id,
                               _headerData.StorageBin.Id, item.Product);

                        _bodyDataSource.Add(item);
                    }
                }
            }
            else
            {
                // The last row holds no product here, so it is removed before the scan is applied.
                // If the scanned product has no valid id, nothing is added in its place.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
                RetailPurchaseVouchersABBodyData item = new RetailPurchaseVouchersABBodyData(this);

                item.Barcode = scanData.Barcode;
                item.Product = scanData.Product;
                if (item.Product != null && item.Product.BaseData.Id > 0)
                {
                    List<RetailPurchaseVouchersABBodyData> existItems = _bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) &&
                    x.Unit.Id.Equals(item.Unit.Id) && x.Barcode.ToLower().Equals(scanData.Barcode.ToLower()) &&
                    x.Rate.Equals(scanData.Rate) && x.DiscRate.Equals(scanData.DiscRate)).ToList();                    

                    
                    MstBaseUnitData IMD = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.BaseData.Id);
                    if (existItems != null && existItems.Count > 0)
                    {
                        // Unlike the first branch, a refused serial-numbered scan returns straight
                        // away.
                        if (!IMD.IsSerialNoProduct.Equals(0) && existItems[0].Qty >= item.Balance)
                        {
                            DataLibCustomMessageBox cMessageBox = new DataLibCustomMessageBox(MessageType.Error, "Already Scanned or Qty exceeded.");
                            cMessageBox.ShowDialog();
                            return;
                        }
                        // Same merge as the first branch: the quantity is added, Balance is looked
                        // up again, and PendingRaisedQty is added back when the bin equals
                        // EditBinId.
                        existItems[0].Qty = existItems[0].Qty + scanData.Qty;
                        existItems[0].Balance = existItems[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id, _headerData.Location.Id,
                            _headerData.StorageBin.Id, existItems[0].Product);
                        if (_headerData.StorageBin.Id.Equals(_headerData.EditBinId))
                            existItems[0].Balance = existItems[0].Balance + existItems[0].PendingRaisedQty;
                    }
                    else
                    {
                        // The new row copies the scan's values with Qty 1, but Balance is neither
                        // copied nor looked up in this branch.
                        item.Brand = scanData.Brand;
                        item.Category = scanData.Category;
                        item.SubCategory = scanData.SubCategory;
                        item.Type = scanData.Type;
                        item.SubType = scanData.SubType;
                        item.Style = scanData.Style;
                        item.Variant = scanData.Variant;
                        item.StyleNo = scanData.StyleNo;
                        item.Color = scanData.Color;
                        item.BaseSize.BaseData = scanData.BaseSize.BaseData;
                        item.Qty = 1;
                        item.Rate = scanData.Rate;
                        item.SalesRate = scanData.SalesRate;
                        item.SDiscRate = scanData.SDiscRate;
                        item.Gross = scanData.Gross;
                        item.DiscRate = scanData.DiscRate;
                        item.Disc = scanData.Disc;
                        item.VATRate = scanData.VATRate;
                        item.VAT = scanData.VAT;
                        item.Net = scanData.Net;
                        item.Margin = scanData.Margin;

                        _bodyDataSource.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when all of these hold: the date string is non-empty; branch and
        /// location ids are above 0; the storage bin is non-null with an id above 0; and both
        /// contra account and party ids are above 0. HeaderFillingValuesAtEditModeForSTB does not
        /// fill Party, so it has to be set some other way for this to pass.
        /// </summary>
        public Boolean HeaderValidate()
        {
            if (!String.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.BaseData.Id > 0 && _headerData.Location.Id > 0
                && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
            {
                if (_headerData.ContraAccount.BaseData.Id > 0 && _headerData.Party.BaseData.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same checks as HeaderValidate, without the contra account and party requirement.
        /// </summary>
        public Boolean HeaderValidateForRPVOS()
        {
            if (!String.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.BaseData.Id > 0 && _headerData.Location.Id > 0
                && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
            {              
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as any one row has a product id above 0 and Qty above 0. A trailing
        /// blank row or other incomplete rows therefore do not make it fail, and an empty
        /// collection gives false.
        /// </summary>
        public Boolean ProductsBodyValidateForRetailPurchaseVouchers()
        {
            if (_retailPurchaseVouchersProductsBodyDataSource.Count > 0)
            {
                foreach (var item in _retailPurchaseVouchersProductsBodyDataSource)
                {
                    if (item.Product.BaseData.Id > 0 && item.Qty > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Same rule as ProductsBodyValidateForRetailPurchaseVouchers, applied to _debodyDataSource
        /// rather than to the grid rows in _bodyDataSource.
        /// </summary>
        public Boolean ProductsBodyValidate()
        {
            if (_debodyDataSource.Count > 0)
            {
                foreach (var item in _debodyDataSource)
                {
                    if (item.Product.BaseData.Id > 0 && item.Qty > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Leaves the grid with a single blank row, keeping the trailing-blank-row layout that the
        /// fill and scan methods rely on.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Appends an empty row constructed with this view model as its owner; no header values are
        /// copied into it here.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            RetailPurchaseVouchersABBodyData body = new RetailPurchaseVouchersABBodyData(this);            

            _bodyDataSource.Add(body);
        }

        /// <summary>
        /// Each footer figure is the plain sum of that column over every row of _debodyDataSource,
        /// blank rows included, so an empty collection gives zeros. Header TotalGross repeats the
        /// footer Gross.
        /// </summary>
        public void UpdateSummaryData()
        {
            _footerData.Qty = _debodyDataSource.Sum(x => x.Qty);
            _footerData.Gross = _debodyDataSource.Sum(x => x.Gross);
            _headerData.TotalGross = _debodyDataSource.Sum(x => x.Gross);  
            _footerData.Disc = _debodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _debodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _debodyDataSource.Sum(x => x.AssVal);
            _footerData.VAT = _debodyDataSource.Sum(x => x.VAT);
            _footerData.ST = _debodyDataSource.Sum(x => x.ST);
            _footerData.CST = _debodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _debodyDataSource.Sum(x => x.Cess);
            _footerData.LBT = _debodyDataSource.Sum(x => x.LBT);
            _footerData.EdCess = _debodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _debodyDataSource.Sum(x => x.SHEdCess);
            _footerData.Net = _debodyDataSource.Sum(x => x.Net);
            _footerData.Add = _debodyDataSource.Sum(x => x.Add);
            _footerData.Less = _debodyDataSource.Sum(x => x.Less);
            _footerData.MarginAmount = _debodyDataSource.Sum(x => x.MarginAmount);        
            
        }

        /// <summary>
        /// Same totals over _retailPurchaseVouchersProductsBodyDataSource, except MarginAmount,
        /// which is not set here and keeps its earlier value.
        /// </summary>
        public void UpdateSummaryDataForRetailPurchaseVouchers()
        {
            _footerData.Qty = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.Qty);
            _footerData.Gross = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.Gross);
            _headerData.TotalGross = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.AssVal);
            _footerData.VAT = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.VAT);
            _footerData.ST = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.ST);
            _footerData.CST = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.Cess);
            _footerData.LBT = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.LBT);
            _footerData.ST = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.SHEdCess);
            _footerData.Net = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.Net);
            _footerData.Add = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.Add);
            _footerData.Less = _retailPurchaseVouchersProductsBodyDataSource.Sum(x => x.Less);

        }
        #endregion

    }
}
