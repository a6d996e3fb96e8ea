/*
 * Loads a report's saved column layout for the current menu item and user role from a stored
 * procedure. It rebuilds that layout into the rows of the dgConfiguration grid, and later turns
 * the edited rows back into a ReportConfiguration XElement. On load, either overload of
 * DynamicReportBindingReportDataGridDefaultValues renumbers each column's RNo from the control's
 * `list`, fills keysList, valuesList, conditionsList and storedFormulaXEle, then hands the columns
 * to DynamicBindingReportDataGrid, which builds bodyDataSource. On save,
 * DynamicGetXElementForReportLayoutWithListDataSource reads bodyDataSource and those same fields,
 * so it relies on a load having populated them first.
 */
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpReportConfigNewUC.xaml
    /// </summary>
    public partial class DevExpReportConfigNewUC : UserControl
    {
        #region default configuration
        /// <summary>
        /// Gets the stored layout for headerData.Report.MenuItemId and the logged-in role. If a
        /// non-empty result carries StandardColumns, those columns are used along with the stored
        /// ApplyAll, formulas, group-by lists and conditions. If the result is empty, or has no
        /// StandardColumns children, only the columns of the supplied xEliment are used. Each path
        /// renumbers RNo and ends in DynamicBindingReportDataGrid.
        /// </summary>
        void DynamicReportBindingReportDataGridDefaultValues(GridControl dg, XElement xEliment)
        {

            // Takes the first session menu-item entry whose MenuItemId equals the report's. A
            // positive BaseMenuItemId makes the Keys and Values grid columns and the conditions
            // button visible; otherwise their visibility is left unchanged here.
            var landevelMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];

            if (landevelMenuItemData != null)
            {
                if (landevelMenuItemData.BaseMenuItemId > 0)
                {
                    dgtcKeys.Visibility = Visibility.Visible;
                    dgtcValues.Visibility = Visibility.Visible;
                    btnModifyConditions.Visibility = Visibility.Visible;
                }
            }

            string resultFromDB = string.Empty;

            // Request shape: a ReportConfiguration root holding one ReportConfigurationData
            // element, with MenuItemId and UserRoleId as attributes.
            XElement sendXEle = new XElement("ReportConfiguration", new XElement("ReportConfigurationData",
                new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                    new XAttribute("UserRoleId", LoginUserSession._userRoleId)));

            // A null or empty reply skips all stored settings and falls through to the outer else
            // branch, which uses xEliment.
            resultFromDB = dch.GetResultFromDataBase(LandevelEnums.SPName.gSPLandevelControlGetXElementForReportConfig.ToString(), sendXEle, LandevelEnums.TransType.ANC_GET.ToString());
            if (!string.IsNullOrEmpty(resultFromDB))
            {
                XElement returnXEle = XElement.Parse(resultFromDB);

                // Only role id 1 keeps the stored ApplyAll value. Any other role gets ApplyAll = 1
                // whenever the attribute is present. If the attribute is absent,
                // headerData.ApplyAll is left as it was.
                if (returnXEle.Attribute("ApplyAll") != null)
                {
                    if (LoginUserSession._userRoleId == 1)
                    {
                        headerData.ApplyAll = Convert.ToInt32(returnXEle.Attribute("ApplyAll").Value);
                    }
                    else headerData.ApplyAll = 1;
                }

                XElement standardColumnsXele = returnXEle.Element("StandardColumns");
                XElement standardColumnRebuiltXele = new XElement("StandardColumns");
                if (standardColumnsXele != null && standardColumnsXele.HasElements)
                {
                    // IsHidden is parsed as an integer, so visible columns (0) sort ahead of
                    // hidden ones (1). OrderBy is stable, so columns keep their XML order within
                    // each group. Example: A(1), B(0), C(0) becomes B, C, A.
                    List<XElement> standardColumns = standardColumnsXele.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    int index = -1;
                    foreach (var item in standardColumns)
                    {
                        // index is the column's position in the sorted list and serves as the
                        // fallback RNo.
                        index = index + 1;
                        string colName = item.Attribute("ColumnName").Value;
                        // Matches stored columns by ColumnName against the control's `list`. If
                        // several entries match, the loop leaves the last one's RNoPosition.
                        // Unlike the fallback branches, this query does not exclude RNoPosition
                        // -1. Example: sorted B, C, A, with `list` holding only C at 5, gives B=0,
                        // C=5, A=2.
                        var templist = new ObservableCollection<DevExpReportConfigurationData>((from x in list
                                                                                                where x.ColumnName == colName
                                                                                                select x));
                        if (templist != null && templist.Count > 0)
                        {
                            foreach (var dcol in templist)
                            {
                                item.Attribute("RNo").Value = Convert.ToString(dcol.RNoPosition);
                            }

                        }
                        else item.Attribute("RNo").Value = Convert.ToString(index);

                        // item already belongs to standardColumnsXele, so LINQ to XML adds a copy.
                        // The copy carries the RNo just written.
                        standardColumnRebuiltXele.Add(item);
                    }
                    #region store the formula fields to binding and visibility
                    if (returnXEle.Element("FormulaColumn") != null)
                    {
                        // Kept in a field so the save method can write the formulas back
                        // unchanged.
                        storedFormulaXEle = returnXEle.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();
                    }
                    #endregion
                    //Get group by keys and measures


                    if (returnXEle.Element("GroupByData") != null)
                    {
                        // Each GroupByKeys or GroupByValues child replaces keysList or valuesList
                        // outright. If several GroupByData elements exist, the last one processed
                        // wins.
                        foreach (var groupByCol in returnXEle.Elements("GroupByData"))
                        {
                            foreach (var item in groupByCol.Elements())
                            {
                                if (item.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(item);
                                }
                                else if (item.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(item);
                                }

                            }
                        }
                    }

                    #region load the stored conditions
                    if (returnXEle.Elements("Conditions") != null)
                    {
                        // Conditions are parsed from the whole reply. One blank
                        // ReportConfigConditionsData is then appended, so after this step the list
                        // always holds at least one entry.
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(returnXEle);
                        conditionsList.Add(new ReportConfigConditionsData());
                    }
                    #endregion
                    // Runs after the group-by lists are filled, because
                    // DynamicBindingReportDataGrid reads keysList and valuesList to set each row's
                    // Keys and Values flags.
                    DynamicBindingReportDataGrid(standardColumnRebuiltXele);

                }
                else
                {
                    // Stored reply without StandardColumns rows: the supplied xEliment is used
                    // instead. ApplyAll may already have been read above, but formulas, group-by
                    // lists and conditions are not loaded on this path.
                    XElement standardColumns = xEliment.Element("StandardColumns");
                    List<XElement> standardColumnList = standardColumns.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    XElement standardColumnRebuilt = new XElement("StandardColumns");
                    int index = -1;
                    foreach (var item in standardColumnList)
                    {
                        index = index + 1;
                        string colName = item.Attribute("ColumnName").Value;
                        // This path skips `list` entries whose RNoPosition is -1, so such columns
                        // fall back to their sorted index.
                        var templist = new ObservableCollection<DevExpReportConfigurationData>((from x in list
                                                                                                where x.ColumnName == colName && x.RNoPosition != -1
                                                                                                select x));
                        if (templist != null && templist.Count > 0)
                        {
                            foreach (var dcol in templist)
                            {
                                item.Attribute("RNo").Value = Convert.ToString(dcol.RNoPosition);
                            }

                        }
                        else item.Attribute("RNo").Value = Convert.ToString(index);

                        standardColumnRebuilt.Add(item);
                    }
                    DynamicBindingReportDataGrid(standardColumnRebuilt);
                }
            }
            else
            {
                // No reply from the database: same renumbering of xEliment's StandardColumns as
                // the branch above. The control's keysList, valuesList, conditionsList and
                // storedFormulaXEle are left as they were.
                XElement standardColumns = xEliment.Element("StandardColumns");
                List<XElement> standardColumnList = standardColumns.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                XElement standardColumnRebuilt = new XElement("StandardColumns");
                int index = -1;
                foreach (var item in standardColumnList)
                {
                    index = index + 1;
                    string colName = item.Attribute("ColumnName").Value;
                    var templist = new ObservableCollection<DevExpReportConfigurationData>((from x in list
                                                                                            where x.ColumnName == colName && x.RNoPosition != -1
                                                                                            select x));
                    if (templist != null && templist.Count > 0)
                    {
                        foreach (var dcol in templist)
                        {
                            item.Attribute("RNo").Value = Convert.ToString(dcol.RNoPosition);
                        }

                    }
                    else item.Attribute("RNo").Value = Convert.ToString(index);

                    standardColumnRebuilt.Add(item);
                }
                DynamicBindingReportDataGrid(standardColumnRebuilt);
            }


        }
        /// <summary>
        /// Overload for a plain WPF DataGrid. The steps match the GridControl version, except the
        /// stored ApplyAll attribute is never read, so headerData.ApplyAll is not changed here.
        /// </summary>
        void DynamicReportBindingReportDataGridDefaultValues(DataGrid dg, XElement xEliment)
        {

            var landevelMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];

            if (landevelMenuItemData != null)
            {
                if (landevelMenuItemData.BaseMenuItemId > 0)
                {
                    dgtcKeys.Visibility = Visibility.Visible;
                    dgtcValues.Visibility = Visibility.Visible;
                    btnModifyConditions.Visibility = Visibility.Visible;
                }
            }

            string resultFromDB = string.Empty;

            XElement sendXEle = new XElement("ReportConfiguration", new XElement("ReportConfigurationData",
                new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                    new XAttribute("UserRoleId", LoginUserSession._userRoleId)));

            resultFromDB = dch.GetResultFromDataBase(LandevelEnums.SPName.gSPLandevelControlGetXElementForReportConfig.ToString(), sendXEle, LandevelEnums.TransType.ANC_GET.ToString());
            if (!string.IsNullOrEmpty(resultFromDB))
            {
                XElement returnXEle = XElement.Parse(resultFromDB);

                // Same saved-layout path as the GridControl overload: sort by IsHidden, take RNo
                // from matching `list` entries, then load formulas, group-by lists and conditions.
                XElement standardColumnsXele = returnXEle.Element("StandardColumns");
                XElement standardColumnRebuiltXele = new XElement("StandardColumns");
                if (standardColumnsXele != null && standardColumnsXele.HasElements)
                {
                    List<XElement> standardColumns = standardColumnsXele.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    int index = -1;
                    foreach (var item in standardColumns)
                    {
                        index = index + 1;
                        string colName = item.Attribute("ColumnName").Value;
                        var templist = new ObservableCollection<DevExpReportConfigurationData>((from x in list
                                                                                                where x.ColumnName == colName
                                                                                                select x));
                        if (templist != null && templist.Count > 0)
                        {
                            foreach (var dcol in templist)
                            {
                                item.Attribute("RNo").Value = Convert.ToString(dcol.RNoPosition);
                            }

                        }
                        else item.Attribute("RNo").Value = Convert.ToString(index);

                        standardColumnRebuiltXele.Add(item);
                    }
                    #region store the formula fields to binding and visibility
                    if (returnXEle.Element("FormulaColumn") != null)
                    {
                        storedFormulaXEle = returnXEle.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();
                    }
                    #endregion
                    //Get group by keys and measures


                    if (returnXEle.Element("GroupByData") != null)
                    {
                        foreach (var groupByCol in returnXEle.Elements("GroupByData"))
                        {
                            foreach (var item in groupByCol.Elements())
                            {
                                if (item.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(item);
                                }
                                else if (item.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(item);
                                }

                            }
                        }
                    }

                    #region load the stored conditions
                    // Appends a blank condition row after the parsed ones, as in the other
                    // overload.
                    if (returnXEle.Elements("Conditions") != null)
                    {
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(returnXEle);
                        conditionsList.Add(new ReportConfigConditionsData());
                    }
                    #endregion
                    DynamicBindingReportDataGrid(standardColumnRebuiltXele);

                }
                else
                {
                    // Fallback to xEliment when the reply has no StandardColumns children.
                    XElement standardColumns = xEliment.Element("StandardColumns");
                    List<XElement> standardColumnList = standardColumns.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    XElement standardColumnRebuilt = new XElement("StandardColumns");
                    int index = -1;
                    foreach (var item in standardColumnList)
                    {
                        index = index + 1;
                        string colName = item.Attribute("ColumnName").Value;
                        var templist = new ObservableCollection<DevExpReportConfigurationData>((from x in list
                                                                                                where x.ColumnName == colName && x.RNoPosition != -1
                                                                                                select x));
                        if (templist != null && templist.Count > 0)
                        {
                            foreach (var dcol in templist)
                            {
                                item.Attribute("RNo").Value = Convert.ToString(dcol.RNoPosition);
                            }

                        }
                        else item.Attribute("RNo").Value = Convert.ToString(index);

                        standardColumnRebuilt.Add(item);
                    }
                    DynamicBindingReportDataGrid(standardColumnRebuilt);
                }
            }
            else
            {
                // No database reply: only the columns of xEliment are renumbered and bound.
                XElement standardColumns = xEliment.Element("StandardColumns");
                List<XElement> standardColumnList = standardColumns.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                XElement standardColumnRebuilt = new XElement("StandardColumns");
                int index = -1;
                foreach (var item in standardColumnList)
                {
                    index = index + 1;
                    string colName = item.Attribute("ColumnName").Value;
                    var templist = new ObservableCollection<DevExpReportConfigurationData>((from x in list
                                                                                            where x.ColumnName == colName && x.RNoPosition != -1
                                                                                            select x));
                    if (templist != null && templist.Count > 0)
                    {
                        foreach (var dcol in templist)
                        {
                            item.Attribute("RNo").Value = Convert.ToString(dcol.RNoPosition);
                        }

                    }
                    else item.Attribute("RNo").Value = Convert.ToString(index);

                    standardColumnRebuilt.Add(item);
                }
                DynamicBindingReportDataGrid(standardColumnRebuilt);
            }


        }
        #endregion

        /// <summary>
        /// Turns each Column element into a DevExpReportConfigurationData row. RNo, DataType,
        /// ColumnName, Caption, Width, Binding and IsHidden must exist, because their Value is read
        /// directly. Total, TypeId, the group and total flags, and PivotType are optional and keep
        /// the row's defaults when missing.
        /// </summary>
        private void DynamicBindingReportDataGrid(XElement xx)
        {
            ObservableCollection<DevExpReportConfigurationData> reportDataList = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (var item in xx.Elements())
            {
                DevExpReportConfigurationData standardColumnsFromDB = new DevExpReportConfigurationData();
                // RNo decides the final row order below, so a stored RNoPosition from `list` can
                // move a column away from its sorted position.
                standardColumnsFromDB.RNoPosition = Convert.ToInt32(item.Attribute("RNo").Value);
                standardColumnsFromDB.DataType = item.Attribute("DataType").Value;
                standardColumnsFromDB.ColumnName = item.Attribute("ColumnName").Value;
                // The caption is trimmed, so leading and trailing spaces in stored captions do not
                // reach the grid.
                standardColumnsFromDB.Caption = item.Attribute("Caption").Value.Trim();
                standardColumnsFromDB.Width = Convert.ToInt32(item.Attribute("Width").Value);
                standardColumnsFromDB.BindingMember = item.Attribute("Binding").Value;
                // The flag is stored as an integer. Zero means false and any other number means
                // true.
                standardColumnsFromDB.IsHidden = Convert.ToBoolean(Convert.ToInt32(item.Attribute("IsHidden").Value));
                standardColumnsFromDB.PivotType = Convert.ToInt32(standardColumnsFromDB.PivotType);
                if (item.Attribute("Total") != null)
                {
                    standardColumnsFromDB.Total = Convert.ToBoolean(Convert.ToInt32(item.Attribute("Total").Value));
                }
                if (item.Attribute("TypeId") != null)
                {
                    standardColumnsFromDB.TypeId = Convert.ToInt32(item.Attribute("TypeId").Value);
                }
                if (item.Attribute("GroupSum") != null)
                {
                    standardColumnsFromDB.GroupSum = Convert.ToBoolean(Convert.ToInt32(item.Attribute("GroupSum").Value));
                }
                if (item.Attribute("GroupCount") != null)
                {
                    standardColumnsFromDB.GroupCount = Convert.ToBoolean(Convert.ToInt32(item.Attribute("GroupCount").Value));
                }
                if (item.Attribute("TotalSum") != null)
                {
                    standardColumnsFromDB.TotalSum = Convert.ToBoolean(Convert.ToInt32(item.Attribute("TotalSum").Value));
                }
                if (item.Attribute("TotalCount") != null)
                {
                    standardColumnsFromDB.TotalCount = Convert.ToBoolean(Convert.ToInt32(item.Attribute("TotalCount").Value));
                }
                if (item.Attribute("PivotType") != null)
                {
                    standardColumnsFromDB.PivotType = Convert.ToInt32(item.Attribute("PivotType").Value);
                }
                // A row is flagged as a group-by key or value when its Binding name appears in the
                // loaded lists. The comparison is on BindingMember, not ColumnName.
                if (keysList.Count > 0)
                {
                    if (keysList.Contains(standardColumnsFromDB.BindingMember))
                    {
                        standardColumnsFromDB.Keys = true;
                    }
                }

                if (valuesList.Count > 0)
                {
                    if (valuesList.Contains(standardColumnsFromDB.BindingMember))
                    {
                        standardColumnsFromDB.Values = true;
                    }
                }

                // All child elements are kept on the row, so the save method can write them back
                // under the same Column. Children named RowColor are also gathered into the
                // control-wide RowColorXElementList.
                if(item.HasElements)
                {
                    standardColumnsFromDB.ColorXElementList = item.Elements().ToList();

                    foreach (var element in item.Elements())
                    {
                        if (element.Name == "RowColor")
                        {
                            RowColorXElementList.Add(element);
                        }
                    }
                }

                reportDataList.Add(standardColumnsFromDB);
            }
            // The source is cleared before the new collection is assigned. The new collection is
            // sorted by RNoPosition, and OrderBy is stable. Example: RNo values 0, 5, 2 show as B,
            // A, C, and two columns with equal RNo keep their XML order.
            dgConfiguration.ItemsSource = null;
            bodyDataSource = new ObservableCollection<DevExpReportConfigurationData>(reportDataList.OrderBy(x => x.RNoPosition));
            dgConfiguration.ItemsSource = bodyDataSource;
        }

        /// <summary>
        /// Builds the XML the layout is saved with. Rows are written in their current
        /// bodyDataSource order, followed by the group-by element, the conditions and the stored
        /// formulas. For a derived menu item, the rows' hidden flags are first adjusted to match
        /// the chosen keys and values.
        /// </summary>
        public XElement DynamicGetXElementForReportLayoutWithListDataSource()
        {
            // Root attributes come from headerData. The role is headerData.UserRole.Id, not the
            // session role used when loading.
            XElement SendXMLForReportConfiguration = new XElement("ReportConfiguration",
                new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                new XAttribute("UserRoleId", headerData.UserRole.Id),
                new XAttribute("ApplyAll", headerData.ApplyAll));

            XElement standardColumns = new XElement("StandardColumns");
            int i = 0;

            foreach (var item in bodyDataSource)
            {

                // When the menu item has a positive BaseMenuItemId, keysList and valuesList are
                // rebuilt from the rows' Keys and Values checkboxes. This replaces whatever was
                // loaded.
                var landevelMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];

                if (landevelMenuItemData != null)
                {
                    if (landevelMenuItemData.BaseMenuItemId > 0)
                    {
                        //binding to keys list
                        keysList = GetKeysList(bodyDataSource);
                        //binding to values list
                        valuesList = GetValuesList(bodyDataSource);
                        //columns outside the keys and values must be hidden
                        List<string> columnsList = new List<string>();
                        columnsList.AddRange(keysList);
                        columnsList.AddRange(valuesList);
                        // If at least one key or value is chosen, each row whose BindingMember is
                        // in neither list gets IsHidden = true on the bound row itself. The grid
                        // data therefore changes too. With nothing chosen, IsHidden stays as the
                        // user set it.
                        if (columnsList.Count > 0)
                        {
                            if (!columnsList.Contains(item.BindingMember))
                            {
                                item.IsHidden = true;
                            }
                        }
                    }
                }
                if (i < bodyDataSource.Count)
                {
                    // RNo is written as the running index i, so the saved order is the row order
                    // in bodyDataSource, not the row's RNoPosition. Booleans are written as 0 or
                    // 1, which is the form DynamicBindingReportDataGrid parses back. Example:
                    // three rows give RNo 0, 1, 2.
                    XElement col = new XElement("Column",
                        new XAttribute("RNo", i),
                        new XAttribute("Binding", item.BindingMember),
                        new XAttribute("ColumnName", item.ColumnName),
                        new XAttribute("Caption", item.Caption),
                        new XAttribute("DataType", item.DataType),
                        new XAttribute("Width", Convert.ToInt32(item.Width)),
                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                        new XAttribute("Total", Convert.ToInt32(item.Total)),
                        new XAttribute("TypeId", item.TypeId),
                        new XAttribute("GroupSum", Convert.ToInt32(item.GroupSum)),
                        new XAttribute("GroupCount", Convert.ToInt32(item.GroupCount)),
                        new XAttribute("TotalSum", Convert.ToInt32(item.TotalSum)),
                        new XAttribute("TotalCount", Convert.ToInt32(item.TotalCount)),
                        new XAttribute("PivotType", Convert.ToInt32(item.PivotType)));

                    // Re-adds the child elements kept at load time, such as RowColor, under the
                    // new Column. Rows with no kept children add nothing.
                    col.Add(item.ColorXElementList);

                    standardColumns.Add(col);


                    i++;
                }
            }
            // An empty grid leaves out the StandardColumns element entirely. Loading such a reply
            // then takes the xEliment fallback.
            if (standardColumns.HasElements)
            {
                SendXMLForReportConfiguration.Add(standardColumns);
            }
            // get group by columns
            SendXMLForReportConfiguration = GetGroupByColXEle(keysList, valuesList, SendXMLForReportConfiguration);

            // After a load that read conditions, the count is at least one, because the loader
            // appends a blank entry.
            if (conditionsList.Count > 0)
            {
                SendXMLForReportConfiguration = GetConditionsDataXEle(conditionsList, SendXMLForReportConfiguration);
            }

            // Formulas are written only if a stored FormulaColumn was loaded and still has
            // children.
            if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                SendXMLForReportConfiguration.Add(storedFormulaXEle);

            return SendXMLForReportConfiguration;
        }

        /// <summary>
        /// Collects the BindingMember of every row whose Keys flag is true, in grid order.
        /// Duplicates are kept, and an empty list means no keys.
        /// </summary>
        List<string> GetKeysList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            List<string> KeysList = new List<string>();
            foreach (var item in list)
            {
                if (item.Keys == true)
                {
                    KeysList.Add(item.BindingMember);
                }
            }
            return KeysList;
        }
        /// <summary>
        /// Same as GetKeysList, but for rows whose Values flag is true. The save method checks its
        /// result together with the keys list when deciding which columns to hide.
        /// </summary>
        List<string> GetValuesList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            List<string> ValuesList = new List<string>();
            foreach (var item in list)
            {
                if (item.Values == true)
                {
                    ValuesList.Add(item.BindingMember);
                }
            }
            return ValuesList;
        }
    }
}
