/*
 * Loads, shows and saves a report's column layout as XML. One of the
 * DynamicDataGridLayoutSavingProcess overloads first captures column names, and for a data grid
 * their moved positions, into the shared field list. A
 * DynamicReportBindingReportDataGridDefaultValues overload then asks the database for the stored
 * configuration of the current menu item and user role, or falls back to the supplied default XML.
 * It stamps each column's RNo from list or from its sorted index and hands the result to
 * DynamicBindingReportDataGrid, which fills bodyDataSource for dgConfiguration.
 * DynamicGetXElementForReportLayoutWithListDataSource turns bodyDataSource and the group-by,
 * condition and formula state back into one ReportConfiguration element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DevExpConfigurationUC.xaml
    /// </summary>
    public partial class DevExpConfigurationUC
    {
        #region For Creation
        /// <summary>
        /// Dynamics the data grid layout saving process.
        /// </summary>
        /// <param name="sp">The sp.</param>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(StackPanel sp)
        {
            // The shared field list is replaced here rather than returned as a fresh local, so the
            // default-values methods later read whatever this call collected.
            list = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (var item in sp.Children)
            {
                // Only child StackPanels are examined; any other child of sp is skipped.
                if (item is StackPanel)
                {
                    var spTemp = (StackPanel)item;
                    // Collapsed or hidden rows are left out, so only columns the user can
                    // currently see end up in list.
                    if (spTemp.Visibility == Visibility.Visible)
                    {
                        // A row counts as a column only when its first child is a CustomLabel, and
                        // the column name is read from that child's Text. Other fields stay at
                        // their defaults because this path records names only.
                        if (spTemp.Children[0] is CustomLabel)
                        {
                            var colName = spTemp.Children[0] as TextBlock;
                            var d = new DevExpReportConfigurationData { ColumnName = colName.Text };
                            list.Add(d);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Dynamics the data grid layout saving process.
        /// </summary>
        /// <param name="dg">The dg.</param>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(DataGrid dg)
        {
            // Rebuilds the shared list from the grid's own columns. Only the column name and
            // current display position are recorded.
            list = new ObservableCollection<DevExpReportConfigurationData>();
            // x is the column's declared position in dg.Columns and is compared with where the
            // user now shows it.
            var x = 0;
            foreach (var var in dg.Columns)
            {
                // Columns of any other type are ignored, but x still advances for them because the
                // increment sits outside this test.
                var col = var as ReportDataGridTextColumnNew;
                if (col != null)
                {
                    // Only columns the user has moved are recorded. Example: columns A, B, C shown
                    // as A, C, B give A index 0 and display 0, which is skipped, then B index 1
                    // display 2 and C index 2 display 1, which are both kept with RNoPosition 2
                    // and 1.
                    if (col != null) if (col.DisplayIndex != x)
                    {
                        var d = new DevExpReportConfigurationData
                        {
                            ColumnName = col.DesignName.ToString(),
                            RNoPosition = col.DisplayIndex
                        };
                        list.Add(d);
                    }
                }
                x++;
            }
            return list;
        }

        /// <summary>
        /// Dynamics the report binding report data grid.
        /// </summary>
        /// <param name="dg">The dg.</param>
        /// <param name="xEliment">The x eliment.</param>
        private void DynamicReportBindingReportDataGridDefaultValues(DevExpress.Xpf.Grid.GridControl dg, XElement xEliment)
        {
            // Indexing [0] needs at least one menu item in the session list with the report's
            // MenuItemId; with no match the call throws before anything is bound.
            var fusilMenuList =
           LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId))
               .ToList()[0];
            // A positive BaseMenuItemId shows the group-by keys and values columns and the
            // conditions button, which are otherwise left as they are.
            if (fusilMenuList != null && fusilMenuList.BaseMenuItemId > 0)
            {
                dgtcKeys.Visibility = Visibility.Visible;
                dgtcValues.Visibility = Visibility.Visible;
                btnModifyConditions.Visibility = Visibility.Visible;
            }
            var str = string.Empty;
            // The request carries the report's MenuItemId and the logged-in user's role, so the
            // stored configuration is looked up per menu item and role.
            var xEle = new XElement("ReportConfiguration",
                                    new XElement("ReportConfigurationData", new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                                                 new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            str = dch.GetResultFromDataBase(SPName.GetDevexpressReportConfig.ToString(), xEle, TransType.Admin.ToString());
            // An empty or null result means no configuration is stored, and the outer else builds
            // the layout from xEliment instead.
            if (!string.IsNullOrEmpty(str))
            {
                var parentEle = XElement.Parse(str);
                // Role id 1 takes the stored ApplyAll flag as a number. Any other role always gets
                // ApplyAll set to 1 once the attribute is present.
                if (parentEle.Attribute("ApplyAll") != null)
                {
                    if (LoginUserSession._userRoleId == 1)
                    {
                        headerData.ApplyAll = Convert.ToInt32(parentEle.Attribute("ApplyAll").Value);
                    }
                    else
                        headerData.ApplyAll = 1;
                }

                var parentItem = parentEle.Element("StandardColumns");
                var tempEle = new XElement("StandardColumns");
                if (parentItem != null && parentItem.HasElements)
                {
                    // Sorting on IsHidden as 0/1 puts visible columns before hidden ones while
                    // keeping their original order within each group. The index below counts
                    // positions in this sorted order.
                    var orderByItem =
                        parentItem.Elements()
                                  .OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value))
                                  .ToList();
                    var index = -1;
                    foreach (var item in orderByItem)
                    {
                        index++;
                        // Each column must carry ColumnName and RNo attributes, or the reads below
                        // throw.
                        var colName = item.Attribute("ColumnName").Value;
                        var dataCol =
                            new ObservableCollection<DevExpReportConfigurationData>(list.Where(x => x.ColumnName == colName));
                        // When list holds entries for this column, the last one wins because every
                        // pass overwrites RNo. Otherwise the sorted index is used. Example: the
                        // fourth column after sorting with no entry in list gets RNo 3.
                        if (dataCol != null && dataCol.Count > 0)
                        {
                            foreach (var dt in dataCol)
                            {
                                // Setting the attribute value changes the parsed element itself.
                                // Adding it to tempEle afterwards carries the new RNo along.
                                item.Attribute("RNo").Value = Convert.ToString(dt.RNoPosition);
                            }
                        }
                        else item.Attribute("RNo").Value = Convert.ToString(index);
                        tempEle.Add(item);
                    }
                    // A stored FormulaColumn is kept in storedFormulaXEle so the save method can
                    // write it back, and the formula panel is shown with the existing formulas
                    // listed.
                    if (parentEle.Element("FormulaColumn") != null)
                    {
                        storedFormulaXEle = parentEle.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();
                    }
                    if (parentEle.Element("GroupByData")!=null)
                    {
                        // Every GroupByData element is scanned. When several exist, the keys and
                        // values lists end up with those found in the last one.
                        var eleArr = parentEle.Elements("GroupByData");
                        foreach (var item in eleArr)
                        {
                            foreach (var item1 in item.Elements())
                            {
                                if (item1.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(item1);
                                }
                                else if (item1.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(item1);
                                }
                            }
                        }
                    }
                    if (parentEle.Elements("Conditions")!=null)
                    {
                        // The conditions list is rebuilt from the stored XML and then gets one
                        // blank ReportConfigConditionsData appended.
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(parentEle);
                        conditionsList.Add(new ReportConfigConditionsData());
                    }
                    DynamicBindingReportDataGrid(tempEle);
                }
                else
                {
                    // Stored XML without usable StandardColumns falls back to the caller's default
                    // layout. The other sections of the stored result are not read on this path.
                    var standardCol = xEliment.Element("StandardColumns");
                    var orderByItem =
                        standardCol.Elements()
                                   .OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value))
                                   .ToList();
                    tempEle = new XElement("StandardColumns");
                    var index = -1;
                    foreach (var item in orderByItem)
                    {
                        index++;
                        var colName = item.Attribute("ColumnName").Value;
                        // Unlike the stored-config branch, entries whose RNoPosition is -1 are
                        // excluded here, so such columns take their sorted index as RNo.
                        var dataCol =
                            new ObservableCollection<DevExpReportConfigurationData>(
                                list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                        if (dataCol != null && dataCol.Count > 0)
                        {
                            foreach (var dt in dataCol)
                            {
                                item.Attribute("RNo").Value = Convert.ToString(dt.RNoPosition);
                            }
                        }
                        else item.Attribute("RNo").Value = Convert.ToString(index);
                        tempEle.Add(item);
                    }
                    DynamicBindingReportDataGrid(tempEle);
                }
            }
            else
            {
                // With no stored configuration at all, the default XML in xEliment supplies the
                // columns; xEliment must contain a StandardColumns element. Its RNo attributes are
                // rewritten in place.
                var standardCol = xEliment.Element("StandardColumns");
                var orderByItem =
                    standardCol.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                var tempEle = new XElement("StandardColumns");
                var index = -1;
                foreach (var item in orderByItem)
                {
                    index++;
                    var colName = item.Attribute("ColumnName").Value;
                    var dataCol =
                        new ObservableCollection<DevExpReportConfigurationData>(
                            list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                    if (dataCol != null && dataCol.Count > 0)
                    {
                        foreach (var dt in dataCol)
                        {
                            item.Attribute("RNo").Value = Convert.ToString(dt.RNoPosition);
                        }
                    }
                    else item.Attribute("RNo").Value = Convert.ToString(index);
                    tempEle.Add(item);
                }
                DynamicBindingReportDataGrid(tempEle);
            }
        }

        /// <summary>
        /// Dynamics the report binding report data grid.
        /// </summary>
        /// <param name="dg">The dg.</param>
        /// <param name="xEliment">The x eliment.</param>
        private void DynamicReportBindingReportDataGridDefaultValues(DataGrid dg, XElement xEliment)
        {
            // This overload repeats the DevExpress-grid version for a plain WPF DataGrid. Its one
            // difference is that the stored ApplyAll attribute is never read here.
            var fusilMenuList =
                LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId))
                    .ToList()[0];
            if (fusilMenuList != null && fusilMenuList.BaseMenuItemId > 0)
            {
                dgtcKeys.Visibility = Visibility.Visible;
                dgtcValues.Visibility = Visibility.Visible;
                btnModifyConditions.Visibility = Visibility.Visible;
            }
            var str = string.Empty;
            var xEle = new XElement("ReportConfiguration",
                new XElement("ReportConfigurationData", new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                    new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            str = dch.GetResultFromDataBase(SPName.GetDevexpressReportConfig.ToString(), xEle, TransType.Admin.ToString());
            if (!string.IsNullOrEmpty(str))
            {
                // The stored XML must parse as a single root element; malformed text throws here.
                var parentEle = XElement.Parse(str);
               
                var parentItem = parentEle.Element("StandardColumns");
                var tempEle = new XElement("StandardColumns");
                if (parentItem != null && parentItem.HasElements)
                {
                    // Visible columns are ordered before hidden ones before positions are
                    // assigned, as in the other overload.
                    var orderByItem =
                        parentItem.Elements()
                            .OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value))
                            .ToList();
                    var index = -1;
                    foreach (var item in orderByItem)
                    {
                        index++;
                        var colName = item.Attribute("ColumnName").Value;
                        var dataCol =
                            new ObservableCollection<DevExpReportConfigurationData>(list.Where(x => x.ColumnName == colName));
                        // The last matching entry in list decides RNo, and columns with no entry
                        // fall back to their sorted index.
                        if (dataCol != null && dataCol.Count > 0)
                        {
                            foreach (var dt in dataCol)
                            {
                                item.Attribute("RNo").Value = Convert.ToString(dt.RNoPosition);
                            }
                        }
                        else item.Attribute("RNo").Value = Convert.ToString(index);
                        tempEle.Add(item);
                    }
                    if (parentEle.Element("FormulaColumn") != null)
                    {
                        // Keeping the stored FormulaColumn lets the save method emit it again
                        // unchanged unless it is edited.
                        storedFormulaXEle = parentEle.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();
                    }
                    if (parentEle.Element("GroupByData")!=null)
                    {
                        var eleArr = parentEle.Elements("GroupByData");
                        foreach (var item in eleArr)
                        {
                            foreach (var item1 in item.Elements())
                            {
                                // Element names are compared as strings, so GroupByKeys and
                                // GroupByValues must match exactly, with no namespace.
                                if (item1.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(item1);
                                }
                                else if (item1.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(item1);
                                }
                            }
                        }
                    }
                    if (parentEle.Elements("Conditions")!=null)
                    {
                        // The conditions list is rebuilt from the stored XML and always ends with
                        // one blank condition entry.
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(parentEle);
                        conditionsList.Add(new ReportConfigConditionsData());
                    }
                    DynamicBindingReportDataGrid(tempEle);
                }
                else
                {
                    // The stored result had no StandardColumns children, so the default layout in
                    // xEliment is used instead.
                    var standardCol = xEliment.Element("StandardColumns");
                    var orderByItem =
                        standardCol.Elements()
                            .OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value))
                            .ToList();
                    tempEle = new XElement("StandardColumns");
                    var index = -1;
                    foreach (var item in orderByItem)
                    {
                        index++;
                        var colName = item.Attribute("ColumnName").Value;
                        // Entries with RNoPosition -1 are skipped, so the column's sorted index
                        // becomes its RNo.
                        var dataCol =
                            new ObservableCollection<DevExpReportConfigurationData>(
                                list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                        if (dataCol != null && dataCol.Count > 0)
                        {
                            foreach (var dt in dataCol)
                            {
                                item.Attribute("RNo").Value = Convert.ToString(dt.RNoPosition);
                            }
                        }
                        else item.Attribute("RNo").Value = Convert.ToString(index);
                        tempEle.Add(item);
                    }
                    DynamicBindingReportDataGrid(tempEle);
                }
            }
            else
            {
                // No stored configuration was returned, so the caller's default XML is used and
                // its RNo attributes are rewritten in place.
                var standardCol = xEliment.Element("StandardColumns");
                var orderByItem =
                    standardCol.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                var tempEle = new XElement("StandardColumns");
                var index = -1;
                foreach (var item in orderByItem)
                {
                    index++;
                    var colName = item.Attribute("ColumnName").Value;
                    var dataCol =
                        new ObservableCollection<DevExpReportConfigurationData>(
                            list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                    if (dataCol != null && dataCol.Count > 0)
                    {
                        foreach (var dt in dataCol)
                        {
                            item.Attribute("RNo").Value = Convert.ToString(dt.RNoPosition);
                        }
                    }
                    else item.Attribute("RNo").Value = Convert.ToString(index);
                    tempEle.Add(item);
                    
                }
                DynamicBindingReportDataGrid(tempEle);
            }
        }

        /// <summary>
        /// Dynamics the binding report data grid.
        /// </summary>
        /// <param name="xx">The xx.</param>
        private void DynamicBindingReportDataGrid(XElement xx)
        {
            // Turns each column element into a row for dgConfiguration. The attributes RNo,
            // DataType, ColumnName, Caption, Width, Binding and IsHidden are required; the rest
            // are read only when present.
            var finalCollection = new ObservableCollection<DevExpReportConfigurationData>();
            
            foreach (var item in xx.Elements())
            {
                var data = new DevExpReportConfigurationData();
                data.RNoPosition = Convert.ToInt32(item.Attribute("RNo").Value);
                data.DataType = item.Attribute("DataType").Value;
                data.ColumnName = item.Attribute("ColumnName").Value;
                // Captions are trimmed so stray spaces in the XML don't appear in the grid.
                data.Caption = item.Attribute("Caption").Value.Trim();
                data.Width = Convert.ToInt32(item.Attribute("Width").Value);
                data.BindingMember = item.Attribute("Binding").Value;
                // Flags are stored as integers: "0" becomes false and any other number true. A
                // non-numeric value throws.
                data.IsHidden = Convert.ToBoolean(Convert.ToInt32(item.Attribute("IsHidden").Value));
                data.PivotType = Convert.ToInt32(data.PivotType);
                if (item.Attribute("Total") != null)
                {
                    data.Total = Convert.ToBoolean(Convert.ToInt32(item.Attribute("Total").Value));
                }
                if (item.Attribute("TypeId") != null)
                {
                    data.TypeId = Convert.ToInt32(item.Attribute("TypeId").Value);
                }
                if (item.Attribute("GroupSum") != null)
                {
                    data.GroupSum = Convert.ToBoolean(Convert.ToInt32(item.Attribute("GroupSum").Value));
                }
                if (item.Attribute("GroupCount") != null)
                {
                    data.GroupCount = Convert.ToBoolean(Convert.ToInt32(item.Attribute("GroupCount").Value));
                }
                if (item.Attribute("TotalSum") != null)
                {
                    data.TotalSum = Convert.ToBoolean(Convert.ToInt32(item.Attribute("TotalSum").Value));
                }
                if (item.Attribute("TotalCount") != null)
                {
                    data.TotalCount = Convert.ToBoolean(Convert.ToInt32(item.Attribute("TotalCount").Value));
                }
                if (item.Attribute("PivotType") != null)
                {
                    data.PivotType = Convert.ToInt32(item.Attribute("PivotType").Value);
                }
                // A column is marked as a group-by key or value when its binding member appears in
                // the lists loaded from GroupByData. Empty lists leave both flags false.
                if (keysList.Count>0)
                {
                    if (keysList.Contains(data.BindingMember))
                    {
                        data.Keys = true;
                    }
                }
                if (valuesList.Count>0)
                {
                    if (valuesList.Contains(data.BindingMember))
                    {
                        data.Values = true;
                    }
                }
                // All child elements are kept on the row so they can be written back on save.
                // RowColor children are also appended to RowColorXElementList, which is not
                // cleared here.
                if (item.HasElements)
                {
                    data.ColorXElementList = item.Elements().ToList();
                    foreach (var colItem in item.Elements())
                    {
                        if (colItem.Name == "RowColor")
                        {
                            RowColorXElementList.Add(colItem);
                        }
                    }
                }
                finalCollection.Add(data);
            }
            // Clearing ItemsSource first detaches the old collection before the grid is given the
            // new one.
            dgConfiguration.ItemsSource = null;
            // Rows are ordered by the RNo values stamped earlier, so the positions taken from list
            // or the sorted index decide the grid order.
            bodyDataSource = new ObservableCollection<DevExpReportConfigurationData>(finalCollection.OrderBy(x => x.RNoPosition));
            dgConfiguration.ItemsSource = bodyDataSource;
        }
        #endregion
        /// <summary>
        /// Dynamics the get x element for report layout with list data source.
        /// </summary>
        public XElement DynamicGetXElementForReportLayoutWithListDataSource()
        {
            // The root records menu item, the selected user role from headerData and ApplyAll,
            // which the load path reads back as an attribute of the stored result.
            var xx = new XElement("ReportConfiguration",
                                  new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                                  new XAttribute("UserRoleId", headerData.UserRole.Id),
                                  new XAttribute("ApplyAll", headerData.ApplyAll)
                                  );
            var yy = new XElement("StandardColumns");
            var ind = 0;
            foreach (var item in bodyDataSource)
            {
                // For a menu item with a positive BaseMenuItemId, the group-by keys and values are
                // recomputed from the rows' current flags.
                var fusilMenuList =
                LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId))
                    .ToList()[0];
                if (fusilMenuList != null && fusilMenuList.BaseMenuItemId > 0)
                {
                    keysList = GetKeysList(bodyDataSource);
                    valuesList = GetValuesList(bodyDataSource);
                    var joinedList = new List<string>();
                    joinedList.AddRange(keysList);
                    joinedList.AddRange(valuesList);
                    // When any key or value is flagged, every column whose binding member is in
                    // neither list is hidden, so only group-by columns stay visible.
                    if (joinedList.Count>0)
                    {
                        if (!joinedList.Contains(item.BindingMember))
                        {
                            item.IsHidden = true;
                        }
                        if (joinedList.Contains(item.BindingMember)&&item.IsHidden)
                        {
                            if (!item.IsHidden) item.IsHidden = false;
                        }
                    }
                }
                if (ind < bodyDataSource.Count)
                {
                    // RNo is written as the row's position in bodyDataSource, not its old
                    // RNoPosition. Example: rows with RNoPosition 5, 7 and 9 in that order are
                    // saved as 0, 1 and 2.
                    var xItem = new XElement("Column",
                        new XAttribute("RNo", ind), new XAttribute("Binding", item.BindingMember),
                        new XAttribute("ColumnName", item.ColumnName), new XAttribute("Caption", item.Caption),
                        new XAttribute("DataType", item.DataType), new XAttribute("Width", Convert.ToInt32(item.Width)),
                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                        new XAttribute("Total", Convert.ToInt32(item.Total)),
                        new XAttribute("TypeId", item.TypeId),
                        new XAttribute("GroupSum", Convert.ToInt32(item.GroupSum)),
                        new XAttribute("GroupCount", Convert.ToInt32(item.GroupCount)),
                        new XAttribute("TotalSum", Convert.ToInt32(item.TotalSum)),
                        new XAttribute("TotalCount", Convert.ToInt32(item.TotalCount)),
                        new XAttribute("PivotType", Convert.ToInt32(item.PivotType))
                        );
                    // Child elements kept from loading, such as RowColor, are copied back under
                    // the column.
                    xItem.Add(item.ColorXElementList);
                    yy.Add(xItem);
                    ind++;
                }
            }
            // StandardColumns is only written when at least one row exists; an empty grid saves no
            // column section.
            if (yy.HasElements)
            {
                xx.Add(yy);
            }
            // Group-by keys and values are always passed on, even when empty, and
            // GetGroupByColXEle returns the element to continue with.
            xx = GetGroupByColXEle(keysList,valuesList,xx);
            // Conditions are written only when the list has entries. After loading it holds at
            // least the appended blank entry.
            if (conditionsList.Count>0)
            {
                xx = GetConditionsDataXEle(conditionsList, xx);
            }
            
            // The formula section is written only when one was loaded or set and it has child
            // elements.
            if (storedFormulaXEle!=null)
            {
                if (storedFormulaXEle.HasElements) xx.Add(storedFormulaXEle);
            }
            return xx;
        }
    }
}
