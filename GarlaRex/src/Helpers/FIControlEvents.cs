/*
 * Wires WPF and DevExpress editor events (check boxes, combo boxes, text boxes, date pickers,
 * buttons and grids) in a transaction entry screen to a shared IFControls handler. Each handler
 * first works out the column settings (usually the control's Tag) and the row being edited
 * (usually the DataContext, or the grid cell's row). It then updates the row's value or the
 * combo's item list and forwards the event to IFControls. Combo item lists come from master data
 * through GetMstListHelper and SQL text built here. The current row value is matched into each
 * list by Id or by Name, so the selection shows even when the master list lacks it. Lost-focus
 * handling runs only when the column value differs from its stored old value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.Rules;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Windows;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.LandevelDesigner;
using System.Windows.Input;
using GarlaRex.FIMasters;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// A struct whose only state is the IFControls reference. Copies of it share that reference, so
    /// any copy attached to an event forwards to the same handler. A default instance has a null
    /// reference, and nearly every handler then does nothing.
    /// </summary>
    public struct FIControlEvents
    {
        /// <summary>
        /// The receiver for every forwarded event. Handlers test it for null before they read the
        /// Tag or DataContext, so a null value makes the public handlers, apart from txt_KeyDown
        /// and the edit-text helpers, do nothing.
        /// </summary>
        private IFControls _iTransConftrols;
        /// <summary>
        /// Captures the IFControls instance that all event handlers in this struct forward to; a
        /// null argument is accepted and simply leaves every forwarding handler idle.
        /// </summary>
        public FIControlEvents(IFControls ifControls)
        {
            _iTransConftrols = ifControls;
        }
        //Check box 
        public void cb_Click(object sender, RoutedEventArgs e)
        {
            // Handles a check box click in a plain form field or inside a grid cell. A standalone
            // check box gets its row from the DataContext. In a grid cell the DataContext is an
            // EditGridCellData, so both the row and, if the Tag is empty, the column settings come
            // from the cell.
            try
            {
                CheckBox cb = sender as CheckBox;
                if (cb != null)
                {
                    if (_iTransConftrols != null)
                    {
                        // The Tag wins when it is set. The grid column's Tag is used only as a
                        // fallback, further down.
                        TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                        FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                        if (rowData == null)
                        {
                            // A grid-hosted editor's DataContext is the cell wrapper, not the row,
                            // so the row is reached through RowData.Row.
                            EditGridCellData edit = cb.DataContext as EditGridCellData;
                            if (edit != null && edit.RowData != null && edit.RowData.Row != null)
                            {
                                if (edit.Column.Tag != null && edit.Column.Tag is TalleTor.DataModel.TransColumnPropertiesData)
                                {
                                    if (columnData == null)
                                        columnData = edit.Column.Tag as TransColumnPropertiesData;
                                }
                                rowData = edit.RowData.Row as FTransDynamicData;
                                // In the grid case the new checked state is written into the row
                                // under the grid column's FieldName before CheckBoxProcess runs,
                                // so the handler already sees the clicked value. A standalone
                                // check box does not get this write here.
                                rowData.WithoutOldTValueAssignKeyValue(edit.Column.FieldName, cb.IsChecked);
                            }
                        }
                        // Called for a standalone box as well as a grid cell; columnData or
                        // rowData may still be null if neither source supplied one.
                        _iTransConftrols.CheckBoxProcess(cb, columnData, rowData);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #region Customer Dropdown Events
        //Combo Loaded
        public void dgtc_ComboLoadedEvent(object sender, RoutedEventArgs e)
        {
            // Loaded handler for a plain ComboBox; a DevExpress ComboBoxEdit is not a ComboBox and
            // falls through to the else branch. It resolves column and row the same way as
            // cb_Click, lets IFControls react first, then fills ItemsSource and selects the row's
            // current value.
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (_iTransConftrols != null)
                {
                    TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                    // Grid-hosted combos often have no Tag of their own, so the column settings
                    // are read from the grid column's Tag instead.
                    if (columnData == null)
                    {
                        EditGridCellData edit = cb.DataContext as EditGridCellData;
                        if (edit != null && edit.RowData != null && edit.RowData.Row != null)
                        {
                            columnData = edit.Column.Tag as TransColumnPropertiesData;
                        }
                    }
                    if (columnData != null)
                    {
                        List<CommonMstData> comboList = new List<CommonMstData>();
                        // The row is resolved separately from the column. Nothing further happens
                        // unless a row is found, so a combo outside both a form row and a grid
                        // cell stays untouched.
                        FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                        if (rowData == null)
                        {
                            EditGridCellData edit = cb.DataContext as EditGridCellData;
                            if (edit != null && edit.RowData != null && edit.RowData.Row != null)
                            {
                                rowData = edit.RowData.Row as FTransDynamicData;
                            }
                        }
                        if (rowData != null)
                        {
                            if (_iTransConftrols != null)
                            {
                                // IFControls runs before the list is read, so any ItemsSource it
                                // assigns is the list that the selection is matched against below.
                                _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, rowData);
                        }
                            // A column that depends on another column takes its items from
                            // FIDependencyHelper, driven by the parent column's current value,
                            // instead of the generic master query below.
                            if (columnData.DependenctyDependent != null && !String.IsNullOrEmpty(columnData.DependenctyDependent))
                            {
                                CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                                CommonMstData PPData = rowData.GetCMDTValue(columnData.DependenctyDependent);
                                FIDependencyHelper depObj = new FIDependencyHelper();
                                // Given the parent value, an empty list and the same row twice;
                                // any list it sets on the combo is what ItemsSource holds in the
                                // next step.
                                depObj.DependencyProcessForTransaction(columnData, rowData, PPData, new List<TransColumnPropertiesData>(), rowData, cb);
                                // Only a row value with a positive Id is matched into the
                                // dependent list; an unset value leaves the list and row as they
                                // are.
                                if (Pdata.Id > 0L)
                                {
                                    if (cb.ItemsSource != null)
                                    {
                                        comboList = cb.ItemsSource as List<CommonMstData>;
                                    }
                                    AssignComboBoxValue(Pdata, comboList, columnData, rowData);
                                }
                            }
                            else
                            {
                                // Independent column: an ItemsSource that is not a
                                // List<CommonMstData> makes the cast yield null, which skips the
                                // matching block and then clears ItemsSource.
                                if (cb.ItemsSource != null)
                                {
                                    comboList = cb.ItemsSource as List<CommonMstData>;
                                }
                                if (comboList != null)
                                {
                                    // An empty list is fetched from master data. Only the "Combo"
                                    // data type is fetched here; any other type keeps the empty
                                    // list.
                                    if (comboList.Count == 0)
                                    {
                                        // Branch and location scoping only apply to location and
                                        // bin columns. For example, a "Location" column gets the
                                        // row's Branch Id, while other columns pass 0 for both.
                                        long BranchId = GetBranchId(rowData, columnData.ColumnName);
                                        long LocationId = GetLocationId(rowData, columnData.ColumnName);
                                        switch (columnData.DataType)
                                        {
                                            case "Combo":
                                                GetMstListHelper mstObjCombo = default(GetMstListHelper);
                                                comboList = mstObjCombo.GetComboBoxesList(columnData.MstTypeGroup.Id, columnData, BranchId, LocationId);
                                                break;
                                        }
                                    }
                                    // The current row value is matched into the list or appended
                                    // to it, so the combo can show it even when the master query
                                    // did not return it.
                                    CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                                    AssignComboBoxValue(Pdata, comboList, columnData, rowData);
                                }
                                // Assigned after matching so the list, including any appended
                                // current value, is what the combo displays.
                                cb.ItemsSource = comboList;
                            }
                        }                        
                    }
                }
            }
            else if (sender is ComboBoxEdit)
            {
                // ComboBoxEdit path, handled by GetComboBoxEditProcess with the same steps plus
                // writing the display text.
                ComboBoxEdit cbEdit = sender as ComboBoxEdit;
                if (_iTransConftrols != null)
                {
                    GetComboBoxEditProcess(cbEdit);
                }
            }
        }
        #endregion
        #region combobox edit supported
        /// <summary>
        /// ComboBoxEdit version of the combo load logic. It resolves column and row, notifies
        /// IFControls, and builds or reuses the item list, using the dependency helper for
        /// dependent columns. It then sets cb.Text to the matched name, because the editor's text
        /// is not bound to the selected item here.
        /// </summary>
        private void GetComboBoxEditProcess(ComboBoxEdit cb)
        {
            TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
            if (columnData == null)
            {
                EditGridCellData edit = cb.DataContext as EditGridCellData;
                if (edit != null && edit.RowData != null && edit.RowData.Row != null)
                {
                    columnData = edit.Column.Tag as TransColumnPropertiesData;
                    // When the settings come from the grid column, the editor is stored in
                    // columnData.Element so later code can reach the live control for this column.
                    columnData.Element = cb;
                }
            }
            if (columnData != null)
            {
                List<CommonMstData> comboList = new List<CommonMstData>();
                FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                if (rowData == null)
                {
                    EditGridCellData edit = cb.DataContext as EditGridCellData;
                    if (edit != null && edit.RowData != null && edit.RowData.Row != null)
                    {
                        rowData = edit.RowData.Row as FTransDynamicData;
                    }
                }
                if (rowData != null)
                {
                    if (_iTransConftrols != null)
                    {
                        // As in the ComboBox path, IFControls runs first so its ItemsSource, if
                        // any, is the list used for matching.
                        _iTransConftrols.ComboBoxLoadedProcess(cb, columnData, rowData);
                }
                    if (columnData.DependenctyDependent != null && !String.IsNullOrEmpty(columnData.DependenctyDependent))
                    {
                        CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                        CommonMstData PPData = rowData.GetCMDTValue(columnData.DependenctyDependent);
                        FIDependencyHelper depObj = new FIDependencyHelper();
                        depObj.DependencyProcessForTransaction(columnData, rowData, PPData, new List<TransColumnPropertiesData>(), rowData, cb);
                        // For dependent columns the text is written only when the current value
                        // has a positive Id; otherwise the editor keeps whatever text it had.
                        if (Pdata.Id > 0L)
                        {
                            if (cb.ItemsSource != null)
                            {
                                comboList = cb.ItemsSource as List<CommonMstData>;
                            }
                            AssignComboBoxValue(Pdata, comboList, columnData, rowData);
                            cb.Text = Pdata.Name;
                        }
                    }
                    else
                    {
                        if (cb.ItemsSource != null)
                        {
                            comboList = cb.ItemsSource as List<CommonMstData>;
                        }
                        // Starts as an empty item so cb.Text gets its Name (likely null) when the
                        // list cast fails and no row value is read.
                        CommonMstData Pdata = new CommonMstData();
                        if (comboList != null)
                        {
                            if (comboList.Count == 0)
                            {
                                long BranchId = GetBranchId(rowData, columnData.ColumnName);
                                long LocationId = GetLocationId(rowData, columnData.ColumnName);
                                switch (columnData.DataType)
                                {
                                    case "Combo":
                                        GetMstListHelper mstObjCombo = default(GetMstListHelper);
                                        comboList = mstObjCombo.GetComboBoxesList(columnData.MstTypeGroup.Id, columnData, BranchId, LocationId);
                                        break;
                                }
                            }
                            Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                            AssignComboBoxValue(Pdata, comboList, columnData, rowData);
                        }
                        cb.ItemsSource = comboList;
                        // Shows the current value's name in the editor box after ItemsSource is
                        // replaced, even if it was appended rather than found.
                        cb.Text = Pdata.Name;
                    }                    
                }
            }
        }
        /// <summary>
        /// Maps a location column to the branch it is filtered by: "Location" reads the "Branch"
        /// cell and "LocationId" reads the "BranchId" cell. Any other column name returns 0. The
        /// name comparison is exact and case-sensitive.
        /// </summary>
        private long GetBranchId(FTransDynamicData rowData, string colName)
        {
            if (colName.Equals("Location"))
                return rowData.GetCMDTValue("Branch").Id;
            else if (colName.Equals("LocationId"))
                return rowData.GetCMDTValue("BranchId").Id;
            else return 0L;
        }
        /// <summary>
        /// Maps a bin column to its location: "StorageBin" reads "Location" and "BinId" reads
        /// "LocationId". For example, a "Location" column returns 0 because it is not a bin.
        /// </summary>
        private long GetLocationId(FTransDynamicData rowData, string colName)
        {
            if (colName.Equals("StorageBin"))
                return rowData.GetCMDTValue("Location").Id;
            else if (colName.Equals("BinId"))
                return rowData.GetCMDTValue("LocationId").Id;
            else return 0L;
        }
        /// <summary>
        /// Puts the row's current value into agreement with the item list. A positive Id is looked
        /// up by Id; when it is found, the list's own instance is written back to the row, and when
        /// it is not, the value is appended to the list. With an Id of 0 or less the lookup is by
        /// Name, and an unmatched name is neither added nor written.
        /// </summary>
        private void AssignComboBoxValue(CommonMstData Pdata, List<CommonMstData> comboList,TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (Pdata.Id > 0L)
            {
                // Writing back list[0] rather than Pdata makes the row hold the same object the
                // combo lists, so selection by reference can find it.
                var list = comboList.Where(x => x.Id.Equals(Pdata.Id)).ToList();
                if (list != null && list.Count() > 0)
                {
                    // For columns whose Address starts with "B", a value still typed
                    // "ImportString" is given the column's real DataType before the list item is
                    // assigned.
                    if (columnData.Address.StartsWith("B"))
                    {
                        var tValues = rowData.GetValue(columnData.ColumnName);
                        if (tValues != null && tValues.DataType.Equals("ImportString"))
                        {
                            tValues.DataType = columnData.DataType;
                        }
                    }
                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, list[0]);
                }
                else
                {
                    // Appending keeps a current value that the master query did not return, for
                    // example an inactive record, visible in the drop-down.
                    comboList.Add(Pdata);
                }
            }
            else
            {
                // Unsaved or imported values with no Id are matched by exact, case-sensitive Name;
                // the first match wins.
                var list = comboList.Where(x => x.Name.Equals(Pdata.Name)).ToList();
                if (list != null && list.Count() > 0)
                {
                    if (columnData.Address.StartsWith("B"))
                    {
                        var tValues = rowData.GetValue(columnData.ColumnName);
                        if (tValues != null && tValues.DataType.Equals("ImportString"))
                        {
                            tValues.DataType = columnData.DataType;
                        }
                    }
                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, list[0]);
                }
            }
        }
        /// <summary>
        /// Looks up masters whose name or alias starts with the typed text, for incremental search.
        /// The column's MstTypeGroup Id is turned into a comma-separated type-id string. When no
        /// type ids come back, the result is an empty list and no query runs.
        /// </summary>
        public List<CommonMstData> GetMstListByName(TransColumnPropertiesData colData, string text)
        {
            List<CommonMstData> comboList = new List<CommonMstData>();
            string mstType = string.Empty;
            GetMstListHelper mstObj = default(GetMstListHelper);
            // The group Id is converted to Int32 first; a value outside the Int32 range makes
            // Convert throw.
            mstType = mstObj.GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));
            if (!string.IsNullOrEmpty(mstType))
            {
                // A non-empty GroupValue narrows results by parent record instead of by master
                // type group.
                if (!String.IsNullOrEmpty(colData.GroupValue))
                {
                    comboList = GetAllCommonMstDataByConfigGroupValue(colData.GroupValue, mstType, text, colData.DisplayMemberPath);
                }
                else
                    comboList = GetAllCommonMstDataByTypeId(mstType, text, colData.DisplayMemberPath);
            }
            return comboList;
        }
        /// <summary>
        /// Builds and runs a SQL query for masters whose ParentId is in configGroupValue. Matching
        /// is on Alias when the display path is "Alias" and on Name otherwise. Only rows with
        /// GroupId 0 and Inactive 0 are returned, ordered by Name.
        /// </summary>
        public List<CommonMstData> GetAllCommonMstDataByConfigGroupValue(string configGroupValue, string mstType, string text, string displayMemPath)
        {
            GetMstListHelper mstObj;
            // mstType is a comma-separated id list, for example "3,4" becomes ["3","4"]. The
            // helper's returned text is inserted directly after the SELECT keyword.
            string[] mstIdsArr = mstType.Split(',');
            string commMstQsm = mstObj.GetMstListCountByTypeId(mstIdsArr);
            // Each single quote in the search text is doubled, because the text is placed inside a
            // quoted SQL LIKE literal.
            if (text.Contains("'"))
            {
                text = text.Replace("'", "''");
            }
            // The pattern always ends in %, so it is a prefix match. With AdvMasterFiltering a
            // leading % is added: typing "ab" gives "like '%ab%'", which matches anywhere, while
            // without it the query uses "like 'ab%'".
            if (LoginUserOptions.AdvMasterFiltering)
                text = "%" + text;
            var query = string.Empty;
            if (!string.IsNullOrEmpty(displayMemPath))
            {
                // "Alias" filters on the joined UniqueMstCode Code; rows without a code have a
                // null Alias and cannot match in that mode.
                if (displayMemPath.Equals("Alias"))
                {
                    query = " select  " + commMstQsm + "  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.ParentId in ( " + configGroupValue + " )  and b.Code like '" + text + "%' and GroupId =0 and Inactive =0 order by Name ";
                }
                else
                    query = " select  " + commMstQsm + "  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.ParentId in ( " + configGroupValue + " )  and Name like '" + text + "%' and GroupId =0 and Inactive =0 order by Name ";
            }
            else
                query = " select  " + commMstQsm + "  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.ParentId in ( " + configGroupValue + " )  and Name like '" + text + "%' and GroupId =0 and Inactive =0 order by Name ";

            // The result list is whatever GetMstListByQuery returns for the finished SQL text.
            var data = mstObj.GetMstListByQuery(query);
            return data;
        }

        /// <summary>
        /// Same search as the config-group version, but filtered by master type. It first stores
        /// the TypeIds of the given MstTypeGroup ids in the temp table #temp, then selects masters
        /// whose TypeId is in it. The temp table is dropped within the same batch.
        /// </summary>
        public List<CommonMstData> GetAllCommonMstDataByTypeId(string mstType, string text, string displaymemPath)
        {
            GetMstListHelper mstObj;
            string query = string.Empty;
            string[] mstIdsArr = mstType.Split(',');
            string commMstQsm = mstObj.GetMstListCountByTypeId(mstIdsArr);
            if (text.Contains("'"))
            {
                text = text.Replace("'", "''");
            }
            if (LoginUserOptions.AdvMasterFiltering)
                text = "%" + text;
            // A null or empty display path falls back to matching on Name, the same as any
            // non-"Alias" path.
            if (!string.IsNullOrEmpty(displaymemPath))
            {
                if (displaymemPath.Equals("Alias"))
                {
                    query = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( " + mstType + " ) " +
                      " select  " + commMstQsm + " a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and b.Code like '" + text + "%' and GroupId =0 and Inactive =0 order by Name" +
                        " drop table #temp ";
                }
                else
                    query = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( " + mstType + " ) " +
                      " select " + commMstQsm + " a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and Name like '" + text + "%' and GroupId =0 and Inactive =0 order by Name" +
                        " drop table #temp ";
            }
            else
                query = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( " + mstType + " ) " +
                      " select " + commMstQsm + " a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and Name like '" + text + "%' and GroupId =0 and Inactive =0 order by Name" +
                        " drop table #temp ";

            var data = mstObj.GetMstListByQuery(query);
            return data;
        }
        #region ComboBoxEdit Preview TextInput, Combo Loaded 
        /// <summary>
        /// Simple incremental search: each typed character replaces the item list with masters
        /// matching the editor's current text plus that character. The selection, text and event
        /// are left alone, so the character is still inserted normally.
        /// </summary>
        public void DevExpCustomComboPreviewTextInput1(object sender, TextCompositionEventArgs e)
        {
            try
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb != null)
                {
                    TransColumnPropertiesData columnData = new TransColumnPropertiesData();
                    if (cb.Tag != null && cb.Tag is TransColumnPropertiesData)
                        columnData = cb.Tag as TransColumnPropertiesData;
                    if (e.Text != "\r")
                    {
                        bool flag = false;
                        string eText = string.Empty;
                        eText += e.Text;
                        TextBox tb = DataGridHelper.GetVisualChild<TextBox>(cb);
                        if (tb != null && !string.IsNullOrEmpty(e.Text))
                        {
                            string text = tb.Text;
                            string text2 = eText.Remove(eText.Length - 1).ToString();
                            int selectionStart = tb.SelectionStart;
                            // For example, with "ab" in the box and "c" typed, the lookup is for
                            // "abc".
                            List<CommonMstData> list = GetMstListByName(columnData, tb.Text + eText);
                            cb.ItemsSource = list;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Key-based copy of the text-input handler below: the typed text is the pressed key's enum
        /// name from Key.ToString(), not a composed character. Every branch, selection step and
        /// popup behavior matches the TextCompositionEventArgs overload.
        /// </summary>
        public void DevExpCustomComboPreviewTextInput(object sender, KeyEventArgs e)
        {
            try
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb != null)
                {
                    TransColumnPropertiesData columnData = new TransColumnPropertiesData();
                    if (cb.Tag != null && cb.Tag is TransColumnPropertiesData)
                        columnData = cb.Tag as TransColumnPropertiesData;
                    if (e.Key.ToString() != "\r")
                    {
                        bool flag = false;
                        string eText = string.Empty;
                        // From here on eText holds the key name, and it is used everywhere the
                        // other overload uses e.Text.
                        eText += e.Key.ToString();
                        TextBox tb = DataGridHelper.GetVisualChild<TextBox>(cb);
                        if (tb != null && !string.IsNullOrEmpty(e.Key.ToString()))
                        {
                            string text = tb.Text;
                            string text2 = eText.Remove(eText.Length - 1).ToString();
                            int selectionStart = tb.SelectionStart;
                            if (text2 == text)
                            {
                                var list = GetMstListByName(columnData, eText);
                                cb.ItemsSource = list;
                                if (list.Count > 0)
                                {
                                    cb.SelectedIndex = 0;

                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tb.Text = eText.Trim();
                                    }
                                    else
                                        tb.Text = cb.Text.Trim();

                                    tb.SelectAll();
                                    tb.Select(1, tb.Text.Length);
                                    tb.SelectionStart = (selectionStart + 1);
                                    e.Handled = true;
                                    flag = true;
                                }
                            }
                            else
                            {
                                eText = string.Empty;
                                if (selectionStart < text.Length)
                                {
                                    string newText = text.Remove(selectionStart);
                                    var data = GetMstListByName(columnData, newText + e.Key.ToString());
                                    cb.ItemsSource = data;

                                    if (data.Count > 0)
                                    {
                                        cb.SelectedIndex = 0;

                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tb.Text = newText + e.Key.ToString().Trim();
                                        }
                                        else
                                            tb.Text = cb.Text.Trim();

                                        tb.SelectAll();
                                        tb.Select(selectionStart + 1, tb.Text.Length);
                                        tb.SelectionStart = (selectionStart + 1);
                                        e.Handled = true;
                                        if ((newText + e.Key.ToString()).Length == 1)
                                        {
                                            flag = true;
                                        }
                                    }
                                    else if ((selectionStart + 1) == (text.Length))
                                    {
                                        string num = (text[text.Length - 1].ToString());
                                        if (e.Key.ToString() != num)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = newText + e.Key.ToString();
                                            }
                                            else
                                                tb.Text = cb.Text.Trim();

                                            tb.SelectionStart = (selectionStart + 1);
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        string tm = text.Remove(selectionStart + 1);
                                        string num = (tm[tm.Length - 1].ToString());
                                        if (num != e.Key.ToString())
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = newText + e.Key.ToString();
                                            }
                                            else
                                                tb.Text = cb.Text.Trim();

                                            tb.SelectionStart = (selectionStart + 1);
                                            e.Handled = true;
                                        }
                                    }
                                }
                                else
                                {
                                    var list = GetMstListByName(columnData, text + e.Key.ToString());
                                    cb.ItemsSource = list;
                                    if (list.Count > 0)
                                    {
                                        cb.SelectedIndex = -1;
                                        cb.SelectedIndex = 0;

                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tb.Text = text + e.Key.ToString().Trim();
                                        }
                                        else
                                            tb.Text = cb.Text.Trim();

                                        tb.SelectAll();
                                        tb.Select(selectionStart + 1, tb.Text.Length);
                                        tb.SelectionStart = (selectionStart + 1);
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tb.Text = text + e.Key.ToString().Trim();
                                        }
                                        else
                                            tb.Text = cb.Text.Trim();

                                        tb.SelectionStart = (selectionStart + 1);
                                        e.Handled = true;
                                    }
                                }
                            }
                            cb.IsPopupOpen = true;
                            if (flag)
                            {
                                tb.Select(1, tb.Text.Length);
                                tb.SelectionStart = 1;
                                flag = false;
                            }                            
                        }                        
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Autocomplete for a ComboBoxEdit. For each typed character it queries masters starting
        /// with the text up to the caret plus that character, selects the first hit and fills the
        /// box. Then it selects the remainder so the next keystroke overwrites the suggestion. The
        /// event is marked handled when the text is written here, so WPF does not insert the
        /// character a second time.
        /// </summary>
        public void DevExpCustomComboPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb != null)
                {
                    TransColumnPropertiesData columnData = new TransColumnPropertiesData();
                    if (cb.Tag != null && cb.Tag is TransColumnPropertiesData)
                        columnData = cb.Tag as TransColumnPropertiesData;
                    if (e.Text != "\r")
                    {
                        bool flag = false;
                        string eText = string.Empty;
                        eText += e.Text;
                        TextBox tb = DataGridHelper.GetVisualChild<TextBox>(cb);
                        if (tb != null && !string.IsNullOrEmpty(e.Text))
                        {
                            string text = tb.Text;
                            // eText has one character for a normal key, so text2 is empty; the
                            // next test therefore picks out an empty editor.
                            string text2 = eText.Remove(eText.Length - 1).ToString();
                            int selectionStart = tb.SelectionStart;
                            // Empty box: for example, typing "a" queries "a", selects the first
                            // hit and shows it. Selecting from index 1 keeps the typed letter and
                            // highlights the rest of the suggestion.
                            if (text2 == text)
                            {
                                var list = GetMstListByName(columnData, eText);
                                cb.ItemsSource = list;
                                if (list.Count > 0)
                                {
                                    cb.SelectedIndex = 0;

                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tb.Text = eText.Trim();
                                    }
                                    else
                                        tb.Text = cb.Text.Trim();

                                    tb.SelectAll();
                                    // Select(1, ...) followed by SelectionStart leaves the caret
                                    // just after the typed character.
                                    tb.Select(1, tb.Text.Length);
                                    tb.SelectionStart = (selectionStart + 1);
                                    e.Handled = true;
                                    flag = true;
                                }
                            }
                            else
                            {
                                eText = string.Empty;
                                // Caret inside the text: everything from the caret on is treated
                                // as the old suggestion and dropped before querying.
                                if (selectionStart < text.Length)
                                {
                                    // For example, text "abcd" with the caret at 2 and "x" typed
                                    // gives newText "ab" and queries "abx".
                                    string newText = text.Remove(selectionStart);
                                    var data = GetMstListByName(columnData, newText + e.Text);
                                    cb.ItemsSource = data;

                                    // With hits, the first one is selected and its name (or, under
                                    // AdvMasterFiltering, the typed prefix) becomes the text. The
                                    // part after the caret is highlighted.
                                    if (data.Count > 0)
                                    {
                                        cb.SelectedIndex = 0;

                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tb.Text = newText + e.Text;
                                        }
                                        else
                                            tb.Text = cb.Text.Trim();

                                        tb.SelectAll();
                                        tb.Select(selectionStart + 1, tb.Text.Length);
                                        tb.SelectionStart = (selectionStart + 1);
                                        e.Handled = true;
                                        // When the result is a single character, the flag below
                                        // resets the selection to start at 1, as for an empty box.
                                        if ((newText + e.Text).Length == 1)
                                        {
                                            flag = true;
                                        }
                                    }
                                    else if ((selectionStart + 1) == (text.Length))
                                    {
                                        // No hits and the caret sits before the last character:
                                        // the text is rewritten only when the typed key differs
                                        // from that last character. If it matches, the event stays
                                        // unhandled and the normal insert happens.
                                        string num = (text[text.Length - 1].ToString());
                                        if (e.Text != num)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = newText + e.Text;
                                            }
                                            else
                                                tb.Text = cb.Text.Trim();

                                            tb.SelectionStart = (selectionStart + 1);
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // Caret earlier in the text: tm ends at the character
                                        // after the caret. For example, "abcd" with the caret at 2
                                        // gives tm "abc" and compares "c" to the typed text.
                                        string tm = text.Remove(selectionStart + 1);
                                        string num = (tm[tm.Length - 1].ToString());
                                        if (num != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = newText + e.Text;
                                            }
                                            else
                                                tb.Text = cb.Text.Trim();

                                            tb.SelectionStart = (selectionStart + 1);
                                            e.Handled = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Caret at the end: the whole text plus the typed character is
                                    // queried. For example, "ab" plus "c" queries "abc".
                                    var list = GetMstListByName(columnData, text + e.Text);
                                    cb.ItemsSource = list;
                                    if (list.Count > 0)
                                    {
                                        // Setting -1 before 0 forces a selection change even if
                                        // index 0 was already selected, so the editor updates its
                                        // text to the new first item.
                                        cb.SelectedIndex = -1;
                                        cb.SelectedIndex = 0;

                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tb.Text = text + e.Text;
                                        }
                                        else
                                            tb.Text = cb.Text.Trim();

                                        tb.SelectAll();
                                        tb.Select(selectionStart + 1, tb.Text.Length);
                                        tb.SelectionStart = (selectionStart + 1);
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // No hits: under AdvMasterFiltering the typed text is
                                        // kept. Otherwise the box falls back to cb.Text, which
                                        // ignores the keystroke.
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tb.Text = text + e.Text;
                                        }
                                        else
                                            tb.Text = cb.Text.Trim();

                                        tb.SelectionStart = (selectionStart + 1);
                                        e.Handled = true;
                                    }
                                }
                            }
                            // The popup is opened after every handled character so the filtered
                            // list stays visible while typing.
                            cb.IsPopupOpen = true;
                            // Only the empty-box and single-character cases set the flag; they put
                            // the caret back after the first character with the rest selected.
                            if (flag)
                            {
                                tb.Select(1, tb.Text.Length);
                                tb.SelectionStart = 1;
                                flag = false;
                            }                            
                        }                        
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Backspace counterpart of the autocomplete handlers. It works out the text that would
        /// remain, re-queries masters for it, writes that text back and marks the key handled. This
        /// keeps the list in step with what is left in the box.
        /// </summary>
        public void DevExpCustomComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Backspace is acted on; every other key passes through untouched.
                if (Convert.ToInt32(e.Key).Equals(Convert.ToInt32(Key.Back)))
                {
                    ComboBoxEdit cb = sender as ComboBoxEdit;
                    if (cb != null)
                    {
                        TransColumnPropertiesData columnData = new TransColumnPropertiesData();
                        if (cb.Tag != null && cb.Tag is TransColumnPropertiesData)
                            columnData = cb.Tag as TransColumnPropertiesData;
                        TextBox tb = DataGridHelper.GetVisualChild<TextBox>(cb);
                        string text = tb.Text;
                        int selectionStart = tb.SelectionStart;
                        if (tb != null)
                        {
                            // With a selection (usually the highlighted suggestion), everything
                            // from the caret on is removed. For example, "abcdef" with the caret
                            // at 3 becomes "abc".
                            if (!string.IsNullOrEmpty(tb.SelectedText))
                            {
                                if (selectionStart > 0)
                                {
                                    text = text.Remove(selectionStart).ToString();
                                }
                                else
                                    text = string.Empty;
                            }
                            else if (selectionStart > 0)
                            {
                                // Without a selection, the single character before the caret is
                                // removed. For example, "abcdef" with the caret at 3 becomes
                                // "abdef". With the caret at 0 there is nothing to delete and the
                                // key is left to default handling.
                                text = text.Remove(selectionStart - 1, 1).ToString();
                            }
                            else
                                return;
                            // The remaining text is queried even when empty, in which case the
                            // LIKE pattern is just "%" and matches every eligible master.
                            List<CommonMstData> list = GetMstListByName(columnData, text);
                            if (list != null)
                                cb.ItemsSource = list;
                            if (list.Count > 0)
                            {
                                // Clearing the selection stops the editor from overwriting the
                                // reduced text with a list item's name.
                                cb.SelectedIndex = -1;
                                tb.Text = text;
                                tb.SelectAll();
                                tb.Select(selectionStart + 1, tb.Text.Length);
                                tb.SelectionStart = (selectionStart + 1);
                                e.Handled = true;
                            }
                            else
                            {
                                // No hits: the reduced text is written through the editor itself
                                // rather than its inner TextBox.
                                cb.Text = text;
                                tb.SelectionStart = (selectionStart + 1);
                                e.Handled = true;
                            }
                            cb.IsPopupOpen = true;
                        }                        
                    }
                }
            }
            catch
            {
            }
        }
        //Combo Loaded
        public void dgtc_CustomComboLoadedEvent(object sender, RoutedEventArgs e)
        {
            // Delegates to ComboLoadedProcess so the same loading steps serve both ComboBox and
            // ComboBoxEdit.
            ComboLoadedProcess(sender);
        }
        /// <summary>
        /// Loads the master list into the combo first and only then calls
        /// IFControls.ComboBoxLoadedProcess. The callback therefore sees the filled list, unlike
        /// combo_Loaded, where the callback runs first. Controls without a
        /// TransColumnPropertiesData Tag are skipped.
        /// </summary>
        private void ComboLoadedProcess(object sender)
        {
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    // Only the plain ComboBox takes keyboard focus on load; the ComboBoxEdit
                    // branch does not.
                    cb.Focus();
                    if (_iTransConftrols != null)
                    {
                        TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                        if (columnData != null)
                        {
                            // The row passed to IFControls is the DataContext cast, which may be
                            // null for grid-hosted combos.
                            LoadComboMstList(cb, columnData);
                            _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, cb.DataContext as FTransDynamicData);
                        }
                    }
                }
            }
            else if (sender is ComboBoxEdit)
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb != null)
                {
                    if (_iTransConftrols != null)
                    {
                        TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                        if (columnData != null)
                        {
                            LoadComboMstList(cb, columnData);
                            _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, cb.DataContext as FTransDynamicData);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills a combo from master data when it has no ItemsSource yet, reuses an existing
        /// List&lt;CommonMstData&gt; otherwise, and then matches the row's current value by Id. A
        /// "Unit" column is skipped entirely, so its items are left untouched here.
        /// </summary>
        private void LoadComboMstList(object sender, TransColumnPropertiesData columnData)
        {
            if (!columnData.ColumnName.Equals("Unit"))
            {
                if (sender is ComboBox)
                {
                    ComboBox cb = sender as ComboBox;
                    FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                    List<CommonMstData> comboList = new List<CommonMstData>();
                    // The fetch only happens on the first load; a combo that already has items
                    // keeps them and only gets the current value merged in.
                    if (cb.ItemsSource == null)
                    {
                        // A non-empty LoginUserSession.LoginMstGetting switches to the
                        // login-master-type query; otherwise masters are fetched by the column's
                        // type ids.
                        if (!string.IsNullOrEmpty(LoginUserSession.LoginMstGetting))
                        {
                            GetMstListHelper mstObjCombo = default(GetMstListHelper);
                            comboList = mstObjCombo.GetMstListByLoginMstType(columnData);
                        }
                        else
                        {
                            GetMstListHelper mstObjCombo = default(GetMstListHelper);
                            comboList = mstObjCombo.GetMastersByTypeIds(columnData);
                        }
                    }
                    else
                        comboList = cb.ItemsSource as List<CommonMstData>;
                    if (comboList != null)
                    {
                        if (rowData != null)
                        {
                            CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                            // Values with an Id of 0 or less are not matched or added, so an unset
                            // value leaves the list as fetched.
                            if (Pdata.Id > 0L)
                            {
                                var list = comboList.Where(x => x.Id.Equals(Pdata.Id)).ToList();
                                if (list != null && list.Count() > 0)
                                {
                                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, list[0]);
                                }
                                else
                                {
                                    // A saved value that is missing from the fetched list is
                                    // appended so the combo can still display it.
                                    comboList.Add(Pdata);
                                }
                            }
                        }
                        // When the existing ItemsSource is not a List<CommonMstData>, comboList is
                        // null and ItemsSource is left as it was.
                        cb.ItemsSource = comboList;
                    }
                }
                else if (sender is ComboBoxEdit)
                {
                    ComboBoxEdit cb = sender as ComboBoxEdit;
                	FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                    List<CommonMstData> comboList = new List<CommonMstData>();
                    if (cb.ItemsSource == null)
                    {
                        if (!string.IsNullOrEmpty(LoginUserSession.LoginMstGetting))
                        {
                            GetMstListHelper mstObjCombo = default(GetMstListHelper);
                            comboList = mstObjCombo.GetMstListByLoginMstType(columnData);
                        }
                        else
                        {
                            GetMstListHelper mstObjCombo = default(GetMstListHelper);
                            comboList = mstObjCombo.GetMastersByTypeIds(columnData);
                        }
                    }
                    else
                        comboList = cb.ItemsSource as List<CommonMstData>;
                    if (comboList != null)
                    {
                        if (rowData != null)
                        {
                            CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                            if (Pdata.Id > 0L)
                            {
                                var list = comboList.Where(x => x.Id.Equals(Pdata.Id)).ToList();
                                if (list != null && list.Count() > 0)
                                {
                                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, list[0]);
                                }
                                else
                                {
                                    comboList.Add(Pdata);
                                }
                            }
                        }
                        cb.ItemsSource = comboList;
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Lost Focus
        //All Control Lost Focus
        //Needs Data Context and Tag Assigned
        public void dgtc_LostKeyboardFocusEvent(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Forwards lost keyboard focus from any supported editor to
            // IFControls.LostKeyboardFocus, but only after CheckColumnValueWithOldValue reports a
            // change or an undecidable value. Senders are told apart by type, and unknown types
            // are ignored.
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {                    
                    if (_iTransConftrols != null)
                    {
                        FTransDynamicData rowData = tb.DataContext as FTransDynamicData;
                        TransColumnPropertiesData columnData = tb.Tag as TransColumnPropertiesData;
                        // An unchanged value (TValue equal to OldTValue) skips the callback, so
                        // leaving a field without editing it does not re-run downstream
                        // processing.
                        if (CheckColumnValueWithOldValue(columnData, rowData))
                            _iTransConftrols.LostKeyboardFocus(tb, columnData, rowData);
                    }
                }
            }
            else if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                        TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                        if (CheckColumnValueWithOldValue(columnData, rowData))
                            _iTransConftrols.LostKeyboardFocus(cb, columnData, rowData);
                    }
                }
            }
            else if (sender is DatePicker)
            {
                DatePicker dp = sender as DatePicker;
                if (dp != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FTransDynamicData rowData = dp.DataContext as FTransDynamicData;
                        TransColumnPropertiesData columnData = dp.Tag as TransColumnPropertiesData;
                        if (CheckColumnValueWithOldValue(columnData, rowData))
                            _iTransConftrols.LostKeyboardFocus(dp, columnData, rowData);
                    }
                }
            }
            else if (sender is TextEdit)
            {
                TextEdit tb = sender as TextEdit;
                if (tb != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FTransDynamicData rowData = tb.DataContext as FTransDynamicData;
                        TransColumnPropertiesData columnData = tb.Tag as TransColumnPropertiesData;
                        if (CheckColumnValueWithOldValue(columnData, rowData))
                            _iTransConftrols.LostKeyboardFocus(tb, columnData, rowData);
                    }
                }
            }
            else if (sender is ComboBoxEdit)
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                        TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                        if (CheckColumnValueWithOldValue(columnData, rowData))
                            _iTransConftrols.LostKeyboardFocus(cb, columnData, rowData);
                    }
                }
            }
            else if (sender is TransDevExpGridControl)
            {
                // The grid path uses the current cell's column Tag and the current row. It is
                // checked before the generic GridControl cases elsewhere and, unlike the other
                // paths, always calls back without comparing against the old value.
                TransDevExpGridControl gridCtrl = sender as TransDevExpGridControl;
                if (gridCtrl != null && gridCtrl.CurrentColumn != null && gridCtrl.CurrentColumn.Tag != null)
                {
                    if (_iTransConftrols != null && gridCtrl.CurrentItem != null)
                    {
                        FTransDynamicData rowData = gridCtrl.CurrentItem as FTransDynamicData;
                        if (rowData != null)
                        {
                            _iTransConftrols.LostKeyboardFocus(gridCtrl, gridCtrl.CurrentColumn.Tag as TransColumnPropertiesData, rowData);
                        }
                    }
                }
            }
        }
        #endregion
        #region combo box loaded events
        /// <summary>
        /// Loaded handler that lets IFControls prepare the combo first and then merges freshly
        /// queried masters into whatever list is present. It also selects the row's current value.
        /// A ComboBoxEdit is handled only when its column has a positive MstTypeGroup Id.
        /// </summary>
        public void combo_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (_iTransConftrols != null && cb != null)
                {
                    TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                    if (columnData != null)
                    {
                        List<CommonMstData> comboList = new List<CommonMstData>();
                        // Runs before ItemsSource is read, so items set by IFControls are kept and
                        // extended rather than replaced.
                        _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, cb.DataContext as FTransDynamicData);
                        // A missing ItemsSource starts from an empty list, which GetComboBoxList
                        // replaces with a full fetch.
                        if (cb.ItemsSource != null)
                        {
                            comboList = cb.ItemsSource as List<CommonMstData>;
                        }
                        if (comboList != null)
                        {
                            FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                            comboList = GetComboBoxList(rowData, comboList, columnData);
                            cb.ItemsSource = comboList;
                        }
                    }
                }
            }
            else if (sender is ComboBoxEdit)
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (_iTransConftrols != null && cb != null)
                {
                    TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                    if (columnData != null)
                    {
                        // Without a master type group there is nothing to query, so the editor is
                        // left entirely to other code.
                        if (columnData.MstTypeGroup.Id > 0L)
                        {
                            List<CommonMstData> comboList = new List<CommonMstData>();
                            _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, cb.DataContext as FTransDynamicData);
                            if (cb.ItemsSource != null)
                            {
                                comboList = cb.ItemsSource as List<CommonMstData>;
                            }
                            if (comboList != null)
                            {
                                FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                                comboList = GetComboBoxList(rowData, comboList, columnData);
                                cb.ItemsSource = comboList;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the final item list for a row. An empty list is replaced by a fresh query, and a
        /// non-empty one gets the queried items it lacks, compared by Id. The row's current value
        /// is then matched, or appended when its Id is positive. A null row returns the list
        /// untouched.
        /// </summary>
        private List<CommonMstData> GetComboBoxList(FTransDynamicData rowData, List<CommonMstData> comboList,
        TransColumnPropertiesData columnData)
        {
            if (rowData != null)
            {
                // The empty-list case takes the query result as is, including any "All" entry for
                // ComboCheckBox columns.
                if (comboList.Count == 0)
                {
                    comboList = GetComboList(rowData, columnData);
                }
                else
                {
                    var list = GetComboList(rowData, columnData);
                    // Merge without duplicates: existing [5] with queried [5, 7] becomes [5, 7].
                    // Existing items keep their order, and new ones are appended in query order.
                    for (int i = 0; i < list.Count; i++)
                    {
                        var l2 = comboList.Where(x => x.Id.Equals(list[i].Id)).ToList();
                        if (l2 != null && l2.Count == 0)
                        {
                            comboList.Add(list[i]);
                        }
                    }                    
                }
                // The lookup by Id happens even for Id 0. A list entry with Id 0 would be assigned
                // to the row, but a value with Id 0 is never appended.
                CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                var l3 = comboList.Where(x => x.Id.Equals(Pdata.Id)).ToList();
                if (l3 != null && l3.Count() > 0)
                {                    
                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, l3[0]);
                }
                else if (l3 != null && l3.Count() == 0)
                {
                    if (Pdata.Id > 0L)
                    {
                        comboList.Add(Pdata);
                    }
                }
            }
            return comboList;
        }
        /// <summary>
        /// Queries the master items for one column, scoped by branch for location columns and by
        /// location for bin columns. Nothing is fetched unless the column has a positive
        /// MstTypeGroup Id, and data types other than "Combo" and "ComboCheckBox" yield an empty
        /// list.
        /// </summary>
        private List<CommonMstData> GetComboList(FTransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            List<CommonMstData> comboList = new List<CommonMstData>();
            long BranchId = 0L;
            // "LocationId" reads the cell named by FCols.BranchId, while "Location" reads the
            // literal "Branch" cell; other columns keep BranchId 0.
            if (columnData.ColumnName.Equals("LocationId"))
                BranchId = rowData.GetCMDTValue(FCols.BranchId.ToString()).Id;
            else if (columnData.ColumnName.Equals("Location"))
                BranchId = rowData.GetCMDTValue("Branch").Id;
            long LocationId = 0L;
            if (columnData.ColumnName.Equals("BinId"))
                LocationId = rowData.GetCMDTValue("LocationId").Id;
            if (columnData.ColumnName.Equals("StorageBin"))
                LocationId = rowData.GetCMDTValue("Location").Id;
            // A group Id of 0 or less returns the empty list, so combos without a master type get
            // no items from here.
            if (columnData.MstTypeGroup.Id > 0L)
            {
                switch (columnData.DataType)
                {
                    case "Combo":
                        GetMstListHelper mstObjCombo = default(GetMstListHelper);
                        comboList = mstObjCombo.GetComboBoxesList(columnData.MstTypeGroup.Id, columnData, BranchId, LocationId);
                        break;
                    // Multi-select columns get a leading entry with Id 1 and name "All" before the
                    // queried masters. A master with Id 1 would then appear twice, and
                    // GetComboBoxList's Id matching would hit the "All" entry first.
                    case "ComboCheckBox":
                        CommonMstData All = new CommonMstData(1L, "All");
                        comboList.Add(All);
                        GetMstListHelper mstObj = default(GetMstListHelper);
                        comboList.AddRange(mstObj.GetComboBoxesList(columnData.MstTypeGroup.Id, columnData, BranchId, LocationId));
                        break;
                }
            }
            return comboList;
        }
        #endregion

        #region Lost Focus
        //All Control Lost Focus
        //Needs Data Context and Tag Assigned

        public bool CheckColumnValueWithOldValue(TransColumnPropertiesData colData, FTransDynamicData rowData)
        {
            // Decides whether a transaction field counts as changed. Missing column settings or a
            // missing row return true, so callers proceed. A null TValue is replaced with the
            // column's default and also returns true. Otherwise the result is true only when
            // TValue does not Equals OldTValue.
            if (colData != null && rowData != null)
            {
                FTransValuesData cValues = rowData.GetValue(colData.ColumnName);
                if (cValues != null && cValues.TValue != null)
                {
                    // Equals uses the runtime type of TValue, so for example an int 5 and a long 5
                    // are not equal and count as a change.
                    if (cValues.TValue.Equals(cValues.OldTValue))
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (cValues != null)
                    {
                        // Filling the default here means later handlers see a typed value instead
                        // of null after focus leaves an empty field.
                        cValues.TValue = new FIDevExpHelper().SetDefaultValue(cValues);
                    }
                    return true;
                }
            }
            else
                return true;
        }
        /// <summary>
        /// Master-data version of the same check, with the same null and default-value rules, but
        /// using the master value type and FIMstDevExpHelper for defaults.
        /// </summary>
        public bool CheckColumnValueWithOldValue(FMstColumnPropertiesData colData, FMstDynamicData rowData)
        {
            if (colData != null && rowData != null)
            {
                FMstValuesData cValues = rowData.GetValue(colData.ColumnName);
                if (cValues != null && cValues.TValue != null)
                {
                    if (cValues.TValue.Equals(cValues.OldTValue))
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (cValues != null)
                    {
                        cValues.TValue = new FIMstDevExpHelper().SetDefaultValue(cValues);
                    }
                    return true;
                }
            }
            else
                return true;
        }
        #endregion

        #region KeyDown
        //All Control keydown event
        public void txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Forwards preview key-downs from tagged TextBox, ComboBox and TextEdit controls, and
            // from grids with a tagged current column, to IFControls.TextBoxPreviewKeyDown. The
            // handler may set e.Handled there. Untagged controls are ignored.
            try
            {
                if (sender is TextBox)
                {
                    TextBox tb = sender as TextBox;
                    if (tb != null && tb.Tag != null)
                    {
                        if (_iTransConftrols != null)
                        {
                            FTransDynamicData rowData = tb.DataContext as FTransDynamicData;
                            _iTransConftrols.TextBoxPreviewKeyDown(tb, tb.Tag as TransColumnPropertiesData, rowData, e);
                        }
                    }
                }
                else if (sender is ComboBox)
                {
                    ComboBox cb = sender as ComboBox;
                    if (cb != null && cb.Tag != null)
                    {
                        if (_iTransConftrols != null)
                        {
                            FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                            _iTransConftrols.TextBoxPreviewKeyDown(cb, cb.Tag as TransColumnPropertiesData, rowData, e);
                        }
                    }
                }
                else if (sender is TextEdit)
                {
                    TextEdit cb = sender as TextEdit;
                    if (cb != null && cb.Tag != null)
                    {
                        if (_iTransConftrols != null)
                        {
                            FTransDynamicData rowData = cb.DataContext as FTransDynamicData;
                            _iTransConftrols.TextBoxPreviewKeyDown(cb, cb.Tag as TransColumnPropertiesData, rowData, e);
                        }
                    }
                }
                else if (sender is DevExpress.Xpf.Grid.GridControl)
                {
                    // For grids the row is the current item and the column settings come from the
                    // current column's Tag, so the callback always acts on the cell that has
                    // focus.
                    DevExpress.Xpf.Grid.GridControl gridCtrl = sender as DevExpress.Xpf.Grid.GridControl;
                    if (gridCtrl != null && gridCtrl.CurrentColumn != null && gridCtrl.CurrentColumn.Tag != null)
                    {
                        if (_iTransConftrols != null)
                        {
                            FTransDynamicData rowData = gridCtrl.CurrentItem as FTransDynamicData;
                            _iTransConftrols.TextBoxPreviewKeyDown(gridCtrl, gridCtrl.CurrentColumn.Tag as TransColumnPropertiesData,
                                rowData, e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, failures here are shown to the user as the full
                // exception text.
                MessageBox.Show(ex.ToString());
            }
        }

        public void txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves focus to the next element through KeyDownEventsHelper; all other keys
            // are ignored.
            if (e.Key.Equals(Key.Return))
            {
                KeyDownEventsHelper keyObj = new KeyDownEventsHelper();
                keyObj.MoveToNextUIElement(e);
            }
        }
        #endregion

        #region Button Click
        public void btn_Click(object sender, RoutedEventArgs e)
        {
            // Forwards button clicks to IFControls.ButtonProcess with the Tag's column settings
            // and the row. Any sender that is not a Button is tried as a DevExpress ButtonEdit.
            if (sender is Button)
            {
                Button btn = sender as Button;
                if (btn != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FTransDynamicData rowData = btn.DataContext as FTransDynamicData;
                        if (rowData == null)
                        {
                            // When the DataContext is not the row itself, as with buttons inside
                            // grid cells, FIDevExpHelper derives the row from it.
                            FIDevExpHelper devHelper = new FIDevExpHelper();
                            rowData = devHelper.GetDevExpRowDataInButtonClick(btn.DataContext);
                        }
                        _iTransConftrols.ButtonProcess(sender, btn.Tag as TransColumnPropertiesData, rowData);
                    }
                }
            }
            else
            {
                // ButtonEdit uses its DataContext as the row directly, with no grid fallback, so
                // rowData may be null here.
                ButtonEdit btn = sender as ButtonEdit;
                if (btn != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FTransDynamicData rowData = btn.DataContext as FTransDynamicData;
                        _iTransConftrols.ButtonProcess(sender, btn.Tag as TransColumnPropertiesData, rowData);
                    }
                }
            }
        }
        #endregion
    }
}
