/*
 * Loads the column layout of a report into the dgConfiguration grid through bodyDataSource, and
 * lets the user add formula columns to it. The layout comes from the stored procedure's XML when
 * it returns any, and otherwise from the passed data grid. Formula columns go through three steps
 * in order. btnAdd_Click_1 checks the typed expression character by character and turns it into
 * tokens in strList. XEleList reduces those tokens into Data elements inside a FormulaData
 * element. FinalXElementPreparation merges the result into storedFormulaXEle, which
 * ExistingFormulasBinding then shows as read-only rows. ColumnNameForLable must run before
 * FormulaXElement, because it writes the free slot name into lblFormulaAdd.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ValdaVio;
using RalbeFen.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;


namespace RalbeFen.Tools
{
    public partial class DevExpReportConfigNewUC : UserControl
    {
        #region Getting Configuration Values Of SelectedReportLayOut

        /// <summary>
        /// Sends MenuItemId and UserRoleId as XML to USP_GetReportLayoutConfigurationDetails. A
        /// non-empty result is parsed for formula columns, group-by keys and values, conditions and
        /// ReportData. An empty result falls back to the default layout built from dg. In both
        /// paths, a menu item whose BaseMenuItemId is above zero also reveals the keys and values
        /// columns and the modify-conditions button.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReportLayOut(int reportId, long userRoleId, DataGrid dg)
        {
            oldFormatReport = true;//if we get data then that is old format report to save & load

            // Cleared first so that the default-layout path appends to an empty collection rather
            // than to rows left from the previously loaded report.
            bodyDataSource.Clear();

            // Indexing [0] requires at least one menu item with this MenuItemId in the session
            // list; an empty match throws here, before any database call.
            var baseMenuItemId = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(reportId)).ToList()[0];

            // For reportId 12 and userRoleId 3 this builds
            // <ReportConfiguration><ReportConfigurationData MenuItemId="12"
            // UserRoleId="3"/></ReportConfiguration> as the request to the stored procedure.
            XElement configurationXML = new XElement("ReportConfiguration"
                                        , new XElement("ReportConfigurationData"
                                                            , new XAttribute("MenuItemId", reportId)
                                                            , new XAttribute("UserRoleId", userRoleId)
                                                       )
                                        );

            string ReportXML = dch.GetResultFromDataBase(SPName.USP_GetReportLayoutConfigurationDetails.ToString(), configurationXML, TransType.Select.ToString());

            // A null or empty string means no layout is stored for this menu item and role, and
            // the else branch at the end builds one from the grid.
            if (!string.IsNullOrEmpty(ReportXML))
            {
                XElement report = XElement.Parse(ReportXML);

                // The FormulaColumn element is kept as storedFormulaXEle, so that newly added
                // formulas can be merged into it and its child count recorded as formulaColCount.
                if (report.Element("FormulaColumn") != null)
                {
                    int count = report.Element("FormulaColumn").Elements().Count();
                    storedFormulaXEle = report.Element("FormulaColumn");

                    spFormulaAdd.Visibility = Visibility.Visible;
                    formulaColCount = count;

                    // Runs after storedFormulaXEle is assigned, since it draws the formula rows
                    // from that field.
                    ExistingFormulasBinding();
                }


                // Elements() returns an empty sequence when there is no GroupByData, so the loop
                // simply does nothing in that case.
                if (report.Elements("GroupByData") != null)
                {
                    foreach (XElement groubByElements in report.Elements("GroupByData"))
                    {
                        foreach (XElement groubByEle in groubByElements.Elements())
                        {
                            if (groubByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A fresh helper is created for each element. If several
                                // GroupByData blocks hold GroupByKeys, the last one read replaces
                                // the earlier lists.
                                keysList = new ReportConfigGroupByHelper().GetKeysList(groubByEle);
                            }
                            else if (groubByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = new ReportConfigGroupByHelper().GetValuesList(groubByEle);
                            }
                        }
                    }

                }

                if (report.Elements("Conditions") != null)
                {
                    // The conditions are read from the whole report element, and one blank
                    // ReportConfigConditionsData is appended after the loaded entries.
                    conditionsList = new ReportConfigGroupByHelper().GetConditionsList(report);
                    conditionsList.Add(new ReportConfigConditionsData());
                }

                if (baseMenuItemId != null)
                {
                    if (baseMenuItemId.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                }

                if (report.Elements("ReportData") != null)
                {
                    // HasElements is true when the report has any child, including only
                    // FormulaColumn or GroupByData. In that case a missing ReportData leaves
                    // reportColumnCount at 0, which is then compared with the UI column count.
                    if (report.HasElements)
                    {
                        int reportColumnCount = 0;
                        if (report.Element("ReportData") != null)
                        {
                            reportColumnCount = report.Element("ReportData").Elements().Count();
                        }

                        // When the saved column count equals the UI column count, the XML alone
                        // supplies the rows. Otherwise the XML is passed together with the UI
                        // column list to SetTheRetrivedXElementData.
                        List<DataGridColumn> reportColumnsFromUI = GetReportDataGridColumnsList();
                        //if number of columns in UI are same as in the report xml
                        if (reportColumnsFromUI.Count == reportColumnCount)
                        {
                            dgConfiguration.ItemsSource = GetReportDataGridConfigValues(report);
                        }
                        else
                        {
                            dgConfiguration.ItemsSource = SetTheRetrivedXElementData(report, reportColumnsFromUI);
                        }
                    }
                    else
                    {
                        // A report with no children at all is treated as having no saved columns,
                        // and a layout element is built from the passed grid instead.
                        XElement reportLayoutXelement = GetXElementForReportLayout(dg, reportId);

                        if (reportLayoutXelement.HasElements)
                        {
                            // This assumes that a layout element with children always contains a
                            // ReportData element.
                            int reportColumnCount = reportLayoutXelement.Element("ReportData").Elements().Count();

                            List<DataGridColumn> reportColumnsFromUI = GetReportDataGridColumnsList();
                            //if number of columns in UI are same as in the report xml
                            if (reportColumnsFromUI.Count == reportColumnCount)
                            {
                                dgConfiguration.ItemsSource = GetReportDataGridConfigValues(reportLayoutXelement);
                            }
                            else
                            {
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(reportLayoutXelement, reportColumnsFromUI);
                            }
                        }
                        else
                        {
                            // Even a layout element without children is passed on with the UI
                            // columns, so the grid is still filled from the columns shown in the
                            // UI.
                            List<DataGridColumn> reportColumnsFromUI = GetReportDataGridColumnsList();
                            dgConfiguration.ItemsSource = SetTheRetrivedXElementData(reportLayoutXelement, reportColumnsFromUI);
                        }
                    }
                }
            }
            else
            {
                // No stored layout: the grid's own columns become the configuration rows.
                BindingReportDataGridDefaultValuesLayout(dg);

                if (baseMenuItemId != null)
                {
                    if (baseMenuItemId.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                }

            }
        }

        /// <summary>
        /// Copies each entry returned by DataGridLayoutSavingProcess(dg) into a new
        /// DevExpReportConfigurationData appended to bodyDataSource, then rebinds the grid. A null
        /// or empty result leaves bodyDataSource as it was, so callers clear it beforehand.
        /// </summary>
        private void BindingReportDataGridDefaultValuesLayout(DataGrid dg)
        {

            ObservableCollection<DevExpReportConfigurationData> _reportConfigLists = DataGridLayoutSavingProcess(dg);

             if (_reportConfigLists != null && _reportConfigLists.Count > 0)
            {
           foreach (DevExpReportConfigurationData assignFalse in _reportConfigLists)
            {
            DevExpReportConfigurationData modifiedRecord = new DevExpReportConfigurationData();
            modifiedRecord.ConfigTypeId = assignFalse.ConfigTypeId;
            modifiedRecord.ColumnName = assignFalse.ColumnName.ToString();
            modifiedRecord.BindingMember = assignFalse.BindingMember;
            // Width is converted to an integer and used for both DesignWidth and Width, so the
            // design width starts equal to the current width.
            modifiedRecord.DesignWidth = Convert.ToInt32(assignFalse.Width);
            modifiedRecord.Width = Convert.ToInt32(assignFalse.Width);
            modifiedRecord.RNoPosition = assignFalse.RNoPosition;
            // IsHidden is taken from ConfigTypeId, not from a hidden flag; for a numeric id,
            // Convert.ToBoolean gives false only for 0 and true for any other value.
            modifiedRecord.IsHidden = Convert.ToBoolean(assignFalse.ConfigTypeId);
            modifiedRecord.IsGroupBy = Convert.ToBoolean(assignFalse.IsGroupBy);
            modifiedRecord.IsNumericCol = Convert.ToBoolean(assignFalse.IsNumericCol);

            if (!modifiedRecord.ColumnName.Equals("WeekDays"))//added for W.H Graph layout not showing issue
            bodyDataSource.Add(modifiedRecord);
            }
            }

            // Setting ItemsSource to null before assigning it again makes the grid rebind even
            // when bodyDataSource is the same collection instance as before.
            dgConfiguration.ItemsSource = null;
            dgConfiguration.ItemsSource = bodyDataSource;
        }

        #region For Grouping
        /// <summary>
        /// Used for static reports, where no database lookup is made: the layout element is always
        /// built from dg. The same column-count comparison picks how the rows are filled, and a
        /// layout without ReportData falls back to the default layout.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReportLayOutForStaticReports(int reportId, long userRoleId, DataGrid dg)
        {
            oldFormatReport = true;//if we get data then that is old format report to save & load

            bodyDataSource.Clear();

            XElement reportLayoutXelement = GetXElementForReportLayout(dg, reportId);

            // Unlike the stored path, this tests for the ReportData element itself rather than for
            // HasElements.
            if (reportLayoutXelement.Element("ReportData") != null)
            {
                int reportColumnCount = reportLayoutXelement.Element("ReportData").Elements().Count();

                List<DataGridColumn> reportColumnsFromUI = GetReportDataGridColumnsList();
                //if number of columns in UI are same as in the report xml
                if (reportColumnsFromUI.Count == reportColumnCount)
                {
                    dgConfiguration.ItemsSource = GetReportDataGridConfigValues(reportLayoutXelement);
                }
                else
                {
                    dgConfiguration.ItemsSource = SetTheRetrivedXElementData(reportLayoutXelement, reportColumnsFromUI);
                }
            }
            else
            {
            BindingReportDataGridDefaultValuesLayout(dg);
            }
        }
                #endregion
        #endregion


        #region Show Columns Formula Columns

        //Added for formula columns adding
        private void btnAdd_Click_1(object sender, RoutedEventArgs e)
        {
            // ColumnNameForLable returns false only when all five formula slots are taken; when it
            // returns true, it has also written the first free slot name into lblFormulaAdd.
            if (ColumnNameForLable() == true)
            {
                // Wrapping the input in parentheses makes the whole expression one group, and the
                // final ')' flushes the last operand. For example, "A+B" becomes "(A+B)" and ends
                // as the tokens ( A + B ).
                string sqlFormula = "(" + txtFormulaAdd.Text + ")";
                // strList is a field because XEleList reads and consumes these tokens after
                // validation.
                strList = new List<string>();
                // Serves as a depth counter: each '(' adds an entry and each ')' removes one. The
                // formula is accepted only when it is empty at the end.
                List<int> countParen = new List<int>();
                // preOprt holds the previous character, or the operator just seen, and drives
                // every adjacency check. postOprt holds the operator waiting to be written after
                // the pending operand.
                string preOprt = string.Empty;
                string postOprt = string.Empty;
                string finalOprt = string.Empty;
                string temp = string.Empty;
                string temp1 = string.Empty;
                // Becomes true only after the character loop has run, which needs at least one row
                // in bodyDataSource. With no rows, the click does nothing and shows no message.
                bool isPreviousNum = false;
                if (bodyDataSource.Count > 0)
                { 
                    
                // Operand characters build up in temp. At each parenthesis or operator, temp is
                // checked and written to strList ahead of that symbol, then emptied.
                foreach (char formul in sqlFormula.ToArray())
                {
                    if (formul == '(')
                    {
                        // A '(' directly after ')' is rejected, as in "(A)(B)".
                        if (preOprt == ")")
                        {
                            MessageBox.Show("Enter Valid Formula");
                                return;
                        }
                        countParen.Add(1);
                        preOprt = formul.ToString();
                        // An operand directly before '(' is checked like any other operand. It is
                        // accepted if it is a decimal literal, the text DateTime.Now, the text
                        // AsAtDate, or exactly one BindingMember in bodyDataSource.
                        if (!string.IsNullOrEmpty(temp))
                        {
                            // Requiring exactly one match means that a name matching no column, or
                            // two rows with the same BindingMember, is refused as a column name.
                            var ExistingCol = bodyDataSource.ToList().Where(x => x.BindingMember.Equals(temp)).ToList();
                            decimal dec;
                            if (decimal.TryParse(temp, out dec))
                            {
                                strList.Add(temp);
                            }
                            else if (temp == "DateTime.Now")
                            {
                                // DateTime.Now is replaced by today's date at midnight, in string
                                // form, when the formula is added. The token is therefore fixed
                                // date text, while the Formula attribute keeps the typed text.
                                DateTime dt = DateTime.Now;
                                dt = dt.Date;
                                temp = dt.ToString();
                                strList.Add(temp);                            
                            }
                            else if (temp == "AsAtDate")
                            {

                                strList.Add(temp);
                            }
                            else if (ExistingCol!=null && ExistingCol.Count==1)
                            {
                                    strList.Add(temp);

                            }
                            else
                            {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                            }
                            strList.Add(formul.ToString());
                            temp = string.Empty;
                        }
                        else
                        {
                            strList.Add(formul.ToString());
                        }

                    }
                    else if (formul == ')')
                    {
                        // A ')' directly after '(' or after an operator is rejected, as in "()" or
                        // "(A+)".
                        if (preOprt == "(" || preOprt == "+" || preOprt == "-" || preOprt == "*" || preOprt == "/")
                        {
                            MessageBox.Show("Enter Valid Formula");
                                return;
                        }
                        preOprt = formul.ToString();
                        // A ')' with no open '(' left is rejected. For example, "A)" becomes
                        // "(A))", and the second ')' finds the depth at zero.
                        if (countParen.Count > 0)
                        {
                            countParen.Remove(1);
                        }
                        else
                        {
                            MessageBox.Show("Enter Valid Formula");
                                return;
                        }
                        if (!string.IsNullOrEmpty(temp))
                        {
                            var ExistingCol = bodyDataSource.ToList().Where(x => x.BindingMember.Equals(temp)).ToList();
                            decimal dec;
                            if (decimal.TryParse(temp, out dec))
                            {
                                strList.Add(temp);
                            }
                            else if (temp == "DateTime.Now")
                            {
                                DateTime dt = DateTime.Now;
                                dt = dt.Date;
                                temp = dt.ToString();
                                strList.Add(temp);                            
                            }
                            else if (temp == "AsAtDate")
                            {
                                strList.Add(temp);
                            }
                            else if (ExistingCol != null && ExistingCol.Count == 1)
                            {
                                strList.Add(temp);
                            }
                            else
                            {
                                MessageBox.Show("Enter Valid Column Name");
                                    return;
                            }
                            strList.Add(formul.ToString());
                            temp = string.Empty;
                        }
                        else
                        {
                            strList.Add(formul.ToString());
                        }
                    }
                    else if (formul == '+' || formul == '*' || formul == '-' || formul == '/')
                    {
                        // A '-' may follow '(' as a sign but may not follow another operator. The
                        // other operators are also rejected straight after '('.
                        if (formul == '-')
                        {
                            if (preOprt == "+" || preOprt == "-" || preOprt == "*" || preOprt == "/")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                        }
                        else if (preOprt == "(" || preOprt == "+" || preOprt == "-" || preOprt == "*" || preOprt == "/")
                        {
                            MessageBox.Show("Enter Valid Formula");
                                return;
                        }
                        // After '(' the minus becomes part of the operand rather than an operator,
                        // and postOprt keeps its earlier value. For "(-5)", the wrapped "((-5))"
                        // leaves temp holding "-", then "-5", which decimal.TryParse accepts at
                        // the next ')'.
                        if(preOprt=="(" && formul=='-')
                        {
                            temp += formul.ToString();
                        }
                        else 
                        postOprt = formul.ToString();
                        preOprt = formul.ToString();
                        if (!string.IsNullOrEmpty(temp))
                        {
                            var ExistingCol = bodyDataSource.ToList().Where(x => x.BindingMember.Equals(temp)).ToList();
                            decimal dec;
                            if (decimal.TryParse(temp, out dec))
                            {
                                strList.Add(temp);
                                strList.Add(postOprt);
                                temp = string.Empty;
                            }
                            else if (temp == "DateTime.Now")
                            {
                                DateTime dt = DateTime.Now;
                                dt = dt.Date;
                                        temp = dt.ToString();
                                strList.Add(temp);
                                strList.Add(postOprt);
                                temp = string.Empty;
                            }
                            else if (temp == "AsAtDate")
                            {

                                strList.Add(temp);
                                strList.Add(postOprt);
                                temp = string.Empty;
                            }
                            else if (ExistingCol != null && ExistingCol.Count == 1)
                            {
                                strList.Add(temp);
                                strList.Add(postOprt);
                                temp = string.Empty;
                            }
                            else
                            {
                                // A lone "-" left in temp by a sign is let through without an
                                // error, so that the digits after it can build up the negative
                                // number.
                                if (temp == "-")
                                { }
                                else
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;

                                }
                            }
                        }
                        else
                        {
                            // An operator that follows ')' has no pending operand; for "(A)+B"
                            // only the "+" is written here.
                            strList.Add(postOprt);
                        }
                    }
                    else if (formul != 40 || formul != 41 || formul != 43 || formul != 42 || formul != 45 || formul != 47)
                    {
                        if (formul != '(' && formul != ')' && formul != '+' && formul != '*' && formul != '-' && formul != '/')
                        {
                            // An operand character directly after ')' is rejected, as in "(A)B".
                            if (preOprt == ")")
                            {
                                    MessageBox.Show("Enter Valid Formula");
                                    return;
                            }
                            temp += formul.ToString();
                            preOprt = formul.ToString();
                        }
                    }
                }
                    // Set once after the character loop has run, which happens only when
                    // bodyDataSource has rows.
                    isPreviousNum = true;
                }
                // Balanced parentheses with a completed scan: the tokens are turned into XML and
                // the new column is added to the layout.
                if (countParen.Count == 0 && isPreviousNum)
                {
                    // XEleList consumes strList, so the list is recreated afterwards for the next
                    // formula.
                    XEleList();
                    strList = new List<string>();
                    DevExpReportConfigurationData modifiedRecord = new DevExpReportConfigurationData();
                    modifiedRecord.ColumnName = lblFormulaAdd.Content.ToString();//ColumnName connects to the formula caption
                    modifiedRecord.Caption = txtFormulaCaptionAdd.Text;
                    modifiedRecord.ColumnType = comboTypeAdd.Text;
                    modifiedRecord.DataType = comboTypeAdd.Text;
                    // Only the Amount, Qty, Rate and Int types mark the column as numeric, and
                    // only a numeric column can take the Total and TotalSum flags below.
                    if (modifiedRecord.ColumnType.Equals("Amount") || modifiedRecord.ColumnType.Equals("Qty") || modifiedRecord.ColumnType.Equals("Rate") || modifiedRecord.ColumnType.Equals("Int"))
                    {
                        modifiedRecord.IsNumericCol = true;
                    }
                    modifiedRecord.BindingMember = modifiedRecord.ColumnName;
                    // The position equals the row count before the add, which puts the new column
                    // after all existing rows; for 8 rows, it gets position 8.
                    modifiedRecord.RNoPosition = bodyDataSource.Count; ;
                    modifiedRecord.Width= 150;
                    if (chbxTotal.IsChecked == true && modifiedRecord.IsNumericCol)
                    {
                        modifiedRecord.Total = true;
                        modifiedRecord.TotalSum = true;
                    }
                    bodyDataSource.Add(modifiedRecord);
                    // Convert.ToInt32 maps visible rows to 0 and hidden rows to 1. The stable
                    // OrderBy therefore moves hidden columns after visible ones and keeps the
                    // order within each group.
                    var filtered = new ObservableCollection<DevExpReportConfigurationData>(bodyDataSource.OrderBy(x => Convert.ToInt32(x.IsHidden)));
                    bodyDataSource = null;
                    bodyDataSource = filtered;
                    dgConfiguration.ItemsSource = null;
                    dgConfiguration.ItemsSource = bodyDataSource;
                    // Merges the new FormulaData into storedFormulaXEle; the returned element is
                    // not used here. ExistingFormulasBinding then redraws the formula rows from
                    // the merged element.
                    FinalXElementPreparation();
                    ExistingFormulasBinding();
                }
                else if (isPreviousNum)
                {
                    MessageBox.Show("Enter Valid Formula");
                }
                else
                { }
            }
            else
            {
                // All five slots Formula1 to Formula5 are taken, so the entry is refused and both
                // input boxes are emptied.
                msh.MessageBox(MessageType.Validation, "User can add 5 Formula Columns only.");

                txtFormulaCaptionAdd.Text = string.Empty;
                txtFormulaAdd.Text = string.Empty;
                return;
            }
        }

        /// <summary>
        /// Reduces the token list in strList, innermost group first. It makes one pass for each "("
        /// token, and each pass reduces at most one group. A pass collects the tokens from the
        /// latest "(" up to the next ")", writes a Data element for each operator in order with no
        /// precedence, removes the used positions from strList and restarts. "(A+B)*C" gives
        /// Data(A,B,+), then Data(FS,C,*).
        /// </summary>
        private XElement XEleList()
        {
            // Called again so that lblFormulaAdd holds the free slot name before FormulaXElement
            // copies it into the ColumnName attribute.
            ColumnNameForLable();
            XElement saveEle = FormulaXElement();

            bool isFirst = false;
            // "FS" marks an operand that has not been set. A Data element written while an operand
            // is still "FS" keeps that text in Value1 or Value2.
            string operand1 = "FS";
            string operand2 = "FS";

            string oper = string.Empty;
            // The number of "(" tokens fixes how many reduction passes run, since each pass
            // removes at most one group.
            List<string> parenthesisList = strList.Where(p => p.Equals("(")).ToList();

            if (parenthesisList.Count > 0)
            {
                foreach (string countFormula in parenthesisList)
                {
                    List<int> countRemove = new List<int>();
                    List<string> removeData = new List<string>();
                    if (strList != null)
                    {
                        int count = -1;
                        foreach (string inLoopFormula in strList)
                        {
                            count = 1 + count;
                            if (inLoopFormula == "(")
                            {
                                var isNumeric = false;
                                // When the token after "(" parses as a negative integer, such as
                                // "-5", the collected tokens are not reset. A parenthesised
                                // negative number therefore stays inside the enclosing group
                                // instead of forming its own.
                                if (strList.Count > count + 1)
                                {
                                    var send = 0;
                                    var par1 = int.TryParse(strList[count + 1], out send);
                                    if (send < 0)
                                    {
                                        isNumeric = true;
                                    }
                                }
                                // Any other "(" starts a new candidate group, so the tokens
                                // gathered for an outer group are dropped until its inner groups
                                // are reduced.
                                if (!isNumeric)
                                {
                                    removeData = new List<string>();
                                    countRemove = new List<int>();
                                }
                                removeData.Add(inLoopFormula);
                                countRemove.Add(count);
                            }
                            else if ((inLoopFormula != "(") && (inLoopFormula != ")"))
                            {
                                removeData.Add(inLoopFormula);
                                countRemove.Add(count);

                            }
                            else if (inLoopFormula == ")")
                            {
                                var isNumeric = false;
                                // The matching check for ")": a ")" right after a negative integer
                                // is kept as a plain token and does not close the group.
                                if ((count - 1) > 0)
                                {
                                    var send = 0;
                                    var par1 = int.TryParse(strList[count - 1], out send);
                                    if (send < 0)
                                    {
                                        isNumeric = true;
                                    }
                                }
                                if (!isNumeric)
                                {
                                    removeData.Add(inLoopFormula);
                                    countRemove.Add(count);
                                    operand1 = "FS";
                                    operand2 = "FS";
                                    oper = string.Empty;
                                    // More than three tokens means the group holds at least one
                                    // operator, as in ( A + B ), which has five tokens.
                                    if (removeData != null && removeData.Count > 3)
                                    {
                                        bool isAdd = false;
                                        bool isNewData = false;
                                        List<int> removeTest = new List<int>();
                                        foreach (var removeDa in removeData)
                                        {
                                            // The first operand is stored as operand1. An operator
                                            // sets isFirst, and the next operand then fills
                                            // operand2. removeTest counts how many pieces have
                                            // been seen since the last Data element was written.
                                            if (removeDa != "+" && removeDa != "-" && removeDa != "*" && removeDa != "/" && removeDa != "(" && removeDa != ")" && !isFirst)
                                            {
                                                operand1 = removeDa;
                                                removeTest.Add(1);
                                            }
                                            else if (removeDa == "+" || removeDa == "-" || removeDa == "*" || removeDa == "/" && !isFirst)
                                            {
                                                oper = removeDa;
                                                isFirst = true;
                                                removeTest.Add(1);

                                            }
                                            else if ((removeDa != "+" && removeDa != "-" && removeDa != "*" && removeDa != "/" && removeDa != "(" && removeDa != ")") && isFirst)
                                            {
                                                operand2 = removeDa;
                                                isFirst = false;
                                                removeTest.Add(1);
                                                isAdd = true;
                                            }


                                            // The first Data in a group is written once both
                                            // operands and the operator are seen, here as three
                                            // pieces. For "(A+B*C)", this writes Data(A,B,+) and
                                            // sets isNewData.
                                            if (removeTest.Count > 1 && removeTest.Count < 4 && isAdd && !isNewData)
                                            {
                                                removeTest = new List<int>();
                                                if (operand1 != "FS" && operand2 == "FS")
                                                {
                                                    operand2 = operand1;
                                                    operand1 = "FS";
                                                }
                                                saveEle.Add(PrepareXElement(operand1, operand2, oper));
                                                isNewData = true;
                                                operand1 = "FS";
                                                operand2 = "FS";
                                            }
                                            else if (removeTest.Count == 2 && isNewData)
                                            {
                                                removeTest = new List<int>();

                                                // If only operand1 was filled, it moves into Value2,
                                                // so a lone operand always sits in Value2 with
                                                // Value1 left as "FS".
                                                if (operand1 != "FS" && operand2 == "FS")
                                                {
                                                    operand2 = operand1;
                                                    operand1 = "FS";
                                                }
                                                saveEle.Add(PrepareXElement(operand1, operand2, oper));
                                                operand1 = "FS";
                                                operand2 = "FS";

                                            }
                                            else if (removeTest.Count == 2 && !isNewData && removeDa == ")")
                                            {
                                                removeTest = new List<int>();
                                                if (operand1 != "FS" && operand2 == "FS")
                                                {
                                                    operand2 = operand1;
                                                    operand1 = "FS";
                                                }
                                                saveEle.Add(PrepareXElement(operand1, operand2, oper));
                                                operand1 = "FS";
                                                operand2 = "FS";
                                            }
                                        }


                                        // Positions are removed from the highest down, so that
                                        // each removal leaves the lower indices still valid.
                                        countRemove.Reverse();
                                        foreach (int data in countRemove)
                                        {
                                            strList.RemoveAt(data);
                                        }
                                        // strList was changed during the enumeration, so the pass
                                        // ends here and the outer loop starts a new scan.
                                        break;
                                    }
                                    else
                                    {
                                        if (countRemove.Count > 0)
                                        {
                                            // A group holding a single operand keeps that operand in place for the enclosing group.
                                            if (removeData.Count == 3)
                                            {
                                                countRemove.RemoveAt(1);
                                            }
                                            countRemove.Reverse();
                                            foreach (int data in countRemove)
                                            {
                                                strList.RemoveAt(data);
                                            }
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    removeData.Add(inLoopFormula);
                                    countRemove.Add(count);
                                }
                            }
                        }
                    }
                }
            }
            // formulaXElement holds the FormulaData elements of this session, and
            // FinalXElementPreparation merges them into the stored formulas.
            formulaXElement.Add(saveEle);


            return formulaXElement;
        }

        /// <summary>
        /// Describes the formula being added with its slot name, caption, type, typed formula text,
        /// and a Total flag of 1 when the checkbox is checked or 0 otherwise (Convert.ToInt32 turns
        /// an unchecked or null state into 0). XEleList fills this element with Data children.
        /// </summary>
        private XElement FormulaXElement()
        {
            XElement formulaXEle = new XElement("FormulaData",
                        new XAttribute("ColumnName", lblFormulaAdd.Content),
                        new XAttribute("Caption", txtFormulaCaptionAdd.Text),
                        new XAttribute("ColumnType", comboTypeAdd.Text),
                        new XAttribute("Formula", txtFormulaAdd.Text),
                        new XAttribute("Total", Convert.ToInt32(chbxTotal.IsChecked))
                );

            return formulaXEle;
        }

        /// <summary>
        /// Writes one operation as a Data element, for example Value1="A" Value2="B" Operator="+".
        /// </summary>
        private XElement PrepareXElement(string val1, string val2, string oprat)
        {
            XElement dataForm = new XElement("Data", new XAttribute("Value1", val1),
                    new XAttribute("Value2", val2), new XAttribute("Operator", oprat));

            return dataForm;
        }

        /// <summary>
        /// Merges by ColumnName: a stored entry with the same slot name is removed and the new one
        /// appended; a new name is simply appended. When nothing was stored, storedFormulaXEle
        /// becomes the same instance as formulaXElement, so later additions to either field appear
        /// in both.
        /// </summary>
        private XElement FinalXElementPreparation()
        {
            if (storedFormulaXEle != null)
            {
                foreach (var ele in formulaXElement.Elements())
                {
                    var name = ele.Attribute("ColumnName").Value;
                    var d = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(name)).ToList();

                    if (d != null && d.Count > 0)
                    {

                        storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(name)).Remove();
                        storedFormulaXEle.Add(ele);
                    }
                    else if (d.Count == 0)
                        storedFormulaXEle.Add(ele);
                }
            }
            else
                storedFormulaXEle = formulaXElement;

            return storedFormulaXEle;
        }


        /// <summary>
        /// Walks the slots Formula1 to Formula5 in order and puts the first one without a stored
        /// entry into lblFormulaAdd. With Formula1 and Formula3 stored, the label becomes Formula2,
        /// count stops at 1, and the method returns true. Only five taken slots leave count at 5
        /// and return false. With nothing stored, the answer is always Formula1.
        /// </summary>
        private bool ColumnNameForLable()
        {
            if (storedFormulaXEle != null)
            {
                int count = 0;
                foreach (string str in FormulaColumnList())
                {
                    var d = storedFormulaXEle.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(str)).ToList();

                    if (d == null || d.Count == 0)
                    {
                        lblFormulaAdd.Content = str;
                        break;
                    }
                    count++;
                }

                if (count == 5)
                {
                    return false;
                }
            }
            else
                lblFormulaAdd.Content = "Formula1";

            return true;
        }

        /// <summary>
        /// The order of this list decides which free slot is filled first, and its five entries set
        /// the limit ColumnNameForLable checks.
        /// </summary>
        private List<string> FormulaColumnList()
        {
            List<string> formulas = new List<string>();
            formulas.Add("Formula1");
            formulas.Add("Formula2");
            formulas.Add("Formula3");
            formulas.Add("Formula4");
            formulas.Add("Formula5");

            return formulas;
        }



        /// <summary>
        /// Clears the formula rows through ClearExistingFormulaColumns, then shows one read-only
        /// row for each stored element named Formula1 to Formula5. Elements with other names are
        /// skipped, and the details panel is shown only when at least one element exists.
        /// </summary>
        private void ExistingFormulasBinding()
        {
            if (storedFormulaXEle != null)
            {
                ClearExistingFormulaColumns();

                foreach (XElement element in storedFormulaXEle.Elements())
                {
                    spFormulaDetials.Visibility = Visibility.Visible;

                    if (element.Attribute("ColumnName").Value == "Formula1")
                    {
                        wpFormula1.Visibility = Visibility.Visible;

                        txtFormula1.IsEnabled = false;
                        txtFormulaCaption1.IsEnabled = false;
                        comboType1.IsEnabled = false;

                        comboType1.Text = element.Attribute("ColumnType").Value;
                        txtFormula1.Text = element.Attribute("Formula").Value;
                        txtFormulaCaption1.Text = element.Attribute("Caption").Value;
                    }
                    else if (element.Attribute("ColumnName").Value == "Formula2")
                    {
                        wpFormula2.Visibility = Visibility.Visible;

                        txtFormula2.IsEnabled = false;
                        txtFormulaCaption2.IsEnabled = false;
                        comboType2.IsEnabled = false;

                        txtFormula2.Text = element.Attribute("Formula").Value;
                        comboType2.Text = element.Attribute("ColumnType").Value;
                        txtFormulaCaption2.Text = element.Attribute("Caption").Value;
                    }
                    else if (element.Attribute("ColumnName").Value == "Formula3")
                    {
                        wpFormula3.Visibility = Visibility.Visible;

                        txtFormula3.IsEnabled = false;
                        comboType3.IsEnabled = false;
                        txtFormulaCaption3.IsEnabled = false;

                        txtFormula3.Text = element.Attribute("Formula").Value;
                        comboType3.Text = element.Attribute("ColumnType").Value;
                        txtFormulaCaption3.Text = element.Attribute("Caption").Value;

                    }
                    else if (element.Attribute("ColumnName").Value == "Formula4")
                    {
                        wpFormula4.Visibility = Visibility.Visible;

                        txtFormula4.IsEnabled = false;
                        comboType4.IsEnabled = false;
                        txtFormulaCaption4.IsEnabled = false;

                        txtFormula4.Text = element.Attribute("Formula").Value;
                        comboType4.Text = element.Attribute("ColumnType").Value;
                        txtFormulaCaption4.Text = element.Attribute("Caption").Value;
                    }
                    else if (element.Attribute("ColumnName").Value == "Formula5")
                    {
                        wpFormula5.Visibility = Visibility.Visible;

                        txtFormula5.IsEnabled = false;
                        comboType5.IsEnabled = false;
                        txtFormulaCaption5.IsEnabled = false;

                        txtFormula5.Text = element.Attribute("Formula").Value;
                        comboType5.Text = element.Attribute("ColumnType").Value;
                        txtFormulaCaption5.Text = element.Attribute("Caption").Value;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens the add-formula panel only when bodyDataSource has rows, the same condition
        /// btnAdd_Click_1 needs for its scan to run.
        /// </summary>
        private void btnFormulaColumns_Click(object sender, RoutedEventArgs e)
        {
            if (bodyDataSource.Count > 0)
            {
            spFormulaAdd.Visibility = Visibility.Visible;

            ExistingFormulasBinding();
            }
        }
    }
}
