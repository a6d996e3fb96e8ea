/*
 * Handles row-level editing in the transfer body grid, loading line barcodes from the database,
 * the barcode and size-wise quantity dialogs, and cancelling a saved voucher. Rows live in
 * _viewModel._bodyDataSource, and each handler finds its row through the sender's DataContext. A
 * dialog's OK handler reads fields set by the click handler that opened it: barcodeUC and
 * barcodeRowData for barcodes, uc for sizes. So each OK handler must only run after its opener has
 * filled those fields. Cancelling asks for a voucher, checks it can be cancelled and has no
 * executed pendings, then runs the cancellation. Bad input or a status of 3 asks for a voucher
 * again.
 */
namespace RalbeFen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Xml.Linq;
    using PrivoLia;
    using PrivoLia.ProductionFENTAZAModel;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.Helpers;

    public partial class StockTransferToBranchPFWRUC : UserControl, TalleTor.Rules.ITransaction
    {
        #region Methods

        #region Others

        /// <summary>
        /// Disable Qty or NoofPacks Columns if it is edit.
        /// </summary>
        void DisableProductColorQtyOrNoofPacksColumns()
        {
            // Each row except the last is processed. The last row's cells keep whatever enabled
            // state they already had.
            foreach (ProductionFENTAZAInterBranchBodyDataNew bodyData in _viewModel._bodyDataSource)
            {
                // IndexOf gives the position of the first equal item, so the row's index in the
                // grid matches the collection index.
                int bodyL = _viewModel._bodyDataSource.IndexOf(bodyData);
                if (bodyL < _viewModel._bodyDataSource.Count() - 1)
                {
                    DataGridRow dataGridRow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(bodyL);
                    // A row that is virtualized off screen has no container yet. Forcing a layout
                    // pass and scrolling it into view creates one, so it can be fetched again.
                    if (dataGridRow == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[bodyL]);
                        dataGridRow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(bodyL);
                    }
                    if (dataGridRow != null)
                    {
                        // The cells presenter sits inside the row's template. If it is not built
                        // yet, scrolling to the first column of the row gives it a chance to be
                        // generated.
                        DataGridCellsPresenter dataGridCellsPresenter = GetVisualChild<DataGridCellsPresenter>(dataGridRow);
                        if (dataGridCellsPresenter == null)
                        {
                            dgBody.ScrollIntoView(dgBody.Items[bodyL], dgBody.Columns[0]);
                            dataGridCellsPresenter = GetVisualChild<DataGridCellsPresenter>(dataGridRow);
                        }
                        if (dataGridCellsPresenter != null)
                        {
                            if (dataGridCellsPresenter.Items != null)
                            {
                                List<int> bodyDataGridColumnIndexList = new List<int>();
                                List<int> footerTextBoxIndexList = new List<int>();
                                // Product and Color cells are always disabled. Only one of Qty or
                                // NoofPacks stays editable, depending on the row's
                                // IsPacksWiseOrder.
                                bodyDataGridColumnIndexList.Add(dgBody.Columns.IndexOf(dgtmpProduct));
                                bodyDataGridColumnIndexList.Add(dgBody.Columns.IndexOf(dgtmpColor));
                                // With IsPacksWiseOrder equal to 1, quantity is driven by packs,
                                // so Qty is locked and NoofPacks is editable. Any other value
                                // locks NoofPacks, forces it to 0 and leaves Qty editable.
                                if (bodyData.IsPacksWiseOrder == 1)
                                {
                                    bodyDataGridColumnIndexList.Add(dgBody.Columns.IndexOf(dgtcQty));
                                    footerTextBoxIndexList.Add(dgBody.Columns.IndexOf(dgtcNoofPacks));
                                }
                                else
                                {
                                    bodyData.NoofPacks = 0;
                                    bodyDataGridColumnIndexList.Add(dgBody.Columns.IndexOf(dgtcNoofPacks));
                                    footerTextBoxIndexList.Add(dgBody.Columns.IndexOf(dgtcQty));
                                }
                                foreach (int i in bodyDataGridColumnIndexList)
                                {
                                    // Cells are looked up by column index, so this relies on the
                                    // cells presenter's item order matching dgBody.Columns. A null
                                    // container is skipped without error.
                                    DataGridCell cell = (DataGridCell)dataGridCellsPresenter.ItemContainerGenerator.ContainerFromIndex(i);
                                    if (cell != null)
                                    {
                                        cell.IsEnabled = false;
                                    }
                                }
                                foreach (int i in footerTextBoxIndexList)
                                {
                                    DataGridCell cell = (DataGridCell)dataGridCellsPresenter.ItemContainerGenerator.ContainerFromIndex(i);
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

        /// <summary>
        /// Searches depth-first in visual-tree order and returns the first descendant of type T.
        /// Each child is tested before its own subtree, and the search stops at the first hit.
        /// Returns null when no descendant matches; the parent itself is never tested.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        void FillingBarcode()
        {
            // A null or empty body source does nothing. Every row needs a non-null Product and
            // Size here, because their Ids go into the request.
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                foreach (ProductionFENTAZAInterBranchBodyDataNew bodyData in _viewModel._bodyDataSource)
                {
                    // One request per row, built from the menu item id, the row's PendingId,
                    // ProductId and SizeId.
                    XElement xel = new XElement("Barcodes",
                                    new XElement("BarcodeData",
                                    new XAttribute("MRMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZA)),
                                    new XAttribute("PendingId", bodyData.PendingId),
                                    new XAttribute("ProductId", bodyData.Product.Id),
                                    new XAttribute("SizeId", bodyData.Size.Id)));
                    string inItemsDatawithBarCodes = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetPFWRTransBarcodes.ToString(), xel, TalleTor.LandevelEnums.TransType.GetProductionFENTAZABarcode.ToString());
                    // An empty or null reply leaves the row's barcode list and LineInfo untouched.
                    if (!string.IsNullOrEmpty(inItemsDatawithBarCodes))
                    {
                        XElement xroot = XElement.Parse(inItemsDatawithBarCodes);
                        foreach (XElement xele in xroot.Elements())
                        {
                            // Elements without a Barcode attribute are skipped. Any element that
                            // has one must also carry a Qty attribute.
                            if (xele.Attribute("Barcode") != null)
                            {
                                ProductionFENTAZABarcodesData bData = new ProductionFENTAZABarcodesData();
                                bData.Barcode = xele.Attribute("Barcode").Value;
                                // Both BalanceQty and Qty start at the returned quantity. The
                                // barcode dialog later checks Qty against BalanceQty.
                                bData.BalanceQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                bData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                // Barcodes are appended to whatever BarcodesDataList already
                                // holds; the list is not cleared first.
                                bodyData.BarcodesDataList.Add(bData);
                            }
                        }

                        // Builds a comma-separated LineInfo by appending to its current value. For
                        // example, starting empty with barcodes A, B and C gives "A,B,C", because
                        // only the last entry is added without a trailing comma. A single barcode
                        // replaces LineInfo outright.
                        foreach (ProductionFENTAZABarcodesData barDat in bodyData.BarcodesDataList)
                        {
                            if (bodyData.BarcodesDataList != null && bodyData.BarcodesDataList.Count == 1)
                            {
                                bodyData.LineInfo = barDat.Barcode;
                            }
                            else
                            {
                                if (barDat != bodyData.BarcodesDataList[bodyData.BarcodesDataList.Count - 1])
                                    bodyData.LineInfo = bodyData.LineInfo + barDat.Barcode + ",";
                                else
                                    bodyData.LineInfo = bodyData.LineInfo + barDat.Barcode;
                            }
                        }
                    }
                }
            }
        }

        #endregion Others

        #region EventHandlers

        #region DataGrid Controls Loading, Checked, Unchecked

        /// <summary>
        /// The dialog opens only when the row has a size with Id above 0 and Qty above 0; otherwise
        /// the click does nothing.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                ProductionFENTAZAInterBranchBodyDataNew data = (sender as Button).DataContext as ProductionFENTAZAInterBranchBodyDataNew;
                if (data != null)
                {
                    if (data.Size != null && data.Size.Id > 0)
                    {
                        if (data.Qty > 0)
                        {
                            barcodeUC = new ProductionFENTAZABarcodesWindowUC(data.BarcodesDataList, data.Qty);
                            // Remembers the row so btnOk_Click can write the dialog's result back
                            // to it. A new dialog and handler are created on every click.
                            barcodeRowData = data;
                            barcodeUC.win.btnOk.Click += new RoutedEventHandler(btnOk_Click);
                            barcodeUC.win.ShowDialog();
                        }
                    }
                }
            }
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The target line is the one whose button opened the dialog.
            ProductionFENTAZAInterBranchBodyDataNew data = barcodeRowData;
            if (data != null)
            {
                // Stops at the first barcode whose Qty exceeds its BalanceQty. The dialog stays
                // open so the user can correct it.
                foreach (ProductionFENTAZABarcodesData barcode in barcodeUC.bodyDataSource)
                {
                    if (barcode.BalanceQty < barcode.Qty)
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Qty should be less than or equal to Balance Qty.");
                        return;
                    }
                }
                // The dialog's footer total must equal the row's Qty exactly. For example, a row
                // Qty of 10 accepts barcode quantities 4 and 6 but rejects 4 and 5, and the dialog
                // stays open.
                if (data.Qty == barcodeUC._footerData.Qty)
                {
                    // Replaces the row's list with new instances copied from the dialog, so the
                    // row no longer shares barcode objects with the dialog's source.
                    data.BarcodesDataList.Clear();
                    foreach (ProductionFENTAZABarcodesData barcode in barcodeUC.bodyDataSource)
                    {
                        ProductionFENTAZABarcodesData pfwrBarcode = new ProductionFENTAZABarcodesData();
                        pfwrBarcode.Barcode = barcode.Barcode;
                        pfwrBarcode.BalanceQty = barcode.BalanceQty;
                        pfwrBarcode.Qty = barcode.Qty;
                        data.BarcodesDataList.Add(pfwrBarcode);
                    }

                    barcodeUC.win.Close();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Sum of Qty of all barcodes should be equal to totalQty.");
                }
            }
        }

        /// <summary>
        /// Moves keyboard focus to the barcode button as soon as it loads.
        /// </summary>
        private void btnBarcode_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                (sender as Button).Focus();
            }
        }

        private void btnSWQ_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                ProductionFENTAZAInterBranchBodyDataNew data = (sender as Button).DataContext as ProductionFENTAZAInterBranchBodyDataNew;
                if (data != null)
                {
                    // Checks run in order: a size set must be chosen, then Qty must be above 0.
                    // Each failure shows its own message and opens no dialog.
                    if (data.SizeSet != null && data.SizeSet.Id > 0)
                    {
                        if (data.Qty > 0)
                        {
                            // Tags the row with the stock-transfer menu item before it is passed
                            // to the size-wise window.
                            data.MenuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.StockTransferToBranch);

                            uc = new ProductsSizeWiseQtyWindow(null, null, null, data, null);

                            // An empty size list means the chosen size set has no sizes. An error
                            // is shown instead of an empty dialog.
                            if (uc._viewModel.bodyDataSource != null && uc._viewModel.bodyDataSource.Count > 0)
                            {
                                // The planning voucher and pending columns, in both body and
                                // footer, are shown only when _pendingMRData is set.
                                if (_viewModel._pendingMRData)
                                {
                                    uc.dgtcPlanningVNo.Visibility = System.Windows.Visibility.Visible;
                                    uc.dgtcPendingQty.Visibility = System.Windows.Visibility.Visible;
                                    uc.dgtcPendingBalQty.Visibility = System.Windows.Visibility.Visible;

                                    uc.dgtcFtrPlanningVNo.Visibility = System.Windows.Visibility.Visible;
                                    uc.dgtcFtrPendingQty.Visibility = System.Windows.Visibility.Visible;
                                    uc.dgtcFtrPendingBalQty.Visibility = System.Windows.Visibility.Visible;
                                }

                                uc.dgtcSize.Visibility = System.Windows.Visibility.Visible;
                                uc.dgtcFtrSize.Visibility = System.Windows.Visibility.Visible;

                                // When IsPacksWiseOrder is 1, size quantities cannot be typed,
                                // matching how the main grid locks Qty for packs-wise rows.
                                if (data.IsPacksWiseOrder == 1)
                                {
                                    uc.dgtcQty.IsReadOnly = true;
                                }
                                else
                                    uc.dgtcQty.IsReadOnly = false;

                                uc.win.Width = 800;
                                uc.win.Height = 500;
                                uc.win.btnOk.Click += new RoutedEventHandler(btnOk_Click1);
                                uc.win.ShowDialog();
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "No sizes are assigned to selected size set.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Qty should be greater than zero.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select Size Set.");
                    }
                }
            }
        }

        private void btnOk_Click1(object sender, RoutedEventArgs e)
        {
            // The target row is taken from the grid's current cell, not from a stored field, so it
            // depends on which row is current when OK is pressed.
            ProductionFENTAZAInterBranchBodyDataNew data = dgBody.CurrentCell.Item as ProductionFENTAZAInterBranchBodyDataNew;
            if (data != null)
            {
                // The flag ends up true only if the loop finishes without a violation. An empty
                // size list leaves it false, so nothing is saved and no message appears.
                bool AreSizeQtyLessThenOrEqualToBalQty = false;

                foreach (ProductsSizeWiseQtyData pData in uc._viewModel.bodyDataSource)
                {
                    // Only sizes with PendingId above 0 are checked against PendingBalQty. For
                    // example, PendingBalQty 5 with Qty 3 passes, while PendingBalQty 2 with Qty 4
                    // stops with an error.
                    if (pData.PendingBalQty < pData.Qty && pData.PendingId > 0)
                    {
                        AreSizeQtyLessThenOrEqualToBalQty = false;
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Qty shoul not be greater than Pending Bal Qty.");
                        break;
                    }
                    else
                        AreSizeQtyLessThenOrEqualToBalQty = true;
                }

                if (AreSizeQtyLessThenOrEqualToBalQty)
                {
                    // The footer total of size quantities must equal the row's Qty before anything
                    // is copied.
                    if (data.Qty == uc._viewModel._footerData.Qty)
                    {
                        // The row's size list is rebuilt from new objects holding the dialog's
                        // values, including pending and planning fields. The window closes only
                        // after the copy.
                        data.SizesDataSource.Clear();
                        if (uc._viewModel.bodyDataSource != null && uc._viewModel.bodyDataSource.Count > 0)
                        {
                            foreach (ProductsSizeWiseQtyData pData in uc._viewModel.bodyDataSource)
                            {
                                ProductsSizeWiseQtyData d = new ProductsSizeWiseQtyData(uc._viewModel);
                                d.Size = pData.Size;
                                d.SizesQtyPerPack = pData.SizesQtyPerPack;
                                d.OriginalOrderPendingQty = pData.OriginalOrderPendingQty;
                                d.PlanningVNo = pData.PlanningVNo;
                                d.PendingId = pData.PendingId;
                                d.PlanningPendingId = pData.PlanningPendingId;
                                d.PendingQty = pData.PendingQty;
                                d.PendingBalQty = pData.PendingBalQty;
                                d.WOQty = pData.WOQty;
                                d.ActualQty = pData.ActualQty;
                                d.ReceivedQty = pData.ReceivedQty;
                                d.ReceivedBalanceQty = pData.ReceivedBalanceQty;
                                d.Qty = pData.Qty;
                                d.AllocatedQty = pData.AllocatedQty;
                                d.AgainstRNo = pData.AgainstRNo;

                                data.SizesDataSource.Add(d);
                            }

                            uc.win.Close();
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Sum of qty of all sizes should be equal to totalQty.");
                    }
                }
            }
        }

        /// <summary>
        /// Moves keyboard focus to the size-wise quantity button as soon as it loads.
        /// </summary>
        private void btnSWQ_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                (sender as Button).Focus();
            }
        }

        /// <summary>
        /// Rows without a product with Id above 0 get no color list at all.
        /// </summary>
        private void comboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                ProductionFENTAZAInterBranchBodyDataNew data = cmb.DataContext as ProductionFENTAZAInterBranchBodyDataNew;
                if (data != null)
                {
                    if (data.Product != null && data.Product.Id > 0)
                    {
                        // The shared _viewModel.ColorList is overwritten with the colors of each
                        // row's product whenever that row's combo loads.
                        _viewModel.ColorList = _mph.GetColorsListBasedOnProductId(data.Product.Id);
                        int selectedIndex = 0;
                        if (data.Color != null)
                        {
                            // Finds the row's current color by Id. If it is not in the list, index
                            // 0 is selected, so a non-empty list falls back to its first color.
                            List<CommonMstData> list = _viewModel.ColorList.Where(x => x.Id.Equals(data.Color.Id)).ToList();
                            if (list != null && list.Count > 0)
                            {
                                selectedIndex = _viewModel.ColorList.IndexOf(list[0]);
                            }
                            int count = _viewModel.ColorList.Count;
                            // GetRange over the full count gives each combo its own list instance,
                            // separate from the shared ColorList that the next loaded row
                            // replaces.
                            cmb.ItemsSource = _viewModel.ColorList.GetRange(0, count);
                            if (cmb.HasItems)
                            {
                                cmb.SelectedIndex = selectedIndex;
                            }
                        }
                        else
                            cmb.ItemsSource = _viewModel.ColorList;
                    }
                }
            }
        }

        /// <summary>
        /// Works like comboColor_Loaded but for size sets. The shared SizeSetList is replaced per
        /// row, a copied list is bound, and the matching size set is selected, or index 0 when
        /// there is no match.
        /// </summary>
        private void comboSizeSet_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                ProductionFENTAZAInterBranchBodyDataNew data = cmb.DataContext as ProductionFENTAZAInterBranchBodyDataNew;
                if (data != null)
                {
                    if (data.Product != null && data.Product.Id > 0)
                    {
                        _viewModel.SizeSetList = _mph.GetSizeSetListBasedOnProductId(data.Product.Id);
                        int selectedIndex = 0;
                        if (data.SizeSet != null)
                        {
                            List<CommonMstData> list = _viewModel.SizeSetList.Where(x => x.Id.Equals(data.SizeSet.Id)).ToList();
                            if (list != null && list.Count > 0)
                            {
                                selectedIndex = _viewModel.SizeSetList.IndexOf(list[0]);
                            }
                            int count = _viewModel.SizeSetList.Count;
                            cmb.ItemsSource = _viewModel.SizeSetList.GetRange(0, count);
                            if (cmb.HasItems)
                            {
                                cmb.SelectedIndex = selectedIndex;
                            }
                        }
                        else
                            cmb.ItemsSource = _viewModel.SizeSetList;
                    }
                }
            }
        }

        /// <summary>
        /// Checking and unchecking both hand the row to DisableQtyOrNoofPacksColumns, which rereads
        /// the row's state either way.
        /// </summary>
        private void chbxIsPWO_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                ProductionFENTAZAInterBranchBodyDataNew data = chbx.DataContext as ProductionFENTAZAInterBranchBodyDataNew;
                if (data != null)
                {
                    DisableQtyOrNoofPacksColumns(data);
                }
            }
        }

        private void chbxIsPWO_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                ProductionFENTAZAInterBranchBodyDataNew data = chbx.DataContext as ProductionFENTAZAInterBranchBodyDataNew;
                if (data != null)
                {
                    DisableQtyOrNoofPacksColumns(data);
                }
            }
        }

        #endregion DataGrid Controls Loading, Checked, Unchecked

        #region Cancel Transaction

        /// <summary>
        /// Always returns 1, whatever the outcome of the cancellation dialog.
        /// </summary>
        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        /// <summary>
        /// Asks for a voucher series and number. Closing the dialog without OK ends the process.
        /// </summary>
        void CancelMechanism()
        {
            NewEditTransactionWindow netw = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            netw.txtVoucherNo.Focus();
            netw.cwin.ShowDialog();
            if (netw.cwin.OKClicked)
            {
                // A number of 0 or less, or an empty series, reopens the dialog through a
                // recursive call until valid input is given or the dialog is dismissed.
                if (netw.VoucherNo > 0 && !string.IsNullOrEmpty(netw.VoucherSeries))
                {
                    // If the voucher cannot be cancelled, it is reported as already cancelled.
                    if (ch.CheckForVoucherCancellation(netw.VoucherSeries, netw.VoucherNo, _fmData.MenuItemId))
                    {
                        // Cancellation proceeds only when this check returns 0. Any other value
                        // instead builds the linked-transaction window for the voucher, written as
                        // series and number joined by a space.
                        int AreAllPendingsExecuted = ch.CheckPendingsExecuted(netw.VoucherSeries, netw.VoucherNo, _fmData.MenuItemId);
                        if (AreAllPendingsExecuted == 0)
                        {
                            CancelMechanism(netw.VoucherSeries, netw.VoucherNo);
                        }
                        else
                        {
                            string sVoucher = netw.VoucherSeries + " " + netw.VoucherNo.ToString();
                            GetLinkedTransactionWindowUC gLTWUC = new GetLinkedTransactionWindowUC(sVoucher, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Transaction '" + netw.VoucherSeries + " " + netw.VoucherNo.ToString() + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Re-checks its inputs; invalid values send the user back to the voucher prompt.
        /// </summary>
        void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int cancelStatus = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, TalleTor.LandevelEnums.SPName.SPInventoryFENTAZA.ToString());
                // A status of 3 reopens the voucher prompt. Only a status of 1 goes on to write
                // the cancelled voucher data and update its status. Any other status ends without
                // further action.
                if (cancelStatus == 3)
                {
                    CancelMechanism();
                }
                else if (cancelStatus == 1)
                {
                    XElement xele = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    // No write happens when no element is returned for the cancelled voucher.
                    if (xele != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xele, TalleTor.LandevelEnums.SPName.SPInventoryFENTAZA.ToString(), TalleTor.LandevelEnums.TransType.CancelVoucher.ToString(),_fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        #endregion Cancel Transaction


        #endregion EventHandlers

        #endregion Methods
    }
}
