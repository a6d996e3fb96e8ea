/*
 * Routes events from plain WPF and DevExpress editors on dynamically configured master and
 * transaction forms to an IFMstControls implementation. For each sender it first resolves two
 * things. The column settings (FMstColumnPropertiesData) come from the control's Tag or, inside a
 * grid cell, from the grid column's Tag. The row (FMstDynamicData) comes from DataContext or from
 * the grid cell's row. Combo handlers fill ItemsSource with master lists from GetMstListHelper and
 * make the row's current value agree with that list. Type-ahead handlers turn typed text into SQL
 * LIKE searches over the master tables and drive the editor text, selection and popup themselves.
 * The only shared state is the interface reference; handlers that call it do nothing while it is
 * null.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using GarlaRex.Helpers;
using TalleTor;
using System.Windows.Input;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Controls;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace GarlaRex.FIMasters
{
    /// <summary>
    /// Logic for default controls assigning.
    /// Check if master created Config Items its assign on above controls
    /// Else this logics cant process.
    /// Common logics for Ledger,Stock transactions with masters
    /// </summary>
    public struct FIMstControlEvents
    {
        /// <summary>
        /// Set once by the constructor and never reassigned. Because the type is a struct, every
        /// copy shares this same interface reference, including the boxed copy a handler delegate
        /// holds. A default-constructed value leaves it null, which turns the delegating handlers
        /// into no-ops.
        /// </summary>
        IFMstControls _iTransConftrols;

        /// <summary>
        /// Initial values assign
        /// </summary>
        /// <param name="ifControls"></param>
        public FIMstControlEvents(IFMstControls ifControls)
        {
            // Stores the callback target that each delegating handler below hands its resolved
            // control, column settings and row to.
            _iTransConftrols = ifControls;

        }
       
        /// <summary>
        /// Check box click event for delete & select two process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void cb_Click(object sender, RoutedEventArgs e)
        {
            // Any exception while resolving the cell or running CheckBoxProcess is swallowed. A
            // failed click shows no message, and a checked state already written into the row
            // stays there.
            try
            {
                CheckBox cb = sender as CheckBox;
                if (cb != null)
                {
                    if (_iTransConftrols != null)
                    {
                        // Column settings come from the checkbox Tag first. Row data comes from
                        // DataContext when that is already an FMstDynamicData.
                        FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;
                        FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                        // Otherwise the checkbox sits inside a grid cell editor whose DataContext
                        // is EditGridCellData. The row is then taken from RowData.Row and the
                        // column settings from the grid column's Tag.
                        if (rowData == null)
                        {
                            EditGridCellData gc = cb.DataContext as EditGridCellData;
                            if (gc != null && gc.RowData != null && gc.RowData.Row != null)
                            {
                                if (gc.Column.Tag != null && gc.Column.Tag is FMstColumnPropertiesData)
                                {
                                    // The grid column's settings are used only when the checkbox
                                    // itself supplied none.
                                    if (columnData == null) columnData = gc.Column.Tag as FMstColumnPropertiesData;
                                }
                                rowData = gc.RowData.Row as FMstDynamicData;
                                // Inside a grid, the new checked state is written into the row
                                // under the column's FieldName before CheckBoxProcess runs, so the
                                // callback already sees the new value.
                                rowData.WithoutOldTValueAssignKeyValue(gc.Column.FieldName, cb.IsChecked);
                            }
                        }
                        // Called whenever the sender is a checkbox and the interface is set, even
                        // if columnData or rowData could not be resolved and are null.
                        _iTransConftrols.CheckBoxProcess(cb, columnData, rowData);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Common Combo box loaded process for below two controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgtc_ComboLoadedEvent(object sender, RoutedEventArgs e)
        {
            // Plain WPF ComboBox senders are handled here. A DevExpress ComboBoxEdit goes through
            // the else branch to GetComboBoxEditProcess.
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (_iTransConftrols != null)
                {
                    FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;

                    // Same resolution order as the checkbox handler: Tag first, then the grid
                    // column's Tag when the combo is a grid cell editor.
                    if (columnData == null)
                    {
                        EditGridCellData gc = cb.DataContext as EditGridCellData;
                        if (gc != null && gc.RowData != null && gc.RowData.Row != null)
                        {
                            columnData = gc.Column.Tag as FMstColumnPropertiesData;
                        }
                    }

                    if (columnData != null)
                    {
                        // Starts as an empty list, so the dependency branch still has a non-null
                        // list when the combo has no ItemsSource yet.
                        List<CommonMstData> comboList = new List<CommonMstData>();
                        FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                        if (rowData == null)
                        {
                            EditGridCellData gc = cb.DataContext as EditGridCellData;
                            if (gc != null && gc.RowData != null && gc.RowData.Row != null)
                            {
                                rowData = gc.RowData.Row as FMstDynamicData;
                            }
                        }
                        // Without a resolvable row, nothing is loaded and the callback is not
                        // made.
                        if (rowData != null)
                        {
                            if (_iTransConftrols != null)
                            {
                                // ComboBoxLoadedProcess runs before any list loading. Whatever
                                // ItemsSource it assigns is picked up by the steps below and
                                // reused instead of being queried again.
                                _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, rowData);
                            }
                            // When DependenctyDependent names another column, loading the list is
                            // left to FIMstDependencyHelper, which receives that column's current
                            // value and the combo itself. This method then only reads ItemsSource
                            // back to align the current value.
                            if (columnData.DependenctyDependent != null && !string.IsNullOrEmpty(columnData.DependenctyDependent))
                            {
                                CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                                // depData is the value of the column named by
                                // DependenctyDependent. Pdata is this column's own value, used
                                // after the helper has run.
                                CommonMstData depData = rowData.GetCMDTValue(columnData.DependenctyDependent);
                                FIMstDependencyHelper depHelper = new FIMstDependencyHelper();
                                depHelper.DependencyProcessForTransaction(columnData, rowData, depData, new List<FMstColumnPropertiesData>(), rowData, cb);

                                // Alignment is skipped when the row holds no saved master (Id 0 or
                                // less), so this branch never matches an unset value by Name.
                                if (Pdata.Id > 0)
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
                                // Without a dependency, the bound list is reused. Only an empty
                                // list triggers a fetch, and only for DataType "Combo"; other data
                                // types keep an empty list here.
                                if (cb.ItemsSource != null)
                                {
                                    comboList = cb.ItemsSource as List<CommonMstData>;
                                }

                                if (comboList != null)
                                {
                                    if (comboList.Count == 0)
                                    {
                                        // Branch and location ids narrow the fetch for location
                                        // and bin columns; for any other column both are 0.
                                        long brId = GetBranchId(rowData, columnData.ColumnName);
                                        long locId = GetLocationId(rowData, columnData.ColumnName);
                                        switch (columnData.DataType)
                                        {
                                            case "Combo":
                                                comboList = new GetMstListHelper().GetComboBoxesList(columnData.MstTypeGroup.Id, columnData, brId, locId);
                                                break;
                                        }
                                    }

                                    // Read after the list is settled, so the current value is
                                    // matched against, or appended to, the list that is about to
                                    // be bound.
                                    CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                                    AssignComboBoxValue(Pdata, comboList, columnData, rowData);

                                }
                                // Assigned at the end of this branch whether the list was reused,
                                // freshly fetched, or extended with the row's value by
                                // AssignComboBoxValue.
                                cb.ItemsSource = comboList;
                            }
                        }
                    }
                }
            }
            else if (sender is ComboBoxEdit)
            {
                ComboBoxEdit cbedit = sender as ComboBoxEdit;
                if (_iTransConftrols != null)
                {
                    // The DevExpress editor follows the same steps in GetComboBoxEditProcess,
                    // which also writes the display text.
                    GetComboBoxEditProcess(cbedit);
                }
            }
        }

        /// <summary>
        /// Mirror of the ComboBox path in dgtc_ComboLoadedEvent for a DevExpress ComboBoxEdit, with
        /// two additions. When the column settings come from a grid column, their Element is
        /// pointed at this editor. Once the value is aligned, the editor's Text is set to the
        /// current value's Name.
        /// </summary>
        private void GetComboBoxEditProcess(ComboBoxEdit cb)
        {
            FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;

            if (columnData == null)
            {
                EditGridCellData gc = cb.DataContext as EditGridCellData;
                if (gc != null && gc.RowData != null && gc.RowData.Row != null)
                {
                    columnData = gc.Column.Tag as FMstColumnPropertiesData;
                    // Records the editor on the grid column's settings object. That Tag is one
                    // object per column, so each cell editor that loads overwrites the Element set
                    // by the previous one.
                    columnData.Element = cb;
                }
            }

            if (columnData != null)
            {
                List<CommonMstData> comboList = new List<CommonMstData>();
                // Row resolution again falls back to the grid cell's row when DataContext is the
                // cell data rather than the row.
                FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                if (rowData == null)
                {
                    EditGridCellData gc = cb.DataContext as EditGridCellData;
                    if (gc != null && gc.RowData != null && gc.RowData.Row != null)
                    {
                        rowData = gc.RowData.Row as FMstDynamicData;
                    }
                }
                if (rowData != null)
                {
                    if (_iTransConftrols != null)
                    {
                        _iTransConftrols.ComboBoxLoadedProcess(cb, columnData, rowData);
                    }
                    if (columnData.DependenctyDependent != null && !string.IsNullOrEmpty(columnData.DependenctyDependent))
                    {
                        CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                        CommonMstData depData = rowData.GetCMDTValue(columnData.DependenctyDependent);
                        FIMstDependencyHelper depHelper = new FIMstDependencyHelper();
                        depHelper.DependencyProcessForTransaction(columnData, rowData, depData, new List<FMstColumnPropertiesData>(), rowData, cb);

                        if (Pdata.Id > 0)
                        {
                            if (cb.ItemsSource != null)
                            {
                                comboList = cb.ItemsSource as List<CommonMstData>;
                            }
                            AssignComboBoxValue(Pdata, comboList, columnData, rowData);

                            // Text is set only when the row holds a saved master; an unset value
                            // leaves the editor text untouched in this branch.
                            cb.Text = Pdata.Name;
                        }
                    }
                    else
                    {
                        if (cb.ItemsSource != null)
                        {
                            comboList = cb.ItemsSource as List<CommonMstData>;
                        }

                        // Initialised up front so the Text assignment below always has an object.
                        // When ItemsSource was not a list, the text comes from a newly constructed
                        // CommonMstData.
                        CommonMstData Pdata = new CommonMstData();
                        if (comboList != null)
                        {
                            if (comboList.Count == 0)
                            {
                                long brId = GetBranchId(rowData, columnData.ColumnName);
                                long locId = GetLocationId(rowData, columnData.ColumnName);
                                switch (columnData.DataType)
                                {
                                    case "Combo":
                                        comboList = new GetMstListHelper().GetComboBoxesList(columnData.MstTypeGroup.Id, columnData, brId, locId);
                                        break;
                                }
                            }
                            // Read after any fetch. For an unsaved value (Id 0 or less),
                            // AssignComboBoxValue matches it by Name instead of Id.
                            Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                            AssignComboBoxValue(Pdata, comboList, columnData, rowData);
                        }
                        cb.ItemsSource = comboList;

                        //Load Combobox display member name and data member name
                        cb.Text = Pdata.Name;
                    }
                }
            }
        }


        /// <summary>
        /// Picks the branch id that scopes a location list. "Location" reads the row's "Branch"
        /// value and "LocationId" reads "BranchId"; for example, a Location cell in a row whose
        /// Branch is master 12 returns 12. Other columns get 0. The comparisons are ordinal and
        /// case-sensitive.
        /// </summary>
        private long GetBranchId(FMstDynamicData rowData, string colName)
        {
            if (colName.Equals("Location")) return rowData.GetCMDTValue("Branch").Id;
            else if (colName.Equals("LocationId")) return rowData.GetCMDTValue("BranchId").Id;
            else return 0;
        }

        /// <summary>
        /// Same idea one level down: "StorageBin" takes the row's "Location" id and "BinId" takes
        /// "LocationId"; every other column returns 0.
        /// </summary>
        private long GetLocationId(FMstDynamicData rowData, string colName)
        {
            if (colName.Equals("StorageBin")) return rowData.GetCMDTValue("Location").Id;
            else if (colName.Equals("BinId")) return rowData.GetCMDTValue("LocationId").Id;
            else return 0;
        }

        /// <summary>
        /// Makes the row's current value agree with the list the combo is bound to. A saved value
        /// (Id above 0) is looked up by Id. If found, the row is given the list's own item; if
        /// missing, the value is appended so it can still be shown. An unsaved value is looked up
        /// by Name, and if it is absent nothing changes. Example: a row value with Id 7 and a list
        /// holding Id 7 rebinds the row to that item; a list lacking 7 grows by one.
        /// </summary>
        private void AssignComboBoxValue(CommonMstData Pdata, List<CommonMstData> comboList, FMstColumnPropertiesData columnData, FMstDynamicData rowData)
        {
            if (Pdata.Id > 0)
            {
                List<CommonMstData> newRes = comboList.Where(x => x.Id.Equals(Pdata.Id)).ToList();


                if (newRes != null && newRes.Count() > 0)
                {
                    // For columns whose Address starts with "B", a value still typed as
                    // "ImportString" is retyped to the column's DataType before the matched item
                    // replaces it. Other columns keep their value's DataType as is.
                    if (columnData.Address.StartsWith("B"))
                    {
                        FMstValuesData valData = rowData.GetValue(columnData.ColumnName);
                        if (valData != null)
                        {
                            if (valData.DataType.Equals("ImportString"))
                            {
                                valData.DataType = columnData.DataType;
                            }
                        }
                    }
                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, newRes[0]);
                }
                else
                {
                    // The appended item is the row's own object, so from then on the list and the
                    // row share it.
                    comboList.Add(Pdata);
                }
            }
            else
            {
                // Name matching is exact and case-sensitive. A name not found in the list leaves
                // the row as is and appends nothing.
                List<CommonMstData> newRes = comboList.Where(x => x.Name.Equals(Pdata.Name)).ToList();
                if (newRes != null && newRes.Count() > 0)
                {
                    if (columnData.Address.StartsWith("B"))
                    {
                        FMstValuesData valData = rowData.GetValue(columnData.ColumnName);
                        if (valData != null)
                        {
                            if (valData.DataType.Equals("ImportString"))
                            {
                                valData.DataType = columnData.DataType;
                            }
                        }
                    }
                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, newRes[0]);
                }
            }
        }

        /// <summary>
        /// Get mst list by name
        /// </summary>
        /// <param name="colData"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public List<CommonMstData> GetMstListByName(FMstColumnPropertiesData colData, string text)
        {
            // Returns an empty list when the column's type group resolves to no type ids, so
            // callers can bind the result without a null check.
            List<CommonMstData> masterList = new List<CommonMstData>();
            // The returned id string is split on commas by both query builders.
            string mstTypes = new GetMstListHelper().GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));
            if (!string.IsNullOrEmpty(mstTypes))
            {
                // A configured GroupValue switches the search to masters whose ParentId is in that
                // list; otherwise masters are searched by type.
                if (!string.IsNullOrEmpty(colData.GroupValue))
                {
                    masterList = GetAllCommonMstDataByConfigGroupValue(colData.GroupValue, mstTypes, text, colData.DisplayMemberPath);
                }
                else masterList = GetAllCommonMstDataByTypeId(mstTypes, text, colData.DisplayMemberPath);
            }
            return masterList;
        }

        /// <summary>
        /// Builds and runs one SELECT over dbo.Mst left-joined to dbo.UniqueMstCode. It is limited
        /// to children of the given parent ids, GroupId = 0 and Inactive = 0, and ordered by Name.
        /// The typed text becomes a LIKE prefix on Name, or on the alias code when the display
        /// member is "Alias".
        /// </summary>
        public List<CommonMstData> GetAllCommonMstDataByConfigGroupValue(string configGroupValue, string mstType, string text, string displayMemPath)
        {
            GetMstListHelper mstHelp = new GetMstListHelper();
            string[] mList = mstType.Split(',');
            // The text computed from the split type ids is inserted right after select, ahead of
            // the column list.
            string mstCount = mstHelp.GetMstListCountByTypeId(mList);

            // Doubling apostrophes keeps a typed quote inside the SQL string literal; for example,
            // O'B becomes O''B and still matches names starting with O'B.
            if (text.Contains("'"))
            {
                text = text.Replace("'", "''");
            }
            // With advanced filtering, the leading % turns the prefix match into a contains match.
            // "ash" gives LIKE '%ash%' and finds "Cash"; without it, LIKE 'ash%' does not.
            if (LoginUserOptions.AdvMasterFiltering) text = '%' + text;

            string command = string.Empty;

            // Alias mode filters on b.Code. Because of the left join, masters with no
            // UniqueMstCode row have a null code and drop out of an Alias search, while the Name
            // searches keep them with a null Alias.
            if (!string.IsNullOrEmpty(displayMemPath))
            {
                if (displayMemPath.Equals("Alias"))
                {
                    command = " select  " + mstCount + "  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.ParentId in ( " + configGroupValue + " )  and b.Code like '" + text + "%' and GroupId =0 and Inactive =0 order by Name ";
                }
                else
                    command = " select  " + mstCount + "  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.ParentId in ( " + configGroupValue + " )  and Name like '" + text + "%' and GroupId =0 and Inactive =0 order by Name ";
            }
            else
                command = " select  " + mstCount + "  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.ParentId in ( " + configGroupValue + " )  and Name like '" + text + "%' and GroupId =0 and Inactive =0 order by Name ";

            // Executing the text and turning its rows into CommonMstData is left to
            // GetMstListByQuery.
            return mstHelp.GetMstListByQuery(command);
        }

        /// <summary>
        /// Same search keyed by master type instead of parent. One batch copies the TypeIds of the
        /// given MstTypeGroupIds into #temp, selects masters whose TypeId is in it, and drops #temp
        /// at the end, so a repeated search starts without the table.
        /// </summary>
        public List<CommonMstData> GetAllCommonMstDataByTypeId(string mstType, string text, string displaymemPath)
        {
            GetMstListHelper mstHelp = new GetMstListHelper();
            string command = string.Empty;

            string[] mList = mstType.Split(',');
            // As in the group-value search, the text placed after select is derived from the split
            // type list.
            string mstCount = mstHelp.GetMstListCountByTypeId(mList);

            // The typed text is prepared exactly as in the group-value search: quotes are doubled,
            // and a leading % is added when advanced filtering is on.
            if (text.Contains("'"))
            {
                text = text.Replace("'", "''");
            }
            if (LoginUserOptions.AdvMasterFiltering) text = '%' + text;
            if (!string.IsNullOrEmpty(displaymemPath))
            {
                if (displaymemPath.Equals("Alias"))
                {
                    // Alias mode matches b.Code; the Name variants below differ only in the LIKE
                    // column.
                    command = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( " + mstType + " ) " +
                        " select  " + mstCount + " a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and b.Code like '" + text + "%' and GroupId =0 and Inactive =0 order by Name drop table #temp ";
                }
                else
                    command = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( " + mstType + " ) " +
                        " select " + mstCount + " a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and Name like '" + text + "%' and GroupId =0 and Inactive =0 order by Name drop table #temp ";
            }
            else
                command = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( " + mstType + " ) " +
                    " select " + mstCount + " a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and Name like '" + text + "%' and GroupId =0 and Inactive =0 order by Name drop table #temp ";

            return mstHelp.GetMstListByQuery(command);
        }

        /// <summary>
        /// Simpler text-input variant. Every typed character except Enter re-runs the master search
        /// with the editor's current text plus the character and replaces ItemsSource. It selects
        /// no item, leaves the text alone and does not mark the event handled, so the character is
        /// still inserted normally.
        /// </summary>
        public void DevExpCustomComboPreviewTextInput1(object sender, TextCompositionEventArgs e)
        {
            try
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb != null)
                {
                    // An untagged editor still gets a fresh FMstColumnPropertiesData, so the
                    // search runs with default column settings rather than a null.
                    FMstColumnPropertiesData columnData = new FMstColumnPropertiesData();
                    if (cb.Tag != null && cb.Tag is FMstColumnPropertiesData)
                        columnData = cb.Tag as FMstColumnPropertiesData;

                    // Enter arrives as "\r" and is ignored, so it does not start a search.
                    if (e.Text != "\r")
                    {
                        string enteredText = string.Empty;
                        enteredText += e.Text;

                        // The DevExpress editor's text lives in an inner TextBox found by walking
                        // the visual tree. Until one is found, input is ignored here.
                        TextBox txt = DataGridHelper.GetVisualChild<TextBox>(cb);
                        if (txt != null)
                        {
                            if (!string.IsNullOrEmpty(e.Text))
                            {
                                string prevtxt = txt.Text;
                                string prev = enteredText.Remove(enteredText.Length - 1).ToString();
                                int index = txt.SelectionStart;
                                // The query is the text before this keystroke plus the new
                                // character, regardless of caret or selection; for example, "Ca"
                                // plus "s" searches "Cas".
                                List<CommonMstData> tesst = GetMstListByName(columnData, txt.Text + enteredText);
                                cb.ItemsSource = tesst;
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
        /// Key-down flavour of the type-ahead search. The pressed key is turned into the character
        /// it would type on the current layout, and the code then drives the text, item list,
        /// selection and popup itself. When a match exists, the first item is selected. Without
        /// advanced filtering, the text is completed to that item's name with the tail selected, so
        /// the next keystroke overwrites it. The event is marked handled whenever the code wrote
        /// the text, so the key is not inserted twice.
        /// </summary>
        public void DevExpCustomComboPreviewTextInput(object sender, KeyEventArgs e)
        {
            try
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb != null)
                {
                    FMstColumnPropertiesData columnData = new FMstColumnPropertiesData();
                    if (cb.Tag != null && cb.Tag is FMstColumnPropertiesData)
                        columnData = cb.Tag as FMstColumnPropertiesData;

                    // Keys that produce no character, such as arrows or Shift, translate to an
                    // empty string and fall through with no change, leaving them to the control.
                    string keyText = GetKeyText(e.Key);
                    if (keyText != "\r")
                    {
                        // Set when the typed character becomes the first character of the text;
                        // the selection is then reset to run from position 1 after the popup
                        // opens.
                        bool isdelete = false;
                        string enteredText = string.Empty;
                        enteredText += keyText;

                        TextBox txt = DataGridHelper.GetVisualChild<TextBox>(cb);
                        if (txt != null)
                        {
                            if (!string.IsNullOrEmpty(keyText))
                            {
                                string prevtxt = txt.Text;
                                // prev is the key text minus its last character. For a single
                                // character it is empty, so the first branch runs exactly when the
                                // editor was empty, for example when typing "c" into a blank box.
                                string prev = enteredText.Remove(enteredText.Length - 1).ToString();
                                int index = txt.SelectionStart;
                                if (prev == prevtxt)
                                {
                                    // A fresh start searches the character alone.
                                    List<CommonMstData> newTxt = GetMstListByName(columnData, enteredText);
                                    cb.ItemsSource = newTxt;
                                    if (newTxt.Count > 0)
                                    {
                                        // Selecting item 0 updates cb.Text to the first match,
                                        // which the non-advanced path copies into the text box.
                                        cb.SelectedIndex = 0;
                                        // With advanced filtering the first match need not begin
                                        // with the typed text, so the box keeps just what was
                                        // typed instead of the match's name.
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            txt.Text = enteredText.Trim();
                                        }
                                        else
                                        {
                                            txt.Text = cb.Text.Trim();
                                        }
                                        // The text after the first character is selected so
                                        // further typing replaces the completed tail, and
                                        // SelectionStart moves past the typed character.
                                        txt.SelectAll();
                                        txt.Select(1, txt.Text.Length);
                                        txt.SelectionStart = index + 1;
                                        e.Handled = true;
                                        isdelete = true;
                                    }
                                }
                                else
                                {
                                    // The box already had text, so the outcome depends on where
                                    // the caret sits.
                                    enteredText = string.Empty;
                                    // Caret before the end, as after a completion, whose tail is
                                    // selected from the caret. The text before the caret plus the
                                    // key forms the search; for example, "Cash" with the caret at
                                    // 1 and "h" typed searches "Ch".
                                    if (index < prevtxt.Length)
                                    {
                                        string result = prevtxt.Remove(index);
                                        List<CommonMstData> newTxt = GetMstListByName(columnData, result + keyText);
                                        cb.ItemsSource = newTxt;
                                        if (newTxt.Count > 0)
                                        {
                                            cb.SelectedIndex = 0;
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                txt.Text = result + keyText;
                                            }
                                            else
                                            {
                                                txt.Text = cb.Text.Trim();
                                            }
                                            txt.SelectAll();
                                            txt.Select(index + 1, txt.Text.Length);
                                            txt.SelectionStart = index + 1;
                                            e.Handled = true;
                                            // A one-character search text flags the selection
                                            // reset that follows the popup opening.
                                            if ((result + keyText).Length == 1)
                                            {
                                                isdelete = true;
                                            }
                                        }
                                        else if ((index + 1) == prevtxt.Length)
                                        {
                                            // No match, and the caret is just before the last
                                            // character. A key that differs from that character
                                            // makes the code rewrite the text and handle the
                                            // event. The same character is left to the control,
                                            // which inserts it normally.
                                            string prevchar = prevtxt[prevtxt.Length - 1].ToString();
                                            if (keyText != prevchar)
                                            {
                                                if (LoginUserOptions.AdvMasterFiltering)
                                                {
                                                    txt.Text = result + keyText;
                                                }
                                                else
                                                {
                                                    txt.Text = cb.Text.Trim();
                                                }
                                                txt.SelectionStart = index + 1;
                                                e.Handled = true;
                                            }
                                        }
                                        else
                                        {
                                            // No match, caret further left: the character right
                                            // after the caret is compared in the same way, with _
                                            // being the text up to and including it. Example:
                                            // "Cash", caret 1, key "x" compares "x" with "a";
                                            // under advanced filtering the text becomes "Cx".
                                            string _ = prevtxt.Remove(index + 1);
                                            string prevchar = _[_.Length - 1].ToString();
                                            if (prevchar != keyText)
                                            {
                                                if (LoginUserOptions.AdvMasterFiltering)
                                                {
                                                    txt.Text = result + keyText;
                                                }
                                                else
                                                {
                                                    txt.Text = cb.Text.Trim();
                                                }
                                                txt.SelectionStart = index + 1;
                                                e.Handled = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Caret at the end: the whole text plus the key is
                                        // searched, so "Ca" plus "s" searches "Cas".
                                        List<CommonMstData> res = GetMstListByName(columnData, prevtxt + keyText);
                                        cb.ItemsSource = res;
                                        if (res.Count > 0)
                                        {
                                            // Clearing the selection first makes the assignment of
                                            // item 0 a real change even when item 0 was already
                                            // selected, so cb.Text is refreshed from the new list.
                                            cb.SelectedIndex = -1;
                                            cb.SelectedIndex = 0;
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                txt.Text = prevtxt + keyText;
                                            }
                                            else
                                            {
                                                txt.Text = cb.Text.Trim();
                                            }
                                            txt.SelectAll();
                                            txt.Select(index + 1, txt.Text.Length);
                                            txt.SelectionStart = index + 1;
                                            e.Handled = true;
                                        }
                                        else
                                        {
                                            // No match still writes the text (the typed text under
                                            // advanced filtering) and handles the event, so the
                                            // control does not add the key a second time.
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                txt.Text = prevtxt + keyText;
                                            }
                                            else
                                            {
                                                txt.Text = cb.Text.Trim();
                                            }
                                            txt.SelectionStart = index + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                                // The popup opens after every translated keystroke, whether or not
                                // anything matched.
                                cb.IsPopupOpen = true;
                                // For a first character the selection starts at position 1,
                                // keeping the typed character and selecting the rest.
                                if (isdelete)
                                {
                                    txt.Select(1, txt.Text.Length);
                                    txt.SelectionStart = 1;
                                    isdelete = false;
                                }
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
        /// Win32 translation of a virtual key plus keyboard state into the characters it produces.
        /// It returns the count written: 0 for none, negative for a dead key.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState, StringBuilder pwszBuff, int cchBuff, uint wFlags);

        /// <summary>
        /// Copies the 256 key states of the calling thread (Shift, Caps Lock and so on) into the
        /// buffer.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetKeyboardState(byte[] lpKeyState);

        /// <summary>
        /// With map type 0, converts a virtual-key code into its scan code for ToUnicode.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint uCode, uint uMapType);

        /// <summary>
        /// Returns the text a key would type with the current modifiers; for example, Key.A with
        /// Shift held gives "A" and without it "a". Keys that produce nothing, and dead keys
        /// (negative count), give an empty string. The length is clamped to what the buffer
        /// actually holds.
        /// </summary>
        private static string GetKeyText(Key key)
        {
            int vk = KeyInterop.VirtualKeyFromKey(key);
            // ToUnicode and GetKeyboardState expect a 256-byte array, one entry per virtual key.
            byte[] state = new byte[256];
            GetKeyboardState(state);
            uint scan = MapVirtualKey((uint)vk, 0);
            StringBuilder sb = new StringBuilder(8);
            int n = ToUnicode((uint)vk, scan, state, sb, sb.Capacity, 4); // 4: leave the dead-key state for the typed text
            return n > 0 ? sb.ToString(0, Math.Min(n, sb.Length)) : string.Empty;
        }

        /// <summary>
        /// Text-input flavour of the type-ahead search, with the same branching as the KeyEventArgs
        /// overload. The character comes straight from e.Text, which WPF has already translated for
        /// the layout. Marking this event handled stops WPF from inserting a character the code has
        /// already placed in the box.
        /// </summary>
        public void DevExpCustomComboPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb != null)
                {
                    FMstColumnPropertiesData columnData = new FMstColumnPropertiesData();
                    if (cb.Tag != null && cb.Tag is FMstColumnPropertiesData)
                        columnData = cb.Tag as FMstColumnPropertiesData;

                    // Enter is excluded so pressing it does not start a new search.
                    if (e.Text != "\r")
                    {
                        bool isdelete = false;
                        string enteredText = string.Empty;
                        enteredText += e.Text;

                        TextBox txt = DataGridHelper.GetVisualChild<TextBox>(cb);
                        if (txt != null)
                        {
                            if (!string.IsNullOrEmpty(e.Text))
                            {
                                string prevtxt = txt.Text;
                                // prev is e.Text minus its last character; for a single typed
                                // character it is empty, so the fresh-start branch runs exactly
                                // when the box is empty.
                                string prev = enteredText.Remove(enteredText.Length - 1).ToString();
                                int index = txt.SelectionStart;
                                if (prev == prevtxt)
                                {
                                    List<CommonMstData> newTxt = GetMstListByName(columnData, enteredText);
                                    cb.ItemsSource = newTxt;
                                    if (newTxt.Count > 0)
                                    {
                                        cb.SelectedIndex = 0;
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            txt.Text = enteredText.Trim();
                                        }
                                        else
                                        {
                                            txt.Text = cb.Text.Trim();
                                        }
                                        txt.SelectAll();
                                        // Leaves the first character unselected and the completed
                                        // tail selected.
                                        txt.Select(1, txt.Text.Length);
                                        txt.SelectionStart = index + 1;
                                        e.Handled = true;
                                        isdelete = true;
                                    }
                                }
                                else
                                {
                                    enteredText = string.Empty;
                                    if (index < prevtxt.Length)
                                    {
                                        // The text left of the caret plus the new character is
                                        // searched; the selected tail to the right plays no part
                                        // in the search.
                                        string result = prevtxt.Remove(index);
                                        List<CommonMstData> newTxt = GetMstListByName(columnData, result + e.Text);
                                        cb.ItemsSource = newTxt;
                                        if (newTxt.Count > 0)
                                        {
                                            cb.SelectedIndex = 0;
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                txt.Text = result + e.Text;
                                            }
                                            else
                                            {
                                                txt.Text = cb.Text.Trim();
                                            }
                                            txt.SelectAll();
                                            txt.Select(index + 1, txt.Text.Length);
                                            txt.SelectionStart = index + 1;
                                            e.Handled = true;
                                            // A one-character search text flags the selection
                                            // reset after the popup opens.
                                            if ((result + e.Text).Length == 1)
                                            {
                                                isdelete = true;
                                            }
                                        }
                                        else if ((index + 1) == prevtxt.Length)
                                        {
                                            // No match, caret before the last character: a
                                            // character equal to that last one is left for the
                                            // control to insert, and a different one is written by
                                            // the code.
                                            string prevchar = prevtxt[prevtxt.Length - 1].ToString();
                                            if (e.Text != prevchar)
                                            {
                                                if (LoginUserOptions.AdvMasterFiltering)
                                                {
                                                    txt.Text = result + e.Text;
                                                }
                                                else
                                                {
                                                    txt.Text = cb.Text.Trim();
                                                }
                                                txt.SelectionStart = index + 1;
                                                e.Handled = true;
                                            }
                                        }
                                        else
                                        {
                                            // Takes the text through the character right after the
                                            // caret, so that character can be compared with the
                                            // typed one.
                                            string _ = prevtxt.Remove(index + 1);
                                            string prevchar = _[_.Length - 1].ToString();
                                            if (prevchar != e.Text)
                                            {
                                                if (LoginUserOptions.AdvMasterFiltering)
                                                {
                                                    txt.Text = result + e.Text;
                                                }
                                                else
                                                {
                                                    txt.Text = cb.Text.Trim();
                                                }
                                                txt.SelectionStart = index + 1;
                                                e.Handled = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Caret at the end of the text: everything typed so far
                                        // plus the character is searched.
                                        List<CommonMstData> res = GetMstListByName(columnData, prevtxt + e.Text);
                                        cb.ItemsSource = res;
                                        if (res.Count > 0)
                                        {
                                            // Deselect first so re-selecting index 0 in the new
                                            // list refreshes cb.Text.
                                            cb.SelectedIndex = -1;
                                            cb.SelectedIndex = 0;
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                txt.Text = prevtxt + e.Text;
                                            }
                                            else
                                            {
                                                txt.Text = cb.Text.Trim();
                                            }
                                            txt.SelectAll();
                                            txt.Select(index + 1, txt.Text.Length);
                                            txt.SelectionStart = index + 1;
                                            e.Handled = true;
                                        }
                                        else
                                        {
                                            // No match: the box still gets the text and the event
                                            // is handled.
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                txt.Text = prevtxt + e.Text;
                                            }
                                            else
                                            {
                                                txt.Text = cb.Text.Trim();
                                            }
                                            txt.SelectionStart = index + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                                // The popup opens after every non-Enter character once the inner
                                // text box is found.
                                cb.IsPopupOpen = true;
                                if (isdelete)
                                {
                                    txt.Select(1, txt.Text.Length);
                                    txt.SelectionStart = 1;
                                    isdelete = false;
                                }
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
        /// Backspace handling for the type-ahead editor. It computes the text that would remain
        /// after the deletion, re-runs the master search with it and writes the text itself. The
        /// key is marked handled so the control does not delete a second character.
        /// </summary>
        public void DevExpCustomComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                //Back Space
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    ComboBoxEdit cb = sender as ComboBoxEdit;
                    if (cb != null)
                    {
                        FMstColumnPropertiesData columnData = new FMstColumnPropertiesData();
                        if (cb.Tag != null && cb.Tag is FMstColumnPropertiesData)
                            columnData = cb.Tag as FMstColumnPropertiesData;

                        TextBox txt = DataGridHelper.GetVisualChild<TextBox>(cb);
                        string source = txt.Text;
                        int index = txt.SelectionStart;
                        if (txt != null)
                        {
                            // With a selection (the completed tail), everything from the caret on
                            // is removed: "Cash" with the caret at 1 becomes "C", and a caret at 0
                            // empties the box.
                            if (!string.IsNullOrEmpty(txt.SelectedText))
                            {
                                if (index > 0)
                                {
                                    source = source.Remove(index).ToString();
                                }
                                else
                                    source = string.Empty;
                            }
                            else if (index > 0)
                            {
                                // With no selection, the single character before the caret goes:
                                // "Cas" with the caret at 3 becomes "Ca".
                                source = source.Remove(index - 1, 1).ToString();
                            }
                            else
                                return;
                            // A caret at 0 with nothing selected has already returned, leaving
                            // Backspace to the control. An empty remainder searches LIKE '%',
                            // which lists every master in scope.
                            List<PrivoLia.CommonMstData> _res = GetMstListByName(columnData, source);
                            if (_res != null)
                                cb.ItemsSource = _res;
                            if (_res.Count > 0)
                            {
                                // When matches exist, the selection is cleared and the box is
                                // given the shortened text itself.
                                cb.SelectedIndex = -1;
                                txt.Text = source;
                                txt.SelectAll();
                                txt.Select(index + 1, txt.Text.Length);
                                txt.SelectionStart = index + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // No match: the text is written through the editor's Text rather
                                // than the inner box.
                                cb.Text = source;
                                txt.SelectionStart = index + 1;
                                e.Handled = true;
                            }
                            // The popup opens after each Backspace that reaches the search, so the
                            // refreshed list is visible.
                            cb.IsPopupOpen = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Common Combo box custom loaded process for below two controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgtc_CustomComboLoadedEvent(object sender, RoutedEventArgs e)
        {
            // Routes the custom loaded event to ComboLoadedProcess; the event arguments are not
            // used.
            ComboLoadedProcess(sender);
        }
        
        /// <summary>
        /// Combo Loaded Processed
        /// </summary>
        /// <param name="sender"></param>
        private void ComboLoadedProcess(object sender)
        {
            // Here the list is loaded first and ComboBoxLoadedProcess runs afterwards, the reverse
            // of dgtc_ComboLoadedEvent and combo_Loaded, so the callback sees the list and any
            // value alignment already done. Only the control's own Tag and DataContext are used,
            // with no grid-cell fallback, so the row passed on may be null.
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;
                        if (columnData != null)
                        {
                            LoadComboMstList(cb, columnData);
                            _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, cb.DataContext as FMstDynamicData);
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
                        FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;
                        if (columnData != null)
                        {
                            LoadComboMstList(cb, columnData);
                            _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, cb.DataContext as FMstDynamicData);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Load Combo mst into cmb ui element
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        private void LoadComboMstList(object sender, FMstColumnPropertiesData columnData)
        {
            //Dont get mst list if mouse hover its already loaded
            //Which takes more time to load chart of accounts
            if (!columnData.ColumnName.Equals("Unit"))
            {
                if (sender is ComboBox)
                {
                    ComboBox cb = sender as ComboBox;
                    FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                    List<CommonMstData> comboList = new List<CommonMstData>();
                    if (cb.ItemsSource == null)
                    {
                        // A non-empty LoginUserSession.LoginMstGetting selects
                        // GetMstListByLoginMstType; otherwise the list is fetched by the column's
                        // type ids. Either fetch runs only while the combo has no bound list.
                        if (!string.IsNullOrEmpty(LoginUserSession.LoginMstGetting))
                        {
                            comboList = new GetMstListHelper().GetMstListByLoginMstType(columnData);
                        }
                        else
                        {
                            comboList = new GetMstListHelper().GetMastersByTypeIds(columnData);
                        }
                    }
                    else comboList = cb.ItemsSource as List<CommonMstData>;
                    if (comboList != null)
                    {
                        if (rowData != null)
                        {
                            CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                            // As in AssignComboBoxValue, a saved value found by Id replaces the
                            // row value with the list's item, and a missing one is appended.
                            // Unsaved values are not matched here at all, not even by Name.
                            if (Pdata.Id > 0)
                            {
                                List<CommonMstData> newRes = comboList.Where(x => x.Id.Equals(Pdata.Id)).ToList();
    
                                if (newRes != null && newRes.Count() > 0)
                                {
                                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, newRes[0]);
                                }
                                else
                                {
                                    comboList.Add(Pdata);
                                }
                            }
                        }
                        // Bound back even when the list was reused, which also binds a newly
                        // fetched list the first time.
                        cb.ItemsSource = comboList;
                    }
                }
                else if (sender is ComboBoxEdit)
                {
                    // Same steps for a DevExpress ComboBoxEdit.
                    ComboBoxEdit cb = sender as ComboBoxEdit;
                    FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                    List<CommonMstData> comboList = new List<CommonMstData>();
                    if (cb.ItemsSource == null)
                    {
                        if (!string.IsNullOrEmpty(LoginUserSession.LoginMstGetting))
                        {
                            comboList = new GetMstListHelper().GetMstListByLoginMstType(columnData);
                        }
                        else
                        {
                            comboList = new GetMstListHelper().GetMastersByTypeIds(columnData);
                        }
                    }
                    else comboList = cb.ItemsSource as List<CommonMstData>;
                    if (comboList != null)
                    {
                        if (rowData != null)
                        {
                            CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);
                            if (Pdata.Id > 0)
                            {
                                List<CommonMstData> newRes = comboList.Where(x => x.Id.Equals(Pdata.Id)).ToList();

                                if (newRes != null && newRes.Count() > 0)
                                {
                                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, newRes[0]);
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

        /// <summary>
        /// TextBox Lost Keyboard Event From Grid Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgtc_LostKeyboardFocusEvent(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Each supported control type is treated the same way: the row comes from DataContext
            // and the column settings from Tag. LostKeyboardFocus is called only when
            // CheckColumnValueWithOldValue reports a change or an unset value. The first matching
            // type check wins, so the order of these branches decides which branch a derived
            // control type takes.
            if (sender is TextBox)
            {
                TextBox txt = sender as TextBox;
                if (txt != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FMstDynamicData rowData = txt.DataContext as FMstDynamicData;
                        FMstColumnPropertiesData columnData = txt.Tag as FMstColumnPropertiesData;
                        // A field whose TValue still equals OldTValue, for example both 100,
                        // causes no callback.
                        if (CheckColumnValueWithOldValue(columnData, rowData)) _iTransConftrols.LostKeyboardFocus(txt, columnData, rowData);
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
                        FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                        FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;
                        if (CheckColumnValueWithOldValue(columnData, rowData)) _iTransConftrols.LostKeyboardFocus(cb, columnData, rowData);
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
                        FMstDynamicData rowData = dp.DataContext as FMstDynamicData;
                        FMstColumnPropertiesData columnData = dp.Tag as FMstColumnPropertiesData;
                        if (CheckColumnValueWithOldValue(columnData, rowData)) _iTransConftrols.LostKeyboardFocus(dp, columnData, rowData);
                    }
                }
            }
            else if (sender is TextEdit)
            {
                TextEdit txt = sender as TextEdit;
                if (txt != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FMstDynamicData rowData = txt.DataContext as FMstDynamicData;
                        FMstColumnPropertiesData columnData = txt.Tag as FMstColumnPropertiesData;
                        if (CheckColumnValueWithOldValue(columnData, rowData)) _iTransConftrols.LostKeyboardFocus(txt, columnData, rowData);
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
                        FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                        FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;
                        if (CheckColumnValueWithOldValue(columnData, rowData)) _iTransConftrols.LostKeyboardFocus(cb, columnData, rowData);
                    }
                }
            }
            else if (sender is FMstDevExpGridControl)
            {
                FMstDevExpGridControl gc = sender as FMstDevExpGridControl;
                // For the grid, the current cell's column and row are used with no change check,
                // so every focus loss with a current row triggers the callback.
                if ((gc != null) && (gc.CurrentColumn != null) && (gc.CurrentColumn.Tag != null))
                {
                    if (_iTransConftrols != null && gc.CurrentItem != null)
                    {

                        FMstDynamicData rowData = gc.CurrentItem as FMstDynamicData;
                        if (rowData != null)
                        {
                            _iTransConftrols.LostKeyboardFocus(gc, gc.CurrentColumn.Tag as FMstColumnPropertiesData, rowData);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Common Combo Loaded Event For All Combo 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void combo_Loaded(object sender, RoutedEventArgs e)
        {
            // Unlike ComboLoadedProcess, ComboBoxLoadedProcess runs first here and may supply an
            // ItemsSource. GetComboBoxList then merges a fresh master list into it and aligns the
            // row value. An ItemsSource of another collection type casts to null and leaves the
            // combo unchanged.
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (_iTransConftrols != null && cb != null)
                {
                    FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;
                    if (columnData != null)
                    {
                        List<CommonMstData> comboList = new List<CommonMstData>();
                        // A DataContext that is not an FMstDynamicData reaches the callback as a
                        // null row.
                        _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, cb.DataContext as FMstDynamicData);
                        if (cb.ItemsSource != null)
                        {
                            comboList = cb.ItemsSource as List<CommonMstData>;
                        }
                        if (comboList != null)
                        {
                            FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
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
                    FMstColumnPropertiesData columnData = cb.Tag as FMstColumnPropertiesData;
                    if (columnData != null)
                    {
                        // The DevExpress editor is filled only when the column names a master type
                        // group (Id above 0); otherwise neither the callback nor list loading
                        // runs.
                        if (columnData.MstTypeGroup.Id > 0)
                        {
                            List<CommonMstData> comboList = new List<CommonMstData>();
                            _iTransConftrols.ComboBoxLoadedProcess(sender, columnData, cb.DataContext as FMstDynamicData);
                            if (cb.ItemsSource != null)
                            {
                                comboList = cb.ItemsSource as List<CommonMstData>;
                            }
                            if (comboList != null)
                            {
                                FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                                comboList = GetComboBoxList(rowData, comboList, columnData);
                                cb.ItemsSource = comboList;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get Combo Mst list with current value and existing list
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="comboList"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        private List<CommonMstData> GetComboBoxList(FMstDynamicData rowData, List<CommonMstData> comboList, FMstColumnPropertiesData columnData)
        {
            // With no row, the list is returned unchanged. Otherwise a new master list is fetched
            // on every call. It becomes the list when the bound one was empty; otherwise its items
            // missing by Id are appended. Example: bound Ids [1, 2] and fetched [2, 3] give [1, 2,
            // 3].
            if (rowData != null)
            {
                if (comboList.Count == 0)
                {
                    comboList = GetComboList(rowData, columnData);
                }
                else
                {
                    List<CommonMstData> list = GetComboList(rowData, columnData);
                    for (int i = 0; i < list.Count; i++)
                    {
                        // The bound list is scanned once per fetched item, so the merge costs
                        // bound size times fetched size.
                        List<CommonMstData> newRes = comboList.Where(x => x.Id.Equals(list[i].Id)).ToList();
                        if (newRes != null)
                        {
                            if (newRes.Count == 0)
                            {
                                comboList.Add(list[i]);
                            }
                        }
                    }
                }
                // The row value is then aligned by Id: a found item replaces the row value, and a
                // saved value (Id above 0) that is still missing is appended. An unsaved value is
                // rebound to an item with the same Id, such as 0, if the list holds one.
                CommonMstData Pdata = rowData.GetCMDTValue(columnData.ColumnName);

                List<CommonMstData> newRes1 = comboList.Where(x => x.Id.Equals(Pdata.Id)).ToList();

                if (newRes1 != null && newRes1.Count() > 0)
                {
                    rowData.WithoutOldTValueAssignKeyValue(columnData.ColumnName, newRes1[0]);
                }
                else if (newRes1 != null && newRes1.Count() == 0)
                {
                    if (Pdata.Id > 0)
                    {
                         comboList.Add(Pdata);
                    }
                }
            }
            return comboList;
        }

        /// <summary>
        /// Get Combo Mst list
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        private List<CommonMstData> GetComboList(FMstDynamicData rowData, FMstColumnPropertiesData columnData)
        {
            List<CommonMstData> comboList = new List<CommonMstData>();
            long brId = 0;
            // Branch and location scoping mirror GetBranchId and GetLocationId;
            // FCols.BranchId.ToString() yields the enum member name "BranchId".
            if (columnData.ColumnName.Equals("LocationId")) brId = rowData.GetCMDTValue(LandevelEnums.FCols.BranchId.ToString()).Id;
            else if (columnData.ColumnName.Equals("Location"))
                brId = rowData.GetCMDTValue("Branch").Id;
            long locId = 0;
            if (columnData.ColumnName.Equals("BinId"))
                locId = rowData.GetCMDTValue("LocationId").Id;
            if (columnData.ColumnName.Equals("StorageBin")) locId = rowData.GetCMDTValue("Location").Id;
                // Without a master type group (Id 0 or less), an empty list is returned whatever
                // the DataType.
                if (columnData.MstTypeGroup.Id > 0)
                {
                    // By DataType: "Combo" loads the masters of the group. "ComboCheckBox" puts an
                    // "All" entry built with id 1 in front of the same list. "ComboGroup" loads
                    // group records by type id. Any other DataType yields an empty list.
                    switch (columnData.DataType)
                    {
                        case "Combo":
                            comboList = new GetMstListHelper().GetComboBoxesList(columnData.MstTypeGroup.Id, columnData, brId, locId);
                            break;
                        case "ComboCheckBox":
                            CommonMstData all = new CommonMstData(1, "All");
                            comboList.Add(all);
                            comboList.AddRange(new GetMstListHelper().GetComboBoxesList(columnData.MstTypeGroup.Id, columnData, brId, locId));
                            break;
                        case "ComboGroup":
                            comboList = new GetMstListHelper().GetAllGroupsCommonMstDataByTypeId(columnData.MstTypeGroup.Id.ToString());
                            break;
                    }
                }
            return comboList;
        }
       
        /// <summary>
        /// Check Old Value With Current Value
        /// </summary>
        /// <param name="colData"></param>
        /// <param name="rowData"></param>
        /// <returns></returns>
        public bool CheckColumnValueWithOldValue(FMstColumnPropertiesData colData, FMstDynamicData rowData)
        {
            // Returns false only when the row has a value entry for the column and its TValue
            // equals OldTValue, so callers skip unchanged fields. Missing column settings, a
            // missing row or a missing value entry all count as changed. A null TValue also counts
            // as changed and, as a side effect, is replaced by FIMstDevExpHelper.SetDefaultValue
            // before returning.
            if ((colData != null) && (rowData != null))
            {
                FMstValuesData data = rowData.GetValue(colData.ColumnName);
                if ((data != null) && (data.TValue != null))
                {
                    // Equals is the virtual object.Equals, so boxed numbers compare by value and
                    // type: int 5 equals int 5, but int 5 does not equal long 5.
                    if (data.TValue.Equals(data.OldTValue)) return false;
                    else return true;
                }
                else
                {
                    if (data != null)
                    {
                        data.TValue = new FIMstDevExpHelper().SetDefaultValue(data);
                    }
                    return true;
                }
            }
            else return true;
        }

        /// <summary>
        /// Custom Key Down Event For All Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void txt_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Unlike the other handlers, a failure here is shown to the user in a message box with
            // the full exception text instead of being swallowed.
            try
            {
                if (sender is TextBox)
                {
                    TextBox txt = sender as TextBox;
                    // A control without a Tag is skipped; a Tag that is not column settings still
                    // reaches the callback, as null.
                    if (txt != null && txt.Tag != null)
                    {
                        if (_iTransConftrols != null)
                        {
                            FMstDynamicData rowData = txt.DataContext as FMstDynamicData;
                            _iTransConftrols.TextBoxPreviewKeyDown(txt, txt.Tag as FMstColumnPropertiesData, rowData, e);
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
                            FMstDynamicData rowData = cb.DataContext as FMstDynamicData;
                            _iTransConftrols.TextBoxPreviewKeyDown(cb, cb.Tag as FMstColumnPropertiesData, rowData, e);
                        }
                    }
                }
                else if (sender is TextEdit)
                {
                    TextEdit txt = sender as TextEdit;
                    if (txt != null && txt.Tag != null)
                    {
                        if (_iTransConftrols != null)
                        {
                            FMstDynamicData rowData = txt.DataContext as FMstDynamicData;
                            _iTransConftrols.TextBoxPreviewKeyDown(txt, txt.Tag as FMstColumnPropertiesData, rowData, e);
                        }
                    }
                }
                else if (sender is GridControl)
                {
                    GridControl gc = sender as GridControl;
                    // In a grid, the current column's Tag and the current item are sent; the row
                    // is null when no row is current.
                    if ((gc != null) && (gc.CurrentColumn != null) && (gc.CurrentColumn.Tag != null))
                    {
                        if (_iTransConftrols != null)
                        {
                            FMstDynamicData rowData = gc.CurrentItem as FMstDynamicData;
                            _iTransConftrols.TextBoxPreviewKeyDown(gc, gc.CurrentColumn.Tag as FMstColumnPropertiesData, rowData, e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void txt_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Enter is acted on; it is passed to KeyDownEventsHelper to move to the next
            // element.
            if (e.Key.Equals(Key.Return))
            {
                KeyDownEventsHelper keyDownHelper = new KeyDownEventsHelper();
                keyDownHelper.MoveToNextUIElement(e);
            }
        }

        /// <summary>
        /// Common Button Click Event For All Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btn_Click(object sender, RoutedEventArgs e)
        {
            // When a plain Button's DataContext is not FMstDynamicData, FIMstDevExpHelper derives
            // the row from that DataContext instead.
            if (sender is Button)
            {
                Button btn = sender as Button;
                if (btn != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FMstDynamicData rowData = btn.DataContext as FMstDynamicData;
                        if (rowData == null)
                        {
                            FIMstDevExpHelper devHelper = new FIMstDevExpHelper();
                            rowData = devHelper.GetDevExpRowDataInButtonClick(btn.DataContext);
                        }
                        // Column settings come from the button Tag; a Tag of another type reaches
                        // ButtonProcess as null.
                        _iTransConftrols.ButtonProcess(sender, btn.Tag as FMstColumnPropertiesData, rowData);
                    }
                }
            }
            else
            {
                // Any other sender is tried as a DevExpress ButtonEdit. It gets no row fallback,
                // so it may pass a null row; senders of other types are ignored.
                ButtonEdit btn = sender as ButtonEdit;
                if (btn != null)
                {
                    if (_iTransConftrols != null)
                    {
                        FMstDynamicData rowData = btn.DataContext as FMstDynamicData;
                        _iTransConftrols.ButtonProcess(sender, btn.Tag as FMstColumnPropertiesData, rowData);
                    }
                }
            }
        }
    }
}
