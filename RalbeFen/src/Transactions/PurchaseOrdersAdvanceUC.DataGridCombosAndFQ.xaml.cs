/*
 * Event handlers behind the purchase order grid, all reading and writing the row collection
 * `_viewModel._bodyDataSource` and the `dgBody` grid. SetBarcodePreviousQty recomputes, for every
 * serial entry in every row, a quantity summed across matching rows. It then shifts the row's
 * available and previous quantities by the change. Dialog handlers open import-cost, calculator
 * and LTI windows and copy their results back into the view model or the current row. The master
 * combo boxes (brand, category, subcategory, color, size, type, subtype) all pass their type id
 * and list to methods on `ch`. The free-quantity checkbox locks or unlocks the Qty cell of its
 * row.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Masters;
using RalbeFen.Tools;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;


namespace RalbeFen.Transactions
{
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        /// <summary>
        /// For each serial entry, recomputes PreviousQty from every body row holding the same
        /// serial. When `fromFirstTimeEdit` is false, it also moves the available and previous
        /// totals by the difference between the new and old values.
        /// </summary>
        private void SetBarcodePreviousQty(bool fromFirstTimeEdit)
        {
            foreach(PurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                // Each serial entry of a row is handled on its own, so a row with three entries
                // gets three recomputations and up to three adjustments of its own totals.
                foreach(RMAData rData in data.RMADataSource)
                {
                    // With any of these options on, rows must also agree on margin, MRP, purchase
                    // and sales rates, sale discount and expiry date (date part only) to be
                    // grouped; otherwise the product id alone decides.
                    if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments)
                        || LoginUserOptions.EnableFootwear)
                    {
                        decimal previousQty = 0;

                        // The old value is kept before it is overwritten, because the adjustment
                        // below needs the difference between old and new.
                        previousQty = rData.PreviousQty;

                        // Serials are compared with ToLower, so "ab12" and "AB12" match. A
                        // matching row adds GetRMAQty(IsUnique, Qty + FreeQty, Product) once per
                        // matching entry it holds. Example: rows A and B, each with one matching
                        // entry and a value of 2, give 4. The current row is in the collection, so
                        // it always counts itself.
                        rData.PreviousQty = _viewModel._bodyDataSource
                            .Where(x => x.Product.Id.Equals(data.Product.Id)
                            && x.MarginPercentage.Equals(data.MarginPercentage) && x.MRP.Equals(data.MRP)
                            && x.PRate.Equals(data.PRate) && x.SalesRate.Equals(data.SalesRate)
                            && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage)
                            && x.ExpiryDate.Date.Equals(data.ExpiryDate.Date)
                            && x.RMADataSource.ToList().Where(
                                y => y.SerialNo.ToLower().Equals(
                                    rData.SerialNo.ToLower())) != null
                            && (x.RMADataSource.ToList().Where(
                                y => y.SerialNo.ToLower().Equals(
                                    rData.SerialNo.ToLower())).ToList().Count > 0
                            )).Sum(x => x.RMADataSource.ToList().Where(
                                    y => y.SerialNo.ToLower().Equals(
                                        rData.SerialNo.ToLower())).Sum(
                                y => _viewModel.GetRMAQty(x.IsUnique, x.Qty + x.FreeQty, x.Product)));

                        // On a first-time edit only PreviousQty is set; the available and row
                        // totals are left alone.
                        if (!fromFirstTimeEdit)
                        {
                            // Applies the difference rather than the new value. Example: old 2,
                            // new 5 adds 3 to the entry's and the row's ValidAvailableQty and to
                            // the row's PreviousQty.
                            rData.ValidAvailableQty = rData.ValidAvailableQty - previousQty + rData.PreviousQty;
                            data.ValidAvailableQty = data.ValidAvailableQty - previousQty + rData.PreviousQty;
                            // The row's PreviousQty collects the differences of all its serial
                            // entries, one per loop pass.
                            data.PreviousQty = data.PreviousQty - previousQty + rData.PreviousQty;
                        }
                    }
                    else
                    {
                        // Same old-value capture as the option branch, needed for the difference
                        // below.
                        decimal previousQty = 0;

                        previousQty = rData.PreviousQty;

                        // Matches on product id and serial only, with the same per-entry summing
                        // as the option branch.
                        rData.PreviousQty = _viewModel._bodyDataSource
                            .Where(x => x.Product.Id.Equals(data.Product.Id)
                            && x.RMADataSource.ToList().Where(
                                y => y.SerialNo.ToLower().Equals(
                                    rData.SerialNo.ToLower())) != null
                            && (x.RMADataSource.ToList().Where(
                                y => y.SerialNo.ToLower().Equals(
                                    rData.SerialNo.ToLower())).ToList().Count > 0
                            )).Sum(x => x.RMADataSource.ToList().Where(
                                    y => y.SerialNo.ToLower().Equals(
                                        rData.SerialNo.ToLower())).Sum(
                                y => _viewModel.GetRMAQty(x.IsUnique, x.Qty + x.FreeQty, x.Product)));

                        // Same rule as above: first-time edits set only the recomputed value.
                        if (!fromFirstTimeEdit)
                        {
                            // Same delta update as the option branch. Example: old 4, new 1 lowers
                            // each of the three totals by 3.
                            rData.ValidAvailableQty = rData.ValidAvailableQty - previousQty + rData.PreviousQty;
                            data.ValidAvailableQty = data.ValidAvailableQty - previousQty + rData.PreviousQty;
                            data.PreviousQty = data.PreviousQty - previousQty + rData.PreviousQty;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the import-costs dialog on the view model and acts only when OK was clicked.
        /// </summary>
        private void btnImportsCosts_Click(object sender, RoutedEventArgs e)
        {
            ImportCosts ic = new ImportCosts(_viewModel);
            ic.cwin.ShowDialog();

            if (ic.cwin.OKClicked)
            {
                // A failed validation keeps the previous import-cost list, but the summary below
                // is still refreshed.
                if (ic.Validation())
                {
                    _viewModel._importCostsDataSource = ic._importCostsDataSource;
                }

                // Runs after any OK, so the summary reflects whichever list the view model holds
                // now.
                _viewModel.UpdateImportCostsSummary();
            }
        }
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }
        /// <summary>
        /// Opens the calculator on the current grid row, passing the header's Inclusive flag.
        /// </summary>
        private void miCalculator_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;

            PurchaseVouchersBodyData pData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;

            CalculatorUC cuc = new CalculatorUC(pData, _viewModel._headerData.Inclusive);

            // The rate is copied back only when OK was clicked and the current cell's item is a
            // body row.
            if (cuc.win.OKClicked && pData != null)
            {
                pData.Rate = cuc._calculatordata.Rate;
            }
        }
        /// <summary>
        /// The Loaded handler for the brand combo in a grid row. While
        /// `ProductComboBox.accoountWindowOpened` is set, it does nothing.
        /// </summary>
        private void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbCategory = sender as ComboBox;

            if (cbCategory != null)
            {
                if(!ProductComboBox.accoountWindowOpened)
                {
                    cbCategory.Focus();

                    // The combo's data context is the grid row, which supplies the selected brand.
                    PurchaseVouchersBodyData pData = cbCategory.DataContext as PurchaseVouchersBodyData;

                    if (pData != null)
                    {
                        // Starts empty, so a row that already has a brand sends no top-50 list.
                        var Top50MasterData = new List<CommonMstData>();
                        // An Id of 0 means no brand is chosen yet; only then are the top 50 brand
                        // masters read from the database.
                        if (pData.Brand.Id == 0)
                        {
                             Top50MasterData = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.BRAND, MasterType.MASTER);
                        }
                        // Passes the row's current brand, the full brand list and the top-50 list
                        // (empty when a brand is set) to `ch`.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbCategory, pData.Brand, _viewModel.BrandList, Top50MasterData);
                    }
                }
            }
        }
        /// <summary>
        /// Typing in the brand combo is forwarded to `ch` with the brand type id, the brand list,
        /// MasterType.MASTER and 0.
        /// </summary>
        private void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.BRAND, sender as ComboBox, e, _viewModel.BrandList, MasterType.MASTER, 0);
        }
        /// <summary>
        /// Key presses in the brand combo are forwarded with the same arguments as text input.
        /// </summary>
        private void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.BRAND, sender as ComboBox, e, _viewModel.BrandList, MasterType.MASTER, 0);
        }
        /// <summary>
        /// Same pattern as the brand combo, with category ids and lists; the database is read only
        /// when Category.Id is 0.
        /// </summary>
        private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbCategory = sender as ComboBox;

            if (cbCategory != null)
            {
                if(!ProductComboBox.accoountWindowOpened)
                {
                    cbCategory.Focus();

                    PurchaseVouchersBodyData pData = cbCategory.DataContext as PurchaseVouchersBodyData;

                    if (pData != null)
                    {
                        var Top50MasterData = new List<CommonMstData>();
                        if (pData.Category.Id == 0)
                        {
                             Top50MasterData = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.CATEGORY, MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbCategory, pData.Category, _viewModel.CategoryList, Top50MasterData);
                    }
                }
            }
        }
        /// <summary>
        /// Forwards typed text with the category type id and list.
        /// </summary>
        private void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.CATEGORY, sender as ComboBox, e, _viewModel.CategoryList, MasterType.MASTER, 0);
        }
        private void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.CATEGORY, sender as ComboBox, e, _viewModel.CategoryList, MasterType.MASTER, 0);
        }
        /// <summary>
        /// Same pattern for subcategory; the top 50 are fetched only when SubCategory.Id is 0.
        /// </summary>
        private void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbCategory = sender as ComboBox;

            if (cbCategory != null)
            {
                if(!ProductComboBox.accoountWindowOpened)
                {
                    cbCategory.Focus();

                    PurchaseVouchersBodyData pData = cbCategory.DataContext as PurchaseVouchersBodyData;

                    if (pData != null)
                    {
                        var Top50MasterData = new List<CommonMstData>();
                        if (pData.SubCategory.Id == 0)
                        {
                             Top50MasterData = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SUBCATEGORY, MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbCategory, pData.SubCategory, _viewModel.SubCategoryList, Top50MasterData);
                    }
                }
            }
        }
        private void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SUBCATEGORY, sender as ComboBox, e, _viewModel.SubCategoryList, MasterType.MASTER, 0);
        }
        private void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SUBCATEGORY, sender as ComboBox, e, _viewModel.SubCategoryList, MasterType.MASTER, 0);
        }
        /// <summary>
        /// Same pattern for color; the top 50 are fetched only when Color.Id is 0.
        /// </summary>
        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbCategory = sender as ComboBox;

            if (cbCategory != null)
            {
                if(!ProductComboBox.accoountWindowOpened)
                {
                    cbCategory.Focus();

                    PurchaseVouchersBodyData pData = cbCategory.DataContext as PurchaseVouchersBodyData;

                    if (pData != null)
                    {
                        var Top50MasterData = new List<CommonMstData>();
                        if (pData.Color.Id == 0)
                        {
                             Top50MasterData = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.COLOR, MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbCategory, pData.Color, _viewModel.ColorList, Top50MasterData);
                    }
                }
            }
        }
        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.COLOR, sender as ComboBox, e, _viewModel.ColorList, MasterType.MASTER, 0);
        }
        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.COLOR, sender as ComboBox, e, _viewModel.ColorList, MasterType.MASTER, 0);
        }
        /// <summary>
        /// Same pattern for size; the top 50 are fetched only when Size.Id is 0.
        /// </summary>
        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbCategory = sender as ComboBox;

            if (cbCategory != null)
            {
                if(!ProductComboBox.accoountWindowOpened)
                {
                    cbCategory.Focus();

                    PurchaseVouchersBodyData pData = cbCategory.DataContext as PurchaseVouchersBodyData;

                    if (pData != null)
                    {
                        var Top50MasterData = new List<CommonMstData>();
                        if (pData.Size.Id == 0)
                        {
                             Top50MasterData = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SIZE, MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbCategory, pData.Size, _viewModel.SizeList, Top50MasterData);
                    }
                }
            }
        }
        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SIZE, sender as ComboBox, e, _viewModel.SizeList, MasterType.MASTER, 0);
        }
        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SIZE, sender as ComboBox, e, _viewModel.SizeList, MasterType.MASTER, 0);
        }

        /// <summary>
        /// Runs only with RMA enabled, and changes the row header's context menu before it opens.
        /// </summary>
        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if(LoginUserOptions.EnableRMA)
            {
                ReportDataGridRowHeaderLabel dataGr = sender as ReportDataGridRowHeaderLabel;
                if (dataGr != null)
                {
                    List<MenuItem> lstMenuItem = new List<MenuItem>();
                    var myContextMenu = dataGr.ContextMenu;
                    if (myContextMenu != null)
                    {
                        if (myContextMenu.HasItems)
                        {
                            lstMenuItem = myContextMenu.Items.Cast<MenuItem>().ToList();
                            if (lstMenuItem != null)
                            {
                                // Hides the second item, but only if it is headed "Insert";
                                // checking both position and header keeps a reordered menu from
                                // losing the wrong item.
                                if ((lstMenuItem.Count > 1) && (lstMenuItem[1].Header.ToString() == "Insert"))
                                {
                                    lstMenuItem[1].Visibility = Visibility.Collapsed;
                                }
                                // In garments mode, shows the fifth item only when its header
                                // reads "Modify By Style No".
                                if(LoginUserOptions.EnableGarments)
                                {
                                    if ((lstMenuItem.Count > 4) && (lstMenuItem[4].Header.ToString() == "Modify By Style No"))
                                    {
                                        lstMenuItem[4].Visibility = Visibility.Visible;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            
        }
        /// <summary>
        /// Gives the history button keyboard focus as soon as it loads.
        /// </summary>
        private void btnHistory_Loaded(object sender, RoutedEventArgs e)
        {
            CustomButton cb = sender as CustomButton;
            cb.Focus();
        }
        /// <summary>
        /// Gives the expiry date picker focus when it loads.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            TransDefaultDatePicker td = sender as TransDefaultDatePicker;
            td.Focus();
        }
        /// <summary>
        /// Needs a current row whose product id is above 0; otherwise it shows an error and stops.
        /// </summary>
        private void btnLTI_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;

            PurchaseVouchersBodyData pData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;

            if (pData != null && pData.Product != null && pData.Product.Id > 0)
            {
                // The result is read from `_cwin.OKClicked` straight after the window is built.
                LTIWindowUC ltiw = new LTIWindowUC(pData.Product);
                if (ltiw._cwin.OKClicked)
                {
                    if (ltiw._bodyDataSource != null)
                        if (ltiw._bodyDataSource.Count > 0)
                        {
                            // Only rows marked Select count, and the first of them sets the row's
                            // Rate; with none selected the rate stays as it was.
                            var list = ltiw._bodyDataSource.Where(x => x.Select).ToList();
                            if (list != null)
                            {
                                if (list.Count > 0)
                                {
                                    pData.Rate = list[0].Rate;
                                }
                            }
                        }
                }

                // Runs whether or not OK was clicked, when the sender is a Button. LTIContent
                // becomes the rate rounded to two places, so 12.3456 shows as "12.35".
                if (sender is Button)
                {
                    pData.LTIContent = Math.Round(pData.Rate, 2).ToString();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the product.");
            }
        }
        /// <summary>
        /// Gives the LTI button focus when it loads, if the sender is a Button.
        /// </summary>
        private void btnLTI_Loaded(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;

            if (button != null)
            {
                button.Focus();
            }
        }
        /// <summary>
        /// Checking the free-quantity box passes false to DisableQtyField, which zeroes the row's
        /// Qty and disables its Qty cell.
        /// </summary>
        private void chbxIsFQ_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                PurchaseVouchersBodyData pData = cb.DataContext as PurchaseVouchersBodyData;

                if (pData != null)
                {
                    DisableQtyField(pData, false);
                }
            }
        }
        /// <summary>
        /// `enable` true unlocks the Qty cell; false zeroes Qty and locks it. Because the grid may
        /// not have generated the row or its cells yet, it retries after layout and scrolling.
        /// </summary>
        private void DisableQtyField(PurchaseVouchersBodyData data, bool enable)
        {
            // The row's position in the collection is used to find its container in the grid.
            int rowIndex = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow dgrow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);

            // A null container means the row has no generated container; layout is updated and the
            // row scrolled into view before trying again.
            if (dgrow == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[rowIndex]);
                dgrow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            }

            if (dgrow != null)
            {
                // The cells presenter inside the row holds the cell containers.
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(dgrow);

                // If the presenter is missing, the grid is scrolled to the row and first column
                // before one more try.
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(rowIndex, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(dgrow);
                }

                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // Qty is zeroed before the cell lookup, so it is cleared even when the Qty
                        // cell is not found.
                        if (!enable)
                            data.Qty = 0;

                        // The column index is taken from the live column collection, so it follows
                        // the Qty column if columns are reordered.
                        int colIndex = dgBody.Columns.IndexOf(dgtcQty);

                        DataGridCell mmc = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(colIndex);

                        if (mmc != null)
                        {
                            // Only the cell's enabled state changes; the bound value is left as it
                            // is.
                            mmc.IsEnabled = enable;
                        }
                    }
                }
            }            
        }
        /// <summary>
        /// Unchecking passes true, which re-enables the Qty cell without changing Qty.
        /// </summary>
        private void chbxIsFQ_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                PurchaseVouchersBodyData pData = cb.DataContext as PurchaseVouchersBodyData;

                if (pData != null)
                {
                    DisableQtyField(pData, true);
                }
            }
        }
        /// <summary>
        /// Garments takes precedence over footwear; with neither option on, the click does nothing.
        /// </summary>
        private void btnAddProducts_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableGarments)
            {
                // In garments mode, IsMB of 0 takes the retail path and any other value the MB
                // path.
                if (_viewModel._productDetailsData.IsMB == 0)
                {
                    GenerateClickButtonProcessForRetail();
                }
                else
                {
                    GarmentsAndFootwearProductDetailsForMBProduct();
                }
            }
            else if (LoginUserOptions.EnableFootwear)
            {
                // Footwear reads IsMBProduct instead of IsMB to choose between the footwear window
                // and the shared MB path.
                if (_viewModel._productDetailsData.IsMBProduct == 0)
                {
                    ProductDetailsForFootWearWindow();
                }
                else
                {
                    GarmentsAndFootwearProductDetailsForMBProduct();
                }
            }
        }
        /// <summary>
        /// Same pattern for type; the top 50 are fetched only when Type.Id is 0.
        /// </summary>
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbCategory = sender as ComboBox;

            if (cbCategory != null)
            {
                if(!ProductComboBox.accoountWindowOpened)
                {
                    cbCategory.Focus();

                    PurchaseVouchersBodyData pData = cbCategory.DataContext as PurchaseVouchersBodyData;

                    if (pData != null)
                    {
                        var Top50MasterData = new List<CommonMstData>();
                        if (pData.Type.Id == 0)
                        {
                             Top50MasterData = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.TYPE, MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbCategory, pData.Type, _viewModel.TypeList, Top50MasterData);
                    }
                }
            }
        }
        /// <summary>
        /// Forwards typed text with the type id and list.
        /// </summary>
        private void dgComboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.TYPE, sender as ComboBox, e, _viewModel.TypeList, MasterType.MASTER, 0);
        }
        private void dgComboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.TYPE, sender as ComboBox, e, _viewModel.TypeList, MasterType.MASTER, 0);
        }
        /// <summary>
        /// Same pattern for subtype; the top 50 are fetched only when SubType.Id is 0.
        /// </summary>
        private void dgComboSubType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbCategory = sender as ComboBox;

            if (cbCategory != null)
            {
                if(!ProductComboBox.accoountWindowOpened)
                {
                    cbCategory.Focus();

                    PurchaseVouchersBodyData pData = cbCategory.DataContext as PurchaseVouchersBodyData;

                    if (pData != null)
                    {
                        var Top50MasterData = new List<CommonMstData>();
                        if (pData.SubType.Id == 0)
                        {
                             Top50MasterData = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SUBTYPE, MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbCategory, pData.SubType, _viewModel.SubTypeList, Top50MasterData);
                    }
                }
            }
        }
        private void dgComboSubType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SUBTYPE, sender as ComboBox, e, _viewModel.SubTypeList, MasterType.MASTER, 0);
        }
        /// <summary>
        /// Forwards key presses with the subtype id and list, like the other master combos.
        /// </summary>
        private void dgComboSubType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SUBTYPE, sender as ComboBox, e, _viewModel.SubTypeList, MasterType.MASTER, 0);
        }
    }
}
