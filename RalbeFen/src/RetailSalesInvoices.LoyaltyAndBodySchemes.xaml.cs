/*
 * Handles loyalty card lookup, negative-barcode line entry and scheme discounts on the retail
 * sales invoice control, all reading and writing the shared _viewModel header, summary and body
 * collections. When a card number is set, GetCustomerLoyalityPointsInfo passes it as XML to
 * dch.GetResultFromDataBase. From the XML reply it fills the party, available points and earned
 * points, or treats the card as new when the reply is empty. Choosing a scheme on a body line
 * clears that line's scheme values and calls ApplyBodyWiseSchemesFunctionality, which fetches the
 * scheme; for body-wise value schemes it picks rate rows for the line's product, brand or category
 * (or their parent) and spreads the best qualifying tier to every line sharing that key and
 * scheme. Each *WiseApplicableValueAndSchemeRate step must run before the matching
 * ApplyWholeBodyWiseScheme* step, since the latter reads the BodyWiseSchemeValuesList the former
 * stores.
 */
using System.Windows.Controls;
using System.Linq;
using System.Xml.Linq;
using System;
using PrivoLia;
using TalleTor.Helpers;
using GarlaRex;
using System.Collections.Generic;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailSalesInvoices.xaml
    /// </summary>
    public partial class RetailSalesInvoices : UserControl, TalleTor.Rules.ITransaction
    {
        /// <summary>
        /// Syncs the loyalty fields with the header's CardNo. There are three outcomes: no card
        /// number resets every point field and unlocks the party combo; a card with a non-empty
        /// reply loads its party and points and locks the combo; a card with an empty reply is
        /// flagged as new and takes the configured party.
        /// </summary>
        private void GetCustomerLoyalityPointsInfo()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
            {
                // Request shape is <LoyalityPoints><LoyalityPointsData
                // LCardNo="..."/></LoyalityPoints>, sent with the points-information SP name and
                // the loyalty-definition transaction type.
                XElement cardNoCheck = new XElement("LoyalityPoints", new XElement("LoyalityPointsData", new XAttribute("LCardNo", _viewModel._headerData.CardNo)));

                string cardResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetLoyalityPointsInformation.ToString(), cardNoCheck, TalleTor.LandevelEnums.TransType.LoyalityPointsDefinition.ToString());

                // An empty or null reply is taken to mean the card is not yet known, and the else
                // branch handles it.
                if (!string.IsNullOrEmpty(cardResult))
                {
                    #region
                    var xel = XElement.Parse(cardResult);
                    // Each child element of the reply overwrites the same header and summary
                    // fields, so with several children the last one wins. Every child needs MstId
                    // and AvailablePoints attributes, since .Value is read without a null check.
                    foreach (var lpts in xel.Elements())
                    {
                        // The party is resolved from MstId against the already loaded
                        // _viewModel.PartyList rather than by a new query.
                        _viewModel._headerData.Party = lh.GetPartyMstDataByGivenList(lpts.Attribute("MstId").Value, _viewModel.PartyList);
                        _viewModel._summaryData.AvailableLoyalityPoints = Convert.ToDecimal(lpts.Attribute("AvailablePoints").Value);
                        _viewModel._summaryData.RedimLoyalityPoints = 0;
                        _viewModel._summaryData.RedimValue = 0;
                        // Earned points scale linearly with the bill: BillValue × Points ÷
                        // AmountValue. A bill of 500 with Points 1 and AmountValue 100 gives 5.
                        // The AmountValue > 0 test keeps the division from running on a zero or
                        // negative divisor; otherwise the points are 0.
                        if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo) && _viewModel._loyalityPointsDefData.AmountValue > 0)
                            _viewModel._summaryData.LoyalityPoints = (_viewModel._summaryData.BillValue * _viewModel._loyalityPointsDefData.Points) / _viewModel._loyalityPointsDefData.AmountValue;
                        else
                            _viewModel._summaryData.LoyalityPoints = 0;
                    }
                    // A known card fixes the party, so the combo is locked and newCard is cleared.
                    comboParty.IsEnabled = false;
                    newCard = false;
                    #endregion
                }
                else
                {
                    // Unknown card: newCard is set, the party falls back to
                    // _viewModel._configurationParty, and the combo follows
                    // _viewModel.isPartyEnabled instead of being forced on.
                    newCard = true;
                    comboParty.IsEnabled = _viewModel.isPartyEnabled;
                    _viewModel._headerData.Party = _viewModel._configurationParty;
                    _viewModel._summaryData.AvailableLoyalityPoints = 0;
                    _viewModel._summaryData.RedimLoyalityPoints = 0;
                    _viewModel._summaryData.RedimValue = 0;
                    _viewModel._summaryData.LoyalityPoints = 0;
                }
            }
            else
            {
                // With no card number the party combo is always enabled and all four point and
                // redemption fields are zeroed; Party itself is left as it was.
                comboParty.IsEnabled = true;
                _viewModel._summaryData.AvailableLoyalityPoints = 0;
                _viewModel._summaryData.RedimLoyalityPoints = 0;
                _viewModel._summaryData.LoyalityPoints = 0;
                _viewModel._summaryData.RedimValue = 0;
            }
        }
        /// <summary>
        /// The margin panel is shown only when the bound WholeSaleBill value is 1 at the moment the
        /// Checked event fires.
        /// </summary>
        private void chbxWholeSaleBill_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._summaryData.WholeSaleBill == 1)
            {
                spMarginPercentage.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Unchecking always hides the margin panel, whatever WholeSaleBill holds.
        /// </summary>
        private void chbxWholeSaleBill_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            spMarginPercentage.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the negative-barcodes control in a modal window. If the user confirms, one new
        /// body line built from that control's header data is appended.
        /// </summary>
        private void btnNB_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            RetailNegativeBarcodesUC rncUC = new RetailNegativeBarcodesUC();
            var rscWindow = new ControlFactory.CustomWindow(rncUC, "Add", "Close", "Negative Barcodes Window");
            rscWindow.Width = 800;
            rscWindow.Height = 360;
            // ShowDialog blocks until the window closes, so OKClicked and rncUC._headerdata are
            // read only after the user has finished in the dialog.
            rscWindow.ShowDialog();

            if (rscWindow.OKClicked)
            {
                // The new line is constructed with _viewModel. Its product master data is then
                // fetched by the chosen product Id, and the classification, style, colour, size,
                // barcode and quantity are copied across field by field.
                RetailSalesInvoicesBodyData rsdata = new RetailSalesInvoicesBodyData(_viewModel);
                rsdata.Product.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(rncUC._headerdata.Product.Id.ToString());
                rsdata.ProductBrand = rncUC._headerdata.Brand;
                rsdata.ProductCategory = rncUC._headerdata.Category;
                rsdata.ProductSubCategory = rncUC._headerdata.SubCategory;
                rsdata.ProductType = rncUC._headerdata.Type;
                rsdata.ProductSubType = rncUC._headerdata.SubType;
                rsdata.ProductStyle = rncUC._headerdata.Style;
                rsdata.ProductVariant = rncUC._headerdata.Variant;
                rsdata.StyleNo = rncUC._headerdata.StyleNo;
                rsdata.Color = rncUC._headerdata.Color;
                rsdata.Size = rncUC._headerdata.Size;
                rsdata.Barcode = rncUC._headerdata.Barcode;
                rsdata.Qty = rncUC._headerdata.Qty;
                // Adding to _bodyDataSource is the only step that puts the line on the invoice; no
                // scheme is applied to it here.
                _viewModel._bodyDataSource.Add(rsdata);
            }
        }

        /// <summary>
        /// The combo's DataContext is the body line it sits in. Before the new scheme is evaluated,
        /// the line's gifts, applicable quantity, scheme discount rate and scheme discount are
        /// cleared, so no value from the previous scheme survives.
        /// </summary>
        private void comboScheme_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            RetailSalesInvoicesBodyData data = combo.DataContext as RetailSalesInvoicesBodyData;
            if (data != null)
            {
                data.GiftDataSource.Clear();
                data.ApplicableQty = 0;
                data.SchemeDiscRate = 0;
                data.SchemeDisc = 0;
                ApplyBodyWiseSchemesFunctionality(data);
            }
        }

        /// <summary>
        /// Fetches the selected scheme and, when it is a value-based body-wise scheme, sets the
        /// discount on this line and all related lines. It does nothing unless the line has a
        /// scheme and a product with ids above 0.
        /// </summary>
        private void ApplyBodyWiseSchemesFunctionality(RetailSalesInvoicesBodyData data)
        {
            if (data != null && data.Scheme != null && data.Scheme.Id > 0 && data.Product != null && data.Product.BaseData.Id > 0)
            {
                XElement idData = new XElement("Scheme", new XElement("SchemeData", new XAttribute("SchemeId", data.Scheme.Id)));
                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetSchemeInformation.ToString(), idData, TalleTor.LandevelEnums.TransType.RetailSales.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    var xel = XElement.Parse(result);
                    foreach (var schemeData in xel.Elements())
                    {
                        // A quantity-based scheme only has its SchemeType recorded here; no
                        // discount is computed on this path.
                        if (schemeData.Attribute("QtyBased") != null && schemeData.Attribute("QtyBased").Value == "1")
                        {
                            data.SchemeType = new PrivoLia.MstType((Int64)TalleTor.LandevelEnums.SchemeType.QtyBased, TalleTor.Constants.LoginUserSession.GetEnumDescription(TalleTor.LandevelEnums.SchemeType.QtyBased));
                        }
                        else if (schemeData.Attribute("ValueBased") != null && schemeData.Attribute("ValueBased").Value == "1")
                        {
                            // Value-based schemes without BodyWiseScheme = "1" get no SchemeType
                            // and no discount from this method.
                            if (schemeData.Attribute("BodyWiseScheme") != null && schemeData.Attribute("BodyWiseScheme").Value == "1")
                            {
                                data.SchemeType = new PrivoLia.MstType((Int64)TalleTor.LandevelEnums.SchemeType.BodyWiseScheme, TalleTor.Constants.LoginUserSession.GetEnumDescription(TalleTor.LandevelEnums.SchemeType.BodyWiseScheme));
                                // ApplicableCriteria chooses the grouping key: "Product", "Product
                                // Brand" or "Product Category". Any other value sets the
                                // SchemeType but applies nothing. Elements().Elements() takes the
                                // grandchildren of the scheme element as the rate rows.
                                if (schemeData.Attribute("ApplicableCriteria") != null && schemeData.Attribute("ApplicableCriteria").Value == "Product")
                                {
                                    // Order matters here: the first call stores the matching rate
                                    // rows on data.BodyWiseSchemeValuesList, and the second call
                                    // reads them.
                                    ProductWiseApplicableValueAndSchemeRate(schemeData.Elements().Elements().ToList(), data);
                                    ApplyWholeBodyWiseSchemeProductWise(data);
                                }
                                else if (schemeData.Attribute("ApplicableCriteria") != null && schemeData.Attribute("ApplicableCriteria").Value == "Product Brand")
                                {
                                    BrandWiseApplicableValueAndSchemeRate(schemeData.Elements().Elements().ToList(), data);
                                    ApplyWholeBodyWiseSchemeBrandWise(data);
                                }
                                else if (schemeData.Attribute("ApplicableCriteria") != null && schemeData.Attribute("ApplicableCriteria").Value == "Product Category")
                                {
                                    CategoryWiseApplicableValueAndSchemeRate(schemeData.Elements().Elements().ToList(), data);
                                    ApplyWholeBodyWiseSchemeCategoryWise(data);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks one discount tier from the total quantity of every line with the same category and
        /// scheme, then writes it to all those lines. If no such line is found, nothing changes.
        /// </summary>
        private void ApplyWholeBodyWiseSchemeCategoryWise(RetailSalesInvoicesBodyData data)
        {
            decimal aqty = new decimal();
            decimal dRate = new decimal();
            decimal dVal = new decimal();
            bool rateExists = false;
            // Lines are grouped by category id, counting only lines with this scheme chosen. Their
            // quantities are summed, so the tier depends on the whole invoice and not only on the
            // line that changed.
            var productItemsList = _viewModel._bodyDataSource.Where(x => x.ProductCategory.Id.Equals(data.ProductCategory.Id) && x.Scheme.Id > 0 && x.Scheme.Id == data.Scheme.Id).ToList();
            if (productItemsList != null && productItemsList.Count > 0)
            {
                var totQty = productItemsList.Sum(x => x.Qty);
                // With a total of 0 or less, the tier search is skipped and dRate and dVal stay 0,
                // so the loop below resets the matching lines' DiscRate and Disc to 0.
                if (totQty > 0)
                {
                    // Only rate rows from this line's BodyWiseSchemeValuesList are used, filtered
                    // to those whose MstId equals the scheme id. The same rows then decide the
                    // discount for every matching line.
                    var schemeRateBasedList = data.BodyWiseSchemeValuesList.Where(x => x.Attribute("MstId").Value.Equals(data.Scheme.Id.ToString())).ToList();
                    if (schemeRateBasedList != null && schemeRateBasedList.Count > 0)
                    {
                        // Sorting tiers from the largest ApplicableQty down makes the first
                        // qualifying tier the highest one reached. With tiers at 5 (rate 10) and
                        // 10 (rate 15), a total of 12 picks 15, a total of 7 picks 10, and a total
                        // of 3 picks none.
                        var rateBasedList = schemeRateBasedList.OrderByDescending(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value)).ToList();
                        if (rateBasedList != null && rateBasedList.Count > 0)
                        {
                            foreach (var item in rateBasedList)
                            {
                                if (totQty >= Convert.ToDecimal(item.Attribute("ApplicableQty").Value))
                                {
                                    aqty = Convert.ToDecimal(item.Attribute("ApplicableQty").Value);
                                    dRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                                    // A tier with DiscRate 0 or less is treated as a fixed
                                    // discount, and its DiscValue is used instead.
                                    if (dRate <= 0)
                                    {
                                        dVal = Convert.ToDecimal(item.Attribute("DiscValue").Value);
                                    }
                                    rateExists = true;
                                    break;
                                }
                            }
                        }
                    }
                    // If no tier is reached, all values fall back to 0, which removes any discount
                    // the lines held.
                    if (!rateExists)
                    {
                        aqty = 0;
                        dRate = 0;
                        dVal = 0;
                    }
                }

                //apply
                foreach (var item in _viewModel._bodyDataSource)
                {
                    // Same filter as the grouping query. Every body line must have non-null
                    // ProductCategory and Scheme, as both are dereferenced.
                    if (item.ProductCategory.Id.Equals(data.ProductCategory.Id) && item.Scheme.Id > 0 && item.Scheme.Id == data.Scheme.Id)
                    {
                        item.DiscRate = dRate;
                        // Disc is written only for fixed-value tiers. When a rate applies, only
                        // DiscRate is set and Disc is left as it was.
                        if (dRate <= 0)
                        {
                            item.Disc = dVal;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same tier selection and application as the category variant, but grouped by product
        /// master id (Product.BaseData.Id).
        /// </summary>
        private void ApplyWholeBodyWiseSchemeProductWise(RetailSalesInvoicesBodyData data)
        {
            decimal aqty = new decimal();
            decimal dRate = new decimal();
            decimal dVal = new decimal();
            bool rateExists = false;
            var productItemsList = _viewModel._bodyDataSource.Where(x => x.Product.BaseData.Id.Equals(data.Product.BaseData.Id) && x.Scheme.Id > 0 && x.Scheme.Id == data.Scheme.Id).ToList();
            if (productItemsList != null && productItemsList.Count > 0)
            {
                var totQty = productItemsList.Sum(x => x.Qty);
                if (totQty > 0)
                {
                    var schemeRateBasedList = data.BodyWiseSchemeValuesList.Where(x => x.Attribute("MstId").Value.Equals(data.Scheme.Id.ToString())).ToList();
                    if (schemeRateBasedList != null && schemeRateBasedList.Count > 0)
                    {
                        var rateBasedList = schemeRateBasedList.OrderByDescending(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value)).ToList();
                        if (rateBasedList != null && rateBasedList.Count > 0)
                        {
                            foreach (var item in rateBasedList)
                            {
                                // The first match in descending ApplicableQty order is the highest
                                // tier the combined quantity reaches; an equal quantity counts as
                                // reaching it.
                                if (totQty >= Convert.ToDecimal(item.Attribute("ApplicableQty").Value))
                                {
                                    aqty = Convert.ToDecimal(item.Attribute("ApplicableQty").Value);
                                    dRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                                    if (dRate <= 0)
                                    {
                                        dVal = Convert.ToDecimal(item.Attribute("DiscValue").Value);
                                    }
                                    rateExists = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!rateExists)
                    {
                        aqty = 0;
                        dRate = 0;
                        dVal = 0;
                    }
                }

                //apply
                foreach (var item in _viewModel._bodyDataSource)
                {
                    if (item.Product.BaseData.Id.Equals(data.Product.BaseData.Id) && item.Scheme.Id > 0 && item.Scheme.Id == data.Scheme.Id)
                    {
                        item.DiscRate = dRate;
                        if (dRate <= 0)
                        {
                            item.Disc = dVal;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same tier selection and application as the category variant, but grouped by
        /// ProductBrand.Id.
        /// </summary>
        private void ApplyWholeBodyWiseSchemeBrandWise(RetailSalesInvoicesBodyData data)
        {
            decimal aqty = new decimal();
            decimal dRate = new decimal();
            decimal dVal = new decimal();
            bool rateExists = false;
            var productItemsList = _viewModel._bodyDataSource.Where(x => x.ProductBrand.Id.Equals(data.ProductBrand.Id) && x.Scheme.Id > 0 && x.Scheme.Id == data.Scheme.Id).ToList();
            if (productItemsList != null && productItemsList.Count > 0)
            {
                var totQty = productItemsList.Sum(x => x.Qty);
                if (totQty > 0)
                {
                    var schemeRateBasedList = data.BodyWiseSchemeValuesList.Where(x => x.Attribute("MstId").Value.Equals(data.Scheme.Id.ToString())).ToList();
                    if (schemeRateBasedList != null && schemeRateBasedList.Count > 0)
                    {
                        var rateBasedList = schemeRateBasedList.OrderByDescending(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value)).ToList();
                        if (rateBasedList != null && rateBasedList.Count > 0)
                        {
                            foreach (var item in rateBasedList)
                            {
                                if (totQty >= Convert.ToDecimal(item.Attribute("ApplicableQty").Value))
                                {
                                    aqty = Convert.ToDecimal(item.Attribute("ApplicableQty").Value);
                                    dRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                                    if (dRate <= 0)
                                    {
                                        dVal = Convert.ToDecimal(item.Attribute("DiscValue").Value);
                                    }
                                    rateExists = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!rateExists)
                    {
                        aqty = 0;
                        dRate = 0;
                        dVal = 0;
                    }
                }

                //apply
                foreach (var item in _viewModel._bodyDataSource)
                {
                    if (item.ProductBrand.Id.Equals(data.ProductBrand.Id) && item.Scheme.Id > 0 && item.Scheme.Id == data.Scheme.Id)
                    {
                        item.DiscRate = dRate;
                        if (dRate <= 0)
                        {
                            item.Disc = dVal;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Chooses rate rows for the line's product. Rows whose ItemId equals the product id win,
        /// and only when none match are rows for the product's ParentId tried. The chosen list is
        /// stored on the line, and ApplyBodyWiseSchemeValue is called on it.
        /// </summary>
        private void ProductWiseApplicableValueAndSchemeRate(List<XElement> valueBasedList, RetailSalesInvoicesBodyData data)
        {
            if (valueBasedList != null && valueBasedList.Count > 0)
            {
                // ItemId is compared as text against Id.ToString(), so the attribute must hold the
                // id's plain digits to match. Rows without ItemId are skipped.
                var itemswithmstIdList = valueBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(data.Product.BaseData.Id.ToString())).ToList();
                if (itemswithmstIdList != null && itemswithmstIdList.Count > 0)
                {
                    data.BodyWiseSchemeValuesList = itemswithmstIdList;
                    data.ApplyBodyWiseSchemeValue();
                }
                else
                {
                    // If neither the id nor the parent id matches, the line keeps whatever
                    // BodyWiseSchemeValuesList it already had, and
                    // ApplyWholeBodyWiseSchemeProductWise works from that list.
                    var itemswithparentIdList = valueBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(data.Product.BaseData.ParentId.ToString())).ToList();
                    if (itemswithparentIdList != null && itemswithparentIdList.Count > 0)
                    {
                        data.BodyWiseSchemeValuesList = itemswithparentIdList;
                        data.ApplyBodyWiseSchemeValue();
                    }
                }
            }
        }

        /// <summary>
        /// Category counterpart of ProductWiseApplicableValueAndSchemeRate: it matches ItemId first
        /// against ProductCategory.Id and then against its ParentId.
        /// </summary>
        private void CategoryWiseApplicableValueAndSchemeRate(List<XElement> valueBasedList, RetailSalesInvoicesBodyData data)
        {
            if (valueBasedList != null && valueBasedList.Count > 0)
            {
                var catswithmstIdList = valueBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(data.ProductCategory.Id.ToString())).ToList();
                if (catswithmstIdList != null && catswithmstIdList.Count > 0)
                {
                    data.BodyWiseSchemeValuesList = catswithmstIdList;
                    data.ApplyBodyWiseSchemeValue();
                }
                else
                {
                    var catswithparentIdList = valueBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(data.ProductCategory.ParentId.ToString())).ToList();
                    if (catswithparentIdList != null && catswithparentIdList.Count > 0)
                    {
                        data.BodyWiseSchemeValuesList = catswithparentIdList;
                        data.ApplyBodyWiseSchemeValue();
                    }
                }
            }
        }

        /// <summary>
        /// Brand counterpart: it matches ItemId first against ProductBrand.Id and then against its
        /// ParentId.
        /// </summary>
        private void BrandWiseApplicableValueAndSchemeRate(List<XElement> valueBasedList, RetailSalesInvoicesBodyData data)
        {
            if (valueBasedList != null && valueBasedList.Count > 0)
            {
                var bndswithmstIdList = valueBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(data.ProductBrand.Id.ToString())).ToList();
                if (bndswithmstIdList != null && bndswithmstIdList.Count > 0)
                {
                    data.BodyWiseSchemeValuesList = bndswithmstIdList;
                    data.ApplyBodyWiseSchemeValue();
                }
                else
                {
                    var bndswithparentIdList = valueBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(data.ProductBrand.ParentId.ToString())).ToList();
                    if (bndswithparentIdList != null && bndswithparentIdList.Count > 0)
                    {
                        data.BodyWiseSchemeValuesList = bndswithparentIdList;
                        data.ApplyBodyWiseSchemeValue();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the detail window for the line's scheme. The choice depends on the SchemeType set
        /// by ApplyBodyWiseSchemesFunctionality, so SchemeType must be non-null once a scheme is
        /// chosen.
        /// </summary>
        private void btnScheme_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Button btn = sender as Button;
            RetailSalesInvoicesBodyData data = btn.DataContext as RetailSalesInvoicesBodyData;
            if (data != null && data.Scheme != null && data.Scheme.Id > 0)
            {
                // In edit mode the button does nothing for a line that has a scheme, and no
                // message is shown.
                if (!editMode)
                {
                    if (data.SchemeType.Id == Convert.ToInt64(TalleTor.LandevelEnums.SchemeType.QtyBased))
                    {
                        QtyBasedSchemeWindow(data);
                    }
                    else if (data.SchemeType.Id == Convert.ToInt64(TalleTor.LandevelEnums.SchemeType.BodyWiseScheme))
                    {
                        // Body-wise schemes open the value-based window; a SchemeType matching
                        // neither case opens nothing.
                        ValueBasedSchemeWindow(data);
                    }
                }
            }
            else
            {
                // Reached when the line has no scheme or its scheme id is 0 or less.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning,"please Select Scheme.");
            }
        }
    }
}
