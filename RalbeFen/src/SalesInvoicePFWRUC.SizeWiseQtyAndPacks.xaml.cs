/*
 * Handles the per-row buttons and combos of the sales invoice body grid, and the transaction
 * cancel flow. The size-wise and packs-wise buttons open a dialog and keep it in the uc or
 * packsWiseAllocUC field, and the matching OK handler reads that field back. The OK handler copies
 * the dialog's rows into the grid's current row, so the current cell must still be on the row that
 * opened the dialog. ordersDataFilled picks between the pending-order copy, which also checks
 * balances, and the plain copy. The product combo reloads the color and size set lists.
 * Cancellation keeps re-prompting for a voucher until one is processed or the prompt is dismissed.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;

namespace RalbeFen {
    
    
    /// <summary>
    /// SalesInvoicePFWRUC
    /// </summary>
    public partial class SalesInvoicePFWRUC : System.Windows.Controls.UserControl, TalleTor.Rules.ITransaction, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        /// <summary>
        /// Opens the size-wise quantity dialog for the row whose button was clicked. The row must
        /// have a size set with a positive Id and a Qty above zero, and each failed check shows its
        /// own message instead. The dialog is kept in uc so that btnOk_Click can read its view
        /// model after the user confirms.
        /// </summary>
        private void btnSWQ_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.Button)
            {
                // The button sits inside a grid row template, so its DataContext is the body row
                // it belongs to. Any other DataContext leaves the handler silently.
                PrivoLia.ProductionFENTAZASalesBodyData bodyRow = (sender as System.Windows.Controls.Button).DataContext as PrivoLia.ProductionFENTAZASalesBodyData;
                if (bodyRow != null)
                {
                    if (bodyRow.SizeSet != null && bodyRow.SizeSet.Id > 0)
                    {
                        if (bodyRow.Qty > 0)
                        {
                            // The row is tagged with the sales invoice menu item before it is
                            // passed to the dialog constructor, which receives the row as its only
                            // non-null argument.
                            bodyRow.MenuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesInvoicePFWR);
                            uc = new ProductsSizeWiseQtyWindow(bodyRow, null, null, null, null);
                            // An empty size list means the chosen size set has no sizes. In that
                            // case the dialog is never shown and only a message appears.
                            if (uc._viewModel.bodyDataSource != null && uc._viewModel.bodyDataSource.Count > 0)
                            {
                                // For packs-wise rows (IsPacksWiseOrder == 1) both the dgtmpSWAQ
                                // column and the dgtcFtrSWAQ column are hidden. For other rows
                                // both are shown.
                                if (bodyRow.IsPacksWiseOrder == 1)
                                {
                                    uc.dgtmpSWAQ.Visibility = System.Windows.Visibility.Collapsed;
                                    uc.dgtcFtrSWAQ.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                else
                                {
                                    uc.dgtmpSWAQ.Visibility = System.Windows.Visibility.Visible;
                                    uc.dgtcFtrSWAQ.Visibility = System.Windows.Visibility.Visible;
                                }
                                // With order data filled, the quantity column becomes read-only
                                // and the column visibility set just above is kept. Without it,
                                // dgtmpSWAQ is hidden whatever the packs flag was, and dgtcFtrSWAQ
                                // keeps the visibility set above.
                                if (ordersDataFilled == true)
                                {
                                    uc.dgtcQty.IsReadOnly = true;
                                }
                                else
                                {
                                    uc.dgtmpSWAQ.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                uc.win.Width = 800;
                                uc.win.Height = 500;
                                // The OK handler is attached to this dialog instance before the
                                // modal ShowDialog call. The handler then runs while the dialog is
                                // still open and closes it itself.
                                uc.win.btnOk.Click += new System.Windows.RoutedEventHandler(btnOk_Click);
                                uc.win.ShowDialog();

                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "No sizes are assigned to selected size set.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Qty should be greater than zero.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please Select Size Set.");
                    }
                }
            }
        }

        /// <summary>
        /// Confirms the size-wise dialog by copying its size rows into the SizesDataSource of the
        /// grid's current row. The dialog closes only when the row Qty equals the footer Qty of the
        /// dialog's view model. For example, a row Qty of 12 with a footer Qty of 12 copies the
        /// sizes, while a footer Qty of 10 shows the mismatch message and leaves the dialog open.
        /// </summary>
        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The target row comes from the grid's current cell, not from the button that opened
            // the dialog. Moving the current cell while the dialog is open would therefore write
            // into another row.
            var rowItem = ((System.Windows.Controls.DataGrid)this.dgBody).CurrentCell.Item as PrivoLia.ProductionFENTAZASalesBodyData;
            if (rowItem != null)
            {
                // The pending-order mode checks every size row against its pending balance and
                // copies the full allocation and barcode detail. The other mode copies only the
                // basic size fields.
                if (ordersDataFilled == true)
                {
                    bool isQtyValid = false;
                    // The loop stops at the first size whose entered Qty exceeds its
                    // PendingBalQty. For example, a balance of 5 with a Qty of 6 shows the message
                    // and nothing is copied. If the list has no rows, the flag stays false and
                    // nothing further happens.
                    foreach (PrivoLia.ProductsSizeWiseQtyData tempBodyData in uc._viewModel.bodyDataSource)
                    {
                        if (tempBodyData.PendingBalQty < tempBodyData.Qty)
                        {
                            isQtyValid = false;
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Qty shoul not be greater than Pending Bal Qty.");
                            break;
                        }
                        else
                            isQtyValid = true;
                    }
                    if (isQtyValid == true)
                    {
                        // This sum check only runs after every size row has passed the balance
                        // check.
                        if (rowItem.Qty == uc._viewModel._footerData.Qty)
                        {
                            // The row's existing sizes are cleared before refilling, so confirming
                            // twice replaces the list instead of appending to it.
                            rowItem.SizesDataSource.Clear();
                            if (uc._viewModel.bodyDataSource != null && uc._viewModel.bodyDataSource.Count > 0)
                            {
                                foreach (PrivoLia.ProductsSizeWiseQtyData row in uc._viewModel.bodyDataSource)
                                {
                                    // New objects are built for each size, allocation and barcode
                                    // so that the row's collections hold their own instances
                                    // rather than the dialog's rows. In this mode the size copies
                                    // are constructed with the dialog's view model.
                                    PrivoLia.ProductsSizeWiseQtyData _sizesData = new PrivoLia.ProductsSizeWiseQtyData(uc._viewModel);
                                    _sizesData.Size = row.Size;
                                    _sizesData.PendingId = row.PendingId;
                                    _sizesData.PlanningPendingId = row.PlanningPendingId;
                                    _sizesData.PendingQty = row.PendingQty;
                                    _sizesData.PendingBalQty = row.PendingBalQty;
                                    _sizesData.WOQty = row.WOQty;
                                    _sizesData.ActualQty = row.ActualQty;
                                    _sizesData.ReceivedQty = row.ReceivedQty;
                                    _sizesData.ReceivedBalanceQty = row.ReceivedBalanceQty;
                                    _sizesData.Qty = row.Qty;
                                    _sizesData.AllocatedQty = row.AllocatedQty;
                                    // Allocations are read from DummyAllocationDataSource on the
                                    // dialog row and written to AllocationDataSource on the copy.
                                    // They are copied field by field, together with their nested
                                    // barcode lists.
                                    foreach (PrivoLia.ProductionFENTAZAProductsBalancesData allocRow in row.DummyAllocationDataSource)
                                    {
                                        PrivoLia.ProductionFENTAZAProductsBalancesData allocData = new PrivoLia.ProductionFENTAZAProductsBalancesData();
                                        allocData.AllocatedQty = allocRow.AllocatedQty;
                                        allocData.Balance = allocRow.Balance;
                                        allocData.Barcode = allocRow.Barcode;
                                        allocData.Branch = allocRow.Branch;
                                        allocData.Color = allocRow.Color;
                                        allocData.Location = allocRow.Location;
                                        allocData.PlanningPendingId = allocRow.PlanningPendingId;
                                        allocData.PlanningVNo = allocRow.PlanningVNo;
                                        allocData.Product = allocRow.Product;
                                        allocData.Qty = allocRow.Qty;
                                        allocData.RawMaterial = allocRow.RawMaterial;
                                        allocData.SalesOrderTransId = allocRow.SalesOrderTransId;
                                        allocData.Size = allocRow.Size;
                                        allocData.SOVNo = allocRow.SOVNo;
                                        allocData.StorageBin = allocRow.StorageBin;
                                        allocData.Unit = allocRow.Unit;
                                        foreach (PrivoLia.ProductionFENTAZABarcodesData barcodesRow in allocRow.BarcodesDataList)
                                        {
                                            PrivoLia.ProductionFENTAZABarcodesData barcodesData = new PrivoLia.ProductionFENTAZABarcodesData();
                                            barcodesData.BalanceQty = barcodesRow.BalanceQty;
                                            barcodesData.Barcode = barcodesRow.Barcode;
                                            barcodesData.Qty = barcodesRow.Qty;
                                            barcodesData.TotalQty = barcodesRow.TotalQty;
                                            allocData.BarcodesDataList.Add(barcodesData);
                                        }
                                        _sizesData.AllocationDataSource.Add(allocData);
                                    }
                                    rowItem.SizesDataSource.Add(_sizesData);
                                }
                            }
                            uc.win.Close();
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Sum of qty of all sizes should be equal to totalQty.");
                        }
                    }
                }
                else
                {
                    // The plain mode applies the same total check and copies only Size, PendingId,
                    // PendingQty, PendingBalQty and Qty. Allocation data is not carried over here.
                    if (rowItem.Qty == uc._viewModel._footerData.Qty)
                    {
                        rowItem.SizesDataSource.Clear();
                        if (uc._viewModel.bodyDataSource != null && uc._viewModel.bodyDataSource.Count > 0)
                        {
                            foreach (PrivoLia.ProductsSizeWiseQtyData row in uc._viewModel.bodyDataSource)
                            {
                                // Each copied size gets its own new view model instance, unlike
                                // the pending-order mode, which passes the dialog's view model.
                                PrivoLia.ProductsSizeWiseQtyData _sizesData = new PrivoLia.ProductsSizeWiseQtyData(new PrivoLia.ProductsSizeWiseQtyViewModel());
                                _sizesData.Size = row.Size;
                                _sizesData.PendingId = row.PendingId;
                                _sizesData.PendingQty = row.PendingQty;
                                _sizesData.PendingBalQty = row.PendingBalQty;
                                _sizesData.Qty = row.Qty;
                                rowItem.SizesDataSource.Add(_sizesData);
                            }
                        }
                        uc.win.Close();
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Sum of qty of all sizes should be equal to totalQty.");
                    }
                }
            }
        }

        /// <summary>
        /// Focuses the size-wise button once it is loaded. The sender is cast without a type check,
        /// so this handler assumes it is attached to a Button.
        /// </summary>
        private void btnSWQ_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.Button).Focus();
        }

        /// <summary>
        /// Opens the packs-wise allocation dialog for the clicked row. It needs a size set with a
        /// positive Id and a NoofPacks above zero. The dialog is kept in packsWiseAllocUC for
        /// btnOk_Click2.
        /// </summary>
        private void btnNOPA_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.Button)
            {
                PrivoLia.ProductionFENTAZASalesBodyData bodyRow = (sender as System.Windows.Controls.Button).DataContext as PrivoLia.ProductionFENTAZASalesBodyData;
                if (bodyRow != null)
                {
                    // Unlike btnSWQ_Click, the menu item id is set on the row before the size set
                    // check, so it is assigned even when validation fails.
                    bodyRow.MenuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesInvoicePFWR);
                    if (bodyRow.SizeSet != null && bodyRow.SizeSet.Id > 0)
                    {
                        if (bodyRow.NoofPacks > 0)
                        {
                            packsWiseAllocUC = new ProductionFENTAZAPacksWiseAllocationWindowUC(null, bodyRow);
                            packsWiseAllocUC.win.Width = 1000;
                            packsWiseAllocUC.win.Height = 500;
                            // The dialog is built and sized first, but it is only shown when its
                            // body has rows. An empty body gives the no-sizes message.
                            if (packsWiseAllocUC._bodyDataSource != null && packsWiseAllocUC._bodyDataSource.Count > 0)
                            {
                                packsWiseAllocUC.win.btnOk.Click += new System.Windows.RoutedEventHandler(btnOk_Click2);
                                packsWiseAllocUC.win.ShowDialog();
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "No sizes are assigned to selected size set.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Qty should be greater than zero.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please Select Size Set.");
                    }
                }
            }
        }

        /// <summary>
        /// Confirms the packs-wise dialog. The allocation rows are copied into the current row's
        /// PacksWiseAllocationDataSource only when the row's NoofPacks exactly equals the footer
        /// AllocatedQty. For example, 4 packs with 4 allocated copies the rows and closes the
        /// dialog, while 3 allocated shows the message and keeps it open.
        /// </summary>
        private void btnOk_Click2(object sender, System.Windows.RoutedEventArgs e)
        {
            // As in btnOk_Click, the target is the grid's current-cell row, so the current cell
            // must stay on the row that opened the dialog.
            var rowItem = ((System.Windows.Controls.DataGrid)this.dgBody).CurrentCell.Item as PrivoLia.ProductionFENTAZASalesBodyData;
            if (rowItem != null)
            {
                if (rowItem.NoofPacks == packsWiseAllocUC._footerData.AllocatedQty)
                {
                    // The existing allocations are cleared first, so a repeated confirm replaces
                    // them rather than adding to them.
                    rowItem.PacksWiseAllocationDataSource.Clear();
                    foreach (PrivoLia.ProductionFENTAZAPacksWiseAllocationData row in packsWiseAllocUC._bodyDataSource)
                    {
                        PrivoLia.ProductionFENTAZAPacksWiseAllocationData _packsData = new PrivoLia.ProductionFENTAZAPacksWiseAllocationData();
                        _packsData.Product = row.Product;
                        _packsData.Color = row.Color;
                        _packsData.Branch = row.Branch;
                        _packsData.Location = row.Location;
                        _packsData.StorageBin = row.StorageBin;
                        _packsData.SalesOrderTransId = row.SalesOrderTransId;
                        _packsData.SOVNo = row.SOVNo;
                        _packsData.Qty = row.Qty;
                        _packsData.AllocatedQty = row.AllocatedQty;
                        // Each allocation's sizes are copied into new objects, each with a fresh
                        // view model. SizesQtyPerPack and the planning fields are carried along
                        // with the quantities.
                        foreach (PrivoLia.ProductsSizeWiseQtyData sizeData in row.SizesDataSource)
                        {
                            PrivoLia.ProductsSizeWiseQtyData _sizesData = new PrivoLia.ProductsSizeWiseQtyData(
                                new PrivoLia.ProductsSizeWiseQtyViewModel());
                            _sizesData.Size = sizeData.Size;
                            _sizesData.PendingBalQty = sizeData.PendingBalQty;
                            _sizesData.Qty = sizeData.Qty;
                            _sizesData.AllocatedQty = sizeData.AllocatedQty;
                            _sizesData.PlanningPendingId = sizeData.PlanningPendingId;
                            _sizesData.PlanningVNo = sizeData.PlanningVNo;
                            _sizesData.SizesQtyPerPack = sizeData.SizesQtyPerPack;
                            _sizesData.PendingId = sizeData.PendingId;
                            _packsData.SizesDataSource.Add(_sizesData);
                        }
                        rowItem.PacksWiseAllocationDataSource.Add(_packsData);
                    }
                    packsWiseAllocUC.win.Close();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Sum of AllocatedQty should be less than or equal to NoofPacks.");
                }
            }
        }

        /// <summary>
        /// Focuses the packs button on load. The type check skips senders that are not buttons.
        /// </summary>
        private void btnNOPA_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.Button)
            {
                (sender as System.Windows.Controls.Button).Focus();
            }
        }

        /// <summary>
        /// Fills a row's color combo when it loads, using the colors looked up for the row's
        /// product, and preselects the row's current color. Rows without a product with a positive
        /// Id get no items source from this handler.
        /// </summary>
        private void comboColor_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.ComboBox combo = sender as System.Windows.Controls.ComboBox;
            if (combo != null)
            {
                PrivoLia.ProductionFENTAZASalesBodyData data = combo.DataContext as PrivoLia.ProductionFENTAZASalesBodyData;
                if (data != null)
                {
                    if (data.Product != null && data.Product.Id > 0)
                    {
                        // Each load replaces the shared ColorList on the view model with a fresh
                        // lookup for this row's product. Later rows therefore overwrite it.
                        _viewModel.ColorList = GetColorsListBasedOnProductId(data.Product.Id);
                        int index = 0;
                        if (data.Color != null)
                        {
                            // Finds the list entry whose Id matches the row's color and uses its
                            // position as the selected index. If nothing matches, the index stays
                            // 0, so the first color is selected. For example, if the row's color
                            // Id matches the third entry, the index is 2.
                            List<PrivoLia.CommonMstData> templist = _viewModel.ColorList.Where(x => x.Id.Equals(data.Color.Id)).ToList();
                            if (templist != null && templist.Count > 0)
                            {
                                index = _viewModel.ColorList.IndexOf(templist[0]);
                            }
                            int itemsCount = _viewModel.ColorList.Count;
                            // GetRange over the whole list gives the combo a new List object
                            // holding the same items, separate from the view model's list
                            // instance. When the row has no color, the view model list itself is
                            // bound and nothing is selected.
                            combo.ItemsSource = _viewModel.ColorList.GetRange(0, itemsCount);
                            if (combo.HasItems)
                            {
                                combo.SelectedIndex = index;
                            }
                        }
                        else
                            combo.ItemsSource = _viewModel.ColorList;
                    }
                }
            }
        }

        /// <summary>
        /// Does the same for the size set combo: it loads the size sets for the row's product and
        /// selects the row's current size set, or the first entry when no Id matches.
        /// </summary>
        private void comboSizeSet_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.ComboBox combo = sender as System.Windows.Controls.ComboBox;
            if (combo != null)
            {
                PrivoLia.ProductionFENTAZASalesBodyData data = combo.DataContext as PrivoLia.ProductionFENTAZASalesBodyData;
                if (data != null)
                {
                    if (data.Product != null && data.Product.Id > 0)
                    {
                        // Replaces the shared SizeSetList with the lookup result for this row's
                        // product, so the most recently loaded row decides its contents.
                        _viewModel.SizeSetList = GetSizeSetListBasedOnProductId(data.Product.Id);
                        int index = 0;
                        if (data.SizeSet != null)
                        {
                            List<PrivoLia.CommonMstData> templist = _viewModel.SizeSetList.Where(x => x.Id.Equals(data.SizeSet.Id)).ToList();
                            if (templist != null && templist.Count > 0)
                            {
                                index = _viewModel.SizeSetList.IndexOf(templist[0]);
                            }
                            int itemsCount = _viewModel.SizeSetList.Count;
                            combo.ItemsSource = _viewModel.SizeSetList.GetRange(0, itemsCount);
                            if (combo.HasItems)
                            {
                                combo.SelectedIndex = index;
                            }
                        }
                        else
                            combo.ItemsSource = _viewModel.SizeSetList;
                    }
                }
            }
        }

        /// <summary>
        /// After a product change, clears the row's size set and color and reloads both lookup
        /// lists. It then rebinds combos taken from the editing templates and updates which
        /// quantity cell is enabled.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBox combo = sender as System.Windows.Controls.ComboBox;
            if (combo != null)
            {
                PrivoLia.ProductionFENTAZASalesBodyData data = combo.DataContext as PrivoLia.ProductionFENTAZASalesBodyData;
                if (data != null)
                {
                    if (data.Product != null && data.Product.Id > 0)
                    {
                        // Replacing SizeSet and Color with empty objects drops the earlier
                        // choices, which belonged to the previous product.
                        data.SizeSet = new PrivoLia.CommonMstData();
                        _viewModel.SizeSetList = GetSizeSetListBasedOnProductId(data.Product.Id);

                        data.Color = new PrivoLia.CommonMstData();
                        _viewModel.ColorList = GetColorsListBasedOnProductId(data.Product.Id);

                    }
                    // LoadContent builds a new instance of the template's root element, so the
                    // combo rebound here is that new instance. The row's size set is reset again
                    // at this point, even when the product is unset.
                    System.Windows.Controls.ComboBox cboCOlorFTR = this.dgtmpSizeSet.CellEditingTemplate.LoadContent() as System.Windows.Controls.ComboBox;
                    if (cboCOlorFTR != null)
                    {
                        data.SizeSet = new PrivoLia.CommonMstData();
                        cboCOlorFTR.ItemsSource = null;
                        cboCOlorFTR.ItemsSource = _viewModel.SizeSetList;
                    }
                    // The color template is handled the same way, and the row's Color is reset
                    // again before its combo instance is rebound.
                    System.Windows.Controls.ComboBox cboSizeSetFTR = this.dgtmpColor.CellEditingTemplate.LoadContent() as System.Windows.Controls.ComboBox;
                    if (cboSizeSetFTR != null)
                    {
                        data.Color = new PrivoLia.CommonMstData();
                        cboSizeSetFTR.ItemsSource = null;
                        cboSizeSetFTR.ItemsSource = _viewModel.SizeSetList;
                    }
                    // Runs for every selection change with a body row context, even when the
                    // product is null or has no positive Id.
                    DisableQtyOrNoofPacksColumns(data);
                }
            }
        }
        
        /// <summary>
        /// Turns either the Qty cell or the NoofPacks cell of the data's grid row on and the other
        /// off. For packs-wise rows (IsPacksWiseOrder == 1), NoofPacks is enabled and Qty disabled.
        /// For any other row, Qty is enabled, NoofPacks is disabled and the row's NoofPacks is
        /// reset to 0.
        /// </summary>
        private void DisableQtyOrNoofPacksColumns(PrivoLia.ProductionFENTAZASalesBodyData data)
        {
            // The row's position in the view model's body list is used as the grid item index.
            // This assumes the grid shows that list in the same order.
            int index = _viewModel._bodyDataSource.IndexOf(data);
            if (index < _viewModel._bodyDataSource.Count())
            {
                // A virtualizing DataGrid only generates row containers for realized rows, so the
                // container can be null for off-screen rows.
                System.Windows.Controls.DataGridRow myRow = (System.Windows.Controls.DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(index);
                // When no container exists yet, the layout is updated and the item is scrolled
                // into view, then the container is looked up a second time.
                if (myRow == null)
                {
                    this.dgBody.UpdateLayout();
                    this.dgBody.ScrollIntoView(this.dgBody.Items[index]);
                    myRow = (System.Windows.Controls.DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(index);
                }

                if (myRow != null)
                {
                    // GetVisualChild is used to find the cells presenter inside the row. If it
                    // fails, scrolling to the first column gives the cells a chance to be
                    // generated before a second search.
                    System.Windows.Controls.Primitives.DataGridCellsPresenter presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(myRow);
                    if (presenter == null)
                    {
                        this.dgBody.ScrollIntoView(this.dgBody.Items[index], this.dgBody.Columns[0]);
                        presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(myRow);
                    }
                    if (presenter != null)
                    {
                        if (presenter.Items != null)
                        {
                            List<int> disableIndexes = new List<int>();
                            List<int> enableIndexes = new List<int>();
                            // Column positions come from the grid's Columns collection, so
                            // reordering the column definitions still targets the right cells.
                            if (data.IsPacksWiseOrder == 1)
                            {
                                disableIndexes.Add(this.dgBody.Columns.IndexOf(this.dgtcQty));
                                enableIndexes.Add(this.dgBody.Columns.IndexOf(this.dgtcNoofPacks));
                            }
                            else
                            {
                                // Leaving packs mode zeroes NoofPacks on the data, so a stale pack
                                // count is not kept once only Qty is editable.
                                data.NoofPacks = 0;
                                disableIndexes.Add(this.dgBody.Columns.IndexOf(this.dgtcNoofPacks));
                                enableIndexes.Add(this.dgBody.Columns.IndexOf(this.dgtcQty));
                            }
                            // Cells whose container is not generated yet are skipped, and their
                            // enabled state stays unchanged.
                            foreach (int item in disableIndexes)
                            {
                                System.Windows.Controls.DataGridCell cell = (System.Windows.Controls.DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(item);
                                if (cell != null)
                                {
                                    cell.IsEnabled = false;
                                }
                            }
                            foreach (int item in enableIndexes)
                            {
                                System.Windows.Controls.DataGridCell cell = (System.Windows.Controls.DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(item);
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

        /// <summary>
        /// Fetches the colors linked to a product. It builds a ProductsData request with ProductId
        /// and the BOM type id, sends it through DataConnHelper with the
        /// GetColorsListBasedOnProductId transaction type, and parses the returned XML. An empty or
        /// null result gives an empty list.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetColorsListBasedOnProductId(long productId)
        {
            List<PrivoLia.CommonMstData> colorList = new List<PrivoLia.CommonMstData>();
            System.Xml.Linq.XElement xEle = new System.Xml.Linq.XElement("ProductsData", new System.Xml.Linq.XAttribute("ProductId", productId), 
                new System.Xml.Linq.XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BOM)));
            string result = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.StdStepWise.ToString(), xEle,
                TalleTor.LandevelEnums.TransType.GetColorsListBasedOnProductId.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                System.Xml.Linq.XElement xResult = System.Xml.Linq.XElement.Parse(result);
                // Each child element of the result root is considered, and elements without a
                // ColorId attribute are skipped. For example, three children of which two carry
                // ColorId give a two-item list.
                foreach (System.Xml.Linq.XElement el in xResult.Elements())
                {
                    if (el.Attribute("ColorId") != null)
                    {
                        PrivoLia.CommonMstData data = new PrivoLia.CommonMstData();
                        // The new CommonMstData built on the line above is replaced by the value
                        // returned for the ColorId text.
                        data = lh.GetCommonMstData(el.Attribute("ColorId").Value);
                        colorList.Add(data);
                    }
                }
            }
            return colorList;
        }

        /// <summary>
        /// Works like the color lookup, but uses the GetSizeSetsListBasedOnProductId transaction
        /// type and reads the SizeSetId attribute of each result element. It returns an empty list
        /// when the call returns nothing.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetSizeSetListBasedOnProductId(long productId)
        {
            List<PrivoLia.CommonMstData> sizsetList = new List<PrivoLia.CommonMstData>();
            System.Xml.Linq.XElement xEle = new System.Xml.Linq.XElement("ProductsData", new System.Xml.Linq.XAttribute("ProductId", productId), 
                new System.Xml.Linq.XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BOM)));
            string result = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.StdStepWise.ToString(), xEle,
                TalleTor.LandevelEnums.TransType.GetSizeSetsListBasedOnProductId.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                System.Xml.Linq.XElement xResult = System.Xml.Linq.XElement.Parse(result);
                // Child elements that lack a SizeSetId attribute do not produce an entry.
                foreach (System.Xml.Linq.XElement el in xResult.Elements())
                {
                    if (el.Attribute("SizeSetId") != null)
                    {
                        PrivoLia.CommonMstData data = new PrivoLia.CommonMstData();
                        data = lh.GetCommonMstData(el.Attribute("SizeSetId").Value);
                        sizsetList.Add(data);
                    }
                }
            }
            return sizsetList;
        }
        #region ITransaction Members

        /// <summary>
        /// Runs the full cancel dialog flow and returns 1 afterwards, whether or not a voucher was
        /// actually cancelled.
        /// </summary>
        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }
        #endregion
        
        #region Private Methods
        /// <summary>
        /// Prompts for the voucher series and number to cancel. When OK is clicked without a series
        /// and a positive number, it calls itself to prompt again. Dismissing the prompt without OK
        /// ends the flow.
        /// </summary>
        private void CancelMechanism()
        {
            GarlaRex.NewEditTransactionWindow _win = new GarlaRex.NewEditTransactionWindow(_fmData, "Cancel Transaction");
            _win.txtVoucherNo.Focus();
            _win.cwin.ShowDialog();
            if (_win.cwin.OKClicked)
            {
                if (_win.VoucherNo > 0 && !String.IsNullOrEmpty(_win.VoucherSeries))
                {
                    // When ch.CheckForVoucherCancellation returns false, the voucher is reported
                    // as already cancelled and the flow stops without re-prompting.
                    if (ch.CheckForVoucherCancellation(_win.VoucherSeries, _win.VoucherNo, _fmData.MenuItemId))
                    {
                        // A result of 0 from ch.CheckPendingsExecuted lets the cancellation run.
                        // Any other value leads instead to a linked-transaction window built for
                        // the voucher.
                        int executekBit = ch.CheckPendingsExecuted(_win.VoucherSeries, _win.VoucherNo, _fmData.MenuItemId);
                        if (executekBit == 0)
                        {
                            CancelMechanism(_win.VoucherSeries, _win.VoucherNo);
                        }
                        else
                        {
                            // The reference combines series and number with a space. For example,
                            // series "S" with number 15 gives "S 15".
                            string currentReference = _win.VoucherSeries + " " + _win.VoucherNo.ToString();
                            GetLinkedTransactionWindowUC linkTrans = new GetLinkedTransactionWindowUC(currentReference, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Transaction '" + _win.VoucherSeries + " " + _win.VoucherNo.ToString() + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Cancels the given voucher through ch.TransactionsCancellationProcess. A TransactionError
        /// result sends the user back to the prompt. A Success result builds the cancelled-voucher
        /// XML and, if it is not null, passes it on with the CancelProcessNew transaction type. Any
        /// other result ends the flow without further action.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !String.IsNullOrEmpty(cancelVoucherSeries))
            {
                int result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, TalleTor.LandevelEnums.SPName.StdStepWise.ToString());
                if (result == (int)TalleTor.LandevelEnums.ResultType.TransactionError)
                {
                    CancelMechanism();
                }
                else if (result == (int)TalleTor.LandevelEnums.ResultType.Success)
                {
                    System.Xml.Linq.XElement InsertXelement = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (InsertXelement != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(InsertXelement, TalleTor.LandevelEnums.SPName.StdStepWise.ToString(),
                                                                                    TalleTor.LandevelEnums.TransType.CancelProcessNew.ToString(), _fmData);
                    }
                }
            }
            else
            {
                // An empty series or a number of zero or less re-opens the prompt instead of
                // attempting cancellation.
                CancelMechanism();
            }
        }
        #endregion
    }
}

#pragma warning restore 1591
