/*
 * Handles the sale screen's secondary actions: adding products picked in a search panel, editing
 * charges and deductions, attaching credit vouchers, taking exchange items, redeeming loyalty
 * points, issuing loyalty cards and opening barcode history. Most actions open a CustomWindow and
 * copy its results into _viewModel only when OK is clicked, so cancelling leaves the bill as it
 * was. All shared state lives on _viewModel: body rows, charges, credit vouchers, exchange rows
 * and summary figures. Exchange entry asks to clear any credit voucher amount first, and
 * partial-consumption credit voucher entry asks to clear any exchange amount; refusing stops the
 * action.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using PrivoLia;
using BrivaVio;
using ValdaVio;
using GarlaRex.ControlFactory;
using System.Windows.Documents;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Net.Http;

using ZendaVan;
using PrivoLia.TransactionsModel;
using RalbeFen.FusilDynamicReports;
using RalbeFen.LandevelDynamicReports;
using TalleTor.Rules;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {

        #region Search Panel

        /// <summary>
        /// Adds rows picked in the search panel to the bill body. Each picked row either tops up a
        /// matching body row or becomes a new row, then the scheme passes and the summary refresh
        /// run for it. After an OK with at least one picked row, the method calls itself so the
        /// panel reopens for more picks. The loop ends when the user closes without OK or picks
        /// nothing.
        /// </summary>
        void SearchPanel()
        {
            // An exception is only logged. Rows already added before the failure stay in the body,
            // and the remaining picked rows are not processed.
            try
            {
                // A storage bin must be chosen first because the panel is built from its id, the
                // price list id and the header date. Without a bin the user is sent to the bin
                // combo instead.
                if ((_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0))
                {
                    SearchPanelUC _sPUC = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);

                    CustomWindow cwin = new CustomWindow(_sPUC, "Add", "Close", "Search Panel");
                    cwin.Width = 1300;
                    cwin.Height = 520;
                    cwin.ShowDialog();
                    if (cwin.OKClicked)
                    {
                        // Only rows where a quantity above zero was entered are taken; rows left
                        // at 0 are ignored.
                        List<AccountingPOSSearchPanelBodyData> _sPList = _sPUC._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (_sPList != null && _sPList.Count > 0)
                        {
                            foreach (var data in _sPList)
                            {
                                // A true result lets the row through. False shows the
                                // expired-products message and skips only this row, so the other
                                // picked rows still go on.
                                if (_viewModel.DoNotAllowExpiryStockForSearchPanel(data.Product.Id, data.ExpiryDate))
                                {
                                    List<AccountingPOSBodyData> _alreadyExistsBodyList = new List<AccountingPOSBodyData>();
                                    // With any of EnableSM, EnableGarments or EnableFootwear on, a
                                    // body row counts as the same line only if MRP, purchase and
                                    // sales rates, expiry date, margin and sale discount also
                                    // match. Otherwise product, barcode, colour, size, rack and
                                    // style number are enough. Barcode and style comparisons
                                    // ignore case, so "ab1" in the panel matches "AB1" in the
                                    // body.
                                    if (LoginUserOptions.EnableSM == true || LoginUserOptions.EnableGarments == true || LoginUserOptions.EnableFootwear == true)
                                    {
                                        _alreadyExistsBodyList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                                            x.Barcode.ToLower().Equals(data.LineInfo.ToLower()) &&
                                            x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id) &&
                                            data.MRP.Equals(x.MRP) && data.PRate.Equals(x.PRate) && data.SalesRate.Equals(x.SalesRate) &&
                                            data.ExpiryDate.Date.Equals(x.ExpiryDate.Date) && x.MarginPercentage.Equals(data.MarginPercentage) &&
                                            x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) && x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())).ToList();
                                    }
                                    else
                                    {
                                        _alreadyExistsBodyList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                                       x.Barcode.ToLower().Equals(data.LineInfo.ToLower()) && x.Color.Id.Equals(data.Color.Id) &&
                                       x.Size.Id.Equals(data.Size.Id) && x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())).ToList();
                                    }

                                    // Only the first matching row is updated; if several body rows
                                    // match, the others keep their quantities.
                                    if (_alreadyExistsBodyList != null && _alreadyExistsBodyList.Count > 0)
                                    {
                                        // The combined quantity must fit in stock unless
                                        // QtyValidation waives the check. Example: the body has 3,
                                        // the panel issues 2 and 4 are available, so 5 exceeds 4
                                        // and the row is rejected with a message.
                                        if (QtyValidation(_alreadyExistsBodyList[0].Qty, data.QtyIssued, data.AvailableQty))
                                        {
                                            bool giveWithSchemeAndOffers = false;
                                            string lineInfo = string.Empty;
                                            int schemeType = 0;
                                            // The existing row's product, brand and category are
                                            // passed here, not the panel row's. A false result
                                            // leaves the row unchanged, and this method shows no
                                            // message for it.
                                            if (ApplySchemesAndOffersForFreeProducts(_alreadyExistsBodyList[0].Product.Id, data.QtyIssued, out giveWithSchemeAndOffers, data.LineInfo, out lineInfo, _alreadyExistsBodyList[0].Brand.Id, _alreadyExistsBodyList[0].Category.Id, out schemeType))
                                            {
                                                // isSchemeApply is off only while the quantity is
                                                // raised. It is set true again before the scheme
                                                // fields and passes below.
                                                _alreadyExistsBodyList[0].isSchemeApply = false;
                                                _alreadyExistsBodyList[0].Qty = _alreadyExistsBodyList[0].Qty + data.QtyIssued;
                                                _alreadyExistsBodyList[0].isSchemeApply = true;

                                                // The bulk scheme rate replaces Rate only once the
                                                // new total reaches SchemeQty. Example:
                                                // BSchemeDiscRate 90 and SchemeQty 5; a total of 6
                                                // sets Rate to 90, while a total of 4 keeps the
                                                // current rate.
                                                if (data.BSchemeDiscRate > 0 && _alreadyExistsBodyList[0].Qty >= data.SchemeQty)
                                                    _alreadyExistsBodyList[0].Rate = data.BSchemeDiscRate;

                                                _alreadyExistsBodyList[0].SchemeQty = data.SchemeQty;
                                                _alreadyExistsBodyList[0].BSchemeDiscRate = data.BSchemeDiscRate;
                                                // The stock balance is looked up after the quantity
                                                // change, for the header branch, location and
                                                // storage bin.
                                                _alreadyExistsBodyList[0].Balance = _alreadyExistsBodyList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, _alreadyExistsBodyList[0].Product);

                                                //Apply Schemes And Offers For Free Products
                                                if (schemeType == Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyProductWise))
                                                {
                                                    // The free quantity comes from freePrUC._giftData
                                                    // and is added to GivenFreeQty. The gift rows in
                                                    // _giftDataSource are then passed on with the
                                                    // product-wise scheme type. Nothing is given when
                                                    // the out flag is false or there are no gift rows.
                                                    if (giveWithSchemeAndOffers && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                                    {
                                                        _alreadyExistsBodyList[0].GivenFreeQty = _alreadyExistsBodyList[0].GivenFreeQty + freePrUC._giftData.Qty;
                                                        _alreadyExistsBodyList[0].IsQtyProductWiseApply = true;
                                                        FillingFreeProductsDataToBody(freePrUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyProductWise));
                                                    }
                                                }
                                                else if (schemeType == Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyBrandWise))
                                                {
                                                    // Brand-wise gifts are read from freePrBrandUC. Its
                                                    // gift quantity is added to GivenFreeQty, and the
                                                    // row is marked with IsQtyBrandWiseApply.
                                                    if (giveWithSchemeAndOffers && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                                    {
                                                        _alreadyExistsBodyList[0].GivenFreeQty = _alreadyExistsBodyList[0].GivenFreeQty + freePrBrandUC._giftData.Qty;
                                                        _alreadyExistsBodyList[0].IsQtyBrandWiseApply = true;
                                                        FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyBrandWise));
                                                    }
                                                }
                                                else if (schemeType == Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyCategoryWise))
                                                {
                                                    if (giveWithSchemeAndOffers && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                                    {
                                                        _alreadyExistsBodyList[0].GivenFreeQty = _alreadyExistsBodyList[0].GivenFreeQty + freePrBrandUC._giftData.Qty;
                                                        _alreadyExistsBodyList[0].IsQtyCatgoryWiseApply = true;
                                                        FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyCategoryWise));
                                                    }
                                                }

                                                //Product Wise Schemes
                                                if (lineInfo != null && LoginUserOptions.EnableProductWiseSchemes)
                                                {
                                                    // Narration5 is overwritten only when the scheme
                                                    // check returned non-empty text, so an earlier
                                                    // narration survives an empty result.
                                                    if (!string.IsNullOrEmpty(lineInfo))
                                                        _alreadyExistsBodyList[0].Narration5 = lineInfo;
                                                }

                                                // The five scheme passes run on the updated row in
                                                // this fixed order. The summary totals are
                                                // recalculated only after all of them have changed
                                                // the row.
                                                _viewModel.ApplyDiscSchemes(_alreadyExistsBodyList[0]);
                                                _viewModel.ApplyQtyBaseDiscSchemes(_alreadyExistsBodyList[0]);
                                                _viewModel.ApplyComboSchemes(_alreadyExistsBodyList[0]);
                                                _viewModel.ApplyLeastMRPDiscSchemes(_alreadyExistsBodyList[0]);
                                                _viewModel.ApplyFixedRateDiscSchemes(_alreadyExistsBodyList[0]);
                                                _viewModel.UpdateSummaryData();
                                                // The last product and quantity show the row's full
                                                // quantity after the top-up, not just the amount
                                                // issued now.
                                                _viewModel._articlesData.LastProduct = _alreadyExistsBodyList[0].Product.Name;
                                                _viewModel._articlesData.LastQty = _alreadyExistsBodyList[0].Qty;
                                                // The row's position in _bodyDataSource is used both
                                                // to highlight its border and to move focus to it.
                                                GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(_alreadyExistsBodyList[0]));
                                                ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(_alreadyExistsBodyList[0]));
                                            }
                                        }
                                        else
                                        {
                                            // This message is shown once for each rejected picked
                                            // row, so several rejections in one batch give several
                                            // prompts.
                                            msh.MessageBox(MessageType.Info, "Already Scanned or Qty exceeded.");
                                        }
                                    }
                                    else
                                    {
                                        bool giveWithSchemeAndOffers = false;
                                        string lineInfo = string.Empty;
                                        int schemeType = 0;
                                        // New rows pass the panel row's product, brand and
                                        // category to the scheme check. A false result adds
                                        // nothing for this picked row.
                                        if (ApplySchemesAndOffersForFreeProducts(data.Product.Id, data.QtyIssued, out giveWithSchemeAndOffers, data.LineInfo, out lineInfo, data.Brand.Id, data.Category.Id, out schemeType))
                                        {
                                            // isSchemeApply stays false while the fields are
                                            // filled. It is set true only just before the row is
                                            // added to the body.
                                            AccountingPOSBodyData _bodyData = new AccountingPOSBodyData(_viewModel);
                                            _bodyData.isSchemeApply = false;
                                            // Product is loaded again by id rather than taken from
                                            // data.Product. Currency below is loaded the same way
                                            // from data.CurrencyId.
                                            _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                            _bodyData.ConsignmentNo = data.ConsignmentNo;
                                            _bodyData.Brand = data.Brand;
                                            _bodyData.Category = data.Category;
                                            _bodyData.SubCategory = data.SubCategory;
                                            _bodyData.Type = data.Type;
                                            _bodyData.SubType = data.SubType;
                                            _bodyData.Style = data.Style;
                                            _bodyData.Variant = data.Variant;
                                            _bodyData.PartNo2 = data.PartNo2;
                                            _bodyData.ExpiryDate = data.ExpiryDate;
                                            _bodyData.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                            // The quantity when stock is short depends on
                                            // DoNotAllowNegativeStock. Example: with 3 available
                                            // and 5 issued, the row gets 5 when negative stock is
                                            // allowed and 3 when it is not. With 0 available and
                                            // negative stock not allowed, the row is added with
                                            // quantity 0.
                                            if (data.AvailableQty >= data.QtyIssued)
                                                _bodyData.Qty = data.QtyIssued;
                                            else
                                            {
                                                if (LoginUserOptions.DoNotAllowNegativeStock == false)
                                                {
                                                    _bodyData.Qty = data.QtyIssued;
                                                }
                                                else
                                                {
                                                    _bodyData.Qty = data.AvailableQty;
                                                }
                                            }

                                            _bodyData.PRate = data.PRate;
                                            _bodyData.RatioWithoutVAT = data.RatioWithoutVAT;
                                            _bodyData.RatioWithVAT = data.RatioWithVAT;
                                            decimal rate = 0;
                                            // When FMIR is 1, the MRP becomes the selling rate and
                                            // RFM is set. Otherwise, or when MRP is 0, SalesRate
                                            // is used. Example: MRP 120 and SalesRate 100 give 120
                                            // with FMIR 1 and 100 without it. RFM is set to 1 even
                                            // when MRP is 0.
                                            if (_viewModel._summaryData.FMIR.Equals(1))
                                            {
                                                rate = data.MRP;
                                                _bodyData.RFM = 1;
                                            }

                                            if (rate > 0)
                                                _bodyData.Rate = rate;
                                            else
                                                _bodyData.Rate = data.SalesRate;

                                            // DiscRate is set only for a positive sale discount,
                                            // so a zero leaves the row's own default.
                                            if (data.SaleDiscPercentage > 0)
                                                _bodyData.DiscRate = data.SaleDiscPercentage;

                                            // As with a top-up, the bulk scheme rate replaces the
                                            // rate chosen above once the quantity reaches
                                            // SchemeQty. This means it takes precedence over both
                                            // MRP and sales rate.
                                            if (data.BSchemeDiscRate > 0 && _bodyData.Qty >= data.SchemeQty)
                                                _bodyData.Rate = data.BSchemeDiscRate;

                                            _bodyData.SchemeQty = data.SchemeQty;
                                            _bodyData.BSchemeDiscRate = data.BSchemeDiscRate;
                                            _bodyData.SaleDiscPercentage = data.SaleDiscPercentage;
                                            _bodyData.MarginPercentage = data.MarginPercentage;
                                            // The body row's SalesRate is filled from data.SRate,
                                            // while the selling rate above came from
                                            // data.SalesRate; these are separate fields on the
                                            // panel row.
                                            _bodyData.SalesRate = data.SRate;
                                            _bodyData.Size = data.Size;
                                            _bodyData.Color = data.Color;
                                            // The panel's LineInfo becomes the row's Barcode,
                                            // which is the value the matching step above compares
                                            // against on later picks.
                                            _bodyData.Barcode = data.LineInfo;
                                            _bodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(data.CurrencyId.ToString());
                                            // A currency id of 0 falls back to the header currency
                                            // only when negative stock is allowed and EnableSM is
                                            // on. In every other case the looked-up currency is
                                            // kept as it is.
                                            if (_bodyData.Currency.Id == 0 && LoginUserOptions.DoNotAllowNegativeStock == false && LoginUserOptions.EnableSM)
                                            {
                                                _bodyData.Currency = _viewModel._headerData.Currency;
                                            }
                                            _bodyData.ExchangeRate = data.ExchangeRate;
                                            _bodyData.MRP = data.MRP;
                                            _bodyData.Rack = data.Rack;
                                            _bodyData.StyleNo = data.StyleNo;
                                            _bodyData.UPLUG = data.UPLUG;
                                            // Sales account and executive default to the header's
                                            // values only when the new row has none, that is, an
                                            // id of 0.
                                            if (_bodyData.SalesAccount.Id == 0)
                                                _bodyData.SalesAccount = _viewModel._headerData.SalesAccount;
                                            if (_bodyData.Executive.Id == 0)
                                                _bodyData.Executive = _viewModel._headerData.Executive;
                                            _bodyData.Balance = _bodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, _bodyData.Product);
                                            _bodyData.isSchemeApply = true;
                                            // The row is added before free products are filled and
                                            // before the scheme passes run. That way its index is
                                            // available for focusing, and the passes work on a row
                                            // already in the list.
                                            _viewModel._bodyDataSource.Add(_bodyData);
                                            GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(_bodyData));
                                            ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(_bodyData));

                                            //Apply Schemes And Offers For Free Products
                                            if (schemeType == Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyProductWise))
                                            {
                                                if (giveWithSchemeAndOffers && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                                {
                                                    _bodyData.GivenFreeQty = freePrUC._giftData.Qty;
                                                    _bodyData.IsQtyProductWiseApply = true;
                                                    FillingFreeProductsDataToBody(freePrUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyProductWise));
                                                }
                                            }
                                            else if (schemeType == Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyBrandWise))
                                            {
                                                if (giveWithSchemeAndOffers && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                                {
                                                    _bodyData.GivenFreeQty = _bodyData.GivenFreeQty + freePrBrandUC._giftData.Qty;
                                                    _bodyData.IsQtyBrandWiseApply = true;
                                                    FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyBrandWise));
                                                }
                                            }
                                            else if (schemeType == Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyCategoryWise))
                                            {
                                                if (giveWithSchemeAndOffers && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                                {
                                                    _bodyData.GivenFreeQty = _bodyData.GivenFreeQty + freePrBrandUC._giftData.Qty;
                                                    _bodyData.IsQtyCatgoryWiseApply = true;
                                                    FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.OnqtyCategoryWise));
                                                }
                                            }

                                            //Product Wise Schemes
                                            if (lineInfo != null && LoginUserOptions.EnableProductWiseSchemes)
                                            {
                                                if (!string.IsNullOrEmpty(lineInfo))
                                                    _bodyData.Narration5 = lineInfo;
                                            }

                                            _viewModel.ApplyDiscSchemes(_bodyData);
                                            _viewModel.ApplyQtyBaseDiscSchemes(_bodyData);
                                            _viewModel.ApplyComboSchemes(_bodyData);
                                            _viewModel.ApplyLeastMRPDiscSchemes(_bodyData);
                                            _viewModel.ApplyFixedRateDiscSchemes(_bodyData);
                                            _viewModel.UpdateSummaryData();
                                            // The last product and quantity record the new row's
                                            // quantity. Focus was already moved when the row was
                                            // added, so no focus call follows here.
                                            _viewModel._articlesData.LastProduct = _bodyData.Product.Name;
                                            _viewModel._articlesData.LastQty = _bodyData.Qty;
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Info, "Expired products should not be allowed.");
                                }
                            }
                            // The finished panel's grid source is emptied before the duplicate
                            // check runs and the panel opens again.
                            _sPUC.dynamicReport.dgReport.ItemsSource = null;
                            // The duplicate check runs once per batch, after every picked row has
                            // been handled, not after each row.
                            _viewModel.DoNotAllowDuplicateProductsInSales();
                            // Reopening happens from inside this call, so each accepted batch adds
                            // one level of nesting. The focus call below runs once per level as
                            // the calls return.
                            SearchPanel();
                        }
                    }
                    // Focus goes back to the article entry area whether or not OK was clicked.
                    ch.ControlFocusApplying(wpArticle);
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Returns whether a top-up fits in stock. With EnableSM on and negative stock allowed,
        /// every quantity passes. Otherwise the current and issued quantities together must not
        /// exceed the available quantity. Example: 2 + 2 against 4 passes, and 2 + 3 against 4
        /// fails.
        /// </summary>
        private bool QtyValidation(decimal bodyQty, decimal issuedQty, decimal avilableQty)
        {
            if (LoginUserOptions.EnableSM == true && LoginUserOptions.DoNotAllowNegativeStock == false)
            {
                return true;
            }
            else
            {
                if ((bodyQty + issuedQty) <= avilableQty)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion

        #region Branch-Wise Search Panel


        /// <summary>
        /// Opens the branch search panel for viewing only. The dialog has an empty first button
        /// caption, and nothing is read back from it afterwards.
        /// </summary>
        void BranchWiseSearchPanelProcess()
        {
            SearchPanelForBranchUC _branchWiseSearchPanelUC = new SearchPanelForBranchUC();

            CustomWindow _cwin = new CustomWindow(_branchWiseSearchPanelUC, "", "Close", "Search Panel For Branch");
            _cwin.Width = 1300;
            _cwin.Height = 520;
            _cwin.ShowDialog();
        }
        #endregion

        #region Button Clicks

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC _chargesDeductionsUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
            CustomWindow cwin = new CustomWindow(_chargesDeductionsUC, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            // Existing charges are passed into the dialog as a copy. The bill's list only takes
            // the edits when OK is clicked and validation passes.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                // When the bill has no charges, the dialog keeps whatever list it starts with.
                // That list is taken on OK just as a copied one would be.
                _chargesDeductionsUC._chargesDeductionDataSource = CopyCharges(_viewModel._chargesDeductionDataSource);
                _chargesDeductionsUC.dgBody.ItemsSource = _chargesDeductionsUC._chargesDeductionDataSource;
            }

            cwin.ShowDialog();

            if (cwin.OKClicked)
            {
                if (_chargesDeductionsUC.Validation())
                {
                    // The bill's list is replaced by the dialog's collection itself, not by
                    // another copy, so the dialog's rows become the bill's rows.
                    _viewModel._chargesDeductionDataSource = _chargesDeductionsUC._chargesDeductionDataSource;
                    // Totals are recalculated only when the edits are accepted.
                    _viewModel.UpdateChargesDeductionsData();
                }
            }
        }

        /// <summary>
        /// Each row is a new object built from its date, exchange rate, tax class, transaction
        /// type, TotalQty and COTQ plus the properties listed below. Any other property keeps
        /// whatever the constructor gives it.
        /// </summary>
        private static System.Collections.ObjectModel.ObservableCollection<ChargesDeductionData> CopyCharges(System.Collections.ObjectModel.ObservableCollection<ChargesDeductionData> source)
        {
            // Rows are rebuilt as the bill's loader builds them, so taxes and totals follow.
            return new System.Collections.ObjectModel.ObservableCollection<ChargesDeductionData>(source.Select(x => new ChargesDeductionData(x.Date, x.ExchangeRate, x.TaxClass, x.TransactionType, x.TotalQty, x.COTQ)
            { Account = x.Account, ByValue = x.ByValue, ByQty = x.ByQty, Percentage = x.Percentage, Charges = x.Charges, Deductions = x.Deductions, Executive = x.Executive, LineInfo = x.LineInfo, RefBillNo = x.RefBillNo }));
        }



        /// <summary>
        /// Lets the user attach credit vouchers. The dialog receives the current voucher list, bill
        /// value, AllowCVPartialConsumption, mobile number and OVCVC. When
        /// AllowCVPartialConsumption is 1, the exchange must be cleared and the bill value must be
        /// positive, and accepted vouchers go through PreparingCreditVucherAdjustments. In any
        /// other mode no checks run, and AssignCreditVoucherAndAmountToSummaryField fills the
        /// summary.
        /// </summary>
        private void MultpleCreditVouchersBtnClickProcess()
        {
            if (_viewModel._summaryData.AllowCVPartialConsumption == 1)
            {
                // A false result means the user kept the exchange values, and the method ends
                // without a message.
                if (ValidationOfEXClear())
                {
                    if (_viewModel._summaryData.BillValue > 0)
                    {
                        AccCreditVouchersNewUC _creditVouchersPOSUC = new AccCreditVouchersNewUC((long)PendingType.SalesPendingOrders, editMode, _viewModel._creditVoucherDataSource, _viewModel._summaryData.BillValue, _viewModel._summaryData.AllowCVPartialConsumption, _viewModel._headerData.MobileNo, _viewModel._summaryData.OVCVC);
                        _creditVouchersPOSUC.txtCreditVoucher.Focus();
                        _creditVouchersPOSUC._cwin.ShowDialog();
                        if (_creditVouchersPOSUC._cwin.OKClicked)
                        {
                            if (_creditVouchersPOSUC._bodyDataSource != null && _creditVouchersPOSUC._bodyDataSource.Count > 0)
                            {
                                // The dialog's list replaces the bill's list, and then the
                                // summary's adjustment fields are prepared from it.
                                _viewModel._creditVoucherDataSource = _creditVouchersPOSUC._bodyDataSource;
                                _viewModel._summaryData.PreparingCreditVucherAdjustments();
                            }
                            else
                            {
                                // An OK with no vouchers removes them all. The list is emptied,
                                // and the number, amount, actual amount, available balance and
                                // remaining balance are reset.
                                _viewModel._creditVoucherDataSource.Clear();
                                _viewModel._summaryData.CreditVoucherNo = string.Empty;
                                _viewModel._summaryData.CreditVoucherAmount = 0;
                                _viewModel._summaryData.CVAcualAmount = 0;
                                _viewModel._summaryData.CVAvlBalance = 0;
                                _viewModel._summaryData.CVTotalRemBalance = 0;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info, "BillValue should be greater than zero");
                    }
                }
            }
            else
            {
                // Without partial consumption, the dialog opens even when the bill value is 0, and
                // the exchange values are left in place.
                AccCreditVouchersNewUC _creditVouchersPOSUC = new AccCreditVouchersNewUC((long)PendingType.SalesPendingOrders, editMode, _viewModel._creditVoucherDataSource, _viewModel._summaryData.BillValue, _viewModel._summaryData.AllowCVPartialConsumption, _viewModel._headerData.MobileNo, _viewModel._summaryData.OVCVC);
                _creditVouchersPOSUC.txtCreditVoucher.Focus();
                _creditVouchersPOSUC._cwin.ShowDialog();
                if (_creditVouchersPOSUC._cwin.OKClicked)
                {
                    if (_creditVouchersPOSUC._bodyDataSource != null && _creditVouchersPOSUC._bodyDataSource.Count > 0)
                    {
                        _viewModel._creditVoucherDataSource = _creditVouchersPOSUC._bodyDataSource;
                        _viewModel.AssignCreditVoucherAndAmountToSummaryField();
                    }
                    else
                    {
                        // In this mode only the voucher number and amount are reset; the CV
                        // balance fields keep their current values.
                        _viewModel._creditVoucherDataSource.Clear();
                        _viewModel._summaryData.CreditVoucherNo = string.Empty;
                        _viewModel._summaryData.CreditVoucherAmount = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when there is no exchange amount, or when the user agrees to clear it; in
        /// that case the exchange rows and amount are wiped first. Cancel returns false and changes
        /// nothing. An exchange amount of 0 passes even if exchange rows are still present, and
        /// those rows are not cleared.
        /// </summary>
        private bool ValidationOfEXClear()
        {
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if (msh.MessageBox(MessageType.Info, "Do you want to clear the exchange values", "OK", "Cancel"))
                {
                    _viewModel._exchangebodyDataSource.Clear();
                    _viewModel._summaryData.ExchangeAmount = 0;
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Opens the exchange dialog with the current exchange rows, bin and tax class, after any
        /// credit voucher amount has been cleared. On OK, the dialog's rows replace the bill's and
        /// edited rows are kept in beforeEditingExchangeList. The exchange totals and then the bill
        /// summary are recalculated.
        /// </summary>
        public void ExchangeMethod()
        {
            if (ValidationOfCVClear())
            {
                AccountingExchangeUC _exchangePOSUC = new AccountingExchangeUC(_viewModel._exchangebodyDataSource, _viewModel._headerData.Date, _viewModel._headerData.StorageBin.Id, true, editMode, _viewModel._headerData.Date, _viewModel._headerData.TaxClass);
                _exchangePOSUC.txtBarcode.Focus();
                _exchangePOSUC._cwin.ShowDialog();
                if (_exchangePOSUC._cwin.OKClicked)
                {
                    _viewModel._exchangebodyDataSource = _exchangePOSUC._bodyDataSource;
                    if (_exchangePOSUC._editedExchangeList != null && _exchangePOSUC._editedExchangeList.Count > 0)
                    {
                        // AddRange appends, so over several exchange sessions the list keeps the
                        // edited rows from each of them.
                        _viewModel.beforeEditingExchangeList.AddRange(_exchangePOSUC._editedExchangeList);
                    }
                    _viewModel.UpdateExchangeSummaryData();
                    _viewModel.UpdateSummaryData();

                }
            }
        }


        /// <summary>
        /// Works like ValidationOfEXClear for credit vouchers. It returns true when no voucher
        /// amount exists, or when the user agrees, after the list is emptied and every voucher
        /// figure is set to zero. Cancel returns false with nothing changed.
        /// </summary>
        private bool ValidationOfCVClear()
        {
            if (_viewModel._summaryData.CreditVoucherAmount > 0)
            {
                if (msh.MessageBox(MessageType.Info, "Do you want to clear the credit voucher values", "OK", "Cancel"))
                {
                    _viewModel._creditVoucherDataSource.Clear();
                    _viewModel._summaryData.CreditVoucherNo = string.Empty;
                    _viewModel._summaryData.CreditVoucherAmount = 0;
                    _viewModel._summaryData.CVAcualAmount = 0;
                    _viewModel._summaryData.CVAvlBalance = 0;
                    _viewModel._summaryData.CVTotalRemBalance = 0;
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        private void btnLR_Click(object sender, RoutedEventArgs e)
        {
            LRMethod();
        }

        /// <summary>
        /// Redeems loyalty points after a chain of checks, each of which shows its own message when
        /// it fails. Points must be available and at least MinimumPoints. On OK, the redeemed value
        /// must not exceed the bill value, and the points must not exceed those available or the
        /// MaxRedimPoints cap. Only then is the SMS authentication setting read.
        /// </summary>
        public void LRMethod()
        {
            if (_viewModel._summaryData.AvailableLoyalityPoints > 0)
            {
                // Example: with 80 points available and MinimumPoints of 100, the dialog never
                // opens, and the message shows 100 rounded to two decimals.
                if (_viewModel._loyalityPointsDefData.MinimumPoints <= _viewModel._summaryData.AvailableLoyalityPoints)
                {
                    LoyalityPointsUC _loyalityPointsUC = new LoyalityPointsUC(_viewModel._loyalityPointsDefData, _viewModel._summaryData.AvailableLoyalityPoints, _viewModel._headerData.ExchangeRate, true);
                    CustomWindow cwin = new CustomWindow(_loyalityPointsUC, "OK", "Cancel", "Loyality Redumption");
                    cwin.Width = 180;
                    cwin.Height = 340;
                    cwin.ShowDialog();
                    if (cwin.OKClicked)
                    {
                        // Example: with a bill value of 400, a redemption value of 50 passes, a
                        // value of 400 also passes, and a value of 450 is rejected.
                        if (_loyalityPointsUC._pointsRedemptionData.TotalValue <= _viewModel._summaryData.BillValue)
                        {
                            if (_loyalityPointsUC._pointsRedemptionData.RedimPoints <= _viewModel._summaryData.AvailableLoyalityPoints)
                            {
                                if (ValidationForMaxRedimPoints(_loyalityPointsUC._pointsRedemptionData.RedimPoints))
                                {
                                    FusilMenuItemData _fm = new FusilMenuItemData();
                                    // The fixed menu item id is sent as an XML attribute to the
                                    // SMS authentication query. That query's result decides
                                    // whether an OTP is needed.
                                    _fm.MenuItemId = 21311;
                                    XElement _smsConfigXelement = new XElement("SMSConfigurationData",
                                                   new XAttribute("MenuItemId", _fm.MenuItemId));
                                    string otpAuth = dch.GetResultFromDataBase(SPName.SP_GetSMSAuthentication.ToString(), _smsConfigXelement, TransType.GetResultFromDataBase.ToString());

                                    if (!string.IsNullOrEmpty(otpAuth))
                                    {
                                        // A result of "1" requires a valid OTP before points are
                                        // taken, and any other non-empty result applies them at
                                        // once. An empty or null result applies nothing and shows
                                        // no message.
                                        if (otpAuth.Equals("1"))
                                        {
                                            GenerateOTPForLoyalityRedumptionUC otpUC = new GenerateOTPForLoyalityRedumptionUC(_fm, _viewModel._headerData, _viewModel._summaryData);
                                            otpUC.cwin.Height = 150;
                                            otpUC.cwin.Width = 200;
                                            otpUC.cwin.ShowDialog();
                                            if (otpUC.cwin.OKClicked)
                                            {
                                                // Cancelling the OTP window, or entering an OTP that
                                                // is not valid, leaves the summary's redeemed points
                                                // and value unchanged.
                                                if (otpUC.isValidOTP)
                                                {
                                                    // Points and value are written as a pair in both
                                                    // paths, so RedimLoyalityPoints and RedimValue come
                                                    // from the same dialog entry.
                                                    _viewModel._summaryData.RedimLoyalityPoints = _loyalityPointsUC._pointsRedemptionData.RedimPoints;
                                                    _viewModel._summaryData.RedimValue = _loyalityPointsUC._pointsRedemptionData.TotalValue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _viewModel._summaryData.RedimLoyalityPoints = _loyalityPointsUC._pointsRedemptionData.RedimPoints;
                                            _viewModel._summaryData.RedimValue = _loyalityPointsUC._pointsRedemptionData.TotalValue;
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Info, "Redim Points Should Be Less Than Or Equal To Max Redim Points. Please Reassign The Redemption Points");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Info, "Redim Points Should Be Less Than Or Equal To AvailableLoyalityPoints. Please Reassign The Redemption Points");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Info, "Redim Value Should Not Be Greater Than Or Equal To BillValue. Please Reassign The Redemption Points");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Available Loyality Points Are Less Than The Redemption Eligibilty Points(" + Math.Round(_viewModel._loyalityPointsDefData.MinimumPoints, 2).ToString() + ").");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Info, "No Available Loyality Points To Redim");
            }
        }

        /// <summary>
        /// Returns true when no positive cap is set. Example: with MaxRedimPoints 150, 150 is
        /// allowed and 151 is rejected; with MaxRedimPoints 0, any amount is allowed.
        /// </summary>
        private bool ValidationForMaxRedimPoints(decimal redimPoints)
        {
            if (_viewModel._loyalityPointsDefData.MaxRedimPoints > 0)
            {
                if (redimPoints <= _viewModel._loyalityPointsDefData.MaxRedimPoints)
                    return true;
                else
                    return false;
            }
            else
                return true;

        }

        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            LoyalityCardIssueBtnClickProcess(false);
        }

        /// <summary>
        /// Opens the loyalty card issue window for the header branch. The account list comes from
        /// GetTop50PartyMstDataList: customer accounts with cash, bank and OD accounts when
        /// ShowOnlyCustomersInSales is on, and the wider parties group otherwise. With
        /// isDefaultValues true, the card fields are prefilled from the bill header; the button
        /// passes false. Nothing is read back after the window closes.
        /// </summary>
        private void LoyalityCardIssueBtnClickProcess(bool isDefaultValues)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                List<PartyMstData> _accdataSource = new List<PartyMstData>();
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    _accdataSource.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts));
                }
                else
                {
                    _accdataSource.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
                }

                LoyalityCardIssuesNewUC cardissuePOSUC = new LoyalityCardIssuesNewUC(_accdataSource, _fmData.MenuItemId, _viewModel._headerData.Branch.Id, _viewModel._headerData.Party);
                if (isDefaultValues)
                {
                    cardissuePOSUC._headerData.CardNo = _viewModel._headerData.CardNo;
                    cardissuePOSUC._headerData.MobileNo = _viewModel._headerData.MobileNo;
                    cardissuePOSUC._headerData.CustomerName = _viewModel._headerData.Customer;
                    cardissuePOSUC._headerData.Email = _viewModel._headerData.Email;
                    cardissuePOSUC._headerData.Address1 = _viewModel._headerData.Address1;
                    cardissuePOSUC._headerData.Address2 = _viewModel._headerData.Address2;
                    cardissuePOSUC._headerData.Address3 = _viewModel._headerData.Address3;
                    cardissuePOSUC._headerData.RefBillNo = _viewModel._headerData.RefBillNo;
                }
                cardissuePOSUC.lciwin.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please select the branch.");
            }
        }

        private void btnBH_Click(object sender, RoutedEventArgs e)
        {
            BarcodeHistoryReport();
        }
        /// <summary>
        /// Opens barcode history with Show rather than ShowDialog, so the sale screen stays usable
        /// while the window is open. Nothing is read back from it.
        /// </summary>
        public void BarcodeHistoryReport()
        {
            BarcodeHistoryReportUC QCUC = new BarcodeHistoryReportUC(_fmData);
            CustomWindow cwin = new CustomWindow(QCUC, "OK", "Cancel", "Barcode History");
            cwin.Width = 1000;
            cwin.Height = 630;
            cwin.Show();
        }

        private void btnCS_Click(object sender, RoutedEventArgs e)
        {
            CustomerSearch();
        }

        #endregion
    

        private void btnSearchPanelBranch_Click(object sender, RoutedEventArgs e)
        {
            BranchWiseSearchPanelProcess();
        }

        private void btnCreditVouchers_Click(object sender, RoutedEventArgs e)
        {
            MultpleCreditVouchersBtnClickProcess();
        }

        private void btnExchange_Click(object sender, RoutedEventArgs e)
        {
            ExchangeMethod();
        }
    }
}
