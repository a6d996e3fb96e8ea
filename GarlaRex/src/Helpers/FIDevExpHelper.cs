/*
 * Presents one set of operations over a transaction body grid that may be either a plain data grid
 * (`dgBody`) or a DevExpress grid (`DevExpGC`), choosing the branch from the `DevExpGrid` flag or
 * from whether `DevExpGC` is a `TransDevExpGridControl`. Most methods read or replace the row
 * collection behind the grid, refresh its footer totals, and keep the `deletedRowsList` used when
 * an existing transaction is edited. The row-delete, copy/paste and row-number methods work
 * together: pasted rows get RNo 0, and new row numbers are drawn from the highest RNo among
 * current and deleted rows. Right-click and cell-edit handlers are attached by
 * `AddContextMenuToDefaultValue`, which must store the menu objects in the helper's fields before
 * it subscribes. Further methods set columns read-only or hidden by edit category or name, focus a
 * row, and run the formula and inbound-function calculations for a newly added row.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Value type with no constructor, so `new FIDevExpHelper()` or a default instance starts with
    /// all four fields null; each copy carries its own field values.
    /// </summary>
    public struct FIDevExpHelper
    {
        /// <summary>
        /// Set by `RowModifyProcessInDevExpGrid` from its `ifControls` argument just before it is
        /// used; no other method in this type reads it.
        /// </summary>
        IFControls _iTransConftrols;
        /// <summary>
        /// Shared context menu that the right-click handler refills with either the default-value
        /// or the group-value item; assigned only in `AddContextMenuToDefaultValue`.
        /// </summary>
        ContextMenu _defValContextMenu;
        MenuItem _defValMI;
        MenuItem _groupValMI;

        /// <summary>
        /// Number of data rows, leaving out the trailing blank default row unless
        /// `DontRequiredDefaultRow` is 1. For example, a source of 5 items with a default row gives
        /// 4. Returns 0 when the DevExpress grid or its view model is missing.
        /// </summary>
        public int GetRowsCountOfBody(BFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                // Any value other than 1 is treated as "a default row is present", so one is
                // subtracted; an empty source in that case gives -1.
                if (bfd.DontRequiredDefaultRow == 1)
                    return bfd.dgBody._bodyDataSource.Count();
                else
                    return bfd.dgBody._bodyDataSource.Count() - 1;
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        if (gc._viewModel != null)
                        {
                            if (bfd.DontRequiredDefaultRow == 1)
                                return gc._viewModel.Source.Count();
                            return gc._viewModel.Source.Count() - 1;
                        }
                        return 0;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Sets the same list on either a WPF `ComboBox` or a DevExpress `ComboBoxEdit`; for a null
        /// element or any other type it does nothing.
        /// </summary>
        public void AssignItemssourceToComboBox(Object element, List<CommonMstData> comboList)
        {
            if (element != null)
            {
                if (element is ComboBox)
                {
                    ComboBox cb = element as ComboBox;
                    if (cb != null)
                        cb.ItemsSource = comboList;
                }
                else if (element is ComboBoxEdit)
                {
                    ComboBoxEdit ce = element as ComboBoxEdit;
                    if (ce != null)
                        ce.ItemsSource = comboList;
                }
            }
        }

        /// <summary>
        /// Builds a fresh `FTransValuesData` describing one column from its layout properties,
        /// linking it to the given UI element and control callbacks. `Address` of the column is
        /// stored as `TabName`.
        /// </summary>
        public FTransValuesData GetFTValuesData(TransColumnPropertiesData data, object element, IFControls iTransConftrols)
        {
            FTransValuesData f = new FTransValuesData();
            f.DataType = data.DataType;
            f.isRequired = data.IsRequired;
            f.CommonMst.Id = data.CommonMst.Id;
            f.CommonMst.Name = data.CommonMst.Name;
            // `MstTypeGroup.Id` goes through `Convert.ToInt32`, so a non-numeric value throws
            // `FormatException` here.
            f.MstTypeGroup = Convert.ToInt32(data.MstTypeGroup.Id);
            f.Element = element;
            f.InboundColFunParameters = data.InboundColParameters;
            f.InboundColFunCode = data.InboundColCode;
            f.InboundColFunName = data.InboundColFunName;
            f.TabName = data.Address;
            f.IFControls = iTransConftrols;
            return f;
        }

        /// <summary>
        /// Returns the live column dictionary of whichever grid is in use, not a copy. When the
        /// matching grid is absent, a new empty dictionary is returned, so changes made to it are
        /// not seen by any grid.
        /// </summary>
        public Dictionary<string, FTransValuesData> GetBodyDict(BFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    return bfd.dgBody._bodyDict;
                }
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        return gc._bodyDict;
                    }
                }
            }
            return new Dictionary<string, FTransValuesData>();
        }

        /// <summary>
        /// Returns the live row collection bound to the body; adding or removing items through the
        /// result changes the grid. When no grid or view model exists, an empty, unbound collection
        /// is returned instead of null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FTransDynamicData> GetBodyDataSource(BFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    return bfd.dgBody._bodyDataSource;
                }
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        if (gc._viewModel != null)
                            return gc._viewModel.Source;
                    }
                }
            }
            return new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>();
        }

        /// <summary>
        /// Rebinds the grid without changing data: the plain grid gets its current `ItemsSource`
        /// again and the DevExpress grid gets its view model's `Source`.
        /// </summary>
        public void AssignItemSourceToDataGrid(BFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    bfd.dgBody.ItemsSource = bfd.dgBody.ItemsSource;
                }
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        // Assumes `_viewModel` is already set; unlike the getters above, no null
                        // check is made here.
                        gc.ItemsSource = gc._viewModel.Source;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps in a new row collection, updating both the backing field and the binding so later
        /// calls to `GetBodyDataSource` see the same collection the grid shows.
        /// </summary>
        public void AssignItemSourceToDataGrid(BFD bfd, System.Collections.ObjectModel.ObservableCollection<FTransDynamicData> bodySource)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    bfd.dgBody._bodyDataSource = bodySource;
                    bfd.dgBody.ItemsSource = bodySource;
                }
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        // Requires `_viewModel` to be non-null. The footer is recomputed right
                        // away so totals match the new rows.
                        gc._viewModel.Source = bodySource;
                        gc.ItemsSource = bodySource;
                        gc.UpdateTotalSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Type-checked cast: returns the grid when the object is a `TransDevExpGridControl`,
        /// otherwise null.
        /// </summary>
        public TransDevExpGridControl GetDevExpGC(object devExpGridControl)
        {
            if (devExpGridControl is TransDevExpGridControl)
            {
                return devExpGridControl as TransDevExpGridControl;
            }
            else
                return null;
        }

        public object GetDevExpGridControl()
        {
            TransDevExpGridControl gc = new TransDevExpGridControl();
            return gc;
        }

        /// <summary>
        /// Appends one row to the active body source and refreshes summary totals in the same step,
        /// so footers never lag behind the row just added.
        /// </summary>
        public void AddItemsToSource(BFD bfd, FTransDynamicData rowData)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    bfd.dgBody._bodyDataSource.Add(rowData);
                    bfd.dgBody.UpdateSummaryData(bfd);
                }
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        if (gc._viewModel != null)
                        {
                            gc._viewModel.Source.Add(rowData);
                            gc.UpdateTotalSummary();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the DevExpress grid from the layout's children if it is one, and returns the
        /// same `mainGrid` instance that was passed in.
        /// </summary>
        public CustomGrid RemoveDevBodyGrid(object devExpGridControl, CustomGrid mainGrid)
        {
            if (devExpGridControl is TransDevExpGridControl)
            {
                TransDevExpGridControl gc = devExpGridControl as TransDevExpGridControl;
                if (gc != null)
                    mainGrid.Children.Remove(gc);
            }
            return mainGrid;
        }

        /// <summary>
        /// Recalculates footer totals for whichever grid kind is active; a missing grid is skipped
        /// quietly.
        /// </summary>
        public void UpdateBodySummaryData(BFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                    bfd.dgBody.UpdateSummaryData(bfd);
            }
            else
            {
                if (bfd.DevExpGC != null)
                {
                    if (bfd.DevExpGC is TransDevExpGridControl)
                    {
                        TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                        gc.UpdateTotalSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Counts rows the DevExpress grid currently shows (`VisibleRowCount`), not items in the
        /// source, so filtered-out rows are not counted. Returns 0 for the plain grid.
        /// </summary>
        public int GetDevExpGridRowsCount(BFD bfd)
        {
            if (bfd.DevExpGC != null)
            {
                if (bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        return gc.VisibleRowCount;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Resets the DevExpress body to an empty state: it clears the source, puts back one blank
        /// row when `DontRequiredDefaultRow` is 0, rebinds the grid, and refreshes the footer only
        /// when `RequiredFooter` is 1.
        /// </summary>
        public void DevExpGCClearProcess(BFD bfd)
        {
            if (bfd.DevExpGC != null)
            {
                if (bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        gc._viewModel.Source.Clear();
                        // Checks for exactly 0, so a flag value other than 0 or 1 leaves the body
                        // with no rows at all.
                        if (bfd.DontRequiredDefaultRow == 0)
                            gc._viewModel.Source.Add(new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(gc._bodyDict)));
                        gc.ItemsSource = gc._viewModel.Source;
                        if (bfd.RequiredFooter == 1)
                            gc.UpdateTotalSummary();
                    }
                }
            }
        }

        /// <summary>
        /// True when the body has at least one row. The plain grid counts every source item,
        /// including a default row; the DevExpress grid counts visible rows.
        /// </summary>
        public bool CheckBodyData(BFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null && bfd.dgBody._bodyDataSource.Count > 0)
                    return true;
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        if (gc.VisibleRowCount > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Totals one column across the body. The DevExpress branch walks visible rows through
        /// `GetRow(i)` and sums only values above zero, while the plain-grid branch sums every
        /// value. For example, the values 10, -3 and 5 give 15 in the first branch and 12 in the
        /// second.
        /// </summary>
        public decimal GetSumValue(BFD bfd, string columnName)
        {
            // The plain-grid branch is chosen whenever `DevExpGC` is null or of another type,
            // whatever the `DevExpGrid` flag says.
            if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
            {
                TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                if (gc != null)
                {
                    List<FTransDynamicData> newList = new List<FTransDynamicData>();
                    for (var i = 0; i < gc.VisibleRowCount; i++)
                    {
                        FTransDynamicData r = (FTransDynamicData)gc.GetRow(i);
                        if (r != null)
                        {
                            newList.Add(r);
                        }
                    }
                    if (newList != null && newList.Count() > 0)
                    {
                        return newList.Where(x => x.GetDecimalTValue(columnName) > 0).Sum(x => x.GetDecimalTValue(columnName));
                    }
                }
            }
            else
            {
                if (bfd.dgBody != null && bfd.dgBody._bodyDataSource != null)
                {
                    if (bfd.dgBody._bodyDataSource.Count() > 0)
                    {
                        return bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalTValue(columnName));
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Empties the active row collection without adding back a default row or refreshing
        /// totals; compare `DevExpGCClearProcess`, which does both.
        /// </summary>
        public void ClearBodyDataSource(BFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    bfd.dgBody._bodyDataSource.Clear();
                }
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        if (gc._viewModel != null)
                            gc._viewModel.Source.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The plain grid indexes its source directly, so an index out of range throws. The
        /// DevExpress grid passes the index to `GetRow`, which follows the grid's own row order
        /// rather than the source's.
        /// </summary>
        public FTransDynamicData GetRowDataByIndex(BFD bfd, int index)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    return bfd.dgBody._bodyDataSource[index];
                }
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        return (FTransDynamicData)gc.GetRow(index);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live list of rows marked for deletion from the active grid, or null when
        /// neither grid is available.
        /// </summary>
        public List<FTransDynamicData> GetDeletedRowsList(BFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    return bfd.dgBody.deletedRowsList;
                }
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is TransDevExpGridControl)
                {
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        return gc.deletedRowsList;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the row being edited and hands it to `ModifyRowProcess` with a row label. The
        /// plain grid's label is the 1-based position in the source, such as "3" for the third row.
        /// The DevExpress label is the text of the current cell's value.
        /// </summary>
        public FTransDynamicData RowModifyProcessInDevExpGrid(BFD bfd, object ifControls)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    FTransDynamicData rowData = bfd.dgBody.CurrentCell.Item as FTransDynamicData;
                    if (rowData != null)
                    {
                        // `IndexOf` returns -1 for a row missing from the source, which makes the
                        // label "0".
                        int rNo = bfd.dgBody._bodyDataSource.IndexOf(rowData) + 1;
                        _iTransConftrols = ifControls as IFControls;
                        if (_iTransConftrols != null)
                            return _iTransConftrols.ModifyRowProcess(bfd.bodyColsList, rowData, rNo.ToString());
                    }
                }
            }
            else
            {
                TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                if (gc != null)
                {
                    if (gc.CurrentItem != null && gc.CurrentItem is FTransDynamicData)
                    {
                        FTransDynamicData rowData = gc.CurrentItem as FTransDynamicData;
                        if (rowData != null)
                        {
                            // Stays empty when the current cell has no value, so
                            // `ModifyRowProcess` then receives an empty label.
                            String rNo = String.Empty;
                            if (gc.CurrentCellValue != null)
                            {
                                rNo = gc.CurrentCellValue.ToString();
                            }
                            _iTransConftrols = ifControls as IFControls;
                            if (_iTransConftrols != null)
                                return _iTransConftrols.ModifyRowProcess(bfd.bodyColsList, rowData, rNo);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up a header value by column name and returns it only when it is itself an
        /// `FTransFeaturesData`. Otherwise it returns a new instance built with 0.
        /// </summary>
        public FTransFeaturesData GetButtonConfigData(FTransFeaturesData configData, string colName)
        {
            if (configData._headerData.GetTValue(colName) != null && configData._headerData.GetTValue(colName) is FTransFeaturesData)
            {
                return (FTransFeaturesData)configData._headerData.GetTValue(colName);
            }
            else return new FTransFeaturesData(0);
        }

        /// <summary>
        /// Reads the barcode list kept in a row's `Barcode` column value; an absent or differently
        /// typed value yields a new empty list, never null.
        /// </summary>
        public List<CommonMstData> GetBarcodeList(FTransDynamicData rowData)
        {
            if (rowData.GetTValue(FCols.Barcode.ToString()) != null && rowData.GetTValue(FCols.Barcode.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barDataList = rowData.GetTValue(FCols.Barcode.ToString()) as List<CommonMstData>;
                if (barDataList != null)
                {
                    return barDataList;
                }
            }
            return new List<CommonMstData>();
        }

        /// <summary>
        /// Same idea as `GetBarcodeList`, but reads the column's `TEditValue` rather than its
        /// `TValue`.
        /// </summary>
        public List<CommonMstData> GetEditBarcodeValuesList(FTransDynamicData rowData)
        {
            var bv = rowData.GetValue(FCols.Barcode.ToString());
            if (bv != null && bv.TEditValue != null && bv.TEditValue is List<CommonMstData>)
            {
                return bv.TEditValue as List<CommonMstData>;
            }
            else return new List<CommonMstData>();
        }

        /// <summary>
        /// General form of `GetBarcodeList` that reads any named column instead of the fixed
        /// `Barcode` column.
        /// </summary>
        public List<CommonMstData> GetBarcodeList(FTransDynamicData rowData, string colName)
        {
            if (rowData.GetTValue(colName) != null && rowData.GetTValue(colName) is List<CommonMstData>)
            {
                List<CommonMstData> barDataList = rowData.GetTValue(colName) as List<CommonMstData>;
                if (barDataList != null)
                {
                    return barDataList;
                }
            }
            return new List<CommonMstData>();
        }

        /// <summary>
        /// Decides whether a row may be deleted. Deletion is always allowed outside edit mode (null
        /// or empty category). In edit mode it is allowed only for rows whose RNo is 0. For
        /// example, category "Inventory" with RNo 3 returns false.
        /// </summary>
        public bool ValidationCheckAtEditmodetoDeleterow(FTransDynamicData data, string editCatogery)
        {
            int invquantityProcess = data.GetIntTValue(FCols.RNo.ToString());
            if (String.IsNullOrEmpty(editCatogery))
            {
                return true;
            }
            else
            {
                if (invquantityProcess == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the DevExpress grid's current row when it is an `FTransDynamicData`, otherwise
        /// null; the plain grid is not checked.
        /// </summary>
        public FTransDynamicData GetSelectedRowWhileDelete(BFD bfd)
        {
            TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
            if (gc != null)
            {
                if (gc.CurrentItem != null && gc.CurrentItem is FTransDynamicData)
                {
                    FTransDynamicData rowData = gc.CurrentItem as FTransDynamicData;
                    if (rowData != null)
                    {
                        return rowData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes the current DevExpress row after four gates pass in order: the edit-mode check,
        /// a rule that the last default row stays, the caller's `RowDeleteValidations`, and a
        /// Yes/No confirmation. It returns the row once confirmation is shown, even if the user
        /// picks No, and returns null when an earlier gate fails.
        /// </summary>
        public FTransDynamicData DeleteRowInDevExpGrid(BFD bfd, object baseTrans, long editTransId, string editCategory)
        {
            IFContextMenu ifContext = null;
            // When `baseTrans` does not implement `IFContextMenu`, `ifContext` stays null and the
            // row-delete validation gate below always fails.
            if (baseTrans != null)
                ifContext = baseTrans as IFContextMenu;
            TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
            if (gc != null)
            {
                if (gc.CurrentItem != null && gc.CurrentItem is FTransDynamicData)
                {
                    FTransDynamicData rowData = gc.CurrentItem as FTransDynamicData;
                    if (rowData != null)
                    {
                        // The edit-mode check runs on a new helper instance; it uses no fields, so
                        // the result is the same as calling it on this one.
                        FIDevExpHelper obj1 = new FIDevExpHelper();
                        if (obj1.ValidationCheckAtEditmodetoDeleterow(rowData, editCategory))
                        {
                            // With a default row in use, deletion needs at least two rows so the
                            // blank row is never removed as the only one.
                            bool condition = false;
                            if (bfd.DontRequiredDefaultRow == 1)
                                condition = true;
                            else if (gc._viewModel.Source.Count() > 1)
                                condition = true;
                            if (condition)
                            {
                                if (ifContext != null && ifContext.RowDeleteValidations(rowData))
                                {
                                    CustomMessageBox cb = new CustomMessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                                    cb.ShowDialog();
                                    if (cb.OKClicked)
                                    {
                                        // The position must be read before the row leaves the
                                        // source, because the parallel `dt` table is kept in the
                                        // same order and its row is removed at that position.
                                        int rNo = gc._viewModel.Source.IndexOf(rowData);
                                        if (gc.dt != null && gc.dt.Rows.Count > 0 && gc.dt.Rows.Count > rNo)
                                            gc.dt.Rows.Remove(gc.dt.Rows[rNo]);
                                        gc._viewModel.Source.Remove(rowData);
                                        if (bfd.RequiredFooter == 1)
                                            gc.UpdateTotalSummary();
                                        new CustomMessageBox(MessageType.Information, "Row deleted successfully.").ShowDialog();
                                        // Only rows that already carry a saved row number (RNo
                                        // above 0) in an existing transaction are recorded for
                                        // deletion; new rows simply disappear.
                                        if (editTransId > 0 && rowData.GetIntTValue(FCols.RNo.ToString()) > 0)
                                        {
                                            gc.deletedRowsList.Add(rowData);
                                        }
                                    }
                                    return rowData;
                                }
                            }
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Information, "Given row pendings executed. you can not delete row.").ShowDialog();
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the DevExpress grid's current row as the copy source; the menu item argument is
        /// not read. The row is returned by reference, not cloned.
        /// </summary>
        public FTransDynamicData CopyRowDevExpGrid(CustomMenuItem mi, BFD bfd)
        {
            TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
            if (gc != null)
            {
                if (gc != null && gc.CurrentItem is FTransDynamicData)
                {
                    return gc.CurrentItem as FTransDynamicData;
                }
            }

            return null;
        }

        /// <summary>
        /// Entry point for paste; when nothing has been copied, the call is a no-op.
        /// </summary>
        public void PasteCopiedRowDevExpGrid(BFD bfd, FTransDynamicData copyRowData, IFControls itranscontrols)
        {
            if (copyRowData != null)
            {
                TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                PasteCopyRowInGridControl(gc, bfd, copyRowData, itranscontrols);
            }
        }

        /// <summary>
        /// Inserts a new row directly below the current one, built from the current row's defaults
        /// and filled with the copied row's values. Identity fields are then reset so the pasted
        /// row counts as new. After that, bill values and, when `RequiredFooter` is 1, footer
        /// totals are recalculated.
        /// </summary>
        public void PasteCopyRowInGridControl(TransDevExpGridControl gc, BFD bfd, FTransDynamicData copyRowData, IFControls itranscontrols)
        {
            if (gc != null)
            {
                if (gc != null && gc.CurrentItem != null && gc.CurrentItem is FTransDynamicData)
                {
                    FTransDynamicData currentData = gc.CurrentItem as FTransDynamicData;
                    int index = gc._viewModel.Source.IndexOf(currentData);
                    // Starting from the current row's default dictionary ensures the new row has
                    // every key the grid expects, even keys missing from the copied row.
                    FTransDynamicData f = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(currentData._MyDict));
                    for (int i = 0; copyRowData._MyDict.Count > i; i++)
                    {
                        KeyValuePair<string, FTransValuesData> d = copyRowData._MyDict.ElementAt(i);
                        FTransValuesData f1 = copyRowData.GetValue(d.Key);
                        f.AssignKeyValue(d.Key, f1.TValue);
                    }
                    // RNo 0 marks the row as unsaved, which `GetMaxRNoForDevExpBody`,
                    // `ValidationCheckAtEditmodetoDeleterow` and `RowAddFunctionsCalculations` all
                    // depend on.
                    f.AssignKeyValue(FCols.RNo.ToString(), 0);
                    f.AssignKeyValue(FCols.EditTransId.ToString(), 0);
                    f.AssignKeyValue(FCols.TransNo.ToString(), String.Empty);
                    // The barcode list is cleared rather than shared, because copying `TValue`
                    // above would otherwise leave both rows pointing at the same list.
                    f.AssignKeyValue(FCols.Barcode.ToString(), null);
                    // `IndexOf` gives the current row's position; inserting at position + 1 places
                    // the copy right after it, for example at 3 when the current row is at 2.
                    gc._viewModel.Source.Insert(index + 1, f);
                    if (itranscontrols != null)
                    {
                        itranscontrols.BillValueCalculation(bfd, String.Empty);
                    }
                    if (bfd.RequiredFooter == 1)
                        gc.UpdateTotalSummary();
                }
            }
        }

        /// <summary>
        /// Removes a given row from the DevExpress source without prompting. When `editTransId` is
        /// above 0 the row is recorded for deletion whatever its RNo, unlike the RNo check in
        /// `DeleteRowInDevExpGrid`.
        /// </summary>
        public void RemoveDataFromSource(BFD bfd, FTransDynamicData rowData, long editTransId)
        {
            TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
            if (gc != null)
            {
                gc._viewModel.Source.Remove(rowData);
                if (bfd.RequiredFooter == 1)
                    gc.UpdateTotalSummary();
                if (editTransId > 0)
                    gc.deletedRowsList.Add(rowData);
            }
        }

        /// <summary>
        /// Delete variant for the modify-row window. It keeps the default-row rule and the
        /// confirmation, but allows deletion only when the row's `IsAvailable` text equals
        /// "Available". It records nothing in `deletedRowsList` and returns the row once
        /// confirmation is shown, whatever the answer.
        /// </summary>
        public FTransDynamicData DeleteRowInDevExpGridForModifyRowWindow(BFD bfd, FTransDynamicData headerData, BFD mainBFD)
        {
            TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
            if (gc != null)
            {
                if (gc.CurrentItem != null && gc.CurrentItem is FTransDynamicData)
                {
                    FTransDynamicData rowData = gc.CurrentItem as FTransDynamicData;
                    if (rowData != null)
                    {
                        bool condition = false;
                        if (bfd.DontRequiredDefaultRow == 1)
                            condition = true;
                        else if (gc._viewModel.Source.Count() > 1)
                            condition = true;
                        if (condition)
                        {
                            // Compares case-sensitively with `Equals`, so "available" does not
                            // match.
                            if (rowData.GetStringTValue(FCols.IsAvailable.ToString()).Equals("Available"))
                            {
                                CustomMessageBox cb = new CustomMessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                                cb.ShowDialog();
                                if (cb.OKClicked)
                                {
                                    int rNo = gc._viewModel.Source.IndexOf(rowData);
                                    if (gc.dt != null && gc.dt.Rows.Count > 0 && gc.dt.Rows.Count > rNo)
                                        gc.dt.Rows.Remove(gc.dt.Rows[rNo]);
                                    gc._viewModel.Source.Remove(rowData);
                                    if (bfd.RequiredFooter == 1)
                                        gc.UpdateTotalSummary();
                                    new CustomMessageBox(MessageType.Information, "Row deleted successfully.").ShowDialog();
                                }
                                return rowData;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the next row number. A nonzero `updatedRNo` simply becomes `updatedRNo` + 1.
        /// Otherwise the result is one more than the highest RNo among current and deleted rows, so
        /// numbers of deleted rows are never reused. For example, current {1, 2, 5} and deleted {7}
        /// give 8, while current {1, 2, 5} with no deleted rows gives 6.
        /// </summary>
        public int GetMaxRNoForDevExpBody(BFD bfd, int updatedRNo)
        {
            if (updatedRNo == 0)
            {
                if (!bfd.DevExpGrid)
                {
                    int maxDeleted = 0;
                    if (bfd.dgBody != null)
                    {
                        if (bfd.dgBody._bodyDataSource.Count() > 0)
                        {
                            int maxCurrent = bfd.dgBody._bodyDataSource.Select(x => x.GetIntTValue(FCols.RNo.ToString())).Max();
                            if (bfd.dgBody.deletedRowsList.Count() > 0)
                            {
                                maxDeleted = bfd.dgBody.deletedRowsList.Select(x => x.GetIntTValue(FCols.RNo.ToString())).Max();
                            }
                            // The `+= 1` on a local returns the incremented value; with equal
                            // maxima, such as 4 and 4, the second return still gives 5.
                            if (maxDeleted < maxCurrent)
                                return maxCurrent += 1;
                            return (maxDeleted += 1);
                        }
                    }
                }
                else
                {
                    int maxDeleted = 0;
                    TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        if (gc._viewModel.Source.Count() > 0)
                        {
                            int maxCurrent = gc._viewModel.Source.Select(x => x.GetIntTValue(FCols.RNo.ToString())).Max();
                            if (gc.deletedRowsList.Count() > 0)
                            {
                                maxDeleted = gc.deletedRowsList.Select(x => x.GetIntTValue(FCols.RNo.ToString())).Max();
                            }
                            if (maxDeleted < maxCurrent)
                                return maxCurrent += 1;
                            return (maxDeleted += 1);
                        }
                    }
                }
            }
            else
                return updatedRNo += 1;
            // Reached when the body is empty or no grid exists, so the first number handed out is
            // 1.
            return updatedRNo += 1;
        }

        /// <summary>
        /// Despite the name, it hides the DevExpress grid (`Collapsed`) when `invisibility` is true
        /// and shows it otherwise; read-only state is not changed.
        /// </summary>
        public void ReadonlyModifyWindowBodyGrid(BFD bfd, bool invisibility)
        {
            if (bfd.DevExpGC != null)
            {
                TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                if (gc != null)
                {
                    if (invisibility)
                        gc.Visibility = Visibility.Collapsed;
                    else
                        gc.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Maps a column data type name to a starting value: empty string for text and unknown
        /// types, a new `CommonMstData` for combo types, false for check boxes, 0M for numeric
        /// types, and the current time for dates. A null argument gives an empty string.
        /// </summary>
        public object SetDefaultValue(FTransValuesData tvData)
        {
            if (tvData != null)
            {
                switch (tvData.DataType)
                {
                    case "String":
                        return String.Empty;
                    case "ComboString":
                        return new CommonMstData();
                    case "Combo":
                    case "CustomCombo":
                        return new CommonMstData();
                    case "CheckBox":
                        return false;
                    case "Date":
                        {
                            // When `_approval` is 1 the Date case does nothing, leaves the switch
                            // through `break`, and the method returns null.
                            if (LoginUserSession._approval == 1)
                            {
                            }
                            else
                            {
                                return DateTime.Now;
                            }
                        }
                        break;
                    case "Qty":
                    case "Amount":
                    case "Rate":
                    case "Decimal":
                    case "Int":
                        return 0M;
                    default:
                        return String.Empty;

                }
            }
            else
            {
                return String.Empty;
            }
            return null;
        }

        /// <summary>
        /// Extracts the row object behind a DevExpress cell (`EditGridCellData.RowData.Row`), as
        /// passed to a button inside a cell. Returns null when any link in that chain is missing or
        /// the row is of another type.
        /// </summary>
        public FTransDynamicData GetDevExpRowDataInButtonClick(object editGridCellData)
        {
            if (editGridCellData != null)
            {
                EditGridCellData egcd = editGridCellData as EditGridCellData;
                if (egcd != null && egcd.RowData != null && egcd.RowData.Row != null)
                {
                    return (egcd.RowData.Row as FTransDynamicData);
                }
            }
            return null;
        }

        /// <summary>
        /// Hides the named body columns in the DevExpress grid. Names not in `bodyColsList` are
        /// ignored, as are columns the grid does not have.
        /// </summary>
        public void SetVisibilityCollapseToColumns(BFD bfd, String[] colNames)
        {
            TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
            if (gc != null)
            {
                IEnumerable<TransColumnPropertiesData> tcpdIE = bfd.bodyColsList.Where(colData => colNames.Contains(colData.ColumnName));
                if (tcpdIE != null)
                {
                    List<TransColumnPropertiesData> tcpd = tcpdIE.ToList();
                    for (int i = 0; i < tcpd.Count; i++)
                    {
                        String fieldName = tcpd[i].ColumnName;
                        // Combo columns are bound through their `Id` member, so a combo column
                        // named "Item" is found in the grid as "Item.Id".
                        if (tcpd[i].DataType.Equals(FDataTypes.Combo.ToString()))
                            fieldName = fieldName + ".Id";
                        if (gc.Columns[fieldName] != null)
                            gc.Columns[fieldName].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of `SetVisibilityCollapseToColumns`, making the same matched columns visible
        /// again.
        /// </summary>
        public void SetVisibilityVisibleToColumns(BFD bfd, String[] colNames)
        {
            TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
            if (gc != null)
            {
                IEnumerable<TransColumnPropertiesData> tcpdIE = bfd.bodyColsList.Where(colData => colNames.Contains(colData.ColumnName));
                if (tcpdIE != null)
                {
                    List<TransColumnPropertiesData> tcpd = tcpdIE.ToList();
                    for (int i = 0; i < tcpd.Count; i++)
                    {
                        String fieldName = tcpd[i].ColumnName;
                        if (tcpd[i].DataType.Equals(FDataTypes.Combo.ToString()))
                            fieldName = fieldName + ".Id";
                        if (gc.Columns[fieldName] != null)
                            gc.Columns[fieldName].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Records a row for deletion on another body's DevExpress grid; nothing happens for
        /// plain-grid bodies.
        /// </summary>
        public void AddDeletedRowsListToBfd(BFD b2bfd, FTransDynamicData rowData)
        {
            TransDevExpGridControl gc;
            if (b2bfd.DevExpGrid)
            {
                gc = b2bfd.DevExpGC as TransDevExpGridControl;
                if (gc != null)
                {
                    gc.deletedRowsList.Add(rowData);
                }
            }
        }

        /// <summary>
        /// Looks up the body by address (see `GetBFD`) and runs the row-add calculations on it.
        /// </summary>
        public void RowAddFunctionsCalculations(string address, FTransDynamicData rowData, FTransFeaturesData configData)
        {
            BFD bfd = GetBFD(address, configData);
            RowAddFunctionsCalculations(bfd, rowData, configData);
        }

        /// <summary>
        /// Runs only for rows with RNo 0, that is, rows not yet saved. Dependent columns are
        /// resolved first, then body functions and formulas, then inbound functions, so each step
        /// sees the values set by the steps before it.
        /// </summary>
        public void RowAddFunctionsCalculations(BFD bfd, FTransDynamicData rowData, FTransFeaturesData configData)
        {
            if (rowData != null)
            {
                int rNo = rowData.GetIntTValue(FCols.RNo.ToString());
                if (rNo == 0)
                {
                    LandevelFormulaAndFunctionProcess fn = new LandevelFormulaAndFunctionProcess();
                    fn.DependenctyColumnProcessForAllHeaderColumns(bfd.bodyColsList, rowData);
                    BodyFunctionsCalculationInRowAdd(bfd, rowData, configData);
                    InboundFunctionsCalculationsInRowAdd(rowData);
                }
            }
        }

        /// <summary>
        /// Order matters: row functions, then header values carried into the body, then body
        /// formulas, then header formulas, and last the body totals carried back to the header, so
        /// the header totals reflect the formulas just computed.
        /// </summary>
        private void BodyFunctionsCalculationInRowAdd(BFD bfd, FTransDynamicData rowData, FTransFeaturesData configData)
        {
            LandevelFormulaAndFunctionProcess fn = new LandevelFormulaAndFunctionProcess();
            fn.LandevelFunctionCalculationInRowAdd(rowData, bfd.bodyColsList, configData._headerData);
            fn.LandevelFunctionCalculationCarryForwardHeaderToBody(rowData, configData.HeaderColsList, configData._headerData);
            fn.AllFormulaColsCalculation(rowData, configData._headerData, bfd.bodyColsList);
            fn.AllFormulaColsCalculation(configData._headerData, configData._headerData, configData.HeaderColsList);
            fn.CarryForwardAllBodyTotalsToHeader(configData);
        }

        /// <summary>
        /// Runs the inbound process once per key of the row, in dictionary order, with a new
        /// processor for each key.
        /// </summary>
        public void InboundFunctionsCalculationsInRowAdd(FTransDynamicData rowData)
        {
            for (int i = 0; i < rowData._MyDict.Count; i++)
            {
                KeyValuePair<string, FTransValuesData> pair = rowData._MyDict.ElementAt(i);
                LandevelInboundFunctionality fi = new LandevelInboundFunctionality();
                fi.FInboundProcess(rowData, pair.Key);
            }
        }

        /// <summary>
        /// First body whose `address` equals the given one; when none matches, a new `BFD(0)` is
        /// returned rather than null, so callers get an object with no grid attached.
        /// </summary>
        public BFD GetBFD(string address, FTransFeaturesData configData)
        {
            BFD[] bfdArr = configData.BfdList.Where(x => x.address.Equals(address)).ToArray();
            if (bfdArr != null && bfdArr.Count() > 0)
            {
                return bfdArr[0];
            }
            else
                return new BFD(0);
        }

        /// <summary>
        /// Assigns the list only when the editor has no items yet, so the first list given is kept
        /// and later calls leave it unchanged.
        /// </summary>
        public void SetItemssourceToList(object sender, List<CommonMstData> list)
        {
            ComboBoxEdit cb = sender as ComboBoxEdit;
            if (cb != null && cb.ItemsSource == null)
            {
                cb.ItemsSource = list;
            }
        }

        /// <summary>
        /// Stores the shared menu and its two items, then attaches the right-click and cell-change
        /// handlers to the DevExpress grid. The fields must be set before subscribing: a delegate
        /// to a struct method holds a boxed copy of the struct taken when the delegate is created,
        /// and the handler reads that copy's fields.
        /// </summary>
        public void AddContextMenuToDefaultValue(BFD bfd, ContextMenu defValContextMenu, MenuItem defValMI, MenuItem groupValMI)
        {
            _defValContextMenu = defValContextMenu;
            _defValMI = defValMI;
            _groupValMI = groupValMI;
            if (bfd.DevExpGrid)
            {
                TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                if (gc != null)
                {
                    gc.PreviewMouseRightButtonDown += new MouseButtonEventHandler(gc_PreviewMouseRightButtonDown);
                    TableView tv = gc.View as TableView;
                    if (tv != null)
                    {
                        tv.CellValueChanging += tv_CellValueChanging;
                    }
                }
            }
        }

        /// <summary>
        /// Flags the grid's current row with `IsRowModified` = true whenever an edited cell's value
        /// differs from its old value.
        /// </summary>
        void tv_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TableView tv = sender as TableView;
            if (tv != null)
            {
                if (e.OldValue != e.Cell.Value)
                {
                    object val = e.Cell.Value;
                    // The grid is reached through the view's `Parent`; if that is not a
                    // `TransDevExpGridControl`, no row is flagged.
                    TransDevExpGridControl dataControl = tv.Parent as TransDevExpGridControl;
                    if (dataControl != null)
                    {
                        if (dataControl.CurrentItem != null)
                        {
                            TransColumnPropertiesData tcd = e.Column.Tag as TransColumnPropertiesData;
                            FTransDynamicData rowData = dataControl.CurrentItem as FTransDynamicData;
                            if (rowData != null)
                            {
                                rowData.AssignKeyValue("IsRowModified", true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the context menu from the column under edit. A field name such as
        /// "DefaultValue.Id" is cut at the first dot to "DefaultValue". DefaultValue columns get
        /// the default-value item, GroupValue columns get the group-value item, and any other
        /// column hides the menu.
        /// </summary>
        void gc_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            GridControl gc = sender as GridControl;
            if (gc != null)
            {
                TableView tv = gc.View as TableView;
                GridColumn gridColumn = gc.CurrentColumn as GridColumn;
                String name = String.Empty;
                if (gridColumn != null)
                {
                    String[] strArr = gridColumn.FieldName.Split('.');
                    if (strArr != null && strArr.Count() > 1)
                        name = strArr[0];
                    else
                        name = gridColumn.FieldName;
                    if (name.Equals("DefaultValue"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            // The shared menu is emptied before one item is added, so it never
                            // shows both items at once.
                            _defValContextMenu.Items.Clear();
                            _defValContextMenu.Items.Add(_defValMI);
                            gc.ContextMenu = _defValContextMenu;
                            // The current row is stored in the menu's `Tag`, so whatever reads the
                            // chosen item can find the row it applies to.
                            gc.ContextMenu.Tag = gc.CurrentItem;
                            gc.ContextMenu.Visibility = Visibility.Visible;
                        }
                    }
                    else if (name.Equals("GroupValue"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            _defValContextMenu.Items.Clear();
                            _defValContextMenu.Items.Add(_groupValMI);
                            gc.ContextMenu = _defValContextMenu;
                            gc.ContextMenu.Tag = gc.CurrentItem;
                            gc.ContextMenu.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        if (gc.ContextMenu != null)
                            gc.ContextMenu.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// For every DevExpress body, marks columns read-only according to the transaction's edit
        /// category. Inventory edits lock Financial and All columns. Financial edits lock Inventory
        /// and All columns. InventoryFinancial locks columns of all three categories. Any other
        /// category changes nothing.
        /// </summary>
        public void ReadOnlyDevExpBody(FTransFeaturesData configData)
        {
            for (int i = 0; i < configData.BfdList.Count; i++)
            {
                if (configData.BfdList[i].DevExpGrid)
                {
                    TransDevExpGridControl gc = configData.BfdList[i].DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        for (int j = 0; j < gc.Columns.Count; j++)
                        {
                            String colName = gc.Columns[j].FieldName;
                            if (!String.IsNullOrEmpty(colName))
                            {
                                // The part before the first dot is taken as the column name, so
                                // "Item.Id" is matched against the layout entry "Item".
                                String[] fieldNames = colName.Split('.');
                                if (fieldNames != null && fieldNames.Count() > 0)
                                    colName = fieldNames[0];
                            }
                            List<TransColumnPropertiesData> p = configData.BfdList[i].bodyColsList.Where(x => x.ColumnName.Equals(colName)).ToList();
                            if (p != null && p.Count > 0)
                            {
                                // Only the first matching layout entry (`p[0]`) decides the
                                // column's category.
                                switch (configData._editTransDetails.EditCatogery)
                                {
                                    case "Inventory":
                                        {
                                            if (p[0].EditCatogery.Equals(EditCatogery.FinancialEditing.ToString()) || p[0].EditCatogery.Equals(EditCatogery.AllEditing.ToString()))
                                            {
                                                gc.Columns[j].ReadOnly = true;
                                            }
                                            break;
                                        }
                                    case "Financial":
                                        {
                                            if (p[0].EditCatogery.Equals(EditCatogery.InvEditing.ToString()) || p[0].EditCatogery.Equals(EditCatogery.AllEditing.ToString()))
                                            {
                                                gc.Columns[j].ReadOnly = true;
                                            }
                                            break;
                                        }
                                    case "InventoryFinancial":
                                        {
                                            if (p[0].EditCatogery.Equals(EditCatogery.AllEditing.ToString()) || p[0].EditCatogery.Equals(EditCatogery.InvEditing.ToString()) || p[0].EditCatogery.Equals(EditCatogery.FinancialEditing.ToString()))
                                            {
                                                gc.Columns[j].ReadOnly = true;
                                            }
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks read-only every DevExpress body column whose base field name, the part before any
        /// dot, appears in `columnsList`; other columns are left as they are.
        /// </summary>
        public void ReadOnlyDevExpBodyOnlySelectedColumns(FTransFeaturesData configData, List<String> columnsList)
        {
            for (int i = 0; i < configData.BfdList.Count; i++)
            {
                if (configData.BfdList[i].DevExpGrid)
                {
                    TransDevExpGridControl gc = configData.BfdList[i].DevExpGC as TransDevExpGridControl;
                    if (gc != null)
                    {
                        for (int j = 0; j < gc.Columns.Count; j++)
                        {
                            String colName = gc.Columns[j].FieldName;
                            if (!String.IsNullOrEmpty(colName))
                            {
                                String[] fieldNames = colName.Split('.');
                                if (fieldNames != null && fieldNames.Count() > 0)
                                    colName = fieldNames[0];
                            }
                            List<String> p = columnsList.Where(x => x.Equals(colName)).ToList();
                            if (p != null && p.Count > 0)
                            {
                                gc.Columns[j].ReadOnly = true;
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Focuses and selects the row at `index`, puts the first editable column in focus, and
        /// opens its editor. `index` must be within the row source, or the indexer throws.
        /// </summary>
        public void AssignGridControlRowFocusByIndex(BFD bfd, int index)
        {
            if (bfd.DevExpGC != null)
            {
                TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                if (gc != null)
                {
                    TableView tv = gc.View as TableView;
                    if (tv != null)
                    {
                        System.Collections.ObjectModel.ObservableCollection<FTransDynamicData> rowSource = GetBodyDataSource(bfd);
                        if (rowSource != null && rowSource.Count > 0)
                        {
                            tv.FocusedRow = rowSource[index];
                        }
                        // When every column is read-only, the row is focused but no column is
                        // selected and no editor is opened.
                        List<GridColumn> l = gc.Columns.Where(x => x.ReadOnly == false).ToList();
                        if (l != null && l.Count > 0 && rowSource.Count > 0)
                        {
                            gc.SelectedItem = rowSource[index];
                            gc.CurrentColumn = l[0];
                            gc.Focus();
                            tv.Focus();
                            // Opening the editor is queued at Input priority, so it runs only
                            // after the pending focus and selection changes have been handled.
                            gc.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                gc.View.ShowEditor();
                            }), System.Windows.Threading.DispatcherPriority.Input, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the DevExpress grid's content through `FIAdvGridControl` only when the grid has
        /// no view model yet, so repeated calls do not rebuild a grid that is already set up.
        /// </summary>
        public void RecreateDevExpBodyForButtons(BFD bfd, IFControls ifcontrols)
        {
            if (bfd.DevExpGC != null)
            {
                TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
                if (gc != null)
                {
                    if (gc._viewModel == null)
                    {
                        FIAdvGridControl igc = new FIAdvGridControl(ifcontrols);
                        igc.GetDevExpTransGridControl(bfd, gc, ifcontrols);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the table view's focused row as an `FTransDynamicData`, or null for no grid, a
        /// non-table view, or a row of another type.
        /// </summary>
        public FTransDynamicData GetFocusedRow(BFD bfd)
        {
            TransDevExpGridControl gc = bfd.DevExpGC as TransDevExpGridControl;
            if (gc != null)
            {
                TableView tv = gc.View as TableView;
                if (tv != null)
                {
                    return tv.FocusedRow as FTransDynamicData;
                }
            }
            return null;
        }

    }
}
