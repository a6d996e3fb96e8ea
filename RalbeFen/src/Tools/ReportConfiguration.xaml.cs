/*
 * Builds the configuration grid for one report and lets the user define up to five calculated
 * formula columns on it. A layout is loaded either from the database through a stored-procedure
 * call, or from the report's own DataGrid for static reports and when nothing is stored. The rows
 * end up in bodyDataSource or go straight into dgConfiguration.ItemsSource. For a new formula,
 * btnAdd_Click_1 checks the text and splits it into tokens in strList, XEleList turns those tokens
 * into a FormulaData element with Data children, and FinalXElementPreparation merges it into
 * storedFormulaXEle. storedFormulaXEle is the shared store that ColumnNameForLable,
 * ExistingFormulasBinding and the remove handler all read. A formula can only be added once
 * bodyDataSource has rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ValdaVio;
using ZendaVan;
using System.Windows.Input;
using System.Windows.Documents;
using TransType = TalleTor.LandevelEnums.TransType;
namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for ReportConfiguration.xaml
    /// </summary>
    public partial class ReportConfiguration : UserControl
    {
        #region SP methods

        /// <summary>
        /// Loads the saved layout and the formula, group-by and condition settings for one report
        /// and role, then fills dgConfiguration. The DataGrid argument is read only when the
        /// database reply is empty or has no child elements.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReportLayOut(int reportId, long userRoleId, DataGrid dg)
        {
            oldFormatReport = true;
            // bodyDataSource is cleared first because BindingReportDataGridDefaultValuesLayout
            // only appends to it.
            bodyDataSource.Clear();
            // Precondition: reportId must exist in the session menu list, otherwise indexing the
            // empty list throws ArgumentOutOfRangeException before anything is loaded.
            var _MenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(reportId)).ToList()[0];
            // The request carries both ids as attributes: reportId 12 and role 3 give
            // <ReportConfiguration><ReportConfigurationData MenuItemId="12"
            // UserRoleId="3"/></ReportConfiguration>.
            XElement requestXEle = new XElement("ReportConfiguration",new XElement("ReportConfigurationData", new XAttribute("MenuItemId", reportId), new XAttribute("UserRoleId", userRoleId)));
            string strResult = dch.GetResultFromDataBase(SPName.GetReportingConfigDetails.ToString(), requestXEle, TransType.Select.ToString());
            // A null or empty reply means nothing is saved for this report and role, so the else
            // branch builds a default layout from the grid.
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement returnDataEle = XElement.Parse(strResult);
                // A FormulaColumn element holds the saved formula definitions. It becomes
                // storedFormulaXEle, which later adds and removals edit in place, and its child
                // count is kept in formulaColCount before the formula rows are drawn.
                if (returnDataEle.Element("FormulaColumn") != null)
                {
                    int count = returnDataEle.Element("FormulaColumn").Elements().Count();
                    storedFormulaXEle = returnDataEle.Element("FormulaColumn");
                    spFormulaAdd.Visibility = Visibility.Visible;
                    formulaColCount = count;
                    ExistingFormulasBinding();
                }
                if (returnDataEle.Elements("GroupByData") != null)
                {
                    // Each GroupByData element can carry GroupByKeys and GroupByValues children.
                    // keysList and valuesList are replaced rather than extended, so if several
                    // such elements come back, the last of each kind wins.
                    foreach (var xEle in returnDataEle.Elements("GroupByData"))
                    {
                        foreach (var xEle2 in xEle.Elements())
                        {
                            if (xEle2.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = new ReportConfigGroupByHelper().GetKeysList(xEle2);
                            }
                            else if (xEle2.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = new ReportConfigGroupByHelper().GetValuesList(xEle2);
                            }
                        }
                    }
                }
                if (returnDataEle.Elements("Conditions") != null)
                {
                    conditionsList = new ReportConfigGroupByHelper().GetConditionsList(returnDataEle);
                    // One empty ReportConfigConditionsData is appended after the parsed
                    // conditions, so conditionsList ends with a blank entry.
                    conditionsList.Add(new ReportConfigConditionsData());
                }
                if (_MenuItemData != null)
                {
                    // Only a report with a positive BaseMenuItemId shows the Keys and Values
                    // columns and the modify-conditions button. The same check is repeated in the
                    // no-reply branch below.
                    if (_MenuItemData.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                }

                if (returnDataEle.Elements("ReportData") != null)
                {
                    // HasElements tells whether the reply holds anything at all. If it has
                    // children but no ReportData, the count stays 0, and the merge path is taken
                    // unless the column list is empty too.
                    if (returnDataEle.HasElements)
                    {
                        int noOfItemsInXele = 0;
                        if (returnDataEle.Element("ReportData") != null)
                        {
                            noOfItemsInXele = returnDataEle.Element("ReportData").Elements().Count();
                        }
                        var viewdgcLst = GetReportDataGridColumnsList();
                        // When the saved entries and the available columns match in number, the
                        // saved values are bound as they are. Otherwise SetTheRetrivedXElementData
                        // also gets the column list; for example, 8 saved entries against 10
                        // columns take that path.
                        if (viewdgcLst.Count == noOfItemsInXele)
                        {
                            dgConfiguration.ItemsSource = GetReportDataGridConfigValues (returnDataEle);
                        }
                        else
                        {
                            dgConfiguration.ItemsSource = SetTheRetrivedXElementData(returnDataEle, viewdgcLst); 
                        }

                        
                    }
                    else
                    {

                        // A reply without child elements falls back to a layout built from the
                        // report's DataGrid, which then goes through the same count comparison.
                        var xEleFromDG = this.GetXElementForReportLayout(dg,reportId);

                        if (xEleFromDG.HasElements)
                        {
                            int noOfItemsInXele = xEleFromDG.Element("ReportData").Elements().Count();
                            var viewdgcLst = GetReportDataGridColumnsList();
                            if (viewdgcLst.Count == noOfItemsInXele)
                            {
                                dgConfiguration.ItemsSource = GetReportDataGridConfigValues(xEleFromDG);
                            }
                            else
                            {
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xEleFromDG, viewdgcLst);
                            }
                        }
                        else
                        {
                            // Even a layout element without children is handed to
                            // SetTheRetrivedXElementData together with the column list rather than
                            // bound directly.
                            var _viewAvailDGCList = GetReportDataGridColumnsList();
                            dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xEleFromDG, _viewAvailDGCList);
                        }
                    }
                }
            }
            else
            {
                // With nothing saved, the rows are copied from the report's own DataGrid into
                // bodyDataSource.
                this.BindingReportDataGridDefaultValuesLayout(dg);

                if (_MenuItemData != null)
                {
                    if (_MenuItemData.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                }

            }
        }

        /// <summary>
        /// Copies each column description that DataGridLayoutSavingProcess returns for the DataGrid
        /// argument into a new ReportConfigurationData, appends it to bodyDataSource and rebinds
        /// the grid. Callers clear bodyDataSource first, since this method only appends.
        /// </summary>
        private void BindingReportDataGridDefaultValuesLayout(DataGrid dg)
        {
            var dgItemsSource = this.DataGridLayoutSavingProcess(dg);
            // A null or empty result skips the copy, and the grid is bound to bodyDataSource as it
            // stands.
            if (dgItemsSource != null && dgItemsSource.Count > 0)
            {
                foreach (var item in dgItemsSource)
                {
                    ReportConfigurationData retValue = new ReportConfigurationData();
                    retValue.ConfigTypeId = item.ConfigTypeId;
                    retValue.ColumnName = item.ColumnName.ToString();
                    retValue.BindingMember = item.BindingMember;
                    // The current width fills both DesignWidth and Width, so a default layout
                    // starts with the two equal.
                    retValue.DesignWidth = Convert.ToInt32(item.Width);
                    retValue.Width = Convert.ToInt32(item.Width);
                    retValue.RNoPosition = item.RNoPosition;
                    retValue.IsHidden = Convert.ToBoolean(item.ConfigTypeId);
                    retValue.IsGroupBy = Convert.ToBoolean(item.IsGroupBy);
                    retValue.IsNumericCol = Convert.ToBoolean(item.IsNumericCol);
                    // The WeekDays column is kept out of the configuration list.
                    if (!retValue.ColumnName.Equals("WeekDays"))
                        this.bodyDataSource.Add(retValue);
                }
            }
            // Assigning the same collection again would not count as a property change, so
            // ItemsSource is cleared first to make the grid rebuild its rows.
            this.dgConfiguration.ItemsSource = null;
            this.dgConfiguration.ItemsSource = this.bodyDataSource;
        }

        /// <summary>
        /// Unlike the loader above, no stored procedure is called and no formula, group-by or
        /// condition settings are loaded; only the column layout is filled.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReportLayOutForStaticReports(int reportId, long userRoleId,DataGrid dg)
        {
            oldFormatReport = true;
            // As in the loader above, the list is cleared first because the default path only
            // appends.
            bodyDataSource.Clear();

            #region  Updated Code //StaticReport Layout Info should be retrieved from Binded DataGrid View.
            XElement data = this.GetXElementForReportLayout(dg,reportId);
            // Without a ReportData element, the rows are copied one by one from the grid instead.
            if (data.Element("ReportData") != null)
            {
                int noOfItemsInXele = data.Element("ReportData").Elements().Count();
                var viewdgcLst = GetReportDataGridColumnsList();
                if (viewdgcLst.Count == noOfItemsInXele)
                {
                    dgConfiguration.ItemsSource = GetReportDataGridConfigValues(data);
                }
                else
                {
                    dgConfiguration.ItemsSource = SetTheRetrivedXElementData(data, viewdgcLst);
                }

            }
            else
            {
                this.BindingReportDataGridDefaultValuesLayout(dg);
            }
            #endregion
        }

        #endregion
        #region Formula
        /// <summary>
        /// Validates the typed formula and splits it into tokens in strList. When it is valid, a
        /// new formula column is added to the grid and to storedFormulaXEle. ColumnNameForLable
        /// both picks the next free FormulaN name and blocks the add once five are in use.
        /// </summary>
        private void btnAdd_Click_1(object sender, RoutedEventArgs e)
        {
            if (ColumnNameForLable())
            {
                // The text is wrapped in one outer pair of parentheses so the whole formula is a
                // group: Qty*Rate becomes (Qty*Rate) and tokenizes to (, Qty, *, Rate, ). A
                // leading operator is therefore rejected, because it follows the added '('.
                string formula = "(" + txtFormulaAdd.Text + ")";
                strList = new List<string>();
                // intList works as a depth counter: each '(' adds an entry and each ')' removes
                // one, so an empty list at the end means the brackets balanced.
                List<int> intList = new List<int>();
                // pre holds the previous character and drives every adjacency rule below.
                string pre = string.Empty;
                string nameHolder = string.Empty;
                string name = string.Empty;
                bool elementEntry = false;

                // With no rows in bodyDataSource nothing is scanned and elementEntry stays false,
                // so the click does nothing.
                if (bodyDataSource.Count > 0)
                {
                    foreach (char c in formula.ToArray())
                    {
                        if (c == '(')
                        {
                            // A '(' directly after ')' is rejected, as in (a)(b).
                            if (pre == ")")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            intList.Add(1);
                            pre = c.ToString();

                            // The characters gathered since the last delimiter form one name,
                            // which is flushed here. It must parse as a decimal or match exactly
                            // one BindingMember, so an unknown name, or one shared by two columns,
                            // aborts the add.
                            if (!string.IsNullOrEmpty(name))
                            {
                                var colList = bodyDataSource.Where(x => x.BindingMember.Equals(name)).ToList();
                                decimal data; bool res = decimal.TryParse(name, out data);
                                if (res == true)
                                {
                                    strList.Add(name);
                                }
                                else if (colList != null && colList.Count == 1)
                                {
                                    strList.Add(name);
                                }
                                else
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(c.ToString());
                                name = string.Empty;
                            }
                            else
                            {
                                strList.Add(c.ToString());
                            }
                        }
                        else if (c == ')')
                        {
                            // A ')' right after '(' or an operator is rejected, so empty groups
                            // such as () and trailing operators such as (a+) fail.
                            if (pre == "(" || (pre == "+" || pre == "-" || pre == "*" || pre == "/"))
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            pre = c.ToString();

                            // A ')' with no open '(' left is rejected. For example, a)+b wraps to
                            // (a)+b), and its last ')' finds intList empty.
                            if (intList.Count > 0)
                                intList.Remove(1);
                            else
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }

                            if (!string.IsNullOrEmpty(name))
                            {
                                var colList = bodyDataSource.Where(x => x.BindingMember.Equals(name)).ToList();
                                decimal data; bool res = decimal.TryParse(name, out data);
                                if (res == true)
                                {
                                    strList.Add(name);
                                }
                                else if (colList != null && colList.Count == 1)
                                {
                                    strList.Add(name);
                                }
                                else
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(c.ToString());
                                name = string.Empty;
                            }
                            else
                            {
                                strList.Add(c.ToString());
                            }
                        }
                        else if (c == '+' || c == '*' || c == '-' || c == '/')
                        {
                            // An operator may not follow '(' or another operator, so a+*b fails.
                            // The pending name before it is flushed the same way as at a bracket.
                            if (pre == "(" || (pre == "+" || pre == "-" || pre == "*" || pre == "/"))
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            nameHolder = c.ToString();
                            pre = c.ToString();

                            if (!string.IsNullOrEmpty(name))
                            {
                                var colList = bodyDataSource.Where(x => x.BindingMember.Equals(name)).ToList();
                                decimal data; bool res = decimal.TryParse(name, out data);
                                if (res == true)
                                {
                                    strList.Add(name);
                                }
                                else if (colList != null && colList.Count == 1)
                                {
                                    strList.Add(name);
                                }
                                else
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(nameHolder);
                                name = string.Empty;
                            }
                            else
                            {
                                strList.Add(nameHolder);
                            }
                        }
                        else if (c != '(' || c != ')' || c != '+')
                        {
                            // Any other character extends the current name. A name may not start
                            // right after ')', so (a)b fails.
                            if (pre == ")")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            name += c.ToString();
                            pre = c.ToString();
                        }
                    }
                    elementEntry = true;
                }
                // Only a balanced formula that was actually scanned is stored. XEleList consumes
                // strList while building the FormulaData element, and strList is reset afterwards.
                if (intList.Count == 0 & elementEntry == true)
                {
                    XEleList();
                    strList = new List<string>();
                    ReportConfigurationData col = new ReportConfigurationData();
                    // The new column takes the FormulaN name chosen by ColumnNameForLable, and the
                    // same name is used as its BindingMember.
                    col.ColumnName = lblFormulaAdd.Content.ToString();
                    col.Caption = txtFormulaCaptionAdd.Text;
                    col.ColumnType = comboTypeAdd.Text;
                    col.DataType = comboTypeAdd.Text;
                    // Only the Amount, Qty and Rate types mark the column as numeric.
                    if (col.ColumnType.Equals("Amount") || col.ColumnType.Equals("Qty") || col.ColumnType.Equals("Rate"))
                    {
                        col.IsNumericCol = true;
                    }
                    col.BindingMember = col.ColumnName;
                    // RNoPosition is the count before adding, which is the new row's index: with 7
                    // rows the formula column gets 7.
                    col.RNoPosition = bodyDataSource.Count;
                    col.Width = 150;
                    if (chbxTotal.IsChecked == true) col.Total = true;

                    bodyDataSource.Add(col);
                    // OrderBy is stable, so rows keep their order except that visible rows (false
                    // converts to 0) move ahead of hidden ones (1). The sorted copy replaces
                    // bodyDataSource and is rebound.
                    var BodyDataSourceWithHidden = new ObservableCollection<ReportConfigurationData>(bodyDataSource.OrderBy(x => Convert.ToInt32(x.IsHidden)));
                    bodyDataSource = null;
                    bodyDataSource = BodyDataSourceWithHidden;
                    dgConfiguration.ItemsSource = null;
                    dgConfiguration.ItemsSource = bodyDataSource;
                    // The new FormulaData is merged into storedFormulaXEle before the formula
                    // panels are redrawn from it.
                    FinalXElementPreparation();
                    ExistingFormulasBinding();
                }
                else if (elementEntry)
                {
                    System.Windows.MessageBox.Show("Enter Valid Formula");
                }
                else { }
            }
            else
            {
                // ColumnNameForLable returned false because all five FormulaN names are taken, so
                // the inputs are cleared and nothing is added.
                msh.MessageBox(MessageType.Information, "User can add 5 Formula Columns only.");
                txtFormulaCaptionAdd.Text = string.Empty;
                txtFormulaAdd.Text = string.Empty;
            }
        }

        /// <summary>
        /// Turns the tokens in strList into Data elements under a new FormulaData element,
        /// innermost group first. Each pass finds the first ')', takes the tokens back to the
        /// nearest '(' before it, emits Data for that group and removes those tokens, so the next
        /// pass sees the enclosing group. There is one pass per '(' token.
        /// </summary>
        private XElement XEleList()
        {
            // Called again so lblFormulaAdd names the same free slot the new column will use;
            // storedFormulaXEle has not changed since btnAdd_Click_1 called it.
            ColumnNameForLable();
            XElement formulaValueInserter = FormulaXElement();
            bool operationEntery = false;
            // "FS" marks an operand slot that holds no token. It stays in Value1 or Value2 of the
            // emitted Data element, for example where the operand was an inner group that was
            // already removed.
            string val1 = "FS",val2="FS",opArator=string.Empty;
            List<string> brkLst = strList.Where(p => p.Equals("(")).ToList();

            if (brkLst.Count > 0)
            {
                foreach (string s in brkLst)
                {
                    var index = new List<int>();
                    var indValue = new List<string>();

                    if (strList != null)
                    {     
                        int i = -1;
                        foreach (string dtValue in strList)
                        {
                            i++;                           
                            if (dtValue == "(")
                            {
                                // Every '(' restarts the collection, so at the first ')' the two
                                // lists hold exactly the innermost group and its indexes in
                                // strList.
                                indValue = new List<string>();
                                index = new List<int>();
                                indValue.Add(dtValue);
                                index.Add(i);
                            }
                            else if (dtValue != "(" && dtValue != ")")
                            {
                                indValue.Add(dtValue);
                                index.Add(i);
                            }
                            else if (dtValue == ")")
                            {
                                indValue.Add(dtValue);
                                index.Add(i);
                                val1 = "FS"; val2 = "FS"; opArator = string.Empty;
                                // Only groups of more than three tokens emit Data; a group such as
                                // ( a ) is just removed.
                                if(indValue !=null && indValue.Count > 3)
                                {
                                    bool dataIn = false;
                                    bool dataInAdd = false;
                                    List<int> checkTemp = new List<int>();
                                    // Trace for (Qty*Rate): Qty fills val1, * sets opArator, Rate
                                    // fills val2 and sets dataIn, and the first test below then
                                    // emits Value1=Qty, Value2=Rate, Operator=*.
                                    foreach (string list in indValue)
                                    {
                                         if (list != "+" && list != "-" && list != "*" && list != "/" && list != "(" && list != ")" && !operationEntery)
                                        {
                                            val1 = list; checkTemp.Add(1);
                                        }
                                        else if (list == "+" || list == "-" || list == "*" || list == "/" && !operationEntery)
                                        {
                                            opArator = list;operationEntery= true; checkTemp.Add(1);
                                        }
                                        else if (list != "+" && list != "-" && list != "*" && list != "/" && list != "(" && list != ")" && operationEntery)
                                        {
                                            val2 = list;operationEntery = false; checkTemp.Add(1); dataIn = true;
                                        }
                                        if (checkTemp.Count > 1 && checkTemp.Count < 4 && dataIn && !dataInAdd)
                                        {
                                            checkTemp = new List<int>();
                                            // For (a+b)*c, the second pass sees ( * c ): only val2
                                            // is filled, so the first test emits Value1=FS,
                                            // Value2=c, Operator=*.
                                            if (!val1.Equals("FS") && val2.Equals("FS"))
                                            {
                                                // A lone operand is always moved into Value2,
                                                // leaving FS in Value1.
                                                val2 = val1; val1 = "FS";
                                            }
                                            formulaValueInserter.Add(PrepareXElement(val1, val2, opArator));
                                            dataInAdd = true;
                                            val1 = "FS"; val2 = "FS"; 
                                        }
                                        else if (checkTemp.Count == 2 && dataInAdd)
                                        {
                                            checkTemp = new List<int>();
                                            if(!val1.Equals("FS") && val2.Equals("FS"))
                                            {
                                                val2 = val1;val1 = "FS";
                                            }
                                            formulaValueInserter.Add(PrepareXElement(val1, val2, opArator));
                                            val1 = "FS"; val2 = "FS"; 
                                        }
                                        else if(checkTemp.Count == 2 && !dataInAdd && list == ")")
                                        {
                                            checkTemp = new List<int>();
                                            // For c*(a+b), the second pass sees ( c * ) and
                                            // reaches ')' with only c and *. This test then emits
                                            // Value1=FS, Value2=c, Operator=* after the swap
                                            // below.
                                            if (!val1.Equals("FS") && val2.Equals("FS"))
                                            {
                                                val2 = val1; val1 = "FS";
                                            }
                                            formulaValueInserter.Add(PrepareXElement(val1, val2, opArator));
                                            val1 = "FS"; val2 = "FS";
                                        }
                                    }
                                    // Indexes are removed highest first, so each removal leaves
                                    // the lower indexes pointing at the right tokens.
                                    index.Reverse();
                                    foreach (int value in index)
                                    {
                                        strList.RemoveAt(value);
                                    }
                                    // Breaking right after strList changes is required, because
                                    // continuing a foreach over a modified List<string> throws
                                    // InvalidOperationException.
                                    break; 
                                }
                                if(index.Count > 0)
                                {
                                    index.Reverse();
                                    foreach (int value in index)
                                    {
                                        strList.RemoveAt(value);
                                    }
                                }
                                // The same break applies after removing a short group.
                                break;
                            }
                                
                        }
                    }
                    
                }
            }
            // The built FormulaData goes into the formulaXElement field, which
            // FinalXElementPreparation then merges into storedFormulaXEle.
            formulaXElement.Add(formulaValueInserter);
            return formulaXElement;
        }

        /// <summary>
        /// Reads the add-panel inputs into one FormulaData element. Total is written as 1 or 0, and
        /// an unset (null) IsChecked also converts to 0.
        /// </summary>
        private XElement FormulaXElement()
        { 
            XElement xEle = new XElement("FormulaData",
            new XAttribute("ColumnName", lblFormulaAdd.Content),
            new XAttribute("Caption", txtFormulaCaptionAdd.Text),
            new XAttribute("ColumnType", comboTypeAdd.Text),
            new XAttribute("Formula", txtFormulaAdd.Text),
            new XAttribute("Total",Convert.ToInt32(chbxTotal.IsChecked)));
            return xEle;
        }

        /// <summary>
        /// One operation of a formula as attributes; callers pass "FS" for an empty operand slot.
        /// </summary>
        private XElement PrepareXElement(string val1, string val2, string oprat)
        {
            XElement xEle = new XElement("Data",
            new XAttribute("Value1", val1),
            new XAttribute("Value2", val2),
            new XAttribute("Operator", oprat));
            return xEle;
        }

        /// <summary>
        /// Merges every FormulaData in formulaXElement into storedFormulaXEle, replacing the entry
        /// with the same ColumnName or appending a new one. If nothing was stored yet,
        /// storedFormulaXEle becomes the formulaXElement object itself rather than a copy.
        /// </summary>
        private XElement FinalXElementPreparation()
        {
            if (storedFormulaXEle != null)
            {
                foreach (var data in formulaXElement.Elements())
                {
                    string str = data.Attribute("ColumnName").Value;
                    var dataList = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).ToList();
                    if (dataList != null && dataList.Count > 0)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        // Adding an element that already has a parent adds a copy in LINQ to XML,
                        // so data also stays in formulaXElement.
                        storedFormulaXEle.Add(data);
                    }
                    else if (dataList.Count == 0)
                        storedFormulaXEle.Add(data);
                }
            }
            else
                storedFormulaXEle = formulaXElement;
            return storedFormulaXEle;
        }
        
        /// <summary>
        /// Sets lblFormulaAdd to the first of Formula1 to Formula5 not yet in storedFormulaXEle,
        /// and returns false only when all five are present. Freed slots are reused: with Formula1
        /// and Formula3 stored, the loop counts 1 and stops at Formula2, so the label is Formula2
        /// and the result is true.
        /// </summary>
        private bool ColumnNameForLable()
        {
            if (storedFormulaXEle != null)
            {
                int forColCout = 0;
                foreach (var str in FormulaColumnList())
                {
                    var dataList = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).ToList();
                    if (dataList == null || dataList.Count == 0)
                    {
                        lblFormulaAdd.Content = str;
                        break;
                    }
                    forColCout++;
                }
                // forColCout reaches 5 only when the loop never broke, meaning every name was
                // found.
                if (forColCout == 5)
                    return false;
            }
            else
                lblFormulaAdd.Content = "Formula1";
            return true;
        }

        /// <summary>
        /// The five fixed formula column names; their count is the limit that ColumnNameForLable
        /// enforces.
        /// </summary>
        private List<string> FormulaColumnList()
        {
            List<string> list = new List<string>();
            list.Add("Formula1"); list.Add("Formula2"); list.Add("Formula3"); list.Add("Formula4"); list.Add("Formula5");
            return list;
        }

        /// <summary>
        /// Redraws the formula panels from storedFormulaXEle. The panels are cleared first, then
        /// each stored formula fills its own read-only row, chosen by its ColumnName. An entry with
        /// any other name only makes the details panel visible.
        /// </summary>
        private void ExistingFormulasBinding()
        {
            if(storedFormulaXEle != null)
            {
                ClearExistingFormulaColumns();

                foreach (XElement formula in storedFormulaXEle.Elements())
                {
                    spFormulaDetials.Visibility = Visibility.Visible;
                    if (formula.Attribute("ColumnName").Value == "Formula1")
                    {
                        wpFormula1.Visibility = Visibility.Visible;
                        txtFormula1.IsEnabled = false;
                        txtFormulaCaption1.IsEnabled = false;
                        comboType1.IsEnabled = false;
                        comboType1.Text = formula.Attribute("ColumnType").Value;
                        txtFormula1.Text = formula.Attribute("Formula").Value;
                        txtFormulaCaption1.Text = formula.Attribute("Caption").Value;
                    }
                    else if (formula.Attribute("ColumnName").Value == "Formula2")
                    {
                        wpFormula2.Visibility = Visibility.Visible;
                        txtFormula2.IsEnabled = false;
                        txtFormulaCaption2.IsEnabled = false;
                        comboType2.IsEnabled = false;
                        txtFormula2.Text = formula.Attribute("Formula").Value;
                        comboType2.Text = formula.Attribute("ColumnType").Value;
                        txtFormulaCaption2.Text = formula.Attribute("Caption").Value;
                    }
                    else if (formula.Attribute("ColumnName").Value == "Formula3")
                    {
                        wpFormula3.Visibility = Visibility.Visible;
                        txtFormula3.IsEnabled = false;
                        comboType3.IsEnabled = false;
                        txtFormulaCaption3.IsEnabled = false;
                        txtFormula3.Text = formula.Attribute("Formula").Value;
                        comboType3.Text = formula.Attribute("ColumnType").Value;
                        txtFormulaCaption3.Text = formula.Attribute("Caption").Value;
                    }
                    else if (formula.Attribute("ColumnName").Value == "Formula4")
                    {
                        wpFormula4.Visibility = Visibility.Visible;
                        txtFormula4.IsEnabled = false;
                        comboType4.IsEnabled = false;
                        txtFormulaCaption4.IsEnabled = false;
                        txtFormula4.Text = formula.Attribute("Formula").Value;
                        comboType4.Text = formula.Attribute("ColumnType").Value;
                        txtFormulaCaption4.Text = formula.Attribute("Caption").Value;
                    }
                    else if (formula.Attribute("ColumnName").Value == "Formula5")
                    {
                        wpFormula5.Visibility = Visibility.Visible;
                        txtFormula5.IsEnabled = false;
                        comboType5.IsEnabled = false;
                        txtFormulaCaption5.IsEnabled = false;
                        txtFormula5.Text = formula.Attribute("Formula").Value;
                        comboType5.Text = formula.Attribute("ColumnType").Value;
                        txtFormulaCaption5.Text = formula.Attribute("Caption").Value;
                    }
                }
            
            }
        }
        
        #endregion
        #region EditFormula
        /// <summary>
        /// Opens the formula panel and redraws the stored formulas, but only once the configuration
        /// grid has rows, matching the check in btnAdd_Click_1.
        /// </summary>
        private void btnFormulaColumns_Click(object sender, RoutedEventArgs e)
        {
            if(bodyDataSource.Count>0)
            {
                spFormulaAdd.Visibility = Visibility.Visible;
                ExistingFormulasBinding();
            }
        }

        /// <summary>
        /// Lets only letters, digits, '.', brackets and the four operators reach the box. Setting
        /// Handled to true drops the input, so a typed space never ends up inside a name token.
        /// </summary>
        private void txtFormula_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Text))
            {
                // Every character is checked, since the input can hold more than one character,
                // for example composed input.
                if (e.Text.All(key => char.IsDigit(key) || char.IsLetter(key) || key == '.' || key == '(' || key == ')' || key == '*' || key == '-' || key == '+' || key == '/'))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Removes the formula whose name lblFormula2 shows: its stored FormulaData and the first
        /// grid row with that ColumnName. The panel row's inputs are then cleared and the row
        /// collapsed.
        /// </summary>
        private void btnF2Remove_Click(object sender, RoutedEventArgs e)
        {
            if (storedFormulaXEle != null)
            {
                string str = lblFormula2.Content.ToString();
                foreach (XElement formula in storedFormulaXEle.Elements())
                {
                    if (formula.Attribute("ColumnName").Value == str)
                    {
                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).Remove();
                        var removeItem = bodyDataSource.Where(x => x.ColumnName.Equals(str)).ToList();
                        if (removeItem != null && removeItem.Count > 0)
                        {
                            bodyDataSource.Remove(removeItem[0]);
                        }
                        dgConfiguration.ItemsSource = null;
                        dgConfiguration.ItemsSource = bodyDataSource;
                    }
                }
                // The row is collapsed and cleared even when no stored formula had that name.
                wpFormula2.Visibility = Visibility.Collapsed;
                txtFormula2.Text = string.Empty;
                comboType2.Text = string.Empty;
                txtFormulaCaption2.Text = string.Empty;
            }
        }

        #endregion
    }
}
