/*
 * Handles the modify dialog's OK button for purchase voucher body rows, plus several row-level
 * grid handlers. After validating quantity against the serial-number (RMA) entries, the OK handler
 * does one of two things. It either writes the edited header data back onto the selected row, or
 * splits it: the selected row keeps the sold part and a new row, inserted above the last grid row,
 * takes the rest. Either way the row's line info is rebuilt from its serials and
 * SetBarcodePreviousQty recomputes per-serial totals across every body row. Other handlers hide or
 * show row-header menu items, zero and lock the Qty cell when the free-quantity box is checked,
 * set focus on load, and route adding products by the garments or footwear option.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using PrivoLia.TransactionsModel;
using TalleTor.Rules;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseVouchersUC.xaml
    /// </summary>
    public partial class PurchaseVouchersUC : UserControl, ITransaction
    {
        #region Events

        #region Modify Grid Events

        /// <summary>
        /// Works from editModifyUC._headerData, the edited copy of the row shown in the dialog;
        /// when the current cell has no PurchaseVouchersBodyData item the click does nothing at
        /// all.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var currentBodyItem = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;

            if (currentBodyItem != null)
            {
                // Both the header data and its Product must be set before validation, because
                // ModifyOkClickValid and the base unit lookups below read Product.Id; otherwise
                // the user is asked to select a product.
                if (editModifyUC._headerData != null && editModifyUC._headerData.Product != null)
                {
                    if (ModifyOkClickValid(currentBodyItem))
                    {
                        // Base unit data for both products supplies IsSerialNoProduct, the barcode
                        // type that decides whether serial entries are trimmed by their Sold
                        // status.
                        MstBaseUnitData bodyDataMBU = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(currentBodyItem.Product.Id);
                        MstBaseUnitData headerDataMBU = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);

                        // AddNewRowInModify == 1 means split mode: the existing row is cut down to
                        // the sold quantity and a new row is built from the header for the
                        // remaining Qty.
                        if (editModifyUC._headerData.AddNewRowInModify == 1)
                        {
                            // With no sold quantity the existing row is left as it was and only
                            // the new row is added.
                            if (editModifyUC._headerData.CurrentRowSoldQty > 0)
                            {
                                currentBodyItem.Qty = editModifyUC._headerData.CurrentRowSoldQty;

                                // Trimming applies only to unique rows whose barcode type is
                                // NORMALSERIALNO or NONE; other types keep all their serial
                                // entries on the existing row.
                                if ((bodyDataMBU.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NORMALSERIALNO)) && currentBodyItem.IsUnique == 1) || (bodyDataMBU.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NONE)) && currentBodyItem.IsUnique == 1))
                                {
                                    // ToList materialises the non-Sold entries first, so removing
                                    // them below does not modify the collection while it is being
                                    // enumerated; afterwards the existing row holds only Sold
                                    // serials.
                                    List<RMAData> rmaList = currentBodyItem.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                    if (rmaList != null && rmaList.Count > 0)
                                    {
                                        foreach (RMAData rma in rmaList)
                                        {
                                            currentBodyItem.RMADataSource.Remove(rma);
                                        }
                                    }
                                }
                            }
                            // A header Qty of zero or less adds no row; the dialog still closes
                            // and totals are still recomputed.
                            if (editModifyUC._headerData.Qty > 0)
                            {
                                PurchaseVouchersBodyData data = new PurchaseVouchersBodyData(_viewModel);
                                PropertyInfo[] newRowBodyPro = data.GetType().GetProperties();
                                if (newRowBodyPro != null)
                                {
                                    string currentInfo = editModifyUC._headerData.LineInfo;
                                    data.Product = editModifyUC._headerData.Product;
                                    // Sorting by MetadataToken copies properties roughly in
                                    // declaration order instead of the unspecified order
                                    // GetProperties returns, so setters run in a stable sequence.
                                    var freshBodyOrderedPro = newRowBodyPro.OrderBy(x => x.MetadataToken).ToList();
                                    foreach (PropertyInfo item in freshBodyOrderedPro)
                                    {
                                        // Product is assigned directly above; ProductAlias,
                                        // RateConverter and RMADataSource are skipped, and the
                                        // serial list is rebuilt below so the new row does not
                                        // share the header's collection.
                                        if (item.CanWrite && item.Name.ToString() != "Product" && item.Name.ToString() != "ProductAlias" && item.Name.ToString() != "RMADataSource" && item.Name.ToString() != "RateConverter")
                                            data.GetType().GetProperty(item.Name).SetValue(data, editModifyUC._headerData.GetType().GetProperty(item.Name).GetValue(editModifyUC._headerData, null), null);
                                    }
                                    // Restores the header's LineInfo as captured before the copy
                                    // loop; GetRowLineInfo later replaces it with the joined
                                    // serial numbers.
                                    data.LineInfo = currentInfo;
                                }
                                // Removes the Sold serials from the header's own list, the
                                // counterpart of the trimming above, so the new row receives only
                                // the serials that were not sold.
                                if ((headerDataMBU.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NORMALSERIALNO)) && editModifyUC._headerData.IsUnique == 1) || (headerDataMBU.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NONE)) && editModifyUC._headerData.IsUnique == 1))
                                {
                                    List<RMAData> rmaList = editModifyUC._headerData.RMADataSource.Where(x => x.Status == "Sold").ToList();
                                    if (rmaList != null && rmaList.Count > 0)
                                    {
                                        foreach (RMAData rma in rmaList)
                                        {
                                            editModifyUC._headerData.RMADataSource.Remove(rma);
                                        }
                                    }
                                }

                                // Each remaining serial is copied into a fresh RMAData with
                                // PreviousQty reduced by the sold quantity, e.g. PreviousQty 10
                                // with 3 sold gives 7; Status is not copied.
                                foreach (RMAData rma in editModifyUC._headerData.RMADataSource)
                                {
                                    RMAData newRMada = new RMAData();
                                    newRMada.SerialNo = rma.SerialNo;
                                    newRMada.ValidAvailableQty = rma.ValidAvailableQty;
                                    newRMada.PreviousQty = rma.PreviousQty - editModifyUC._headerData.CurrentRowSoldQty;
                                    newRMada.VoucherNo = rma.VoucherNo;
                                    newRMada.Date = rma.Date;
                                    newRMada.Details = rma.Details;
                                    newRMada.AgainstTransId = rma.AgainstTransId;
                                    data.RMADataSource.Add(newRMada);
                                }
                                GetRowLineInfo(data);

                                // Clears the split flag and sold quantity on the new row so a
                                // later modify of it starts as a plain edit.
                                data.AddNewRowInModify = 0;
                                data.CurrentRowSoldQty = 0;

                                // Count - 1 places the new row just above the last one: with 4
                                // rows it goes to index 3, and the old last row becomes fifth.
                                _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.Count - 1, data);
                                // Row headers are refreshed and RNo renumbered so numbering
                                // follows the new order.
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                UpdateRowNos();
                            }
                            // Closing first and then calling SetBarcodePreviousQty(false) applies
                            // the quantity changes to every serial's totals, including the rows
                            // just split.
                            editModifyUC.win.Close();
                            SetBarcodePreviousQty(false);
                        }
                        else
                        {
                            // Plain edit: every writable property of the selected row is
                            // overwritten from the header except the four skipped names, with
                            // Product set directly.
                            PropertyInfo[] freshbodyPro = currentBodyItem.GetType().GetProperties();
                            if (freshbodyPro != null)
                            {
                                string currentInfo = editModifyUC._headerData.LineInfo;
                                currentBodyItem.Product = editModifyUC._headerData.Product;
                                var freshBodyOrderedPro = freshbodyPro.OrderBy(x => x.MetadataToken).ToList();
                                foreach (PropertyInfo item in freshBodyOrderedPro)
                                {
                                    if (item.CanWrite && item.Name.ToString() != "Product" && item.Name.ToString() != "ProductAlias" && item.Name.ToString() != "RMADataSource" && item.Name.ToString() != "RateConverter")
                                        currentBodyItem.GetType().GetProperty(item.Name).SetValue(currentBodyItem, editModifyUC._headerData.GetType().GetProperty(item.Name).GetValue(editModifyUC._headerData, null), null);
                                }
                                currentBodyItem.LineInfo = currentInfo;
                            }
                            // The serial list is cleared and refilled with fresh copies, keeping
                            // each PreviousQty unchanged, unlike the split path which subtracts
                            // the sold quantity.
                            currentBodyItem.RMADataSource.Clear();
                            foreach (RMAData rma in editModifyUC._headerData.RMADataSource)
                            {
                                RMAData newRMada = new RMAData();
                                newRMada.SerialNo = rma.SerialNo;
                                newRMada.ValidAvailableQty = rma.ValidAvailableQty;
                                newRMada.PreviousQty = rma.PreviousQty;
                                newRMada.VoucherNo = rma.VoucherNo;
                                newRMada.Date = rma.Date;
                                newRMada.Details = rma.Details;
                                newRMada.AgainstTransId = rma.AgainstTransId;
                                currentBodyItem.RMADataSource.Add(newRMada);
                            }
                            GetRowLineInfo(currentBodyItem);
                            editModifyUC.win.Close();
                            SetBarcodePreviousQty(false);
                        }
                    }
                    else
                    {
                        // Shown whenever ModifyOkClickValid returns false; the dialog stays open
                        // so the user can correct Qty or the serials.
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Qty or Total no of serial nos are not valid.Please provide correct data based on product barcode type.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select product.");
                }
            }
        }

        /// <summary>
        /// Numbers rows 1, 2, 3… in collection order, so RNo always matches position after inserts.
        /// </summary>
        private void UpdateRowNos()
        {
            int rowNo = 0;
            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
            {
                rowNo++;
                item.RNo = rowNo;
            }
        }

        /// <summary>
        /// Joins the row's serial numbers with ", " and no trailing separator: serials A, B, C give
        /// "A, B, C"; an empty list leaves LineInfo empty and null data is ignored.
        /// </summary>
        private void GetRowLineInfo(PurchaseVouchersBodyData data)
        {
            if (data != null)
            {
                int count = 0;
                data.LineInfo = string.Empty;
                foreach (var item in data.RMADataSource)
                {
                    count++;
                    // Only entries before the last get a separator, because count reaches
                    // RMADataSource.Count on the final item.
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo;
                    }
                }
            }
        }

        /// <summary>
        /// Validity depends only on the header: Qty, its product's barcode type and its serial
        /// list. NORMALSERIALNO with Qty &gt; 0 always passes. With any other type, Qty &gt; 0
        /// needs at least one serial entry, and for a unique NONE product the serial count must
        /// equal Qty.
        /// </summary>
        private bool ModifyOkClickValid(PurchaseVouchersBodyData data)
        {
            MstBaseUnitData bodyDataMBU = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
            MstBaseUnitData headerDataMBU = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);
            // In split mode a Qty of zero or less is accepted, since the dialog then only reduces
            // the existing row to its sold quantity.
            if (editModifyUC._headerData.AddNewRowInModify == 1)
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    if (headerDataMBU != null && headerDataMBU.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NORMALSERIALNO)))
                    {
                        return true;
                    }
                    else if (editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        if (headerDataMBU.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NONE)) && editModifyUC._headerData.IsUnique == 1)
                        {
                            // Split mode counts only non-Sold serials because Sold ones stay on
                            // the existing row: Qty 3 with 3 non-Sold entries passes, with 2 it
                            // fails.
                            var rmaRows = editModifyUC._headerData.RMADataSource.Where(x => x.Status != "Sold").ToList();
                            if (rmaRows != null && (decimal)editModifyUC._headerData.Qty == rmaRows.Count())
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // In a plain edit Qty must be positive; with no serial entries and a barcode type
                // other than NORMALSERIALNO the method falls through to false.
                if (editModifyUC._headerData.Qty > 0)
                {
                    if (headerDataMBU.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NORMALSERIALNO)))
                    {
                        return true;
                    }
                    else if (editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        if (headerDataMBU.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NONE)) && editModifyUC._headerData.IsUnique == 1)
                        {
                            // Here every serial entry counts, Sold or not, since the whole list
                            // moves onto the edited row.
                            if (editModifyUC._headerData.RMADataSource != null && (decimal)editModifyUC._headerData.Qty == editModifyUC._headerData.RMADataSource.Count())
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Recomputes, for every serial entry of every row, PreviousQty and
        /// PreviousValidAvailableQty as totals across all rows holding the same serial, matched
        /// case-insensitively. With fromFirstTimeEdit false, the change in PreviousQty is also
        /// pushed into the available and previous quantities.
        /// </summary>
        private void SetBarcodePreviousQty(bool fromFirstTimeEdit)
        {
            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
            {
                foreach (RMAData rData in item.RMADataSource)
                {
                    // With the SM, garments or footwear option on, rows must also match on margin,
                    // MRP, purchase rate, sales rate, sale discount and expiry date to be counted
                    // together; otherwise matching by product id is enough.
                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                    {
                        decimal initialPreviousQty = 0;
                        // The old value is kept so the difference can be applied once the new
                        // total is known.
                        initialPreviousQty = rData.PreviousQty;
                        // Sums GetRMAQty(IsUnique, Qty + FreeQty, Product) once for each matching
                        // serial entry in each matching row, so a row holding the serial twice
                        // counts twice.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.MarginPercentage.Equals(item.MarginPercentage) && x.MRP.Equals(item.MRP) && x.PRate.Equals(item.PRate) && x.SalesRate.Equals(item.SalesRate) && x.SaleDiscPercentage.Equals(item.SaleDiscPercentage) && x.ExpiryDate.Date.Equals(item.ExpiryDate.Date) && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty + x.FreeQty, x.Product)));
                        // Adds up the ValidAvailableQty of the matching serial entries in the same
                        // set of rows.
                        rData.PreviousValidAvailableQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.MarginPercentage.Equals(item.MarginPercentage) && x.MRP.Equals(item.MRP) && x.PRate.Equals(item.PRate) && x.SalesRate.Equals(item.SalesRate) && x.SaleDiscPercentage.Equals(item.SaleDiscPercentage) && x.ExpiryDate.Date.Equals(item.ExpiryDate.Date) && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => y.ValidAvailableQty));
                        if (!fromFirstTimeEdit)
                        {
                            // Applies only the change: old PreviousQty 5 and new 8 add 3 to the
                            // serial's and the row's available quantity and to the row's
                            // PreviousQty.
                            rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - initialPreviousQty;
                            item.ValidAvailableQty = item.ValidAvailableQty + rData.PreviousQty - initialPreviousQty;
                            item.PreviousQty = item.PreviousQty + rData.PreviousQty - initialPreviousQty;
                        }
                    }
                    else
                    {
                        decimal initialPreviousQty = 0;
                        initialPreviousQty = rData.PreviousQty;
                        // Same computation as above, but rows are grouped by product id alone.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty + x.FreeQty, x.Product)));
                        rData.PreviousValidAvailableQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => y.ValidAvailableQty));
                        if (!fromFirstTimeEdit)
                        {
                            // The same delta adjustment as the option branch, applied to the
                            // serial entry and its owning row.
                            rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - initialPreviousQty;
                            item.ValidAvailableQty = item.ValidAvailableQty + rData.PreviousQty - initialPreviousQty;
                            item.PreviousQty = item.PreviousQty + rData.PreviousQty - initialPreviousQty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only when RMA is enabled, adjusts the row header's context menu: it hides "Insert" and,
        /// under the garments option, shows "Modify By Style No".
        /// </summary>
        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (LoginUserOptions.EnableRMA)
            {
                var row = sender as ReportDataGridRowHeaderLabel;
                if (row != null)
                {
                    List<MenuItem> menuItems = new List<MenuItem>();

                    var contextMenu = row.ContextMenu;

                    if (contextMenu != null && contextMenu.HasItems)
                    {
                        menuItems = contextMenu.Items.Cast<MenuItem>().ToList();
                        // Items are identified by position and header text together, so a menu
                        // whose entries are elsewhere or renamed is left untouched.
                        if (menuItems != null && menuItems.Count > 1 && menuItems[1].Header.ToString() == "Insert")
                        {
                            menuItems[1].Visibility = Visibility.Collapsed;
                        }
                        if (LoginUserOptions.EnableGarments)
                        {
                            if (menuItems != null && menuItems.Count > 4 && menuItems[4].Header.ToString() == "Modify By Style No")
                            {
                                menuItems[4].Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Moves keyboard focus to the history button as soon as it loads.
        /// </summary>
        private void btnHistory_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CustomButton).Focus();
        }

        /// <summary>
        /// Gives the expiry date picker focus as soon as it loads.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDefaultDatePicker).Focus();
        }

        /// <summary>
        /// Checking the free-quantity box zeroes the row's Qty and disables its Qty cell.
        /// </summary>
        private void chbxIsFQ_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox qtypresent = sender as CheckBox;
            if (qtypresent != null)
            {
                PurchaseVouchersBodyData data = qtypresent.DataContext as PurchaseVouchersBodyData;
                if (data != null)
                {
                    DisableQtyField(data, false);
                }
            }
        }

        /// <summary>
        /// Despite the name, enable true turns the Qty cell back on and false disables it and sets
        /// Qty to 0.
        /// </summary>
        private void DisableQtyField(PurchaseVouchersBodyData data, bool enable)
        {
            int index = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            // With grid virtualization an off-screen row may have no container yet, so layout is
            // updated and the row is scrolled into view before asking again.
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            if (row != null)
            {
                var presenter = GetVisualChild<DataGridCellsPresenter>(row);
                // The cells presenter can also be missing until the row is realised; scrolling to
                // the first column gives it a second chance.
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(index, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // Qty is zeroed only once the presenter is found, so a row that still
                        // cannot be realised keeps its quantity and its enabled cell.
                        if (!enable)
                            data.Qty = 0;

                        // The Qty column is found by its current position in Columns, so reordered
                        // columns still locate the right cell.
                        int i = dgBody.Columns.IndexOf(dgtcQty);
                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);

                        if (cell != null)
                        {
                            cell.IsEnabled = enable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unchecking re-enables the Qty cell but does not restore the quantity that checking
        /// cleared.
        /// </summary>
        private void chbxIsFQ_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox qtypresent = sender as CheckBox;
            if (qtypresent != null)
            {
                PurchaseVouchersBodyData data = qtypresent.DataContext as PurchaseVouchersBodyData;
                if (data != null)
                {
                    DisableQtyField(data, true);
                }
            }
        }

        /// <summary>
        /// The garments option is checked first, so when both options are set the footwear route is
        /// never taken. Garments reads IsMB and footwear reads IsMBProduct to choose between the
        /// single-product and MB-product windows. With neither option on, the click does nothing.
        /// </summary>
        private void btnAddProducts_Click(object sender, RoutedEventArgs e)
        {

            if (LoginUserOptions.EnableGarments)
            {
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
        #endregion
    }
}
