/*
 * Handles key and text input for the article and loyalty-account lookup combos of an accounting
 * point-of-sale control, adds the entered article to the bill, and applies scheme and incentive
 * rules read from XML. The combo handlers pass each keystroke to the helper ch, giving it either a
 * configured group list or a single list from the view model. The Add button shows any qty-based
 * or value-based schemes for the product, adds the row and then updates the pole display.
 * ApplySchemesAndIncentivesOnDisc adds to the discount of the pending entry in
 * _viewModel._articlesData, while ApplySchemesAndIncentivesOnFreeQty adds free rows to
 * _viewModel._bodyDataSource. Both gate each scheme on ValidationForBranch unless its SelectAll
 * value is non-zero.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.Helpers;
using PrivoLia;
using System.Data;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using System.Windows.Threading;
using ZendaVan;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex.Helpers;
using System.Xml.Linq;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using Constants = TalleTor.Constants;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
namespace RalbeFen
{ 
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        #region Body Headers
        /// <summary>
        /// A non-null Tag marks the combo for group lookup, so the helper gets the list from
        /// tch.PrepareConfiguredGroupList and MasterType.Group. Otherwise it searches
        /// _viewModel.ItemsList as MasterType.Single.
        /// </summary>
        private void comboItems_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cmbo = sender as ComboBox;
            if (cmbo != null && cmbo.Tag != null)
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MpArticles, sender as ComboBox, e,
                    MasterType.Group, tch.PrepareConfiguredGroupList(cmbo));
            }
            else
            { ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MpArticles, sender as ComboBox, e, _viewModel.ItemsList, MasterType.Single); }
            // Return or Tab loads the units for the chosen product, after the helper has already
            // handled the key for the combo.
            if (e.Key.Equals(Key.Return) || e.Key.Equals(Key.Tab))
            {
                GetProductUnits(true);
            }
        }
        /// <summary>
        /// Typed text follows the same Tag rule as key presses: a group list when Tag is set,
        /// otherwise the view model's item list.
        /// </summary>
        private void comboItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cmbo = sender as ComboBox;
            if (cmbo != null && cmbo.Tag != null)
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MpArticles,
                    sender as ComboBox, e, MasterType.Group, tch.PrepareConfiguredGroupList(cmbo));
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MpArticles, sender as ComboBox, e, _viewModel.ItemsList, MasterType.Single);
            }
        }
        /// <summary>
        /// On Return or Tab, this may first push the selected product through the barcode scanning
        /// path, then moves focus to the next usable input field.
        /// </summary>
        private void comboItems_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                #region-Schemes-On Product Selection
                if (Constants.LoginUserOptions.EnableSM)
                {
                // Nothing is scanned when no product is chosen or its Id is not above zero.
                if (_viewModel._articlesData.Product != null && _viewModel._articlesData.Product.Id > 0)
                {
                    // The base-unit data is loaded by product Id only for its IsSerialNoProduct
                    // flag, which bvh uses to decide whether barcode validation passes.
                    var p = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);
                    if (_viewModel.bvh.ValidationForAllBarcodeTypes(p.IsSerialNoProduct))
                    {
                        // abh builds a string from the product, header storage bin and the items
                        // and branch combos, and BarcodeScaning consumes that string.
                        var tStr = abh.ProductDataAddedtoBody(_viewModel._articlesData.Product, _viewModel._headerData.StorageBin, comboItems, comboBranch);
                        BarcodeScaning(tStr);
                    }
                }
                }
                #endregion-End of Schemes-On Product Selection             

                // A field is chosen only when it is enabled and its panel is Visible, checked in
                // the order color, size, qty, rate, disc rate, disc, with btnAdd as the fallback.
                // Text boxes also get SelectAll so typing replaces the value. Example: color and
                // size panels hidden and txtQty enabled puts focus in txtQty with its text
                // selected.
                if (comboColor.IsEnabled && spColor.Visibility == Visibility.Visible)
                {
                    comboColor.Focus();
                }
                else if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus(); txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus(); txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus(); txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus(); txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        /// <summary>
        /// CustomCombo LoyalityAccount PreviewTextInput
        /// </summary>
        /// <param name="sender">comboLoyalityAccount</param>
        /// <param name="e">event arguments as TextInput</param>
        private void comboLoyalityAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A null sender does nothing. Without a Tag, the lookup uses LoyalityAccountList and
            // also passes the header branch.
            ComboBox cmbo = sender as ComboBox;
            if (cmbo != null)
            {
                if (cmbo.Tag != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().AccountsGroup, cmbo, e,
                        MasterType.Group, tch.PrepareConfiguredGroupList(cmbo));
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.Single, _viewModel._headerData.Branch);
                }
            }

        }
        /// <summary>
        /// CustomCombo LoyalityAccount PreviewKeyDown
        /// </summary>
        /// <param name="sender">comboLoyalityAccount</param>
        /// <param name="e">event arguments as KeyDown</param>
        private void comboLoyalityAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling mirrors the text-input handler above: a group list when Tag is set,
            // otherwise the loyalty list together with the header branch.
            ComboBox cmbo = sender as ComboBox;
            if (cmbo != null)
            {
                if (cmbo.Tag != null)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, cmbo, e,
                        MasterType.Group, tch.PrepareConfiguredGroupList(cmbo));
                }
                else
                {
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.Single, _viewModel._headerData.Branch);
                }
            }

        }
        /// <summary>
        /// Focus goes to the narration box as soon as it loads. A sender that is not a TextBox is
        /// ignored.
        /// </summary>
        private void txtNarration1_Loaded(object sender, RoutedEventArgs e)//added in v454
        {
            var txtBox = sender as TextBox;
            if (txtBox != null)
            {
                txtBox.Focus();
            }
        }

        /// <summary>
        /// The handler expects its sender to be a CustomButton and gives it focus on load.
        /// </summary>
        private void chbxChangeSaleRate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CustomButton).Focus();
        }




        #endregion
        /// <summary>
        /// The scheme dialog comes first, then the row is added by one of two paths, and last the
        /// grid's current row is sent to the pole display.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            #region Schemes on item on header Level
            if (Constants.LoginUserOptions.EnableSchemes)
            {
                // Schemes are looked up only when both the header branch and the chosen product
                // are set with Ids above zero.
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._articlesData.Product != null && _viewModel._articlesData.Product.Id > 0)
                {
                    // The two scheme type names are passed to AvailableSchemesonProductUC together
                    // with the branch Id, the header date and the product.
                    List<string> schemeTypeList = new List<string>();
                    schemeTypeList.Add("QtyBased");
                    schemeTypeList.Add("ValueBased");
                    var availableSch = new AvailableSchemesonProductUC(_viewModel._headerData.Branch.Id, _viewModel._headerData.Date, _viewModel._articlesData.Product, schemeTypeList);
                    // Building the control does not show it. The dialog opens modally only when it
                    // found at least one scheme.
                    if (availableSch._availableSchemesDataSource != null && availableSch._availableSchemesDataSource.Count > 0)
                    {
                        availableSch.cwin.ShowDialog();
                    }
                }
            }
            #endregion
            // The option chooses between the barcode-based add and AddingProductsDataToBody(true).
            if (Constants.LoginUserOptions.AllowBarcodesInAccountingSales)
                AddingSMBarcodeProductsDataToBody();
            else
            AddingProductsDataToBody(true);

            // The current cell's item is read after the add. If it is not an
            // AccountingPOSBodyData, the as-cast passes null to POSPoleDisplayProcess.
            AccountingPOSBodyData posBodyData = dgBody.CurrentCell.Item as AccountingPOSBodyData;
            POSPoleDisplayProcess(2, posBodyData);
        }

        #region Schemes on Inward
        /// <summary>
        /// Parses schemeIncData on each call; a null or empty string does nothing. Each child of
        /// the root is one scheme, and its Header and Body nodes sit two levels below it. A Body is
        /// applied only if the Header before it in document order set isValid, so a Body that comes
        /// first is skipped. Matching Body rows add to _articlesData.Disc; nothing is returned.
        /// </summary>
        private void ApplySchemesAndIncentivesOnDisc()
        {
            if (!string.IsNullOrEmpty(this.schemeIncData))
            {
                XElement tXele = XElement.Parse(this.schemeIncData);
                if (tXele != null && tXele.HasElements)
                {
                    foreach (XElement upWiseXele in tXele.Elements())
                    {
                        // selectAll and isValid are reset for each scheme, so one scheme's branch
                        // result never carries into the next.
                        int selectAll = 0;
                        bool isValid = false;
                        // Elements().Elements() flattens the grandchildren, which is where the
                        // Header and Body nodes are found.
                        foreach (XElement singleXele in upWiseXele.Elements().Elements())
                        {
                            if (singleXele.Name.ToString() == "Header")
                            {
                                foreach (XElement headerXele in singleXele.Elements())
                                {
                                    // Each child of Header overwrites selectAll and isValid, so
                                    // the last child decides whether the Body applies.
                                    selectAll = Convert.ToInt32(headerXele.Attribute("SelectAll").Value);
                                    if (selectAll == 0)
                                    {
                                        isValid = ValidationForBranch(headerXele);
                                    }
                                    else
                                    {
                                        isValid = true;
                                    }
                                }
                            }
                            else if (singleXele.Name.ToString() == "Body")
                            {
                                if (isValid)
                                {
                                    foreach (XElement ixele in singleXele.Elements())
                                    {
                                        decimal schemeQty = 0;
                                        // Rows lacking any of ProductId, Qty, DiscRate or
                                        // DiscAmount are skipped.
                                        if (ixele.Attribute("ProductId") != null && ixele.Attribute("Qty") != null
                                            && ixele.Attribute("DiscRate") != null && ixele.Attribute("DiscAmount") != null)
                                        {
                                            // A row applies when its ProductId equals the entry's
                                            // product Id or that product's ParentId.
                                            if (_viewModel._articlesData.Product.Id.Equals(Convert.ToInt64(ixele.Attribute("ProductId").Value))
                                                || _viewModel._articlesData.Product.ParentId.Equals(Convert.ToInt64(ixele.Attribute("ProductId").Value)))
                                            {
                                                schemeQty = Convert.ToDecimal(ixele.Attribute("Qty").Value);

                                                // Bill rows matching the entry on product, unit,
                                                // barcode (ignoring case), color, size, rate and
                                                // disc rate are found here. Their quantities count
                                                // toward the scheme threshold together with the
                                                // entry's own qty.
                                                List<AccountingPOSBodyData> rmBodyData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._articlesData.Product.Id)
                                                    && x.Unit.Id.Equals(_viewModel._articlesData.Unit.Id)
                                                    && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower())
                                                    && x.Color.Id.Equals(_viewModel._articlesData.Color.Id)
                                                    && x.Size.Id.Equals(_viewModel._articlesData.Size.Id)
                                                    && x.Rate.Equals(_viewModel._articlesData.Rate)
                                                    && x.DiscRate.Equals(_viewModel._articlesData.DiscRate)).ToList();

                                                decimal ExistedQty = 0;
                                                if (rmBodyData != null && rmBodyData.Count > 0)
                                                    ExistedQty = rmBodyData.Sum(x => x.Qty);


                                                // Example: entry qty 2 plus 3 already in the bill
                                                // gives 5, which meets a scheme Qty of 4. With a
                                                // total of 3 the row is skipped.
                                                if ((_viewModel._articlesData.Qty + ExistedQty) >= schemeQty)
                                                {
                                                    decimal MinQty = _viewModel._articlesData.Qty + ExistedQty;

                                                    // A positive DiscRate selects a percentage discount.
                                                    // Otherwise the fixed DiscAmount is used.
                                                    if (Convert.ToDecimal(ixele.Attribute("DiscRate").Value) > 0)
                                                    {
                                                        int multipleValue = 0;
                                                        // Only whole blocks count. The quotient is formatted
                                                        // with the invariant culture, so '.' splits off the
                                                        // fraction. Example: MinQty 5 and scheme Qty 2 give
                                                        // "2.5", so the multiple is 2 and Qty is 4. At rate
                                                        // 50 and DiscRate 10, that adds 4*50*10/100 = 20,
                                                        // rounded to 2 places.
                                                        string[] value = (MinQty / schemeQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                        if (value != null && value.Count() > 0)
                                                        {
                                                            Int32.TryParse(value[0], out multipleValue);
                                                        }
                                                        decimal Qty = multipleValue * schemeQty;

                                                        // IsScheInc is true only for the single Disc
                                                        // assignment that follows and is cleared right after
                                                        // it.
                                                        this._viewModel._articlesData.IsScheInc = true;
                                                        this._viewModel._articlesData.Disc = this._viewModel._articlesData.Disc + Math.Round((Qty * this._viewModel._articlesData.Rate * Convert.ToDecimal(ixele.Attribute("DiscRate").Value) / 100), 2);
                                                        this._viewModel._articlesData.IsScheInc = false;
                                                    }
                                                    else
                                                    {
                                                        // As in the percentage branch, only whole blocks
                                                        // count. DiscAmount 10 with MinQty 7 and scheme
                                                        // Qty 3 adds 20.
                                                        decimal multipleValue = Math.Truncate(MinQty / schemeQty);
                                                        this._viewModel._articlesData.Disc = this._viewModel._articlesData.Disc + Convert.ToDecimal(ixele.Attribute("DiscAmount").Value) * multipleValue;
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
        }

        /// <summary>
        /// Runs only when rowAdded is true, the bill has rows and sciFreeProXele is non-empty. For
        /// each scheme, HeaderData sets the branch result and BodyData is matched to lastProduct.
        /// Matching BodyData nodes whose paid quantity is reached are collected and shown in a
        /// dialog. Gifts the user picks are merged into or appended to the bill as free rows.
        /// </summary>
        private void ApplySchemesAndIncentivesOnFreeQty(PrivoLia.CommonMstData lastProduct, bool rowAdded)
        {
            if (sciFreeProXele != null && sciFreeProXele.Count > 0)
            {
                List<XElement> giftSchemeLS = new List<XElement>();
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (rowAdded)
                    {
                        foreach (XElement upWiseXele in sciFreeProXele.Elements())
                        {
                            int selectAll = 0;
                            bool isValid = false;
                            foreach (XElement singleXele in upWiseXele.Elements().Elements())
                            {
                                if (singleXele.Name.ToString() == "HeaderData")
                                {
                                    // Unlike the discount path, SelectAll is read from HeaderData
                                    // itself, and HeaderData is the node passed to
                                    // ValidationForBranch.
                                    selectAll = Convert.ToInt32(singleXele.Attribute("SelectAll").Value);
                                    if (selectAll == 0)
                                    {
                                        isValid = ValidationForBranch(singleXele);
                                    }
                                    else
                                    {
                                        isValid = true;
                                    }
                                }
                                else if (singleXele.Name.ToString() == "BodyData")
                                {
                                    if (isValid)
                                    {
                                        // BodyData matches when its ProductId equals lastProduct's
                                        // Id or its ParentId.
                                        if (lastProduct.Id.Equals(Convert.ToInt64(singleXele.Attribute("ProductId").Value))
                                            || lastProduct.ParentId.Equals(Convert.ToInt64(singleXele.Attribute("ProductId").Value)))
                                        {
                                            foreach (var sxele in singleXele.Elements())
                                            {
                                                if (sxele != null && sxele.HasElements)
                                                {
                                                    if (sxele.Name.ToString() == "FreeProduct")
                                                    {
                                                        // The quantity already in the bill is summed over
                                                        // every paid row (free rows, FreeQtyGiven, are left
                                                        // out) with lastProduct's own Id, whatever its
                                                        // unit, color, size or rate. Rows for the parent
                                                        // product are not counted here.
                                                        var existedProduct = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(lastProduct.Id) && !x.FreeQtyGiven).Sum(x => x.Qty);
                                                        // The threshold is the Qty on BodyData, not on
                                                        // FreeProduct. Example: paid rows of 2 and 2 give 4,
                                                        // which meets Qty 3.
                                                        if (existedProduct >= Convert.ToDecimal(singleXele.Attribute("Qty").Value))
                                                        {
                                                            // The whole BodyData node is collected, once for
                                                            // each FreeProduct child that qualifies, so it can
                                                            // appear more than once.
                                                            giftSchemeLS.Add(singleXele);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (giftSchemeLS != null && giftSchemeLS.Count > 0)
                        {
                            // The dialog gets the view model, the collected nodes and lastProduct.
                            // The barcode box is focused before the modal ShowDialog, and results
                            // are used only when validClick is set.
                            var cwin = new AccPOSSCIFreeProductUC(_viewModel, giftSchemeLS,lastProduct);
                            cwin.txtBarcode.Focus();
                            cwin.cwin.ShowDialog();
                            if (cwin.validClick)
                            {
                                foreach (AccountingGiftProductsBodyData gfData in cwin._giftDataSource)
                                {
                                    // Only gifts with Select equal to 1 and a product Id above
                                    // zero are applied.
                                    if (gfData.Select == 1 && gfData.Product.Id > 0)
                                    {
                                        List<AccountingPOSBodyData> rmBodyData = new List<AccountingPOSBodyData>();
                                        // The filter requires FreeQtyGiven, so a gift only ever
                                        // merges into an earlier free row with the same product,
                                        // unit, barcode (ignoring case), color, size and rate. It
                                        // never merges into a paid row.
                                        rmBodyData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(gfData.Product.Id)
                                            && x.Unit.Id.Equals(gfData.Unit.Id)
                                            && x.Barcode.ToLower().Equals(gfData.Barcode.ToLower())
                                            && x.Color.Id.Equals(gfData.Color.Id)
                                            && x.Size.Id.Equals(gfData.Size.Id)
                                            && x.Rate.Equals(gfData.Rate)
                                            && x.FreeQtyGiven).ToList();

                                        if (rmBodyData != null && rmBodyData.Count > 0)
                                        {
                                            rmBodyData[0].Qty = rmBodyData[0].Qty + gfData.Qty;
                                        }
                                        else
                                        {
                                            // A new free row copies the gift's attributes, takes
                                            // the header sales account, and is marked DiscRate 100
                                            // with FreeQtyGiven true.
                                            AccountingPOSBodyData posBodyData = new AccountingPOSBodyData(_viewModel);
                                            posBodyData.Barcode = gfData.Barcode;
                                            posBodyData.Product = gfData.Product;
                                            posBodyData.Unit = gfData.Unit;
                                            posBodyData.Qty = gfData.Qty;
                                            posBodyData.Brand = gfData.Brand;
                                            posBodyData.Category = gfData.Category;
                                            posBodyData.SubCategory = gfData.SubCategory;
                                            posBodyData.ConsignmentNo = gfData.ConsignmentNo;                                        
                                            posBodyData.PartNo2 = gfData.PartNo2;
                                            posBodyData.Color = gfData.Color;
                                            posBodyData.Size = gfData.Size;
                                            posBodyData.Type = gfData.Type;
                                            posBodyData.SubType = gfData.SubType;
                                            posBodyData.Style = gfData.Style;
                                            posBodyData.Variant = gfData.Variant;
                                            posBodyData.SalesAccount = _viewModel._headerData.SalesAccount;
                                            posBodyData.Rate = gfData.Rate;
                                            posBodyData.DiscRate = 100;
                                            posBodyData.PRate = gfData.PRate;
                                            posBodyData.MRP = gfData.MRP;
                                            posBodyData.SalesRate = gfData.SalesRate;
                                            posBodyData.MarginPercentage = gfData.MarginPercentage;
                                            posBodyData.SaleDiscPercentage = gfData.SaleDiscPercentage;
                                            posBodyData.RatioWithVAT = gfData.RatioWithVAT;
                                            posBodyData.RatioWithoutVAT = gfData.RatioWithoutVAT;
                                            posBodyData.ExpiryDate = Convert.ToDateTime(gfData.ExpiryDate);
                                            posBodyData.Currency = gfData.Currency;
                                            posBodyData.ExchangeRate = gfData.ExchangeRate;
                                            posBodyData.FreeQtyGiven = true;
                                            _viewModel._bodyDataSource.Add(posBodyData);
                                            // The row's index is looked up after Add so that this
                                            // new row is the one set to non-editable.
                                            SetSchemeProductsInBodyToNonEditableMode(_viewModel._bodyDataSource.IndexOf(posBodyData));
                                        }
                                    }
                                }
                                // Totals are recalculated once, after all chosen gifts are
                                // applied, and only when the dialog was confirmed.
                                _viewModel.UpdateSummaryData();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as a grandchild's BranchId equals the header branch Id. With no
        /// match, including no elements at all, it returns false.
        /// </summary>
        private bool ValidationForBranch(XElement headerXele)
        {
            bool v = false;
            foreach (XElement i in headerXele.Elements().Elements())
            {
                if (_viewModel._headerData.Branch.Id.Equals(Convert.ToInt64(i.Attribute("BranchId").Value)))
                {
                    return true;
                }
                else
                {
                    v = false;
                }
            }
            return v;
        }
        #endregion
    

        /// <summary>
        /// Key-up on the article combo goes to the shared helper without any master type or list.
        /// </summary>
        private void comboArticle_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Key-up on the loyalty combo is handled by the same helper call as the article combo.
        /// </summary>
        private void comboLoyalityAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Key-up on the coupon combo is handled by the same helper call as well.
        /// </summary>
        private void comboCouponAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
