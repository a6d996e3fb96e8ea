/*
 * Gives form code one set of calls over a body grid that is either the classic data grid
 * (bfd.dgBody) or an FMstDevExpGridControl (bfd.DevExpGC), choosing the branch from bfd.DevExpGrid
 * or by type-testing DevExpGC. Most methods read or replace the row collection (_bodyDataSource or
 * _viewModel.Source), the column dictionary or the deleted-rows list, and refresh footer totals
 * after changing rows. Delete, copy/paste and focus helpers act on the DevExp grid's current item.
 * The row-add path runs dependency, function, formula and inbound calculations for rows with Id 0.
 * AddContextMenuToDefaultValue stores context menu parts in fields that the right-click handler it
 * wires later reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;
using System.Windows;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Editors;
using GarlaRex.Helpers;

namespace GarlaRex.FIMasters
{
    /// <summary>
    /// A struct, so each copy carries its own fields: values set through one copy are not seen
    /// through another, and a handler made from an instance method runs on a boxed copy taken when
    /// the delegate is created.
    /// </summary>
    public struct FIMstDevExpHelper
    {
        /// <summary>
        /// Set by RowModifyProcessInDevExpGrid from its ifControls argument on each call; no other
        /// shown method reads it.
        /// </summary>
        private IFMstControls _iTransConftrols;
        /// <summary>
        /// Set by AddContextMenuToDefaultValue; the right-click handler refills its items with one
        /// of the two menu items below before attaching it to the grid.
        /// </summary>
        private ContextMenu _defValContextMenu;
        private MenuItem _defValMI;
        private MenuItem _groupValMI;

        /// <summary>
        /// Returns the row count of the active grid, minus one when a default row is kept
        /// (DontRequiredDefaultRow other than 1). Five rows with the default row kept give 4, and
        /// an empty collection in that mode gives -1. A DevExp grid whose view model is not built
        /// yet, or a DevExpGC of another type, gives 0.
        /// </summary>
        public int GetRowsCountOfBody(MstBFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.DontRequiredDefaultRow == 1)
                    return bfd.dgBody._bodyDataSource.Count();
                return bfd.dgBody._bodyDataSource.Count()-1;
            }
            else
            {
                // The type test is what makes the cast below succeed; a DevExpGC of any other type
                // falls through to 0.
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        if (devExpGC._viewModel != null)
                        {
                            if (bfd.DontRequiredDefaultRow == 1)
                                return devExpGC._viewModel.Source.Count();
                            return devExpGC._viewModel.Source.Count() - 1;
                        }
                        return 0;
                    }

                }
            }
            return 0;
        }

        /// <summary>
        /// Sets the list on either a WPF ComboBox or a DevExpress ComboBoxEdit; a null element or
        /// any other control type is ignored.
        /// </summary>
        public void AssignItemssourceToComboBox(object element, List<CommonMstData> comboList)
        {
            if (element != null)
            {
                if (element is ComboBox)
                {
                    var ele = element as ComboBox;
                    if (ele != null)
                        ele.ItemsSource = comboList;
                }
                else if (element is ComboBoxEdit)
                {
                    var ele = element as ComboBoxEdit;
                    if (ele != null)
                        ele.ItemsSource = comboList;
                }
            }
        }

        /// <summary>
        /// Builds a new FMstValuesData for one column from its configuration: data type, required
        /// flag, id and name, group id converted to int, the inbound function code, name and
        /// parameters, and the tab address. The editor element and control interface come from the
        /// caller.
        /// </summary>
        public FMstValuesData GetFTValuesData(FMstColumnPropertiesData data, object element, IFMstControls iTransConftrols)
        {
            FMstValuesData valData = new FMstValuesData();
            valData.DataType = data.DataType;
            valData.isRequired = data.IsRequired;
            valData.CommonMst.Id = data.CommonMst.Id;
            valData.CommonMst.Name = data.CommonMst.Name;
            valData.MstTypeGroup = System.Convert.ToInt32(data.MstTypeGroup.Id);
            valData.Element = element;
            valData.InboundColFunParameters = data.InboundColParameters;
            valData.InboundColFunCode = data.InboundColCode;
            valData.InboundColFunName = data.InboundColFunName;
            // TabName is filled from the column's Address.
            valData.TabName = data.Address;
            valData.IFControls = iTransConftrols;
            return valData;
        }

       

        /// <summary>
        /// Returns the live column dictionary of the active grid, so callers edit the grid's own
        /// dictionary. When neither grid exists a new empty dictionary is returned, and changes to
        /// that one reach nothing.
        /// </summary>
        public Dictionary<string, FMstValuesData> GetBodyDict(MstBFD bfd)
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
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        return devExpGC._bodyDict;
                    }
                }
            }
            return new Dictionary<string, FMstValuesData>();
        }

        /// <summary>
        /// Returns the live row collection of the active grid. When no grid or view model exists, a
        /// new empty collection comes back so callers can enumerate without a null check, but
        /// adding to it changes no grid.
        /// </summary>
        public ObservableCollection<FMstDynamicData> GetBodyDataSource(MstBFD bfd)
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
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        if (devExpGC._viewModel != null)
                            return devExpGC._viewModel.Source;
                    }
                }
            }
            return new ObservableCollection<FMstDynamicData>();
        }

        /// <summary>
        /// Rebinds the grid to its current rows without changing the collection. The classic branch
        /// reassigns ItemsSource to its present value. The DevExp branch binds to
        /// _viewModel.Source, which must already exist because it is read without a check.
        /// </summary>
        public void AssignItemSourceToDataGrid(MstBFD bfd)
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
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        devExpGC.ItemsSource = devExpGC._viewModel.Source;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps in a new row collection. Both the stored collection and the bound ItemsSource are
        /// set, so later helpers such as GetBodyDataSource and AddItemsToSource act on the same
        /// rows the grid shows. The DevExp branch also recomputes footer totals and needs a
        /// non-null _viewModel.
        /// </summary>
        public void AssignItemSourceToDataGrid(MstBFD bfd, ObservableCollection<FMstDynamicData> bodySource)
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
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        devExpGC._viewModel.Source = bodySource;
                        devExpGC.ItemsSource = bodySource;
                        devExpGC.UpdateTotalSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the argument typed as FMstDevExpGridControl, or null for null or any other type.
        /// </summary>
        public FMstDevExpGridControl GetDevExpGC(object devExpGridControl)
        {
            if (devExpGridControl is FMstDevExpGridControl)
            {
                return devExpGridControl as FMstDevExpGridControl;
            }
            return null;
        }

        /// <summary>
        /// Creates a new DevExp grid control, typed as object for the caller.
        /// </summary>
        public object GetDevExpGridControl()
        {
            FMstDevExpGridControl devExpGc = new FMstDevExpGridControl();
            return devExpGc;
        }

        /// <summary>
        /// Appends a row and refreshes the footer totals. In the DevExp branch, a grid without a
        /// view model drops the row with no error.
        /// </summary>
        public void AddItemsToSource(MstBFD bfd, FMstDynamicData rowData)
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
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        if (devExpGC._viewModel != null)
                        {
                            devExpGC._viewModel.Source.Add(rowData);
                            devExpGC.UpdateTotalSummary();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the DevExp grid from mainGrid's children and returns the same mainGrid
        /// instance; any other argument leaves mainGrid as it was.
        /// </summary>
        public CustomGrid RemoveDevBodyGrid(object devExpGridControl, CustomGrid mainGrid)
        {
            if (devExpGridControl is FMstDevExpGridControl)
            {
                var devExpGC = devExpGridControl as FMstDevExpGridControl;
                if (devExpGC != null) mainGrid.Children.Remove(devExpGC);
            }
            return mainGrid;
        }

        /// <summary>
        /// Recomputes footer totals on the active grid. Here the type test alone guards the DevExp
        /// cast, since it also excludes null.
        /// </summary>
        public void UpdateBodySummaryData(MstBFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null) bfd.dgBody.UpdateSummaryData(bfd);
            }
            else
            {
                if (bfd.DevExpGC != null)
                {
                    if (bfd.DevExpGC is FMstDevExpGridControl)
                    {
                        var devExp = bfd.DevExpGC as FMstDevExpGridControl;
                        devExp.UpdateTotalSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Counts the rows the DevExp grid currently shows (VisibleRowCount), so filtered-out rows
        /// are excluded. Unlike GetRowsCountOfBody, the default row is not subtracted.
        /// bfd.DevExpGrid is not consulted; a missing or other-typed DevExpGC gives 0.
        /// </summary>
        public int GetDevExpGridRowsCount(MstBFD bfd)
        {
            if (bfd.DevExpGC != null)
            {
                if (bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGc = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGc != null)
                    {
                        return devExpGc.VisibleRowCount;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Resets the DevExp body to its starting state: it clears all rows, adds back one default
        /// row when DontRequiredDefaultRow is 0, and rebinds. Totals are refreshed only when the
        /// footer is on (RequiredFooter 1).
        /// </summary>
        public void DevExpGCClearProcess(MstBFD bfd)
        {
            if (bfd.DevExpGC != null)
            {
                if (bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        devExpGC._viewModel.Source.Clear();
                        // Only the value 0 adds the default row; any other value leaves the body
                        // empty.
                        if (bfd.DontRequiredDefaultRow == 0)
                        {
                            FV2DesignerHelper fV2DesignerHelper = new FV2DesignerHelper();
                            // The default row's values come from
                            // FV2DesignerHelper.GetDefaultDictionary over the grid's column
                            // dictionary.
                            devExpGC._viewModel.Source.Add(new FMstDynamicData(fV2DesignerHelper.GetDefaultDictionary(devExpGC._bodyDict)));
                        }
                        
                        devExpGC.ItemsSource = devExpGC._viewModel.Source;
                        if (bfd.RequiredFooter == 1)
                            devExpGC.UpdateTotalSummary();
                    }
                }
            }
        }

        /// <summary>
        /// True when the body has at least one row. The classic branch counts every row in the
        /// collection, the default row included. The DevExp branch counts visible rows, so a filter
        /// that hides every row gives false.
        /// </summary>
        public bool CheckBodyData(MstBFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null && bfd.dgBody._bodyDataSource.Count > 0)
                    return true;
            }
            else
            {
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        if (devExpGC.VisibleRowCount > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Totals one column over the body. The DevExp branch is taken whenever DevExpGC is an
        /// FMstDevExpGridControl; it returns 0 when no rows are visible.
        /// </summary>
        public decimal GetSumValue(MstBFD bfd, string columnName)
        {
            if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
            {
                var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                if (devExpGC != null)
                {
                    List<FMstDynamicData> rows = new List<FMstDynamicData>();
                    // Reads rows through the grid in display order, so only rows that pass the
                    // current filter are summed.
                    for (int i = 0; i < devExpGC.VisibleRowCount; i++)
                    {
                        var row = (FMstDynamicData)devExpGC.GetRow(i);
                        if (row != null)
                        {
                            rows.Add(row);
                        }
                    }
                    if (rows != null && rows.Count() > 0)
                    {
                        // Only positive values are added here: column values 5, -2 and 3 give 8,
                        // while the classic branch below would give 6 for the same rows.
                        return (from x in rows where x.GetDecimalTValue(columnName) > 0 select x.GetDecimalTValue(columnName)).Sum();
                    }
                }
            }
            else
            {
                // Reached whenever DevExpGC is not an FMstDevExpGridControl, whatever
                // bfd.DevExpGrid says.
                if (bfd.dgBody != null && bfd.dgBody._bodyDataSource != null)
                {
                    if (bfd.dgBody._bodyDataSource.Count() > 0)
                    {
                        return (from x in bfd.dgBody._bodyDataSource select x.GetDecimalTValue(columnName)).Sum();
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Empties the rows without adding a default row or refreshing totals; DevExpGCClearProcess
        /// is the variant that does both.
        /// </summary>
        public void ClearBodyDataSource(MstBFD bfd)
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
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        if (devExpGC._viewModel != null)
                            devExpGC._viewModel.Source.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row at index. The classic branch indexes the collection and throws for an
        /// out-of-range index. The DevExp branch passes index to GetRow as a row handle and casts
        /// the result.
        /// </summary>
        public FMstDynamicData GetRowDataByIndex(MstBFD bfd, int index)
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
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        return (FMstDynamicData)devExpGC.GetRow(index);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the grid's own deleted-rows list, which the delete helpers add to when editing a
        /// saved transaction. When neither grid exists the result is null, not an empty list.
        /// </summary>
        public List<FMstDynamicData> GetDeletedRowsList(MstBFD bfd)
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
                if (bfd.DevExpGC != null && bfd.DevExpGC is FMstDevExpGridControl)
                {
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        return devExpGC.deletedRowsList;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Passes the current row, the body column list and a row number to the form's
        /// ModifyRowProcess and returns its result. Returns null when there is no current row or
        /// when ifControls is not an IFMstControls.
        /// </summary>
        public FMstDynamicData RowModifyProcessInDevExpGrid(MstBFD bfd, object ifControls)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    // The classic grid's current cell gives the row object.
                    FMstDynamicData ir = bfd.dgBody.CurrentCell.Item as FMstDynamicData;
                    if (ir != null)
                    {
                        // The row number is 1-based from the collection position, so the third row
                        // gives "3".
                        var row = bfd.dgBody._bodyDataSource.IndexOf(ir) + 1;
                        _iTransConftrols = ifControls as IFMstControls;
                        if (_iTransConftrols != null)
                            return _iTransConftrols.ModifyRowProcess(bfd.bodyColsList, ir, row.ToString());
                    }

                }
            }
            else //For Dev Exp Grid
            {
                {
                    // This branch casts without a type test, so a DevExpGC of another type yields
                    // null and the method returns null.
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        if (devExpGC.CurrentItem != null)
                        {
                            if (devExpGC.CurrentItem is FMstDynamicData)
                            {
                                var rowData = devExpGC.CurrentItem as FMstDynamicData;
                                if (rowData != null)
                                {
                                    string newRowNo = string.Empty;
                                    // Here the row number is the text of the current cell's value,
                                    // or empty when that value is null.
                                    if (devExpGC.CurrentCellValue != null)
                                    {
                                        newRowNo = devExpGC.CurrentCellValue.ToString();
                                    }
                                    _iTransConftrols = ifControls as IFMstControls;
                                    if (_iTransConftrols != null)
                                        return _iTransConftrols.ModifyRowProcess(bfd.bodyColsList, rowData, newRowNo);
                                }
                            }
                        }
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Looks up colName in the header data and returns the FMstFeaturesData stored there. A
        /// missing or differently typed value gives a new FMstFeaturesData(0).
        /// </summary>
        public FMstFeaturesData GetButtonConfigData(FMstFeaturesData configData, string colName)
        {
            if (configData._headerData.GetTValue(colName) != null &&
              configData._headerData.GetTValue(colName) is FMstFeaturesData)
            {
                return (FMstFeaturesData)configData._headerData.GetTValue(colName); ;
            }
            return new FMstFeaturesData(0);
        }

        /// <summary>
        /// Returns the live list stored in the row's BarcodeData column, so changes to it change
        /// the row. A missing or other-typed value gives a new empty list that is not attached to
        /// the row.
        /// </summary>
        public List<CommonMstData> GetBarcodeList(FMstDynamicData rowData)
        {
            if (rowData.GetTValue(FCols.BarcodeData.ToString()) != null && rowData.GetTValue(FCols.BarcodeData.ToString()) is List<CommonMstData>)
            {
                var data = rowData.GetTValue(FCols.BarcodeData.ToString()) as List<CommonMstData>;
                if (data != null)
                {
                    return data;
                }
            }
            return new List<CommonMstData>();
        }

        /// <summary>
        /// Same column as GetBarcodeList, but reads the editor value (TEditValue) of the column
        /// entry rather than its committed value.
        /// </summary>
        public List<CommonMstData> GetEditBarcodeValuesList(FMstDynamicData rowData)
        {
            FMstValuesData viewData = rowData.GetValue(FCols.BarcodeData.ToString());
            if (viewData != null && viewData.TEditValue != null && viewData.TEditValue is List<CommonMstData>)
            {
                var data = viewData.TEditValue as List<CommonMstData>;
                return data;
            }
            return new List<CommonMstData>();
        }

        /// <summary>
        /// Same lookup as the single-argument GetBarcodeList, for any column name.
        /// </summary>
        public List<CommonMstData> GetBarcodeList(FMstDynamicData rowData,string colName)
        {
            if (rowData.GetTValue(colName) != null && rowData.GetTValue(colName) is List<CommonMstData>)
            {
                var data = rowData.GetTValue(colName) as List<CommonMstData>;
                if (data != null)
                {
                    return data;
                }
            }
            return new List<CommonMstData>();
        }

        /// <summary>
        /// Decides whether a row may be deleted. Outside edit mode (null or empty category) every
        /// row may go. In edit mode only rows with Id 0 may go, so category "Inventory" with Id 12
        /// returns false.
        /// </summary>
        public bool ValidationCheckAtEditmodetoDeleterow(FMstDynamicData data,string editCatogery)
        {
            int id = data.GetIntTValue(FCols.Id.ToString());
            if (string.IsNullOrEmpty(editCatogery))//Not Edit Mode
            {
                return true;
            }
            else
            {
                if (id == 0)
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
        /// Returns the DevExp grid's current row when it is an FMstDynamicData, else null; nothing
        /// is removed.
        /// </summary>
        public FMstDynamicData GetSelectedRowWhileDelete(MstBFD bfd)
        {
            var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
            if (devExpGC != null)
            {
                if (devExpGC.CurrentItem != null && devExpGC.CurrentItem is FMstDynamicData)
                {
                    var rowData = devExpGC.CurrentItem as FMstDynamicData;
                    if (rowData != null)
                    {
                        return rowData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes the DevExp current row after several gates, in order: the edit-mode check, the
        /// default-row guard, the form's RowDeleteValidations, then a Yes/No prompt. On Yes the row
        /// leaves the backing table and the bound collection, and totals refresh when the footer is
        /// on. It is queued in deletedRowsList only when editing (editTransId above 0) and the
        /// row's Id is above 0.
        /// </summary>
        public FMstDynamicData DeleteRowInDevExpGrid(MstBFD bfd, object baseTrans, long editTransId, string editCategory)
        {
            // When baseTrans is null or not an IFMstContextMenu, ifmenu stays null and no row is
            // deleted.
            IFMstContextMenu ifmenu = null;
            if (baseTrans != null)
                ifmenu = baseTrans as IFMstContextMenu;

            var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
            if (devExpGC != null)
            {
                if (devExpGC.CurrentItem != null && devExpGC.CurrentItem is FMstDynamicData)
                {
                    var rowData = devExpGC.CurrentItem as FMstDynamicData;
                    if (rowData != null)
                    {
                        FIMstDevExpHelper fIMstDevExpHelper = new FIMstDevExpHelper();
                        // A new helper is used here, but ValidationCheckAtEditmodetoDeleterow
                        // reads no fields, so the result is the same as calling it on this
                        // instance.
                        if (fIMstDevExpHelper.ValidationCheckAtEditmodetoDeleterow(rowData,editCategory))
                        {
                            bool alwaysDel = false;
                            // When a default row is kept, the last remaining row cannot be
                            // deleted: one row blocks, two allow. Blocked cases return null with
                            // no message.
                            if (bfd.DontRequiredDefaultRow == 1)
                                alwaysDel = true;
                            else if (devExpGC._viewModel.Source.Count() > 1)
                                alwaysDel = true;
                            if (alwaysDel)
                            {
                                if (ifmenu != null && ifmenu.RowDeleteValidations(rowData))
                                {
                                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No");
                                    cmb.ShowDialog();
                                    if (cmb.OKClicked)
                                    {
                                        // The index is taken before the row leaves the collection,
                                        // because the table row at that same position is removed
                                        // first; this relies on dt rows lining up with the
                                        // collection by position.
                                        var rowIndex = devExpGC._viewModel.Source.IndexOf(rowData);
                                        if ((devExpGC.dt != null) && (devExpGC.dt.Rows.Count > 0) && (devExpGC.dt.Rows.Count > rowIndex))
                                            devExpGC.dt.Rows.Remove(devExpGC.dt.Rows[rowIndex]);
                                        devExpGC._viewModel.Source.Remove(rowData);
                                        if (bfd.RequiredFooter == 1)
                                            devExpGC.UpdateTotalSummary();
                                        new CustomMessageBox(MessageType.Message, "Row deleted successfully.").ShowDialog();
                                        if (editTransId > 0)
                                        {
                                            if (rowData.GetIntTValue(FCols.Id.ToString()) > 0)
                                            {
                                                devExpGC.deletedRowsList.Add(rowData);
                                            }
                                        }

                                    }

                                    // Returned after the prompt whatever the answer; null comes
                                    // back only when a gate stopped the delete.
                                    return rowData;
                                }
                            }
                        }else
                        {
                            // In edit mode, rows with a nonzero Id end here with a message and a
                            // null result.
                            new CustomMessageBox(MessageType.Message, "Given row pendings executed. you can not delete row.").ShowDialog();
                        }
                      
                    }

                }
            }
            return null;

        }

        /// <summary>
        /// Returns the current row object itself, not a copy; PasteCopyRowInGridControl builds the
        /// duplicate.
        /// </summary>
        public FMstDynamicData CopyRowDevExpGrid(CustomMenuItem mi, MstBFD bfd)
        {
            var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
            if (devExpGC != null)
            {
                if (devExpGC != null && devExpGC.CurrentItem is FMstDynamicData)
                {
                    var rowData = devExpGC.CurrentItem as FMstDynamicData;
                    return rowData;
                }
            }

            return null;
        }

        /// <summary>
        /// Does nothing when no row was copied; otherwise pastes into the DevExp grid below its
        /// current row.
        /// </summary>
        public void PasteCopiedRowDevExpGrid(MstBFD bfd, FMstDynamicData copyRowData, IFMstControls itranscontrols)
        {
            if (copyRowData != null)
            {
                var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                PasteCopyRowInGridControl(devExpGC, bfd, copyRowData, itranscontrols);
            }
        }

        /// <summary>
        /// Builds a new row from default values for the current row's columns, then overwrites each
        /// column with the copied row's committed value. Id, PendingQty, Status and BarcodeData are
        /// then cleared, so the paste has Id 0 like any added row. It is inserted just after the
        /// current row, and totals refresh when the footer is on.
        /// </summary>
        public void PasteCopyRowInGridControl(FMstDevExpGridControl gc, MstBFD bfd, FMstDynamicData copyRowData, IFMstControls itranscontrols)
        {
            if (gc != null)
            {
                if (gc != null && gc.CurrentItem != null && gc.CurrentItem is FMstDynamicData)
                {
                    var row = gc.CurrentItem as FMstDynamicData;
                    // Position of the current row in the collection. A current row at index 2 puts
                    // the pasted row at index 3.
                    var index = gc._viewModel.Source.IndexOf(row);
                    FMstDynamicData newRowData;
                    FV2DesignerHelper fV2DesignerHelper = new FV2DesignerHelper();
                    newRowData = new FMstDynamicData(fV2DesignerHelper.GetDefaultDictionary(row._MyDict));
                    // Walks the copied row's keys by position, writing every key present in
                    // copyRowData.
                    for (int i = 0; copyRowData._MyDict.Count > i; i++)
                    {
                        var item = copyRowData._MyDict.ElementAt(i);
                        var itemData = copyRowData.GetValue(item.Key);
                        newRowData.AssignKeyValue(item.Key, itemData.TValue);
                    }
                    newRowData.AssignKeyValue(FCols.Id.ToString(), 0);
                    newRowData.AssignKeyValue(FCols.PendingQty.ToString(), 0);
                    newRowData.AssignKeyValue(FCols.Status.ToString(), string.Empty);
                    newRowData.AssignKeyValue(FCols.BarcodeData.ToString(), null);

                    gc._viewModel.Source.Insert(index + 1, newRowData);
                    if (bfd.RequiredFooter == 1)
                        gc.UpdateTotalSummary();
                }
            }
        }

        /// <summary>
        /// Removes the row with no prompt and leaves the backing table unchanged. It queues the row
        /// in deletedRowsList whenever editTransId is above 0, even when the row's Id is 0, unlike
        /// DeleteRowInDevExpGrid.
        /// </summary>
        public void RemoveDataFromSource(MstBFD bfd, FMstDynamicData rowData, long editTransId)
        {
            var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
            if (devExpGC != null)
            {
                devExpGC._viewModel.Source.Remove(rowData);
                if (bfd.RequiredFooter == 1)
                    devExpGC.UpdateTotalSummary();
                if (editTransId > 0)
                    devExpGC.deletedRowsList.Add(rowData);
            }
        }

        /// <summary>
        /// Delete used for the modify-row window. It has the same default-row guard and Yes/No
        /// prompt, but the row must have BarcodeStatus "Available" instead of passing the edit-mode
        /// and form checks, and nothing is added to deletedRowsList. Returns the row after the
        /// prompt, or null when a gate blocks.
        /// </summary>
        public FMstDynamicData DeleteRowInDevExpGridForModifyRowWindow(MstBFD bfd, FMstDynamicData headerData, MstBFD mainBFD)
        {
            var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
            if (devExpGC != null)
            {
                if (devExpGC.CurrentItem != null && devExpGC.CurrentItem is FMstDynamicData)
                {
                    var rowData = devExpGC.CurrentItem as FMstDynamicData;
                    if (rowData != null)
                    {
                        bool alwaysDel = false;
                        if (bfd.DontRequiredDefaultRow == 1)
                            alwaysDel = true;
                        else if (devExpGC._viewModel.Source.Count() > 1)
                            alwaysDel = true;
                        if (alwaysDel)
                        {
                            if (rowData.GetStringTValue(FCols.BarcodeStatus.ToString()).Equals("Available"))
                            {
                                CustomMessageBox cmb = new CustomMessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No");
                                cmb.ShowDialog();
                                if (cmb.OKClicked)
                                {
                                    var rowIndex = devExpGC._viewModel.Source.IndexOf(rowData);
                                    if ((devExpGC.dt != null) && (devExpGC.dt.Rows.Count > 0) && (devExpGC.dt.Rows.Count > rowIndex))
                                        devExpGC.dt.Rows.Remove(devExpGC.dt.Rows[rowIndex]);
                                    devExpGC._viewModel.Source.Remove(rowData);
                                    if (bfd.RequiredFooter == 1)
                                        devExpGC.UpdateTotalSummary();
                                    new CustomMessageBox(MessageType.Message, "Row deleted successfully.").ShowDialog();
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
        /// Gives the next row number. A nonzero updatedRNo is simply incremented. For 0, it takes
        /// the highest Id among current rows and among deleted rows and adds one to the larger: Ids
        /// 1, 4, 2 with a deleted Id 7 give 8, and with no deleted rows 4 gives 5. A missing or
        /// empty grid gives 1.
        /// </summary>
        public int GetMaxRNoForDevExpBody(MstBFD bfd, int updatedRNo)
        {
            if (updatedRNo == 0)
            {
                if (!bfd.DevExpGrid)
                {
                    var maxSRNo1 = 0;
                    if (bfd.dgBody != null)
                    {
                        if (bfd.dgBody._bodyDataSource.Count > 0)
                        {
                            var maxSRNo = bfd.dgBody._bodyDataSource.Select(x => x.GetIntTValue(FCols.Id.ToString())).Max();
                            if (bfd.dgBody.deletedRowsList.Count() > 0)
                            {
                                maxSRNo1 = bfd.dgBody.deletedRowsList.Select(x => x.GetIntTValue(FCols.Id.ToString())).Max(); ;
                            }
                            // On a tie the deleted-rows maximum is used, which gives the same
                            // number.
                            if (maxSRNo1 < maxSRNo)
                                return maxSRNo = maxSRNo + 1;
                            return maxSRNo1 = maxSRNo1 + 1;
                        }
                    }
                }
                else
                {
                    var maxSRNo1 = 0;
                    var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        if (devExpGC._viewModel.Source.Count > 0)
                        {
                            var maxSRNo = devExpGC._viewModel.Source.Select(x => x.GetIntTValue(FCols.Id.ToString())).Max();
                            if (devExpGC.deletedRowsList.Count() > 0)
                            {
                                maxSRNo1 = devExpGC.deletedRowsList.Select(x => x.GetIntTValue(FCols.Id.ToString())).Max(); ;
                            }
                            if (maxSRNo1 < maxSRNo)
                                return maxSRNo = maxSRNo + 1;
                            return maxSRNo1 = maxSRNo1 + 1;
                        }
                    }

                }
            }
            else
                return updatedRNo = updatedRNo + 1;
            return updatedRNo = updatedRNo + 1;
        }

        /// <summary>
        /// A true argument collapses the DevExp grid, hiding it and freeing its layout space; false
        /// makes it visible.
        /// </summary>
        public void ReadonlyModifyWindowBodyGrid(MstBFD bfd, bool invisibility)
        {
            if (bfd.DevExpGC != null)
            {
                var devExpGc = bfd.DevExpGC as FMstDevExpGridControl;
                if (devExpGc != null)
                {
                    if (invisibility)
                        devExpGc.Visibility = Visibility.Collapsed;
                    else
                        devExpGc.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Maps a column's data type to the value an empty cell starts with. String and unknown
        /// types get empty text, combo kinds a new CommonMstData, CheckBox false, every numeric
        /// kind including Int decimal zero, and Date the current date and time. For Date, when
        /// LoginUserSession._approval is 1, nothing is chosen and the method returns null. A null
        /// tvData gives an empty string.
        /// </summary>
        public object SetDefaultValue(FMstValuesData tvData)
        {
            if (tvData != null)
            {
                switch (tvData.DataType)
                {
                    case "String":
                        return string.Empty;
                    case "ComboString":
                        return new CommonMstData();
                    case "Combo":
                    case "CustomCombo":
                        return new CommonMstData();
                    case "CheckBox":
                        return false;
                    case "Date":
                        if (LoginUserSession._approval == 1)
                        {
                        }
                        else
                        {
                            return System.DateTime.Now;
                        }
                        break;
                    case "Qty":
                    case "Amount":
                    case "Rate":
                    case "Decimal":
                    case "Int":
                        return decimal.Zero;
                    default:
                        return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
            return null;
        }

        /// <summary>
        /// Gets the row behind an edited cell. Anything other than EditGridCellData, or a cell
        /// without row data, gives null.
        /// </summary>
        public FMstDynamicData GetDevExpRowDataInButtonClick(object editGridCellData)
        {
            if (editGridCellData != null)
            {
                EditGridCellData cellData = editGridCellData as EditGridCellData;
                if (cellData != null && cellData.RowData != null && cellData.RowData.Row != null)
                {
                    return cellData.RowData.Row as FMstDynamicData;
                }
            }
            return null;
        }

        /// <summary>
        /// Hides the grid columns for the named body columns. A Combo column's grid field is its
        /// name plus ".Id", so column "Item" of type Combo is looked up as "Item.Id". Names with no
        /// matching grid column are skipped.
        /// </summary>
        public void SetVisibilityCollapseToColumns(MstBFD bfd, string[] colNames)
        {
            var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
            if (devExpGC != null)
            {
                var filtered = bfd.bodyColsList.Where(colData => colNames.Contains(colData.ColumnName));
                if (filtered != null)
                {
                    var columnsList = filtered.ToList();
                    for (int i = 0; i < columnsList.Count; i++)
                    {
                        string fieldName = columnsList[i].ColumnName;
                        if (columnsList[i].DataType.Equals(FDataTypes.Combo.ToString()))
                            fieldName = fieldName + ".Id";
                        if (devExpGC.Columns[fieldName] != null)
                            devExpGC.Columns[fieldName].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the same columns again, using the same name and ".Id" matching as
        /// SetVisibilityCollapseToColumns.
        /// </summary>
        public void SetVisibilityVisibleToColumns(MstBFD bfd, string[] colNames)
        {
            var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
            if (devExpGC != null)
            {
                var filtered = bfd.bodyColsList.Where(colData => colNames.Contains(colData.ColumnName));
                if (filtered != null)
                {
                    var columnsList = filtered.ToList();
                    for (int i = 0; i < columnsList.Count; i++)
                    {
                        string fieldName = columnsList[i].ColumnName;
                        if (columnsList[i].DataType.Equals(FDataTypes.Combo.ToString()))
                            fieldName = fieldName + ".Id";
                        if (devExpGC.Columns[fieldName] != null)
                            devExpGC.Columns[fieldName].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Queues a row for deletion on DevExp bodies only; for a classic body the call has no
        /// effect.
        /// </summary>
        public void AddDeletedRowsListToBfd(MstBFD b2bfd, FMstDynamicData rowData)
        {
            if (b2bfd.DevExpGrid)
            {
                var devExpGC = b2bfd.DevExpGC as FMstDevExpGridControl;
                if (devExpGC != null)
                {
                    devExpGC.deletedRowsList.Add(rowData);
                }
            }

        }

        /// <summary>
        /// Finds the body by its address and runs the row-add calculations on it; an unknown
        /// address yields an empty MstBFD(0).
        /// </summary>
        public void RowAddFunctionsCalculations(string address, FMstDynamicData rowData, FMstFeaturesData configData)
        {
            var bfd = GetBFD(address, configData);
            RowAddFunctionsCalculations(bfd, rowData, configData);

        }
        /// <summary>
        /// Runs the row-add calculations only for rows with Id 0. Dependency columns come first,
        /// then body functions and formulas with header carry-over, then each column's inbound
        /// function. A null row, or a row with a nonzero Id, is left unchanged.
        /// </summary>
        public void RowAddFunctionsCalculations(MstBFD bfd, FMstDynamicData rowData, FMstFeaturesData configData)
        {
            if (rowData != null)
            {
                int id = rowData.GetIntTValue(FCols.Id.ToString());
                if (id == 0)
                {
                    LandevelMstFormulaAndFunctionProcess landevelMstFormulaAndFunctionProcess = new LandevelMstFormulaAndFunctionProcess();
                    landevelMstFormulaAndFunctionProcess.DependenctyColumnProcessForAllHeaderColumns(bfd.bodyColsList, rowData);

                    BodyFunctionsCalculationInRowAdd(bfd, rowData, configData);
                    InboundFunctionsCalculationsInRowAdd(rowData);

                }
            }

        }

        /// <summary>
        /// Runs in a fixed order, each step on the values left by the one before: row functions
        /// against the header, header values carried into the row, body formulas, header formulas,
        /// and finally body totals carried back to the header.
        /// </summary>
        private void BodyFunctionsCalculationInRowAdd(MstBFD bfd, FMstDynamicData rowData, FMstFeaturesData configData)
        {
            LandevelMstFormulaAndFunctionProcess landevelMstFormulaAndFunctionProcess = new LandevelMstFormulaAndFunctionProcess();
            landevelMstFormulaAndFunctionProcess.LandevelFunctionCalculationInRowAdd(rowData, bfd.bodyColsList, configData._headerData);
            landevelMstFormulaAndFunctionProcess.LandevelFunctionCalculationCarryForwardHeaderToBody(rowData, configData.HeaderColsList, configData._headerData);
            landevelMstFormulaAndFunctionProcess.AllFormulaColsCalculation(rowData, configData._headerData, bfd.bodyColsList);
            landevelMstFormulaAndFunctionProcess.AllFormulaColsCalculation(configData._headerData, configData._headerData, configData.HeaderColsList);
            landevelMstFormulaAndFunctionProcess.CarryForwardAllBodyTotalsToHeader(configData);
        }

        /// <summary>
        /// Runs the inbound processing once for every key in the row, in the order ElementAt yields
        /// them, with a new processor for each column.
        /// </summary>
        public void InboundFunctionsCalculationsInRowAdd(FMstDynamicData rowData)
        {
            for (int colIndex = 0; colIndex < rowData._MyDict.Count; colIndex++)
            {
                var cData = rowData._MyDict.ElementAt(colIndex);
                LandevelMstInboundFunctionality landevelInboundFun = new LandevelMstInboundFunctionality();
                landevelInboundFun.FInboundProcess(rowData, cData.Key);
            }
        }

        /// <summary>
        /// Returns the first body whose address matches exactly (case-sensitive Equals). When none
        /// matches, a new MstBFD(0) is returned, never null.
        /// </summary>
        public MstBFD GetBFD(string address, FMstFeaturesData configData)
        {
            //get the BFD with tabname
            MstBFD[] bfdr = configData.BfdList.Where(x => x.address.Equals(address)).ToArray();
            if (bfdr != null && bfdr.Count() > 0)
            {
                return bfdr[0];
            }
            return new MstBFD(0);
        }

        /// <summary>
        /// Binds list to a ComboBoxEdit only while it has no items source; later calls leave the
        /// first list in place.
        /// </summary>
        public void SetItemssourceToList(object sender, List<CommonMstData> list)
        {
            ComboBoxEdit combo = sender as ComboBoxEdit;
            if (combo != null && combo.ItemsSource == null)
            {
                combo.ItemsSource = list;

            }
        }

        /// <summary>
        /// Moves focus to the row at index and opens its editor. It sets FocusedRow, selects the
        /// row, makes the first non-read-only column current and focuses grid and view. ShowEditor
        /// is queued at Input priority, so it runs after the dispatcher has handled those focus
        /// changes. index must lie within the body rows, since no range check is made.
        /// </summary>
        public void AssignGridControlRowFocusByIndex(MstBFD bfd, int index)
        {
            if (bfd.DevExpGC != null)
            {
                var devExpGc = bfd.DevExpGC as FMstDevExpGridControl;
                if (devExpGc != null)
                {
                    var tv = devExpGc.View as TableView;
                    if (tv != null)
                    {
                        var bodySource = GetBodyDataSource(bfd);
                        if (bodySource != null && bodySource.Count() > 0)
                        {
                            tv.FocusedRow = bodySource[index];
                        }
                        // When every column is read-only, only the focused row is set and no
                        // editor opens.
                        var editableColumns = devExpGc.Columns.Where(x => x.ReadOnly != true).ToList();
                        if (editableColumns != null && editableColumns.Count() > 0 && bodySource.Count() > 0)
                        {
                            devExpGc.SelectedItem = bodySource[index];
                            devExpGc.CurrentColumn = editableColumns[0];
                            devExpGc.Focus();
                            tv.Focus();
                            devExpGc.Dispatcher.BeginInvoke(new System.Action(() =>
                            {
                                devExpGc.View.ShowEditor();
                            }), System.Windows.Threading.DispatcherPriority.Input);
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Stores the context menu and its two items, then hooks right-click and cell-change
        /// handlers on DevExp bodies. Because this is a struct, each handler runs on a boxed copy
        /// taken at subscription, so the menu fields must be set before the += lines, as they are
        /// here. Each call adds another pair of handlers.
        /// </summary>
        public void AddContextMenuToDefaultValue(MstBFD bfd, ContextMenu defValContextMenu, MenuItem defValMI,MenuItem groupValMI)
        {
            _defValContextMenu = defValContextMenu;
            _defValMI = defValMI;
            _groupValMI = groupValMI;
            if (bfd.DevExpGrid)
            {
                var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
                if (devExpGC != null)
                {
                    devExpGC.PreviewMouseRightButtonDown += gc_PreviewMouseRightButtonDown;
                    var tableView1 = devExpGC.View as TableView;
                    if (tableView1 != null)
                    {
                        tableView1.CellValueChanging += tv_CellValueChanging;
                    }
                }
            }

        }

        /// <summary>
        /// Sets IsRowModified to true on the current row when a cell's new value differs from its
        /// old one. The grid is found as the view's Parent, and a view whose parent is not an
        /// FMstDevExpGridControl is ignored.
        /// </summary>
        void tv_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            var tv = sender as TableView;
            if (tv != null)
            {
                if (e.OldValue != e.Cell.Value)
                {
                    var newValue = e.Cell.Value;
                    var gc = tv.Parent as FMstDevExpGridControl;
                    if (gc != null)
                    {
                        if (gc.CurrentItem != null)
                        {
                            var colData = e.Column.Tag as FMstColumnPropertiesData;
                            var tvData = gc.CurrentItem as FMstDynamicData;
                           
                            if (tvData != null)
                            {
                                tvData.AssignKeyValue("IsRowModified", true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the context menu on right-click from the grid's current column. DefaultValue
        /// shows the menu with only the default-value item, and GroupValue with only the
        /// group-value item. In both cases the menu's Tag is set to the current row. Other columns
        /// hide any attached menu. The menu fields must first be set by
        /// AddContextMenuToDefaultValue.
        /// </summary>
        void gc_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            
            var gc = sender as GridControl;
            if (gc != null)
            {
                var tableView = gc.View as TableView;
                var column = gc.CurrentColumn as GridColumn;
                string colName = string.Empty;
                if (column != null)
                {
                    // The field name is cut at the first dot, so "DefaultValue.Id" counts as
                    // "DefaultValue".
                    var dotColName = column.FieldName.Split('.');
                    if (dotColName != null && dotColName.Count() > 1)
                        colName = dotColName[0];
                    else
                        colName = column.FieldName;
                    if (colName.Equals("DefaultValue"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            _defValContextMenu.Items.Clear();
                            _defValContextMenu.Items.Add(_defValMI);
                            gc.ContextMenu = _defValContextMenu;
                            gc.ContextMenu.Tag = gc.CurrentItem;
                            gc.ContextMenu.Visibility = Visibility.Visible;
                        }
                    }
                    else if (colName.Equals("GroupValue"))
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
        /// Locks DevExp body columns that the current edit category may not change. Inventory locks
        /// Financial and InventoryFinancial columns, Financial locks Inventory and
        /// InventoryFinancial columns, and InventoryFinancial locks all three. Other categories
        /// lock nothing, and columns are only made read-only, never unlocked.
        /// </summary>
        public void ReadOnlyDevExpBody(FMstFeaturesData configData)
        {
            for (int i = 0; i < configData.BfdList.Count; i++)
            {
                if (configData.BfdList[i].DevExpGrid)
                {
                    var devExpGC = configData.BfdList[i].DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        for (int j = 0; j < devExpGC.Columns.Count; j++)
                        {
                            var colName = devExpGC.Columns[j].FieldName;
                            if (!string.IsNullOrEmpty(colName))
                            {
                                // Split always yields at least one part, so colName becomes the
                                // text before the first dot.
                                var fieldName = colName.Split('.');
                                if (fieldName != null && fieldName.Count() > 0)
                                    colName = fieldName[0];
                            }
                            // Only the first body column definition with that name decides the
                            // category.
                            var cols = configData.BfdList[i].bodyColsList.Where(x => x.ColumnName.Equals(colName)).ToList();
                            if (cols != null && cols.Count > 0)
                            {
                                if (
                                    (configData._editTransDetails.EditCatogery == "Inventory" &&
                                     (cols[0].EditCatogery.Equals(EditCatogery.Financial.ToString()) ||
                                      cols[0].EditCatogery.Equals(EditCatogery.InventoryFinancial.ToString()))) ||
                                    (configData._editTransDetails.EditCatogery == "Financial" &&
                                     (cols[0].EditCatogery.Equals(EditCatogery.Inventory.ToString()) ||
                                      cols[0].EditCatogery.Equals(EditCatogery.InventoryFinancial.ToString()))) ||
                                    (configData._editTransDetails.EditCatogery ==
                                     "InventoryFinancial" &&
                                     (cols[0].EditCatogery.Equals(EditCatogery.InventoryFinancial.ToString()) ||
                                      cols[0].EditCatogery.Equals(EditCatogery.Inventory.ToString()) ||
                                      cols[0].EditCatogery.Equals(EditCatogery.Financial.ToString())))
                                    )
                                {
                                    devExpGC.Columns[j].ReadOnly = true;
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locks every DevExp body column whose field name, cut at the first dot, appears in
        /// columnsList; no column is unlocked.
        /// </summary>
        public void ReadOnlyDevExpBodyOnlySelectedColumns(FMstFeaturesData configData, List<string> columnsList)
        {
            for (int i = 0; i < configData.BfdList.Count; i++)
            {
                if (configData.BfdList[i].DevExpGrid)
                {
                    var devExpGC = configData.BfdList[i].DevExpGC as FMstDevExpGridControl;
                    if (devExpGC != null)
                    {
                        for (int j = 0; j < devExpGC.Columns.Count; j++)
                        {
                            var colName = devExpGC.Columns[j].FieldName;
                            if (!string.IsNullOrEmpty(colName))
                            {
                                var fieldName = colName.Split('.');
                                if (fieldName != null && fieldName.Count() > 0)
                                    colName = fieldName[0];
                            }
                            var cols = columnsList.Where(x => x.Equals(colName)).ToList();
                            if (cols != null && cols.Count > 0)
                            {
                                devExpGC.Columns[j].ReadOnly = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the DevExp grid's content through FIMstAdvGridControl only while its view model
        /// is still null, so calling it on a built grid changes nothing.
        /// </summary>
        public void RecreateDevExpBodyForButtons(MstBFD bfd, IFMstControls ifcontrols)
        {

            if (bfd.DevExpGC != null)
            {
                var dev = bfd.DevExpGC as FMstDevExpGridControl;
                if (dev != null)
                {
                    if (dev._viewModel == null)
                    {
                        FIMstAdvGridControl fIMstAdvGridControl = new FIMstAdvGridControl(ifcontrols);
                        fIMstAdvGridControl.GetDevExpTransGridControl(bfd, dev, ifcontrols);
                    }
                }

            }
        }

        /// <summary>
        /// Returns the view's focused row as FMstDynamicData. Null comes back when there is no
        /// DevExp grid, no TableView, or no focused row of that type.
        /// </summary>
        public FMstDynamicData GetFocusedRow(MstBFD bfd)
        {
            var devExpGC = bfd.DevExpGC as FMstDevExpGridControl;
            if (devExpGC != null)
            {
                var tv = devExpGC.View as TableView;
                if(tv != null)
                {
                    return tv.FocusedRow as FMstDynamicData;
                }
            }
            return null;
        }

    }
}
