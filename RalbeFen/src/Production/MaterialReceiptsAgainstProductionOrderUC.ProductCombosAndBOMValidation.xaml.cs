/*
 * Code-behind for a screen that records material receipts against a production order. It assigns
 * manual voucher numbers, opens the charges and deductions dialog, and fills and filters the
 * product, product group, grade and branch combo boxes. It also builds one BOM row per ingredient
 * of every finished product in the body, and checks that raw materials and ad hoc components have
 * enough balance. Body rows, BOM rows and ad hoc rows all live on _viewModel and are linked by
 * finished product name and RNo. GetBOMData must run first, because it fills the BOM rows and
 * their Balance. Each check then resets RawMatBalance and RawMatBalCal and uses them as scratch
 * running balances.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsAgainstProductionOrderUC.xaml
    /// </summary>
    public partial class MaterialReceiptsAgainstProductionOrderUC : UserControl, ITransaction
    {
        private void ManuVoucherProcess()
        {
            // Builds the voucher series from the menu item, the header date, and the series texts
            // of the branch, executive and voucher type; the other arguments are left empty or
            // zero.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText
                , string.Empty, string.Empty, 0, string.Empty);
            // Shows the manual voucher prompt, starting from the header's current number, and
            // reports whether save or print was clicked, plus the chosen number and series.
            var manualVoucherResult = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            if (manualVoucherResult.saveClicked || manualVoucherResult.printClicked)
            {
                // The chosen number and series are copied into the header as soon as save or print
                // is clicked, even when the number is zero and nothing is then saved or printed.
                _viewModel._headerData.VoucherNo = manualVoucherResult.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manualVoucherResult.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualVoucherResult.VoucherSeries;
                if (voucherNo > 0)
                {
                    // ManualVoucher is 1 only while SaveTransaction or PrintTransaction runs;
                    // their results are not used here.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manualVoucherResult.saveClicked)
                    {
                        var saveResult = SaveTransaction();
                    }
                    else if (manualVoucherResult.printClicked)
                    {
                        var printResult = PrintTransaction();
                    }
                }
            }
            // Whatever the dialog result, manual mode, the voucher number and edit mode are
            // cleared once the prompt is done, so the next save starts from a new transaction.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets the current charges and deductions, the exchange rate and the header
            // date; it hands back its own data source and header only through its fields after it
            // closes.
            ChargesDeductionUCwithLC chargesDeductions = new ChargesDeductionUCwithLC(_viewModel._chargesDeductionDataSource,
                _viewModel._chargesDeductionHeaderData, _viewModel._headerData.ExchangeRate,
                _viewModel._headerData.Date, new CommonMstData(), "3");
            (chargesDeductions.cwin as Window).ShowDialog();
            if (chargesDeductions.cwin.OKClicked)
            {
                // A failed Validation keeps the old charges and deductions, but the summary and
                // totals below are still recalculated whenever OK was clicked.
                if (chargesDeductions.Validation())
                {
                    _viewModel._chargesDeductionDataSource = chargesDeductions._chargesDeductionDataSource;
                    _viewModel._chargesDeductionHeaderData = chargesDeductions._headerData;
                }
                _viewModel.UpdateChargedDeductionsSummary();
                // The landed cost per unit depends on the charges summary, so it is recalculated
                // after UpdateChargedDeductionsSummary.
                _viewModel.GetTotalValuesOfTotalCostsAndLCostPerUnit();
            }
        }

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var customCombo = sender as ComboBox;

            if (customCombo != null)
            {
                // The list is loaded only while the constructor flag is set and no master window
                // was opened from a product combo.
                if (constructorOpen && ControlFactory.ProductComboBox.accoountWindowOpened == false)
                {
                    customCombo.Focus();
                    var bodyData = customCombo.DataContext as ProductionProductionBodyData;
                    if (bodyData != null)
                    {
                        List<CommonMstData> cmData = new List<CommonMstData>();
                        // When the row has a product group, the candidate list is the items under
                        // that group.
                        if (bodyData.ProductsGroupMstType.Id > 0)
                        {
                            cmData = lh.GetTop50MastersFromDataBaseBasedOnParentId(TalleTor.LandevelEnums.MstTypeId.Production,
                                TalleTor.LandevelEnums.MasterType.Item, bodyData.ProductsGroupMstType.Id.ToString());

                        }
                        else
                        {
                            // With no group, the item-only list is loaded only if the row has no
                            // product yet; a row that already has a product passes an empty
                            // cmData.
                            if (bodyData.Product.Id == 0)
                            {
                                cmData = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Production, TalleTor.LandevelEnums.MasterType.ItemOnly);

                            }
                        }
                        // The shared helper fills the combo from the row's current product, the
                        // view model's ProductList and the freshly loaded candidates.
                        ch.GetMastersListInMasterLoadedEventForAllTypes
                        (customCombo, bodyData.Product, _viewModel.ProductList, cmData);

                    }
                }
                // The KeyUp handler is attached on every Loaded event, whether or not the list was
                // loaded; the handler below has an empty body.
                customCombo.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var customCombo = sender as ComboBox;
            if (customCombo != null)
            {
                var bodyData = customCombo.DataContext as ProductionProductionBodyData;
                // Typed text filters GroupBasedProductList by the row's group id when a group is
                // set; otherwise it filters the whole ProductList as item-only masters, with group
                // id 0.
                if (bodyData.ProductsGroupMstType.Id > 0)
                {
                    ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.Production,
                    sender as ComboBox, e, _viewModel.GroupBasedProductList, TalleTor.LandevelEnums.MasterType.Item, bodyData.ProductsGroupMstType.Id);
                }
                else
                {
                    ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.Production,
                         sender as ComboBox, e, _viewModel.ProductList, TalleTor.LandevelEnums.MasterType.ItemOnly, 0);
                }
            }
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void AccountsMasterWindowOpen(ControlFactory.ProductComboBox customCombo)
        {
            // Does nothing for a TypeId of zero or less. Indexing with [0] throws if no menu item
            // in the session list has that TypeId.
            if (customCombo.TypeId > 0)
            {
                var fd = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanelHelper _mwph = new MainWindowPanelHelper();
                MainWindowPanel mwd = _mwph.GetMainWindow();
                if (mwd != null)
                {
                    // The master screen for that menu item replaces the main content panel, and
                    // the minimize container is disabled while it is open.
                    _mwph.AssignScreenToContentPanel(mwd, fd.MenuItemId);
                    mwd.MinimizeContainer.IsEnabled = false;
                    // The static typeIdOfComboBox records which master type was opened from a
                    // product combo.
                    ControlFactory.ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text filters the view model's BranchList through the shared branch filter.
            ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.Branch,
            sender as ComboBox, e, _viewModel.BranchList, TalleTor.LandevelEnums.MasterType.Branch);
        }

        private void comboProductsGroup_Loaded(object sender, RoutedEventArgs e)
        {
            var customCombo = sender as ComboBox;

            if (customCombo != null)
            {
                if (constructorOpen && ControlFactory.ProductComboBox.accoountWindowOpened == false)
                {
                    customCombo.Focus();
                    var bodyData = customCombo.DataContext as ProductionProductionBodyData;
                    List<MstType> pgData = new List<MstType>();
                    // The top group list is fetched only when the row has no group yet; otherwise
                    // the helper gets an empty list and works from the current group and
                    // ProductGroupList.
                    if (bodyData.ProductsGroupMstType.Id == 0)
                    {
                        pgData = lh.GetTop50GroupList(TalleTor.LandevelEnums.MstTypeId.Production);
                    }
                    ch.GetProductsGroupListInGroupLoadedEvent(customCombo, bodyData.ProductsGroupMstType,
                         _viewModel.ProductGroupList, pgData);
                }
            }
        }

        private void comboProductsGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Group filtering passes 0 as its parent id, because product groups are not scoped by
            // a parent here.
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.Production,
                sender as ComboBox, e, _viewModel.ProductGroupList, TalleTor.LandevelEnums.MasterType.Group, 0);
        }

        private void comboGrade_Loaded(object sender, RoutedEventArgs e)
        {
            var customCombo = sender as ComboBox;

            if (customCombo != null)
            {
                if (constructorOpen && ControlFactory.ProductComboBox.accoountWindowOpened == false)
                {
                    customCombo.Focus();
                    var bodyData = customCombo.DataContext as ProductionProductionBodyData;
                    if (bodyData != null)
                    {
                        // With a product chosen, only that product's grades are offered, and a
                        // grade that is not among them is cleared. For example, a grade id 7 on a
                        // product whose grades are 3 and 4 becomes a new empty CommonMstData.
                        if (bodyData.Product != null && bodyData.Product.Id > 0)
                        {
                            var _gradeList = lh.GetGradesListBasedOnProduct(bodyData.Product);
                            customCombo.ItemsSource = _gradeList;
                            if (_gradeList.Where(x => x.Id.Equals(bodyData.Grade.Id)).Count() == 0)
                            {
                                bodyData.Grade = new CommonMstData();
                            }
                        }
                        else
                        {
                            // Without a product, the grade is always reset and the full GradeList
                            // is shown.
                            bodyData.Grade = new CommonMstData();
                            customCombo.ItemsSource = _viewModel.GradeList;
                        }
                    }
                    else
                    {
                        // A combo with no body row as its DataContext just gets the full grade
                        // list.
                        customCombo.ItemsSource = _viewModel.GradeList;
                    }
                }
            }
        }

        public void GetBOMData()
        {
            // Clearing first means each call rebuilds every BOM row from the current body, so
            // edits to BOM rows made before the call are discarded.
            _viewModel._bodyDataSourceForBOMProducts.Clear();
            PendingsHelper pHelper = new PendingsHelper();
            decimal ingPercentage = 0;
            foreach (ProductionProductionBodyData bdata in _viewModel._bodyDataSource)
            {
                // Fetches the ingredient list of the finished product on this body row; each
                // ingredient becomes one BOM row below.
                var iAttrData = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(bdata.Product.Id);
                foreach (var item in iAttrData)
                {
                    ProductionProductionBodyData bmd = new ProductionProductionBodyData(_viewModel);
                    // Sum of all ingredient percentages of this finished product; it is the same
                    // on every pass of the inner loop and is only used when an ingredient has no
                    // fixed quantity.
                    ingPercentage = iAttrData.Sum(x => x.Percentage);
                    // FinishedProduct and AgainestRNo are the keys the balance checks use to match
                    // a BOM row back to its body row.
                    bmd.FinishedProduct = bdata.Product.Name;
                    bmd.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Ingradient.Id.ToString());
                    bmd.AgainestRNo = bdata.RNo;
                    // The grade is looked up through the grade id stored for the ingredient and
                    // then loaded as a master record.
                    bmd.Grade = lh.GetMasterDataFromDataBaseUsingMstId(lh.GetGradeId(item.Ingradient.Id));
                    bmd.BOMQty = item.Qty;
                    bmd.BOMPercentage = item.Percentage;
                    bmd.IsMasterBatch = item.IsMasterBatch;
                    bmd.EffectiveQty = bmd.BOMQty;
                    // An ingredient with no fixed quantity gets its share of the finished
                    // product's base-unit weight. For example, percentages 60 and 40 (sum 100) and
                    // a weight of 25 give 60 * 25 / 100 = 15 for the first ingredient.
                    if (bmd.EffectiveQty == 0)
                    {
                        var mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bdata.Product.Id);
                        bmd.EffectiveQty = bmd.BOMPercentage * mstBaseUnit.Weight / ingPercentage;
                    }
                    if (bmd.Product != null)
                    {
                        MstType mstTypeData = new MstType();

                        // The BOM product's parent id and group name form its group entry.
                        mstTypeData.Id = bmd.Product.ParentId;
                        mstTypeData.Name = bmd.Product.Group.Name;
                        var grpList = new List<MstType>();
                        grpList = _viewModel.ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        // The group is added to ProductGroupList if it is missing, so the group
                        // column can show it.
                        if (grpList != null && grpList.Count == 0)
                        {
                            _viewModel.ProductGroupList.Add(mstTypeData);
                        }
                        bmd.ProductsGroupMstType = mstTypeData;

                    }
                    _viewModel._bodyDataSourceForBOMProducts.Add(bmd);
                }
            }
            // Reloads stock balances for the header's branch and location, then recalculates
            // consumed quantities, now that the BOM rows exist.
            _viewModel._headerData.SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id);
            _viewModel.GetConsumedQtyOfRamaterials();
            _viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
            if (editMode)
            {
                // In edit mode, the requirements of the current rows are added back onto the
                // balances; see SetRowPendingBalanceOfBOMInEditMode.
                SetRowPendingBalanceOfBOMInEditMode();
            }
        }

        public bool DoBodyValidationForBalnceOfRawMaterials()
        {
            bool calValue = false;
            int i = 0;
            decimal rawMatQty = 0;
            // Resets the scratch balance and flag on every BOM row from a previous pass; ToList
            // forces the Select to run, since its only job is this side effect.
            _viewModel._bodyDataSourceForBOMProducts
            .Where(x => x.RawMatBalance > 0 || x.RawMatBalCal > 0).Select(x =>
            {
                x.RawMatBalance = 0;
                x.RawMatBalCal = 0;
                return x;
            }).ToList();
            // An empty body returns false at once, with no message.
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (ProductionProductionBodyData productBodyData in _viewModel._bodyDataSource)
                {
                    i++;
                    // Only rows before the last are checked; the counter reaches Count on the last
                    // row, so that row is never visited.
                    if (i < _viewModel._bodyDataSource.Count)
                    {
                        // Any checked row without a product or with a quantity of zero or less
                        // stops the check, shows the required-fields message and returns false.
                        if (productBodyData.Product.Id > 0 && productBodyData.Qty > 0)
                        {
                            foreach (ProductionProductionBodyData bOMbodydata in _viewModel._bodyDataSourceForBOMProducts)
                            {
                                // Every BOM row built from this body row, matched by finished
                                // product name and RNo, is deducted in turn.
                                if (productBodyData.Product.Name == bOMbodydata.FinishedProduct && productBodyData.RNo == bOMbodydata.AgainestRNo)
                                {
                                    var mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productBodyData.Product.Id);
                                    rawMatQty = 0;
                                    if (bOMbodydata.BOMQty != 0)
                                    {
                                        // Raw material needed = (Qty * Weight + DamagedQty *
                                        // Weight + ScrapQty) * EffectiveQty / Weight. ScrapQty is
                                        // added unscaled, so it is taken as already in weight
                                        // units. Example: Qty 10, DamagedQty 1, ScrapQty 2, Weight
                                        // 5, EffectiveQty 0.4 gives (50 + 5 + 2) * 0.4 / 5 = 4.56.
                                        // A zero Weight leaves the requirement at zero here.
                                        if (mstBaseUnit.Weight > 0)
                                        {
                                            rawMatQty = Convert.ToDecimal((productBodyData.Qty * mstBaseUnit.Weight +
                                            productBodyData.DamagedQty * mstBaseUnit.Weight +
                                            productBodyData.ScrapQty) * bOMbodydata.EffectiveQty / mstBaseUnit.Weight);
                                            rawMatQty = Convert.ToDecimal(rawMatQty.ToString("0.000000"));
                                        }
                                    }
                                    else
                                    {
                                        if (mstBaseUnit.Weight > 0)
                                        {
                                            // Same requirement formula as the branch above; here
                                            // EffectiveQty is the percentage share worked out in
                                            // GetBOMData because the ingredient had no fixed
                                            // quantity.
                                            rawMatQty = (productBodyData.Qty * mstBaseUnit.Weight +
                                                                      productBodyData.DamagedQty * mstBaseUnit.Weight +
                                                                      productBodyData.ScrapQty) * bOMbodydata.EffectiveQty / mstBaseUnit.Weight;
                                            // Rounds the requirement to six decimal places by way
                                            // of its text form.
                                            rawMatQty = Convert.ToDecimal(rawMatQty.ToString("0.000000"));
                                        }
                                    }
                                    if (bOMbodydata.Product.Id > 0)
                                    {
                                        // The first BOM row with this raw material's product id
                                        // holds the running balance for every BOM row of that
                                        // material, across all finished products.
                                        var _innerBodydata = _viewModel._bodyDataSourceForBOMProducts.
                                        Where(x => x.Product.Id.Equals(bOMbodydata.Product.Id)).ToList();
                                        if (_innerBodydata != null && _innerBodydata.Count > 0)
                                        {
                                            // RawMatBalance of zero means either the material is
                                            // untouched in this pass or its balance is used up.
                                            // RawMatBalCal 1 tells the two apart. A first
                                            // deduction starts from Balance; for example, Balance
                                            // 10 and a need of 4 leave 6 with the flag set.
                                            if (_innerBodydata[0].RawMatBalance == 0)
                                            {
                                                if (_innerBodydata[0].Balance >= rawMatQty && _innerBodydata[0].RawMatBalCal != 1)
                                                {
                                                    _innerBodydata[0].RawMatBalance = _innerBodydata[0].Balance - rawMatQty;
                                                    _innerBodydata[0].RawMatBalCal = 1;
                                                    calValue = true;
                                                }
                                                else
                                                {
                                                    // The flag is set and the running balance is zero,
                                                    // so the material is used up. Any later matching row
                                                    // fails here, even one with a requirement of zero.
                                                    if (_innerBodydata[0].RawMatBalCal == 1)
                                                    {
                                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "BOM --> '" + _innerBodydata[0].Product.Name +
                                                            " ' dosen't have enough balanceQty, \n remaining balanceQty is '" + _innerBodydata[0].RawMatBalance.ToString("0.00") +
                                                            "' \n given Qty is '" + rawMatQty.ToString("0.00") + "'");
                                                        return false;
                                                    }
                                                    else
                                                    {
                                                        // First use of the material and Balance is below the
                                                        // requirement, so the message shows the stock
                                                        // balance itself.
                                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "BOM --> '" + _innerBodydata[0].Product.Name +
                                                            " ' dosen't have enough balanceQty, \n remaining balanceQty is '" + _innerBodydata[0].Balance.ToString("0.00") +
                                                            "' \n given Qty is '" + rawMatQty.ToString("0.00") + "'");
                                                        return false;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Later deductions come from the running balance;
                                                // for example, 6 left and a need of 3 leave 3, and a
                                                // need of 7 fails.
                                                if (_innerBodydata[0].RawMatBalance >= rawMatQty)
                                                {
                                                    _innerBodydata[0].RawMatBalance = _innerBodydata[0].RawMatBalance - rawMatQty;
                                                    calValue = true;
                                                }
                                                else
                                                {
                                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "BOM --> '" + _innerBodydata[0].Product.Name +
                                                        " ' dosen't have enough balanceQty, \n remaining balanceQty is '" + _innerBodydata[0].RawMatBalance.ToString("0.00") +
                                                        "' \n given Qty is '" + rawMatQty.ToString("0.00") + "'");
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                    // Goes on to the next BOM row, so every ingredient of the same
                                    // finished product and RNo is checked.
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter the required fields in Body.");
                            return false;
                        }
                    }
                };
            }
            // True only if at least one deduction happened; with no matching BOM rows it returns
            // false without a message.
            return calValue;
        }

        public bool DoBodyValidationForGradeOfRawMaterials()
        {
            bool balanceCalValue = false;
            foreach (ProductionProductionBodyData bOMbodydata in _viewModel._bodyDataSourceForBOMProducts)
            {
                // Master-batch ingredients may have no grade, but any other BOM row with grade id
                // 0 fails the check at once.
                if (bOMbodydata.IsMasterBatch == 0 && bOMbodydata.Grade.Id == 0)
                {
                    return false;
                }
                balanceCalValue = true;
            }
            // An empty BOM list returns false; otherwise true once every row passes.
            return balanceCalValue;
        }

        public bool DoBodyValidationForBalanceOfAdhocComponents()
        {
            bool adhocBalanceCalValue = false;
            int i = 0;
            decimal rawMatQty = 0;
            // Clears the scratch balance and flag left on ad hoc rows by a previous pass, in the
            // same way as the BOM check.
            _viewModel._bodyDataSourceForAdhocProducts
            .Where(x => x.RawMatBalance > 0 || x.RawMatBalCal > 0).Select(x =>
            {
                x.RawMatBalance = 0;
                x.RawMatBalCal = 0;
                return x;
            }).ToList();
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (ProductionProductionBodyData productBodyData in _viewModel._bodyDataSource)
                {
                    i++;
                    // As in the BOM check, the last body row is not visited, and an empty body
                    // returns false.
                    if (i < _viewModel._bodyDataSource.Count)
                    {
                        // Unlike the BOM check, a row without a product is skipped silently. Zero
                        // quantity is only tested further down, before any balance is touched.
                        if (productBodyData.Product.Id > 0)
                        {

                            foreach (ProductionProductionBodyData adhocbodydata in _viewModel._bodyDataSourceForAdhocProducts)
                            {
                                // Only ad hoc rows with a chosen component are checked; their
                                // requirement is the body quantity times the component's
                                // WeightLoss.
                                if (_viewModel._bodyDataSourceForAdhocProducts.Count > 0 &&
                                adhocbodydata.Component.Id > 0)
                                {
                                    if (productBodyData.Product.Name == adhocbodydata.FinishedProduct && productBodyData.RNo == adhocbodydata.AgainestRNo)
                                    {
                                        // When WeightLoss is zero, rawMatQty stays zero for this
                                        // component.
                                        rawMatQty = 0;
                                        if (adhocbodydata.WeightLoss != 0)
                                        {
                                            var mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productBodyData.Product.Id);
                                            if (mstBaseUnit.Weight > 0)
                                            {
                                                // The weight cancels, so this is Qty * WeightLoss
                                                // when the weight is positive. For example, Qty 10
                                                // and WeightLoss 0.2 give 2; a zero weight leaves
                                                // the requirement at zero.
                                                rawMatQty = ((productBodyData.Qty * mstBaseUnit.Weight) *
                                                adhocbodydata.WeightLoss / mstBaseUnit.Weight);
                                                rawMatQty = Convert.ToDecimal(rawMatQty.ToString("0.000000"));
                                            }
                                        }
                                        if (adhocbodydata.Component.Id > 0 && productBodyData.Qty > 0)
                                        {
                                            // The first ad hoc row with this component id holds
                                            // the running balance for that component, using the
                                            // same flag rules as the BOM check.
                                            var _innerBodydata = _viewModel._bodyDataSourceForAdhocProducts.
                                            Where(x => x.Component.Id.Equals(adhocbodydata.Component.Id)).ToList();
                                            if (_innerBodydata != null && _innerBodydata.Count > 0)
                                            {
                                                if (_innerBodydata[0].RawMatBalance == 0)
                                                {
                                                    if (_innerBodydata[0].Balance >= rawMatQty && _innerBodydata[0].RawMatBalCal != 1)
                                                    {
                                                        _innerBodydata[0].RawMatBalance = _innerBodydata[0].Balance - rawMatQty;
                                                        _innerBodydata[0].RawMatBalCal = 1;
                                                        adhocBalanceCalValue = true;
                                                    }
                                                    else
                                                    {
                                                        // The flag is set and the running balance is zero,
                                                        // so the component is used up and any later
                                                        // requirement fails.
                                                        if (_innerBodydata[0].RawMatBalCal == 1)
                                                        {
                                                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Adhoc --> '" + _innerBodydata[0].Component.Name +
                                                                " ' dosen't have enough balanceQty, \n remaining balanceQty is '" + _innerBodydata[0].RawMatBalance.ToString("0.00") +
                                                                "' \n given Qty is '" + rawMatQty.ToString("0.00") + "'");
                                                            return false;
                                                        }
                                                        else
                                                        {
                                                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Adhoc --> '" + _innerBodydata[0].Component.Name +
                                                                " ' dosen't have enough balanceQty, \n remaining balanceQty is '" + _innerBodydata[0].Balance.ToString("0.00") +
                                                                "' \n given Qty is '" + rawMatQty.ToString("0.00") + "'");
                                                            return false;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Later deductions for the same component come from
                                                    // the running balance; for example, 1.5 left and a
                                                    // need of 2 fails.
                                                    if (_innerBodydata[0].RawMatBalance >= rawMatQty)
                                                    {
                                                        _innerBodydata[0].RawMatBalance = _innerBodydata[0].RawMatBalance - rawMatQty;
                                                        adhocBalanceCalValue = true;
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Adhoc --> '" + _innerBodydata[0].Component.Name +
                                                            " ' dosen't have enough balanceQty, \n remaining balanceQty is '" + _innerBodydata[0].RawMatBalance.ToString("0.00") +
                                                            "' \n given Qty is '" + rawMatQty.ToString("0.00") + "'");
                                                        return false;
                                                    }
                                                }
                                            }
                                        }
                                        continue;
                                    }
                                }
                                else
                                {
                                    // A single ad hoc row with no component counts as passing, so
                                    // a receipt with no ad hoc components can return true.
                                    if (_viewModel._bodyDataSourceForAdhocProducts.Count == 1 &&
                                    adhocbodydata.Component.Id == 0)
                                    {
                                        adhocBalanceCalValue = true;
                                    }
                                }
                            }
                        }
                    }
                };
            }
            // True if a deduction succeeded or the only ad hoc row is empty; otherwise false, and
            // no message is shown when no row matched.
            return adhocBalanceCalValue;
        }

        private void SetRowPendingBalanceOfBOMInEditMode()
        {
            int i = 0;
            decimal rawMatQty = 0;
            // Resets the scratch balances before the edit-mode pass, in the same way as
            // DoBodyValidationForBalnceOfRawMaterials.
            _viewModel._bodyDataSourceForBOMProducts
            .Where(x => x.RawMatBalance > 0 || x.RawMatBalCal > 0).Select(x =>
            {
                x.RawMatBalance = 0;
                x.RawMatBalCal = 0;
                return x;
            }).ToList();
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (ProductionProductionBodyData productBodyData in _viewModel._bodyDataSource)
                {
                    i++;
                    // Walks the same body rows as the raw-material check, skipping the last row
                    // and any row without a product or with zero quantity, but shows no messages.
                    if (i < _viewModel._bodyDataSource.Count)
                    {
                        if (productBodyData.Product.Id > 0 && productBodyData.Qty > 0)
                        {
                            foreach (ProductionProductionBodyData bOMbodydata in _viewModel._bodyDataSourceForBOMProducts)
                            {
                                if (productBodyData.Product.Name == bOMbodydata.FinishedProduct && productBodyData.RNo == bOMbodydata.AgainestRNo)
                                {
                                    var ingpercentage = _viewModel._bodyDataSourceForBOMProducts.Sum(x => x.BOMPercentage);
                                    var mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productBodyData.Product.Id);
                                    rawMatQty = 0;
                                    if (bOMbodydata.BOMQty != 0)
                                    {
                                        if (mstBaseUnit.Weight > 0)
                                        {
                                            // The requirement uses the same formula as the
                                            // raw-material check, so that check subtracts exactly
                                            // what this pass adds back.
                                            rawMatQty = (productBodyData.Qty * mstBaseUnit.Weight +
                                                                            productBodyData.DamagedQty * mstBaseUnit.Weight +
                                                                            productBodyData.ScrapQty) * bOMbodydata.EffectiveQty / mstBaseUnit.Weight;
                                            rawMatQty = Convert.ToDecimal(rawMatQty.ToString("0.000000"));
                                        }
                                    }
                                    else
                                    {
                                        if (mstBaseUnit.Weight > 0)
                                        {
                                            rawMatQty = (productBodyData.Qty * mstBaseUnit.Weight +
                                                                        productBodyData.DamagedQty * mstBaseUnit.Weight +
                                                                        productBodyData.ScrapQty) * bOMbodydata.EffectiveQty / mstBaseUnit.Weight;
                                            rawMatQty = Convert.ToDecimal(rawMatQty.ToString("0.000000"));
                                        }
                                    }
                                    if (bOMbodydata.Product.Id > 0)
                                    {
                                        var _innerBodydata = _viewModel._bodyDataSourceForBOMProducts.
                                        Where(x => x.Product.Id.Equals(bOMbodydata.Product.Id)).ToList();

                                        if (_innerBodydata != null && _innerBodydata.Count > 0)
                                        {
                                            // On first touch, the material's running balance
                                            // becomes its stock Balance plus this requirement.
                                            // Later rows add theirs. For example, Balance 5 with
                                            // needs of 2 and 1 gives 8.
                                            if (_innerBodydata[0].RawMatBalCal != 1)
                                            {
                                                _innerBodydata[0].RawMatBalance = _innerBodydata[0].Balance + rawMatQty;
                                                _innerBodydata[0].RawMatBalCal = 1;
                                            }
                                            else
                                            {
                                                _innerBodydata[0].RawMatBalance = _innerBodydata[0].RawMatBalance + rawMatQty;
                                            }
                                        }
                                    }
                                    continue;
                                }
                            }
                        }
                    }
                };

                // Copies each material's summed balance from its first row into Balance on every
                // row of that material. The next raw-material check then starts from these raised
                // figures.
                foreach (ProductionProductionBodyData data in _viewModel._bodyDataSourceForBOMProducts)
                {
                    var _innerBodydata = _viewModel._bodyDataSourceForBOMProducts.
                                         Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();

                    i = 0;
                    for (; i < _innerBodydata.Count; i++)
                    {
                        _innerBodydata[i].Balance = _innerBodydata[0].RawMatBalance;

                    }
                };
                // Consumed quantities are recalculated again because Balance has just changed.
                _viewModel.GetConsumedQtyOfRamaterials();
                _viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
            }
        }
    }
}
