/*
 * Code-behind for a WPF report-configuration control that handles up to five formula columns and
 * writes the column setup out as XML. Formula definitions are kept in the shared storedFormulaXEle
 * element. ColumnNameForLable picks the next unused formula slot, ExistingFormulasBinding shows
 * stored formulas as read-only rows, and each remove handler deletes one formula from both that
 * XML and the grid's bodyDataSource. GetXElementForNewReportGeneration builds the saved
 * ReportConfiguration from bodyDataSource, the group-by lists, the conditions and the formula
 * element. The dynamic-report methods record a grid's reordered column positions in the list
 * field, so that XElementBindingwithDynamicReportDataGrid can rewrite RNo values before rebinding.
 */
#pragma warning disable 1591

namespace RalbeFen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using System.Xml.Linq;
    using System.Collections.ObjectModel;

    using PrivoLia;
    using TalleTor.DataModel;
    using GarlaRex;
    using DevExpress.Xpf.Grid;
    using System.Data;
    /// <summary>
    /// Interaction logic for DevExpConfigurationUC.xaml
    /// </summary>
    public partial class DevExpConfigurationUC : UserControl
    {
        /// <summary>
        /// Returns whether another formula column can still be added, and puts the first free
        /// formula name on lblFormulaAdd. Names are tried in FormulaColumnList order, and the loop
        /// stops at the first name with no stored element. For example, if Formula1 and Formula2
        /// are stored, the label becomes Formula3, colCount stops at 2 and the result is true. Only
        /// when all five names are stored does colCount reach 5, which returns false and leaves the
        /// label unchanged.
        /// </summary>
        private bool ColumnNameForLable()
        {
            bool result;
            if (storedFormulaXEle != null)
            {
                int colCount = 0;
                foreach (string colName in FormulaColumnList())
                {
                    // Each stored child must carry a ColumnName attribute, because .Value is read
                    // directly.
                    List<XElement> xEliment = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).ToList();
                    if (xEliment == null || xEliment.Count == 0)
                    {
                        lblFormulaAdd.Content = colName;
                        break;
                    }
                    else
                    {
                        colCount++;
                    }
                }
                // colCount counts only the names passed before the break, so it equals 5 only when
                // no free slot was found.
                if (colCount == 5)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                // With no stored formula element yet, the first slot is always free.
                lblFormulaAdd.Content = "Formula1";
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Gives the fixed set of five formula column names. Their order decides which free name
        /// ColumnNameForLable offers first.
        /// </summary>
        private List<string> FormulaColumnList()
        {
            List<String> columnsList = new List<String>();
            columnsList.Add("Formula1");
            columnsList.Add("Formula2");
            columnsList.Add("Formula3");
            columnsList.Add("Formula4");
            columnsList.Add("Formula5");
            return columnsList;
        }
        /// <summary>
        /// Shows each stored formula in its own row, read-only. All five rows are cleared first so
        /// that slots removed since the last call do not stay visible. Each stored element must
        /// carry ColumnName, ColumnType, Formula and Caption attributes. An element whose
        /// ColumnName is not one of the five formula names is skipped, although the details panel
        /// is still made visible for it.
        /// </summary>
        private void ExistingFormulasBinding()
        {
            if (storedFormulaXEle != null)
            {
                ClearExistingFormulaColumns();

                foreach (XElement xEle in storedFormulaXEle.Elements())
                {
                    // The details panel is shown only when at least one stored element exists, so
                    // an empty formula element leaves it in its current state.
                    spFormulaDetials.Visibility = Visibility.Visible;
                    if (xEle.Attribute("ColumnName").Value == "Formula1")
                    {
                        wpFormula1.Visibility = Visibility.Visible;
                        // Stored formulas are shown disabled: they can only be removed, not edited
                        // in place.
                        txtFormula1.IsEnabled = false;
                        txtFormulaCaption1.IsEnabled = false;
                        comboType1.IsEnabled = false;
                        comboType1.Text = xEle.Attribute("ColumnType").Value;
                        txtFormula1.Text = xEle.Attribute("Formula").Value;
                        txtFormulaCaption1.Text = xEle.Attribute("Caption").Value;
                    }
                    else if (xEle.Attribute("ColumnName").Value == "Formula2")
                    {
                        wpFormula2.Visibility = Visibility.Visible;
                        txtFormula2.IsEnabled = false;
                        txtFormulaCaption2.IsEnabled = false;
                        comboType2.IsEnabled = false;
                        txtFormula2.Text = xEle.Attribute("Formula").Value;
                        comboType2.Text = xEle.Attribute("ColumnType").Value;
                        txtFormulaCaption2.Text = xEle.Attribute("Caption").Value;
                    }
                    else if (xEle.Attribute("ColumnName").Value == "Formula3")
                    {
                        wpFormula3.Visibility = Visibility.Visible;
                        txtFormula3.IsEnabled = false;
                        comboType3.IsEnabled = false;
                        txtFormulaCaption3.IsEnabled = false;
                        txtFormula3.Text = xEle.Attribute("Formula").Value;
                        comboType3.Text = xEle.Attribute("ColumnType").Value;
                        txtFormulaCaption3.Text = xEle.Attribute("Caption").Value;
                    }
                    else if (xEle.Attribute("ColumnName").Value == "Formula4")
                    {
                        wpFormula4.Visibility = Visibility.Visible;
                        txtFormula4.IsEnabled = false;
                        comboType4.IsEnabled = false;
                        txtFormulaCaption4.IsEnabled = false;
                        txtFormula4.Text = xEle.Attribute("Formula").Value;
                        comboType4.Text = xEle.Attribute("ColumnType").Value;
                        txtFormulaCaption4.Text = xEle.Attribute("Caption").Value;
                    }
                    else if (xEle.Attribute("ColumnName").Value == "Formula5")
                    {
                        wpFormula5.Visibility = Visibility.Visible;
                        txtFormula5.IsEnabled = false;
                        comboType5.IsEnabled = false;
                        txtFormulaCaption5.IsEnabled = false;
                        txtFormula5.Text = xEle.Attribute("Formula").Value;
                        comboType5.Text = xEle.Attribute("ColumnType").Value;
                        txtFormulaCaption5.Text = xEle.Attribute("Caption").Value;
                    }
                }
            }
        }

        /// <summary>
        /// The formula panel opens only when the grid already has rows, because formulas are added
        /// as columns beside the configured ones.
        /// </summary>
        private void btnFormulaColumns_Click(object sender, RoutedEventArgs e)
        {
            if (bodyDataSource.Count > 0)
            {
                spFormulaAdd.Visibility = Visibility.Visible;
                ExistingFormulasBinding();
            }
        }

        /// <summary>
        /// Limits typing in the formula boxes to letters, digits and the characters . ( ) * + - /.
        /// Any input containing another character, including a space, is marked handled and so
        /// dropped as a whole. Empty input is passed through unchanged.
        /// </summary>
        private void txtFormula_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Text))
            {
                Func<char, bool> isAllowed = ch1 => char.IsDigit(ch1) || char.IsLetter(ch1) || ".()*+-/".IndexOf(ch1) >= 0;
                if (e.Text.All(isAllowed))
                {
                    e.Handled = false;
                }
                else
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Removes the formula whose name is shown on lblFormula2. The matching elements are
        /// removed from storedFormulaXEle, and the first bodyDataSource row with the same
        /// ColumnName is removed. Then row 2's controls are collapsed and emptied. Nothing happens
        /// when no formula element exists yet. The Formula1, Formula3, Formula4 and Formula5
        /// handlers follow the same steps for their own row.
        /// </summary>
        private void btnF2Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                // The label content, not the button, decides which column name is removed.
                string colName = lblFormula2.Content.ToString();
                foreach (XElement xEle in storedFormulaXEle.Elements())
                {

                    if (xEle.Attribute("ColumnName").Value == colName)
                    {
                        List<XElement> remove = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).ToList();
                        remove.Remove();
                        List<DevExpReportConfigurationData> removeList = bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList();
                        bodyDataSource.Remove(removeList[0]);
                        // ItemsSource is set to null before it is set again so the grid rebinds
                        // and drops the removed row from view.
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }

                }
                // The row's controls are reset even when no stored element matched the name.
                wpFormula2.Visibility = Visibility.Collapsed;
                txtFormula2.Text = string.Empty;
                comboType2.Text = string.Empty;
                txtFormulaCaption2.Text = string.Empty;

            }
        }

        /// <summary>
        /// Same removal sequence as the Formula2 handler, keyed on lblFormula3 and resetting row 3.
        /// </summary>
        private void btnF3Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string colName = lblFormula3.Content.ToString();
                foreach (XElement xEle in storedFormulaXEle.Elements())
                {

                    if (xEle.Attribute("ColumnName").Value == colName)
                    {
                        List<XElement> remove = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).ToList();
                        remove.Remove();
                        List<DevExpReportConfigurationData> removeList = bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList();
                        bodyDataSource.Remove(removeList[0]);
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
        /// Same removal sequence as the Formula2 handler, keyed on lblFormula4 and resetting row 4.
        /// </summary>
        private void btnF4Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string colName = lblFormula4.Content.ToString();
                foreach (XElement xEle in storedFormulaXEle.Elements())
                {

                    if (xEle.Attribute("ColumnName").Value == colName)
                    {
                        List<XElement> remove = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).ToList();
                        remove.Remove();
                        List<DevExpReportConfigurationData> removeList = bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList();
                        bodyDataSource.Remove(removeList[0]);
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
        /// Same removal sequence as the Formula2 handler, keyed on lblFormula5 and resetting row 5.
        /// </summary>
        private void btnF5Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string colName = lblFormula5.Content.ToString();
                foreach (XElement xEle in storedFormulaXEle.Elements())
                {

                    if (xEle.Attribute("ColumnName").Value == colName)
                    {
                        List<XElement> remove = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).ToList();
                        remove.Remove();
                        List<DevExpReportConfigurationData> removeList = bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList();
                        bodyDataSource.Remove(removeList[0]);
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
        /// Same removal sequence as the Formula2 handler, keyed on lblFormula1 and resetting row 1.
        /// </summary>
        private void btnF1Remove1_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string colName = lblFormula1.Content.ToString();
                foreach (XElement xEle in storedFormulaXEle.Elements())
                {

                    if (xEle.Attribute("ColumnName").Value == colName)
                    {
                        List<XElement> remove = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).ToList();
                        remove.Remove();
                        List<DevExpReportConfigurationData> removeList = bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList();
                        bodyDataSource.Remove(removeList[0]);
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
        /// Collapses all five formula rows and empties their formula, type and caption fields.
        /// ExistingFormulasBinding calls it before repopulating the rows.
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
        /// Builds a Menu element that wraps a single MenuData element. positionId is written three
        /// times, as BaseMenuItemId, TransId and PositionId. The user role comes from headerData,
        /// and DefaultVoucherSeries is always written empty.
        /// </summary>
        private XElement GetXElementForSave(int positionId, string menuName, int menuItemParentId)
        {
            XElement xeleToSearch = new XElement("Menu");
            XElement xeleMenuData = new XElement("MenuData");
            xeleMenuData.Add(new XAttribute("BaseMenuItemId", positionId));
            xeleMenuData.Add(new XAttribute("TransId", positionId));
            xeleMenuData.Add(new XAttribute("UserMenuItemName", menuName));
            xeleMenuData.Add(new XAttribute("PositionId", positionId));
            xeleMenuData.Add(new XAttribute("UserRoleId", headerData.UserRole.Id));
            xeleMenuData.Add(new XAttribute("DefaultVoucherSeries", string.Empty));
            xeleMenuData.Add(new XAttribute("MenuItemParentId", menuItemParentId));
            xeleToSearch.Add(xeleMenuData);
            return xeleToSearch;
        }

        /// <summary>
        /// Builds the ReportConfiguration XML to save. Its children come in this order:
        /// StandardColumns (one Column per bodyDataSource row), GroupByData, Conditions, and
        /// finally the stored formula element. Each child is added only when it has content.
        /// keysList and valuesList serve both as the group-by lists and as the set of columns that
        /// stay visible.
        /// </summary>
        public XElement GetXElementForNewReportGeneration(int configMenuItemId, List<string> keysList, List<string> valuesList, ObservableCollection<ReportConfigConditionsData> conditionsDataList)
        {
            List<string> exportIncludeColumns = new List<string>();
            exportIncludeColumns.AddRange(keysList);
            exportIncludeColumns.AddRange(valuesList);
            XElement mainXEle = new XElement("ReportConfiguration");
            mainXEle.Add(new XAttribute("MenuItemId", configMenuItemId));
            mainXEle.Add(new XAttribute("UserRoleId", headerData.UserRole.Id));
            mainXEle.Add(new XAttribute("ApplyAll", headerData.ApplyAll));
            XElement dataXEle = new XElement("StandardColumns");
            int rowCount = 0;
            foreach (DevExpReportConfigurationData data in bodyDataSource)
            {
                // When any key or value column is given, every row whose BindingMember is in
                // neither list is set to hidden. This changes the row objects in bodyDataSource
                // themselves, so the hidden state remains after the method returns.
                if (exportIncludeColumns.Count > 0)
                {
                    if (!exportIncludeColumns.Contains(data.BindingMember))
                    {
                        data.IsHidden = true;
                    }
                }
                if (rowCount < bodyDataSource.Count)
                {
                    XElement lineXEle = new XElement("Column");
                    lineXEle.Add(new XAttribute("RNo", rowCount));
                    lineXEle.Add(new XAttribute("Binding", data.BindingMember));
                    lineXEle.Add(new XAttribute("ColumnName", data.ColumnName));
                    lineXEle.Add(new XAttribute("Caption", data.Caption));
                    lineXEle.Add(new XAttribute("DataType", data.DataType));
                    // Convert.ToInt32 rounds a fractional width to the nearest integer, with ties
                    // going to the even number: a width of 120.5 is saved as 120 and 121.5 as 122.
                    lineXEle.Add(new XAttribute("Width", Convert.ToInt32(data.Width)));
                    // Boolean flags are saved as 0 or 1 rather than True or False.
                    lineXEle.Add(new XAttribute("IsHidden", Convert.ToInt32(data.IsHidden)));
                    lineXEle.Add(new XAttribute("Total", Convert.ToInt32(data.Total)));
                    lineXEle.Add(new XAttribute("TypeId", data.TypeId));
                    lineXEle.Add(new XAttribute("GroupSum", Convert.ToInt32(data.GroupSum)));
                    lineXEle.Add(new XAttribute("GroupCount", Convert.ToInt32(data.GroupCount)));
                    lineXEle.Add(new XAttribute("TotalSum", Convert.ToInt32(data.TotalSum)));
                    lineXEle.Add(new XAttribute("TotalCount", Convert.ToInt32((data.TotalCount))));
                    lineXEle.Add(new XAttribute("PivotType", Convert.ToInt32(data.PivotType)));
                    dataXEle.Add(lineXEle);
                }
                rowCount++;
            }
            if (dataXEle.HasElements)
            {
                mainXEle.Add(dataXEle);
            }
            mainXEle = GetGroupByColXEle(keysList, valuesList, mainXEle);
            mainXEle = GetConditionsDataXEle(conditionsDataList, mainXEle);
            // The formula element is added only when it has children, so a formula element left
            // empty after every formula was removed is not saved.
            if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                mainXEle.Add(storedFormulaXEle);

            return mainXEle;
        }

        /// <summary>
        /// Appends a GroupByData element to dataXEle, holding GroupByKeys for the key columns and
        /// GroupByValues for the numeric columns. Either list may be null or empty. When both are,
        /// nothing is added and dataXEle is returned unchanged.
        /// </summary>
        private XElement GetGroupByColXEle(List<string> groupColList, List<string> numericColList, XElement dataXEle)
        {
            XElement groupByXele = new XElement("GroupByData");
            if (groupColList != null && groupColList.Count > 0)
            {
                XElement secondXEle = new XElement("GroupByKeys");
                foreach (String value in groupColList)
                {
                    XElement lineXEle = new XElement("GroupByKeysData", new XAttribute("ColumnName", value));
                    secondXEle.Add(lineXEle);
                }
                groupByXele.Add(secondXEle);
            }
            if (numericColList != null && numericColList.Count > 0)
            {
                XElement secondXEle = new XElement("GroupByValues");
                foreach (String value in numericColList)
                {
                    XElement lineXEle = new XElement("GroupByValuesData", new XAttribute("ColumnName", value));
                    secondXEle.Add(lineXEle);
                }
                groupByXele.Add(secondXEle);
            }
            if (groupByXele.HasElements)
            {
                dataXEle.Add(groupByXele);
            }
            return dataXEle;
        }

        /// <summary>
        /// Appends the filter conditions to dataXEle in one of two layouts. With more than one
        /// entry, every entry except the last is written as RNo, BindingMember, Criteria and Value,
        /// with RNo starting at 1: three entries give rows with RNo 1 and 2. With one entry, a
        /// single row in the newer layout is written, but only if both its Value and BindingMember
        /// are non-empty.
        /// </summary>
        private XElement GetConditionsDataXEle(ObservableCollection<ReportConfigConditionsData> conditionsDataList, XElement dataXEle)
        {
            XElement conditionsDataXele = new XElement("Conditions");
            int rowCount = 0;
            if (conditionsDataList.Count > 1)
            {
                foreach (ReportConfigConditionsData condData in conditionsDataList)
                {
                    // rowCount is incremented before the check, so RNo is 1-based and the final
                    // entry fails the < Count test.
                    rowCount++;
                    if (rowCount < conditionsDataList.Count)
                    {
                        XElement lineXEle = new XElement("ConditionsData");
                        lineXEle.Add(new XAttribute("RNo", rowCount));
                        lineXEle.Add(new XAttribute("BindingMember", condData.BindingMember));
                        lineXEle.Add(new XAttribute("Criteria", condData.Criteria));
                        lineXEle.Add(new XAttribute("Value", condData.Value));
                        conditionsDataXele.Add(lineXEle);
                    }
                }
            }
            else
            {
                if (!(string.IsNullOrEmpty(conditionsDataList[0].Value)) && !(string.IsNullOrEmpty(conditionsDataList[0].BindingMember)))
                {
                    XElement lineXEle = new XElement("ConditionsData");
                    lineXEle.Add(new XAttribute("NewConditionFormat", "True"));
                    // In the newer layout, the entry's Value becomes ConditionFormula and its
                    // BindingMember becomes Condition.
                    lineXEle.Add(new XAttribute("ConditionFormula", conditionsDataList[0].Value));
                    lineXEle.Add(new XAttribute("Condition", conditionsDataList[0].BindingMember));
                    conditionsDataXele.Add(lineXEle);
                }
            }

            if (conditionsDataXele.HasElements)
            {
                dataXEle.Add(conditionsDataXele);
            }
            return dataXEle;
        }

        /// <summary>
        /// Disables a row's checkbox when its column is of type Text or Date. When the row has no
        /// DataType, it falls back to IsNumericCol, so non-numeric columns are disabled as well.
        /// Rows whose DataContext is not DevExpReportConfigurationData keep the checkbox unchanged.
        /// </summary>
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chbxTemp = sender as CheckBox;
            DevExpReportConfigurationData reportData = chbxTemp.DataContext as DevExpReportConfigurationData;
            if (reportData != null)
            {
                if (!string.IsNullOrEmpty(reportData.DataType))
                {
                    if (reportData.DataType == "Text" || reportData.DataType == "Date")
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
                else
                {
                    if (!reportData.IsNumericCol)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }
        }

        
        private void btnModifyConditions_Click(object sender, RoutedEventArgs e)
        {

        }

        #region Dynamic Report

        /// <summary>
        /// Resets both body collections, records the current layouts of the GridControl and the
        /// StackPanel, and then binds the grid's default values from xele. The layout must be
        /// recorded before the binding step so that the recorded column positions reflect the grid
        /// before it is rebound.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedDynamicReport(int reportId, long userRoleId, GridControl dg, XElement xele, System.Windows.Controls.StackPanel sp)
        {
            bodyDataSource.Clear();
            HbodyDataSource.Clear();

            DynamicDataGridLayoutSavingProcess(dg);
            DynamicDataGridLayoutSavingProcess(sp);
            DynamicReportBindingReportDataGridDefaultValues(dg, xele);

        }

        /// <summary>
        /// DataGrid overload: it clears bodyDataSource, records the layout and binds defaults as
        /// the GridControl overload does, but it leaves HbodyDataSource unchanged.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedDynamicReport(int reportId, long userRoleId, System.Windows.Controls.DataGrid dg, XElement xEle)
        {
            bodyDataSource.Clear();
            DynamicDataGridLayoutSavingProcess(dg);
            DynamicReportBindingReportDataGridDefaultValues(dg, xEle);

        }

        /// <summary>
        /// Rebuilds StandardColumns with RNo values taken from the recorded layout and passes the
        /// result to DynamicBindingReportDataGrid. Columns are first ordered by IsHidden, so
        /// visible ones (0) come before hidden ones (1). A column found in list with a position
        /// other than -1 takes that position as its RNo. Any other column takes its index in the
        /// sorted order. For example, A(0), B(1), C(0) sort to A, C, B; if list records C at 4, the
        /// RNo values become A=0, C=4, B=2.
        /// </summary>
        private void XElementBindingwithDynamicReportDataGrid(XElement xEliment)
        {
            XElement newXEle = xEliment.Element("StandardColumns");
            // Every column element must carry an integer IsHidden attribute. OrderBy keeps the
            // original order between columns with equal values.
            List<XElement> xEliment1 = newXEle.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
            XElement newStandardEle = new XElement("StandardColumns");
            int changeCol = -1;
            foreach (XElement xEle in xEliment1)
            {
                changeCol++;
                string colName = xEle.Attribute("ColumnName").Value;
                // Matching uses the caption recorded from the grid's column chooser, compared with
                // the XML ColumnName. Entries with position -1 are excluded.
                ObservableCollection<DevExpReportConfigurationData> matchingColumns = new ObservableCollection<DevExpReportConfigurationData>(list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                if (matchingColumns != null && matchingColumns.Count > 0)
                {
                    foreach (DevExpReportConfigurationData columnData in matchingColumns)
                    {
                        // If more than one entry matches, the last one's position wins.
                        xEle.Attribute("RNo").Value = Convert.ToString(columnData.RNoPosition);
                    }
                }
                else
                    xEle.Attribute("RNo").Value = Convert.ToString(changeCol);

                // The RNo changes above are made on the elements of the caller's XML as well as on
                // the rebuilt element.
                newStandardEle.Add(xEle);
            }
            DynamicBindingReportDataGrid(newStandardEle);
        }

        /// <summary>
        /// Replaces the list field with the columns of dg whose VisibleIndex differs from their
        /// place in dg.Columns. Each entry records the column's binding member, its column-chooser
        /// caption and its VisibleIndex as RNoPosition. Columns still in their original place are
        /// not recorded. For example, a column third in Columns but shown first is recorded with
        /// RNoPosition 0.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(GridControl dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int columnIndex = 0;
            foreach (GridColumn column in dg.Columns)
            {
                if (column != null && column.VisibleIndex != columnIndex)
                {
                    DevExpReportConfigurationData columnData = new DevExpReportConfigurationData();
                    Binding binding = column.Binding as Binding;
                    if (binding != null)
                    {
                        // Only the third dot-separated part of the binding path is kept: a path
                        // like a.b.Amount gives Amount. Shorter paths leave BindingMember unset.
                        string[] pathParts = binding.Path.Path.Split('.');
                        if (pathParts != null && pathParts.Count() > 2)
                            columnData.BindingMember = pathParts[2];
                    }
                    columnData.ColumnName = column.ActualColumnChooserHeaderCaption.ToString();
                    columnData.RNoPosition = column.VisibleIndex;
                    list.Add(columnData);
                }
                // columnIndex counts every column, including skipped and null ones, so it always
                // matches the column's place in dg.Columns.
                columnIndex++;
            }
            return list;
        }

        #endregion
    }
    #pragma warning restore 1591
}
