/*
 * Handles the row-level grid and context-menu events of an opening-stock entry screen: deleting,
 * inserting and numbering body rows, keeping footer column order in step with the body grid, and
 * editing rows through modal windows. Serial-number (RMA) rows are edited in a window held in
 * editModifyUC; its OK, Close and Cancel buttons call back into btnOk_Click and btnClose_Click,
 * which either rewrite the current row or split it into a row that keeps the sold serials and a
 * new row for the rest. Grouped edits by style copy one set of shared attributes onto every
 * matching row that has nothing sold. Every change goes through _viewModel._bodyDataSource, after
 * which row headers, row numbers or footer totals are refreshed.
 */
using DevExpress.Xpf.Grid;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia.HospitalManagementModel;
using RalbeFen.Transactions;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesOpeningStockUC.xaml
    /// </summary>
    public partial class HSPMedicinesOpeningStockUC : UserControl, ITransaction
    {
        #region Events

        /// <summary>
        /// Moves the footer column so it matches a body column's new position. The move runs only
        /// when the flag is clear and currentDisplayIndex holds a column position (0 or more).
        /// Because currentDisplayIndex is then reset to -1, the second check clears the flag in the
        /// same call, so the next change is handled as soon as currentDisplayIndex holds a position
        /// again.
        /// </summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, System.Windows.Controls.DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // The footer column is found by its old position, which is taken from
            // currentDisplayIndex, and given the body column's new DisplayIndex.
            DataGridColumn column = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);

            column.DisplayIndex = newDisplayIndex;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking a row-number label switches the body grid to whole-row selection so the row
            // can be picked as a unit; miDelete_Click sets the selection unit back to
            // CellOrRowHeader when it finishes.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            // The as cast yields null when the current item is not of that type, which leaves no
            // row selected.
            dgBody.SelectedItem = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
        }

        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Menu items are adjusted only when the RMA option is on. They are found by position
            // and header text together: item 1 is hidden only if its header is "Insert", and item
            // 3 is shown only if its header is "Modify By Style No" and the garments or footwear
            // option is on. Every menu item must be a MenuItem, since Cast throws on any other
            // item type.
            if (LoginUserOptions.EnableRMA)
            {
                ReportDataGridRowHeaderLabel content = sender as ReportDataGridRowHeaderLabel;

                if (content != null)
                {
                    List<MenuItem> lstMn = new List<MenuItem>();

                    ContextMenu cm = content.ContextMenu;

                    if (cm != null)
                    { 
                        if (cm.HasItems)
                        {
                            lstMn = cm.Items.Cast<MenuItem>().ToList();

                            if (lstMn != null && lstMn.Count > 1 && lstMn[1].Header.ToString() == "Insert")
                            {
                                lstMn[1].Visibility = System.Windows.Visibility.Collapsed;
                            }

                            if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                            {
                                if (lstMn != null && lstMn.Count > 3 && lstMn[3].Header.ToString() == "Modify By Style No")
                                {
                                    lstMn[3].Visibility = System.Windows.Visibility.Visible;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the current body row after a prompt; the prompt call's true result is what lets
        /// the removal go ahead. With one row or fewer nothing is deleted. In edit mode, when the
        /// RMA or no-negative-stock option is on, rows with sold quantity are kept.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo cell = dgBody.CurrentCell;

            if(_viewModel._bodyDataSource.Count > 1)
            {
                if(editMode == true && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    MedicinesOpeningStockBodyData itemBody = dgBody.CurrentCell.Item as MedicinesOpeningStockBodyData;

                    if (LoginUserOptions.EnableRMA)
                    {
                        if (itemBody != null && itemBody.RMADataSource != null)
                        {
                            // A serial entry with PreviousQty above ValidAvailableQty has had some
                            // of its quantity sold. If the row's RMA quantity from GetRMAQty is
                            // also above that entry's available quantity, deletion stops here. For
                            // example, PreviousQty 5, ValidAvailableQty 3 and an RMA quantity of 4
                            // blocks the delete.
                            foreach (RMAData item in itemBody.RMADataSource)
                            {
                                if (item.PreviousQty > item.ValidAvailableQty)
                                {
                                    if (_viewModel.GetRMAQty(itemBody.IsUnique, itemBody.Qty, itemBody.Product) > item.ValidAvailableQty)
                                    {
                                        msh.MessageBox(MessageType.Information, "You can't delete this row as the barcode sold out.");
                                        return;
                                    }
                                }
                            }

                            // Sold quantity is PreviousQty minus ValidAvailableQty; the row may go
                            // only when none is sold.
                            if (itemBody.ValidAvailableQty >= itemBody.PreviousQty)
                            {
                                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                                {
                                    // After the removal, row headers are renumbered for the new
                                    // count and footer totals are recalculated from the remaining
                                    // rows.
                                    _viewModel._bodyDataSource.Remove(itemBody);

                                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                                    _viewModel.UpdateFooterData();

                                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "You can't delete this row as the some of the qty already sold out.");
                            }
                        }

                        // Called on the RMA path whether the row was deleted, kept or had no
                        // serial list.
                        SetBarcodePreviousQty(false);
                    }
                    else if (LoginUserOptions.DoNotAllowNegativeStock)
                    {
                        // Same sold-quantity rule as the RMA path, without checking individual
                        // serial entries. For example, PreviousQty 10 and ValidAvailableQty 7
                        // means 3 sold, so the row stays.
                        if (itemBody.ValidAvailableQty >= itemBody.PreviousQty)
                        {
                            if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._bodyDataSource.Remove(itemBody);

                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                                _viewModel.UpdateFooterData();

                                msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "You can't delete this row as the some of the qty already sold out.");
                        }
                    }
                }
                else
                {
                    // Outside edit mode, or with neither option on, the row is removed without any
                    // stock check.
                    MedicinesOpeningStockBodyData itemBody = dgBody.CurrentCell.Item as MedicinesOpeningStockBodyData;

                    if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(itemBody);

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                        // The footer totals are recalculated after the row is removed.
                        _viewModel.UpdateFooterData();

                        msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    }
                }
            }            

            // Runs on every path, including when nothing was deleted, to undo the FullRow
            // selection set by the row-number click.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts a blank row at the current row's index, which pushes the current row down by
        /// one. For example, with the current row at index 2, the new row takes index 2 and the old
        /// one moves to 3. The Contains check skips the insert when the current cell is not on a
        /// body row. With one row or fewer nothing is inserted.
        /// </summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo cell = dgBody.CurrentCell;

            if(_viewModel._bodyDataSource.Count > 1)
            {
                MedicinesOpeningStockBodyData itemBody = dgBody.CurrentCell.Item as MedicinesOpeningStockBodyData;

                if (_viewModel._bodyDataSource.Contains(itemBody) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(itemBody), new MedicinesOpeningStockBodyData(_viewModel));

                    // Row headers are refreshed for the new count so the numbering covers the
                    // added row.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }

        /// <summary>
        /// Opens the serial-number edit window for the current row, only in edit mode with the RMA
        /// option on and only for rows whose barcode is not editable. The product list is reloaded
        /// first: DNIP equal to 1 selects the ProductIn master list, and any other value selects
        /// ProductOut.
        /// </summary>
        private void miModifyRow_Click(object sender, RoutedEventArgs e)
        {
            if(LoginUserOptions.EnableRMA && editMode == true)
            {
                MedicinesOpeningStockBodyData data = dgBody.CurrentCell.Item as MedicinesOpeningStockBodyData;                

                if (data != null && data.IsBarcodeEditable == false)
                {
                    if (_viewModel._headerData.DNIP == 1)
                        _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Stock, MasterType.ProductIn);
                    else
                        _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Stock, MasterType.ProductOut);

                    // The window is stored in editModifyUC because btnOk_Click, btnClose_Click and
                    // ModifyOkClickValid all read it. It must be assigned before those handlers
                    // can run.
                    editModifyUC = new MedicinesEditBodyWindow(data);

                    // The window is shown only when it built header data with a serial list.
                    // Otherwise no handlers are attached and nothing is displayed.
                    if (editModifyUC._headerDataOS != null && editModifyUC._headerDataOS.RMADataSource != null)
                    {
                        editModifyUC.win.Width = 1300;
                        editModifyUC.win.Height = 800;

                        // OK goes to btnOk_Click, while Close and Cancel both go to
                        // btnClose_Click, which restores the row's serial list from the window's
                        // temporary copy.
                        editModifyUC.win.btnOk.Click += new RoutedEventHandler(btnOk_Click);

                        editModifyUC.win.btnClose.Click += new RoutedEventHandler(btnClose_Click);

                        editModifyUC.win.btnCancel.Click += new RoutedEventHandler(btnClose_Click);

                        editModifyUC.constructorOpen = false;

                        // ShowDialog blocks until the window closes, so the handlers above run
                        // while this method is still waiting.
                        editModifyUC.win.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Edits a group of rows at once: every row that matches the current row's attributes is
        /// offered in a window, and on OK the shared values are written back. This needs edit mode,
        /// the RMA option and either the garments or the footwear option.
        /// </summary>
        private void miModifyByStyleNo_Click(object sender, RoutedEventArgs e)
        {
            if(LoginUserOptions.EnableRMA && (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && editMode == true)
            {
                MedicinesOpeningStockBodyData data = dgBody.CurrentCell.Item as MedicinesOpeningStockBodyData;

                if(data != null)
                {
                    // Rows match only if every listed field is equal. LineInfo is compared
                    // ignoring case. Size, Unit, MRP and PRate are not part of the match; all but
                    // Size, which only the current row takes, are overwritten below.
                    List<MedicinesOpeningStockBodyData> lst = _viewModel._bodyDataSource.Where(x => x.ConsignmentNo.Equals(data.ConsignmentNo)
                                                                                          && x.Product.Id.Equals(data.Product.Id)
                                                                                          && x.PartNo2.Equals(data.PartNo2)
                                                                                          && x.Rate.Equals(data.Rate)
                                                                                          && x.SalesRate.Equals(data.SalesRate)
                                                                                          && x.MarginPercentage.Equals(data.MarginPercentage)
                                                                                          && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage)
                                                                                          && x.Type.Id.Equals(data.Type.Id)
                                                                                          && x.SubType.Id.Equals(data.SubType.Id)
                                                                                          && x.Style.Id.Equals(data.Style.Id)
                                                                                          && x.Variant.Id.Equals(data.Variant.Id)
                                                                                          && x.Color.Id.Equals(data.Color.Id)
                                                                                          && x.Brand.Id.Equals(data.Brand.Id)
                                                                                          && x.Category.Id.Equals(data.Category.Id)
                                                                                          && x.SubCategory.Id.Equals(data.SubCategory.Id)
                                                                                          && data.LineInfo.ToLower().Equals(x.LineInfo.ToLower())).ToList();

                    // The current row matches itself on every compared field, so the list contains
                    // it whenever the row belongs to the body source.
                    if (lst != null && lst.Count > 0)
                    {
                        List<ModifyByStyleNoWindowData> lstModifyByStyleNoWindowData = new List<ModifyByStyleNoWindowData>();

                        foreach (MedicinesOpeningStockBodyData item in lst)
                        {
                            ModifyByStyleNoWindowData modifyByStyleNoWindowData = GetModifyByStyleNoWindowData(item);

                            lstModifyByStyleNoWindowData.Add(modifyByStyleNoWindowData);
                        }

                        // The window is given the current row as the selected entry plus the whole
                        // matching group.
                        ModifyByStyleNoWindowData selectedModifyByStyleNoWindowData = GetModifyByStyleNoWindowData(data);

                        OpeningStockAdvanceModifyByStyleNoWindowUC editUC = new OpeningStockAdvanceModifyByStyleNoWindowUC(selectedModifyByStyleNoWindowData, lstModifyByStyleNoWindowData);

                        editUC.cwin.ShowDialog();

                        // Rows change only when OK was pressed and the window's body list is not
                        // empty.
                        if (editUC.cwin.OKClicked)
                        {
                            if (editUC._bodyDataSource != null && editUC._bodyDataSource.Count > 0)
                            {
                                foreach (MedicinesOpeningStockBodyData item in lst)
                                {
                                    // Rows with sold quantity (ValidAvailableQty below
                                    // PreviousQty) keep their old values; only fully available
                                    // rows take the edited ones.
                                    if(item.ValidAvailableQty >= item.PreviousQty)
                                    {
                                        item.Brand = editUC._data.Brand;
                                        item.Category = editUC._data.Category;
                                        item.SubCategory = editUC._data.SubCategory;
                                        item.Type = editUC._data.Type;
                                        item.SubType = editUC._data.SubType;
                                        item.Style = editUC._data.Style;
                                        item.Variant = editUC._data.Variant;
                                        item.Color = editUC._data.Color;
                                        if (item == data)
                                            item.Size = editUC._data.Size;
                                        item.ConsignmentNo = editUC._data.ConsignmentNo;
                                        item.PartNo2 = editUC._data.PartNo2;
                                        item.Rate = editUC._data.Rate;
                                        item.PRate = editUC._data.PRate;
                                        item.MRP = editUC._data.MRP;
                                        item.MarginPercentage = editUC._data.MarginPercentage;
                                        item.SalesRate = editUC._data.SalesRate;
                                        item.SaleDiscPercentage = editUC._data.SaleDiscPercentage;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the window's data object from a body row by field-by-field assignment. A null row
        /// gives an object with none of these fields set.
        /// </summary>
        private ModifyByStyleNoWindowData GetModifyByStyleNoWindowData(MedicinesOpeningStockBodyData data)
        {
            ModifyByStyleNoWindowData d = new ModifyByStyleNoWindowData();

            if (data != null)
            {
                d.Product = data.Product;
                d.Unit = data.Unit;
                d.BaseUnit = data.BaseUnit;
                d.Brand = data.Brand;
                d.Category = data.Category;
                d.SubCategory = data.SubCategory;
                d.Type = data.Type;
                d.SubType = data.SubType;
                d.Style = data.Style;
                d.Variant = data.Variant;
                d.Color = data.Color;
                d.Size = data.Size;
                d.ConsignmentNo = data.ConsignmentNo;
                d.PartNo2 = data.PartNo2;
                d.ValidAvailableQty = data.ValidAvailableQty;
                d.PreviousQty = data.PreviousQty;
                d.Qty = data.Qty;
                d.Rate = data.Rate;
                d.PRate = data.PRate;
                d.MRP = data.MRP;
                d.MarginPercentage = data.MarginPercentage;
                d.SalesRate = data.SalesRate;
                d.SaleDiscPercentage = data.SaleDiscPercentage;     
            }

            return d;
        }

        /// <summary>
        /// Rebuilds LineInfo by joining the row's serial numbers with ", ", with no separator after
        /// the last. For example, serials A1, B2 and C3 give "A1, B2, C3", and an empty list leaves
        /// an empty string. The counter j tells the last entry apart. RMADataSource must not be
        /// null.
        /// </summary>
        private void GetRowLineInfo(MedicinesOpeningStockBodyData data)
        {
            if (data != null)
            {
                int j = 0;

                data.LineInfo = string.Empty; //clear its previous data if any

                foreach (var item in data.RMADataSource)
                {
                    j++;

                    if (j < data.RMADataSource.Count)
                        data.LineInfo = data.LineInfo + (item.SerialNo + ", ");
                    else
                        data.LineInfo = data.LineInfo + item.SerialNo;
                }
            }
        }

        /// <summary>
        /// Undoes unsaved serial edits by replacing the current row's serial list with fresh
        /// entries built from the window's temporary list. Only the seven fields assigned below are
        /// carried over.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            MedicinesOpeningStockBodyData data = dgBody.CurrentCell.Item as MedicinesOpeningStockBodyData;

            if (data != null)
            {
                data.RMADataSource.Clear();

                foreach (var item in editModifyUC._rmaTempDataSource)
                {
                    RMAData data2 = new RMAData();
                    data2.SerialNo = item.SerialNo;
                    data2.ValidAvailableQty = item.ValidAvailableQty;
                    data2.PreviousQty = item.PreviousQty;
                    data2.VoucherNo = item.VoucherNo;
                    data2.Date = item.Date;
                    data2.Details = item.Details;
                    data2.AgainstTransId = item.AgainstTransId;

                    data.RMADataSource.Add(data2);
                }
            }
        }

        /// <summary>
        /// Applies the edit window's data to the current row after ModifyOkClickValid passes. In
        /// split mode (AddNewRowInModify equal to 1) the current row keeps the sold part and a new
        /// row gets the rest. Otherwise the current row is overwritten in place.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {            
            MedicinesOpeningStockBodyData data = dgBody.CurrentCell.Item as MedicinesOpeningStockBodyData;

            if (data != null)
            {
                if(editModifyUC._headerDataOS != null && editModifyUC._headerDataOS.Product != null)
                {
                    if (ModifyOkClickValid(data))
                    {
                        // The row's original product decides below whether serial entries are
                        // separated by their sold status.
                        MstBaseUnitData baseUnitData1 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        MstBaseUnitData baseUnitData2 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerDataOS.Product.Id);

                        if (editModifyUC._headerDataOS.AddNewRowInModify == 1)
                        {
                            // The current row keeps only the sold quantity; with a
                            // CurrentRowSoldQty of 0 the row is left as it is.
                            if (editModifyUC._headerDataOS.CurrentRowSoldQty > 0)
                            {
                                data.Qty = editModifyUC._headerDataOS.CurrentRowSoldQty;

                                if(_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(baseUnitData1.IsSerialNoProduct) && data.IsUnique == 1)
                                {
                                    // Entries whose Status is not "Sold" are removed from the
                                    // current row, so it keeps only sold serials. ToList takes a
                                    // copy first so removing items does not change the collection
                                    // being enumerated.
                                    var sold = data.RMADataSource.Where(x => x.Status != "Sold").ToList();

                                    if(sold != null && sold.Count > 0)    
                                    {
                                        foreach (var itemRMA in sold)
                                        {
                                            data.RMADataSource.Remove(itemRMA);
                                        }
                                    }
                                }
                            }

                            // The new row is created only when the window's quantity is above 0.
                            if (editModifyUC._headerDataOS.Qty > 0)
                            {
                                MedicinesOpeningStockBodyData body = new MedicinesOpeningStockBodyData(_viewModel);
                                PropertyInfo[] properties = body.GetType().GetProperties();

                                if (properties != null)
                                {
                                    string lineInfo = editModifyUC._headerDataOS.LineInfo;

                                    body.Product = editModifyUC._headerDataOS.Product;

                                    body.LineInfo = lineInfo;

                                    body.ConversionRate = editModifyUC._headerDataOS.ConversionRate;

                                    // Copies each writable property by name from the window's
                                    // header data onto the new row, in MetadataToken order,
                                    // skipping Product and RMADataSource, which are set
                                    // separately. The header object's type must expose a readable
                                    // property for each name, or GetProperty returns null.
                                    foreach (PropertyInfo prop in properties.OrderBy(x=>x.MetadataToken).ToList())
                                    {
                                        if (prop.CanWrite)
                                        {
                                            if (prop.Name.ToString() != "Product" && prop.Name.ToString() != "RMADataSource")
                                                body.GetType().GetProperty(prop.Name).SetValue(body, editModifyUC._headerDataOS.GetType().GetProperty(prop.Name).GetValue(editModifyUC._headerDataOS, null), null);
                                        }
                                    }
                                }

                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(baseUnitData1.IsSerialNoProduct) && editModifyUC._headerDataOS.IsUnique == 1)
                                {
                                    // The complement of the removal above: sold entries are
                                    // removed from the window's list, so the new row gets only
                                    // unsold serials. For example, with S1 sold and S2 and S3 not,
                                    // the current row keeps S1 and the new row gets S2 and S3.
                                    var sold = editModifyUC._headerDataOS.RMADataSource.Where(x => x.Status == "Sold").ToList();

                                    if (sold != null && sold.Count > 0)
                                    {
                                        foreach (var itemRMA in sold)
                                        {
                                            editModifyUC._headerDataOS.RMADataSource.Remove(itemRMA);
                                        }
                                    }
                                }

                                foreach (var item in editModifyUC._headerDataOS.RMADataSource)
                                {
                                    RMAData data2 = new RMAData();
                                    data2.SerialNo = item.SerialNo;
                                    data2.ValidAvailableQty = item.ValidAvailableQty;
                                    data2.PreviousQty = item.PreviousQty;

                                    body.RMADataSource.Add(data2);
                                }

                                // LineInfo is rebuilt from the copied serials, replacing the value
                                // set from the header data.
                                GetRowLineInfo(body);

                                body.AddNewRowInModify = 0;
                                body.CurrentRowSoldQty = 0;

                                // Inserting at Count - 1 places the new row just before the final
                                // row, which stays last. For example, with 5 rows the new one goes
                                // to index 4.
                                _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.Count - 1, body);                                

                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                                // RNo values are renumbered 1 to n because the insert shifted the
                                // rows after it.
                                UpdateRowNos();
                            }

                            editModifyUC.win.Close();
                            
                            SetBarcodePreviousQty(false);
                        }
                        else
                        {
                            // Without a split, the current row is overwritten in place by the same
                            // name-by-name property copy, again skipping Product and
                            // RMADataSource.
                            PropertyInfo[] properties = data.GetType().GetProperties();

                            if (properties != null)
                            {
                                string lineInfo = editModifyUC._headerDataOS.LineInfo;

                                data.Product = editModifyUC._headerDataOS.Product;

                                data.LineInfo = lineInfo;

                                foreach (PropertyInfo prop in properties.OrderBy(x => x.MetadataToken).ToList())
                                {
                                    if (prop.CanWrite)
                                    {
                                        if (prop.Name.ToString() != "Product" && prop.Name.ToString() != "RMADataSource")
                                            data.GetType().GetProperty(prop.Name).SetValue(data, editModifyUC._headerDataOS.GetType().GetProperty(prop.Name).GetValue(editModifyUC._headerDataOS, null), null);
                                    }
                                }

                                // Each unit rate is its conversion value divided by CF. For
                                // example, a ConversionRate of 120 with CF 12 gives a Rate of 10.
                                // The same rule sets MRP, PRate and SalesRate below.
                                data.ConversionRate = editModifyUC._headerDataOS.ConversionRate;
                                data.Rate = editModifyUC._headerDataOS.ConversionRate / editModifyUC._headerDataOS.CF;

                                data.ConversionMRP = editModifyUC._headerDataOS.ConversionMRP;
                                data.MRP = editModifyUC._headerDataOS.ConversionMRP / editModifyUC._headerDataOS.CF;

                                data.ConversionPRate = editModifyUC._headerDataOS.ConversionPRate;
                                data.PRate = editModifyUC._headerDataOS.ConversionPRate / editModifyUC._headerDataOS.CF;

                                data.ConversionSalesRate = editModifyUC._headerDataOS.ConversionSalesRate;
                                data.SalesRate = editModifyUC._headerDataOS.ConversionSalesRate / editModifyUC._headerDataOS.CF;

                                data.LineInfo = lineInfo;
                            }

                            // Serial entries from the window are appended to whatever entries the
                            // row already holds; this branch does not clear the list first.
                            foreach (var item in editModifyUC._headerDataOS.RMADataSource)
                            {
                                RMAData data2 = new RMAData();
                                data2.SerialNo = item.SerialNo;
                                data2.ValidAvailableQty = item.ValidAvailableQty;
                                data2.PreviousQty = item.PreviousQty;
                                data2.VoucherNo = item.VoucherNo;
                                data2.Date = item.Date;
                                data2.Details = item.Details;
                                data2.AgainstTransId = item.AgainstTransId;

                                data.RMADataSource.Add(data2);
                            }

                            // LineInfo is rebuilt from the row's serial list, replacing the value
                            // assigned from the header data just above.
                            GetRowLineInfo(data);

                            editModifyUC.win.Close();
                            
                            SetBarcodePreviousQty(false);
                        }
                    }
                    else
					{
						// On failed validation the window is not closed, so the user can correct
						// the data.
						msh.MessageBox(MessageType.Information, "Qty or Total no of serial nos are not valid.Please provide correct data based on product barcode type.");
					}
				}
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select product.");
                }
            }
        }

        /// <summary>
        /// Numbers rows from 1 in collection order. For example, three rows get 1, 2 and 3.
        /// </summary>
        private void UpdateRowNos()
        {
            int rowNo = 0;
            foreach(var item in _viewModel._bodyDataSource)
            {
                rowNo++;
                item.RNo = rowNo;
            }
        }

        /// <summary>
        /// Checks the window's quantity against the product's barcode type. In split mode, a
        /// quantity of 0 or less is valid, as is the Auto type. Other types need at least one
        /// serial entry. For UniqueRFID with IsUnique equal to 1, the quantity must equal the
        /// number of entries not marked "Sold". For example, Qty 2 with S1 sold and S2 and S3
        /// unsold passes.
        /// </summary>
        private bool ModifyOkClickValid(MedicinesOpeningStockBodyData data)
        {
            MstBaseUnitData baseUnitData1 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

            MstBaseUnitData baseUnitData2 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerDataOS.Product.Id);

			if (editModifyUC._headerDataOS.AddNewRowInModify == 1)
			{
				if (editModifyUC._headerDataOS.Qty > 0)
				{
					if (baseUnitData2 != null && baseUnitData2.IsSerialNoProduct == Convert.ToInt32(BarcodeTypeId.Auto))
					{
						return true;
					}
					else
					{
						if (editModifyUC._headerDataOS.RMADataSource.Count > 0)
						{
							if (baseUnitData2.IsSerialNoProduct == Convert.ToInt32(BarcodeTypeId.UniqueRFID) && editModifyUC._headerDataOS.IsUnique == 1)
							{
								var sold = editModifyUC._headerDataOS.RMADataSource.Where(x => x.Status != "Sold").ToList();

								if (sold != null && editModifyUC._headerDataOS.Qty == sold.Count())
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
				// Without a split, a quantity of 0 or less fails, since it falls through to false.
				// Auto passes, and other types need serial entries. For UniqueRFID, when
				// _headerData.IsUnique is 1, the quantity must equal the total serial count.
				if (editModifyUC._headerDataOS.Qty > 0)
				{
					if (baseUnitData2.IsSerialNoProduct == Convert.ToInt32(BarcodeTypeId.Auto))
					{
						return true;
					}
					else
					{
						if (editModifyUC._headerDataOS.RMADataSource.Count > 0)
						{
							if (baseUnitData2.IsSerialNoProduct == Convert.ToInt32(BarcodeTypeId.UniqueRFID) && editModifyUC._headerData.IsUnique == 1)
							{
								if (editModifyUC._headerDataOS.RMADataSource != null && editModifyUC._headerDataOS.Qty == editModifyUC._headerDataOS.RMADataSource.Count())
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

        #endregion
    }
}
