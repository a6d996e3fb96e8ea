/*
 * Handles row-number clicks and embedded combo boxes on the product master grids. Each row-number
 * click handler runs view-model validation rules through ListHelper.GetErrorInfo over a child
 * collection of the product in gridMstData.CurrentItem. On the first error it shows a message
 * through MSGHelper and returns; only when nothing fails does it call Accept on the clicked
 * CustomLabel. The combo Loaded and PreviewTextInput handlers build item lists for branches,
 * locations, ingredients and combination products and hand them to ConfigurationHelper, with
 * gridInsert deciding whether lists are filled for a new row. Most handlers catch exceptions and
 * show them as error messages.
 */
using PrivoLia;
using PrivoLia.MastersModel;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.ComponentModel;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using ValdaVio;
using System.Linq;
using FensaLia;
using System.Windows.Media;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductsMst.xaml
    /// </summary>
    public partial class ProductsMst : UserControl, IMaster
    {

        #region Edit Row No Click Events

        /// <summary>
        /// Validates the whole product list in two passes before accepting the clicked row-number
        /// label. Any failure shows one message and leaves the label unaccepted.
        /// </summary>
        void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DataGrid dg = gridMstData as DataGrid;
                // The first pass walks the grid's items in display order so the first invalid
                // product can be made current and selected, leaving the user on the row the
                // message reports.
                for (int rowId = 0; rowId < dg.Items.Count; rowId++)
                {
                    object item = dg.Items[rowId];
                    if (item is object)
                    {
                        MstProducts prod = item as MstProducts;
                        if (prod != null)
                        {
                            // Rules run only when some are loaded. The object returned by
                            // GetErrorInfo replaces prod, and its HasErrors and ErrorValue are
                            // what get checked.
                            if (_viewModel._productValidationrRules != null && _viewModel._productValidationrRules.Count > 0)
                                prod = lh.GetErrorInfo(prod, _viewModel._productValidationrRules);
                            if (prod.HasErrors)
                            {
                                dg.CurrentItem = prod;
                                dg.SelectedIndex = rowId;
                                msh.MessageBox(MessageType.Error, prod.ErrorValue);
                                return;
                            }

                        }
                    }
                }

                // The second pass covers the master collection, not just the displayed rows. Each
                // product must have no errors and at least one barcode, generic, reorder level,
                // supplier price and tax type. For the first product that fails, the checks below
                // report only the first failing condition in that order; for example, a product
                // with barcodes but no generics gets only the Generic message.
                foreach (MstProducts products in _viewModel._masterDB.MstProductss)
                {
                 
                    if (products.HasErrors
                        || products.ProductBarcodes == null || products.ProductBarcodes.Count == 0
                        || products.ProductGenerics == null || products.ProductGenerics.Count == 0
                        || products.ProductReorders == null || products.ProductReorders.Count == 0
                        || products.ProductSupplierPrices == null || products.ProductSupplierPrices.Count == 0
                        || products.ProductTaxTyps == null || products.ProductTaxTyps.Count == 0
                        )
                    {

                        if (products.HasErrors)
                        {
                            msh.MessageBox(MessageType.Error, products.ErrorValue);
                            return;
                        }
                        if (products.ProductBarcodes == null || products.ProductBarcodes.Count == 0)
                        {
                            msh.MessageBox(MessageType.Error, "There should be atleast one Barcode");
                            return;
                        }
                        if (products.ProductGenerics == null || products.ProductGenerics.Count == 0)
                        {
                            msh.MessageBox(MessageType.Error, "There should be atleast one Generic");
                            return;
                        }
                        if (products.ProductReorders == null || products.ProductReorders.Count == 0)
                        {
                            msh.MessageBox(MessageType.Error, "There should be atleast one Reorder Level");
                            return;
                        }
                        if (products.ProductSupplierPrices == null || products.ProductSupplierPrices.Count == 0)
                        {
                            msh.MessageBox(MessageType.Error, "There should be atleast one Supply product detail");
                            return;
                        }
                        if (products.ProductTaxTyps == null || products.ProductTaxTyps.Count == 0)
                        {
                            msh.MessageBox(MessageType.Error, "There should be atleast one Tax Type");
                            return;
                        }
                        break;

                    }
                }
                ((CustomLabel)e.OriginalSource).Accept();

            }
            catch (Exception ex)
            {
                // Any exception, such as an OriginalSource that is not a CustomLabel, is shown as
                // an error message rather than escaping the event handler.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Checks each tax type of the current product against the tax-type rules, and an empty
        /// collection goes straight to Accept. A null CurrentItem makes the property access throw,
        /// which the catch reports.
        /// </summary>
        void dgclTaxesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                
                foreach (ProductTaxTyp TaxTyp in ((MstProducts)gridMstData.CurrentItem).ProductTaxTyps)
                {
                    ProductTaxTyp checkedTaxTyp = lh.GetErrorInfo(TaxTyp, _viewModel._productTaxTypeValidationrRules);
                    if (checkedTaxTyp.HasErrors)
                    {
                        msh.MessageBox(MessageType.Error, checkedTaxTyp.ErrorValue);
                        return;
                    }

                }

                ((CustomLabel)e.OriginalSource).Accept();

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }

        }
        /// <summary>
        /// Same check for the alternative units collection, using the unit rules.
        /// </summary>
        void dgclAlternativeUnits_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {

                foreach (ProductUnits produnits in ((MstProducts)gridMstData.CurrentItem).ProductUnits)
                {
                    ProductUnits checkedUnits = lh.GetErrorInfo(produnits, _viewModel._productUnitsValidationrRules);
                    if (checkedUnits.HasErrors)
                    {
                        msh.MessageBox(MessageType.Error, checkedUnits.ErrorValue);
                        return;
                    }

                }

               
                ((CustomLabel)e.OriginalSource).Accept();

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Same check for reorder levels with the reorder rules; the first invalid entry stops the
        /// loop.
        /// </summary>
        private void dgclReorderRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                foreach (ProductReorder preOrder in ((MstProducts)gridMstData.CurrentItem).ProductReorders)
                {
                    ProductReorder checkedReorder = lh.GetErrorInfo(preOrder, _viewModel._productReorderValidationRules);
                    if (checkedReorder.HasErrors)
                    {
                        msh.MessageBox(MessageType.Error, checkedReorder.ErrorValue);
                        return;
                    }

                }
                ((CustomLabel)e.OriginalSource).Accept();

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region Product Reorder Level
        /// <summary>
        /// Prepares a reorder-level branch combo when its row appears. On a new row with no branch
        /// yet, the first entry of _branchlst becomes the default, so _branchlst needs at least one
        /// item there or the indexing throws, and this handler has no catch.
        /// </summary>
        void dgComboBranch_Loaded(object sender, RoutedEventArgs e)
        {

            ComboBox cb = sender as ComboBox;
            cb.Focus();
            cb.IsDropDownOpen = false;
            if (!(cb != null))
            {
                return;
            }
            ProductReorder productReorder = (ProductReorder)cb.DataContext;
            if (productReorder == null)
            {
                return;
            }
            if (!(productReorder.Branch != null) && gridInsert)
            {
                productReorder.Branch = (Branch)_viewModel._branchlst[0];
            }
            // The combo is bound to _branchlst before the helper call, which receives the row's
            // Branch, the view model's BranchList and the master data list.
            cb.ItemsSource = _viewModel._branchlst;
            List<CommonMstData> branchData = new List<CommonMstData>();
            if (gridInsert && productReorder.Branch == null)
            {
                branchData = _viewModel.GetCommonMstDataList(MstTypeId.Branch);
            }
            ch.GetMastersListInMasterLoadedEventForAllTypes(cb, productReorder.Branch, _viewModel.BranchList, branchData);

        }
        /// <summary>
        /// Fills a location combo for a reorder row. Locations are loaded only on a new row whose
        /// LocationId is 0 and whose combo has no ItemsSource yet, and only active ones with the
        /// current product's BranchId; later loads reuse what ItemsSource already holds.
        /// </summary>
        private void dgComboLocation_Loaded(object sender, RoutedEventArgs e)
        {

            try
            {
                ComboBox cb = sender as ComboBox;
                cb.IsDropDownOpen = false;
                if (!(cb != null))
                {
                    return;
                }
                ProductReorder proReorder = (ProductReorder)cb.DataContext;
                if ((proReorder != null))
                {
                    List<CommonMstData> locDat = new List<CommonMstData>();
                    if (proReorder.LocationId == 0 && gridInsert && cb.ItemsSource == null)
                    {
                        cb.ItemsSource = DataService.Get<Location>(item => item.IsActive == true && item.BranchID == ((MstProducts)gridMstData.CurrentItem).BranchId);
                        locDat = _viewModel.GetCommonMstDataList(MstTypeId.Location);
                    }
                    // When ItemsSource is still null, as on an existing row, the explicit cast
                    // passes null as the list to the helper.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cb, proReorder.LocationId, (List<PrivoLia.Location>)cb.ItemsSource, locDat);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }


        }
        /// <summary>
        /// Handles typing into a branch combo. On a new row an empty combo is first bound to
        /// _branchlst, then the helper matches input against Branch's string property with false as
        /// its flag.
        /// </summary>
        void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            ComboBox cb = sender as ComboBox;
            cb.IsDropDownOpen = false;
            if (!(cb != null))
            {
                return;
            }
            ProductReorder proReorder = (ProductReorder)cb.DataContext;
            if (proReorder == null)
            {
                return;
            }
            if (gridInsert && cb.ItemsSource == null)
            {
                cb.ItemsSource = _viewModel._branchlst;
            }

            ch.GetMastersListInMasterPreviewTextInputEventForAllTypes(cb, e, proReorder.Branch, lh.GetStringProperty(typeof(Branch)), false);
        }

        /// <summary>
        /// Rebuilds the location choices for the current reorder row after a branch is picked.
        /// Locations whose BranchID equals the picked branch's Id are fetched and sorted by Name;
        /// for example, picking branch 5 gives only branch-5 locations in alphabetical order.
        /// </summary>
        void dgComboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.IsDropDownOpen = false;
            if (!(cb != null))
            {
                return;
            }
            if (!(cb.SelectedItem != null))
            {
                return;
            }
            long bid = ((Branch)cb.SelectedItem).Id;
            ProductReorder proReorder = (ProductReorder)cb.DataContext;
            List<PrivoLia.Location> locs = DataService.Get<PrivoLia.Location>(item => item.BranchID == bid).OrderBy(x => x.Name).ToList<PrivoLia.Location>();

            var gridControl = gridReorderlevels;
            var view = (TableView)gridControl.View;

            // The sorted locations go to the ComboBoxEdit taken from the reorder grid's TableView
            // CurrentItem.
            ComboBoxEdit combLocs = view.CurrentItem as ComboBoxEdit;
            combLocs.ItemsSource = locs;
            // Each entry of _locationlst is matched by Id against the combo's items, and its
            // DataTag, read as a DataObject, decides the action. An active one removes the
            // matching item from the combo and copies the combo's ItemsSource to cb; an inactive
            // one removes the entry from locs. Both paths break, so only the first match per
            // location is handled.
            if (_viewModel._locationlst.Count > 0)
            {
                foreach (Location loc in _viewModel._locationlst)
                {
                    DataObject allocation = loc.DataTag as DataObject;
                    foreach (object obj in combLocs.Items)
                    {
                        Location itemLoc = obj as Location;
                        if (itemLoc != null)
                        {
                            if (loc.Id == itemLoc.Id)
                            {
                                if (allocation.IsActive)
                                {
                                    combLocs.Items.Remove(obj);
                                    cb.ItemsSource = combLocs.ItemsSource;

                                    break;
                                }
                                else
                                {
                                    locs.Remove(loc);
                                    break;
                                }

                            }
                        }
                    }

                }


            }
            // Clears the previous location so a location from the old branch is not kept after the
            // branch changes.
            proReorder.LocationId = 0;

        }

        #endregion

        #region Product Ingredients
        /// <summary>
        /// Validates every ingredient of the current product. An ingredient whose Product Id is
        /// non-zero is first reloaded from DataService, replacing the row's Product; entries with
        /// Id 0 are validated as they stand. AuditDataUpdate runs before the rules, and the first
        /// failing product stops the loop without Accept.
        /// </summary>
        void dgclIngradients_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {


                foreach (ProductIngradients pro in ((MstProducts)gridMstData.CurrentItem).ProductIngradients)
                {
                    if (pro.Product.Id != 0)
                    {
                        pro.Product = (PrivoLia.Product)DataService.Get(pro.Product.Id, pro.Product.GetType(), pro.Product);
                    }

                    pro.Product.AuditDataUpdate(pro.Product, false);
                    pro.Product = lh.GetErrorInfo(pro.Product, _viewModel._serProductValidationrRules);
                    if (pro.Product.HasErrors)
                    {
                        msh.MessageBox(MessageType.Error, pro.Product.ErrorValue);
                        return;
                    }

                }
                ((CustomLabel)e.OriginalSource).Accept();

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Builds the ingredient product list when its combo loads. The list always starts with a
        /// Product made from the current master product's Id and Name.
        /// </summary>
        void comboIngradient_Loaded(object sender, RoutedEventArgs e)
        {
            ft.Log("ProductsMst ", "Method: comboIngradient_Loaded() execution started.", null, LogType.Entry);
            try
            {
                ComboBox cb = sender as ComboBox;
                cb.Focus();
                cb.IsDropDownOpen = false;

                if (cb != null)
                {
                    // The combo starts with no items before the helper call below.
                    cb.ItemsSource = null;
                    ProductIngradients productSpec = (ProductIngradients)cb.DataContext;

                    if (productSpec != null)
                    {
                        List<CommonMstData> prodData = new List<CommonMstData>();
                        List<Product> prodList = new List<Product>() { new Product() { Id = ((MstProducts)gridMstData.CurrentItem).Id, Name = ((MstProducts)gridMstData.CurrentItem).Name } };
                        // Only an unset ingredient product (Id 0) gets the full list: all
                        // _products are appended, then the first entry whose Id equals
                        // Ingredient.Id is removed. With current product 12, _products holding 7
                        // and 30, and Ingredient.Id 7, the list ends as 12 then 30. If
                        // Ingredient.Id were 12, the leading entry would be the one removed.
                        if (productSpec.Product.Id == 0)
                        {
                            prodData = _viewModel.GetCommonMstDataList(MstTypeId.Product);
                            prodList.AddRange(_viewModel._products);
                            Product remove = prodList.FirstOrDefault(i => i.Id == productSpec.Ingredient.Id);
                            if (remove != null)
                            {
                                prodList.Remove(remove);
                            }
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, (object)productSpec.Product, (object)prodList, (object)prodData);
                        // After the helper fills the combo, Refresh redraws its items and the
                        // bound Product is marked IsSelectable.
                        cb.Items.Refresh();
                        productSpec.Product.IsSelectable = true;
                    }

                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);

            }
        }
        /// <summary>
        /// Typing support for the ingredient combo, which does nothing until the Loaded handler has
        /// given the combo an ItemsSource. It rebuilds the same list as comboIngradient_Loaded and
        /// passes it, with true, to the helper, matched on Product's string property.
        /// </summary>
        void comboIngradient_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.IsDropDownOpen = false;
            if ((cb != null))
            {
                if (cb.ItemsSource == null)
                {
                    return;
                }
                ProductIngradients pi = cb.DataContext as ProductIngradients;
                List<Product> prodList = new List<Product>() { new Product() { Id = ((MstProducts)gridMstData.CurrentItem).Id, Name = ((MstProducts)gridMstData.CurrentItem).Name } };
                if (pi.Product.Id == 0)
                {
                    prodList.AddRange(_viewModel._products);
                    Product remove = prodList.FirstOrDefault(i => i.Id == pi.Ingredient.Id);
                    if (remove != null)
                    {
                        prodList.Remove(remove);
                    }
                }
                ch.GetMastersListInMasterPreviewTextInputEventForAllTypes(cb, e, (object)pi.Product, lh.GetStringProperty(typeof(Product)), true, (object)prodList);
                cb.Items.Refresh();
                pi.Product.IsSelectable = true;
            }

        }

        #endregion


        #region Product SerialNo
        /// <summary>
        /// When a serial-number row's checkbox is ticked, the first ComboBox child of the Grid
        /// reached by calling FindAncestor&lt;Grid&gt; twice is enabled and its SelectedItem is set
        /// to 0. Rows whose DataContext is not a ProductSerialNo are ignored.
        /// </summary>
        void chbxIsSWR_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            ProductSerialNo producSrno = cb.DataContext as ProductSerialNo;
            if (producSrno != null)
            {
                Grid parentGrid = cb.FindAncestor<Grid>().FindAncestor<Grid>();
                ComboBox cbDamageRecordingscheme = parentGrid.Children.OfType<ComboBox>().Where(i => i.Name == i.Name).FirstOrDefault();
                cbDamageRecordingscheme.IsEnabled = true;
                cbDamageRecordingscheme.SelectedItem = 0;
            }
        }
        /// <summary>
        /// Reverse of chbxIsSWR_Checked: the same combo is disabled, with SelectedItem again set to
        /// 0.
        /// </summary>
        void chbxIsSWR_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            ProductSerialNo producSrno = cb.DataContext as ProductSerialNo;
            if (producSrno != null)
            {
                Grid parentGrid = cb.FindAncestor<Grid>().FindAncestor<Grid>()  ;
                ComboBox cbDamageRecordingscheme = parentGrid.Children.OfType<ComboBox>().Where(i => i.Name == i.Name).FirstOrDefault();
                cbDamageRecordingscheme.IsEnabled = false;
                cbDamageRecordingscheme.SelectedItem = 0;
            }
        
        }



        #endregion

        #region AdhocCost

        /// <summary>
        /// Adhoc costs of the current product go through the adhoc cost rules, and the first error
        /// blocks Accept.
        /// </summary>
        void dgclAdhocCost_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                foreach (ProductAdhocCost pac in ((MstProducts)gridMstData.CurrentItem).ProductAdhocCosts)
                {
                    ProductAdhocCost checkedCost = lh.GetErrorInfo(pac, _viewModel._productAdhocCostValidationRules);
                    if (checkedCost.HasErrors)
                    {
                        msh.MessageBox(MessageType.Error, checkedCost.ErrorValue);
                        return;
                    }

                }
                ((CustomLabel)e.OriginalSource).Accept();

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }


        #endregion

        #region CombinationItem
        /// <summary>
        /// Validates combination products the way the ingredient handler does, reloading each one
        /// with a non-zero Id from DataService.
        /// </summary>
        void dgclCombinationItemsRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                foreach (ProductCombination pcombination in ((MstProducts)gridMstData.CurrentItem).ProductCombinations)
                {
                    // A reload failure is shown in a DevExpress message box and the loop carries
                    // on, validating the Combination object already on the row.
                    try
                    {
                        if (pcombination.Combination.Id != 0)
                        {
                            pcombination.Combination = (PrivoLia.Product)DataService.Get(pcombination.Combination.Id, pcombination.Combination.GetType(), pcombination.Combination);
                        }
                    }
                    catch (Exception ex)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message);
                    }
                    {
                        pcombination.Combination.AuditDataUpdate(pcombination.Combination, false);
                        pcombination.Combination = lh.GetErrorInfo(pcombination.Combination, _viewModel._combinationValidationRules);
                        if (pcombination.Combination.HasErrors)
                        {
                            msh.MessageBox(MessageType.Error, pcombination.Combination.ErrorValue);
                            return;
                        }
                    }
                }
                ((CustomLabel)e.OriginalSource).Accept();

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Builds the combination product list when its combo loads, starting with the current
        /// master product's Id and Name.
        /// </summary>
        void comboCombinationItems_Loaded(object sender, RoutedEventArgs e)
        {
            ft.Log("ProductMst ", "Method: comboCombinationItems_Loaded() execution started.", null, LogType.Entry);

            try
            {
                ComboBox cb = sender as ComboBox;
                cb.Focus();

                if (cb != null)
                {
                    cb.ItemsSource = null;
                    ProductCombination productCombi = (ProductCombination)cb.DataContext;
                    if (productCombi != null)
                    {
                        List<CommonMstData> prodData = new List<CommonMstData>();
                        List<Product> prodList = new List<Product>() { new Product() { Id = ((MstProducts)gridMstData.CurrentItem).Id, Name = ((MstProducts)gridMstData.CurrentItem).Name } };
                        // Unlike the ingredient combo, this list is widened when gridInsert is
                        // false rather than when the product is unset. It appends all _products
                        // and drops the first entry whose Id equals Combination.Id, so with
                        // Combination.Id 30 and _products 7 and 30, the list becomes the current
                        // product then 7.
                        if (!gridInsert)
                        {
                            prodData = _viewModel.GetCommonMstDataList(MstTypeId.Product);
                            prodList.AddRange(_viewModel._products);
                            Product remove = prodList.FirstOrDefault(i => i.Id == productCombi.Combination.Id);
                            if (remove != null)
                            {
                                prodList.Remove(remove);
                            }
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, (object)productCombi.Combination, (object)prodList, (object)prodData);
                        cb.Items.Refresh();
                        productCombi.Combination.IsSelectable = true;
                    }

                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);

            }
        }

        /// <summary>
        /// Typing support for the combination combo, skipped until ItemsSource is set.
        /// </summary>
        void comboCombinationItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.IsDropDownOpen = false;
            if ((cb != null))
            {
                if (cb.ItemsSource == null)
                {
                    return;
                }
                ProductCombination pc = cb.DataContext as ProductCombination;
                List<Product> prodList = new List<Product>() { new Product() { Id = ((MstProducts)gridMstData.CurrentItem).Id, Name = ((MstProducts)gridMstData.CurrentItem).Name } };
                // This branch runs only when Combination.Id is 0, so the removal below drops the
                // first list entry with Id 0, if there is one.
                if (pc.Combination.Id == 0)
                {
                    prodList.AddRange(_viewModel._products);
                    Product remove = prodList.FirstOrDefault(i => i.Id == pc.Combination.Id);
                    if (remove != null)
                    {
                        prodList.Remove(remove);
                    }
                }
                ch.GetMastersListInMasterPreviewTextInputEventForAllTypes(cb, e, (object)pc.Combination, lh.GetStringProperty(typeof(Product)), true, (object)prodList);
                cb.Items.Refresh();
                pc.Combination.IsSelectable = true;
            }

        }

        #endregion  

        #region Color Event Handlers
        /// <summary>
        /// Every color of the current product is given the same ColorId, the clicked label's
        /// EditValue, before the color rules run on it. EditValue must hold a boxed long; anything
        /// else throws at the unboxing, and the catch reports it.
        /// </summary>
        void dgclColorRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                foreach (ProductColor color in ((MstProducts)gridMstData.CurrentItem).ProductColors)
                {
                    {
                        color.ColorId = (long)((CustomLabel)e.OriginalSource).EditValue;
                        ProductColor checkedColor = lh.GetErrorInfo(color, _viewModel._productColorValidationrRules);
                        if (checkedColor.HasErrors)
                        {
                            msh.MessageBox(MessageType.Error, checkedColor.ErrorValue);
                            return;
                        }
                    }
                }
                ((CustomLabel)e.OriginalSource).Accept();

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region Stages Event Handlers

        /// <summary>
        /// Stages of the current product go through the stage rules, and the first error blocks
        /// Accept.
        /// </summary>
        void dgclStages_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {

                foreach (PrivoLia.ProductStage produnits in ((MstProducts)gridMstData.CurrentItem).ProductStages)
                {
                    PrivoLia.ProductStage checkedStage = lh.GetErrorInfo(produnits, _viewModel._productstagesValidationRules);
                    if (checkedStage.HasErrors)
                    {
                        msh.MessageBox(MessageType.Error, checkedStage.ErrorValue);
                        return;
                    }

                }


                ((CustomLabel)e.OriginalSource).Accept();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region SizeSetEvent Handlers

        /// <summary>
        /// An empty size set collection goes straight to Accept. A null CurrentItem throws on the
        /// property access and is reported by the catch.
        /// </summary>
        private void dgclSizeSetRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Every size set is checked against the rules before Accept.
                foreach (ProductSizeSet sizeset in ((MstProducts)gridMstData.CurrentItem).ProductSizeSets)
                {
                    {

                        ProductSizeSet checkedSizeSet = lh.GetErrorInfo(sizeset, _viewModel._productSizeSetValidationrRules);
                        if (checkedSizeSet.HasErrors)
                        {
                            msh.MessageBox(MessageType.Error, checkedSizeSet.ErrorValue);
                            return;
                        }
                    }
                }
                ((CustomLabel)e.OriginalSource).Accept();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
              }

        #endregion

    }
}
