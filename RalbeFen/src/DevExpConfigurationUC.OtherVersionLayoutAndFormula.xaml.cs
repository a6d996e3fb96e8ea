/*
 * Reads the columns of a WPF DataGrid into layout rows, loads a saved or default report layout
 * into the configuration grid, and turns a typed formula into XML steps of operands and operators.
 * DataGridLayoutSavingProcess is the shared reader of column state: GetXElementForReportLayout and
 * both layout loaders build on it, and the loaders clear and fill the shared bodyDataSource
 * collection or bind a list derived from the stored XML to dgConfiguration. The Add button handler
 * tokenises the formula into the shared strList. XEleList then consumes strList into a FormulaData
 * element added to formulaXElement. FinalXElementPreparation merges that element into
 * storedFormulaXEle, which the database load also sets. strList must be filled before XEleList
 * runs, and formulaXElement must already exist, because XEleList adds to it.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using FenlaTra;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DevExpConfigurationUC.xaml
    /// </summary>
    public partial class DevExpConfigurationUC : UserControl
    {
        #region Methods

        #region Common Methods

        /// <summary>
        /// Builds the ReportConfiguration element saved for a report layout, with one numbered Data
        /// row for each column whose state differs from its type's default. ConfigTypeId 0 columns
        /// default to visible and type 1 columns to hidden. A column is written when it has a
        /// caption, a changed width, a non-default visibility or a moved position. Columns with any
        /// other ConfigTypeId are never written.
        /// </summary>
        public XElement GetXElementForReportLayout(DataGrid dg, int reportId)
        {
            // keyList and valueList stay empty in this method; they are only handed to
            // GetGroupByColXEle at the end.
            List<string> keyList = new List<string>();
            List<string> valueList = new List<string>();
            XElement repConfig = new XElement("ReportConfiguration",
                                  new XAttribute("MenuItemId", reportId),
                                  new XAttribute("UserRoleId", LoginUserSession._userRoleId));
            XElement repData = new XElement("ReportData");
            // rCount is the RNo of the last written row, so written rows are numbered 1, 2, 3 and
            // so on with no gaps, even when columns are skipped.
            int rCount = 0;
            ObservableCollection<DevExpReportConfigurationData> ls = DataGridLayoutSavingProcess(dg);
            foreach (DevExpReportConfigurationData item in ls)
            {
                // rCount never exceeds the number of items already visited, so this test holds for
                // every item.
                if (rCount < ls.Count)
                {
                    #region if ConfigTypeId = 0
                    if (item.ConfigTypeId == 0)
                    {
                        // A type 0 column is skipped only when it still matches its defaults: no
                        // caption, width equal to its design width, visible and not moved
                        // (RNoPosition -1). Example: an unmoved visible column resized from 100 to
                        // 120 is written, because DesignWidth != Width.
                        if (!(string.IsNullOrEmpty(item.Caption) && item.DesignWidth == item.Width && !item.IsHidden) || item.RNoPosition > -1)
                        {
                            rCount++;
                            // Widths are written as whole numbers and IsHidden as 0 or 1.
                            XElement data = new XElement("Data",
                                        new XAttribute("RNo", rCount),
                                        new XAttribute("ConfigTypeId", item.ConfigTypeId),
                                        new XAttribute("RNoPosition", item.RNoPosition),
                                        new XAttribute("ColumnName", item.ColumnName),
                                        new XAttribute("BindingMember", item.BindingMember),
                                        new XAttribute("Caption", item.Caption),
                                        new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                                        new XAttribute("Width", Convert.ToInt32(item.Width)),
                                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)));
                            repData.Add(data);
                        }
                    }
                    #endregion
                    #region if ConfigTypeId = 1
                    else if (item.ConfigTypeId == 1)
                    {
                        // Same test as for type 0, except that the default is hidden. An unmoved,
                        // uncaptioned, unresized hidden type 1 column is skipped, while making it
                        // visible causes it to be written.
                        if (!(string.IsNullOrEmpty(item.Caption) && item.DesignWidth == item.Width && item.IsHidden) || item.RNoPosition > -1)
                        {
                            rCount++;
                            XElement data = new XElement("Data",
                                        new XAttribute("RNo", rCount),
                                        new XAttribute("ConfigTypeId", item.ConfigTypeId),
                                        new XAttribute("RNoPosition", item.RNoPosition),
                                        new XAttribute("ColumnName", item.ColumnName),
                                        new XAttribute("BindingMember", item.BindingMember),
                                        new XAttribute("Caption", item.Caption),
                                        new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                            new XAttribute("Width", Convert.ToInt32(item.Width)),
                                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)));
                            repData.Add(data);
                        }
                    }
                    #endregion
                }
            }
            // The ReportData child is left out entirely when no column differs from its defaults,
            // so callers must check for it before reading its children.
            if (repData.HasElements)
            {
                repConfig.Add(repData);
            }
            #region SSPName

            // Whatever GetGroupByColXEle returns replaces repConfig and becomes the method's
            // result.
            repConfig = GetGroupByColXEle(keyList, valueList, repConfig);

            #endregion
            return repConfig;
        }

        /// <summary>
        /// Reads every non-zero-width column of the grid into a fresh collection, which is also
        /// stored in the shared list field, so each call replaces that field. Every column must be
        /// an EntryDataGridTextColumn; the typed foreach throws InvalidCastException on any other
        /// column type.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DataGridLayoutSavingProcess(DataGrid dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (EntryDataGridTextColumn coloumn in dg.Columns)
            {
                // Zero-width columns are not part of the layout and produce no row.
                if (coloumn.Width != 0)
                {
                    DevExpReportConfigurationData list1 = new DevExpReportConfigurationData();
                    // Qty, Rate and Amount columns mark the row as numeric; all other columns
                    // leave IsNumericCol at its default.
                    if (coloumn is EntryDataGridQtyColumn || coloumn is EntryDataGridRateColumn || coloumn is EntryDataGridAmountColumn)
                    {
                        list1.IsNumericCol = true;
                    }
                    list1.BindingMember = ((EntryDataGridTextColumn)coloumn).BindingMember;
                    // The caption is kept only when the header was renamed. An unchanged header
                    // (equal to DesignName) is stored as an empty string, which is what the
                    // default-state test in GetXElementForReportLayout checks for.
                    if (((EntryDataGridTextColumn)coloumn).DesignName.ToString() != coloumn.Header.ToString())
                        list1.Caption = coloumn.Header.ToString();
                    else
                        list1.Caption = string.Empty;
                    list1.ConfigTypeId = ((EntryDataGridTextColumn)coloumn).ConfigTypeId;
                    list1.ColumnName = ((EntryDataGridTextColumn)coloumn).DesignName.ToString();
                    // Widths pass through double to int, so Convert.ToInt32 rounds to the nearest
                    // whole number; for example, 120.6 becomes 121.
                    list1.DesignWidth = Convert.ToInt32(Convert.ToDouble(((EntryDataGridTextColumn)coloumn).DesignWidth));
                    list1.Width = Convert.ToInt32(Convert.ToDouble(coloumn.Width.Value));
                    // RNoPosition -1 means the column still sits at its own RNoPosition; otherwise
                    // the current DisplayIndex is recorded. Example: a column with RNoPosition 2
                    // that was dragged to display index 5 is stored with 5.
                    if (((EntryDataGridTextColumn)coloumn).RNoPosition == coloumn.DisplayIndex)
                        list1.RNoPosition = -1;
                    else
                        list1.RNoPosition = coloumn.DisplayIndex;
                    // Both Hidden and Collapsed count as hidden; only Visible counts as shown.
                    if (coloumn.Visibility == Visibility.Visible)
                    {
                        list1.IsHidden = false;
                    }
                    else
                    {
                        list1.IsHidden = true;
                    }
                    list.Add(list1);
                }
            }

            return list;
        }

        /// <summary>
        /// Loads the saved layout of a report for a user role and binds it to dgConfiguration, also
        /// restoring stored formula columns, group-by keys and values, and conditions. When the
        /// database returns nothing, the current state of dg is bound as the default layout
        /// instead.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReportLayOut(int reportId, long userRoleId, DataGrid dg)
        {
            oldFormatReport = true;
            // bodyDataSource is cleared first because the default-layout path only appends to it.
            bodyDataSource.Clear();
            // Takes the first menu entry with this id; indexing with [0] throws
            // ArgumentOutOfRangeException when the report id is not in the session's menu list.
            LandevelMenuItemData menuDataSource = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(reportId)).ToList()[0];
            // The request is a ReportConfiguration element wrapping a ReportConfigurationData
            // element that carries the MenuItemId and UserRoleId attributes.
            XElement xEle = new XElement("ReportConfiguration",
                                        new XElement("ReportConfigurationData",
                                        new XAttribute("MenuItemId", reportId),
                                        new XAttribute("UserRoleId", userRoleId)));
            string resultStr = dch.GetResultFromDataBase(LandevelEnums.SPName.LandevelUser_ReportsLayOutBrowseTest.ToString(),
                                                        xEle, LandevelEnums.TransType.LandevelUserReportsLayoutBrowse.ToString());
            if (!string.IsNullOrEmpty(resultStr))
            {
                // XElement.Parse throws when the result is not well-formed XML.
                XElement xEleBrowse = XElement.Parse(resultStr);
                // A FormulaColumn element restores the stored formulas. It becomes
                // storedFormulaXEle, which FinalXElementPreparation later merges new formulas
                // into, and its child count becomes formulaColCount.
                if (xEleBrowse.Element("FormulaColumn") != null)
                {
                    int count = xEleBrowse.Element("FormulaColumn").Elements().Count();
                    storedFormulaXEle = xEleBrowse.Element("FormulaColumn");
                    spFormulaAdd.Visibility = Visibility.Visible;
                    formulaColCount = count;
                    ExistingFormulasBinding();
                }
                // Elements never returns null, so this loop simply runs over zero or more
                // GroupByData elements. If several GroupByKeys or GroupByValues elements appear,
                // the last one read wins.
                if (xEleBrowse.Elements("GroupByData") != null)
                {
                    foreach (var item in xEleBrowse.Elements("GroupByData"))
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
                // Elements never returns null, so this block runs for every non-empty result. The
                // helper reads the conditions from the whole parsed element, and one blank
                // ReportConfigConditionsData is appended at the end of the list.
                if (xEleBrowse.Elements("Conditions") != null)
                {
                    conditionsList = new ReportConfigGroupByHelper().GetConditionsList(xEleBrowse);
                    conditionsList.Add(new ReportConfigConditionsData());
                }
                // The keys and values columns and the modify conditions button are shown only for
                // reports whose menu entry has a BaseMenuItemId above zero.
                if (menuDataSource != null && menuDataSource.BaseMenuItemId > 0)
                {
                    dgtcKeys.Visibility = Visibility.Visible;
                    dgtcValues.Visibility = Visibility.Visible;

                    btnModifyConditions.Visibility = Visibility.Visible;
                }
                if (xEleBrowse.Elements("ReportData") != null)
                {
                    // HasElements is true when the result has any child at all, such as a lone
                    // FormulaColumn. ReportData may therefore still be missing here, and
                    // gridColumnCount then stays 0.
                    if (xEleBrowse.HasElements)
                    {
                        int gridColumnCount = 0;
                        if (xEleBrowse.Element("ReportData") != null)
                        {
                            gridColumnCount = xEleBrowse.Element("ReportData").Elements().Count();
                        }
                        List<DataGridColumn> collist = GetReportDataGridColumnsList();
                        // When the stored row count equals the number of configuration grid
                        // columns, the stored values are bound directly. Any mismatch, for example
                        // 8 stored rows against 10 columns, goes through
                        // SetTheRetrivedXElementData with the column list.
                        if (collist.Count == gridColumnCount)
                        {
                            dgConfiguration.ItemsSource = GetReportDataGridConfigValues(xEleBrowse);
                        }
                        else
                        {
                            dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xEleBrowse, collist);
                        }
                    }
                    else
                    {
                        // When the parsed result has no children, the layout is rebuilt from the
                        // current columns of dg and bound in the same way.
                        XElement xEle1 = GetXElementForReportLayout(dg, reportId);
                        if (xEle1.HasElements)
                        {
                            int gridColumnCount = xEle1.Element("ReportData").Elements().Count();
                            List<DataGridColumn> collist = GetReportDataGridColumnsList();
                            if (collist.Count == gridColumnCount)
                            {
                                dgConfiguration.ItemsSource = GetReportDataGridConfigValues(xEle1);
                            }
                            else
                            {
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xEle1, collist);
                            }
                        }
                        else
                        {
                            // Reached when GetXElementForReportLayout returned an element with no
                            // children.
                            List<DataGridColumn> collist = GetReportDataGridColumnsList();
                            dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xEle1, collist);
                        }
                    }
                }
            }
            else
            {
                // With no saved layout, the current columns of dg are shown, and their present
                // widths become the design widths.
                BindingReportDataGridDefaultValuesLayout(dg);
                if (menuDataSource != null && menuDataSource.BaseMenuItemId > 0)
                {
                    dgtcKeys.Visibility = Visibility.Visible;
                    dgtcValues.Visibility = Visibility.Visible;

                    btnModifyConditions.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Appends one row per non-zero-width column of dg to bodyDataSource, skipping a column
        /// named WeekDays, and binds the collection. It does not clear bodyDataSource; callers do
        /// that first.
        /// </summary>
        private void BindingReportDataGridDefaultValuesLayout(DataGrid dg)
        {
            ObservableCollection<DevExpReportConfigurationData> list1 = DataGridLayoutSavingProcess(dg);
            if (list1 != null && list1.Count > 0)
            {
                foreach (var selectedGrid in list1)
                {
                    DevExpReportConfigurationData gridListObj = new DevExpReportConfigurationData();
                    gridListObj.ConfigTypeId = selectedGrid.ConfigTypeId;
                    gridListObj.ColumnName = selectedGrid.ColumnName.ToString();
                    gridListObj.BindingMember = selectedGrid.BindingMember;
                    // Both widths take the current width, so the present size becomes the baseline
                    // that a later change is measured against.
                    gridListObj.DesignWidth = Convert.ToInt32(selectedGrid.Width);
                    gridListObj.Width = Convert.ToInt32(selectedGrid.Width);
                    gridListObj.RNoPosition = selectedGrid.RNoPosition;
                    // Visibility comes from the column type, not from the grid: ConfigTypeId 0
                    // gives visible and any non-zero value gives hidden. Caption is not copied and
                    // keeps its default.
                    gridListObj.IsHidden = Convert.ToBoolean(selectedGrid.ConfigTypeId);
                    gridListObj.IsGroupBy = Convert.ToBoolean(selectedGrid.IsGroupBy);
                    gridListObj.IsNumericCol = Convert.ToBoolean(selectedGrid.IsNumericCol);
                    if (!gridListObj.ColumnName.Equals("WeekDays"))
                        this.bodyDataSource.Add(gridListObj);
                }
            }
            // Setting ItemsSource to null first makes the grid rebind, even when bodyDataSource is
            // the same collection it already shows.
            this.dgConfiguration.ItemsSource = null;
            this.dgConfiguration.ItemsSource = this.bodyDataSource;
        }

        /// <summary>
        /// Works like the database-backed loader but makes no database call. The layout is always
        /// derived from the current columns of dg, and no formulas, group-by data or conditions are
        /// loaded.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReportLayOutForStaticReports(int reportId, long userRoleId, DataGrid dg)
        {
            oldFormatReport = true;
            bodyDataSource.Clear();
            XElement xEle1 = GetXElementForReportLayout(dg, reportId);
            // ReportData exists only when at least one column differs from its defaults; otherwise
            // the plain default layout is bound.
            if (xEle1.Element("ReportData") != null)
            {
                int gridColumnCount = xEle1.Element("ReportData").Elements().Count();
                List<DataGridColumn> collist = GetReportDataGridColumnsList();
                if (collist.Count == gridColumnCount)
                {
                    dgConfiguration.ItemsSource = GetReportDataGridConfigValues(xEle1);
                }
                else
                {
                    dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xEle1, collist);
                }
            }
            else
            {
                BindingReportDataGridDefaultValuesLayout(dg);
            }
        }

        #endregion

        #region Formula_Changes
        /// <summary>
        /// Validates the typed formula and splits it into tokens in strList; when the formula is
        /// valid, it adds a new formula column row to bodyDataSource and records the formula as
        /// XML. Each character is checked against the previous one, held in leftParent. Names and
        /// numbers build up in name and are flushed when an operator or parenthesis follows.
        /// Example: A+B becomes (A+B), giving the tokens (, A, +, B, ). Any invalid step shows a
        /// message and returns before anything is added.
        /// </summary>
        private void btnAdd_Click_1(object sender, RoutedEventArgs e)
        {
            // When ColumnNameForLable returns false, the formula is rejected with the five-column
            // limit message and the inputs are cleared.
            if (ColumnNameForLable())
            {
                // The whole formula is wrapped in parentheses. The final character is therefore
                // always a closing parenthesis that flushes the last name, and XEleList always has
                // at least one group to reduce.
                string formulatext = "(" + txtFormulaAdd.Text + ")";
                strList = new List<string>();
                // loopList holds one entry per currently open parenthesis; it must be empty at the
                // end for the parentheses to balance.
                List<int> loopList = new List<int>();
                string leftParent = string.Empty;
                string rightParent = string.Empty;
                string name = string.Empty;
                bool isTrue = false;
                // With no rows in bodyDataSource, nothing is tokenised and isTrue stays false, so
                // the click does nothing.
                if (bodyDataSource.Count > 0)
                {
                    foreach (var item in formulatext.ToArray())
                    {
                        if (item == '(')
                        {
                            // An opening parenthesis directly after a closing one, as in (A)(B),
                            // is rejected.
                            if (leftParent == ")")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            loopList.Add(1);
                            leftParent = item.ToString();
                            // A pending name is accepted when it parses as a decimal, is
                            // DateTime.Now (replaced by today's date as text), is AsAtDate, or
                            // matches the BindingMember of exactly one row in bodyDataSource.
                            if (!string.IsNullOrEmpty(name))
                            {
                                var list2 = bodyDataSource.Where(x => x.BindingMember.Equals(name)).ToList();
                                decimal d;
                                if (decimal.TryParse(name, out d))
                                    strList.Add(name);
                                else if (name == "DateTime.Now")
                                {
                                    name = DateTime.Now.Date.ToString();
                                    strList.Add(name);
                                }
                                else if (name == "AsAtDate")
                                {
                                    strList.Add(name);
                                }
                                else if (list2 != null && list2.Count == 1)
                                    strList.Add(name);
                                else
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(item.ToString());
                                name = string.Empty;
                            }
                            else
                                strList.Add(item.ToString());
                        }
                        else if (item == ')')
                        {
                            // A closing parenthesis directly after an opening one or after an
                            // operator, as in () or (A+), is rejected.
                            if (leftParent == "(" || leftParent == "+" || leftParent == "-" || leftParent == "*" || leftParent == "/")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            leftParent = item.ToString();
                            // A closing parenthesis with nothing open, as in A)+(B, is rejected.
                            if (loopList.Count > 0)
                                loopList.Remove(1);
                            else
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            if (!string.IsNullOrEmpty(name))
                            {
                                var list2 = bodyDataSource.Where(x => x.BindingMember.Equals(name)).ToList();
                                decimal d;
                                if (decimal.TryParse(name, out d))
                                    strList.Add(name);
                                else if (name == "DateTime.Now")
                                {
                                    name = DateTime.Now.Date.ToString();
                                    strList.Add(name);
                                }
                                else if (name == "AsAtDate")
                                {
                                    strList.Add(name);
                                }
                                else if (list2 != null && list2.Count == 1)
                                    strList.Add(name);
                                else
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(item.ToString());
                                name = string.Empty;
                            }
                            else
                                strList.Add(item.ToString());
                        }
                        else if (item == '+' || item == '*' || item == '-' || item == '/')
                        {
                            // A minus may follow an opening parenthesis, so (-5*A) is allowed. No
                            // operator may follow another operator, and +, * and / may not
                            // directly follow an opening parenthesis.
                            if (item == '-')
                            {
                                if (leftParent == "+" || leftParent == "-" || leftParent == "*" || leftParent == "/")
                                {
                                    MessageBox.Show("Enter Valid Formula");
                                    return;
                                }
                            }
                            else if (leftParent == "(" || leftParent == "+" || leftParent == "-" || leftParent == "*" || leftParent == "/")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            // A minus right after an opening parenthesis starts a negative
                            // operand: it goes into name instead of becoming an operator token.
                            if (leftParent == "(" && item == '-')
                            {
                                name += item.ToString();
                            }
                            else
                                rightParent = item.ToString();
                            leftParent = item.ToString();

                            // After such a minus, name is just "-", which matches none of the
                            // accepted forms. The name != "-" test lets it through, so the
                            // following digits can build an operand such as -5.
                            if (!string.IsNullOrEmpty(name))
                            {
                                var list2 = bodyDataSource.Where(x => x.BindingMember.Equals(name)).ToList();
                                decimal b;
                                // An accepted operand is added first, followed by the operator
                                // held in rightParent.
                                if (decimal.TryParse(name, out b))
                                {
                                    strList.Add(name);
                                    strList.Add(rightParent);
                                    name = string.Empty;
                                }
                                else if (name == "DateTime.Now")
                                {
                                    name = DateTime.Now.Date.ToString();
                                    strList.Add(name);
                                    strList.Add(rightParent);
                                    name = string.Empty;
                                }
                                else if (name == "AsAtDate")
                                {
                                    strList.Add(name);
                                    strList.Add(rightParent);
                                    name = string.Empty;
                                }
                                else if (list2 != null && list2.Count == 1)
                                {
                                    strList.Add(name);
                                    strList.Add(rightParent);
                                    name = string.Empty;
                                }
                                else if (name != "-")
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                            }
                            else
                            {
                                strList.Add(rightParent);
                            }
                        }
                        else if (item != '(' && item != ')' && item != '+')
                        {
                            // A name directly after a closing parenthesis, as in (A)B, is
                            // rejected.
                            if (leftParent == ")")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            // Every other character, including a space, is appended to the current
                            // name, so "A B" is looked up as one name.
                            name += item.ToString();
                            leftParent = item.ToString();
                        }
                    }

                    isTrue = true;
                }
                // isTrue is set only when every character passed its checks. Leftover open
                // parentheses, as in (A+(B, lead to the invalid formula message below.
                if (loopList.Count == 0 & isTrue)
                {
                    // XEleList consumes strList into formulaXElement, which is why strList is
                    // reset right afterwards.
                    XEleList();
                    strList = new List<string>();
                    DevExpReportConfigurationData model = new DevExpReportConfigurationData();
                    model.ColumnName = lblFormulaAdd.Content.ToString();
                    model.Caption = txtFormulaCaptionAdd.Text;
                    model.ColumnType = comboTypeAdd.Text;
                    model.DataType = comboTypeAdd.Text;
                    // Amount, Qty, Rate and Int types are numeric, and only numeric columns can
                    // get totals from the Total check box.
                    if (model.ColumnType.Equals("Amount") || model.ColumnType.Equals("Qty") || model.ColumnType.Equals("Rate") || model.ColumnType.Equals("Int"))
                    {
                        model.IsNumericCol = true;
                    }
                    model.BindingMember = model.ColumnName;
                    // RNoPosition is the row count before the add, which places the new column
                    // last; its width starts at 150.
                    model.RNoPosition = bodyDataSource.Count;
                    model.Width = 150;
                    if (chbxTotal.IsChecked == true && model.IsNumericCol)
                    {
                        model.Total = true;
                        model.TotalSum = true;
                    }
                    bodyDataSource.Add(model);
                    // OrderBy is stable, so this moves visible rows (IsHidden false, sorting as 0)
                    // ahead of hidden ones while keeping their relative order. A new collection is
                    // created and rebound.
                    ObservableCollection<DevExpReportConfigurationData> list5 = new ObservableCollection<DevExpReportConfigurationData>(bodyDataSource.OrderBy(x => Convert.ToInt32(x.IsHidden)));
                    bodyDataSource = null;
                    bodyDataSource = list5;
                    dgConfiguration.ItemsSource = null;
                    dgConfiguration.ItemsSource = bodyDataSource;

                    // The new formula is merged into storedFormulaXEle before the existing
                    // formulas are rebound.
                    FinalXElementPreparation();
                    ExistingFormulasBinding();
                }
                else if (isTrue)
                {
                    MessageBox.Show("Enter Valid Formula");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "User can add 5 Formula Columns only.");
                txtFormulaCaptionAdd.Text = string.Empty;
                txtFormulaAdd.Text = string.Empty;
            }
        }

        /// <summary>
        /// Turns strList into a FormulaData element with one Data child per operand/operator step,
        /// adds it to formulaXElement and returns that element. Each outer pass finds the first
        /// closing parenthesis, collects the tokens back to the innermost opening parenthesis
        /// before it, writes Data elements for that group and removes the group's tokens from
        /// strList. Example: the tokens (, A, +, B, ) give one Data with Value1 A, Value2 B and
        /// Operator +, and strList ends empty.
        /// </summary>
        XElement XEleList()
        {
            // The return value of ColumnNameForLable is not used here.
            ColumnNameForLable();
            XElement xElevalueList = FormulaXElement();
            bool fPresent = false;
            // "FS" is the starting and reset value of both operands, and it stays in any operand
            // slot that was not filled.
            string val1 = "FS";
            string val2 = "FS";
            string oprat = string.Empty;
            // There is one outer pass per opening parenthesis in strList, which is enough passes
            // to reach every group.
            List<string> list7 = strList.Where(p => p.Equals("(")).ToList();
            if (list7.Count > 0)
            {
                foreach (var item in list7)
                {
                    List<int> rList = new List<int>();
                    List<string> sList = new List<string>();
                    if (strList != null)
                    {
                        int j = -1;
                        foreach (var item1 in strList)
                        {
                            #region Cmt
                            j++;
                            if (item1 == "(")
                            {
                                bool isTrue = false;
                                // An opening parenthesis followed by a negative integer, as in
                                // (-5), does not start a new group, so the negative literal stays
                                // inside the enclosing group as an operand. Only whole numbers
                                // count: -5.5 fails int.TryParse and leaves intval at 0.
                                if (strList.Count > j + 1)
                                {
                                    int intval = 0;
                                    bool parsedOk = int.TryParse(strList[j + 1], out intval);
                                    if (intval < 0)
                                    {
                                        isTrue = true;
                                    }
                                }
                                // Otherwise the group restarts, so sList and rList always hold the
                                // innermost group seen so far, with rList holding the tokens'
                                // indexes in strList.
                                if (!isTrue)
                                {
                                    sList = new List<string>();
                                    rList = new List<int>();
                                }
                                sList.Add(item1);
                                rList.Add(j);
                            }
                            else if (item1 != "(" && item1 != ")")
                            {
                                sList.Add(item1);
                                rList.Add(j);
                            }
                            else if (item1 == ")")
                            {
                                bool isTrue = false;
                                // A closing parenthesis right after a negative integer closes only
                                // that literal's parentheses and is kept as an ordinary token. The
                                // token at index 0 is never checked.
                                if (j - 1 > 0)
                                {
                                    int intval = 0;
                                    bool parsedOk = int.TryParse(strList[j - 1], out intval);
                                    if (intval < 0)
                                    {
                                        isTrue = true;
                                    }
                                }
                                if (!isTrue)
                                {
                                    sList.Add(item1);
                                    rList.Add(j);
                                    val1 = "FS";
                                    val2 = "FS";
                                    oprat = string.Empty;
                                    // Groups with more than three tokens, such as (, A, +, B, ),
                                    // contain an operation. Shorter groups, such as (, A, ), are
                                    // only removed.
                                    if (sList != null && sList.Count > 3)
                                    {
                                        bool rBraceAv = false;
                                        bool fPresent1 = false;
                                        List<int> perVal = new List<int>();
                                        foreach (var item2 in sList)
                                        {
                                            // Tokens other than operators and parentheses fill
                                            // val1 before an operator is seen and val2 after one;
                                            // perVal counts the tokens taken so far for the
                                            // current step.
                                            if (item2 != "+" && item2 != "-" && item2 != "*" && item2 != "/" && item2 != "(" && item2 != ")" && fPresent == false)
                                            {
                                                val1 = item2;
                                                perVal.Add(1);
                                            }
                                            else if (item2 == "+" || item2 == "-" || item2 == "*" || item2 == "/" && fPresent == false)
                                            {
                                                oprat = item2;
                                                fPresent = true;
                                                perVal.Add(1);
                                            }
                                            else if (item2 != "+" && item2 != "-" && item2 != "*" && item2 != "/" && item2 != "(" && item2 != ")" && fPresent == true)
                                            {
                                                val2 = item2;
                                                fPresent = false;
                                                perVal.Add(1);
                                                rBraceAv = true;
                                            }

                                            // The first step of a group is written once val2 is
                                            // filled; later steps are written after two more
                                            // tokens, with Value1 left as FS. Example: (A+B*C)
                                            // gives Data(A, B, +) and then Data(FS, C, *).
                                            if (perVal.Count > 1 && perVal.Count < 4 && rBraceAv == true && fPresent1 == false)
                                            {
                                                perVal = new List<int>();
                                                // When only one operand was filled, it is moved to
                                                // Value2 and Value1 keeps "FS".
                                                if (val1 != "FS" && val2 == "FS")
                                                {
                                                    val2 = val1;
                                                    val1 = "FS";
                                                }
                                                xElevalueList.Add(PrepareXElement(val1, val2, oprat));
                                                fPresent1 = true;
                                                val1 = "FS";
                                                val2 = "FS";
                                            }
                                            else if (perVal.Count == 2 && fPresent1 == true)
                                            {
                                                perVal = new List<int>();
                                                if (val1 != "FS" && val2 == "FS")
                                                {
                                                    val2 = val1;
                                                    val1 = "FS";
                                                }
                                                xElevalueList.Add(PrepareXElement(val1, val2, oprat));
                                                val1 = "FS";
                                                val2 = "FS";
                                            }
                                            else if (perVal.Count == 2 && fPresent1 == false && item2 == ")")
                                            {
                                                perVal = new List<int>();
                                                if (val1 != "FS" && val2 == "FS")
                                                {
                                                    val2 = val1;
                                                    val1 = "FS";
                                                }
                                                xElevalueList.Add(PrepareXElement(val1, val2, oprat));
                                                val1 = "FS";
                                                val2 = "FS";
                                            }
                                        }
                                        // Indexes are removed from the highest down so that the
                                        // lower indexes stay valid. The break is required because
                                        // strList changed while the foreach over it is still
                                        // running; the next outer pass rescans from the start.
                                        rList.Reverse();
                                        foreach (var item4 in rList)
                                        {
                                            strList.RemoveAt(item4);
                                        }
                                        break;
                                    }
                                    if (rList.Count > 0)
                                    {
                                        rList.Reverse();
                                        foreach (var item4 in rList)
                                        {
                                            strList.RemoveAt(item4);
                                        }
                                    }
                                    break;
                                }
                                else
                                {
                                    sList.Add(item1);
                                    rList.Add(j);
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
            // The FormulaData element is added to formulaXElement, which may already hold formulas
            // from earlier calls.
            formulaXElement.Add(xElevalueList);
            return formulaXElement;
        }

        /// <summary>
        /// Captures the formula's column name, caption, type, raw text and total flag (0 or 1) from
        /// the input controls.
        /// </summary>
        private XElement FormulaXElement()
        {
            XElement datalist = new XElement("FormulaData",
                                new XAttribute("ColumnName", lblFormulaAdd.Content),
                            new XAttribute("Caption", txtFormulaCaptionAdd.Text),
                            new XAttribute("ColumnType", comboTypeAdd.Text),
                                new XAttribute("Formula", txtFormulaAdd.Text),
                                new XAttribute("Total", Convert.ToInt32(chbxTotal.IsChecked)));
            return datalist;
        }

        /// <summary>
        /// Describes one step of a formula: two operands and the operator between them.
        /// </summary>
        private XElement PrepareXElement(string val1, string val2, string oprat)
        {
            XElement datalist = new XElement("Data",
                              new XAttribute("Value1", val1),
                              new XAttribute("Value2", val2),
                              new XAttribute("Operator", oprat));
            return datalist;
        }

        /// <summary>
        /// Merges each FormulaData in formulaXElement into storedFormulaXEle by ColumnName. An
        /// existing entry with the same name is removed and the new one appended; otherwise the new
        /// one is simply appended. When nothing was stored, storedFormulaXEle becomes the same
        /// element object as formulaXElement.
        /// </summary>
        private XElement FinalXElementPreparation()
        {
            if (storedFormulaXEle != null)
            {
                foreach (var item in formulaXElement.Elements())
                {
                    string name = item.Attribute("ColumnName").Value;
                    var list4 = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(name)).ToList();
                    if (list4 != null && list4.Count > 0)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(name)).Remove();
                        storedFormulaXEle.Add(item);
                    }
                    else if (list4.Count == 0)
                        storedFormulaXEle.Add(item);
                }
            }
            else
                storedFormulaXEle = formulaXElement;
            return storedFormulaXEle;
        }

        #endregion

        #endregion
    }
}
