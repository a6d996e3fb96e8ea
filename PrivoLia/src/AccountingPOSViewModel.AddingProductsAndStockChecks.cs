/*
 * Adds scanned or entered articles to the rows of a point-of-sale sale or return, and checks those
 * rows against stock, duplicate and expiry rules. Each add method looks in _bodyDataSource for a
 * row that matches the incoming article. If one matches, it adds to that row's quantity; if none
 * does, it builds and appends a new AccountingPOSBodyData. The add paths refresh stock balances
 * for the branch, location and storage bin in _headerData and copy the result into _articlesData.
 * Sale and return adds then call _headerData.GetDiscRateUsingDiscStructureProperties so discounts
 * are recomputed after the row list changes. The validation methods scan the whole row list, and
 * the flags in LoginUserOptions decide which rules apply.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using PrivoLia.Constants;
using System.Collections.Generic;
using TalleTor.LandevelEnums;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Returns true only when a new row is appended. A merge into an existing row, a rejected
        /// scan and a missing or zero-id product all return false. lastQty and indexOfRow are
        /// written on the merge and append paths only, so on a rejection the caller's values stay
        /// as they were. lastQty is the row's total quantity after the add, not the scanned
        /// quantity.
        /// </summary>
        public bool AddingProductsToBody(AccountingPOSArticlesData data, bool fromAdd, ref decimal lastQty, ref int indexOfRow)
        {
            // The row is built before the product check. If the product is missing or has id zero,
            // it is simply discarded.
            AccountingPOSBodyData _bodyData = new AccountingPOSBodyData(this);
            _bodyData.isSchemeApply = false;
            _bodyData.Product = data.Product;
            if (data.Product != null) _bodyData.ProductCode = data.Product.Code;
            _bodyData.Barcode = data.Barcode;
            if (data.Product != null && data.Product.Id > 0)
            {
                List<AccountingPOSBodyData> _newProductsList = new List<AccountingPOSBodyData>();
                // With the SM, garments or footwear options on, a row only counts as the same item
                // when prices, margin, discount percentage and expiry date also match. Otherwise a
                // narrower key is used: product, unit, barcode, colour, size, rate, rack, style
                // number and UPLUG.
                if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                {
                    // Barcode and StyleNo are compared after ToLower, so the match ignores case.
                    // All other fields must be exactly equal, and expiry is compared by date only.
                    _newProductsList = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                x.Unit.Id.Equals(data.Unit.Id) &&
                x.Barcode.ToLower().Equals(data.Barcode.ToLower()) &&
                x.Color.Id.Equals(data.Color.Id) &&
                x.Size.Id.Equals(data.Size.Id) &&
                x.Rate.Equals(data.Rate) && x.MRP.Equals(data.MRP) &&
                x.PRate.Equals(data.PRate) &&
                x.SalesRate.Equals(data.SalesRate) &&
                x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) &&
                x.MarginPercentage.Equals(data.MarginPercentage) && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) && 
                x.Rack.Id.Equals(data.Rack.Id) &&
                x.StyleNo.ToLower().Equals(data.StyleNo.ToLower()) && x.UPLUG.Equals(data.UPLUG)
                ).ToList();
                }
                else
                {
                     _newProductsList = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                x.Unit.Id.Equals(data.Unit.Id) &&
                x.Barcode.ToLower().Equals(data.Barcode.ToLower()) &&
                x.Color.Id.Equals(data.Color.Id) &&
                x.Size.Id.Equals(data.Size.Id) &&
                x.Rate.Equals(data.Rate) && 
                x.Rack.Id.Equals(data.Rack.Id) &&
                x.StyleNo.ToLower().Equals(data.StyleNo.ToLower()) && x.UPLUG.Equals(data.UPLUG)
                ).ToList();
                }

                // This master record is read before the scheme and merge checks, and its
                // IsSerialNoProduct code decides whether the quantity limits below apply.
                MstBaseUnitData masterdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                // With schemes enabled, a product already in the grid is rejected once its row
                // holds at least the available quantity. ItemAndSlNO and ItemandBatch barcode
                // types are exempt from this check.
                if (LoginUserOptions.EnableSchemes)
                {
                    if (_newProductsList != null && _newProductsList.Count > 0)
                    {
                        if (!masterdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ItemAndSlNOBarocde)) && (!masterdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ItemandBatchBarocde))) && _newProductsList[0].Qty >= data.AvailableQty)
                        {
                            DataLibCustomMessageBox _sm = new DataLibCustomMessageBox(MessageType.Message, "Already Scanned or Qty exceeded.");
                            _sm.ShowDialog();
                            return false;
                        }
                    }
                }

                // When DoNotAppendQtyWhileScanning is set, matching rows are ignored and the scan
                // always goes to the else branch as a new row.
                if (_newProductsList != null && _newProductsList.Count > 0 && !LoginUserOptions.DoNotAppendQtyWhileScanning)
                {
                    // The limit applies only when IsSerialNoProduct is non-zero and is neither of
                    // the two exempt barcode types. For example, an existing quantity of 3 plus a
                    // scan of 2 against 4 available gives 5 > 4, so the scan is rejected.
                    if (!masterdata.IsSerialNoProduct.Equals(0) && !masterdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ItemAndSlNOBarocde)) && (!masterdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ItemandBatchBarocde))) && _newProductsList[0].Qty + data.Qty > data.AvailableQty)
                    {
                        DataLibCustomMessageBox _sm = new DataLibCustomMessageBox(MessageType.Message, "Already Scanned or Qty exceeded.");
                        _sm.ShowDialog();
                        return false;
                    }
                    else
                    {
                        // isSchemeApply is held false while quantity and rates change and set back
                        // to true at the end, the same way the new-row path sets it just before
                        // the row is appended.
                        _newProductsList[0].isSchemeApply = false;
                        _newProductsList[0].Qty = _newProductsList[0].Qty + data.Qty;
                        // The incoming amount discount is added to the row only when the row has
                        // no percentage discount rate.
                        if (_newProductsList[0].DiscRate.Equals(0.00M))
                            _newProductsList[0].Disc = _newProductsList[0].Disc + data.Disc;
                        if (_newProductsList[0].Rate.Equals(0))
                            _newProductsList[0].Rate = data.Rate;
                        // The scheme rate takes over once the merged quantity reaches SchemeQty.
                        // For example, with SchemeQty 10, an existing 8 plus 3 makes 11, so Rate
                        // becomes BSchemeDiscRate.
                        if(data.BSchemeDiscRate > 0 && _newProductsList[0].Qty >= data.SchemeQty)
                           _newProductsList[0].Rate = data.BSchemeDiscRate;
                        _newProductsList[0].SchemeQty = data.SchemeQty;
                        _newProductsList[0].BSchemeDiscRate = data.BSchemeDiscRate;
                        // The balance is fetched again from the header's branch, location and bin
                        // rather than reused from the row.
                        _newProductsList[0].Balance = _newProductsList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _newProductsList[0].Product);
                        // When the current bin is the bin being edited, this row's
                        // PendingRaisedQty is added back to the balance shown.
                        if (_headerData.StorageBin.Id.Equals(_headerData.EditBinId))
                            _newProductsList[0].Balance += _newProductsList[0].PendingRaisedQty;
                        _articlesData.Balance = _newProductsList[0].Balance;
                        lastQty = _newProductsList[0].Qty;
                        _newProductsList[0].isSchemeApply = true;
                        // This is the merged row's position, for the caller's use.
                        indexOfRow = _bodyDataSource.IndexOf(_newProductsList[0]);
                        _headerData.GetDiscRateUsingDiscStructureProperties();
                        // A successful merge still returns false, so callers can tell it apart
                        // from an appended row.
                        return false;
                    }

                }
                else
                {
                    // New-row path: copies the article's currency, pricing, classification and tax
                    // fields onto the fresh row.
                    _bodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(data.CurrencyId.ToString());
                    _bodyData.ExchangeRate = data.ExchangeRate;
                    _bodyData.PurchaseRate = data.PurchaseRate;
                    _bodyData.CF = data.CF;
                    _bodyData.Qty = data.Qty;
                    _bodyData.Unit = data.Unit;
                    _bodyData.Description = data.Description;
                    SetProductGroup(_bodyData, data.Product);
                    _bodyData.Executive = data.Executive;
                    _bodyData.Color = data.Color;
                    _bodyData.Size = data.Size;
                    _bodyData.Brand = data.ProductBrand;
                    _bodyData.Category = data.ProductCategory;
                    _bodyData.SubCategory = data.ProductSubCategory;
                    _bodyData.Type = data.ProductType;
                    _bodyData.SubType = data.ProductSubType;
                    _bodyData.Style = data.ProductStyle;
                    _bodyData.Variant = data.ProductVariant;
                    _bodyData.ConsignmentNo = data.ConsignmentNo;
                    _bodyData.PartNo2 = data.PartNo2;
                    // When barcode-wise rates are on and ValidationForAllBarcodeTypes returns true
                    // for the product's IsSerialNoProduct code, a non-fromAdd entry takes the
                    // article's SalesRate and SaleDiscPercentage. In every other case it takes the
                    // article's Rate.
                    if (LoginUserOptions.EnableBarcodeWiseRates)
                    {
                        MstBaseUnitData _productmasterdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_bodyData.Product.Id);

                        if (bvh.ValidationForAllBarcodeTypes(_productmasterdata.IsSerialNoProduct))
                        {
                            if (!fromAdd)
                            {
                                _bodyData.Rate =data.SalesRate;
                                _bodyData.DiscRate = data.SaleDiscPercentage;
                            }
                            else
                                _bodyData.Rate = data.Rate;
                        }
                        else
                            _bodyData.Rate = data.Rate;
                    }
                    else
                        _bodyData.Rate = data.Rate;
                    _bodyData.MRP = data.MRP;
                    _bodyData.MinRate = data.MinRate;
                    _bodyData.MaxRate = data.MaxRate;
                    _bodyData.NLC = data.NLC;
                    _bodyData.IncRate = data.IncRate;
                    // A complimentary bill forces a 100 percent discount rate. This changes the
                    // incoming article itself, not just the row.
                    if (_summaryData.IsComplementary == 1)
                    {
                        data.DiscRate = 100;
                    }
                    // With discount structures enabled, only a positive DiscRate is copied, which
                    // leaves the structure recalculation at the end to supply the rate. Without
                    // them, the article's rate is copied as it is, zero included.
                    if (LoginUserOptions.EnableDiscStructureInSales || LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
                    {
                        if (data.DiscRate > 0)
                            _bodyData.DiscRate = data.DiscRate;
                    }
                    else
                    {
                        _bodyData.DiscRate = data.DiscRate;
                    }
                    _bodyData.Disc = data.Disc;
                    // The same scheme-rate rule as the merge path applies, here to the initial
                    // quantity alone.
                    if (data.BSchemeDiscRate > 0 && _bodyData.Qty >= data.SchemeQty)
                        _bodyData.Rate = data.BSchemeDiscRate;
                    _bodyData.SchemeQty = data.SchemeQty;
                    _bodyData.BSchemeDiscRate = data.BSchemeDiscRate;
                    _bodyData.TaxLableCode = data.TaxLableCode;
                    _bodyData.VATRate = data.VATRate;
                    _bodyData.MVATRate = data.MVATRate;
                    _bodyData.CSTRate = data.CSTRate;
                    _bodyData.PRate = data.PRate;
                    _bodyData.RatioWithVAT = data.RatioWithVAT;
                    _bodyData.RatioWithoutVAT = data.RatioWithoutVAT;
                    // The row's SalesRate comes from the article's SRate, not from its SalesRate.
                    _bodyData.SalesRate = data.SRate;
                    _bodyData.MarginPercentage = data.MarginPercentage;
                    _bodyData.SaleDiscPercentage = data.SaleDiscPercentage;
                    _bodyData.AddlCommissionRate = data.AddlCommissionRate;
                    _bodyData.SalesAccount = _headerData.SalesAccount;
                    _bodyData.ExpiryDate = data.ExpiryDate;
                    _bodyData.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                    _bodyData.Rack =data.Rack;
                    _bodyData.StyleNo = data.StyleNo;
                    _bodyData.UPLUG = data.UPLUG;
                    // When the summary's FMIR is 1, the row's RFM is set to 1.
                    if (_summaryData.FMIR == 1)
                    {
                        _bodyData.RFM = 1;
                    }
                    // A row with no executive (id 0) inherits the header's executive.
                    if (_bodyData.Executive.Id == 0)
                        _bodyData.Executive = _headerData.Executive;

                    _bodyData.Balance = _bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _bodyData.Product);
                    _articlesData.Balance = _bodyData.Balance;
                    lastQty = _bodyData.Qty;
                    // The row is appended before the discount recalculation and the index lookup,
                    // so both see it in the list.
                    _bodyData.isSchemeApply = true;
                    _bodyDataSource.Add(_bodyData);
                    _headerData.GetDiscRateUsingDiscStructureProperties();
                    indexOfRow = _bodyDataSource.IndexOf(_bodyData);
                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Supermarket-style add keyed on SKU, EAN and PLU codes. Returns true only when a new row
        /// is appended, and writes indexOfRow only in that case.
        /// </summary>
        public bool AddingSMProductsToBody(AccountingPOSArticlesData data, ref int indexOfRow)
        {
            AccountingPOSBodyData _bodyData = new AccountingPOSBodyData(this);
            _bodyData.Product = data.Product;
            if (data.Product != null) _bodyData.ProductCode = data.Product.Code;
            _bodyData.Barcode = data.SKUCode;
            if (data.Product != null && data.Product.Id > 0)
            {
                List<AccountingPOSBodyData> _newProductsList = new List<AccountingPOSBodyData>();
                // SKU, EAN and PLU codes match without regard to case. The row's Rate is compared
                // with the article's SalesRate, and the row's DiscRate with the article's
                // SaleDiscPercentage. Expiry is compared as the formatted ddMMyyyy string.
                _newProductsList = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                x.Unit.Id.Equals(data.Unit.Id) &&
                x.SKUCode.ToLower().Equals(data.SKUCode.ToLower()) &&
                x.EANCode.ToLower().Equals(data.EANCode.ToLower()) &&
                x.PLUCode.ToLower().Equals(data.PLUCode.ToLower()) &&
                x.Rate.Equals(Convert.ToDecimal(data.SalesRate)) && data.MRP.Equals(x.MRP) && data.SalesRate.Equals(x.SalesRate) && data.SaleDiscPercentage.Equals(x.DiscRate)
                && data.ExpiryDateAsddMMyyyy.Equals(x.ExpiryDateAsddMMyyyy)).ToList();
                if (_newProductsList != null && _newProductsList.Count > 0)
                {
                        // A match always grows by exactly 1, whatever data.Qty holds. The step is
                        // allowed while it stays within the row's AvailableQty, or at any quantity
                        // when negative stock is permitted. For example, Qty 4 with 5 available
                        // becomes 5.
                        if (_newProductsList[0].Qty + 1 <= _newProductsList[0].AvailableQty || !LoginUserOptions.DoNotAllowNegativeStock)
                        {
                            _newProductsList[0].Qty = _newProductsList[0].Qty + 1;
                            _newProductsList[0].Disc = _newProductsList[0].Disc + data.Disc;
                            if (_newProductsList[0].Rate.Equals(0))
                                _newProductsList[0].Rate = data.Rate;
                        }

                        else
                        {
                            // A refused increment only shows a message, then falls through to
                            // return false with the row unchanged.
                            DataLibCustomMessageBox _sm = new DataLibCustomMessageBox(MessageType.Message, "Qty should be less than or equal to available Qty.");
                            _sm.ShowDialog();
                        }
                }
                else
                {
                    _bodyData.SalesAccount = _headerData.SalesAccount;
                    _bodyData.SKUCode = data.SKUCode;
                    _bodyData.EANCode = data.EANCode;
                    _bodyData.PLUCode = data.PLUCode;
                    _bodyData.Qty = data.Qty;
                    _bodyData.Unit = data.Unit;
                    // The balance is seeded from the article's available quantity, with no stock
                    // lookup.
                    _bodyData.AvailableQty= data.AvailableQty;
                    _bodyData.Balance = data.AvailableQty;
                    _bodyData.Rate = data.Rate;
                    _bodyData.SalesRate = data.SalesRate;
                    _bodyData.MRP = data.MRP;
                    _bodyData.SaleDiscPercentage = data.SaleDiscPercentage;
                    _bodyData.DiscRate = data.DiscRate;
                    _bodyData.ExpiryDate = data.ExpiryDate;
                    _bodyData.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                    _bodyDataSource.Add(_bodyData);
                    indexOfRow = _bodyDataSource.IndexOf(_bodyData);
                    return true;
                }
            }
            // Reached after any merge or refusal, and when the product is missing or has id zero.
            return false;
        }
        /// <summary>
        /// Return-entry counterpart of AddingProductsToBody. It works on ReturnBalance instead of
        /// Balance, has no quantity limits, and returns true only when a new row is appended.
        /// </summary>
        public bool AddingProductsToBodyForPOSReturns(AccountingPOSArticlesData data, bool fromAdd)
        {
            AccountingPOSBodyData _bodyData = new AccountingPOSBodyData(this);
            _bodyData.Product = data.Product;
            if (data.Product != null) _bodyData.ProductCode = data.Product.Code;
            _bodyData.Barcode = data.Barcode;
            if (data.Product != null && data.Product.Id > 0)
            {
                List<AccountingPOSBodyData> _newProductsList = new List<AccountingPOSBodyData>();
                // Unlike the sale keys, these match keys include DiscRate and leave out UPLUG.
                // Rows with different discount rates therefore stay as separate lines.
                if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                {
                    _newProductsList = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                x.Unit.Id.Equals(data.Unit.Id) &&
                x.Barcode.ToLower().Equals(data.Barcode.ToLower()) &&
                x.Color.Id.Equals(data.Color.Id) &&
                x.Size.Id.Equals(data.Size.Id) &&
                x.Rate.Equals(data.Rate) && x.DiscRate.Equals(data.DiscRate)&&
                x.MRP.Equals(data.MRP) &&
                x.PRate.Equals(data.PRate) &&
                x.SalesRate.Equals(data.SalesRate) &&
                x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) &&
                x.MarginPercentage.Equals(data.MarginPercentage) && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) &&
                x.Rack.Id.Equals(data.Rack.Id) &&
                x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())
                ).ToList();
                }
                else
                {
                     _newProductsList = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                x.Unit.Id.Equals(data.Unit.Id) &&
                x.Barcode.ToLower().Equals(data.Barcode.ToLower()) &&
                x.Color.Id.Equals(data.Color.Id) &&
                x.Size.Id.Equals(data.Size.Id) &&
                x.Rate.Equals(data.Rate) && x.DiscRate.Equals(data.DiscRate) &&
                x.Rack.Id.Equals(data.Rack.Id) &&
                x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())
                ).ToList();
                }

                // A merge adds the quantity with no stock check. It then refreshes the row's
                // return balance for the header bin, adding PendingRaisedQty when that bin is the
                // one being edited.
                if (_newProductsList != null && _newProductsList.Count > 0)
                {
                    _newProductsList[0].Qty = _newProductsList[0].Qty + data.Qty;
                    if (_headerData.StorageBin.Id == _headerData.EditBinId)
                        _newProductsList[0].ReturnBalance = _newProductsList[0].GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, _newProductsList[0].Product) + _newProductsList[0].PendingRaisedQty;
                    else
                        _newProductsList[0].ReturnBalance = _newProductsList[0].GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, _newProductsList[0].Product);

                    _articlesData.ReturnBalance = _newProductsList[0].ReturnBalance;
                    _headerData.GetDiscRateUsingDiscStructureProperties();
                    return false;
                }
                else
                {
                    // New return row: its Balance comes straight from the article, and its return
                    // balance is fetched below.
                    _bodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(data.CurrencyId.ToString());
                    _bodyData.ExchangeRate = data.ExchangeRate;
                    _bodyData.PurchaseRate = data.PurchaseRate;                   
                    _bodyData.Qty = data.Qty;
                    _bodyData.Unit = data.Unit;
                    _bodyData.Description = data.Description;
                    SetProductGroup(_bodyData, data.Product);
                    _bodyData.Balance = data.Balance;
                    _bodyData.Executive = data.Executive;
                    _bodyData.Color = data.Color;
                    _bodyData.Size = data.Size;
                    _bodyData.Brand = data.ProductBrand;
                    _bodyData.Category = data.ProductCategory;
                    _bodyData.SubCategory = data.ProductSubCategory;
                    _bodyData.Type = data.ProductType;
                    _bodyData.SubType = data.ProductSubType;
                    _bodyData.Style = data.ProductStyle;
                    _bodyData.Variant = data.ProductVariant;
                    _bodyData.ConsignmentNo = data.ConsignmentNo;
                    _bodyData.PartNo2 = data.PartNo2;
                    _bodyData.Qty =data.Qty;
                    _bodyData.MRP = data.MRP;
                    // Uses the same rate selection as the sale path, except that
                    // SaleDiscPercentage is not copied into DiscRate here.
                    if (LoginUserOptions.EnableBarcodeWiseRates)
                    {
                        MstBaseUnitData masterdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_bodyData.Product.Id);

                        if (bvh.ValidationForAllBarcodeTypes(masterdata.IsSerialNoProduct))
                        {
                            if (!fromAdd)
                                _bodyData.Rate = data.SalesRate;
                            else
                                _bodyData.Rate = data.Rate;
                        }
                        else
                            _bodyData.Rate = data.Rate;
                    }
                    else
                     _bodyData.Rate = data.Rate;
                    _bodyData.MinRate = data.MinRate;
                    _bodyData.MaxRate = data.MaxRate;
                    _bodyData.NLC = data.NLC;
                    _bodyData.IncRate = data.IncRate;
                    _bodyData.PRate = data.PRate;
                    _bodyData.MRP = data.MRP;
                    _bodyData.RatioWithVAT = data.RatioWithVAT;
                    _bodyData.RatioWithoutVAT = data.RatioWithoutVAT;
                    _bodyData.SalesRate = data.SalesRate;
                    // SalesRate and SRate both take the article's SalesRate.
                    _bodyData.SRate = data.SalesRate;
                    _bodyData.Gross = data.Gross;
                    _bodyData.DiscRate = data.DiscRate;
                    _bodyData.Disc = data.Disc;
                    _bodyData.MarginPercentage = data.MarginPercentage;
                    _bodyData.SaleDiscPercentage = data.SaleDiscPercentage;
                    _bodyData.VATRate = data.VATRate;
                    _bodyData.CSTRate = data.CSTRate;
                    _bodyData.Executive = data.Executive;
                    _bodyData.AddlCommissionRate = data.AddlCommissionRate;
                    _bodyData.SalesAccount = _headerData.SalesAccount;
                    _bodyData.ExpiryDate = data.ExpiryDate;
                    _bodyData.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                    _bodyData.Rack = data.Rack;
                    _bodyData.StyleNo = data.StyleNo;
                    // The new row's return balance is used as fetched, with no PendingRaisedQty
                    // added. Only the merge path adds it.
                    _bodyData.ReturnBalance = _bodyData.GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, _bodyData.Product);
                    _articlesData.ReturnBalance = _bodyData.ReturnBalance;
                    _bodyDataSource.Add(_bodyData);
                    _headerData.GetDiscRateUsingDiscStructureProperties();
                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Appends each scheme row to the grid as it is. A null or empty collection leaves the grid
        /// unchanged.
        /// </summary>
        public void AddingSchemesDataToBody(ObservableCollection<AccountingPOSBodyData> schemeDataSource)
        {
            if (schemeDataSource != null && schemeDataSource.Count > 0)
            {
                foreach (AccountingPOSBodyData data in schemeDataSource)
                {
                    _bodyDataSource.Add(data);
                }
            }
        }
        /// <summary>
        /// Adds a DiscRate attribute that carries the element's SDiscRate value. An element with no
        /// attributes, or a null one, is left alone.
        /// </summary>
        public void SettingSalesAndDiscRate(XElement xele)
        {
            if (xele != null && xele.HasAttributes)
            {
                xele.Add(new XAttribute("DiscRate", xele.Attribute("SDiscRate").Value));
            }
        }
        /// <summary>
        /// Returns false only when barcode-wise rates are on and ValidationForAllBarcodeTypes
        /// returns true for the product. That is the same case in which AddingProductsToBody takes
        /// SalesRate for a non-fromAdd entry. In every other case it returns true.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            if (!LoginUserOptions.EnableBarcodeWiseRates)
            {
                return true;
            }
            else
            {
                MstBaseUnitData _productmasterdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);

                if (bvh.ValidationForAllBarcodeTypes(_productmasterdata.IsSerialNoProduct))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Lists, once per product name, the products whose stock cannot cover the grid. It returns
        /// an empty list when neither the warning option nor the block option is on. As a side
        /// effect, each inventory row's Balance is refreshed.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> _negativeBalanceProductsData = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                foreach (AccountingPOSBodyData data in _bodyDataSource)
                {
                    // Rows pending against a voucher and non-inventory rows are skipped.
                    if (!data.PendingTypeId.Equals((int)PendingType.Voucher))
                    {
                        if (!data.IsNonInventory)
                        {
                            decimal _balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                            decimal _pendingRaisedQty = 0;
                            decimal _qty = 0;

                            // With RMA on and ValidationForAllBarcodeTypes returning true, each
                            // row is judged alone. Otherwise the demand is the base-unit quantity
                            // summed over every row of the same product. For example, rows of 3
                            // and 4 against a balance of 6 give 7 > 6, so the product is flagged.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                            {
                                _qty = data.Qty;
                                _pendingRaisedQty = data.PendingRaisedQty;
                            }
                            else
                            {
                                _qty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.QtyInBase);
                                _pendingRaisedQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                            }

                            data.Balance = _balance;

                            if (_headerData.StorageBin != null)
                            {
                                // When editing in the original bin, the row's displayed balance
                                // gets back its own pending quantity, while the compared balance
                                // gets the pending quantity summed for the product.
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                {
                                    data.Balance = data.Balance + data.PendingRaisedQty;
                                    _balance = _balance + _pendingRaisedQty;
                                }
                            }
                            // A product is flagged when its balance is already negative or is
                            // smaller than the demand.
                            if (!data.IsNonInventory && (_balance < 0 || _balance < _qty))
                            {
                                // Entries are de-duplicated by product name, so several rows of
                                // one product yield a single entry.
                                if (_negativeBalanceProductsData != null &&
                                _negativeBalanceProductsData.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                {
                                    NegativeBalancesData _data = new NegativeBalancesData();
                                    _data.Product = data.Product.Name;
                                    _data.Description = data.Product.Description;
                                    _negativeBalanceProductsData.Add(_data);
                                }
                            }
                        }
                    }
                }
            }
            return _negativeBalanceProductsData;
        }

        /// <summary>
        /// Return-side version of the negative-stock check. It reads the return balance for the
        /// header bin only, does not skip voucher-pending rows, and marks each entry
        /// IsReturnsValidation.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidationForReturns()
        {
            List<NegativeBalancesData> _negativeBalanceProductsData = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                foreach (AccountingPOSBodyData data in _bodyDataSource)
                {
                    if (!data.IsNonInventory)
                    {
                        decimal _balance = data.GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, data.Product);
                        decimal _pendingRaisedQty = 0;
                        decimal _qty = 0;

                        if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                        {
                            _qty = data.Qty;
                            _pendingRaisedQty = data.PendingRaisedQty;
                        }
                        else
                        {
                            // As in the sale check, non-RMA products are judged on the total base
                            // quantity across all of their rows.
                            _qty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.QtyInBase);
                            _pendingRaisedQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                        }

                        data.ReturnBalance = _balance;

                        if (_headerData.StorageBin != null)
                        {
                            // The edit-bin adjustment works as in the sale check, but updates
                            // ReturnBalance instead of Balance.
                            if (_headerData.StorageBin.Id == _headerData.EditBinId)
                            {
                                data.ReturnBalance = data.ReturnBalance + data.PendingRaisedQty;
                                _balance = _balance + _pendingRaisedQty;
                            }
                        }
                        if (!data.IsNonInventory && (_balance < 0 || _balance < _qty))
                        {
                            if (_negativeBalanceProductsData != null &&
                            _negativeBalanceProductsData.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                            {
                                NegativeBalancesData _data = new NegativeBalancesData();
                                _data.Product = data.Product.Name;
                                _data.Description = data.Product.Description;
                                _data.IsReturnsValidation = true;
                                _negativeBalanceProductsData.Add(_data);
                            }
                        }
                    }
                }
            }
            return _negativeBalanceProductsData;
        }
        /// <summary>
        /// Renumbers the rows from 1 and marks every repeat of a product after its first row.
        /// Returns false if any product appears more than once, and true when the option is off.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool _isTrue = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int _rno = 0;
                foreach (AccountingPOSBodyData data in _bodyDataSource)
                {
                    _rno = _rno + 1;
                    // RNo is assigned as the loop advances. A product's first row always comes at
                    // or before the current row, so its number is already fresh when a tooltip
                    // quotes it.
                    data.RNo = _rno;
                    List<AccountingPOSBodyData> _negativeBalanceProductsData = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (_negativeBalanceProductsData != null && _negativeBalanceProductsData.Count() > 1)
                    {
                        // Within each group of same-product rows in list order, the first row is
                        // cleared and the others get a "*" label plus a tooltip naming the first
                        // row. For example, if rows 1 and 3 share a product, row 3 points to row
                        // 1.
                        for (int i = 0; i < _negativeBalanceProductsData.Count(); i++)
                        {
                            if (i == 0)
                            {
                                _negativeBalanceProductsData[i].ErrorLabel = string.Empty;
                                _negativeBalanceProductsData[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                _negativeBalanceProductsData[i].ErrorLabel = "*";
                                _negativeBalanceProductsData[i].ToolTip = "This Product already given in rowNo " + _negativeBalanceProductsData[0].RNo;
                            }
                        }
                        _isTrue = false;
                    }
                    else
                    {
                        // A product that appears once has any earlier duplicate marks cleared.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
                return _isTrue;
            }
            return _isTrue;
        }

        /// <summary>
        /// Checks only the article currently being entered, not the grid rows, against the server's
        /// date. An expiry date of today passes. An earlier date fails, but only for products for
        /// which ValidationForAllBarcodeTypes returns true.
        /// </summary>
        public bool DoNotAllowExpiryStock()
        {
            bool _isTrue = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                // The server's date is used, not the local clock, so every terminal judges expiry
                // against the same day.
                DateTime _today = lh.GetServerDate();
                MstBaseUnitData _masterdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_articlesData.Product.Id);

                if (bvh.ValidationForAllBarcodeTypes(_masterdata.IsSerialNoProduct))
                {
                    if (_articlesData.ExpiryDate.Date < _today.Date)
                    {
                        _isTrue = false;
                    }
                }
            }
            return _isTrue;
        }
    }
}
