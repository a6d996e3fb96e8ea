/*
 * Builds the XML that stores a report's configuration and handles the formula-column slots and
 * grid-layout capture around it. Five remove handlers each read a column name from their slot's
 * label, then delete that column from both the stored formula XML and the grid rows before
 * clearing the slot. GetXElementForNewReportGeneration puts together the ReportConfiguration
 * element from the body rows, the group-by lists, the conditions and any stored formulas. The
 * layout-capture overloads record each grid column whose display position differs from its
 * position in the column collection into the shared list field.
 * XElementBindingwithDynamicReportDataGrid later reads that list to renumber saved columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using TalleTor.DataModel;
using Newtonsoft.Json;
using System.Windows.Input;
using System.Windows.Threading;
using GarlaRex.ControlFactory;
using Microsoft.Win32;
using System.Data;
using System.IO;
using System.Windows.Markup;
using System.Xml.Linq;
namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpReportConfigNewUC.xaml
    /// </summary>
    public partial class DevExpReportConfigNewUC : UserControl
    {

        /// <summary>
        /// Filters typed characters for the formula boxes: letters, digits, the period, parentheses
        /// and the four arithmetic operators pass, and anything else, including spaces, is
        /// swallowed by setting Handled.
        /// </summary>
        private void txtFormula_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Empty input leaves Handled untouched, so the text box's default handling applies.
            if (!string.IsNullOrEmpty(e.Text))
            {
                // Convert.ToChar(string) accepts only a one-character string; input of any other
                // length throws here before the check runs.
                char c = Convert.ToChar(e.Text);
                // char.IsLetter and char.IsDigit are Unicode-aware, so letters and digits outside
                // ASCII also pass.
                if ((char.IsDigit(c) || char.IsLetter(c) || e.Text == "." || e.Text == "(" || e.Text == ")" || e.Text == "*" || e.Text == "-" || e.Text == "+") || e.Text == "/")
                {
                    e.Handled = false;
                }
                else
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Removes the formula column shown in slot 2; the slot's label content holds the
        /// ColumnName used as the key in both the stored formula XML and bodyDataSource.
        /// </summary>
        private void btnF2Remove_Click(object sender, RoutedEventArgs e)
        {
            // When no formulas are stored, nothing happens at all, and the slot stays visible with
            // its text intact.
            if (storedFormulaXEle != null)
            {
                string colName = lblFormula2.Content.ToString();
                // Each stored formula element must carry a ColumnName attribute, since its Value
                // is read without a null check.
                foreach (XElement xEle in storedFormulaXEle.Elements())
                {
                    if (xEle.Attribute("ColumnName").Value == colName)
                    {
                        // Removes every formula element with this column name, so duplicate
                        // entries for one column all go in one pass.
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).Remove();
                        // Expects bodyDataSource to hold a row with the same ColumnName;
                        // ToList()[0] throws if none is found, and only the first match is
                        // removed.
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList()[0]);
                        // Setting ItemsSource to null and then back makes the grid rebuild its
                        // rows from the changed collection.
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                // The slot is then hidden and its formula, type and caption inputs are emptied so
                // it can be reused.
                wpFormula2.Visibility = Visibility.Collapsed;
                txtFormula2.Text = string.Empty;
                comboType2.Text = string.Empty;
                txtFormulaCaption2.Text = string.Empty;

            }
        }

        /// <summary>
        /// Same removal as slot 2, keyed on the name in lblFormula3 and resetting slot 3's
        /// controls.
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
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList()[0]);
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
        /// Same removal as slot 2, keyed on the name in lblFormula4 and resetting slot 4's
        /// controls.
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
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList()[0]);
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
        /// Same removal as slot 2, keyed on the name in lblFormula5 and resetting slot 5's
        /// controls.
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
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList()[0]);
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
        /// Same removal as slot 2, keyed on the name in lblFormula1 and resetting slot 1's
        /// controls.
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
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(colName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(colName)).ToList()[0]);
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
        /// Hides and empties all five formula slots in the UI only; storedFormulaXEle and
        /// bodyDataSource are left as they are.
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
        /// Wraps a single MenuData element in a Menu root for saving a menu entry under the current
        /// user role.
        /// </summary>
        private XElement GetXElementForSave(int positionId, string menuName, int menuItemParentId)
        {
            // positionId fills BaseMenuItemId, TransId and PositionId alike, and
            // DefaultVoucherSeries is always written as an empty string.
            XElement xEleTranData = new XElement("Menu", new XElement("MenuData",
                                            new XAttribute("BaseMenuItemId", positionId),
                                            new XAttribute("TransId", positionId),
                                            new XAttribute("UserMenuItemName", menuName),
                                            new XAttribute("PositionId", positionId),
                                            new XAttribute("UserRoleId", headerData.UserRole.Id),
                                            new XAttribute("DefaultVoucherSeries", string.Empty),
                                            new XAttribute("MenuItemParentId", menuItemParentId)));
            return xEleTranData;
        }

        /// <summary>
        /// Produces the ReportConfiguration element: StandardColumns from bodyDataSource, then
        /// GroupByData, then Conditions, then the stored formula element, and each section is added
        /// only when it has children.
        /// </summary>
        public XElement GetXElementForNewReportGeneration(int configMenuItemId, List<string> keysList, List<string> valuesList, ObservableCollection<ReportConfigConditionsData> conditionsDataList)
        {
            List<string> groupByFilter = new List<string>();

            // Keys and values are merged into one filter list. A column counts as kept if its
            // BindingMember appears in either list.
            groupByFilter.AddRange(keysList);
            groupByFilter.AddRange(valuesList);

            XElement xEleData = new XElement("ReportConfiguration", new XAttribute("MenuItemId", configMenuItemId),
                                                                   new XAttribute("UserRoleId", headerData.UserRole.Id),
                                                                   new XAttribute("ApplyAll", headerData.ApplyAll));

            XElement xEleColumns = new XElement("StandardColumns");
            int i = 0;
            foreach (DevExpReportConfigurationData data in bodyDataSource)
            {
                // When any group-by column is chosen, every row whose BindingMember is in neither
                // list is set hidden on the row object itself, so the change stays in
                // bodyDataSource after the save. For example, with keys {Branch} and values
                // {Amount}, a Date column gets IsHidden = true.
                if (groupByFilter.Count > 0)
                {
                    if (!groupByFilter.Contains(data.BindingMember))
                    {
                        data.IsHidden = true;
                    }
                }
                if (i < bodyDataSource.Count)
                {
                    // Booleans are written through Convert.ToInt32, so flags such as IsHidden,
                    // Total and GroupSum appear in the XML as 0 or 1, and RNo is the row's
                    // zero-based order in bodyDataSource.
                    XElement xEleColumnData = new XElement("Column", new XAttribute("RNo", i),
                                                                 new XAttribute("Binding", data.BindingMember),
                                                                 new XAttribute("ColumnName", data.ColumnName),
                                                                 new XAttribute("Caption", data.Caption),
                                                                 new XAttribute("DataType", data.DataType),
                                                                 new XAttribute("Width", Convert.ToInt32(data.Width)),
                                                                 new XAttribute("IsHidden", Convert.ToInt32(data.IsHidden)),
                                                                 new XAttribute("Total", Convert.ToInt32(data.Total)),
                                                                 new XAttribute("TypeId", data.TypeId),
                                                                 new XAttribute("GroupSum", Convert.ToInt32(data.GroupSum)),
                                                                 new XAttribute("GroupCount", Convert.ToInt32(data.GroupCount)),
                                                                 new XAttribute("TotalSum", Convert.ToInt32(data.TotalSum)),
                                                                 new XAttribute("TotalCount", Convert.ToInt32(data.TotalCount)),
                                                                 new XAttribute("PivotType", Convert.ToInt32(data.PivotType)));
                    xEleColumns.Add(xEleColumnData);
                }

                i = i + 1;

            }
            if (xEleColumns.HasElements)
            {
                xEleData.Add(xEleColumns);
            }

            // Both helpers add to xEleData and return the same element, which fixes the order of
            // the sections in the output.
            xEleData = GetGroupByColXEle(keysList, valuesList, xEleData);

            xEleData = GetConditionsDataXEle(conditionsDataList, xEleData);

            // The stored formula element is attached whole, so the formula columns kept by the
            // remove handlers go out exactly as they are held.
            if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                xEleData.Add(storedFormulaXEle);

            return xEleData;
        }

        /// <summary>
        /// Writes GroupByKeys and GroupByValues lists of ColumnName entries. A null or empty list
        /// is skipped, and GroupByData is left off entirely when both are skipped.
        /// </summary>
        private XElement GetGroupByColXEle(List<string> groupColList, List<string> numericColList, XElement dataXEle)
        {
            XElement xEleData = new XElement("GroupByData");
            if (groupColList != null && groupColList.Count > 0)
            {
                XElement xEleData1 = new XElement("GroupByKeys");
                foreach (string value in groupColList)
                {
                    XElement xEleData2 = new XElement("GroupByKeysData", new XAttribute("ColumnName", value));
                    xEleData1.Add(xEleData2);
                }
                xEleData.Add(xEleData1);
            }

            if (numericColList != null && numericColList.Count > 0)
            {
                XElement xEleData1 = new XElement("GroupByValues");
                foreach (string value in numericColList)
                {
                    XElement xEleData2 = new XElement("GroupByValuesData", new XAttribute("ColumnName", value));
                    xEleData1.Add(xEleData2);
                }
                xEleData.Add(xEleData1);
            }

            if (xEleData.HasElements)
            {
                dataXEle.Add(xEleData);
            }

            return dataXEle;
        }

        /// <summary>
        /// Serialises conditions as ConditionsData entries numbered from 1.
        /// </summary>
        private XElement GetConditionsDataXEle(ObservableCollection<ReportConfigConditionsData> conditionsDataList, XElement dataXEle)
        {
            XElement xEleData = new XElement("Conditions");

            int i = 0;

            // A list with zero or one entry produces no Conditions section.
            if(conditionsDataList.Count > 1)
            {
                foreach(ReportConfigConditionsData conData in conditionsDataList)
                {
                    i = i + 1;
                    // Because i is incremented before the check, the last entry is never written.
                    // With three conditions, RNo 1 and 2 are emitted and the third is left out.
                    if (i < conditionsDataList.Count)
                    {
                        XElement xEleConData = new XElement("ConditionsData",
                                                               new XAttribute("RNo", i),
                                                               new XAttribute("BindingMember", conData.BindingMember),
                                                               new XAttribute("Criteria", conData.Criteria),
                                                               new XAttribute("Value", conData.Value));

                        xEleData.Add(xEleConData);
                    }
                }

            }

            if (xEleData.HasElements)
            {
                dataXEle.Add(xEleData);
            }

            return dataXEle;

        }

        /// <summary>
        /// Disables the values checkbox for rows that cannot be aggregated. An explicit DataType of
        /// Text or Date disables it, and when DataType is empty the IsNumericCol flag decides
        /// instead.
        /// </summary>
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
            // The sender is expected to be a CheckBox whose DataContext is the row; any other
            // DataContext leaves the box as it is.
            CheckBox chbx = sender as CheckBox;
            DevExpReportConfigurationData data = chbx.DataContext as DevExpReportConfigurationData;

            if (data != null)
            {
                if (!string.IsNullOrEmpty(data.DataType))
                {
                    if (data.DataType == "Text" || data.DataType == "Date")
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
                else
                {
                    if (!data.IsNumericCol)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }
        }

        private void btnModifyConditions_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Reloads the configuration rows for a DevExpress grid. bodyDataSource is emptied first,
        /// then the current column layout is captured into list, then defaults are bound from the
        /// given XML.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedDynamicReport(int reportId, long userRoleId, DevExpress.Xpf.Grid.GridControl dg, XElement xele)
        {
            bodyDataSource.Clear();
            // The capture replaces the list field, which XElementBindingwithDynamicReportDataGrid
            // reads to carry the user's column positions into RNo.
            DynamicDataGridLayoutSavingProcess(dg);
            DynamicReportBindingReportDataGridDefaultValues(dg, xele);

        }
        /// <summary>
        /// Same sequence as the GridControl overload, for a standard WPF DataGrid.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedDynamicReport(int reportId, long userRoleId, System.Windows.Controls.DataGrid dg, System.Xml.Linq.XElement xEle)
        {
            bodyDataSource.Clear();
            DynamicDataGridLayoutSavingProcess(dg);
            DynamicReportBindingReportDataGridDefaultValues(dg, xEle);
        }

        /// <summary>
        /// Rebuilds StandardColumns so that visible columns come first and each column's RNo
        /// matches its captured grid position where one is known; the result is passed to
        /// DynamicBindingReportDataGrid.
        /// </summary>
        private void XElementBindingwithDynamicReportDataGrid(XElement xEliment)
        {
            XElement xModifiedEle = xEliment.Element("StandardColumns");

            // OrderBy is a stable sort, so within the visible (0) and hidden (1) groups the saved
            // order is kept. Every column must have IsHidden and RNo attributes.
            List<XElement> newColList = xModifiedEle.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();

            XElement xEleColumns = new XElement("StandardColumns");

            int i = -1;
            foreach (XElement xEle in newColList)
            {
                i = i + 1;

                string colName = xEle.Attribute("ColumnName").Value;

                // Looks up the captured layout entry for this column, ignoring entries whose
                // position is -1.
                ObservableCollection<DevExpReportConfigurationData> data = new ObservableCollection<DevExpReportConfigurationData>(list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));

                // With a captured position, RNo takes it (the last one if several match);
                // otherwise it takes the running index. For example, with saved columns A hidden,
                // B, C and C captured at position 0, the order becomes B, C, A with RNo values 0,
                // 0, 2.
                if (data != null && data.Count > 0)
                {
                    foreach (DevExpReportConfigurationData xDataEle in data)
                    {
                        xEle.Attribute("RNo").Value = Convert.ToString(xDataEle.RNoPosition);
                    }
                }
                else
                    xEle.Attribute("RNo").Value = Convert.ToString(i);

                // RNo is changed on the source element before this Add, and LINQ to XML adds a
                // copy when the element already has a parent, so the source and the new element
                // both carry the updated value.
                xEleColumns.Add(xEle);
            }

            DynamicBindingReportDataGrid(xEleColumns);
        }

        /// <summary>
        /// Records only the columns whose VisibleIndex differs from their index in the Columns
        /// collection. For columns A, B, C with C dragged to the front, the visible indexes become
        /// 1, 2, 0 and all three are recorded; an unmoved layout records none.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(GridControl dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int index = 0;
            foreach (GridColumn xGdCol in dg.Columns)
            {
                // index advances for every column, including null ones, so it always matches the
                // collection position.
                if (xGdCol != null && xGdCol.VisibleIndex != index)
                {
                    DevExpReportConfigurationData data = new DevExpReportConfigurationData();
                    Binding binding = xGdCol.Binding as Binding;
                    if (binding != null)
                    {
                        // The binding path is split on periods and its third segment is kept. A
                        // path of the form X.Y.Amount gives Amount, and a path with two or fewer
                        // segments leaves BindingMember unset.
                        string[] headertype = binding.Path.Path.Split(new Char[] { '.' });
                        if (headertype != null && headertype.Count() > 2)
                            data.BindingMember = headertype[2];
                    }
                    // The column chooser caption serves as ColumnName, which is the key that
                    // XElementBindingwithDynamicReportDataGrid matches against.
                    data.ColumnName = xGdCol.ActualColumnChooserHeaderCaption.ToString();
                    data.RNoPosition = xGdCol.VisibleIndex;

                    list.Add(data);
                }
                index = index + 1;
            }
            return list;
        }

        /// <summary>
        /// The DataGrid version of the layout capture, comparing DisplayIndex with the collection
        /// position and using DesignName as the column name; no BindingMember is recorded.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(System.Windows.Controls.DataGrid dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int index = 0;
            foreach (System.Windows.Controls.DataGridColumn dgCol in dg.Columns)
            {
                // Only ReportDataGridTextColumnNew columns are recorded, and other column types
                // are passed over.
                GarlaRex.ControlFactory.ReportDataGridTextColumnNew xGdCol = dgCol as GarlaRex.ControlFactory.ReportDataGridTextColumnNew;
                if (xGdCol != null)
                {
                    if (xGdCol != null && xGdCol.DisplayIndex != index)
                    {
                        DevExpReportConfigurationData data = new DevExpReportConfigurationData();
                        data.ColumnName = xGdCol.DesignName.ToString();
                        data.RNoPosition = xGdCol.DisplayIndex;

                        list.Add(data);
                    }
                }
                // Columns that are passed over still advance index, so the comparison keeps using
                // true collection positions.
                index = index + 1;
            }


            return list;
        }


    }



}
