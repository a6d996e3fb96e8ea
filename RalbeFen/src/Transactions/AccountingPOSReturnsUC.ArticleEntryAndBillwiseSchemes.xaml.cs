/*
 * Code-behind for the article-entry and bill-wise-scheme parts of a point-of-sale returns screen.
 * Header changes flow into the view model: a new sales account is copied onto every body row. A
 * chosen scheme is looked up through a stored procedure that returns XML, and the bill discount is
 * recalculated; clearing the scheme zeroes the discount instead. Picking an article reloads its
 * units, default unit and photo. Enter-key handlers move focus through the visible, enabled entry
 * fields toward the Add button, which validates the row, hands it to the view model and resets it
 * for the next item. All handlers share _viewModel and the helper fields below, which they use
 * without null checks, so these must be set before any event fires.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;


namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for AccountingPOSReturnsUC.xaml
    /// </summary>
    public partial class AccountingPOSReturnsUC : UserControl, ITransaction 
    {
        /// <summary>
        /// Holds the header, article-entry, body and summary data that every handler here reads and
        /// writes.
        /// </summary>
        AccountingPOSViewModel _viewModel;
        ConfigurationHelper ch;
        /// <summary>
        /// Used here for the stored-procedure calls that return scheme XML as a string.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Used here to build the configured group list passed to the party, sales-account and
        /// cash-account lookups.
        /// </summary>
        TransCommonHelper tch;
        /// <summary>
        /// Used here to show the warning messages raised by AddingProductsDataToBody.
        /// </summary>
        GarlaRex.MSGHelper msh;
        /// <summary>
        /// Resets the round-off account from the login session on every change. Only when a real
        /// account (Id greater than 0) is selected is that same account object assigned to every
        /// body row, so all lines post to it. Clearing the combo leaves the existing rows' accounts
        /// as they were.
        /// </summary>
        private void comboSalesAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if(_viewModel._headerData.SalesAccount != null && _viewModel._headerData.SalesAccount.Id > 0)
            {
                foreach(AccountingPOSBodyData obj in _viewModel._bodyDataSource)
                {
                    obj.SalesAccount = _viewModel._headerData.SalesAccount;
                }
            }
        }
        /// <summary>
        /// Returns the bill-wise schemes for the header's branch and date. The result is an empty
        /// list, never null, when no branch with Id greater than 0 is selected, when the database
        /// returns null or empty text, or when the returned root has no child elements.
        /// </summary>
        private List<CommonMstData> GetApplicableBillwiseSchemes()
        {
            List<CommonMstData> ret = new List<CommonMstData>();

            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                // Request shape is <Scheme><SchemeData Date="..." BranchId="..."/></Scheme>, using
                // the header's string form of the date.
                XElement root = new XElement("Scheme",
                    new XElement("SchemeData",
                        new XAttribute("Date", _viewModel._headerData.DateAsString),
                        new XAttribute("BranchId", _viewModel._headerData.Branch.Id)));

                // The procedure name and the transaction type (BillwiseOpt) are passed as enum
                // names, not numbers.
                string rXml = dch.GetResultFromDataBase(SPName.GetScheme.ToString(), root, TransType.BillwiseOpt.ToString());

                if (!string.IsNullOrEmpty(rXml))
                {
                    XElement rRoot = XElement.Parse(rXml);
                    if (rRoot != null && rRoot.HasElements)
                    {
                        // Each child of the result root becomes one entry. MstId, Name, TypeId,
                        // TypeName, Code, Description, Inactive, ParentId and GroupId are read
                        // through .Value with no null check, so a row lacking any of them throws
                        // NullReferenceException, and non-numeric text in a numeric one throws
                        // FormatException. RoleId alone is optional and keeps its default when
                        // absent.
                        foreach (XElement scheme in rRoot.Elements())
                        {
                            CommonMstData obj = new CommonMstData();
                            obj.Id = Convert.ToInt64(scheme.Attribute("MstId").Value);
                            obj.Name = scheme.Attribute("Name").Value;
                            obj.TypeId = Convert.ToInt32(scheme.Attribute("TypeId").Value);
                            obj.TypeName = scheme.Attribute("TypeName").Value;
                            obj.Code = scheme.Attribute("Code").Value;
                            obj.Description = scheme.Attribute("Description").Value;
                            obj.Inactive = Convert.ToInt32(scheme.Attribute("Inactive").Value);
                            obj.ParentId = Convert.ToInt64(scheme.Attribute("ParentId").Value);
                            obj.GroupId = Convert.ToInt32(scheme.Attribute("GroupId").Value);
                            if (scheme.Attribute("RoleId") != null)
                                obj.RoleId = Convert.ToInt32(scheme.Attribute("RoleId").Value);
                            ret.Add(obj);
                        }
                    }
                }
            }
            
            return ret;
        }
        /// <summary>
        /// Runs when the article combo's selection changes. With no product selected, only the
        /// photo is cleared; the unit list and description are left as they were.
        /// </summary>
        private void comboArticle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._articlesData.Product != null)
            {
                // Cleared first so units of the previously chosen product do not remain in the
                // list.
                _viewModel.UnitList.Clear();
                _viewModel._articlesData.Description = _viewModel._articlesData.Product.Description;
                MstBaseUnitData _baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);
                // The base unit always comes first, followed by any alternative units in the order
                // returned; for example, base Piece with alternatives Box and Dozen gives [Piece,
                // Box, Dozen].
                _viewModel.UnitList.Add(_baseUnitData.BaseUnit);

                List<ItemAlternativeUnitsData> _altunitdetails = new MasterPropertiesHelper().GetMstAlternativeUnitsDataListByGivenId(_viewModel._articlesData.Product.Id);

                if (_altunitdetails != null && _altunitdetails.Count > 0)
                {
                    foreach (ItemAlternativeUnitsData _altunit in _altunitdetails)
                    {
                        _viewModel.UnitList.Add(_altunit.AlternativeUnit);
                    }
                }
                // Setting ItemsSource to null and then back to the same list makes the combo
                // re-read it, since assigning the instance it already holds would not count as a
                // change.
                comboUnit.ItemsSource = null;
                comboUnit.ItemsSource = _viewModel.UnitList;

                // Default unit rule: the product's preferred sales unit when its Id is greater
                // than 0, otherwise the base unit. For example, a product with no sales preference
                // (SalesUnit Id 0) starts on its base unit.
                ItemPreferencesData _preferencesdata = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(_viewModel._articlesData.Product.Id);

                if (_preferencesdata.SalesUnit.Id > 0)
                {
                    _viewModel._articlesData.Unit = _preferencesdata.SalesUnit;
                }
                else
                {
                    _viewModel._articlesData.Unit = _baseUnitData.BaseUnit;
                }

                // The photo is shown only when the stored path is non-empty and the file exists on
                // disk. Every other case assigns an empty BitmapImage, so the previous product's
                // picture never stays on screen.
                string ImagePath = new MasterPropertiesHelper().GetMstPhotoDataByGivenId(_viewModel._articlesData.Product.Id);
                if (!string.IsNullOrEmpty(ImagePath))
                {
                    if (File.Exists(ImagePath))
                    {
                        BitmapImage MyImage = new BitmapImage(new Uri(ImagePath));
                        imgImage.Source = MyImage;
                    }
                    else
                    {
                        imgImage.Source = new BitmapImage();
                    }
                }
                else
                {
                    imgImage.Source = new BitmapImage();
                }
            }
            else
            {
                imgImage.Source = new BitmapImage();
            }
        }
        /// <summary>
        /// Only a scheme with Id greater than 0 loads its rules and recomputes the rate. Any other
        /// selection zeroes the rate, the applicable value and the discount amount together, so a
        /// cleared scheme leaves no bill discount behind.
        /// </summary>
        private void comboBillwiseScheme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(_viewModel._headerData.Scheme != null && _viewModel._headerData.Scheme.Id > 0)
            {
                ApplyDiscountBasedonScheme();
                // Recalculated here as well because ApplyDiscountBasedonScheme recalculates only
                // when its result holds qualifying elements; this call also covers an empty
                // result, using whatever list the view model still holds.
                _viewModel._summaryData.CalculateBillWiseDiscRateBasedonApplicableValue();
            }
            else
            {
                _viewModel._summaryData.BillDiscRate = decimal.Zero;
                _viewModel._summaryData.BillwiseSchemeApplicableValue = decimal.Zero;
                _viewModel._summaryData.BillDisc = decimal.Zero;
            }
        }
        /// <summary>
        /// Looks up the selected scheme's details by SchemeId with the GetBillwiseScheme
        /// transaction type and stores its rule elements on the view model. The precondition is a
        /// non-null header scheme, which comboBillwiseScheme_SelectionChanged checks first.
        /// </summary>
        private void ApplyDiscountBasedonScheme()
        {
            List<string> obList = new List<string>();
            XElement root = new XElement("Scheme",
                            new XElement("SchemeData",
                                new XAttribute("SchemeId", _viewModel._headerData.Scheme.Id)));

            string rXml = dch.GetResultFromDataBase(SPName.GetScheme.ToString(), root, TransType.GetBillwiseScheme.ToString());

            // On a null or empty result, ResultBillwiseApplicableSchemeList is not touched, so the
            // list from the previously chosen scheme stays in place.
            if (!string.IsNullOrEmpty(rXml))
            {
                XElement rRoot = XElement.Parse(rXml);
                // Walks two levels below the result root. For each element there that has
                // children, the list is replaced by the elements two levels further down. Given
                // root > A > B > C > D, the list becomes B's D elements. When several such
                // elements qualify, the last one processed wins.
                foreach (XElement schemes in rRoot.Elements().Elements())
                {
                    if (schemes != null && schemes.HasElements)
                    {
                        _viewModel.ResultBillwiseApplicableSchemeList = new List<XElement>();
                        _viewModel.ResultBillwiseApplicableSchemeList = schemes.Elements().Elements().ToList();
                        _viewModel._summaryData.CalculateBillWiseDiscRateBasedonApplicableValue();
                    }
                }
            }
        }
        /// <summary>
        /// Enter from the article combo moves to the first field, in the order below, whose control
        /// is enabled and whose wrapping panel is visible; if none qualifies, focus goes to Add.
        /// Text boxes also get SelectAll, so typing replaces the old value.
        /// </summary>
        private void comboArticle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (comboColor.IsEnabled && spColor.Visibility == Visibility.Visible)
                {
                    comboColor.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        /// <summary>
        /// Enter from color: size, quantity, rate, disc rate, disc, then Add, with the same
        /// enabled-and-visible test.
        /// </summary>
        private void comboColor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        /// <summary>
        /// Enter from size: quantity, rate, disc rate, disc, then Add.
        /// </summary>
        private void comboSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        /// <summary>
        /// Enter from quantity: rate, disc rate, disc, then Add.
        /// </summary>
        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        /// <summary>
        /// Enter from rate: disc rate, disc, then Add.
        /// </summary>
        private void txtRate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        /// <summary>
        /// Enter from disc rate: disc if available, otherwise Add.
        /// </summary>
        private void txtDiscRate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        /// <summary>
        /// Disc is the last entry field, so Enter here always moves focus to Add.
        /// </summary>
        private void txtDisc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnAdd.Focus();
            }
        }
       
        /// <summary>
        /// Tab from remarks returns to the start of entry: the barcode box, with its text selected,
        /// when its panel is visible, otherwise the article combo. Only the panel's visibility is
        /// tested here, not whether the box is enabled.
        /// </summary>
        private void txtRemarks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
                    
            }
        }
        /// <summary>
        /// Enter from unit: color, size, quantity, rate, disc rate, disc, then Add, with the same
        /// enabled-and-visible test.
        /// </summary>
        private void comboUnit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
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
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus();
                    txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The header panel and body grid are passed along with the sender so the shared
                // routine can choose the next header control.
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }
        /// <summary>
        /// Only Enter starts adding the scanned no-sale barcode; other keys are left to the box.
        /// </summary>
        private void txtNSBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcessForNoSaleProducts();
            }
        }
        /// <summary>
        /// Enter from executive: barcode (focus only, no selection), then article, then Add.
        /// </summary>
        private void comboExecutive_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtBarcode.IsEnabled && spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                }
                else if (comboArticle.IsEnabled && spArticle.Visibility == Visibility.Visible)
                {
                    comboArticle.Focus();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
       
        private void comboArticle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Type-ahead for articles searches the view model's WSProductList; branch type-ahead
            // below searches BranchList.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Article, sender as ComboBox, e, _viewModel.WSProductList, MasterType.MasterArticle, 0);
        }
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.MasterBranch);
        }
        /// <summary>
        /// The typed Enter character "\r" is ignored, so Enter never reaches the search. A ComboBox
        /// sender goes to the group-based lookup for party accounts, using the group list built
        /// from that combo.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text != "\r")
            {
                ComboBox objCombo = sender as ComboBox;
                if (objCombo != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().PartiesGroup, objCombo, e, MasterType.MasterParties, tch.PrepareConfiguredGroupList(objCombo));

                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.MasterAccounts, _viewModel._headerData.Branch);
                }
            }
        }
        /// <summary>
        /// Same pattern as the party combo, using the sales-accounts group.
        /// </summary>
        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            if (e.Text != "\r")
            {
                ComboBox objCombo = sender as ComboBox;
                if (objCombo != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().SalesAccountsGroup, objCombo, e, MasterType.MasterParties, tch.PrepareConfiguredGroupList(objCombo));

                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.SalesAccountList, MasterType.MasterAccounts, _viewModel._headerData.Branch);
                }
            }
        }
                               
        /// <summary>
        /// Same pattern as the party combo, using the cash-accounts group.
        /// </summary>
        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text != "\r")
            {
                ComboBox objCombo = sender as ComboBox;
                if (objCombo != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().CashAccountsGroup, objCombo, e, MasterType.MasterParties, tch.PrepareConfiguredGroupList(objCombo));

                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.MasterAccounts, _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// A combo with a non-null Tag uses the group-based key handler with its configured group
        /// list. A combo whose Tag is null uses the list-based handler, filtered by the header
        /// branch. A sender that is not a ComboBox is ignored.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox objCombo = sender as ComboBox;
            if (objCombo != null)
            {
                if (objCombo.Tag != null)
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroup, objCombo, e, MasterType.MasterParties, tch.PrepareConfiguredGroupList(objCombo));
                else
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.MasterAccounts, _viewModel._headerData.Branch);
            }
        }
        /// <summary>
        /// Same Tag-based choice as the party combo, for sales accounts.
        /// </summary>
        private void comboSalesAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox objCombo = sender as ComboBox;
            if (objCombo != null)
            {
                if (objCombo.Tag != null)
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, objCombo, e, MasterType.MasterParties, tch.PrepareConfiguredGroupList(objCombo));
                else
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.SalesAccountList, MasterType.MasterAccounts, _viewModel._headerData.Branch);
            }
        }
       
        /// <summary>
        /// Key handling for articles uses WSProductList; branch key handling below uses BranchList.
        /// </summary>
        private void comboArticle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Article, sender as ComboBox, e, _viewModel.WSProductList, MasterType.MasterArticle, 0);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.MasterAccounts, 0);
        }
        /// <summary>
        /// Same Tag-based choice as the party combo, for cash accounts.
        /// </summary>
        private void comboCashAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox objCombo = sender as ComboBox;
            if (objCombo != null)
            {
                if (objCombo.Tag != null)
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().CashAccountsGroup, objCombo, e, MasterType.MasterParties, tch.PrepareConfiguredGroupList(objCombo));
                else
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.MasterAccounts, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Key-up events of the article, party, sales-account and cash-account combos all go to the
        /// same helper with only the combo and key data.
        /// </summary>
        private void comboArticle_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
      
        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Adds the entry row first. Then, when the discount-structure option is on, it
        /// recalculates the discount rate of every body row, not just the new one, so existing
        /// lines also reflect the changed body.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddingProductsDataToBody(true);
            if (LoginUserOptions.EnableDiscStructureInSales)
            {
                foreach (AccountingPOSBodyData objData in _viewModel._bodyDataSource)
                {
                    objData.GetDiscRateUsingDiscStructurePropertiesForAgainstInVoice();
                }
            }
        }
        /// <summary>
        /// Checks are made in this order: a product with Id greater than 0, then a non-zero
        /// quantity (negative values pass), then the user-defined required fields. Each failure
        /// shows a warning; the first two also return focus to the article combo. fromAdd is true
        /// when called from the Add button.
        /// </summary>
        private void AddingProductsDataToBody(bool fromAdd)
        {
                if (_viewModel._articlesData.Product != null && _viewModel._articlesData.Product.Id > 0)
                {
                    if (_viewModel._articlesData.Qty != decimal.Zero)
                    {
                        if (_viewModel.DoArticleUserDefinedRequiredValidation())
                        {
                            // The article panel's DataContext is the row being added and is passed
                            // as AccountingPOSArticlesData.
                            bool CheckExists = _viewModel.AddingProductsToBodyForPOSReturns(wpArticle.DataContext as AccountingPOSArticlesData, fromAdd);

                            // Totals are recomputed right after the body changes and before the
                            // entry row is reset.
                            _viewModel.UpdateSummaryData();

                            // Resets the entry row for the next item. Quantity goes back to 1
                            // rather than 0, so the next item passes the quantity check without
                            // typing. Product becomes an empty CommonMstData whose Id is 0, which
                            // fails the product check until a new product is chosen.
                            _viewModel._articlesData.Qty = 1;
                            _viewModel._articlesData.AvailableQty = decimal.Zero;
                            _viewModel._articlesData.Barcode = string.Empty;
                            _viewModel._articlesData.Product = new CommonMstData();
                            _viewModel._articlesData.Rate = decimal.Zero;
                            _viewModel._articlesData.DiscRate = decimal.Zero;
                            _viewModel._articlesData.VATRate = decimal.Zero;
                            _viewModel._articlesData.ExchangeRate = decimal.Zero;
                            _viewModel._articlesData.CurrencyId = 0;
                            _viewModel._articlesData.Balance = decimal.Zero;
                            _viewModel._articlesData.ReturnBalance = decimal.Zero;
                            txtBarcode.Focus();
                            txtCash.SelectAll();
                            // SelectedIndex -1 clears what the article combo shows, so it matches
                            // the emptied product.
                            comboArticle.SelectedIndex = -1;
                            // Runs last, after the new row and updated totals are in place.
                            _viewModel.DoNotAllowDuplicateProductsInSales();
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter the required fields in Articles.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter the required fields in Articles."); 
                        comboArticle.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select Product."); 
                    comboArticle.Focus();
                }
        }
    }
}
