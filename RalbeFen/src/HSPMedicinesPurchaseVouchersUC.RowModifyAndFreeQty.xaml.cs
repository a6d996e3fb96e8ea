/*
 * Applies edits from the row-modify window (editModifyUC) back to the purchase voucher grid, and
 * handles the row-header context menu, the free-quantity checkbox and the add-products button. On
 * OK, ModifyOkClickValid first checks the quantity against the serial-number list. The edit is
 * then either written onto the current row or split so that a new row is inserted, and in both
 * cases the row's LineInfo is rebuilt by GetRowLineInfo. Only after the window closes does
 * SetBarcodePreviousQty recompute the previous quantities across every row. The methods share
 * dgBody's current cell, editModifyUC._headerData and _viewModel._bodyDataSource, so that current
 * row must still be selected when OK or Close is pressed.
 */
namespace RalbeFen
{
    using DevExpress.Xpf.Grid;
    using PrivoLia.HospitalManagementModel;
    using PrivoLia.TransactionsModel;
    using GarlaRex;
    using GarlaRex.Helpers;
    using BrivaVio;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using ZendaVan;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using ControlFactory = GarlaRex.ControlFactory;
using MessageType = TalleTor.LandevelEnums.MessageType;

    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        #region Modify Event

        #region btnClose_Click

        /// <summary>
        /// Rebuilds the current row's RMA list from editModifyUC._rmaTempDataSource, so the row
        /// ends up holding exactly the entries of that list. Each entry is copied field by field
        /// into a new RMAData, so the row never shares instances with the temp list. Status is not
        /// among the copied fields. Nothing happens when the current cell's item is not a
        /// MedicinesPurchaseVouchersBodyData.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            MedicinesPurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData);
            if (data != null)
            {
                // Clearing before the copy keeps entries already on the row from being duplicated
                // alongside the restored ones.
                data.RMADataSource.Clear();
                foreach (RMAData item in editModifyUC._rmaTempDataSource)
                {
                    RMAData rmaData = new RMAData();
                    rmaData.SerialNo = item.SerialNo;
                    rmaData.ValidAvailableQty = item.ValidAvailableQty;
                    rmaData.PreviousQty = item.PreviousQty;
                    rmaData.VoucherNo = item.VoucherNo;
                    rmaData.Date = item.Date;
                    rmaData.Details = item.Details;
                    rmaData.AgainstTransId = item.AgainstTransId;
                    data.RMADataSource.Add(rmaData);
                }
            }
        }

        #endregion btnClose_Click

        #region btnOk_Click

        /// <summary>
        /// Validates the modify window and pushes its header data into the grid. A missing product
        /// or a failed ModifyOkClickValid check only shows a warning and leaves the window open.
        /// Otherwise AddNewRowInModify chooses the path: 1 splits the row into the original plus a
        /// newly inserted row, and any other value overwrites the current row in place.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            MedicinesPurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData);
            if (data != null)
            {
                if (editModifyUC._headerData != null && editModifyUC._headerData.Product != null)
                {
                    if (ModifyOkClickValid(data))
                    {
                        // Master data is fetched for both the row's current product and the
                        // product chosen in the window. The old product's barcode type decides
                        // whether its unsold serials are stripped, and the new product's type
                        // decides whether sold serials are dropped from the header list.
                        MstBaseUnitData pdaBaseUnitDataForOldData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        MstBaseUnitData baseUnitDataForNewData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);

                        // This block is added for Modify Event
                        if (editModifyUC._headerData.AddNewRowInModify == 1)
                        {
                            // When part of the row is already sold, the original row keeps only
                            // the sold quantity. For example, a row of 10 with CurrentRowSoldQty 4
                            // becomes Qty 4. For a unique product with a single default or custom
                            // barcode generator, its non-Sold serials are also removed, so only
                            // the sold ones stay on it.
                            if (editModifyUC._headerData.CurrentRowSoldQty > 0)
                            {
                                data.Qty = editModifyUC._headerData.CurrentRowSoldQty;
                                if ((pdaBaseUnitDataForOldData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SingleDefaultBarcodeGenerator)) && data.IsUnique == 1) || (pdaBaseUnitDataForOldData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SingleCustomBarcodeGenerator)) && data.IsUnique == 1))
                                {
                                    //Old Product rma data removing for add new row in modify
                                    List<RMAData> oldProductPreRmaData = data.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                    // The matches were materialised with ToList beforehand, so
                                    // removing from RMADataSource here does not disturb the Where
                                    // that selected them.
                                    if (oldProductPreRmaData != null && oldProductPreRmaData.Count > 0)
                                    {
                                        foreach (RMAData x in oldProductPreRmaData)
                                        {
                                            data.RMADataSource.Remove(x);
                                        }
                                    }
                                }
                            }
                            // Any remaining header quantity goes into a new row. If Qty is zero or
                            // less, no row is added, but the window still closes and the
                            // quantities are still recomputed.
                            if (editModifyUC._headerData.Qty > 0)
                            {
                                // The new row is built from the view model and filled from the
                                // header, so the original row object is left as trimmed above.
                                MedicinesPurchaseVouchersBodyData bData = new MedicinesPurchaseVouchersBodyData(_viewModel);
                                PropertyInfo[] properties = bData.GetType().GetProperties();
                                if (properties != null)
                                {
                                    string LineInfo = editModifyUC._headerData.LineInfo;
                                    bData.Product = editModifyUC._headerData.Product;
                                    // Writable properties are copied by reflection in
                                    // MetadataToken order, which gives a fixed order of setter
                                    // calls. Product is assigned before the loop, and
                                    // ProductAlias, RMADataSource and RateConverter are skipped.
                                    // _headerData must expose a readable property of each copied
                                    // name.
                                    foreach (PropertyInfo property in properties.OrderBy(x => x.MetadataToken).ToList())
                                    {
                                        if (property.CanWrite && property.Name.ToString() != "Product" && property.Name.ToString() != "ProductAlias" && property.Name.ToString() != "RMADataSource" && property.Name.ToString() != "RateConverter")
                                            bData.GetType().GetProperty(property.Name).SetValue(bData, editModifyUC._headerData.GetType().GetProperty(property.Name).GetValue(editModifyUC._headerData, null), null);
                                    }
                                    // LineInfo is captured before the copy and written back
                                    // afterwards, overriding whatever the setters left.
                                    // GetRowLineInfo later rebuilds it from the serial list
                                    // anyway.
                                    bData.LineInfo = LineInfo;
                                }

                                //New Product Rma data moving to Grid Rma data (edit window data) && if barcode type serialNo
                                if ((baseUnitDataForNewData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SingleDefaultBarcodeGenerator)) && editModifyUC._headerData.IsUnique == 1) || (baseUnitDataForNewData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SingleCustomBarcodeGenerator)) && editModifyUC._headerData.IsUnique == 1))
                                {
                                    //New modify product : Sold rma data removing
                                    List<RMAData> rmaData = editModifyUC._headerData.RMADataSource.Where(x => x.Status == "Sold").ToList();
                                    // For a unique single-barcode new product, Sold serials are
                                    // taken out of the header list itself, so only unsold serials
                                    // move to the new row. Those entries are also gone from
                                    // _headerData afterwards.
                                    if (rmaData != null && rmaData.Count > 0)
                                    {
                                        foreach (RMAData x in rmaData)
                                        {
                                            editModifyUC._headerData.RMADataSource.Remove(x);
                                        }
                                    }
                                }

                                // Each remaining header serial is copied into the new row with
                                // PreviousQty reduced by the sold quantity. For example,
                                // PreviousQty 10 with CurrentRowSoldQty 4 becomes 6.
                                foreach (RMAData item in editModifyUC._headerData.RMADataSource)
                                {
                                    RMAData rmaData = new RMAData();
                                    rmaData.SerialNo = item.SerialNo;
                                    rmaData.ValidAvailableQty = item.ValidAvailableQty;
                                    rmaData.PreviousQty = item.PreviousQty - editModifyUC._headerData.CurrentRowSoldQty;
                                    rmaData.VoucherNo = item.VoucherNo;
                                    rmaData.Date = item.Date;
                                    rmaData.Details = item.Details;
                                    rmaData.AgainstTransId = item.AgainstTransId;
                                    bData.RMADataSource.Add(rmaData);
                                }
                                // LineInfo is rebuilt from the copied serials. The two modify
                                // flags are then reset on the new row only, so later edits of it
                                // are not treated as a split.
                                GetRowLineInfo(bData);
                                bData.AddNewRowInModify = 0;
                                bData.CurrentRowSoldQty = 0;
                                // Inserting at Count - 1 keeps the last row last. With 5 rows the
                                // new row lands at index 4 and the old last row moves to index 5.
                                // The collection must already hold at least one row.
                                _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.Count - 1, bData);

                                // Row headers are refreshed for the new count and RNo is
                                // renumbered 1..n, because the insert shifts every row after it.
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                UpdateRowNos();
                            }
                            // The window is closed before the recalculation.
                            // SetBarcodePreviousQty(false) then recomputes each serial's previous
                            // quantity across all rows and shifts the available quantities by the
                            // change.
                            editModifyUC.win.Close();
                            SetBarcodePreviousQty(false);
                        }
                        else
                        {
                            // In-place path: the header's writable properties overwrite the
                            // current row, with the same exclusions and the same LineInfo handling
                            // as the split path.
                            PropertyInfo[] properties = data.GetType().GetProperties();
                            if (properties != null)
                            {
                                string LineInfo = editModifyUC._headerData.LineInfo;
                                data.Product = editModifyUC._headerData.Product;
                                foreach (PropertyInfo property in properties.OrderBy(x => x.MetadataToken).ToList())
                                {
                                    if (property.CanWrite && property.Name.ToString() != "Product" && property.Name.ToString() != "ProductAlias" && property.Name.ToString() != "RMADataSource" && property.Name.ToString() != "RateConverter")
                                        data.GetType().GetProperty(property.Name).SetValue(data, editModifyUC._headerData.GetType().GetProperty(property.Name).GetValue(editModifyUC._headerData, null), null);
                                }

                                // Topsheet rate issue - Rate values are not proper when changing the product in modify
                                data.ConversionRate = editModifyUC._headerData.ConversionRate;
                                // Each per-unit value is derived from its conversion value divided
                                // by CF, after the reflection copy. For example, ConversionRate
                                // 120 with CF 12 gives Rate 10, and MRP, PRate and SalesRate
                                // follow the same rule.
                                data.Rate = editModifyUC._headerData.ConversionRate / editModifyUC._headerData.CF;

                                data.ConversionMRP = editModifyUC._headerData.ConversionMRP;
                                data.MRP = editModifyUC._headerData.ConversionMRP / editModifyUC._headerData.CF;

                                data.ConversionPRate = editModifyUC._headerData.ConversionPRate;
                                data.PRate = editModifyUC._headerData.ConversionPRate / editModifyUC._headerData.CF;

                                data.ConversionSalesRate = editModifyUC._headerData.ConversionSalesRate;
                                data.SalesRate = editModifyUC._headerData.ConversionSalesRate / editModifyUC._headerData.CF;

                                data.LineInfo = LineInfo;
                            }

                            // The row's RMA list is replaced with copies of the header list.
                            // Unlike the split path, Sold entries are kept and PreviousQty is not
                            // adjusted.
                            data.RMADataSource.Clear();
                            foreach (RMAData item in editModifyUC._headerData.RMADataSource)
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = item.SerialNo;
                                rmaData.ValidAvailableQty = item.ValidAvailableQty;
                                rmaData.PreviousQty = item.PreviousQty;
                                rmaData.VoucherNo = item.VoucherNo;
                                rmaData.Date = item.Date;
                                rmaData.Details = item.Details;
                                rmaData.AgainstTransId = item.AgainstTransId;
                                data.RMADataSource.Add(rmaData);
                            }
                            GetRowLineInfo(data);
                            editModifyUC.win.Close();
                            SetBarcodePreviousQty(false);
                        }
                    }
                    else
                    {
                        // Shown whenever ModifyOkClickValid returns false. The window stays open
                        // so the quantity or serials can be corrected.
                        msh.MessageBox(MessageType.Warning, "Qty or Total no of serial nos are not valid.Please provide correct data based on product barcode type.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please select product.");
                }
            }
        }

        #endregion btnOk_Click

        #region UpdateRowNos

        /// <summary>
        /// Numbers rows 1..n in collection order, so RNo always matches each row's position after
        /// an insert.
        /// </summary>
        private void UpdateRowNos()
        {
            int ri = 0;
            foreach (MedicinesPurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                ri++;
                data.RNo = ri;
            }
        }

        #endregion UpdateRowNos

        #region GetRowLineInfo

        /// <summary>
        /// Joins the row's serial numbers with ", " into LineInfo. For example, serials A, B and C
        /// give "A, B, C", one serial gives just that serial, and an empty list gives an empty
        /// string. A null row is ignored.
        /// </summary>
        private void GetRowLineInfo(MedicinesPurchaseVouchersBodyData data)
        {
            if (data != null)
            {
                int i = 0;
                data.LineInfo = string.Empty;
                foreach (var item in data.RMADataSource)
                {
                    i++;
                    if (i < data.RMADataSource.Count)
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

        #endregion GetRowLineInfo

        #region ModifyOkClickValid

        /// <summary>
        /// Checks that the header's quantity fits the new product's barcode type, returning false
        /// in any case not listed. On the split path, Qty 0 or less passes, and Qty above 0 passes
        /// for a default-generator product. Otherwise at least one serial is needed. For a unique
        /// custom-generator product, the non-Sold serials must equal Qty: Qty 3 with 5 serials of
        /// which 2 are Sold passes. On the in-place path Qty must be above 0, and the unique custom
        /// check counts every serial, Sold included.
        /// </summary>
        private bool ModifyOkClickValid(MedicinesPurchaseVouchersBodyData data)
        {
            MstBaseUnitData pdaBaseUnitDataForOldData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
            MstBaseUnitData baseUnitDataForNewData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);

            if (editModifyUC._headerData.AddNewRowInModify == 1)
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    if (baseUnitDataForNewData != null && baseUnitDataForNewData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SingleDefaultBarcodeGenerator)))
                    {
                        return true;
                    }
                    else
                    {
                        if (editModifyUC._headerData.RMADataSource.Count > 0)
                        {
                            if (baseUnitDataForNewData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SingleCustomBarcodeGenerator)) && editModifyUC._headerData.IsUnique == 1)
                            {
                                List<RMAData> rmaData = editModifyUC._headerData.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                if (rmaData != null && editModifyUC._headerData.Qty == rmaData.Count)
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
                else
                {
                    return true;
                }
            }
            else
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    if (baseUnitDataForNewData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SingleDefaultBarcodeGenerator)))
                    {
                        return true;
                    }
                    else
                    {
                        if (editModifyUC._headerData.RMADataSource.Count > 0)
                        {
                            if (baseUnitDataForNewData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SingleCustomBarcodeGenerator)) && editModifyUC._headerData.IsUnique == 1)
                            {
                                if (editModifyUC._headerData.RMADataSource != null && editModifyUC._headerData.Qty == editModifyUC._headerData.RMADataSource.Count)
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
            }
            return false;
        }

        #endregion ModifyOkClickValid

        #region SetBarcodePreviousQty

        /// <summary>
        /// For every RMA entry of every row, recomputes PreviousQty. It looks at rows holding the
        /// same serial (compared case-insensitively) for the same product and, for each matching
        /// entry, adds GetRMAQty(IsUnique, Qty + FreeQty, Product). When the SM, garments or
        /// footwear option is on, rows must also match margin, MRP, PRate, SalesRate, sale discount
        /// and expiry date.
        /// </summary>
        private void SetBarcodePreviousQty(bool fromFirstTimeEdit)
        {
            foreach (MedicinesPurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                foreach (RMAData rData in data.RMADataSource)
                {
                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                    {
                        decimal oldPrevQty = default(decimal);
                        oldPrevQty = rData.PreviousQty;

                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
                                        && x.MarginPercentage.Equals(data.MarginPercentage)
                                        && x.MRP.Equals(data.MRP)
                                        && x.PRate.Equals(data.PRate)
                                        && x.SalesRate.Equals(data.SalesRate)
                                        && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage)
                                        && x.ExpiryDate.Date.Equals(data.ExpiryDate.Date)
                                        && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null
                                        && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => (x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList()
                                        .Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty + x.FreeQty, x.Product))));

                        // Except for a first-time edit, the change in PreviousQty is applied to
                        // the entry's and the row's ValidAvailableQty and to the row's
                        // PreviousQty. For example, old 5 and new 8 adds 3. A row with several
                        // serials receives one such delta per serial.
                        if (fromFirstTimeEdit == false)
                        {
                            rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - oldPrevQty;
                            data.ValidAvailableQty = data.ValidAvailableQty + rData.PreviousQty - oldPrevQty;
                            data.PreviousQty = data.PreviousQty + rData.PreviousQty - oldPrevQty;
                        }
                    }
                    else
                    {
                        decimal oldPrevQty = default(decimal);
                        oldPrevQty = rData.PreviousQty;
                        // Same recalculation as above, but rows are matched on product and serial
                        // only, so rows differing in rates or expiry are pooled together.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => (x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty + x.FreeQty, x.Product))));

                        if (fromFirstTimeEdit == false)
                        {
                            rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - oldPrevQty;
                            data.ValidAvailableQty = data.ValidAvailableQty + rData.PreviousQty - oldPrevQty;
                            data.PreviousQty = data.PreviousQty + rData.PreviousQty - oldPrevQty;
                        }
                    }
                }
            }
        }

        #endregion SetBarcodePreviousQty

        #endregion Modify Event

        #region RMA Right Click

        /// <summary>
        /// Adjusts the row-header context menu only when RMA is enabled. The item at index 1 is
        /// hidden if its header is "Insert", and under garments the item at index 4 is shown if its
        /// header is "Modify By Style No". Cast&lt;MenuItem&gt; requires every menu item to be a
        /// MenuItem.
        /// </summary>
        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (LoginUserOptions.EnableRMA)
            {
                ControlFactory.ReportDataGridRowHeaderLabel cell = sender as ControlFactory.ReportDataGridRowHeaderLabel;
                if (cell != null)
                {
                    List<MenuItem> mList = new List<MenuItem>();

                    if (cell.ContextMenu != null && cell.ContextMenu.HasItems)
                    {
                        mList = cell.ContextMenu.Items.Cast<MenuItem>().ToList();
                        //Insert - Hide
                        if (mList != null && mList.Count > 1 && mList[1].Header.ToString() == "Insert")
                        {
                            mList[1].Visibility = Visibility.Hidden;
                        }
                        //  Modify By Style No - Show
                        if (LoginUserOptions.EnableGarments)
                        {
                            if (mList != null && mList.Count > 4 && mList[4].Header.ToString() == "Modify By Style No")
                            {
                                mList[4].Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }

        #endregion RMA Right Click

        /// <summary>
        /// Moves keyboard focus to the history button as soon as it loads.
        /// </summary>
        private void btnHistory_Loaded(object sender, RoutedEventArgs e)
        {
            ((sender as ControlFactory.CustomButton)).Focus();
        }

        /// <summary>
        /// Moves keyboard focus to the expiry date picker as soon as it loads.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as DatePicker).Focus();
        }

        /// <summary>
        /// Checking the free-quantity box zeroes the row's Qty and disables its Qty cell through
        /// DisableQtyField.
        /// </summary>
        private void chbxIsFQ_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbxIsFQ = sender as CheckBox;
            if (chbxIsFQ != null)
            {
                MedicinesPurchaseVouchersBodyData data = chbxIsFQ.DataContext as MedicinesPurchaseVouchersBodyData;
                if (data != null)
                {
                    DisableQtyField(data, false);
                }
            }
        }

        /// <summary>
        /// Locates the grid cell for the row's Qty column and sets its IsEnabled to the enable
        /// argument. If the row container is not generated yet, because virtualised rows have no
        /// container until shown, it updates the layout, scrolls to the row and retries. The same
        /// retry is used for the cells presenter.
        /// </summary>
        private void DisableQtyField(MedicinesPurchaseVouchersBodyData data, bool enable)
        {
            int index = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            if (row != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(index, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // Qty is zeroed only when disabling, and only once the row and presenter
                        // were found. Re-enabling never restores the earlier quantity.
                        if (enable == false)
                            data.Qty = 0;

                        // The column index comes from dgtcQty's current position in
                        // dgBody.Columns, so it still points at the Qty cell if columns are
                        // reordered.
                        int columnIndex = dgBody.Columns.IndexOf(dgtcQty);
                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                        if (cell != null)
                        {
                            cell.IsEnabled = enable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unchecking the free-quantity box re-enables the Qty cell. The quantity stays at the zero
        /// set on check.
        /// </summary>
        private void chbxIsFQ_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chbxIsFQ = sender as CheckBox;
            if (chbxIsFQ != null)
            {
                MedicinesPurchaseVouchersBodyData data = chbxIsFQ.DataContext as MedicinesPurchaseVouchersBodyData;
                if (data != null)
                {
                    DisableQtyField(data, true);
                }
            }
        }

        /// <summary>
        /// Picks the product-details flow from the enabled option. Garments uses IsMB and footwear
        /// uses IsMBProduct, where 0 selects the option-specific flow and any other value selects
        /// the shared MB product flow. With neither option on, nothing happens.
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

        /// <summary>
        /// Copies the row's descriptive, quantity and rate fields into a new
        /// ModifyByStyleNoWindowData. For a null row, an empty object is returned rather than null.
        /// </summary>
        private ModifyByStyleNoWindowData GetModifyByStyleNoWindowData(MedicinesPurchaseVouchersBodyData data)
        {
            ModifyByStyleNoWindowData singleData = new ModifyByStyleNoWindowData();
            if (data != null)
            {
                singleData.Product = data.Product;
                singleData.Unit = data.Unit;
                singleData.BaseUnit = data.BaseUnit;
                singleData.Brand = data.Brand;
                singleData.Category = data.Category;
                singleData.SubCategory = data.SubCategory;
                singleData.Type = data.Type;
                singleData.SubType = data.SubType;
                singleData.Style = data.Style;
                singleData.Variant = data.Variant;
                singleData.Color = data.Color;
                singleData.Size = data.Size;
                singleData.ConsignmentNo = data.ConsignmentNo;
                singleData.PartNo2 = data.PartNo2;
                singleData.ValidAvailableQty = data.ValidAvailableQty;
                singleData.PreviousQty = data.PreviousQty;
                singleData.Qty = data.Qty;
                singleData.Rate = data.Rate;

                //SM
                singleData.Gross = data.Gross;
                singleData.PRate = data.PRate;
                singleData.MRP = data.MRP;
                singleData.MarginPercentage = data.MarginPercentage;
                singleData.SalesRate = data.SalesRate;
                singleData.SaleDiscPercentage = data.SaleDiscPercentage;
            }
            return singleData;
        }
    }
}
