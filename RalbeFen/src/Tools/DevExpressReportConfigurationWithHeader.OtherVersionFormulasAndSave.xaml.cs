/*
 * This code manages formula columns and saves the configuration of a WPF report-configuration
 * window. Each of five formula panels has a remove handler that deletes its formula from
 * storedFormulaXEle and its row from bodyDataSource, then rebinds dgConfiguration.
 * GetXElementForNewReportGeneration assembles the saved XML from the header, the rows of
 * bodyDataSource, the group-by keys and values, the conditions and the stored formulas. The two
 * DynamicDataGridLayoutSavingProcess overloads replace the shared list field with the columns
 * whose on-screen position differs from their collection position.
 * XElementBindingwithDynamicReportDataGrid reads that list to renumber RNo before rebinding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

using TalleTor;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpressReportConfigurationWithHeader.xaml
    /// </summary>
    public partial class DevExpressReportConfigurationWithHeader 
    {       
        #region Functions
        /// <summary>
        /// Uses the column name shown in lblFormula2 as the key. It removes every formula element
        /// with that ColumnName from storedFormulaXEle, and the first bodyDataSource row with that
        /// ColumnName. If no body row matches, indexing [0] on the empty ToList result throws.
        /// Nothing happens at all while storedFormulaXEle is null.
        /// </summary>
        private void btnF2Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string clmName = lblFormula2.Content.ToString();

                foreach (XElement xTempElement in storedFormulaXEle.Elements())
                {
                    if (xTempElement.Attribute("ColumnName").Value == clmName)
                    {
                        storedFormulaXEle.Elements().Where
                            (x => x.Attribute("ColumnName").Value.Equals(clmName)).Remove();

                        bodyDataSource.Remove(bodyDataSource.Where
                            (x => x.ColumnName.Equals(clmName)).ToList()[0]);

                        // Setting ItemsSource to null and then back makes the grid rebind to the
                        // changed bodyDataSource.
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                // The panel is hidden and its inputs cleared even when no stored formula matched
                // the label, as long as storedFormulaXEle exists.
                wpFormula2.Visibility = Visibility.Collapsed;
                txtFormula2.Text = string.Empty;
                comboType2.Text = string.Empty;
                txtFormulaCaption2.Text = string.Empty;
            }
        }
        /// <summary>
        /// Does the same as the second-slot handler, for slot 3: it uses lblFormula3 as the key and
        /// resets wpFormula3 with its text and combo boxes.
        /// </summary>
        private void btnF3Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string clmName = lblFormula3.Content.ToString();

                foreach (XElement xTempElement in storedFormulaXEle.Elements())
                {
                    if (xTempElement.Attribute("ColumnName").Value == clmName)
                    {
                        storedFormulaXEle.Elements().Where
                            (x => x.Attribute("ColumnName").Value.Equals(clmName)).Remove();

                        bodyDataSource.Remove(bodyDataSource.Where
                            (x => x.ColumnName.Equals(clmName)).ToList()[0]);

                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula3.Visibility = Visibility.Collapsed;
                txtFormula3.Text = string.Empty;
                comboType3.Text = string.Empty;
                txtFormulaCaption3.Text = string.Empty;
            }
        }
        /// <summary>
        /// Does the same as the second-slot handler, for slot 4, keyed by lblFormula4.
        /// </summary>
        private void btnF4Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string clmName = lblFormula4.Content.ToString();

                foreach (XElement xTempElement in storedFormulaXEle.Elements())
                {
                    if (xTempElement.Attribute("ColumnName").Value == clmName)
                    {
                        storedFormulaXEle.Elements().Where
                            (x => x.Attribute("ColumnName").Value.Equals(clmName)).Remove();

                        bodyDataSource.Remove(bodyDataSource.Where
                            (x => x.ColumnName.Equals(clmName)).ToList()[0]);

                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula4.Visibility = Visibility.Collapsed;
                txtFormula4.Text = string.Empty;
                comboType4.Text = string.Empty;
                txtFormulaCaption4.Text = string.Empty;
            }
        }
        /// <summary>
        /// Does the same as the second-slot handler, for slot 5, keyed by lblFormula5.
        /// </summary>
        private void btnF5Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string clmName = lblFormula5.Content.ToString();

                foreach (XElement xTempElement in storedFormulaXEle.Elements())
                {
                    if (xTempElement.Attribute("ColumnName").Value == clmName)
                    {
                        storedFormulaXEle.Elements().Where
                            (x => x.Attribute("ColumnName").Value.Equals(clmName)).Remove();

                        bodyDataSource.Remove(bodyDataSource.Where
                            (x => x.ColumnName.Equals(clmName)).ToList()[0]);

                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula5.Visibility = Visibility.Collapsed;
                txtFormula5.Text = string.Empty;
                comboType5.Text = string.Empty;
                txtFormulaCaption5.Text = string.Empty;
            }
        }
        /// <summary>
        /// Does the same as the second-slot handler, for slot 1, keyed by lblFormula1.
        /// </summary>
        private void btnF1Remove1_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string clmName = lblFormula1.Content.ToString();

                foreach (XElement xTempElement in storedFormulaXEle.Elements())
                {
                    if (xTempElement.Attribute("ColumnName").Value == clmName)
                    {
                        storedFormulaXEle.Elements().Where
                            (x => x.Attribute("ColumnName").Value.Equals(clmName)).Remove();

                        bodyDataSource.Remove(bodyDataSource.Where
                            (x => x.ColumnName.Equals(clmName)).ToList()[0]);

                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula1.Visibility = Visibility.Collapsed;
                txtFormula1.Text = string.Empty;
                comboType1.Text = string.Empty;
                txtFormulaCaption1.Text = string.Empty;
            }
        }
        /// <summary>
        /// Resets only the UI of all five formula panels. storedFormulaXEle and bodyDataSource are
        /// left unchanged, so the formulas themselves are not removed.
        /// </summary>
        private void ClearExistingFormulaColumns()
        {
            wpFormula1.Visibility = Visibility.Collapsed;
            txtFormula1.Text = string.Empty;
            comboType1.Text = string.Empty;
            txtFormulaCaption1.Text = string.Empty;

            wpFormula2.Visibility = Visibility.Collapsed;
            txtFormula2.Text = string.Empty;
            comboType2.Text = string.Empty;
            txtFormulaCaption2.Text = string.Empty;

            wpFormula3.Visibility = Visibility.Collapsed;
            txtFormula3.Text = string.Empty;
            comboType3.Text = string.Empty;
            txtFormulaCaption3.Text = string.Empty;

            wpFormula4.Visibility = Visibility.Collapsed;
            txtFormula4.Text = string.Empty;
            comboType4.Text = string.Empty;
            txtFormulaCaption4.Text = string.Empty;

            wpFormula5.Visibility = Visibility.Collapsed;
            txtFormula5.Text = string.Empty;
            comboType5.Text = string.Empty;
            txtFormulaCaption5.Text = string.Empty;
        }
        /// <summary>
        /// Wraps a single MenuData element in a Menu root. positionId fills BaseMenuItemId, TransId
        /// and PositionId alike. For example, positionId 12, menuName "Sales" and parent 3 give
        /// BaseMenuItemId="12" TransId="12" UserMenuItemName="Sales" PositionId="12"
        /// MenuItemParentId="3", with the current role id and an empty DefaultVoucherSeries.
        /// </summary>
        private XElement GetXElementForSave(int positionId, string menuName, int menuItemParentId)
        {
            XElement MenuItemXele = new XElement("Menu",
                    new XElement("MenuData",
                        new XAttribute("BaseMenuItemId", positionId),
                        new XAttribute("TransId", positionId),
                        new XAttribute("UserMenuItemName", menuName),
                        new XAttribute("PositionId", positionId),
                        new XAttribute("UserRoleId", headerData.UserRole.Id),
                        new XAttribute("DefaultVoucherSeries", string.Empty),
                        new XAttribute("MenuItemParentId", menuItemParentId)
                    )
                   );

            return MenuItemXele;
        }
        /// <summary>
        /// Builds the ReportConfiguration root with these children in order: the header (if it has
        /// any content), StandardColumns, GroupByData, Conditions, then the stored formula element.
        /// Each child is added only when it has elements of its own. The method also changes the
        /// IsHidden flag on bodyDataSource items as a side effect.
        /// </summary>
        public XElement GetXElementForNewReportGeneration(int configMenuItemId, List<string> keysList, List<string> valuesList, ObservableCollection<ReportConfigConditionsData> conditionsDataList)
        {
            // Keys and values are merged into one lookup. A column counts as used if it appears in
            // either list.
            List<string> keyValueList = new List<string>();
            keyValueList.AddRange(keysList);
            keyValueList.AddRange(valuesList);

            XElement reportConfigurationXEle = new XElement("ReportConfiguration",
                        new XAttribute("MenuItemId", configMenuItemId),
                        new XAttribute("UserRoleId", headerData.UserRole.Id),
                        new XAttribute("ApplyAll", headerData.ApplyAll));

            XElement stdColumnsXEle = new XElement("StandardColumns");

            //Header
            XElement xEleHeaderData = GetXElementForHeader();
            if (xEleHeaderData.HasElements)
            {
                reportConfigurationXEle.Add(xEleHeaderData);
            }

            int i = 0;
            foreach (DevExpReportConfigurationData item in bodyDataSource)
            {
                // Applies only when at least one key or value was given. Every body column whose
                // BindingMember is in neither list is marked hidden on the item itself, so the
                // flag stays after the save. For example, keys ["Branch"] and values ["Amount"]
                // make a "Qty" column hidden. Columns already hidden are never unhidden here.
                if (keyValueList.Count > 0)
                {
                    if (!keyValueList.Contains(item.BindingMember))
                    {
                        item.IsHidden = true;
                    }
                }

                if (i < bodyDataSource.Count)
                {
                    // RNo is the zero-based position of the row in bodyDataSource. Boolean flags
                    // are written as 0 or 1 through Convert.ToInt32, and Width is converted to an
                    // integer.
                    XElement dataItemsXele = new XElement("Column",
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
                        new XAttribute("PivotType", Convert.ToInt32(item.PivotType))
                    );

                    stdColumnsXEle.Add(dataItemsXele);
                }
                i++;

            }

            if (stdColumnsXEle.HasElements)
            {
                reportConfigurationXEle.Add(stdColumnsXEle);
            }

            //GroupBy
            reportConfigurationXEle = GetGroupByColXEle(keysList, valuesList, reportConfigurationXEle);

            //Savingin ConditionsData 
            reportConfigurationXEle = GetConditionsDataXEle(conditionsDataList, reportConfigurationXEle);

            // The stored formulas are appended as the same XElement instance. It is included only
            // when it holds at least one formula.
            if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                reportConfigurationXEle.Add(storedFormulaXEle);

            return reportConfigurationXEle;
        }
        /// <summary>
        /// Adds a GroupByData element to dataXEle and returns that same element. GroupByData holds
        /// a GroupByKeys list and/or a GroupByValues list, one ColumnName entry per string. A null
        /// or empty list adds no section for it. If both lists are null or empty, dataXEle is
        /// returned with nothing added.
        /// </summary>
        private XElement GetGroupByColXEle(List<string> groupColList, List<string> numericColList, XElement dataXEle)
        {
            XElement xEleGroupByXEle = new XElement("GroupByData");

            if (groupColList != null && groupColList.Count > 0)
            {
                XElement xEleGroupByKeys = new XElement("GroupByKeys");
                foreach (string item in groupColList)
                {
                    XElement keyDataXEle = new XElement("GroupByKeysData",
                        new XAttribute("ColumnName", item));

                    xEleGroupByKeys.Add(keyDataXEle);
                }

                xEleGroupByXEle.Add(xEleGroupByKeys);
            }

            if (numericColList != null && numericColList.Count > 0)
            {
                XElement xEleGroupByVals = new XElement("GroupByValues");
                foreach (string item in numericColList)
                {
                    XElement valuesDataXEle = new XElement("GroupByValuesData",
                        new XAttribute("ColumnName", item));

                    xEleGroupByVals.Add(valuesDataXEle);
                }

                xEleGroupByXEle.Add(xEleGroupByVals);
            }

            if (xEleGroupByXEle.HasElements)
            {
                dataXEle.Add(xEleGroupByXEle);
            }

            return dataXEle;
        }
        /// <summary>
        /// Writes conditions in one of two formats. With more than one row, i counts from 1 and a
        /// row is written only while i is below Count, so the last row is never written. For
        /// example, three rows produce ConditionsData for rows 1 and 2, with RNo 1 and 2. With
        /// exactly one row, a single NewConditionFormat entry is written instead. The list must
        /// contain at least one row, because the else branch reads index 0.
        /// </summary>
        private XElement GetConditionsDataXEle(ObservableCollection<ReportConfigConditionsData> conditionsDataList, XElement dataXEle)
        {
            XElement consListXEle = new XElement("Conditions");

            int i = 0;

            if (conditionsDataList.Count > 1)
            {
                foreach (ReportConfigConditionsData item in conditionsDataList)
                {
                    i++;

                    if (i < conditionsDataList.Count)
                    {
                        XElement conditionsDataXEle = new XElement("ConditionsData",
                            new XAttribute("RNo", i),
                            new XAttribute("BindingMember", item.BindingMember),
                            new XAttribute("Criteria", item.Criteria),
                            new XAttribute("Value", item.Value));

                        consListXEle.Add(conditionsDataXEle);
                    }
                }
            }
            else
            {
                // In the single-row format, Value is saved as ConditionFormula and BindingMember
                // as Condition. Both must be non-empty, or no Conditions element is added.
                if (!string.IsNullOrEmpty(conditionsDataList[0].Value) && !string.IsNullOrEmpty(conditionsDataList[0].BindingMember))
                {
                    XElement conditionsDataXEle = new XElement("ConditionsData",
                        new XAttribute("NewConditionFormat", "True"),
                        new XAttribute("ConditionFormula", conditionsDataList[0].Value),
                        new XAttribute("Condition", conditionsDataList[0].BindingMember));

                    consListXEle.Add(conditionsDataXEle);
                }
            }

            if (consListXEle.HasElements)
            {
                dataXEle.Add(consListXEle);
            }

            return dataXEle;
        }
        #endregion

        #region Events
        /// <summary>
        /// Disables a row's checkbox when the column's DataType is Text or Date. When DataType is
        /// empty, it falls back to disabling the checkbox if IsNumericCol is false. Any other
        /// DataType leaves the checkbox enabled.
        /// </summary>
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            DevExpReportConfigurationData dt = chbx.DataContext as DevExpReportConfigurationData;

            if (dt != null)
            {
                if (!string.IsNullOrEmpty(dt.DataType))
                {
                    if (dt.DataType == "Text" || dt.DataType == "Date")
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
                else
                {
                    if (!dt.IsNumericCol)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }
        }
        #endregion

        private void btnModifyConditions_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Both data sources are cleared first. The grid's current column order is then captured
        /// into list before the default values are bound from xele.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedDynamicReport(int reportId, long userRoleId, GridControl dg, XElement xele)
        {
            bodyDataSource.Clear();
            headerDataSource.Clear();

            DynamicDataGridLayoutSavingProcess(dg);
            DynamicReportBindingReportDataGridDefaultValues(dg, xele);
        }


        //Binding Dynamic report when User View Report
        private void XElementBindingwithDynamicReportDataGrid(XElement xEliment)
        {
            // Expects a StandardColumns child and reads its column elements, sorted by IsHidden.
            // Visible columns (0) come before hidden ones (1), and OrderBy is stable, so the saved
            // order is kept within each group. Each RNo is then set, either from the matching
            // captured grid position or from the sequential index. For example, A(0), B(1), C(0)
            // become A, C, B at positions 0, 1, 2. If list holds C with RNoPosition 5, C gets RNo
            // 5.
            XElement StandardColumnsEle = xEliment.Element("StandardColumns");

            List<XElement> xeleListTemp =
                    StandardColumnsEle.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();

            XElement brandNeworderedXEles = new XElement("StandardColumns");
            int position = -1;
            foreach (XElement xeleTemp in xeleListTemp)
            {
                position++;
                string colName = xeleTemp.Attribute("ColumnName").Value;

                // Matches on the column caption captured from the grid and skips entries whose
                // RNoPosition is -1. If several entries match, the last one's position wins.
                ObservableCollection<DevExpReportConfigurationData> dataList = new
                        ObservableCollection<DevExpReportConfigurationData>
                            (list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                if (dataList != null && dataList.Count > 0)
                {
                    foreach (DevExpReportConfigurationData currentVal in dataList)
                    {
                        xeleTemp.Attribute("RNo").Value = Convert.ToString(currentVal.RNoPosition);
                    }
                }
                else
                    xeleTemp.Attribute("RNo").Value = Convert.ToString(position);

                // RNo is changed on the original element before it is added here. Because the
                // element already has a parent, LINQ to XML adds a copy, so the source
                // StandardColumns also carries the new RNo values.
                brandNeworderedXEles.Add(xeleTemp);
            }
            DynamicBindingReportDataGrid(brandNeworderedXEles);
        }

        //Dynamic DataGrid Stored/Edited XElement Values Storing for Save
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(GridControl dg)
        {
            // Replaces the shared list on each call. A column is recorded only when its
            // VisibleIndex differs from its position in dg.Columns. For example, VisibleIndex
            // values 0, 2, 1 yield entries for the second and third columns, with RNoPosition 2
            // and 1.
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int index = 0;

            foreach (GridColumn columns in dg.Columns)
            {
                if (columns != null && columns.VisibleIndex != index)
                {
                    DevExpReportConfigurationData item = new DevExpReportConfigurationData();

                    System.Windows.Data.Binding binding = columns.Binding as System.Windows.Data.Binding;
                    if (binding != null)
                    {
                        // BindingMember is set from the third dot-separated segment of the binding
                        // path, so "a.b.Amount" gives "Amount". Paths with fewer than three
                        // segments leave it unset.
                        string[] newstr = binding.Path.Path.Split('.');
                        if (newstr != null && newstr.Count() > 2)
                            item.BindingMember = newstr[2];
                    }

                    // The column-chooser caption becomes ColumnName.
                    // XElementBindingwithDynamicReportDataGrid matches this value against the
                    // saved ColumnName attribute.
                    item.ColumnName = columns.ActualColumnChooserHeaderCaption.ToString();
                    item.RNoPosition = columns.VisibleIndex;

                    list.Add(item);
                }
                index++;
            }

            return list;
        }
        /// <summary>
        /// Works like the GridControl overload, but only ReportDataGridTextColumnNew columns can be
        /// recorded. It compares DisplayIndex to the position, and the position counter still
        /// advances for every other column type. ColumnName comes from DesignName, and
        /// BindingMember is not set.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(System.Windows.Controls.DataGrid dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int index = 0;

            foreach (System.Windows.Controls.DataGridColumn columns in dg.Columns)
            {
                ReportDataGridTextColumnNew textColumn = columns as ReportDataGridTextColumnNew;
                if (textColumn != null)
                {
                    if (textColumn != null && textColumn.DisplayIndex != index)
                    {
                        DevExpReportConfigurationData item = new DevExpReportConfigurationData();

                        item.ColumnName = textColumn.DesignName.ToString();
                        item.RNoPosition = textColumn.DisplayIndex;

                        list.Add(item);
                    }
                }
                index++;
            }

            return list;
        }

    }
}
