/*
 * Lets the user keep up to seven formula columns, each in its own numbered panel, and builds the
 * report configuration XML that is saved for a menu item. The remove handlers delete a formula
 * from both storedFormulaXEle and bodyDataSource, and then rebind dgConfiguration so the grid
 * shows the change. GetXElementForNewReportGeneration writes the StandardColumns section from
 * bodyDataSource and hands the element to GetGroupByColXEle and then GetConditionsDataXEle, which
 * add their sections. It adds the stored formulas last. On load, the current grid's moved columns
 * are recorded in list, and XElementBindingwithDynamicReportDataGrid uses list to assign row
 * positions to saved columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalleTor.Constants;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using Newtonsoft.Json;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.Constants;
using Newtonsoft.Json;
using System.IO;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpressReportConfiguration.xaml
    /// This Class is to set the User required Columns in ReportGenerator
    /// </summary>
    public partial class DevExpressReportConfiguration : UserControl
    {
        #region Events

        #region WrapPanels

        /// <summary>
        /// Filters typing in a formula box so that only digits, letters, the decimal point,
        /// parentheses and the four arithmetic operators get through. Any other character,
        /// including a space, is marked handled and never reaches the text box.
        /// </summary>
        private void txtFormula_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // When the composed text is empty, the handler leaves Handled untouched and WPF's
            // default handling applies.
            if (!string.IsNullOrEmpty(e.Text))
            {
                // Convert.ToChar accepts a string of exactly one character, so this expects each
                // text input event to carry one character.
                char text = Convert.ToChar(e.Text);
                // char.IsLetter and char.IsDigit test Unicode categories, so letters and digits
                // from other scripts are allowed as well as ASCII ones.
                if ((char.IsDigit(text)
                     || char.IsLetter(text)
                     || e.Text == "."
                     || e.Text == "("
                     || e.Text == ")"
                     || e.Text == "*"
                     || e.Text == "-"
                     || e.Text == "+"
                     || e.Text == "/"
                     ))

                {
                    // Leaving Handled false lets the character go on to the text box.
                    e.Handled = false;
                }
                else
                    e.Handled = true;

            }
        }

        /// <summary>
        /// Removes the formula shown in panel 2. The label's content is the formula's column name,
        /// and that name is the key both in storedFormulaXEle and in bodyDataSource. When
        /// storedFormulaXEle is null, nothing happens and the panel stays open.
        /// </summary>
        private void btnF2Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string formulaColName = lblFormula2.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    // Matching uses the ColumnName attribute, so every formula element must carry
                    // that attribute.
                    if (xele.Attribute("ColumnName").Value == formulaColName)
                    {
                        // Removes every formula element with this column name, not only the one
                        // currently being visited.
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(formulaColName)).Remove();
                        // Removes only the first grid row with this column name. ToList()[0]
                        // expects at least one such row to exist.
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(formulaColName)).ToList()[0]);
                        // Clearing ItemsSource and then assigning the same collection again makes
                        // the grid read the collection afresh after the row is removed.
                        this.dgConfiguration.ItemsSource = null;
                        this.dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                // The panel is collapsed and its inputs are cleared even when no stored formula
                // had this name.
                wpFormula2.Visibility = Visibility.Collapsed;
                txtFormula2.Text = string.Empty;
                comboType2.Text = string.Empty;
                txtFormulaCaption2.Text = string.Empty;

            }

        }

        /// <summary>
        /// Same steps as the panel 2 handler, using lblFormula3 and the controls of panel 3.
        /// </summary>
        private void btnF3Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string formulaColName = lblFormula3.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == formulaColName)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(formulaColName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(formulaColName)).ToList()[0]);
                        this.dgConfiguration.ItemsSource = null;
                        this.dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula3.Visibility = Visibility.Collapsed;
                txtFormula3.Text = string.Empty;
                comboType3.Text = string.Empty;
                txtFormulaCaption3.Text = string.Empty;

            }
        }

        /// <summary>
        /// Same steps as the panel 2 handler, using lblFormula4 and the controls of panel 4.
        /// </summary>
        private void btnF4Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string formulaColName = lblFormula4.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == formulaColName)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(formulaColName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(formulaColName)).ToList()[0]);
                        this.dgConfiguration.ItemsSource = null;
                        this.dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula4.Visibility = Visibility.Collapsed;
                txtFormula4.Text = string.Empty;
                comboType4.Text = string.Empty;
                txtFormulaCaption4.Text = string.Empty;

            }
        }

        /// <summary>
        /// Same steps as the panel 2 handler, using lblFormula5 and the controls of panel 5.
        /// </summary>
        private void btnF5Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string formulaColName = lblFormula5.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == formulaColName)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(formulaColName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(formulaColName)).ToList()[0]);
                        this.dgConfiguration.ItemsSource = null;
                        this.dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula5.Visibility = Visibility.Collapsed;
                txtFormula5.Text = string.Empty;
                comboType5.Text = string.Empty;
                txtFormulaCaption5.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same steps as the panel 2 handler, using lblFormula6 and the controls of panel 6.
        /// </summary>
        private void btnF6Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string formulaColName = lblFormula6.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == formulaColName)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(formulaColName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(formulaColName)).ToList()[0]);
                        this.dgConfiguration.ItemsSource = null;
                        this.dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula6.Visibility = Visibility.Collapsed;
                txtFormula6.Text = string.Empty;
                comboType6.Text = string.Empty;
                txtFormulaCaption6.Text = string.Empty;

            }
        }

        /// <summary>
        /// Same steps as the panel 2 handler, using lblFormula7 and the controls of panel 7.
        /// </summary>
        private void btnF7Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string formulaColName = lblFormula7.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == formulaColName)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(formulaColName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(formulaColName)).ToList()[0]);
                        this.dgConfiguration.ItemsSource = null;
                        this.dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula7.Visibility = Visibility.Collapsed;
                txtFormula7.Text = string.Empty;
                comboType7.Text = string.Empty;
                txtFormulaCaption7.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same steps as the panel 2 handler, using lblFormula1 and the controls of panel 1.
        /// </summary>
        private void btnF1Remove1_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string formulaColName = lblFormula1.Content.ToString();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    if (xele.Attribute("ColumnName").Value == formulaColName)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(formulaColName)).Remove();
                        bodyDataSource.Remove(bodyDataSource.Where(x => x.ColumnName.Equals(formulaColName)).ToList()[0]);
                        this.dgConfiguration.ItemsSource = null;
                        this.dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }

                wpFormula1.Visibility = Visibility.Collapsed;
                txtFormula1.Text = string.Empty;
                comboType1.Text = string.Empty;
                txtFormulaCaption1.Text = string.Empty;
            }

        }

        /// <summary>
        /// Method Used to Clear the Elements of all the WrapPanels
        /// </summary>
        private void ClearExistingFormulaColumns()
        {
            // Resets only the seven panels. storedFormulaXEle and bodyDataSource keep any formulas
            // they hold, so a caller that wants those gone must remove them separately.
            this.wpFormula1.Visibility = Visibility.Collapsed;
            this.txtFormula1.Text = string.Empty;
            this.comboType1.Text = string.Empty;
            this.txtFormulaCaption1.Text = string.Empty;

            this.wpFormula2.Visibility = Visibility.Collapsed;
            this.txtFormula2.Text = string.Empty;
            this.comboType2.Text = string.Empty;
            this.txtFormulaCaption2.Text = string.Empty;

            this.wpFormula3.Visibility = Visibility.Collapsed;
            this.txtFormula3.Text = string.Empty;
            this.comboType3.Text = string.Empty;
            this.txtFormulaCaption3.Text = string.Empty;

            this.wpFormula4.Visibility = Visibility.Collapsed;
            this.txtFormula4.Text = string.Empty;
            this.comboType4.Text = string.Empty;
            this.txtFormulaCaption4.Text = string.Empty;

            this.wpFormula5.Visibility = Visibility.Collapsed;
            this.txtFormula5.Text = string.Empty;
            this.comboType5.Text = string.Empty;
            this.txtFormulaCaption5.Text = string.Empty;

            this.wpFormula6.Visibility = Visibility.Collapsed;
            this.txtFormula6.Text = string.Empty;
            this.comboType6.Text = string.Empty;
            this.txtFormulaCaption6.Text = string.Empty;

            this.wpFormula7.Visibility = Visibility.Collapsed;
            this.txtFormula7.Text = string.Empty;
            this.comboType7.Text = string.Empty;
            this.txtFormulaCaption7.Text = string.Empty;

        }
        #endregion

        /// <summary>
        /// This Method is to create a xml Element Structure for Transactions Tables which consists of BaseMenuItemId, TransId, UserRoleId,
        /// DefaultVoucherSeries, MenuItemParentId, UserMenuItemName, PositionId
        /// </summary>
        private XElement GetXElementForSave(int positionId, string menuName, int menuItemParentId)
        {
            // positionId fills BaseMenuItemId, TransId and PositionId alike. For example,
            // positionId 12, menuName "Sales" and parent 3 give one MenuData element with those
            // three attributes set to 12, UserMenuItemName "Sales", MenuItemParentId 3, the
            // current role's id, and an empty DefaultVoucherSeries.
            XElement retEle = new XElement("Menu",
                new XElement("MenuData",
                    new XAttribute("BaseMenuItemId", positionId),
                    new XAttribute("TransId", positionId),
                    new XAttribute("UserMenuItemName", menuName),
                    new XAttribute("PositionId", positionId),
                    new XAttribute("UserRoleId", headerData.UserRole.Id),
                    new XAttribute("DefaultVoucherSeries", string.Empty),
                    new XAttribute("MenuItemParentId", menuItemParentId)));
            return retEle;
        }

        /// <summary>
        /// This Method is to Prepare the Xml Format for Report Data by using the columnName,Caption,RNo,DataType,Width,TypeId,Total,IsHidden
        /// </summary>
        public XElement GetXElementForNewReportGeneration(int configMenuItemId, List<string> keysList, List<string> valuesList, ObservableCollection<ReportConfigConditionsData> conditionsDataList)
        {
            // Group keys and numeric values go into one list of binding members. A row counts as
            // selected if either list names it.
            List<string> columnNamesValues = new List<string>();
            columnNamesValues.AddRange(keysList);
            columnNamesValues.AddRange(valuesList);

            XElement xele = new XElement("ReportConfiguration", new XAttribute("MenuItemId", configMenuItemId),
                                                                new XAttribute("UserRoleId", headerData.UserRole.Id),
                                                                new XAttribute("ApplyAll", headerData.ApplyAll));
            XElement stdXele = new XElement("StandardColumns");
            int count = 0;
            foreach (DevExpReportConfigurationData devExpRepData in bodyDataSource)
            {
                // When neither list names any column, no row is hidden here and the rows keep
                // their own IsHidden values.
                if (columnNamesValues.Count > 0)
                {
                    // This sets IsHidden on the row object inside bodyDataSource, so the row stays
                    // hidden after the save. No row is ever unhidden here.
                    if (!columnNamesValues.Contains(devExpRepData.BindingMember))
                    {
                        devExpRepData.IsHidden = true;
                    }
                }

                // count starts at 0 and rises by one per row, so this holds for every row. Each
                // row is written with RNo equal to its position in bodyDataSource, starting at 0.
                if (count < bodyDataSource.Count)
                {
                    // Boolean settings are written as 0 or 1 through Convert.ToInt32, and Width is
                    // written as an integer.
                    XElement columnElement = new XElement("Column", new  XAttribute("RNo", count),
                                                                    new XAttribute("Binding", devExpRepData.BindingMember),
                                                                    new XAttribute("ColumnName", devExpRepData.ColumnName),
                                                                    new XAttribute("Caption", devExpRepData.Caption),
                                                                    new XAttribute("DataType", devExpRepData.DataType),
                                                                    new XAttribute("Width", Convert.ToInt32(devExpRepData.Width)),
                                                                    new XAttribute("IsHidden", Convert.ToInt32(devExpRepData.IsHidden)),
                                                                    new XAttribute("Total", Convert.ToInt32(devExpRepData.Total)),
                                                                    new XAttribute("TypeId", devExpRepData.TypeId),
                                                                    new XAttribute("GroupSum", Convert.ToInt32(devExpRepData.GroupSum)),
                                                                    new XAttribute("GroupCount", Convert.ToInt32(devExpRepData.GroupCount)),
                                                                    new XAttribute("TotalSum", Convert.ToInt32(devExpRepData.TotalSum)),
                                                                    new XAttribute("TotalCount", Convert.ToInt32(devExpRepData.TotalCount)),
                                                                    new XAttribute("PivotType", Convert.ToInt32(devExpRepData.PivotType)));
                    stdXele.Add(columnElement);
                }
                count++;
            }
            // An empty bodyDataSource leaves out the StandardColumns element entirely rather than
            // writing an empty one.
            if (stdXele.HasElements)
            {
                xele.Add(stdXele);
            }
            // Sections are added in a fixed order: StandardColumns, GroupByData, Conditions, then
            // the stored formulas. Each helper appends to xele and returns it.
            xele = GetGroupByColXEle(keysList, valuesList, xele);
            xele = GetConditionsDataXEle(conditionsDataList, xele);
            // The formula element is added only when it holds at least one formula.
            if(storedFormulaXEle!=null && storedFormulaXEle.HasElements)
            xele.Add(storedFormulaXEle);
            return xele;
        }

        /// <summary>
        /// This Method is to Prepare the xMl Format for KeyData and Numeric data, which is stored in GroupByData.
        /// </summary>
        private XElement GetGroupByColXEle(List<string> groupColList, List<string> numericColList, XElement dataXEle)
        {
            // Builds a GroupByData element and adds it only when there is something to put in it.
            // For example, keys ["Branch"] and values ["Amount"] give one GroupByKeys element
            // holding a GroupByKeysData with ColumnName "Branch", followed by one GroupByValues
            // element holding a GroupByValuesData with ColumnName "Amount".
            XElement retEle = new XElement("GroupByData");
            // A null or empty key list leaves out GroupByKeys. The values are handled the same
            // way.
            if (groupColList != null && groupColList.Count > 0)
            {
                XElement keyEle = new XElement("GroupByKeys");
                foreach (string keyName in groupColList)
                {
                    XElement columnEle = new XElement("GroupByKeysData", new XAttribute("ColumnName", keyName));
                    keyEle.Add(columnEle);
                }
                retEle.Add(keyEle);
            }
            if (numericColList != null && numericColList.Count > 0)
            {
                XElement numValEle = new XElement("GroupByValues");
                foreach (string keyName in numericColList)
                {
                    XElement columnEle = new XElement("GroupByValuesData", new XAttribute("ColumnName", keyName));
                    numValEle.Add(columnEle);
                }
                retEle.Add(numValEle);
            }

            // When both lists are null or empty, dataXEle comes back unchanged.
            if (retEle.HasElements)
            {
                dataXEle.Add(retEle);
            }
            return dataXEle;
        }

        /// <summary>
        /// This Method is to get the Conditions in the Format of XML to store in ReportConfigurationData Table.
        /// </summary>
        private XElement GetConditionsDataXEle(ObservableCollection<ReportConfigConditionsData> conditionsDataList, XElement dataXEle)
        {
            // Chooses one of two formats by the number of entries. With more than one entry, each
            // entry is written as a BindingMember/Criteria/Value row. With a single entry, it is
            // written as one formula-style condition.
            XElement retEle = new XElement("Conditions");
            int count = 0;
            // An empty list also falls through to the else branch, where reading index 0 throws.
            if (conditionsDataList.Count > 1)
            {
                foreach (ReportConfigConditionsData obj in conditionsDataList)
                {
                    count++;
                    // count rises before this test, so the last entry in the list is never
                    // written. For example, three entries produce rows with RNo 1 and 2 from the
                    // first two, and the third is left out.
                    if (count < conditionsDataList.Count)
                    {
                        XElement columnEle = new XElement("ConditionsData", new XAttribute("RNo", count),
                                                                            new XAttribute("BindingMember", obj.BindingMember),
                                                                            new XAttribute("Criteria", obj.Criteria),
                                                                            new XAttribute("Value", obj.Value));
                        retEle.Add(columnEle);
                    }
                }
            }
            else
            {
                // A single entry is written only when both Value and BindingMember are non-empty.
                // In this format Value is stored as ConditionFormula and BindingMember as
                // Condition.
                if (!string.IsNullOrEmpty(conditionsDataList[0].Value) && !string.IsNullOrEmpty(conditionsDataList[0].BindingMember))
                {
                    XElement columnEle = new XElement("ConditionsData", new XAttribute("NewConditionFormat", "True"),
                                                                        new XAttribute("ConditionFormula", conditionsDataList[0].Value),
                                                                        new XAttribute("Condition", conditionsDataList[0].BindingMember));
                    retEle.Add(columnEle);
                }
            }
            if (retEle.HasElements)
            {
                dataXEle.Add(retEle);
            }
            return dataXEle;
        }

        /// <summary>
        /// This Method is to Disable the Values and Total CheckBoxes based on the DataType or the Property "IsNumericCol"
        /// </summary>
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs as each checkbox in the grid loads, with the checkbox's row object as its
            // DataContext. A row object of a different type leaves the checkbox as it is.
            CheckBox chbx = sender as CheckBox;
            DevExpReportConfigurationData rowdata = chbx.DataContext as DevExpReportConfigurationData;
            if (rowdata != null)
            {
                if (!string.IsNullOrEmpty(rowdata.DataType))
                {
                    // Text and Date columns cannot be totalled or used as values, so their
                    // checkbox is disabled. Any other non-empty DataType leaves it enabled.
                    if (rowdata.DataType == "Text" || rowdata.DataType == "Date")

                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
                else
                {
                    // When no DataType is set, the IsNumericCol flag decides instead. This handler
                    // only ever disables a checkbox and never enables one.
                    if (!rowdata.IsNumericCol)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }

        }
        #endregion

        #region Methods

        /// <summary>
        /// This method is to Modify the conditions
        /// </summary>
        private void btnModifyConditions_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region XML_Binding_ToDataGrid
        /// <summary>
        /// This Method is to assign and bind the Saved Values (Columns.....etc) from the Saved XML Data.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedDynamicReport(int reportId, long userRoleId, GridControl dg, XElement xele)
        {
            // Order matters here. bodyDataSource is emptied first, then list is rebuilt from the
            // current layout of dg, and only then is xele passed on together with dg. reportId and
            // userRoleId are not read in this method.
            bodyDataSource.Clear();
            DynamicDataGridLayoutSavingProcess(dg);
            DynamicReportBindingReportDataGridDefaultValues(dg, xele);
        }

        /// <summary>
        /// This Method is to Bind the Report Data Grid Columns By Getting the XElement.
        /// </summary>
        private void XElementBindingwithDynamicReportDataGrid(XElement xEliment)
        {

            // Expects a StandardColumns child. Its Column elements each need ColumnName, IsHidden
            // and RNo attributes.
            XElement standardCols = (XElement)xEliment.Element("StandardColumns");
            // OrderBy is stable, so visible columns (IsHidden 0) come first in their saved order,
            // followed by hidden ones. For example, A hidden, B visible and C visible become B, C,
            // A with running positions 0, 1 and 2.
            List<XElement> standardColList = standardCols.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();

            XElement stdxEle = new XElement("StandardColumns");
            int rNo = -1;
            foreach (XElement xele in standardColList)
            {
                rNo++;
                string colName = xele.Attribute("ColumnName").Value;
                // Looks up the column by name in list, which holds columns the user has moved in
                // the current grid.
                ObservableCollection<DevExpReportConfigurationData> selectedRow = new ObservableCollection<DevExpReportConfigurationData>(list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                if (selectedRow != null && selectedRow.Count > 0)
                {
                    foreach (DevExpReportConfigurationData dtRow in selectedRow)
                    {
                        // If several entries share the name, the last one sets the RNo.
                        xele.Attribute("RNo").Value = Convert.ToString(dtRow.RNoPosition);
                    }
                }
                else
                {
                    // A column that was not moved takes its position in the sorted order. In the
                    // example above, A gets RNo 2 unless list says otherwise.
                    xele.Attribute("RNo").Value = Convert.ToString(rNo);
                }
                // The RNo attribute was rewritten on the source element itself. LINQ to XML adds a
                // copy here because that element already has a parent.
                stdxEle.Add(xele);
            }

            // The rebuilt StandardColumns element, now holding the adjusted RNo values, is passed
            // on to be bound to the grid.
            DynamicBindingReportDataGrid(stdxEle);
        }
        /// <summary>
        /// This Method is to Bind the Saved Layout options for the Report Data Grid users Checked values that are checked.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(GridControl dg)
        {
            // Replaces the shared list with a new collection on every call. Only columns whose
            // VisibleIndex differs from their index in dg.Columns are recorded, that is, columns
            // the user has moved.
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int count = 0;
            foreach (GridColumn col in dg.Columns)
            {
                if (col != null)
                {
                    // count follows the column's index in dg.Columns and rises even for null
                    // entries. For example, a column at index 2 now shown at visible index 0 is
                    // recorded with RNoPosition 0.
                    if (col.VisibleIndex != count)
                    {
                        DevExpReportConfigurationData obj = new DevExpReportConfigurationData();
                        var temBind = col.Binding as Binding;
                        if (temBind != null)
                        {
                            // Only the third segment of a dotted binding path is kept. A path such
                            // as "Row.Data.Amount" gives "Amount", and a path with two segments or
                            // fewer leaves BindingMember unset.
                            var bindings = temBind.Path.Path.Split('.');
                            if (bindings != null && bindings.Count() > 2)
                                obj.BindingMember = bindings[2];

                        }
                        // The header caption from the column chooser becomes the column name,
                        // which the XML binding later matches against ColumnName.
                        obj.ColumnName = col.ActualColumnChooserHeaderCaption.ToString();
                        obj.RNoPosition = col.VisibleIndex;
                        list.Add(obj);
                    }
                }
                // count goes up for every column, recorded or not, so it stays aligned with the
                // index in the collection.
                count++;
            }

            return list;
        }

        /// <summary>
        /// This Method is to Bind the Saved Layout options for the Report Data Grid users Checked values that are checked.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DynamicDataGridLayoutSavingProcess(DataGrid dg)
        {
            // Plain DataGrid version of the same snapshot. It records moved columns by DesignName
            // and DisplayIndex but sets no BindingMember.
            list = new ObservableCollection<DevExpReportConfigurationData>();
            int count = 0;
            foreach (DataGridColumn col in dg.Columns)
            {
                // Only ReportDataGridTextColumnNew columns are examined. Columns of other types
                // are skipped, but they still advance count below.
                var temp = col as ReportDataGridTextColumnNew;
                if (temp != null)
                {
                    if (temp != null)
                        if (temp.DisplayIndex != count)
                        {
                            DevExpReportConfigurationData obj = new DevExpReportConfigurationData();
                            obj.ColumnName = temp.DesignName.ToString();
                            obj.RNoPosition = temp.DisplayIndex;
                            list.Add(obj);
                        }
                }
                // Keeps count equal to the column's index in dg.Columns, so the DisplayIndex
                // comparison is made against that index.
                count++;
            }

            return list;
        }
        #endregion
    }
}
