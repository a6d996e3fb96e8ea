/*
 * Turns one scanned barcode, given as an XElement of attributes, into a sale row of the retail
 * point-of-sale grid, then moves selection and focus in that grid.
 * FillingValuesOfTheEnteredBarcodeByScan resolves the product and unit and settles the quantity.
 * It then either adds to a matching row of _viewModel._bodyDataSource or builds a new one. Before
 * any row changes, it calls ApplySchemesAndOffersForFreeProducts, which may open the free-product
 * and authorization dialogs and leaves the free-product control in the freePrUC field for the
 * caller to read. After the row is written, the view model's schemes run, the summary is
 * recalculated and the header's last-product fields are set; GetBorderRowFocus and
 * ShowingFocusOnRecentlyAddedProduct take a row index, such as the one returned through
 * indexOfRow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using TalleTor.Helpers;
using BrivaVio;
using TalleTor.Constants;
using FenlaTra;
using TalleTor.DataModel;
using System.Xml.Linq;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory.CustomControls;
using PrivoLia;
using Newtonsoft.Json;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class RetailPOSUC : UserControl
    {
        /// <summary>
        /// Adds one scan to the sale body. On success, indexOfRow receives the index of the updated
        /// or added row. It is left untouched when the element is null, the product does not
        /// resolve, the stock check rejects the scan, or the scheme step returns false. splitQty is
        /// only used when isSplit is true; otherwise the quantity comes from a dialog or defaults
        /// to 1.
        /// </summary>
        private void FillingValuesOfTheEnteredBarcodeByScan(XElement dataXEle, ref int indexOfRow, decimal splitQty, bool isSplit)
        {
            if (dataXEle != null)
            {
                // Starts as a fresh instance. If there is no ProductId attribute, this object is
                // the one tested by the Id guard below.
                PrivoLia.CommonMstData product = new CommonMstData();
                if (dataXEle.Attribute("ProductId") != null)
                {
                    #region Product
                    var mstData = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    // The guard below also covers a null result from this validation against the
                    // view model's product list.
                    product = lh.ValidateWithGivenIdAndList(mstData, _viewModel.ProductList);
                    #endregion
                }
                // Everything after this point needs a resolved product with a positive Id; any
                // other result makes the whole scan a silent no-op.
                if (product != null && product.Id > 0)
                {
                    #region Unit
                    CommonMstData unit = new CommonMstData();
                    if (dataXEle.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                    // Because the name lookup runs after the Id lookup, a Unit attribute wins over
                    // UnitId when the element carries both.
                    if (dataXEle.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(dataXEle.Attribute("Unit").Value);
                    MasterPropertiesHelper masthelper = new MasterPropertiesHelper();
                    // bsData supplies three things used below: the product's base unit, its
                    // barcode type (IsSerialNoProduct) and its Weight.
                    MstBaseUnitData bsData = masthelper.GetMstBaseUnitDataByGivenId(product.Id);
                    // With neither unit attribute resolving (Id 0), the row falls back to the
                    // product's base unit.
                    if (unit.Id == 0)
                    {
                        unit = bsData.BaseUnit;
                    }
                    #endregion
                    #region qty
                    // The Qty attribute is the available stock carried by the scanned element.
                    // Here it is only used as the balance handed to the ton dialog.
                    decimal qty = 0;
                    if (dataXEle.Attribute("Qty") != null)
                        qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                    decimal availQty = 0;
                    // For ton barcodes in garments mode, the user types the quantity. Qty acts as
                    // the balance and 1 as the default entry, and a cancelled dialog yields 0.
                    if (LoginUserOptions.EnableGarments && bsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Ton)))
                    {
                        availQty = QtyWindowForTonBarcodes(qty, 1);
                    }
                    else if (bsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Weight)))
                    {
                        // A normal weight scan asks for the weight through a dialog, where
                        // cancelling leaves availQty at 0. A split scan takes the weight already
                        // given in splitQty.
                        if (!isSplit)
                        {
                            SMProductWeightWindow win = new SMProductWeightWindow(product.Name);
                            if (win._cwin.OKClicked)
                            {
                                availQty = win.data.Qty;
                            }
                        }
                        else
                        {
                            availQty = splitQty;
                        }
                    }
                    else
                        availQty = 1;
                    #endregion
                    string barcode = string.Empty;
                    // Split scans prefer the EAN attribute and fall back to Barcode when EAN is
                    // missing or empty. Other scans read Barcode only.
                    if(isSplit)
                    {
                        if (dataXEle.Attribute("EAN") != null)
                            barcode = dataXEle.Attribute("EAN").Value;
                        if (string.IsNullOrEmpty(barcode))
                        {
                            if (dataXEle.Attribute("Barcode") != null)
                                barcode = dataXEle.Attribute("Barcode").Value;
                        }
                    }
                    else
                    {
                        if (dataXEle.Attribute("Barcode") != null)
                            barcode = dataXEle.Attribute("Barcode").Value;
                    }
                    #region find Sales

                    List<RetailPOSBodyData> dList = new List<RetailPOSBodyData>();
                    // Barcode types other than Common, Batch and Weight, scanned without a split,
                    // merge into an existing row only when many attributes agree. Common, Batch,
                    // Weight and split scans (the else branch) merge on product, unit, barcode,
                    // colour and size alone. Barcode comparison ignores case.
                    if (!bsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Common)) && !bsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Batch))
                        && !bsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Weight)) && !isSplit)
                    {
                        // In SM, garments or footwear mode the match also requires equal MRP,
                        // purchase and sales rate, expiry date, margin and sale discount.
                        if ((LoginUserOptions.EnableSM) || (LoginUserOptions.EnableGarments) || (LoginUserOptions.EnableFootwear))
                            dList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.Barcode.ToLower().Equals(barcode.ToLower()) && x.Color.Id.Equals(Convert.ToInt64(dataXEle.Attribute("ColorId").Value)) && x.Size.Id.Equals(Convert.ToInt64(dataXEle.Attribute("SizeId").Value)) && x.MRP.Equals(Convert.ToDecimal(dataXEle.Attribute("MRP").Value)) && x.PRate.Equals(Convert.ToDecimal(dataXEle.Attribute("PRate").Value)) && x.SalesRate.Equals(Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value)) && x.ExpiryDate.Date.Equals(Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value).Date) && x.MarginPercentage.Equals(Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value)) && x.SaleDiscPercentage.Equals(Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value)) && x.Rack.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RackId").Value)) && x.StyleNo.ToLower().Equals(dataXEle.Attribute("StyleNo").Value.ToLower()) && x.UPLUG.Equals(Convert.ToInt32(dataXEle.Attribute("UPLUG").Value))).ToList();
                        else
                            dList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.Barcode.ToLower().Equals(barcode.ToLower()) && x.Color.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("ColorId"))) && x.Size.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("SizeId"))) && x.Rack.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("RackId"))) && (x.StyleNo ?? string.Empty).ToLower().Equals(((string)dataXEle.Attribute("StyleNo") ?? string.Empty).ToLower()) && x.UPLUG.Equals(Convert.ToInt32((string)dataXEle.Attribute("UPLUG")))).ToList();
                    }
                    else
                    {
                        dList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.Barcode.ToLower().Equals(barcode.ToLower()) && x.Color.Id.Equals(Convert.ToInt64(dataXEle.Attribute("ColorId").Value)) && x.Size.Id.Equals(Convert.ToInt64(dataXEle.Attribute("SizeId").Value))).ToList();
                    }
                    #endregion
                    // Only the first matching row is updated; any further matches are left as they
                    // are.
                    if (dList != null && dList.Count > 0)
                    {
                        #region Balance Check
                        // The stock limit is checked only when the scan carries a Qty attribute.
                        if (dataXEle.Attribute("Qty") != null)
                        {
                            decimal balQty = 0;
                            // With item-wise rates in SM, the limit is the stock balance already
                            // stored on the row; otherwise it is the Qty carried by the scanned
                            // element.
                            if (LoginUserOptions.EnableSM && LoginUserOptions.EnableItemWiseRateInSM)
                            {
                                balQty = dList[0].Balance;
                            }
                            else
                            {
                                balQty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                            }
                            // The scan is refused only for barcode types other than 0, Common,
                            // Batch and Weight, and only when negative stock is disallowed.
                            // Example: the row holds 2, availQty is 1 and balQty is 2, so 3 > 2
                            // and the error shows without changing the row.
                            if (!bsData.IsSerialNoProduct.Equals(0L) && !bsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Common)) 
                                && !bsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Batch)) && !bsData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Weight))
                                && (dList[0].Qty + availQty > balQty) && LoginUserOptions.DoNotAllowNegativeStock)  
                            {
                                msh.MessageBox(MessageType.Error, "Already Scanned or Qty exceeded.");
                                return;
                            }
                        }
                        #endregion
                        #region Schemes And Offers Filling
                        bool isFree = false;
                        string desc = string.Empty;
                        // The scheme check receives availQty and the header's barcode. When it
                        // returns false (the user declines both dialogs), the row is not updated.
                        if (ApplySchemesAndOffersForFreeProducts(dList[0].Product.Id, availQty, out isFree, _viewModel._headerData.Barcode, out desc))
                        {
                        #endregion
                        // isSchemeApply is cleared while Qty and Balance are rewritten, then set
                        // back to true before the view model's scheme methods run.
                        dList[0].isSchemeApply = false;
                            // A split scan adds splitQty; any other scan adds the quantity settled
                            // above.
                            if (isSplit)
                                dList[0].Qty = dList[0].Qty + splitQty;
                            else
                                dList[0].Qty = dList[0].Qty + availQty;
                            // Stock balance is recomputed for the header's branch, location and
                            // storage bin after the quantity changes.
                            dList[0].Balance = dList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,_viewModel._headerData.StorageBin.Id, dList[0].Product);

                        // When the current bin is the bin under edit, the row's pending raised
                        // quantity is added back to the balance.
                        if (_viewModel._headerData.StorageBin.Id.Equals(_viewModel._headerData.EditBinId))
                            dList[0].Balance = dList[0].Balance + dList[0].PendingRaisedQty;
                            
                            dList[0].isSchemeApply = true;
                        indexOfRow = _viewModel._bodyDataSource.IndexOf(dList[0]);
                        // isFree is only true when the free-product dialog created in this call
                        // was accepted, so freePrUC here belongs to this scan. The gifted quantity
                        // is added to what the row already holds.
                        if (isFree && freePrUC != null)
                        {
                            if (this.freePrUC._giftDataSource != null)
                            {
                                if (this.freePrUC._giftDataSource.Count > 0)
                                {
                                    dList[0].GivenFreeQty += this.freePrUC._giftData.Qty;
                                    FillingFreeProductsDataToBody();
                                }
                            }
                        }
                        // desc is the reason typed in the authorization dialog. It is stored on
                        // the row only when product-wise schemes are on and a reason was given.
                        if (LoginUserOptions.EnableProductWiseSchemes)
                        {
                            if (!string.IsNullOrEmpty(desc))
                                dList[0].Narration5 = desc;
                        }
                            // The order is discount schemes, then quantity-based discounts, then
                            // combos; totals are recalculated only after all three. The header
                            // then shows this row as the last scanned product.
                            _viewModel.ApplyDiscSchemes(dList[0]);
                            _viewModel.ApplyQtyBaseDiscSchemes(dList[0]);
                            _viewModel.ApplyComboSchemes(dList[0]);
                            _viewModel.UpdateSummaryData();
                            SetLastProductData(dList[0]);
                        }
                    }
                    else
                    {
                        #region Schemes And Offers Filling

                        bool isFree = false;
                        string desc = string.Empty;
                        // The new-row path uses product.Id rather than a row's product, and only
                        // builds the row once the scheme check allows it.
                        if (ApplySchemesAndOffersForFreeProducts(product.Id, availQty, out isFree, _viewModel._headerData.Barcode, out desc))
                        {
                            #endregion
                            #region Sales Body Data Filling
                            // The new row is constructed against the view model and filled field
                            // by field from the element's attributes. Each optional attribute that
                            // is absent leaves that field as the constructor set it.
                            RetailPOSBodyData data = new RetailPOSBodyData(this._viewModel);
                            data.isSchemeApply = false;
                            data.Product = product;
                            data.ProductGroup = data.Product.Group.Name;

                            data.Unit = unit;
                            data.Barcode = barcode;

                            if (dataXEle.Attribute("ColorId") != null)
                            {
                                data.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                            }
                            if (dataXEle.Attribute("SizeId") != null)
                            {
                                data.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                            }
                            if (dataXEle.Attribute("CF") != null)
                            {
                                data.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                            }
                            // A split row takes splitQty. Otherwise the row takes availQty, unless
                            // the weight-as-quantity option is on and the product has a positive
                            // weight. Example: a weight of 1.237 formats as "1.24", so Qty becomes
                            // 1.24.
                            if (isSplit)
                            {
                                data.Qty = splitQty;
                            }
                            else
                            {
                                data.Qty = availQty;
                                if (LoginUserOptions.FillProductWeightAsQtyOnBarcodeScanning)
                                {
                                    if (bsData.Weight > 0)
                                    {
                                        data.Qty = Convert.ToDecimal(bsData.Weight.ToString("0.00"));
                                    }
                                }
                            }
                            // Rate starts equal to the scanned sales rate.
                            if (dataXEle.Attribute("SalesRate") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                data.Rate = data.SalesRate;
                            }
                            // DiscRate is only set from a positive sale discount percentage; a
                            // zero value leaves DiscRate unchanged.
                            if (dataXEle.Attribute("SDiscRate") != null)
                            {
                                data.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                                if (data.SaleDiscPercentage > 0)
                                    data.DiscRate = data.SaleDiscPercentage;
                            }
                            if (dataXEle.Attribute("BrandId") != null)
                                data.Brand = lh.GetCommonMstData(dataXEle.Attribute("BrandId").Value);

                            if (dataXEle.Attribute("CategoryId") != null)
                                data.Category = lh.GetCommonMstData(dataXEle.Attribute("CategoryId").Value);

                            if (dataXEle.Attribute("SubCategoryId") != null)
                                data.SubCategory = lh.GetCommonMstData(dataXEle.Attribute("SubCategoryId").Value);

                            if (dataXEle.Attribute("TypeId") != null)
                                data.Type = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);

                            if (dataXEle.Attribute("SubTypeId") != null)
                                data.SubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);

                            if (dataXEle.Attribute("StyleId") != null)
                                data.Style = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);

                            if (dataXEle.Attribute("VariantId") != null)
                                data.Variant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);

                            if (dataXEle.Attribute("ConsignmentNo") != null)
                                data.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;

                            if (dataXEle.Attribute("PartNo2") != null)
                                data.PartNo2 = dataXEle.Attribute("PartNo2").Value;

                            if (dataXEle.Attribute("RatioWithVAT") != null)
                                data.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);

                            if (dataXEle.Attribute("RatioWithoutVAT") != null)
                                data.RatioWithoutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);

                            if (dataXEle.Attribute("MRP") != null)
                                data.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);

                            if (dataXEle.Attribute("PRate") != null)
                                data.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);

                            if (dataXEle.Attribute("MarginRate") != null)
                                data.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);

                            if (dataXEle.Attribute("CurrencyId") != null)
                                data.Currency = lh.GetCommonMstData(dataXEle.Attribute("CurrencyId").Value);
                            // When no currency resolved (Id 0), the header currency is copied only
                            // when negative stock is allowed and SM is enabled; in other cases
                            // Currency keeps Id 0.
                            if (data.Currency.Id == 0)
                            {
                                if (!LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    if (LoginUserOptions.EnableSM)
                                        data.Currency = _viewModel._headerData.Currency;
                                }
                            }
                            if (dataXEle.Attribute("ExchangeRate") != null)
                                data.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);

                            // The expiry date is also kept as a yyyy-MM-dd string alongside the
                            // DateTime.
                            if (dataXEle.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                                data.ExpiryDateString = data.ExpiryDate.ToString("yyyy-MM-dd");
                            }

                            if (dataXEle.Attribute("RackId") != null)
                                data.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);

                            if (dataXEle.Attribute("StyleNo") != null)
                                data.StyleNo = dataXEle.Attribute("StyleNo").Value;

                            if (dataXEle.Attribute("UPLUG") != null)
                                data.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);

                            // A scanning executive with a positive Id on the header takes
                            // precedence. Otherwise, a row executive with Id 0 is replaced by the
                            // header executive.
                            if (_viewModel._headerData.ScanningExecutive != null && _viewModel._headerData.ScanningExecutive.Id > 0)
                                data.Executive = _viewModel._headerData.ScanningExecutive;

                            if (data.Executive.Id == 0)
                                data.Executive = _viewModel._headerData.Executive;
                            data.SalesAccount = _viewModel._headerData.SalesAccount;
                            data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, data.Product);

                            data.isSchemeApply = true;
                            // The row is appended before its index is read, so indexOfRow points
                            // at the new last item.
                            _viewModel._bodyDataSource.Add(data);
                            indexOfRow = _viewModel._bodyDataSource.IndexOf(data);
                            if (isFree && freePrUC != null)
                            {
                                if (this.freePrUC._giftDataSource != null)
                                {
                                    if (this.freePrUC._giftDataSource.Count > 0)
                                    {
                                        // For a new row, the gifted quantity is assigned rather
                                        // than added.
                                        data.GivenFreeQty = this.freePrUC._giftData.Qty;
                                        FillingFreeProductsDataToBody();
                                    }
                                }
                            }
                            if (LoginUserOptions.EnableProductWiseSchemes)
                            {
                                if (!string.IsNullOrEmpty(desc))
                                    data.Narration5 = desc;
                            }
                            #endregion
                            _viewModel.ApplyDiscSchemes(data);
                            _viewModel.ApplyQtyBaseDiscSchemes(data);
                            _viewModel.ApplyComboSchemes(data);
                            _viewModel.UpdateSummaryData();
                            SetLastProductData(data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the product name, rate and image path of the given row into the header's
        /// last-product fields. All three must be set together so the header shows one consistent
        /// product.
        /// </summary>
        private void SetLastProductData(RetailPOSBodyData data)
        {
            _viewModel._headerData.Product = data.Product.Name;
            _viewModel._headerData.ProductRate = data.Rate;
            _viewModel._headerData.ImagePath = data.ImagePath;
        }
        /// <summary>
        /// Resets the same three header fields that SetLastProductData fills, using an empty name,
        /// a rate of 0 and an empty image path.
        /// </summary>
        private void  ClearLastProductData()
        {
            _viewModel._headerData.Product = string.Empty;
            _viewModel._headerData.ProductRate = 0;
            _viewModel._headerData.ImagePath = string.Empty;
        }
        /// <summary>
        /// Asks for a ton quantity and returns it, or returns 0 when the dialog is not confirmed.
        /// The result is read straight after construction, with no separate ShowDialog call here.
        /// </summary>
        private decimal QtyWindowForTonBarcodes(decimal balance, decimal qty)
        {
            CustomUpdationWindow win = new CustomUpdationWindow(balance, qty, 1);
            if (win._cwin.OKClicked)
            {
                // An entry is accepted when it is positive and either within balance or negative
                // stock is allowed. Example: balance 5 with DoNotAllowNegativeStock on rejects 7
                // but accepts 3.
                if (Convert.ToDecimal(win.txtQty.Text) > 0 && (Convert.ToDecimal(win.txtQty.Text) <= balance || !LoginUserOptions.DoNotAllowNegativeStock))
                {
                    return Convert.ToDecimal(win.txtQty.Text);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Qty should be greater than zero and should be less than or equal to Avail Qty.");
                    // A rejected entry shows the error and reopens the dialog recursively. The
                    // loop repeats until a valid entry or a cancel ends it.
                    return QtyWindowForTonBarcodes(balance, qty);
                }
            }
            return 0;
        }
        /// <summary>
        /// Selects the grid row at index and deselects every other row. A negative index selects
        /// nothing but still deselects all rows. Rows the helper cannot return (null) are skipped.
        /// </summary>
        private void GetBorderRowFocus(int index)
        {
            if (this._viewModel._bodyDataSource != null && this._viewModel._bodyDataSource.Count > 0)
            {
                int rowNo = index;
                if (rowNo >= 0 && this.dgBody.ItemsSource != null)
                {
                    DataGridRow selectedRow = GarlaRex.Helpers.DataGridHelper.GetRow(dgBody, rowNo);
                    if (selectedRow != null)
                    {
                        selectedRow.IsSelected = true;
                    }

                }
                foreach (RetailPOSBodyData data in this._viewModel._bodyDataSource)
                {
                    // The position of each item is found with IndexOf on every pass, so an item is
                    // compared by its index in the body list, not by reference to the selected
                    // row.
                    if (!this._viewModel._bodyDataSource.IndexOf(data).Equals(rowNo))
                    {
                        DataGridRow lastRow = GarlaRex.Helpers.DataGridHelper.GetRow(dgBody, this._viewModel._bodyDataSource.IndexOf(data));
                        if (lastRow != null)
                        {
                            lastRow.IsSelected = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Focuses a cell in the given row, scrolls it into view, then returns keyboard focus to
        /// the barcode box so the next scan can be typed.
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (this.dgBody != null)
                {
                    // Looks for the first visible read-only column. When none exists, the loop
                    // ends with columnNo equal to the column count, and that index is passed to
                    // GetCell.
                    int columnNo = 0;
                    DataGridColumn col = dgBody.Columns[0];
                    for (columnNo = 0; columnNo < this.dgBody.Columns.Count; columnNo++)
                    {
                        col = this.dgBody.Columns[columnNo];
                        if (col != null)
                        {
                            if (col.Visibility.Equals(System.Windows.Visibility.Visible) && col.IsReadOnly)
                                break;
                        }
                    }

                    int rowNo = index;
                    DataGridCell cell = GarlaRex.Helpers.DataGridHelper.GetCell(this.dgBody, rowNo, columnNo);
                    if (cell != null)
                    {
                        cell.Focus();
                        // Scrolling only happens when the grid has both a current item and a
                        // current column after the cell takes focus. The outer scroll viewer is
                        // moved first, then the grid scrolls to that cell.
                        if (dgBody.CurrentItem != null && dgBody.CurrentColumn != null)
                        {
                            this.svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }
                    // Focus always goes back to the barcode box after the cell handling, unless an
                    // exception skipped it.
                    txtBarcode.Focus();
                }
            }
            catch
            {
            }
        }
       
        /// <summary>
        /// Returns true to let the caller add the scan. It returns false only when eligible free
        /// quantity existed and the user neither accepted the free products nor passed
        /// authorization. isFree is true only when the free-product dialog was accepted. reason
        /// holds the authorization reason, or stays empty.
        /// </summary>
        private bool ApplySchemesAndOffersForFreeProducts(long productId, decimal qty, out bool isFree, string barcode, out string reason)
        {
            reason = string.Empty;
            // With product-wise schemes off, or no scheme elements loaded, the scan always
            // proceeds with no free items.
            if (LoginUserOptions.EnableProductWiseSchemes)
            {
                if (this.soFreeProXEleList != null && this.soFreeProXEleList.Count > 0)
                {
                    List<XElement> xElelist = new List<XElement>();
                    // Iterates the child elements of soFreeProXEleList, one per scheme. SelectAll
                    // = 1 applies a scheme at every branch without checking.
                    foreach (XElement xele in this.soFreeProXEleList.Elements())
                    {
                        int SelectAll = 0;
                        bool isApplySchemes = false;
                        if (xele.Attribute("SelectAll") != null)
                            SelectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                        if (SelectAll == 1)
                            isApplySchemes = true;
                        foreach (XElement item in xele.Elements())
                        {
                            // Once branch validation passes for one child, isApplySchemes stays
                            // true for every later child of the same scheme. When a scheme has a
                            // Branch element, only items after a matching Branch child are
                            // considered.
                            if (!isApplySchemes)
                                isApplySchemes = this.BranchValidationForSchemesAndOffers(xele, item);
                            if (isApplySchemes)
                            {
                                decimal qtyInBody = 0;
                                decimal balanceQty = 0;
                                // Only children carrying ProductId, FreeProduct and Qty attributes
                                // can qualify; a Branch child lacks them and is skipped here.
                                if (item.Attribute("ProductId") != null && item.Attribute("FreeProduct") != null && item.Attribute("Qty") != null)
                                {
                                    // A barcode-wise item needs both product and EAN to match the
                                    // barcode, ignoring case. It counts only body rows with that
                                    // product and barcode whose free quantity has not been given.
                                    // Example: threshold 3, rows hold 2 and the scan adds 1,
                                    // giving 3 >= 3, so the item qualifies.
                                    if (item.Attribute("IsBarcodeWise") != null && item.Attribute("IsBarcodeWise").Value.Equals("1") && item.Attribute("EANCode") != null)
                                    {
                                        if (Convert.ToInt64(item.Attribute("ProductId").Value).Equals(productId) && item.Attribute("EANCode").Value.ToLower().Equals(barcode.ToLower()))
                                        {
                                            qtyInBody = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(barcode.ToLower()) && !x.FreeQtyGiven).Select(x => x.Qty).Sum();
                                            balanceQty = qty + qtyInBody;

                                            if (balanceQty >= Convert.ToDecimal(item.Attribute("Qty").Value))
                                                xElelist.Add(item);
                                        }
                                    }
                                    else
                                    {
                                        // A product-wide item sums every non-free-given row of the
                                        // product, whatever its barcode, before comparing with the
                                        // Qty threshold.
                                        if (Convert.ToInt64(item.Attribute("ProductId").Value).Equals(productId))
                                        {
                                            qtyInBody = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Select(x => x.Qty).Sum();
                                            balanceQty = qty + qtyInBody;
                                            if (balanceQty >= Convert.ToDecimal(item.Attribute("Qty").Value))
                                                xElelist.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (xElelist != null && xElelist.Count > 0)
                    {
                        // The dialog control is stored in freePrUC, which the caller reads
                        // afterwards to copy the gifted quantity. Its gift list decides whether a
                        // dialog is shown.
                        freePrUC = new RetailPOSSchemesAndOffersFreeProductUC(xElelist, _viewModel, qty);
                        freePrUC.txtBarcode.Focus();
                        // A zero total of eligible free quantity means nothing to offer, so the
                        // scan proceeds without showing the dialog.
                        if (Convert.ToDecimal(freePrUC._giftDataSource.Sum(x => x.EligFreeQty)) > 0)
                        {
                            freePrUC.cwin.ShowDialog();
                            if (freePrUC._okClicked && freePrUC.validClick)
                            {
                                isFree = true;
                                return true;
                            }
                            else if (freePrUC.cwin.OKClicked && freePrUC.validClick)
                            {
                                SchemesAndAuthenticationUC authUc = new SchemesAndAuthenticationUC();
                                authUc.tbUserName.Focus();
                                authUc.win.ShowDialog();
                                if (authUc.win.OKClicked)
                                {
                                    if (authUc.isValid)
                                    {
                                        reason = authUc._data.Reason;
                                        isFree = false;
                                        return true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            isFree = false;
                            return true;
                        }
                    }
                    else
                    {
                        isFree = false;
                        return true;
                    }
                    // Reached when the dialog was dismissed or authorization failed or was
                    // cancelled; the caller then leaves the body unchanged.
                    isFree = false;
                    return false;
                }
                else
                {
                    isFree = false;
                    return true;
                }
            }
            else
            {
                isFree = false;
                return true;
            }
        }

        /// <summary>
        /// Returns true when the scheme has no Branch element. If it does, the result is true only
        /// for a Branch child that has no children or lists a BranchId equal to the header's
        /// branch. Any other child gives false.
        /// </summary>
        private bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele)
        {
            bool isValid = false;
            if (dataXele.Element("Branch") != null)
            {
                if (xele.Name.ToString() == "Branch")
                {
                    if (xele != null && xele.HasElements)
                    {
                        foreach (XElement branchId in xele.Elements())
                        {
                            if (branchId.Attribute("BranchId") != null)
                            {
                                // The first matching BranchId ends the search; a non-matching one
                                // resets isValid until a later match.
                                if (_viewModel._headerData.Branch.Id.Equals(Convert.ToInt64(branchId.Attribute("BranchId").Value)))
                                {
                                    isValid = true;
                                    break;
                                }
                                else
                                    isValid = false;
                            }
                        }
                    }
                    else
                        isValid = true;
                }
            }
            else
                isValid = true;
            return isValid;
        }
    }
}
