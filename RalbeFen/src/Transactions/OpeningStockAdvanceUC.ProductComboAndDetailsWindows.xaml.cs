/*
 * Partial code for the opening-stock entry screen that drives the product column of the body grid
 * and the size-detail pop-up windows that fill that grid. When a product combo loads or gets typed
 * input, it fetches product masters; the header's DNIP value picks purchase products when it is 1
 * and sales products otherwise. Changing a row's product can enable or disable that row's colour
 * and size cells, based on the product's barcode type. The footwear and garments windows are kept
 * in the tempCWin, tempFootWearUC and tempUC fields until their OK button copies each positive
 * quantity into the grid's last row and appends a fresh empty row. Header check boxes and buttons
 * show or hide entry panels, or copy expiry date, MRP and scheme values across the existing body
 * rows.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for OpeningStockAdvanceUC.xaml
    /// </summary>
    public partial class OpeningStockAdvanceUC : UserControl, TalleTor.Rules.ITransaction
    {
        /// <summary>
        /// Gathers the serial numbers of every body row's RMA list into one flat, lower-cased list,
        /// in row order and then serial order. Rows whose RMADataSource is null or empty add
        /// nothing, and duplicates are kept. Example: row A with "AB1" and "Ab2", row B with no RMA
        /// list and row C with "X9" give ["ab1", "ab2", "x9"]; with no serials at all an empty list
        /// is returned.
        /// </summary>
        private List<string> GetBarcodeList()
        {
            List<string> barcodedetails = new List<string>();
            // Builds one list of lower-cased serials per qualifying row; the nested loops below
            // flatten these lists.
            var rmadetailsForAllRows = _viewModel._bodyDataSource.Where(x => x.RMADataSource != null && x.RMADataSource.Count > 0).Select(x => x.RMADataSource.Select(y => y.SerialNo.ToLower()).ToList()).ToList();
            if (rmadetailsForAllRows != null && rmadetailsForAllRows.Count > 0)
            {
                foreach (List<string> item in rmadetailsForAllRows)
                {
                    foreach (string item1 in item)
                    {
                        barcodedetails.Add(item1);
                    }
                }
            }
            return barcodedetails;
        }

        #region ProductCombobox Events

        /// <summary>
        /// Fills a product combo when it is created. It only focuses the combo and loads its items
        /// while constructorOpen is set and the static ProductComboBox.accoountWindowOpened flag is
        /// clear. The KeyUp handler is attached in every case, including when both of these checks
        /// fail.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    OpeningStockAdvanceBodyData currentData = comboBox.DataContext as OpeningStockAdvanceBodyData;
                    if (currentData != null)
                    {
                        List<CommonMstData> temp = new List<CommonMstData>();
                        // A row with no product yet (Id 0) gets up to the top 50 masters from the
                        // database as a starting list. A row that already has a product passes an
                        // empty temp list, so the helper works from the row's current product and
                        // the full ProductList.
                        if (currentData.Product.Id == 0)
                        {
                            // DNIP of 1 selects purchase products; any other value selects sales
                            // products, the same choice made in comboProduct_PreviewTextInput.
                            if (_viewModel._headerData.DNIP == 1)
                                temp = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.product, MasterType.PurchaseProduct);
                            else
                                temp = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.product, MasterType.SalesProduct);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, currentData.Product, _viewModel.ProductList, temp);
                    }
                }
                comboBox.KeyUp += comboProduct_KeyUp;
            }
        }

        /// <summary>
        /// Sends each typed character to the shared helper for type-ahead search over ProductList.
        /// The product kind depends on DNIP in the same way as in comboProduct_Loaded.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._headerData.DNIP == 1)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.product, sender as ComboBox, e, _viewModel.ProductList, MasterType.PurchaseProduct);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.product, sender as ComboBox, e, _viewModel.ProductList, MasterType.SalesProduct);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        #endregion

        #region Empty Product Combobox Master Item Went to Open Accounts Master

        /// <summary>
        /// Opens the master screen that matches the combo's TypeId in the main window's content
        /// panel. It does nothing for a TypeId of 0 or below, or when no main window is found. The
        /// [0] index expects exactly one matching menu item and throws when none matches.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                LandevelMenuItemData menuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanelHelper mwpHelper = new MainWindowPanelHelper();
                MainWindowPanel mainwindow = mwpHelper.GetMainWindow();
                if (mainwindow != null)
                {
                    mwpHelper.AssignScreenToContentPanel(mainwindow, menuItemData.MenuItemId);
                    // Minimizing is switched off while that master screen is shown. The combo's
                    // TypeId is stored in the static ProductComboBox.typeIdOfComboBox so other
                    // code can read it later.
                    mainwindow.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
        #endregion

        #region ProductChanged For Disable DataGrid Columns
        /// <summary>
        /// Works only when the RMA option is on, when at least one of the colour and size columns
        /// is visible, and when at least one of them is editable. Otherwise a product change leaves
        /// the row's cells as they are.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (((dgColor.Visibility == Visibility.Visible || dgSize.Visibility == Visibility.Visible) && (!dgColor.IsReadOnly || !dgSize.IsReadOnly)))
                {
                    var comboBox = sender as ComboBox;
                    if (comboBox != null)
                    {
                        OpeningStockAdvanceBodyData currentData = comboBox.DataContext as OpeningStockAdvanceBodyData;
                        if (currentData != null)
                        {
                            this.DisableColorAndSizeFieldsBasedOnProductBarcodeType(currentData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the visual row and cell presenter for one body item, then enables or disables its
        /// visible colour and size cells. A product whose barcode type is none of QRCode, NONE,
        /// DataMatrix, GS1128 and MSI has its colour and size cleared and both cells disabled. Any
        /// other product, or a row with no product, gets both cells enabled.
        /// </summary>
        private void DisableColorAndSizeFieldsBasedOnProductBarcodeType(OpeningStockAdvanceBodyData data)
        {
            var index = _viewModel._bodyDataSource.IndexOf(data);
            var row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            // A virtualized DataGrid may not have built a container for an off-screen row yet. The
            // layout update and ScrollIntoView make it build one before the second lookup.
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            if (row != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                // The cells presenter can also be missing until the row is scrolled into view at
                // the first column, so that lookup is tried again as well.
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(dgBody.Items[index], dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // Holds the column indexes of the colour and size columns that are
                        // visible. IndexOf gives -1 for a column that is not in dgBody.Columns,
                        // and the loops below skip such values.
                        List<int> quantityTypes = new List<int>();
                        if (dgColor.Visibility == Visibility.Visible)
                        {
                            quantityTypes.Add(dgBody.Columns.IndexOf(dgColor));
                        }
                        if (dgSize.Visibility == Visibility.Visible)
                        {
                            quantityTypes.Add(dgBody.Columns.IndexOf(dgSize));
                        }
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            MasterPropertiesHelper helper = new MasterPropertiesHelper();
                            MstBaseUnitData product = helper.GetMstBaseUnitDataByGivenId(data.Product.Id);
                            // The product master is loaded again by Id to read its
                            // IsSerialNoProduct barcode type. A null master falls through to the
                            // else branch, which enables the cells.
                            if (product != null && product.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.QRCode) && product.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.NONE) && product.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.DataMatrix) && product.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.GS1128) && product.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.MSI))
                            {
                                // LoadContent builds a new instance of the size editing template's
                                // root element. Only when that root is a ComboBox are the row's
                                // Size cleared and the size list bound again, first to null and
                                // then to the list.
                                var cellEditingTemplate = dgSize.CellEditingTemplate.LoadContent();
                                var comboBox = cellEditingTemplate as ComboBox;
                                if (comboBox != null)
                                {
                                    data.Size = new CommonMstData();
                                    comboBox.ItemsSource = null;
                                    comboBox.ItemsSource = _viewModel.SizeList;
                                }
                                // The same reset is done for colour, with the colour template and
                                // ColorList.
                                var cellEditingTemplateforColor = dgColor.CellEditingTemplate.LoadContent();
                                var comboBoxForColor = cellEditingTemplateforColor as ComboBox;
                                if (comboBoxForColor != null)
                                {
                                    data.Color = new CommonMstData();
                                    comboBoxForColor.ItemsSource = null;
                                    comboBoxForColor.ItemsSource = _viewModel.ColorList;
                                }
                                foreach (var quantityType in quantityTypes)
                                {
                                    if (quantityType >= 0)
                                    {
                                        // Looks up the cell by column index in the row's cells
                                        // presenter. A cell not yet created comes back null and is
                                        // left as it is.
                                        var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(quantityType);
                                        if (cell != null)
                                        {
                                            cell.IsEnabled = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (var quantityType in quantityTypes)
                                {
                                    if (quantityType >= 0)
                                    {
                                        var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(quantityType);
                                        if (cell != null)
                                        {
                                            cell.IsEnabled = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (var quantityType in quantityTypes)
                            {
                                if (quantityType >= 0)
                                {
                                    var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(quantityType);
                                    if (cell != null)
                                    {
                                        cell.IsEnabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ProductDetailsWindowForFootWear

        /// <summary>
        /// Opens the footwear size-detail window only when a From Size, a To Size (both with Id
        /// above 0) and a Total Qty above 0 are set. Before the window is built it copies the
        /// header's Date, PriceList and AMLTSR into the shared product details data. The window is
        /// shown without blocking, so the flow goes on in btnPDOk_Click1.
        /// </summary>
        void ProductDetailsForFootWearWindow()
        {
            if (_viewModel._productDetailsData.FromSize != null && _viewModel._productDetailsData.FromSize.Id > 0 && _viewModel._productDetailsData.ToSize != null && _viewModel._productDetailsData.ToSize.Id > 0 && _viewModel._productDetailsData.TotalQty > 0)
            {
                _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;
                // These fields keep the user control and window so the OK handler can read the
                // entered grid and close the window later.
                tempFootWearUC = new ProductSizeDetailsForFootWearUC(_viewModel._productDetailsData);
                tempCWin = new CustomWindow(tempFootWearUC, "OK", "Cancel", "Size Details", true);
                tempCWin.Width = 1200;
                tempCWin.Height = 700;
                tempCWin.Show();
                tempCWin.btnOk.Click += new System.Windows.RoutedEventHandler(btnPDOk_Click1);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select From Size,To Size and Total Qty.");
            }
        }

        private void btnPDOk_Click1(object sender, RoutedEventArgs e)
        {
            OkButtonClickProcessForFootwear();
        }

        /// <summary>
        /// Checks the footwear grid first with ValidationForFootwear and then with QtyValidation.
        /// Only when both pass are rows copied into the body, the window closed and focus returned
        /// to comboProduct. A null tempFootWearUC gets the same sale-rate message as a failed first
        /// check.
        /// </summary>
        private void OkButtonClickProcessForFootwear()
        {
            if (tempFootWearUC != null && tempFootWearUC.ValidationForFootwear())
            {
                if (tempFootWearUC.QtyValidation())
                {
                    AddingProductDetailsDatatoBodyForFootwear(tempFootWearUC._bodyDataSource);
                    tempCWin.Close();
                    comboProduct.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Enter Valid Quantity");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "SaleRate should be greater than zero in the body.");
            }
        }

        /// <summary>
        /// Copies quantities from the footwear grid into the body, one size column at a time. Each
        /// quantity column whose SortMemberPath contains "SizeQty" stands for one size, and its Tag
        /// holds that size's master. Within each column every item but the last is read. Each
        /// positive quantity fills the body's last row from the item's attributes and rates, then
        /// adds a new empty row.
        /// </summary>
        private void AddingProductDetailsDatatoBodyForFootwear(ObservableCollection<ProductDetailsFootWearBodyData> bodyList)
        {
            try
            {
                foreach (DataGridColumn column in tempFootWearUC.dgBody.Columns)
                {
                    if (column != null)
                    {
                        var tempCol = column as EntryDataGridQtyColumn;
                        if (tempCol != null && tempCol.SortMemberPath.Contains("SizeQty"))
                        {
                            // i is counted from 1 before the comparison, so the item at position
                            // Count is never read. With three items, only the first two are read
                            // in each size column.
                            int i = 0;
                            foreach (ProductDetailsFootWearBodyData item in bodyList)
                            {
                                i++;
                                if (i < bodyList.Count)
                                {
                                    decimal tempQty = new decimal();
                                    tempQty = tempFootWearUC.GetCellValue(tempCol, item);
                                    if (tempQty > 0)
                                    {
                                        // The last body row is taken as the empty entry row.
                                        // Adding newRow after each fill keeps a blank row at the
                                        // end for the next quantity. Example: size 7 holds 4 and
                                        // size 8 holds 2 for one item; this gives two filled rows
                                        // with Qty 4 and 2, plus a trailing blank row.
                                        OpeningStockAdvanceBodyData currRow = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                                        currRow.Product = item.Product;
                                        currRow.Brand = item.Brand;
                                        currRow.Category = item.Category;
                                        currRow.SubCategory = item.SubCategory;
                                        currRow.Type = item.Type;
                                        currRow.SubType = item.SubType;
                                        currRow.Style = item.Style;
                                        currRow.Variant = item.Variant;
                                        currRow.Color = item.Color;
                                        // The size is set only when the column's Tag is a
                                        // CommonMstData; otherwise the row keeps the size it
                                        // already had.
                                        if (tempCol.Tag != null)
                                        {
                                            CommonMstData m = tempCol.Tag as CommonMstData;
                                            if (m != null)
                                                currRow.Size = m;
                                        }
                                        currRow.ConsignmentNo = item.ConsignmentNo;
                                        currRow.PartNo2 = item.PartNo2;
                                        currRow.Qty = tempQty;
                                        currRow.Rate = item.PurchaseRate;
                                        currRow.MRP = item.MRP;
                                        currRow.MarginPercentage = item.Margin;
                                        currRow.SalesRate = item.SalesRate;
                                        currRow.SaleDiscPercentage = item.SDiscRate;
                                        OpeningStockAdvanceBodyData newRow = new OpeningStockAdvanceBodyData(_viewModel);
                                        _viewModel._bodyDataSource.Add(newRow);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
            }
        }


        #endregion

        #region ProductDetailsWindowForRetail

        /// <summary>
        /// Opens the garments size-detail window only when a product is chosen. Before the window
        /// is built it copies the header's Date, PriceList, AMLTSR and SMarkUp into the shared
        /// details data. Its OK button is wired to btnPDOk_Click, which follows the same check,
        /// copy and close sequence as the footwear path.
        /// </summary>
        private void GenerateClickButtonProcessForRetail()
        {
            if (_viewModel._productDetailsData.Product != null && _viewModel._productDetailsData.Product.Id > 0)
            {
                _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;
                _viewModel._productDetailsData.SMarkUp = _viewModel._headerData.SMarkUp;
                tempUC = new ProductDetailsGarmentsUC(_viewModel._productDetailsData);
                tempCWin = new CustomWindow(tempUC, "OK", "Cancel", "Size Details", true);
                tempCWin.Width = 1200;
                tempCWin.Height = 700;
                tempCWin.Show();
                tempCWin.btnOk.Click += new System.Windows.RoutedEventHandler(btnPDOk_Click);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select product.");
            }
        }

        private void btnPDOk_Click(object sender, RoutedEventArgs e)
        {
            OkButtonClickProcessForGarments();
        }

        /// <summary>
        /// Checks SaleRateValidation first and then QtyValidation. When both pass, rows are added,
        /// the window is closed and focus goes back to the product combo; each failed check shows
        /// its own message.
        /// </summary>
        private void OkButtonClickProcessForGarments()
        {
            if (tempUC != null && tempUC.SaleRateValidation())
            {
                if (tempUC.QtyValidation())
                {
                    AddingProductDetailsDatatoBody(tempUC._bodyDataSource);
                    tempCWin.Close();
                    comboProduct.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Enter Valid Quantity");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "SaleRate should be greater than zero in the body.");
            }
        }

        /// <summary>
        /// Copies quantities from the garments grid into the body, one colour column at a time.
        /// Each quantity column whose SortMemberPath contains "ColorQty" stands for one colour, and
        /// its Tag holds that colour's master. Unlike the footwear path, every item is read here.
        /// Product, brand, category and the other attributes come from the shared details data,
        /// while size and rates come from each item.
        /// </summary>
        private void AddingProductDetailsDatatoBody(ObservableCollection<ProductDetailsBodyData> bodyList)
        {
            try
            {
                foreach (DataGridColumn column in tempUC.dgBody.Columns)
                {
                    if (column != null)
                    {
                        var tempCol = column as EntryDataGridQtyColumn;
                        if (tempCol != null && tempCol.SortMemberPath.Contains("ColorQty"))
                        {
                            foreach (ProductDetailsBodyData item in bodyList)
                            {
                                decimal tempQty = new decimal();
                                tempQty = tempUC.GetCellValue(tempCol, item);
                                if (tempQty > 0)
                                {
                                    // As in the footwear path, the last row is filled and a new
                                    // blank row is appended. Example: red holding 3 for size M and
                                    // blue holding 0 gives one filled row (red, M, Qty 3) plus a
                                    // trailing blank row.
                                    OpeningStockAdvanceBodyData currRow = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                                    currRow.Product = _viewModel._productDetailsData.Product;
                                    currRow.Brand = _viewModel._productDetailsData.Brand;
                                    currRow.Category = _viewModel._productDetailsData.Category;
                                    currRow.SubCategory = _viewModel._productDetailsData.SubCategory;
                                    currRow.Type = _viewModel._productDetailsData.Type;
                                    currRow.SubType = _viewModel._productDetailsData.SubType;
                                    currRow.Style = _viewModel._productDetailsData.Style;
                                    currRow.Variant = _viewModel._productDetailsData.Variant;
                                    if (tempCol.Tag != null)
                                    {
                                        CommonMstData m = tempCol.Tag as CommonMstData;
                                        if (m != null)
                                            currRow.Color = m;
                                    }
                                    // The item's Size is cast straight to CommonMstData, so it
                                    // must be of that type for the copy to go on.
                                    currRow.Size = (CommonMstData)item.Size;
                                    currRow.ConsignmentNo = _viewModel._productDetailsData.ConsignmentNo;
                                    currRow.PartNo2 = _viewModel._productDetailsData.PartNo2;
                                    currRow.Qty = tempQty;
                                    currRow.Rate = item.PurchaseRate;
                                    currRow.MRP = item.MRP;
                                    currRow.MarginPercentage = item.Margin;
                                    currRow.SalesRate = item.SalesRate;
                                    currRow.SaleDiscPercentage = item.SDiscRate;
                                    OpeningStockAdvanceBodyData newRow = new OpeningStockAdvanceBodyData(_viewModel);
                                    _viewModel._bodyDataSource.Add(newRow);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
            }
        }

        #endregion

        #region IsMB
        private void chbxFWIsMB_Checked(object sender, RoutedEventArgs e)
        {
            FWIsMBChecked();
        }

        /// <summary>
        /// Single-size footwear entry shows all product attribute panels, relabels "From Size" as
        /// "Size" and hides the To Size panel. FWIsMBUnChecked undoes each of these steps.
        /// </summary>
        private void FWIsMBChecked()
        {
            spProduct.Visibility = Visibility.Visible;
            spColor.Visibility = Visibility.Visible;
            spBrand.Visibility = Visibility.Visible;
            spCategory.Visibility = Visibility.Visible;
            spSubCategory.Visibility = Visibility.Visible;
            spType.Visibility = Visibility.Visible;
            spSubType.Visibility = Visibility.Visible;
            spVariant.Visibility = Visibility.Visible;
            spStyle.Visibility = Visibility.Visible;
            spStyleNo.Visibility = Visibility.Visible;
            spPartNo2.Visibility = Visibility.Visible;
            lblFromSize.Text = "Size";
            // Assigning Text replaces the TextBlock's inlines, so the CustomRun has to be appended
            // again after each relabel.
            CustomRun cr = new CustomRun();
            lblFromSize.Inlines.Add(cr);
            spToSize.Visibility = Visibility.Collapsed;
        }

        private void chbxFWIsMB_Unchecked(object sender, RoutedEventArgs e)
        {
            FWIsMBUnChecked();
        }

        private void FWIsMBUnChecked()
        {
            spProduct.Visibility = Visibility.Collapsed;
            spColor.Visibility = Visibility.Collapsed;
            spBrand.Visibility = Visibility.Collapsed;
            spCategory.Visibility = Visibility.Collapsed;
            spSubCategory.Visibility = Visibility.Collapsed;
            spType.Visibility = Visibility.Collapsed;
            spSubType.Visibility = Visibility.Collapsed;
            spVariant.Visibility = Visibility.Collapsed;
            spStyle.Visibility = Visibility.Collapsed;
            spStyleNo.Visibility = Visibility.Collapsed;
            spPartNo2.Visibility = Visibility.Collapsed;
            lblFromSize.Text = "From Size";
            CustomRun cr = new CustomRun();
            lblFromSize.Inlines.Add(cr);
            spToSize.Visibility = Visibility.Visible;
        }

        private void chbxIsMB_Checked(object sender, RoutedEventArgs e)
        {
            IsMBChecked();
        }

        /// <summary>
        /// Shows the colour, size and total quantity panels, and relabels the size field as "Size"
        /// in the same way as the footwear case.
        /// </summary>
        private void IsMBChecked()
        {
            spColor.Visibility = Visibility.Visible;
            spFromSize.Visibility = Visibility.Visible;
            lblFromSize.Text = "Size";
            CustomRun cr = new CustomRun();
            lblFromSize.Inlines.Add(cr);
            spTotalQty.Visibility = Visibility.Visible;
        }

        private void chbxIsMB_Unchecked(object sender, RoutedEventArgs e)
        {
            IsMBUnchecked();
        }

        /// <summary>
        /// Hides the three panels that IsMBChecked shows.
        /// </summary>
        private void IsMBUnchecked()
        {
            spColor.Visibility = Visibility.Collapsed;
            spFromSize.Visibility = Visibility.Collapsed;
            spTotalQty.Visibility = Visibility.Collapsed;
        }

        #endregion

        /// <summary>
        /// Copies the header expiry date to every body row whose product Id is above 0, so rows
        /// with no product, such as a trailing blank row, are skipped. The final ToList is what
        /// forces the Select to run over the rows; its result is thrown away.
        /// </summary>
        private void btnExpiryDateFill_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                _ = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList().Select(x =>
                  {
                      x.ExpiryDate = _viewModel._headerData.ExpiryDate;
                      return x;
                  }).ToList();
            }
        }

        /// <summary>
        /// When the header's FetchMRP flag is set, each body row gets a fresh MRP from the view
        /// model, worked out from that row's attributes.
        /// </summary>
        private void chbxFetchMRP_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.FetchMRP && _viewModel._bodyDataSource != null)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    item.MRP = _viewModel.FetchLatestMRPByAttributes(item);
                }
            }
        }

        /// <summary>
        /// When the flag is cleared, each row's MRP is set to zero (new decimal() is 0). ToList
        /// forces the Select to run, and its result is thrown away.
        /// </summary>
        private void chbxFetchMRP_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!_viewModel._headerData.FetchMRP && _viewModel._bodyDataSource != null)
            {
                _ = _viewModel._bodyDataSource.Select(x =>
                {
                    x.MRP = new decimal();
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// When the header's FillSR flag is set, the view model's scheme lookup runs for each body
        /// row. Its return value is not used, so any change to a row has to be made inside that
        /// call.
        /// </summary>
        private void chbxFillSchemeRates_Checked(object sender, RoutedEventArgs e)
        {

            if (_viewModel._headerData.FillSR && _viewModel._bodyDataSource != null)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    _viewModel.FetchLatestSchemeQtyByAttributes(item);
                }
            }
        }
    }
}
