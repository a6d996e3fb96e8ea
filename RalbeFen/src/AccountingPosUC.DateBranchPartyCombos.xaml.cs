/*
 * Drives the header and scanned-article parts of a point-of-sale accounting screen. One path takes
 * the XML element found for a scanned barcode and copies its optional attributes into the current
 * article row, `_viewModel._articlesData`. The other path responds to changes in the date, branch,
 * location, party and sales-account controls by reloading the dependent lists and re-binding the
 * matching ComboBoxes. All handlers share state through `_viewModel`, which holds the header,
 * summary, body rows and lookup lists. A branch change reloads the locations before it refreshes
 * the storage bins, because the bin list is built from both the branch and the location.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        /// <summary>
        /// Fills the current article row from a barcode's XML element. Nothing happens when the
        /// element is null. Each attribute is optional and is applied only when present, so fields
        /// without a matching attribute keep their earlier values. Numeric and date attributes are
        /// parsed with Convert, so a value that cannot be parsed throws.
        /// </summary>
        private void FillingValuesOfTheEnteredBarcode(XElement dataXEle, decimal splitQty, bool isSplit)
        {
            if (dataXEle != null)
            {
                // The barcode text is copied only when the EnableSM option is on; the other fields
                // are filled regardless of that option.
                if (LoginUserOptions.EnableSM)
                {
                    if (dataXEle.Attribute("Barcode") != null)
                    {
                        _viewModel._articlesData.Barcode = dataXEle.Attribute("Barcode").Value;
                    }
                }

                // Starting with a new object gives the Id check below something to read when
                // neither product attribute exists.
                CommonMstData tempProduct = new CommonMstData();

                if (dataXEle.Attribute("ProductId") != null)
                {
                    CommonMstData cmdP = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    tempProduct = lh.ValidateWithGivenIdAndList(cmdP, _viewModel.ProductList);
                }
                // When both ProductId and Product are present, this name lookup runs second and
                // its result is the one kept.
                if (dataXEle.Attribute("Product") != null)
                {
                    CommonMstData cmdP = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Products));
                    tempProduct = lh.ValidateWithGivenIdAndList(cmdP, _viewModel.ProductList);
                }

                // The row's product is replaced only when the lookup produced a positive Id;
                // otherwise the previously selected product stays.
                if (tempProduct.Id > 0)
                {
                    _viewModel._articlesData.Product = tempProduct;
                }

                CommonMstData cmd = new CommonMstData();

                if (dataXEle.Attribute("UnitId") != null)
                    cmd = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);

                // As with the product, a Unit name attribute overrides a UnitId attribute when
                // both exist.
                if (dataXEle.Attribute("Unit") != null)
                    cmd = lh.GetCommonMstDataByMstName(dataXEle.Attribute("Unit").Value);

                // The unit list is cut down to the single resolved unit. Setting ItemsSource to
                // null before reassigning it makes the ComboBox rebuild its items, because
                // assigning the same list reference again would not register as a change.
                if (cmd != null && cmd.Id > 0)
                {
                    _viewModel.UnitList.Clear();
                    _viewModel.UnitList.Add(cmd);
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;

                    _viewModel._articlesData.Unit = cmd;
                }
                else
                {
                    // With no unit resolved from the element, the row's current unit becomes the
                    // only entry, so the combo still shows just one unit.
                    cmd = _viewModel._articlesData.Unit;
                    _viewModel.UnitList.Clear();
                    _viewModel.UnitList.Add(cmd);
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;

                    _viewModel._articlesData.Unit = cmd;
                }

                // Color and size are matched against the in-memory lists already loaded for their
                // combos, not looked up by id alone.
                if (dataXEle.Attribute("ColorId") != null)
                {
                    _viewModel._articlesData.Color = lh.GetCommonMstDataByGivenList(
                        dataXEle.Attribute("ColorId").Value, _viewModel.ColorList);
                }

                if (dataXEle.Attribute("SizeId") != null)
                {
                    _viewModel._articlesData.Size = lh.GetCommonMstDataByGivenList(
                        dataXEle.Attribute("SizeId").Value, _viewModel.SizeList);
                }

                if (dataXEle.Attribute("CF") != null)
                {
                    _viewModel._articlesData.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                }

                // Quantity precedence is splitQty when isSplit is true, then the SplitQty
                // attribute, then a default of 1. For example, Qty="12" with no SplitQty gives
                // AvailableQty 12 and Qty 1.
                if (isSplit)
                {
                    _viewModel._articlesData.Qty = splitQty;
                }
                else
                {
                    if (dataXEle.Attribute("SplitQty") != null)
                    {
                        _viewModel._articlesData.Qty = Convert.ToDecimal(dataXEle.Attribute("SplitQty").Value);
                    }
                    else
                    {
                        if (dataXEle.Attribute("Qty") != null)
                            _viewModel._articlesData.AvailableQty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);

                        _viewModel._articlesData.Qty = 1;
                        // The weight replaces the default quantity and is rounded to two places
                        // through the "0.00" format, so 1.256 becomes "1.26" and then 1.26. It is
                        // looked up for whichever product the row holds at this point.
                        if (LoginUserOptions.FillProductWeightAsQtyOnBarcodeScanning)
                        {
                            MstBaseUnitData bw = _mph.GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);
                            if (bw.Weight > 0)
                            {
                                _viewModel._articlesData.Qty = Convert.ToDecimal((bw.Weight).ToString("0.00"));
                            }
                        }
                    }
                }

                // Barcode-specific rates are applied only when this option is on. The attribute
                // copies further down run either way.
                if (LoginUserOptions.EnableBarcodeWiseRates)
                {
                    if (dataXEle.Attribute("Rate") != null)
                        _viewModel._articlesData.PurchaseRate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);

                    decimal mrp = 0;
                    // The selling rate comes from MRP only when FMIR equals 1 and MRP is above
                    // zero. Otherwise it comes from SalesRate, or from PurchaseRate when that
                    // attribute is absent. For example, with FMIR 1, MRP 120 and SalesRate 100 the
                    // rate is 120; with FMIR 0 it is 100.
                    if (_viewModel._summaryData.FMIR.Equals(1))
                    {
                        if (dataXEle.Attribute("MRP") != null) mrp = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                    }

                    if (mrp > 0) _viewModel._articlesData.Rate = mrp;
                    else
                    {
                        if (dataXEle.Attribute("SalesRate") != null)
                        {
                            _viewModel._articlesData.Rate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                        }
                        else
                        {
                            _viewModel._articlesData.Rate = _viewModel._articlesData.PurchaseRate;
                        }
                    }

                    // MRP is stored whatever FMIR is; FMIR only decides whether MRP is used as the
                    // rate.
                    if (dataXEle.Attribute("MRP") != null)
                    {
                        _viewModel._articlesData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                    }

                    // When no rate came from the element, the rate, MRP and discount are
                    // recalculated from the product or unit. This is skipped when the product's
                    // IsSerialNoProduct equals any of the five listed barcode types.
                    if (_viewModel._articlesData.Rate == 0)
                    {
                        MstBaseUnitData mb = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);

                        if (!mb.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Ean13)) &&
                        !mb.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ItfWiseEAN13)) &&
                        !mb.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ItfNonEAN)) &&
                        !mb.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.QR)) &&
                        !mb.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.EANRateMRPIRNo)))
                        {
                            _viewModel._articlesData.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                    }

                    // Inside this block SDiscRate sets DiscRate; the same attribute sets
                    // SaleDiscPercentage further down whatever the option.
                    if (dataXEle.Attribute("SDiscRate") != null)
                    {
                        _viewModel._articlesData.DiscRate = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                    }
                }

                // Each classification attribute is resolved to master data by its id and
                // overwrites only its own field.
                if (dataXEle.Attribute("BrandId") != null)
                    _viewModel._articlesData.ProductBrand = lh.GetCommonMstData(dataXEle.Attribute("BrandId").Value);

                if (dataXEle.Attribute("CategoryId") != null)
                    _viewModel._articlesData.ProductCategory = lh.GetCommonMstData(dataXEle.Attribute("CategoryId").Value);

                if (dataXEle.Attribute("SubCategoryId") != null)
                    _viewModel._articlesData.ProductSubCategory = lh.GetCommonMstData(dataXEle.Attribute("SubCategoryId").Value);

                if (dataXEle.Attribute("TypeId") != null)
                    _viewModel._articlesData.ProductType = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);

                if (dataXEle.Attribute("SubTypeId") != null)
                    _viewModel._articlesData.ProductSubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);

                if (dataXEle.Attribute("StyleId") != null)
                    _viewModel._articlesData.ProductStyle = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);

                if (dataXEle.Attribute("VariantId") != null)
                    _viewModel._articlesData.ProductVariant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);

                if (dataXEle.Attribute("ConsignmentNo") != null)
                    _viewModel._articlesData.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;

                if (dataXEle.Attribute("PartNo2") != null)
                    _viewModel._articlesData.PartNo2 = dataXEle.Attribute("PartNo2").Value;

                // The attributes from here on are copied whether or not EnableBarcodeWiseRates is
                // on. They fill the stored rate fields but never the Rate chosen above.
                if (dataXEle.Attribute("RatioWithVAT") != null)
                {
                    _viewModel._articlesData.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                }

                if (dataXEle.Attribute("RatioWithoutVAT") != null)
                {
                    _viewModel._articlesData.RatioWithoutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);
                }

                if (dataXEle.Attribute("PRate") != null)
                {
                    _viewModel._articlesData.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                }

                // One SalesRate attribute fills both SalesRate and SRate with the same value.
                if (dataXEle.Attribute("SalesRate") != null)
                {
                    _viewModel._articlesData.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                    _viewModel._articlesData.SRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                }

                if (dataXEle.Attribute("MRP") != null)
                {
                    _viewModel._articlesData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                }

                if (dataXEle.Attribute("PRate") != null)
                {
                    _viewModel._articlesData.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                }

                if (dataXEle.Attribute("MarginRate") != null)
                {
                    _viewModel._articlesData.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                }

                if (dataXEle.Attribute("SDiscRate") != null)
                {
                    _viewModel._articlesData.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                }

                if (dataXEle.Attribute("CurrencyId") != null)
                {
                    _viewModel._articlesData.CurrencyId = Convert.ToInt64(dataXEle.Attribute("CurrencyId").Value);
                }

                if (dataXEle.Attribute("ExchangeRate") != null)
                {
                    _viewModel._articlesData.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                }

                // Convert.ToDateTime parses the text using the current culture's date format.
                if (dataXEle.Attribute("ExpiryDate") != null)
                {
                    _viewModel._articlesData.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                }

                if (dataXEle.Attribute("RackId") != null)
                    _viewModel._articlesData.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);

                if (dataXEle.Attribute("StyleNo") != null)
                    _viewModel._articlesData.StyleNo = dataXEle.Attribute("StyleNo").Value;

                if (dataXEle.Attribute("UPLUG") != null)
                    _viewModel._articlesData.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);

                if (dataXEle.Attribute("SchemeQty") != null)
                    _viewModel._articlesData.SchemeQty = Convert.ToDecimal(dataXEle.Attribute("SchemeQty").Value);

                // The SchemeDiscRate attribute is stored in BSchemeDiscRate.
                if (dataXEle.Attribute("SchemeDiscRate") != null)
                    _viewModel._articlesData.BSchemeDiscRate = Convert.ToDecimal(dataXEle.Attribute("SchemeDiscRate").Value);
            }
        }     

        /// <summary>
        /// On Return, the sender is passed to ch.HeaderKeyDownEventForFocusToNextControl along with
        /// wpHeader and dgBody; every other key is left to the DatePicker.
        /// </summary>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }

        /// <summary>
        /// After the shared date logic runs, loyalty points are fetched again when that option is
        /// on, so with the option on GetCustomerLoyalityPointsDef runs twice for one date change.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DateSelectionChangedEvent();

            if (LoginUserOptions.EnableLoyalityPoints)
            {
                GetCustomerLoyalityPointsDef();
            }
        }

        /// <summary>
        /// Reloads everything that depends on the bill date. Applicable bill-wise schemes are
        /// refetched and the schemes on the rows are cleared. When loyalty is on, redemptions reset
        /// to zero and earned points are recomputed as BillValue × Points ÷ AmountValue.
        /// </summary>
        private void DateSelectionChangedEvent()
        {
            if (LoginUserOptions.EnableSchemes)
            {
                _viewModel.SchemesList = GetApplicableBillwiseSchemes();
                comboBillwiseScheme.ItemsSource = _viewModel.SchemesList;

                ClearingBodySchemesWhenDateorBranchChanged();
            }

            if (LoginUserOptions.EnableLoyalityPoints)
            {
                GetCustomerLoyalityPointsDef();

                _viewModel._summaryData.RedimLoyalityPoints = 0;
                _viewModel._summaryData.RedimValue = 0;

                // For example, BillValue 2500 with Points 10 per AmountValue 100 gives 250 points.
                // The AmountValue > 0 check avoids dividing by zero, leaving 0 points instead.
                if (_viewModel._loyalityPointsDefData.AmountValue > 0)
                    _viewModel._summaryData.LoyalityPoints = (_viewModel._summaryData.BillValue * _viewModel._loyalityPointsDefData.Points) / _viewModel._loyalityPointsDefData.AmountValue;
                else
                    _viewModel._summaryData.LoyalityPoints = 0;
            }
        }

        /// <summary>
        /// Removes the scheme from every body row and zeroes its applicable quantity and scheme
        /// discount, so no row keeps a scheme picked under the old date.
        /// </summary>
        private void ClearingBodySchemesWhenDateorBranchChanged()
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (AccountingPOSBodyData apobd in _viewModel._bodyDataSource)
                {
                    apobd.Scheme = null;
                    apobd.ApplicableQty = 0;
                    apobd.SchemeDiscRate = 0;
                }
            }
        }



        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChangedForBranchCB();
        }

        /// <summary>
        /// Rebuilds the lists that depend on the branch. Locations come from the branch id, or are
        /// empty when no branch with a positive id is selected. Storage bins are refreshed right
        /// after because they need the branch and the location. Bill-wise schemes are then reloaded
        /// when schemes are on.
        /// </summary>
        private void SelectionChangedForBranchCB()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }

            comboLocation.ItemsSource = _viewModel.LocationList;

            GetStorageBinsList();

            if (LoginUserOptions.EnableSchemes)
            {
                _viewModel.SchemesList = GetApplicableBillwiseSchemes();
                comboBillwiseScheme.ItemsSource = _viewModel.SchemesList;
            }

            // Account lists are reloaded per branch only when branch-wise accounts are on. Each
            // combo is reloaded only while its Tag is null. A combo with a Tag is served by the
            // Tag-based helpers in its input handlers and does not use these view-model lists.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (comboParty.Tag == null)
                {
                    // The ShowOnlyCustomersInSales choice between the customer group and the wider
                    // parties group must match the choice made in the party input handlers below.
                    if (LoginUserOptions.ShowOnlyCustomersInSales)
                    {
                        _viewModel.PartyList =
                        ch.GetPartyListWithCashAndBankAccountsBasedOnBranch
                        (new MstTypeGroup().CustomerAccountsWithCashBankODAccounts,
                        MasterType.WithLedgersAlso,
                        _viewModel._headerData.Branch);
                    }
                    else
                    {
                        _viewModel.PartyList =
                        ch.GetPartyListWithCashAndBankAccountsBasedOnBranch
                        (new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                         MasterType.WithLedgersAlso,
                        _viewModel._headerData.Branch);
                    }

                    comboParty.ItemsSource = _viewModel.PartyList;
                }

                if (comboSalesAccount.Tag == null)
                {
                    _viewModel.SalesAccountList =
                    ch.GetPartyListWithCashAndBankAccountsBasedOnBranch
                    (MstTypeId.SalesReturnsAccounts,
                     MasterType.WithLedgersAlso,
                    _viewModel._headerData.Branch);

                    comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
                }

                if (comboCashAccount.Tag == null)
                {
                    _viewModel.CashAccountList =
                    ch.GetPartyListWithCashAndBankAccountsBasedOnBranch
                    (MstTypeId.AccountsLedgers,
                     MasterType.WithLedgersAlso,
                    _viewModel._headerData.Branch);

                    comboCashAccount.ItemsSource = _viewModel.CashAccountList;
                }

                if (comboCardAccount.Tag == null)
                {
                    _viewModel.CardAccountList =
                    ch.GetPartyListWithCashAndBankAccountsBasedOnBranch
                    (
                    new MstTypeGroup().BankODAssetsAccountsGroup,
                     MasterType.WithLedgersAlso,
                    _viewModel._headerData.Branch);

                    comboCardAccount.ItemsSource = _viewModel.CardAccountList;
                }

                // The UPI combo gets its own list built from the same bank/OD/assets group as the
                // card combo.
                if (comboUPIAccount.Tag == null)
                {
                    _viewModel.UPIAccountList =
                    ch.GetPartyListWithCashAndBankAccountsBasedOnBranch
                    (new MstTypeGroup().BankODAssetsAccountsGroup,
                     MasterType.WithLedgersAlso,
                    _viewModel._headerData.Branch);

                    comboUPIAccount.ItemsSource = _viewModel.UPIAccountList;
                }

                // The loyalty account list uses AccountsGroup.
                if (comboLoyalityAccount.Tag == null)
                {
                    _viewModel.LoyalityAccountList =
                    ch.GetPartyListWithCashAndBankAccountsBasedOnBranch
                    (new MstTypeGroup().AccountsGroup,
                     MasterType.WithLedgersAlso,
                    _viewModel._headerData.Branch);

                    comboLoyalityAccount.ItemsSource = _viewModel.LoyalityAccountList;
                }

                // The ExSales list is built from the same account type as the sales list but is
                // stored as a separate list.
                if (comboExSalesAccount.Tag == null)
                {
                    _viewModel.ExSalesAccountList =
                    ch.GetPartyListWithCashAndBankAccountsBasedOnBranch
                    (MstTypeId.SalesReturnsAccounts,
                     MasterType.WithLedgersAlso,
                    _viewModel._headerData.Branch);

                    comboExSalesAccount.ItemsSource = _viewModel.ExSalesAccountList;
                }
            }
        }

        /// <summary>
        /// A new location only changes the storage bins; the location list itself is left alone.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }

        /// <summary>
        /// Storage bins are listed only when the branch and location are both set with positive
        /// ids. Otherwise an empty list is bound, so the combo does not keep showing bins from an
        /// earlier location. Only the location id is passed to the lookup.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (
                _viewModel._headerData.Branch != null &&
                _viewModel._headerData.Location != null &&
                _viewModel._headerData.Branch.Id > 0 &&
                _viewModel._headerData.Location.Id > 0
                )
            {
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }

            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// Any change of party is passed to ClearingThePendingDataByChangingBranchOrParty.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// Typing in the party combo follows one of four paths, chosen by ShowOnlyCustomersInSales
        /// and by whether the combo has a Tag. With a Tag, the helper gets MasterType.OnlyLedgers
        /// and the group list from tch.PrepareConfiguredGroupList. Without one, it gets the loaded
        /// PartyList, WithLedgersAlso and the header branch. Input from a sender that is not a
        /// ComboBox is ignored.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (cb != null)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    if (cb.Tag != null)
                    {
                        ch.MasterComboBoxPreviewTextInputNewForAuto(
                            new MstTypeGroup().CustomerAccountsWithCashBankODAccounts,
                            cb, e, MasterType.OnlyLedgers,
                            tch.PrepareConfiguredGroupList(cb));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewTextInputForAuto(
                        new MstTypeGroup().CustomerAccountsWithCashBankODAccounts,
                       sender as ComboBox, e, _viewModel.PartyList,
                       MasterType.WithLedgersAlso, _viewModel._headerData.Branch);
                    }
                }
                else
                {

                    if (cb.Tag != null)
                    {
                        ch.MasterComboBoxPreviewTextInputNewForAuto(
                        new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                        cb, e, MasterType.OnlyLedgers,
                        tch.PrepareConfiguredGroupList(cb));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewTextInputForAuto(
                        new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                       sender as ComboBox, e, _viewModel.PartyList,
                       MasterType.WithLedgersAlso, _viewModel._headerData.Branch);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the four-way choice in the party text handler for key presses. Both handlers
        /// must stay in step, so that typing and key navigation search the same account group.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (cb != null)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    if (cb.Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(
                            new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, cb, e,
                            MasterType.OnlyLedgers, tch.PrepareConfiguredGroupList(cb));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(
                        new MstTypeGroup().CustomerAccountsWithCashBankODAccounts,
                        sender as ComboBox, e, _viewModel.PartyList,
                        MasterType.WithLedgersAlso,
                        _viewModel._headerData.Branch);
                    }
                }
                else
                {
                    if (cb.Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(
                        new MstTypeGroup().PartiesGroupWithCashBankODAccounts, cb, e,
                        MasterType.OnlyLedgers, tch.PrepareConfiguredGroupList(cb));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(
                        new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                        sender as ComboBox, e, _viewModel.PartyList,
                        MasterType.WithLedgersAlso,
                        _viewModel._headerData.Branch);
                    }
                }
            }
        }


        private void comboSalesAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChangedForSalesAccountCB();
        }

        /// <summary>
        /// The round-off account is set first, then every row's sales account is reassigned. With a
        /// header sales account selected and product-wise accounts off, each row gets the header
        /// account. Otherwise, including when the header account is empty, each row's account is
        /// derived from its product's preferences. Every row therefore needs a non-null Product.
        /// </summary>
        private void SelectionChangedForSalesAccountCB()
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();

            if (_viewModel._headerData.SalesAccount != null && _viewModel._headerData.SalesAccount.Id > 0)
            {
                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                {
                    foreach (AccountingPOSBodyData apd in _viewModel._bodyDataSource)
                    {
                        ItemPreferencesData ipd = _mph.GetMstPreferencesDataByGivenId(apd.Product.Id);
                        apd.SetSalesAccountWhenProductChanged(ipd);
                    }
                }
                else
                {
                    foreach (AccountingPOSBodyData apd in _viewModel._bodyDataSource)
                    {
                        apd.SalesAccount = _viewModel._headerData.SalesAccount;
                    }
                }
            }
            else
            {
                foreach (AccountingPOSBodyData apd in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData ipd = _mph.GetMstPreferencesDataByGivenId(apd.Product.Id);
                    apd.SetSalesAccountWhenProductChanged(ipd);
                }
            }            
        }

        /// <summary>
        /// With a Tag, the helper gets OnlyLedgers and the configured group list. Without one, it
        /// searches the loaded SalesAccountList filtered by the header branch, using the same
        /// account type that list was built from.
        /// </summary>
        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (cb != null)
            {
                if (cb.Tag != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(
                      MstTypeId.SalesReturnsAccounts,
                      cb, e, MasterType.OnlyLedgers,
                      tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(
                    MstTypeId.SalesReturnsAccounts,
                   sender as ComboBox, e, _viewModel.SalesAccountList,
                   MasterType.WithLedgersAlso,
                   _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// Key presses in the sales-account combo follow the same Tag split, passing new
        /// MstTypeGroup().SalesAccountsGroup in both branches.
        /// </summary>
        private void comboSalesAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (cb != null)
            {
                if (cb.Tag != null)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(
                    new MstTypeGroup().SalesAccountsGroup, cb, e,
                    MasterType.OnlyLedgers, tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.comboCommonMstPreviewKeyDownForAuto(
                    new MstTypeGroup().SalesAccountsGroup,
                    sender as ComboBox, e, _viewModel.SalesAccountList,
                    MasterType.WithLedgersAlso,
                    _viewModel._headerData.Branch);
                }
            }
        }


        /// <summary>
        /// The cash-account combo follows the same Tag split, using the AccountsLedgers type and
        /// CashAccountList, which match the type and list loaded when the branch changes.
        /// </summary>
        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (cb != null)
            {
                if (cb.Tag != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(
                     MstTypeId.AccountsLedgers,
                     cb, e, MasterType.OnlyLedgers,
                     tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(
                    MstTypeId.AccountsLedgers,
                    sender as ComboBox, e, _viewModel.CashAccountList,
                    MasterType.WithLedgersAlso,
                    _viewModel._headerData.Branch);
                }
            }
        }
    

        /// <summary>
        /// The branch combo uses the non-auto helpers with BranchList and MasterType.OnlyMaster. No
        /// branch filter is passed, since this combo is what picks the branch.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(
                MstTypeId.Branches, sender as ComboBox, e,
                _viewModel.BranchList,
                MasterType.OnlyMaster);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(
                    MstTypeId.Branches, sender as ComboBox, e,
                    _viewModel.BranchList,
                    MasterType.OnlyMaster, 0
                    );
        }

        /// <summary>
        /// Key-up in the party combo is forwarded unchanged to ch.ComboMastersPreviewKeyUPForAuto.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Key-up in the sales-account combo goes to the same handler as the party combo.
        /// </summary>
        private void comboSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
