/*
 * Builds the XML that saves a report's grid layout, and lets the user define up to seven formula
 * columns for the report. GetXElementForReportLayout reads the grid through
 * DataGridLayoutSavingProcess, writes one Data element per changed column, and then passes the
 * result to GetGroupByColXEle. The add-formula button checks the typed formula character by
 * character and builds the strList token list. XEleList then folds each bracket group of those
 * tokens into Value1/Operator/Value2 elements under a FormulaData element.
 * FinalXElementPreparation merges that FormulaData into storedFormulaXEle by column name, and
 * ColumnNameForLable and ExistingFormulasBinding read the stored element to pick the next free
 * name and to show existing formulas. The methods share state through fields such as strList,
 * formulaXElement, storedFormulaXEle and bodyDataSource, so validation must run before XEleList
 * and the merge must run after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpressReportConfiguration.xaml
    /// </summary>
    public partial class DevExpressReportConfiguration : UserControl
    {
        /// <summary>
        /// Get Xml report column attributes like ReportId Renowposition,Column name, Binding Member, Caption, Designwidth, Width, IsHidden.
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="reportId"></param>
        /// <returns></returns>
        public XElement GetXElementForReportLayout(DataGrid dg, int reportId)
        {
            // This list and the next are created empty here and are passed unchanged to
            // GetGroupByColXEle at the end.
            List<string> calfcolumn = new List<string>();
            List<string> dictranscolumn = new List<string>();
            // Root element: the reportId argument is stored as its MenuItemId attribute and the
            // logged-in user's role id as UserRoleId, so each layout carries both the menu item
            // and the role it belongs to.
            XElement colXEle = new XElement("ReportConfiguration",
                  new XAttribute("MenuItemId", reportId), new XAttribute("UserRoleId", LoginUserSession._userRoleId));

            // Collects one Data child per saved column, and is attached to the root only if at
            // least one Data was written.
            XElement colXEle2 = new XElement("ReportData");
            // RNo numbers the written Data rows from 1 upward; skipped columns do not use up a
            // number, so the sequence has no gaps.
            int RNo = 0;

            // Rebuilds the column snapshot from the grid; columns of zero width are already left
            // out there.
            ObservableCollection<DevExpReportConfigurationData> lst = DataGridLayoutSavingProcess(dg);

            foreach (DevExpReportConfigurationData Dlist in lst)
            {
                if (RNo < lst.Count)
                {
                    //COLUMN DATA
                    if (Dlist.ConfigTypeId == 0)
                    {
                        // A column row is kept only if something differs from its design: its own
                        // caption, a width other than the design width, being hidden, or a moved
                        // position (RNoPosition not -1). For example, a row with an empty caption,
                        // widths 120/120, visible and RNoPosition -1 is skipped, while the same
                        // column dragged to display index 3 is written.
                        if (!(!string.IsNullOrEmpty(Dlist.Caption) || Dlist.DesignWidth != Dlist.Width || Dlist.IsHidden) && Dlist.RNoPosition <= -1)
                            continue;
                        RNo = RNo + 1;
                        // The widths are written as whole numbers and IsHidden as 1 or 0, since
                        // Convert.ToInt32 of a bool gives 1 for true and 0 for false.
                        XElement dataLayout = new XElement("Data",
                            new XAttribute("RNo", RNo),
                            new XAttribute("ConfigTypeId", Dlist.ConfigTypeId),
                            new XAttribute("RNoPosition", Dlist.RNoPosition),
                            new XAttribute("ColumnName", Dlist.ColumnName),
                            new XAttribute("BindingMember", Dlist.BindingMember),
                            new XAttribute("Caption", Dlist.Caption),
                            new XAttribute("DesignWidth", Convert.ToInt32(Dlist.DesignWidth)),
                            new XAttribute("Width", Convert.ToInt32(Dlist.Width)),
                            new XAttribute("IsHidden", Convert.ToInt32(Dlist.IsHidden))
                            );
                        colXEle2.Add(dataLayout);
                    }
                    //CALCULATIONDATA
                    else if (Dlist.ConfigTypeId == 1)
                    {
                        // Calculation rows use a different visibility test: one is skipped only
                        // when it has no caption, an unchanged width, no move, and is hidden, so a
                        // visible calculation column is always written.
                        if (!(!string.IsNullOrEmpty(Dlist.Caption) || Dlist.DesignWidth != Dlist.Width || !Dlist.IsHidden) &&
                            Dlist.RNoPosition <= -1)
                            continue;
                        RNo = RNo + 1;
                        XElement dataLayout = new XElement("Data",
                            new XAttribute("RNo", RNo),
                            new XAttribute("ConfigTypeId", Dlist.ConfigTypeId),
                            new XAttribute("RNoPosition", Dlist.RNoPosition),
                            new XAttribute("ColumnName", Dlist.ColumnName),
                            new XAttribute("BindingMember", Dlist.BindingMember),
                            new XAttribute("Caption", Dlist.Caption),
                            new XAttribute("DesignWidth", Convert.ToInt32(Dlist.DesignWidth)),
                            new XAttribute("Width", Convert.ToInt32(Dlist.Width)),
                            new XAttribute("IsHidden", Convert.ToInt32(Dlist.IsHidden))
                            );
                        colXEle2.Add(dataLayout);
                    }
                }
            }
            //REPORTDATA
            if (colXEle2.HasElements)
            {
                // An empty ReportData is never attached, so a layout with no changes yields only
                // the root plus whatever GetGroupByColXEle adds.
                colXEle.Add(colXEle2);
            }
            //GROUPBY
            colXEle = GetGroupByColXEle(calfcolumn, dictranscolumn, colXEle);

            // The element returned is whatever GetGroupByColXEle handed back, which need not be
            // the root built above.
            return colXEle;
        }

        /// <summary>
        /// Common method to form a layout collection out of all datagrid columns.
        /// </summary>
        /// <param name="dg"></param>
        /// <returns></returns>
        ObservableCollection<DevExpReportConfigurationData> DataGridLayoutSavingProcess(DataGrid dg)
        {
            // Assigns the shared list field rather than a local, so the snapshot stays on the
            // control after this returns and each call replaces it.
            list = new ObservableCollection<DevExpReportConfigurationData>();
            // The foreach casts every grid column to EntryDataGridTextColumn, so a grid holding
            // any other column type throws InvalidCastException here.
            foreach (EntryDataGridTextColumn col in dg.Columns)
            {
                // Columns of zero width are treated as absent and get no layout entry.
                if (col.Width == (DataGridLength)0)
                    continue;
                DevExpReportConfigurationData re = new DevExpReportConfigurationData();
                // Quantity, rate and amount columns are flagged numeric; other column types keep
                // the default value of the new object.
                if (col is EntryDataGridQtyColumn || col is EntryDataGridRateColumn ||
                    col is EntryDataGridAmountColumn)
                {
                    re.IsNumericCol = true;
                }
                re.BindingMember = col.BindingMember;
                // A caption is stored only when the header was renamed; a header equal to
                // DesignName gives an empty caption, so the saved layout records only overrides.
                if (col.DesignName.ToString() != col.Header.ToString())
                    re.Caption = col.Header.ToString();
                else
                    re.Caption = string.Empty;
                re.ConfigTypeId = col.ConfigTypeId;
                re.ColumnName = col.DesignName.ToString();
                // Convert.ToInt32 of a double rounds to the nearest whole number, with halves
                // going to the even one, so a width of 120.5 becomes 120 and 121.5 becomes 122.
                re.DesignWidth = Convert.ToInt32(Convert.ToDouble(col.DesignWidth));
                re.Width = Convert.ToInt32(Convert.ToDouble(col.Width.Value));
                // -1 marks a column that is still at its RNoPosition; otherwise the current
                // DisplayIndex is kept. For example, RNoPosition 2 shown at index 5 records 5.
                if (col.RNoPosition == col.DisplayIndex)
                    re.RNoPosition = -1;
                else
                    re.RNoPosition = col.DisplayIndex;
                // Only Visible counts as shown; both Hidden and Collapsed give IsHidden true.
                if (col.Visibility == Visibility.Visible)
                {
                    re.IsHidden = false;
                }
                else
                {
                    re.IsHidden = true;
                }
                list.Add(re);
            }
            return list;
        }

        /// <summary>
        /// Method to add new formula column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click_1(object sender, RoutedEventArgs e)
        {
            // ColumnNameForLable puts the next free FormulaN name into lblFormulaAdd, and returns
            // false once all seven names are used, which leads to the message at the bottom.
            if (ColumnNameForLable())
            {
                // The whole formula is wrapped in one more pair of brackets so that the last
                // operand is always flushed by a closing bracket; Qty*Rate is scanned as
                // (Qty*Rate).
                string excelFormula = "(" + txtFormulaAdd.Text + ")";
                // strList is a field shared with XEleList; it receives the tokens in order:
                // brackets, operators and validated operands.
                strList = new List<string>();
                // Each open bracket adds an entry and each close bracket removes one, so the list
                // is empty only when the brackets balance.
                List<int> bracketCount = new List<int>();
                // repretValue holds the previous character scanned; it is used to reject sequences
                // such as )( , (+ , ++ or )Qty.
                string repretValue = string.Empty;
                string handlingOprator = string.Empty;
                string fieldName = string.Empty;
                bool formuladatasucess = false;
                // With no body rows, no operand could be checked, so nothing is scanned and
                // formuladatasucess stays false, which makes the click end without a message.
                if (bodyDataSource.Count > 0)
                {
                    foreach (char x in excelFormula.ToArray())
                    {
                        string[] totalstring = { "+", "-", "*", "/" };

                        // An open bracket directly after a close bracket is rejected.
                        if (x == '(')
                        {
                            if (repretValue == ")")
                            {
                                System.Windows.MessageBox.Show("Enter Valid Formula"); return;
                            }
                            bracketCount.Add(1);
                            repretValue = x.ToString();
                            // An operand typed right before '(' is validated and emitted before
                            // the bracket.
                            if (!string.IsNullOrEmpty(fieldName))
                            {
                                // Finds the rows whose BindingMember equals the collected text
                                // exactly, case included; how many there are is tested below.
                                var bodyDataSourceCR = bodyDataSource.Where(o => o.BindingMember.Equals(fieldName)).ToList<DevExpReportConfigurationData>();
                                decimal result;
                                // An operand is accepted if it parses as a decimal, is the literal
                                // DateTime.Now (replaced by today's date as text), is AsAtDate
                                // (kept as is), or equals the BindingMember of exactly one body
                                // row; a name matching zero rows or several rows is rejected.
                                if (decimal.TryParse(fieldName, out result))
                                    strList.Add(fieldName);
                                else if (fieldName == "DateTime.Now")
                                {
                                    // Only the date part is kept, so the token is today's date at
                                    // midnight, formatted by the current culture.
                                    DateTime date = DateTime.Now.Date;
                                    fieldName = date.ToString();
                                    strList.Add(fieldName);
                                }
                                else if (fieldName == "AsAtDate")
                                {
                                    strList.Add(fieldName);
                                }
                                else if ((bodyDataSourceCR != null && bodyDataSourceCR.Count == 1))
                                    strList.Add(fieldName);
                                else
                                {
                                    System.Windows.MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(x.ToString());
                                fieldName = string.Empty;
                            }
                            else
                                strList.Add(x.ToString());
                        }
                        else if (x == ')')
                        {
                            // A close bracket may not follow an open bracket or an operator, so ()
                            // and (Qty+) are rejected.
                            if (repretValue == "(" || totalstring.Any(s => repretValue.Contains(s)))
                            {
                                System.Windows.MessageBox.Show("Enter Valid Formula"); return;
                            }
                            repretValue = x.ToString();
                            // A close bracket with no open bracket pending is an error; typing
                            // Qty) is scanned as (Qty)) and fails on the second bracket.
                            if (bracketCount.Count > 0)
                                bracketCount.Remove(1);
                            else
                            {
                                System.Windows.MessageBox.Show("Enter Valid Formula"); return;
                            }

                            // The operand before the bracket goes through the same checks as at an
                            // open bracket, and the bracket then follows it in strList.
                            if (!string.IsNullOrEmpty(fieldName))
                            {
                                var bodyDataSourceCR = bodyDataSource.Where(o => o.BindingMember.Equals(fieldName)).ToList<DevExpReportConfigurationData>();
                                decimal result;
                                if (decimal.TryParse(fieldName, out result))
                                    strList.Add(fieldName);
                                else if (fieldName == "DateTime.Now")
                                {
                                    DateTime date = DateTime.Now.Date;
                                    fieldName = date.ToString();
                                    strList.Add(fieldName);
                                }
                                else if (fieldName == "AsAtDate")
                                {
                                    strList.Add(fieldName);
                                }
                                else if ((bodyDataSourceCR != null && bodyDataSourceCR.Count == 1))
                                    strList.Add(fieldName);
                                else
                                {
                                    System.Windows.MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(x.ToString());
                                fieldName = string.Empty;
                            }
                            else
                                strList.Add(x.ToString());
                        }

                        else if (x == '+' || x == '*' || x == '-' || x == '/')
                        {
                            // A minus is refused only after another operator, so it is allowed
                            // right after an open bracket as a sign; the other operators are
                            // refused after an open bracket or after another operator.
                            if (x == '-')
                            {
                                if (totalstring.Any(s => repretValue.Contains(s)))
                                {
                                    System.Windows.MessageBox.Show("Enter Valid Formula"); return;
                                }
                            }
                            else if (repretValue == "(" || totalstring.Any(s => repretValue.Contains(s)))
                            {
                                System.Windows.MessageBox.Show("Enter Valid Formula"); return;
                            }

                            // A minus right after '(' becomes the first character of the operand,
                            // so (-5*Qty) gives the token -5; handlingOprator is not changed in
                            // that case.
                            if (repretValue == "(" && x == '-')
                            {
                                fieldName = fieldName + x.ToString();
                            }
                            else
                                handlingOprator = x.ToString();
                            repretValue = x.ToString();
                            // Flushes a pending operand: the operand is emitted first and then the
                            // operator.
                            if (!string.IsNullOrEmpty(fieldName))
                            {
                                var bodyDataSourceCR = bodyDataSource.Where(o => o.BindingMember.Equals(fieldName)).ToList<DevExpReportConfigurationData>();
                                decimal result;
                                if (decimal.TryParse(fieldName, out result))
                                {
                                    strList.Add(fieldName);
                                    strList.Add(handlingOprator);
                                    fieldName = string.Empty;
                                }
                                else if (fieldName == "DateTime.Now")
                                {
                                    DateTime date = DateTime.Now.Date;
                                    fieldName = date.ToString();
                                    strList.Add(fieldName);
                                    strList.Add(handlingOprator);
                                    fieldName = string.Empty;
                                }
                                else if (fieldName == "AsAtDate")
                                {
                                    strList.Add(fieldName);
                                    strList.Add(handlingOprator);
                                    fieldName = string.Empty;
                                }
                                else if ((bodyDataSourceCR != null && bodyDataSourceCR.Count == 1))
                                {
                                    strList.Add(fieldName);
                                    strList.Add(handlingOprator);
                                    fieldName = string.Empty;
                                }
                                else if (fieldName == "-")
                                {
                                }
                                else
                                {
                                    // Any other operand is rejected here; a lone - collected as a
                                    // sign reaches the empty branch above instead and stays in
                                    // fieldName, so the digits that follow join it.
                                    System.Windows.MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                            }
                            else
                                strList.Add(handlingOprator);
                        }
                        else if (x != '(' && x != ')' && x != '+')
                        {
                            // Operand characters may not follow a close bracket, so (Qty)Rate is
                            // rejected.
                            if (repretValue == ")")
                            {
                                System.Windows.MessageBox.Show("Enter Valid Formula"); return;
                            }
                            // Every other character, including digits, letters, dots and spaces,
                            // is appended to the operand being collected.
                            fieldName += x.ToString();
                            repretValue = x.ToString();
                        }
                    }
                    // Set only after the whole text is scanned without an early return, and only
                    // when body rows exist.
                    formuladatasucess = true;
                }
                // The formula is kept only if every bracket was closed; for example, (Qty*Rate
                // leaves one entry and shows the message below.
                if (bracketCount.Count == 0 & formuladatasucess)
                {
                    // Turns strList into Data elements under a new FormulaData and appends it to
                    // formulaXElement, removing tokens from strList as it goes; strList is reset
                    // again right after.
                    XEleList();
                    //Clear
                    strList = new List<string>();
                    // The formula also becomes a body row, named and bound by its FormulaN name,
                    // so it appears in the configuration grid.
                    DevExpReportConfigurationData listItem = new DevExpReportConfigurationData();
                    listItem.ColumnName = lblFormulaAdd.Content.ToString();
                    listItem.Caption = txtFormulaCaptionAdd.Text;
                    listItem.ColumnType = comboTypeAdd.Text;
                    listItem.DataType = comboTypeAdd.Text;
                    // Only the Amount, Qty, Rate and Int types count as numeric, and only numeric
                    // formulas can be totalled below.
                    if (listItem.ColumnType.Equals("Amount") ||
                        listItem.ColumnType.Equals("Qty") || listItem.ColumnType.Equals("Rate") ||
                        listItem.ColumnType.Equals("Int"))
                    {
                        listItem.IsNumericCol = true;
                    }
                    listItem.BindingMember = listItem.ColumnName;
                    // The new row's position is the row count before it is added, which places it
                    // after the current rows; with 10 rows it gets 10.
                    listItem.RNoPosition = bodyDataSource.Count;
                    // New formula columns start 150 wide.
                    listItem.Width = 150;
                    if (chbxTotal.IsChecked == true && listItem.IsNumericCol)
                    {
                        listItem.Total = true;
                        listItem.TotalSum = true;
                    }
                    bodyDataSource.Add(listItem);
                    // LINQ OrderBy is stable, so sorting on IsHidden as 0/1 moves hidden rows
                    // after visible ones while keeping the order within each group.
                    ObservableCollection<DevExpReportConfigurationData> newList =
                    new ObservableCollection<DevExpReportConfigurationData>(bodyDataSource.OrderBy(x => Convert.ToInt32(x.IsHidden)));
                    bodyDataSource = null;
                    bodyDataSource = newList;
                    // The grid is pointed at the new collection, because bodyDataSource now refers
                    // to a different object than the grid was bound to.
                    dgConfiguration.ItemsSource = null;
                    dgConfiguration.ItemsSource = bodyDataSource;
                    // Merges the new FormulaData into storedFormulaXEle; this must follow
                    // XEleList, and ExistingFormulasBinding must follow it to show the stored
                    // formulas.
                    FinalXElementPreparation();
                    ExistingFormulasBinding();
                }
                else
                {
                    // The message appears only for unbalanced brackets; when there are no body
                    // rows the click ends silently.
                    if (formuladatasucess)
                    {
                        System.Windows.MessageBox.Show("Enter Valid Formula");
                    }
                }
            }
            else
            {
                // All seven FormulaN names are taken; the inputs are cleared so the refused
                // formula is not left in the boxes.
                msh.MessageBox(MessageType.Information, "User can add 7 Formula Columns only.");
                txtFormulaCaptionAdd.Text = string.Empty;
                txtFormulaAdd.Text = string.Empty;
            }

        }

        /// <summary>
        /// Method to Prepare xelement out of formula which you are all configured.
        /// </summary>
        /// <returns></returns>
        XElement XEleList()
        {
            // Refreshes lblFormulaAdd, whose content becomes the ColumnName of the FormulaData
            // built next.
            ColumnNameForLable();
            XElement myXEle = FormulaXElement();
            // op1, op2 and opval hold the left operand, right operand and operator of the pair
            // being read. FS in an operand slot means no operand was read for it in this group,
            // which is what Value1 holds when an operator continues from an earlier result.
            bool opcheck = false;
            string op1 = "FS";
            string op2 = "FS";
            string opval = string.Empty;
            // Makes one pass per open bracket in the token list. Each pass rescans strList from
            // the start, handles the first group that closes, removes its tokens and stops, so
            // inner groups are handled before the groups around them.
            List<string> list = strList.Where(p => p.Equals("(")).ToList();
            if (list.Count > 0)
            {
                foreach (string item in list)
                {
                    List<int> ints = new List<int>();
                    List<string> duplicateList = new List<string>();
                    if (strList != null)
                    {
                        //Check the "(" bracket value less than 0 or not
                        int num1 = -1;
                        foreach (string item2 in strList)
                        {
                            num1++;
                            // An open bracket starts a new group and drops whatever was collected,
                            // unless the next token parses as a negative whole number; such a
                            // bracket stays in the current group instead.
                            if (item2 == "(")
                            {
                                bool ismokay = false;
                                if (strList.Count > num1 + 1)
                                {
                                    int strNum = 0;
                                    bool baolen = Int32.TryParse(strList[num1 + 1], out strNum);
                                    // Int32.TryParse leaves strNum at 0 on failure, so only tokens
                                    // such as -5 count here; -1.5 or a name does not.
                                    if (strNum < 0)
                                    {
                                        ismokay = true;
                                    }
                                }
                                if (!ismokay)
                                {
                                    duplicateList = new List<string>();
                                    ints = new List<int>();
                                }
                                duplicateList.Add(item2); //Add to new List
                                ints.Add(num1);
                            }
                            else if (item2 != "(" && item2 != ")")
                            {
                                // Operands and operators are collected together with their index
                                // in strList, so they can be removed once the group is processed.
                                duplicateList.Add(item2);
                                ints.Add(num1);
                            }
                            else if (item2 == ")")
                            {
                                bool ismokay = false;
                                //Check the ")" brackets value less than 0 or not
                                if (num1 - 1 > 0)
                                {
                                    int strNum = 0;
                                    bool baolen = Int32.TryParse(strList[num1 - 1], out strNum);
                                    if (strNum < 0)
                                    {
                                        ismokay = true;
                                    }
                                }
                                if (!ismokay)
                                {
                                    duplicateList.Add(item2);
                                    ints.Add(num1);
                                    op1 = "FS";
                                    op2 = "FS";
                                    opval = string.Empty;
                                    // Groups of more than three tokens, such as ( Qty * Rate ),
                                    // are turned into Data elements; shorter ones, such as ( Qty
                                    // ), are only removed.
                                    if (duplicateList != null && duplicateList.Count > 3)
                                    {
                                        bool duplcateFormaulaCheck = false;
                                        bool duplcateFormaulaSucess = false;
                                        var sucesslist = new List<int>();

                                        foreach (string innerItem in duplicateList)
                                        {
                                            // Walks the group: an operand before an operator goes
                                            // to op1, the operator to opval, and an operand after
                                            // it to op2. Because && binds tighter than ||, +, -
                                            // and * are taken as the operator even when one is
                                            // pending, while / is taken only when none is pending.
                                            if (innerItem != "+" && innerItem != "-" && innerItem != "*" && innerItem != "/" && innerItem != "(" && innerItem != ")" && !opcheck)
                                            {
                                                op1 = innerItem;
                                                sucesslist.Add(1);
                                            }
                                            else if (innerItem == "+" || innerItem == "-" || innerItem == "*" || innerItem == "/" && !opcheck)
                                            {
                                                opval = innerItem;
                                                opcheck = true;
                                                sucesslist.Add(1);
                                            }
                                            else if (innerItem != "+" && innerItem != "-" && innerItem != "*" && innerItem != "/" && innerItem != "(" && innerItem != ")" && opcheck)
                                            {
                                                op2 = innerItem;
                                                opcheck = false;
                                                sucesslist.Add(1);
                                                duplcateFormaulaCheck = true;
                                            }
                                            // The first complete pair of a group is written once.
                                            // For ( Qty * Rate ), reading Qty, then *, then Rate
                                            // gives three marks and produces Data Value1=Qty
                                            // Value2=Rate Operator=*.
                                            if (sucesslist.Count > 1 && sucesslist.Count < 4 && duplcateFormaulaCheck && !duplcateFormaulaSucess)
                                            {
                                                sucesslist = new List<int>();
                                                // A lone operand read into op1 is moved to op2, so
                                                // Value1 is FS, matching the chained form.
                                                if (op1 != "FS" && op2 == "FS")
                                                {
                                                    op2 = op1;
                                                    op1 = "FS";
                                                }
                                                myXEle.Add(PrepareXElement(op1, op2, opval));
                                                duplcateFormaulaSucess = true;
                                                op1 = "FS"; op2 = "FS";
                                            }
                                            else if (sucesslist.Count == 2 && duplcateFormaulaSucess)
                                            {
                                                //Bracket Close
                                                sucesslist = new List<int>();
                                                // Later pairs in the same group chain on the
                                                // previous result. In ( Qty * Rate + Tax ), after
                                                // the first Data, + and Tax give two marks and
                                                // produce Data Value1=FS Value2=Tax Operator=+.
                                                if (op1 != "FS" && op2 == "FS")
                                                {
                                                    op2 = op1;
                                                    op1 = "FS";
                                                }
                                                myXEle.Add(PrepareXElement(op1, op2, opval));
                                                op1 = "FS"; op2 = "FS";
                                            }
                                            else if (sucesslist.Count == 2 && !duplcateFormaulaSucess && innerItem == ")")
                                            {
                                                //Bracket Close
                                                sucesslist = new List<int>();
                                                if (op1 != "FS" && op2 == "FS")
                                                {
                                                    op2 = op1;
                                                    op1 = "FS";
                                                }
                                                myXEle.Add(PrepareXElement(op1, op2, opval));
                                                op1 = "FS"; op2 = "FS";
                                            }
                                        }
                                        //Code to Remove Data
                                        ints.Reverse();
                                        // Indices are removed from highest to lowest so each
                                        // removal does not shift the ones still to remove. For
                                        // ((Qty*Rate)+Tax), the tokens of (Qty*Rate) go first,
                                        // leaving ( + Tax ) for the next pass, which yields
                                        // Value1=FS Value2=Tax Operator=+.
                                        foreach (int tem in ints)
                                        {
                                            strList.RemoveAt(tem);
                                        }
                                        // Only one group is handled per pass; the rest of strList
                                        // has shifted and is rescanned by the next pass.
                                        break;
                                    }
                                    else
                                    {
                                        // Short groups leave no Data element; for the formula Qty
                                        // alone the scan sees ( Qty ), and FormulaData ends up
                                        // with no children.
                                        if (ints.Count > 0)
                                        {
                                            ints.Reverse();
                                            foreach (int tem in ints)
                                            {
                                                strList.RemoveAt(tem);
                                            }
                                        }
                                        break;
                                    }
                                }
                                else
                                {
                                    // The bracket after a negative number stays in the group, and
                                    // scanning goes on to the next close bracket.
                                    duplicateList.Add(item2);
                                    ints.Add(num1);
                                }
                            }
                        }
                    }
                }
            }
            //Add FomulaData Xml element
            formulaXElement.Add(myXEle);
            // The FormulaData is appended to the formulaXElement field and that field is returned,
            // so successive formulas collect in it until they are merged.
            return formulaXElement;
        }

        /// <summary>
        /// Method to prepare Complete formula element including repective stuff.
        /// </summary>
        /// <returns></returns>
        XElement FormulaXElement()
        {
            // Captures the current inputs: the chosen FormulaN name, the caption, the type, the
            // formula text as typed without the added brackets, and Total as 1 when checked and 0
            // otherwise, since Convert.ToInt32 of a null object gives 0.
            XElement myXEle = new XElement("FormulaData",
                                            new XAttribute("ColumnName", lblFormulaAdd.Content),
                                            new XAttribute("Caption", txtFormulaCaptionAdd.Text),
                                            new XAttribute("ColumnType", comboTypeAdd.Text),
                                            new XAttribute("Formula", txtFormulaAdd.Text),
                                            new XAttribute("Total", Convert.ToInt32(chbxTotal.IsChecked)));
            return myXEle;
        }

        /// <summary>
        /// Method to prepare Sub Xelements which us used to interlink with oppreations.
        /// </summary>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <param name="oprat"></param>
        /// <returns></returns>
        XElement PrepareXElement(string val1, string val2, string oprat)
        {
            // Writes one step of the formula, Value1 Operator Value2, where either value may be
            // the FS marker set by XEleList.
            XElement myXEle = new XElement("Data",
                new XAttribute("Value1", val1),
                new XAttribute("Value2", val2),
                new XAttribute("Operator", oprat));
            return myXEle;
        }

        /// <summary>
        /// To Prepare a final XElement
        /// </summary>
        /// <returns></returns>
        XElement FinalXElementPreparation()
        {
            // When nothing is stored yet, storedFormulaXEle becomes the formulaXElement object
            // itself, so later additions to formulaXElement also appear in the stored element.
            if (storedFormulaXEle != null)
            {
                foreach (XElement xml in formulaXElement.Elements())
                {
                    // Each new FormulaData replaces any stored one with the same ColumnName; the
                    // replacement is added at the end, so stored formulas appear in the order they
                    // were saved.
                    string selectedColumnName = xml.Attribute("ColumnName").Value;
                    List<XElement> selectedXElement = storedFormulaXEle.Elements().Where(
                        x => x.Attribute("ColumnName").Value.Equals(selectedColumnName)).ToList();
                    if (selectedXElement != null && selectedXElement.Count > 0)
                    {
                        storedFormulaXEle.Elements().Where(
                            x => x.Attribute("ColumnName").Value.Equals(selectedColumnName)).Remove();
                        storedFormulaXEle.Add(xml);
                    }
                    else if (selectedXElement.Count == 0)
                        storedFormulaXEle.Add(xml);
                }
            }
            else
                storedFormulaXEle = formulaXElement;
            return storedFormulaXEle;
        }

        /// <summary>
        /// To check formula columns and vailsation based on available formula columns.
        /// </summary>
        /// <returns></returns>
        bool ColumnNameForLable()
        {
            if (storedFormulaXEle != null)
            {
                // Counts the stored names met before the first free one, so the count reaches 7
                // only when Formula1 to Formula7 are all stored. For example, with Formula1 and
                // Formula3 stored, the label becomes Formula2, the count is 1, and the method
                // returns true.
                int totalFormulaCount = 0;
                foreach (string item in FormulaColumnList())
                {
                    List<XElement> selectedXElement = storedFormulaXEle.Elements().Where(
                       x => x.Attribute("ColumnName").Value.Equals(item)).ToList();
                    if (selectedXElement == null || selectedXElement.Count == 0)
                    {
                        // The lowest free name is used, so a missing Formula2 is filled before
                        // Formula4.
                        lblFormulaAdd.Content = item;
                        break;
                    }
                    else
                        totalFormulaCount = totalFormulaCount + 1;
                }
                // When all seven names exist, the label keeps its previous content and false is
                // returned.
                if (totalFormulaCount == 7)
                    return false;
            }
            else
                lblFormulaAdd.Content = "Formula1";
            // With no stored formulas the label becomes Formula1, and adding is always allowed.
            return true;
        }

        /// <summary>
        /// To collect all formula columns
        /// </summary>
        /// <returns></returns>
        List<string> FormulaColumnList()
        {
            // The seven names in order; this order decides which free name ColumnNameForLable
            // picks first.
            List<string> forList = new List<string>();
            forList.Add("Formula1");
            forList.Add("Formula2");
            forList.Add("Formula3");
            forList.Add("Formula4");
            forList.Add("Formula5");
            forList.Add("Formula6");
            forList.Add("Formula7");
            return forList;
        }

        /// <summary>
        /// To view existing formula columns
        /// </summary>
        void ExistingFormulasBinding()
        {
            //Binding Existing And Which Configued Data 
            if (storedFormulaXEle != null)
            {
                // Rows are reset by ClearExistingFormulaColumns before being refilled from
                // storedFormulaXEle.
                ClearExistingFormulaColumns();
                foreach (XElement xml in storedFormulaXEle.Elements())
                {
                    // The details panel becomes visible only when at least one stored formula
                    // exists.
                    spFormulaDetials.Visibility = System.Windows.Visibility.Visible;
                    // Each stored FormulaN fills its own row as read-only, with its type, formula
                    // and caption; a ColumnName outside Formula1 to Formula7 shows nothing.
                    if (xml.Attribute("ColumnName").Value == "Formula1")
                    {
                        wpFormula1.Visibility = System.Windows.Visibility.Visible;
                        txtFormula1.IsEnabled = false;
                        txtFormulaCaption1.IsEnabled = false;
                        comboType1.IsEnabled = false;
                        comboType1.Text = xml.Attribute("ColumnType").Value;
                        txtFormula1.Text = xml.Attribute("Formula").Value;
                        txtFormulaCaption1.Text = xml.Attribute("Caption").Value;
                    }
                    else if (xml.Attribute("ColumnName").Value == "Formula2")
                    {
                        wpFormula2.Visibility = System.Windows.Visibility.Visible;
                        txtFormula2.IsEnabled = false;
                        txtFormulaCaption2.IsEnabled = false;
                        comboType2.IsEnabled = false;
                        txtFormula2.Text = xml.Attribute("Formula").Value;
                        comboType2.Text = xml.Attribute("ColumnType").Value;
                        txtFormulaCaption2.Text = xml.Attribute("Caption").Value;
                    }
                    else if (xml.Attribute("ColumnName").Value == "Formula3")
                    {
                        wpFormula3.Visibility = System.Windows.Visibility.Visible;
                        txtFormula3.IsEnabled = false;
                        comboType3.IsEnabled = false;
                        txtFormulaCaption3.IsEnabled = false;
                        txtFormula3.Text = xml.Attribute("Formula").Value;
                        comboType3.Text = xml.Attribute("ColumnType").Value;
                        txtFormulaCaption3.Text = xml.Attribute("Caption").Value;
                    }
                    else if (xml.Attribute("ColumnName").Value == "Formula4")
                    {
                        wpFormula4.Visibility = System.Windows.Visibility.Visible;
                        txtFormula4.IsEnabled = false;
                        comboType4.IsEnabled = false;
                        txtFormulaCaption4.IsEnabled = false;
                        txtFormula4.Text = xml.Attribute("Formula").Value;
                        comboType4.Text = xml.Attribute("ColumnType").Value;
                        txtFormulaCaption4.Text = xml.Attribute("Caption").Value;
                    }
                    else if (xml.Attribute("ColumnName").Value == "Formula5")
                    {
                        wpFormula5.Visibility = System.Windows.Visibility.Visible;
                        txtFormula5.IsEnabled = false;
                        comboType5.IsEnabled = false;
                        txtFormulaCaption5.IsEnabled = false;
                        txtFormula5.Text = xml.Attribute("Formula").Value;
                        comboType5.Text = xml.Attribute("ColumnType").Value;
                        txtFormulaCaption5.Text = xml.Attribute("Caption").Value;
                    }
                    else if (xml.Attribute("ColumnName").Value == "Formula6")
                    {
                        wpFormula6.Visibility = System.Windows.Visibility.Visible;
                        txtFormula6.IsEnabled = false;
                        comboType6.IsEnabled = false;
                        txtFormulaCaption6.IsEnabled = false;
                        txtFormula6.Text = xml.Attribute("Formula").Value;
                        comboType6.Text = xml.Attribute("ColumnType").Value;
                        txtFormulaCaption6.Text = xml.Attribute("Caption").Value;
                    }
                    else if (xml.Attribute("ColumnName").Value == "Formula7")
                    {
                        wpFormula7.Visibility = System.Windows.Visibility.Visible;
                        txtFormula7.IsEnabled = false;
                        comboType7.IsEnabled = false;
                        txtFormulaCaption7.IsEnabled = false;
                        txtFormula7.Text = xml.Attribute("Formula").Value;
                        comboType7.Text = xml.Attribute("ColumnType").Value;
                        txtFormulaCaption7.Text = xml.Attribute("Caption").Value;
                    }
                }
            }
        }

        /// <summary>
        /// To Open Panel from Configutration screen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFormulaColumns_Click(object sender, RoutedEventArgs e)
        {
            // The formula panel opens only when the body grid has rows, which the formula check
            // needs in order to validate column names.
            if (bodyDataSource.Count > 0)
            {
                spFormulaAdd.Visibility = Visibility.Visible;
                // Existing formulas are shown alongside the add form.
                ExistingFormulasBinding();
            }
        }
    }
}
